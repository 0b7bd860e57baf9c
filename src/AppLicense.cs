namespace RegSkip
{
    /// <summary>
    /// License text of the application
    /// </summary>
    public static class AppLicense
    {
        /// <summary>
        /// GetAppLicense
        /// </summary>
        /// <returns>License text shown in the About window</returns>
        public static string GetAppLicense()
        {
            return "RegSkip is free software. You may use it, copy it and pass it on to others, " +
                "with or without changes, at no cost.\r\n\r\n" +
                "RegSkip comes without any warranty. You use it at your own risk; the authors " +
                "are not liable for any damage or loss that comes from its use.";
        }
    }
}
