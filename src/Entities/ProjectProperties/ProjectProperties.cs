namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    public enum PasswordType { Application = 0, Download = 1 }

    /// <summary>
    /// Protection of the application: the passwords are stored encoded (Base64 of their UTF-8 text).
    /// </summary>
    public class ApplicationProtection
    {
        public bool Active { get; set; }

        public string Password { get; set; }

        public bool DownloadActive { get; set; }

        public string DownloadPassword { get; set; }
    }
}
