namespace PellaRa.BridaRa.Services
{
    /// <summary>
    /// A user account of the program.
    /// </summary>
    public class AppUser
    {
        public string UserName { get; set; }

        /// <summary>
        /// A UserType value.
        /// </summary>
        public int UserType { get; set; }

        public bool IsDisabled { get; set; }

        public string Permission { get; set; }

        public string CreateTime { get; set; }

        public string LoginTime { get; set; }
    }
}
