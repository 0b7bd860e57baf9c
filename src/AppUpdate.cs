/*
 * Fetches a version number from the vendor site and compares it with the ProductVersion in the
 * running executable's file version resource. CheckForUpdates gets the text through getHTML,
 * parses both values as System.Version and either confirms the copy is current or offers to open
 * the download page. Any failure along the way ends in the same connection-error box.
 * ShowVersionInAbout reads the same local version for display.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Net;
using System.IO;
namespace RegSkip
{
    /// <summary>
    /// Check & notify App-Update
    /// </summary>
    public static class AppUpdate
    {
        private const string url = "http://www.vendor.example";
        /// <summary>
        /// CheckForUpdates
        /// </summary>
        public static void CheckForUpdates()
        {
            try
            {
                // The response body goes straight into the Version constructor, so it must hold a
                // version string only; a parse failure also lands in the catch and is reported as
                // a connection problem.
                string txtVersion = getHTML("http://www.vendor.example/regskip-version.txt");
                Version onlineVersion = new Version(txtVersion);

                Assembly asmCurrentAssembly = Assembly.GetExecutingAssembly();
                System.Diagnostics.FileVersionInfo asmAssemblyFileVersionInfo = FileVersionInfo.GetVersionInfo(asmCurrentAssembly.Location);
                Version vAssemblyVersion = new Version(asmAssemblyFileVersionInfo.ProductVersion);

                //If you’ve got the latest version:
                if (onlineVersion == vAssemblyVersion)
                    System.Windows.MessageBox.Show(string.Format("You have the latest version {0} of RegSkip!", vAssemblyVersion));

                // If an update is needed:
                if (onlineVersion > vAssemblyVersion)
                    if (System.Windows.MessageBox.Show(string.Format("You've got version {0} of RegSkip. Would you like to update to the latest version {1}?",
                        vAssemblyVersion, onlineVersion), "Update RegSkip?",
                        System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                        System.Diagnostics.Process.Start("http://www.vendor.example/regskip.html");
            }
            catch (System.Exception)
            {
                System.Windows.MessageBox.Show("No connection to server, please check your internet connection and try again", "RegSkip!");
            }
        }
        /// <summary>
        /// get html
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string getHTML(string url)
        {
            // Issues a blocking GET and returns the whole body as text; an error status or network
            // failure throws out of GetResponse to the caller.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // Get response
            HttpWebResponse response = (HttpWebResponse)req.GetResponse();
            // Read response stream
            StreamReader stre = new StreamReader(response.GetResponseStream());
            string responseText = stre.ReadToEnd();
            // Close all
            stre.Close();
            response.Close();
            return (responseText);
        }
        /// <summary>
        /// ShowVersionInAbout
        /// </summary>
        /// <returns></returns>
        public static string ShowVersionInAbout()
        {
            Assembly asmCurrentAssembly = Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo asmAssemblyFileVersionInfo = FileVersionInfo.GetVersionInfo(asmCurrentAssembly.Location);
            // No catch here, so a non-numeric ProductVersion throws to the caller; "2.3.1" comes
            // back unchanged.
            Version version = new Version(asmAssemblyFileVersionInfo.ProductVersion);
            return version.ToString();
        }
    }
}
