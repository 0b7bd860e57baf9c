using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RegSkip
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AboutWindow()
        {
            // InitializeComponent must run first, because ShowVersionAndLicense writes to
            // VersionText and LicenseText, which are null until the XAML is loaded.
            InitializeComponent();

            //Get application version and license data from Program
            ShowVersionAndLicense();
        }
        /// <summary>
        /// Eventhandler to check for software update. 
        /// </summary>       
        private void Click_CheckForUpdates(object sender, EventArgs e)
        {
            AppUpdate.CheckForUpdates();
        }
        /// <summary>
        /// Eventhandler to open the system browser with the homepage.
        /// </summary>
        private void Link_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start with a URL hands it to the shell, so the user's default browser opens
            // it. Failures, such as no registered browser, are not caught here.
            System.Diagnostics.Process.Start("http://www.vendor.example/regskip.html");     
        }
        /// <summary>
        /// Add application version and license data to window. 
        /// </summary>
        private void ShowVersionAndLicense()
        {
            // The "Version " prefix is added here, so ShowVersionInAbout should return only the
            // version itself.
            VersionText.Text = "Version " + AppUpdate.ShowVersionInAbout();
            LicenseText.Text = AppLicense.GetAppLicense();
        }
    }
}
