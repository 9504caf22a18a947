/*
 * Saves uploaded files to disk with a PNG-encoded thumbnail and keeps an Uploads record of their
 * disk paths and URL names. The upload constructor names the file with a new GUID plus the
 * original extension, saves it, then draws a 200x200 thumbnail; if that throws, the saved original
 * is deleted and the exception rethrown. Rotate and cropImageBoth write new files with "R" or "C"
 * inserted before the extension, delete the old files and rewrite path, name, thumbpath and
 * thumbnail in UploadData. The other constructor wraps an existing record with a given folder for
 * the path helpers.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web;
using System.Web.Hosting;
using mvcmodeling.Models;


namespace mvcmodeling.CodeTemplates
{
	internal class DiskFileStore
	{

		private const string ThumbEnding = "_Thumb";

		public Uploads UploadData;
		private readonly string _URLFolder;
		private readonly string _uploadsFolder = HostingEnvironment.MapPath("~" + Resources.settings.Uploads);

		public string Extension
		{
			// Includes the leading dot, e.g. ".jpg", and is read from the original client file
			// name, so the stored files keep that extension.
			get { return new FileInfo(UploadData.originalname).Extension; }
		}

		public DiskFileStore(Uploads upload, string path)
		{
			UploadData = upload;
			_uploadsFolder = path;
		}

		public DiskFileStore(HttpPostedFileBase fileBase, string urlFolder)
		{
			UploadData = new Uploads();
			_URLFolder = urlFolder;
			Guid newName = Guid.NewGuid();

			UploadData.originalname = fileBase.FileName;
			UploadData.mime = fileBase.ContentType;
			UploadData.size = fileBase.ContentLength;
			UploadData.created = DateTime.Now;

			UploadData.name = newName + Extension;
			UploadData.path = Path.Combine(_uploadsFolder, UploadData.name);
			UploadData.thumbpath = Path.Combine(_uploadsFolder, newName + ThumbEnding + Extension);

			UploadData.name = _URLFolder + newName + Extension;
			UploadData.thumbnail = _URLFolder + newName + ThumbEnding + Extension;

			// Save Origina File
			fileBase.SaveAs(UploadData.path);

			//Save Thumb
			try
			{
				// Any stream that cannot be read as an image makes Image.FromStream throw here.
				Thumbnail(fileBase, UploadData.thumbpath);
			}
			catch
			{
				// Not an image: no record is made of it, so the original goes too.
				File.Delete(UploadData.path);
				throw;
			}
		}

		public bool Delete()
		{

			try
			{
				// Returns true only when the original existed and both deletes succeeded; any
				// exception yields false instead of propagating.
				if (new FileInfo(UploadData.path).Exists)
				{
					File.Delete(UploadData.path);
					File.Delete(UploadData.thumbpath);
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		public void Thumbnail(HttpPostedFileBase fileBase, string filename)
		{
			Thumbnail(fileBase.InputStream, filename, 200, 200);
		}

		public void Thumbnail(Stream iStream, string filename, Int32 thumb_width, Int32 thumb_height)
		{
			using (Image source_Image = Image.FromStream(iStream))
			{
				// mantener el aspect ratio
				int width = source_Image.Width;
				int height = source_Image.Height;

				int newWidth, newHeight;
				// Example: a 200x200 box gives ratio 1; a 400x200 image gives imageRatio 2, so the
				// else branch sets newWidth 200 and newHeight floor(200/2) = 100.
				float ratio = (float) thumb_width/thumb_height;
				float imageRatio = (float) width/height;
				if (ratio > imageRatio)
				{
					newHeight = thumb_height;
					newWidth = (int) Math.Floor(imageRatio*thumb_height);
				}
				else
				{
					newHeight = (int) Math.Floor(thumb_width/imageRatio);
					newWidth = thumb_width;
				}


				// Keeps the scaled size within the box whichever branch ran.
				newWidth = newWidth > thumb_width ? thumb_width : newWidth;
				newHeight = newHeight > thumb_height ? thumb_height : newHeight;

				// Create new image
				using (var bmp = new Bitmap(thumb_width, thumb_height))
				using (Graphics Graphic = Graphics.FromImage(bmp))
				using (var brush = new SolidBrush(Color.Transparent))
				{
					// Transparence :)
					Graphic.FillRectangle(brush, new Rectangle(0, 0, thumb_width, thumb_height));

					// With the example sizes, startX = 0 and startY = (200 - 100) / 2 = 50,
					// centring the image over the transparent fill.
					Int32 startX = (thumb_width - newWidth)/2;
					Int32 startY = (thumb_height - newHeight)/2;

					Graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
					Graphic.DrawImage(source_Image, startX, startY, newWidth, newHeight);

					// Written in PNG format whatever the file extension, so the transparent
					// padding is kept.
					bmp.Save(filename, ImageFormat.Png);
				}
			}
		}

		public Uploads Rotate()
		{
			try
			{
				//Rota original img
				string photoPathNew = UploadData.path.Replace(Extension, "R" + Extension);
				// rotateImage deletes the old file, so the record is updated right after to point
				// at the new one.
				rotateImage(UploadData.path, photoPathNew);
				//Guarda info Uploads
				UploadData.path = photoPathNew;
				UploadData.name = UploadData.name.Replace(Extension, "R" + Extension);

				//Rota Thumb
				string thumbPathNew = UploadData.thumbpath.Replace(ThumbEnding + Extension, "R" + ThumbEnding + Extension);
				rotateImage(UploadData.thumbpath, thumbPathNew);
				//Guarda info uploads
				UploadData.thumbpath = thumbPathNew;
				UploadData.thumbnail = UploadData.thumbnail.Replace(ThumbEnding + Extension, "R" + ThumbEnding + Extension);

				return UploadData;
			}
			catch
			{
				// If a step throws, null is returned, but any UploadData fields already changed
				// stay changed.
				return null;
			}
		}

		private static void rotateImage(string file, string newPath)
		{
			using (var sourceBitmap = new Bitmap(file))
			{
				sourceBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
				sourceBitmap.Save(newPath);
			}

			File.Delete(file);
		}

		public Uploads cropImageBoth(Rectangle cropArea)
		{
			double widthRatio;
			double heightRatio;
			double startX, startY;
			Size originalSize;
			using (var imgThumb = new Bitmap(UploadData.thumbpath))
			{
				using (var imgOriginal = new Bitmap(UploadData.path))
				{
					// Maps thumbnail coordinates back to the original. Example: original 400x200,
					// thumbnail 200x200 gives ratios 2 and 1, so both become 2.
					widthRatio = imgOriginal.PhysicalDimension.Width / imgThumb.PhysicalDimension.Width;
					heightRatio = imgOriginal.PhysicalDimension.Height / imgThumb.PhysicalDimension.Height;
					// The thumbnail keeps the aspect ratio and centres the image: one scale, the
					// larger, for both sides, less the padding around the image.
					widthRatio = heightRatio = Math.Max(widthRatio, heightRatio);
					// Undoes the centring offset: with the example, startX = (200 - 400/2)/2 = 0
					// and startY = (200 - 200/2)/2 = 50.
					startX = (imgThumb.Width - imgOriginal.Width / widthRatio) / 2;
					startY = (imgThumb.Height - imgOriginal.Height / heightRatio) / 2;
					originalSize = imgOriginal.Size;
				}
			}

			// Example: a thumbnail crop (0,50,100,100) becomes (0,0,200,200) on the original;
			// Intersect then clips it to the original's bounds.
			var ajusted = new Rectangle { X = (int)((cropArea.X - startX) * widthRatio), Y = (int)((cropArea.Y - startY) * heightRatio), Width = (int)(cropArea.Width * widthRatio), Height = (int)(cropArea.Height * heightRatio) };
			ajusted.Intersect(new Rectangle(Point.Empty, originalSize));

			//Procesa original
			string photoPathNew = UploadData.path.Replace(Extension, "C" + Extension);
			cropImage(UploadData.path, photoPathNew, ajusted);
			UploadData.path = photoPathNew;
			UploadData.name = UploadData.name.Replace(Extension, "C" + Extension);

			//Procesa Thumb
			photoPathNew = UploadData.thumbpath.Replace(ThumbEnding + Extension, "C" + ThumbEnding + Extension);
			// The thumbnail is cropped with the unscaled area, since cropArea is already in
			// thumbnail pixels.
			cropImage(UploadData.thumbpath, photoPathNew, cropArea);
			UploadData.thumbpath = photoPathNew;
			UploadData.thumbnail = UploadData.thumbnail.Replace(ThumbEnding + Extension, "C" + ThumbEnding + Extension);

			return UploadData;
		}

		private void cropImage(string file, string newPath, Rectangle cropArea)
		{
			using (var sourceBitmap = new Bitmap(file))
			{
				using (var croppedBitmap = sourceBitmap.Clone(cropArea, sourceBitmap.PixelFormat))
				using (var st = new MemoryStream())
				{
					croppedBitmap.Save(st, ImageFormat.Png);
					// Rewinds the stream so Thumbnail reads the PNG from its start.
					st.Position = 0;


					Thumbnail(st, newPath, 150, 150);
					croppedBitmap.Save(newPath);
				}
			}

			// The source file is deleted once the new one is written; callers then repoint the
			// record at newPath.
			File.Delete(file);
		}


		public string getPath(string url)
		{
			string file = new FileInfo(url).Name;
			// Keeps only the file name from the URL and places it in the uploads folder.
			return Path.Combine(_uploadsFolder, file);
		}

		public string getFile(string path)
		{
			var file = new FileInfo(path).Name;
			return file;
		}

		public string getImage()
		{
			return Path.Combine(_uploadsFolder, UploadData.thumbpath);
		}

		public string getFullImage()
		{
			return Path.Combine(_uploadsFolder, UploadData.path);
		}

		public string getMime()
		{
			return UploadData.mime;
		}
	}
}
