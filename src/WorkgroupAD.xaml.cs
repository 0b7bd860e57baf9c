/*
 * Lets the user pick a computer from the current domain or workgroup and reopen the main window
 * aimed at it. On construction CheckDomain decides between domain and workgroup and writes the
 * name into ADName, and the matching search fills listBox1 with computer names: LDAP for a domain,
 * the WinNT provider for a workgroup. SaveKey must be called before OK so the key from the main
 * window carries over; btnOk_Click builds a new Window1 with the chosen computer and that key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Security.Principal;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Management;
namespace RegSkip
{
    /// <summary>
    /// Interaction logic for WorkgroupAD.xaml
    /// </summary>
    public partial class WorkgroupAD : Window
    {
        /// <summary>
        /// Key handed over by Window1 through SaveKey; null when SaveKey is never called.
        /// </summary>
        string savedKey;
        #region Main-Methode
        public WorkgroupAD()
        {
            InitializeComponent();
            btnDomainOK_Check();
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // Closes the window at index 0 of the application's window list, then opens a fresh
            // Window1; both fields are set after its constructor ran, so they replace what it
            // loaded from the clipboard.
            System.Windows.Application.Current.Windows[0].Close();
            Window1 window1 = new Window1();
            window1.PCLAbelAnswer.Text = (string)listBox1.SelectedItem;
            window1.txtAnswer.Text = savedKey;
            window1.Show();
            this.Close();
        }
        public void SaveKey(string s)
        {
            this.savedKey = s;
        }
        #endregion
        #region Others-Methoden
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void btnOK_CheckDomainORWorkgroup(object sender, RoutedEventArgs e)
        {
            // Only refreshes ADName; the returned kind is discarded and listBox1 is not searched
            // again.
            CheckDomain();
        }
        /// <summary>
        /// return true if in a Domain, false if in a Workgroup
        /// </summary>
        /// <returns></returns>
        private bool CheckDomain()
        {
            bool isDomain = true;
            string domainName = "";
            try
            {
                // GetCurrentDomain throws when no domain can be reached, and the empty catch
                // leaves domainName empty so the workgroup query runs instead.
                using (System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain())
                    domainName = domain.Name;
            }
            catch (Exception)
            {
            }
            try
            {
                if (!string.IsNullOrEmpty(domainName))
                {
                    ADName.Text = domainName;
                    isDomain = true;
                }
                else
                {
                    ManagementObjectSearcher search = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_ComputerSystem");
                    foreach (ManagementObject info in search.Get())
                    {
                        // Every returned row overwrites ADName, so the last wins; a null Workgroup
                        // throws, the message appears and true is still returned, sending the
                        // caller to the LDAP search with the old ADName text.
                        this.ADName.Text = info["Workgroup"].ToString();
                    }
                    isDomain = false;
                }
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message, "AppwizRemote ErrorMessage!");
            }
            return isDomain;
        }
        private void SearchInAD()
        {
            try
            {
                this.listBox1.Items.Clear();
                string Path = string.Format("LDAP://{0}", this.ADName.Text);
                using (DirectoryEntry de = new DirectoryEntry(Path))
                {
                    using (DirectorySearcher deS = new DirectorySearcher(de))
                    {
                        deS.Filter = "(objectClass=computer)";
                        using (SearchResultCollection col = deS.FindAll())
                        foreach (SearchResult sr in col)
                        {
                            string x;
                            using (DirectoryEntry entry = sr.GetDirectoryEntry())
                                x = entry.Name.ToLower();
                            // Entry names have the form "CN=name", so "CN=PC01" lowers to
                            // "cn=pc01" and yields "pc01"; a name without '=' throws and ends the
                            // whole search in the catch.
                            listBox1.Items.Add(x.Split('=')[1]);
                        }

                    }
                }
                // An empty property name sorts the strings themselves in ascending order.
                listBox1.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));

            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("No connection to " + this.ADName.Text, "AppwizRemote ErrorMessage!");
            }
        }
        private void SearchInWorkgroup()
        {
            try
            {
                this.listBox1.Items.Clear();
                string workgroupName = this.ADName.Text;
                using (DirectoryEntry baseentry = new DirectoryEntry("WinNT://" + workgroupName))
                {
                    foreach (DirectoryEntry entry in baseentry.Children)
                    {
                        // Workgroup names are added as returned, not lowercased like the LDAP
                        // ones.
                        this.listBox1.Items.Add(entry.Name);
                    }
                    listBox1.Items.SortDescriptions.Add(new SortDescription("", ListSortDirection.Ascending));
                }
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("No connection to " + this.ADName.Text, "AppwizRemote ErrorMessage!");
            }
        }
        private void btnDialogOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        private void btnDomainOK_Click(object sender, RoutedEventArgs e)
        {
            btnDomainOK_Check();
        }
        private void btnDomainOK_Check()
        {
            // CheckDomain also sets ADName, which the chosen search then reads as its domain or
            // workgroup name.
            if (CheckDomain() == true)
                SearchInAD();
            else
                SearchInWorkgroup();
        }
        #endregion
    }

}
