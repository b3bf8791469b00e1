/*
 * Edits the service settings: the sync interval in seconds and the Windows account the service
 * runs under. VerifyWindowsCreds checks the account against the local machine. It then sets that
 * account as the logon of a named Windows service through advapi32 service-control calls, and only
 * then enables WindowsCredentialsOK. SaveButtonFunction requires that flag before
 * WriteConfiguration stores ServiceConfig through ConfigRepository. CheckIfXMLdataExists loads the
 * stored settings and picks between a locked view and an editable view, and the edit button's
 * caption switches between those two modes.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Windows.Media;
using LanvoRo.Utils;
using ObveBex_Configuration.Utils;
using System.Windows;
using System.DirectoryServices.AccountManagement;

namespace LanvoRo.Views
{
    /// <summary>
    /// Interaction logic for settings.xaml
    /// </summary>
    public partial class settings : UserControl
    {
        public bool LoggedInOK = false;
        public bool ApiOk = false;
        /// <summary>
        /// Becomes true only in VerifyWindowsCreds, after both validation and the service account
        /// change succeed. Nothing in this control sets it back to false.
        /// </summary>
        public bool WindowsCredentialsOK = false;




        public settings()
        {
            InitializeComponent();
            // Loads the stored settings and chooses the initial locked or editable mode.
            CheckIfXMLdataExists();
        }

        /// <summary>
        /// Win32 access masks for the service control manager and a single service, plus the marker
        /// ChangeServiceConfig reads as "leave this setting unchanged".
        /// </summary>
        const int SC_MANAGER_ALL_ACCESS = 0xF003F;
        const uint SERVICE_NO_CHANGE = 0xFFFFFFFF; // i.e. no change
        const uint SERVICE_QUERY_CONFIG = 0x0001;
        const uint SERVICE_CHANGE_CONFIG = 0x0002;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code after this call
        /// returns false.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "ChangeServiceConfig", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool ChangeServiceConfig(
        IntPtr hService,
        uint nServiceType,
        uint nStartType,
        uint nErrorControl,
        [MarshalAs(UnmanagedType.LPTStr)] string lpBinaryPathName,
        [MarshalAs(UnmanagedType.LPTStr)] string lpLoadOrderGroup,
        IntPtr lpdwTagId,
        [In] char[] lpDependencies,
        [MarshalAs(UnmanagedType.LPTStr)] string lpServiceStartName,
        [MarshalAs(UnmanagedType.LPTStr)] string lpPassword,
        [MarshalAs(UnmanagedType.LPTStr)] string lpDisplayName);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        /// <summary>
        /// Binds to the wide-character export by its exact name.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenSCManager([MarshalAs(UnmanagedType.LPWStr)] string machineName, [MarshalAs(UnmanagedType.LPWStr)] string databaseName, uint dwAccess);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);




        /// <summary>
        /// Replaced by the stored settings in the constructor. WriteConfiguration updates this same
        /// object.
        /// </summary>
        AppConfigModel ServiceConfig = new AppConfigModel();

        private bool WriteConfiguration()
        {
            if (string.IsNullOrEmpty(UppdateringsIntervallTextBox.Text) ||
                string.IsNullOrEmpty(WindowsUsernameTextBox.Text) ||
                string.IsNullOrEmpty(WindowsPasswordTextBox.Password))
            {
                MessageBox.Show("Vänligen fyll i samtliga fält för att slutföra konfigurationen");
                return false;
            }

            // Only whole numbers parse. For example "30" gives 30, while "30s" or "1.5" fail here.
            if (!int.TryParse(UppdateringsIntervallTextBox.Text, out int syncWaitSeconds))
            {
                MessageBox.Show("Vänligen ange uppdateringsintervallet i hela sekunder");
                return false;
            }
            // ServiceConfig is changed before the write. If the write fails, the in-memory copy
            // stays changed until CheckIfXMLdataExists reloads it.
            ServiceConfig.SyncWaitSeconds = syncWaitSeconds;
            ServiceConfig.WindowsUsername = WindowsUsernameTextBox.Text;
            ServiceConfig.WindowsPassword = WindowsPasswordTextBox.Password;
            // Makes CheckIfXMLdataExists open in the locked mode next time.
            ServiceConfig.IsSettingsSet = true;

            try
            {
                ConfigRepository.WriteAppConfig(ServiceConfig);
                System.Windows.MessageBox.Show("Inställningar för Evravan Visma Connector är nu sparade!");
            }
            catch (Exception error)
            {
                Trace.WriteLine("Error:" + error);
                System.Windows.MessageBox.Show(error.ToString());
                return false;
            }
            // Makes the next appSettings read come from disk instead of the cached section.
            ConfigurationManager.RefreshSection("appSettings");
            return true;
        }

        /// <summary>
        /// Changes only the logon account and password of the named service. Any failure becomes an
        /// ExternalException, which is shown in a message box, and the method returns false.
        /// </summary>
        public static bool ChangeServiceAccountInfo(string serviceName, string username, string password)
        {
            IntPtr sc_handle = IntPtr.Zero, svc_handle = IntPtr.Zero;
            try
            {
                // Null machine and database names select the local machine's active service
                // database.
                sc_handle = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);

                if (sc_handle == IntPtr.Zero)
                    throw new ExternalException("Open Service Manager Error");

                svc_handle = OpenService(sc_handle, serviceName, SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);

                if (svc_handle == IntPtr.Zero)
                    throw new ExternalException("Open Service Error");

                // SERVICE_NO_CHANGE and the null arguments keep the other service settings as they
                // are, so only the account and password change.
                bool result = ChangeServiceConfig(
                        svc_handle,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        SERVICE_NO_CHANGE,
                        null,
                        null,
                        IntPtr.Zero,
                        null,
                        username,
                        password,
                        null);

                if (result == false)
                {
                    // The error code has to be read straight after the failing call.
                    // Win32Exception turns the code into readable text.
                    int error_code = Marshal.GetLastWin32Error();
                    var error = new System.ComponentModel.Win32Exception(error_code);
                    var message = String.Concat("Could not change user account and password: ", error.Message);

                    throw new ExternalException(message);
                }

                Console.WriteLine("Service account information changed successfully");
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                MessageBox.Show("Det gick inte att sätta kontot för tjänsten ObveBex: " + e.Message);
                return false;
            }
            finally
            {
                // Handles are closed in reverse order of opening, and one that was never opened
                // (still zero) is skipped.
                if (svc_handle != IntPtr.Zero)
                    CloseServiceHandle(svc_handle);
                if (sc_handle != IntPtr.Zero)
                    CloseServiceHandle(sc_handle);
            }
        }
        /// <summary>
        /// The locked mode: Edit is shown, Save is hidden, the inputs are disabled, and the verify
        /// button is replaced by its image.
        /// </summary>
        void Hide_buttons_and_disable_typing()
        {
            // Set Edit button
            Editsbutton.IsEnabled = true;
            Editsbutton.Visibility = Visibility.Visible;

            // Set save button
            SaveButton.IsEnabled = false;
            SaveButton.Visibility = Visibility.Collapsed;

            // Disable password and username textbox
            WindowsUsernameTextBox.IsEnabled = false;
            WindowsPasswordTextBox.IsEnabled = false;
            UppdateringsIntervallTextBox.IsEnabled = false;
            WindowsVerifyButton.IsEnabled = false;
            WindowsVerifyButton.Visibility = Visibility.Collapsed;
            WindowsVerifyImage.IsEnabled = true;
            WindowsVerifyImage.Visibility= Visibility.Visible;
        }

        /// <summary>
        /// The editable mode, the reverse of the locked mode. Edit stays visible so the user can go
        /// back.
        /// </summary>
        void Show_buttons_and_enable_typing()
        {
            LoginImage.IsEnabled = true;
            LoginImage.Visibility = Visibility.Collapsed;

            // Set Edit button
            Editsbutton.IsEnabled = true;
            Editsbutton.Visibility = Visibility.Visible;

            // Set Save button
            SaveButton.IsEnabled = true;
            SaveButton.Visibility = Visibility.Visible;

            // Show password and username textbox
            WindowsUsernameTextBox.IsEnabled = true;
            WindowsPasswordTextBox.IsEnabled = true;
            UppdateringsIntervallTextBox.IsEnabled = true;
            WindowsVerifyButton.IsEnabled = true;
            WindowsVerifyButton.Visibility = Visibility.Visible;
            WindowsVerifyImage.IsEnabled = false;
            WindowsVerifyImage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Saving needs a verified account first. After a successful write the view locks, and the
        /// caption resets so the next Edit click opens editing again.
        /// </summary>
        private void SaveButtonFunction(object sender, RoutedEventArgs e)
        {
            if (WindowsCredentialsOK == true)
            {
                if (!WriteConfiguration())
                    return;
                Hide_buttons_and_disable_typing();
            Editsbutton.Content = "Redigera";
            }
            else if (WindowsCredentialsOK == false)
            {
                System.Windows.MessageBox.Show("Vänligen logga in med ditt Windowskonto för att spara!");
            }
            else if (UppdateringsIntervallTextBox.Text == "")
            {
                System.Windows.MessageBox.Show("Vänligen ange uppdateringsintervall för att spara!");
            }
        }

        /// <summary>
        /// Reloads all stored settings into the form. The Återgå path uses this to throw away
        /// unsaved edits.
        /// </summary>
        private void CheckIfXMLdataExists()
        {

            ServiceConfig = ConfigRepository.ReadAppConfig();
            
            // The interval is shown even when no settings have been saved yet.
            UppdateringsIntervallTextBox.Text = this.ServiceConfig.SyncWaitSeconds.ToString();
           
            // The user name is filled in only when a password is stored.
            if (this.ServiceConfig.WindowsPassword != null)
            {
                WindowsUsernameTextBox.Text = this.ServiceConfig.WindowsUsername;
                WindowsPasswordTextBox.Password = this.ServiceConfig.WindowsPassword;
            }



            // On first use there is nothing stored to return to, so the view opens for editing
            // with the Edit button hidden.
            if (!ServiceConfig.IsSettingsSet)
            {
                Show_buttons_and_enable_typing();
                Editsbutton.IsEnabled = false;
                Editsbutton.Visibility = Visibility.Collapsed;
            }
            else
            {
                Hide_buttons_and_disable_typing();
            }
        }

        /// <summary>
        /// Checks the typed account against the local machine's accounts, then tries to make that
        /// account the service's logon. Only if both succeed are the credentials marked OK and the
        /// fields locked.
        /// </summary>
        public void VerifyWindowsCreds(object sender, RoutedEventArgs e)
        {
            bool isValid;
            using (PrincipalContext principalContext = new PrincipalContext(ContextType.Machine))
                isValid = principalContext.ValidateCredentials(WindowsUsernameTextBox.Text, WindowsPasswordTextBox.Password);
            if (isValid)
            {
                Trace.WriteLine("Windows användarnamn o lösenord är ok");
                // A ".\" prefix names a local account, and the name is upper-cased. For example
                // "svcuser" becomes ".\SVCUSER". On failure ChangeServiceAccountInfo has already
                // shown a message, so this returns with WindowsCredentialsOK unchanged.
                if (!ChangeServiceAccountInfo("ObveBex", ".\\" + WindowsUsernameTextBox.Text.ToUpper(), WindowsPasswordTextBox.Password))
                    return;
                WindowsVerifyButton.Visibility = Visibility.Collapsed;
                WindowsVerifyButton.IsEnabled = false;
                WindowsVerifyImage.Source = (ImageSource)this.TryFindResource("Authorize");
                WindowsVerifyImage.IsEnabled = true;
                WindowsVerifyImage.Visibility = Visibility.Visible;
                WindowsCredentialsOK = true;
                WindowsUsernameTextBox.IsEnabled = false;
                WindowsPasswordTextBox.IsEnabled = false;
            }
            else
            {
                Trace.WriteLine("Windows användarnamn o lösenord är ej ok");
                MessageBox.Show( "Fel Windows användarnamn eller lösenord");
            }
        }

        /// <summary>
        /// The caption holds the mode. "Redigera" switches to editing and changes the caption to
        /// "Återgå". Any other caption reloads the stored settings and relocks the view.
        /// </summary>
        private void Editsbutton_Click(object sender, RoutedEventArgs e)
        {
            
            if (Editsbutton.Content.ToString() == "Redigera")
            {
                Editsbutton.Content = "Återgå";
                Show_buttons_and_enable_typing();
            }
            else
            {
                Editsbutton.Content = "Redigera";
                CheckIfXMLdataExists();
            }
        }
    }
}
