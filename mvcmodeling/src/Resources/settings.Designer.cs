namespace mvcmodeling.Resources
{
    /// <summary>
    /// Strongly typed access to settings.resx: the uploads folder and the SMTP server of the mail.
    /// </summary>
    public class settings
    {
        private static readonly System.Resources.ResourceManager ResourceManager =
            new System.Resources.ResourceManager("mvcmodeling.Resources.settings", typeof(settings).Assembly);

        public static string Uploads { get { return ResourceManager.GetString("Uploads"); } }
        public static string SMTPAddress { get { return ResourceManager.GetString("SMTPAddress"); } }
        public static string SMTPPort { get { return ResourceManager.GetString("SMTPPort"); } }
        public static string SMTPUser { get { return ResourceManager.GetString("SMTPUser"); } }
        public static string SMTPPassword { get { return ResourceManager.GetString("SMTPPassword"); } }
        public static string SMTPSSL { get { return ResourceManager.GetString("SMTPSSL"); } }
    }
}
