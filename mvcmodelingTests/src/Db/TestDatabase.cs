using System;
using System.Data.SQLite;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace mvcmodeling.Tests.Db
{
    /// <summary>
    /// Gives the tests of this folder a new application folder and a new SQLite database in it made
    /// from the shipped table SQL; the WorkEntities connection of Web.config finds it through |DataDirectory|.
    /// </summary>
    [TestClass]
    public class TestDatabase
    {
        public static string Folder;

        [AssemblyInitialize]
        public static void Create(TestContext context)
        {
            Folder = Path.Combine(Path.GetTempPath(), "mvcmodeling-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            // As under the host: the application is a copy of the web root's Web.config, placeholder
            // and uploads folder, and that Web.config is the configuration that System.Web, and EF
            // with it, reads.
            Directory.CreateDirectory(Path.Combine(Folder, "App_Data", "Uploads"));
            File.Copy(Path.Combine(WebRoot, "Web.config"), Path.Combine(Folder, "Web.config"));
            File.Copy(Path.Combine(WebRoot, "App_Data", "noimage.gif"), Path.Combine(Folder, "App_Data", "noimage.gif"));
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            AppDomain.CurrentDomain.SetData(".appPath", Folder + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            System.Web.Configuration.WebConfigurationManager.GetSection("connectionStrings");
            string sql = File.ReadAllText(Path.Combine(WebRoot, "App_Data", "WorkModel.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(Folder, "Work.db")))
            {
                connection.Open();
                new SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        [AssemblyCleanup]
        public static void Remove()
        {
            Directory.Delete(Folder, true);
        }

        /// <summary>The web root, mvcmodeling/src, found from the test assembly's folder.</summary>
        public static string WebRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "mvcmodeling"))) dir = dir.Parent;
                return Path.Combine(dir.FullName, "mvcmodeling", "src");
            }
        }
    }
}
