/*
 * Lets a user register a company by proving two sets of credentials and then saving them together.
 * AuthorizeToEvravanAsync checks the API URL and token and sets ApiOk. LoginToVisma checks the
 * Visma folders and login and sets LoggedInOK. Each success locks the fields it checked.
 * SaveButton_Click calls WriteConfiguration only when both flags are true. After a successful save
 * it clears every field, resets both flags and re-enables the inputs so another company can be
 * entered.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using LanvoRo.Utils;
using ObveBex_Configuration.Utils;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;

namespace LanvoRo.Views
{
    public partial class addCompany : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Set true only by a successful LoginToVisma and reset to false after a save; it is
        /// public, so code outside the control can also change it.
        /// </summary>
        public bool LoggedInOK;
        /// <summary>
        /// Set true only by a successful AuthorizeToEvravanAsync and reset after a save;
        /// SaveButton_Click requires it together with LoggedInOK.
        /// </summary>
        public bool ApiOk;
        public addCompany()
        {
            InitializeComponent();
        }

        /// <summary>Skriver konfigurationen för företaget</summary>
        /// <returns>Returnerar true/false om det gick eftersom addcompany view kräver returner</returns>
        private bool WriteConfiguration()
        {
            //Kolla att alla textbox fält är ifyllda, felmeddelande om ej
            if (string.IsNullOrEmpty(ApiUrlTextBox.Text) ||
                string.IsNullOrEmpty(CommonFilePathTextBox.Text) ||
                string.IsNullOrEmpty(ApiKeyTextBox.Text) ||
                string.IsNullOrEmpty(CompanyFilePathTextBox.Text) ||
                string.IsNullOrEmpty(DocumentFilePathTextBox.Text))
            {                
                // Only these five path and API fields are required; the company name and the Visma
                // username and password are not checked here.
                System.Windows.MessageBox.Show("Vänligen fyll i samtliga fält för att slutföra konfigurationen");
                return false;
            }

            // Built from the text boxes as they stand at save time; the URL, token, Visma
            // credentials and the two Visma paths were locked after checking, while
            // DocumentFilePath and the company name may hold anything.
            var company = new Company()
            {
                ApiToken = ApiKeyTextBox.Text,
                ApiUrl = ApiUrlTextBox.Text,
                CommonFilePath = CommonFilePathTextBox.Text,
                CompanyFilePath = CompanyFilePathTextBox.Text,
                DocumentFilePath = DocumentFilePathTextBox.Text,
                CompanyName = CompanyNameTextBox.Text,
                VismaPassword = VismaPasswordTextBox.Password,
                VismaUsername = VismaUserNameTextBox.Text,
            };

            // Any exception from AddCompany is logged and reported as a permission problem, and
            // false tells SaveButton_Click to keep the form filled for another try.
            try
            {
                ConfigRepository.AddCompany(company);
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Error:" + e);
                System.Windows.MessageBox.Show("Applikationen har ej administrationsrättigheter som behövs för att spara data");
                return false;
            }
        }

        /// <summary>Anropar AuthorizeToEvravan som testar credentials mot api</summary>
        private void AuthoriseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Not awaited, so the handler returns at once; the button stays usable until a check
            // succeeds, so repeated clicks start several checks.
            AuthorizeToEvravanAsync(ApiUrlTextBox.Text, ApiKeyTextBox.Text);
        }


        /// <summary>Testar informationen i textboxarna med API</summary>
        /// <param name="apiUrl">url till apiet</param>
        /// <param name="apiToken">API token</param>
        public async void AuthorizeToEvravanAsync(string apiUrl, string apiToken)
        {
            // Only the URL and token are set, since they are all the authentication check receives
            // here.
            var company = new Company()
            {
                ApiToken = apiToken,
                ApiUrl = apiUrl,
            };

            // On false nothing is locked and ApiOk keeps its value, so the user can correct the
            // fields and try again.
            var authorize = await new CommandsRepository().AuthenticateAsync(company);
            if (authorize)
            {
                AuthoriseButton.IsEnabled = false;
                AuthoriseButton.Visibility = System.Windows.Visibility.Hidden;
                // TryFindResource looks up the "Authorize" key in this control's resources and
                // upward, and returns null when it is missing, which leaves the image empty.
                AuthImage.Source = (ImageSource)this.TryFindResource("Authorize");
                AuthImage.IsEnabled = true;
                AuthImage.Visibility = System.Windows.Visibility.Visible;
                ApiOk = true;

                // Locking the checked fields keeps the saved values equal to the ones that passed
                // authentication.
                ApiUrlTextBox.IsEnabled = false;
                ApiKeyTextBox.IsEnabled = false;
            }
            else
            {                
                System.Windows.MessageBox.Show("Auktorisering mot Evravan API misslyckades. \n Vänligen fyll i korrekta parametrar!");
            }
        }


        /// <summary>Öppnar en folderbrowser och tar sökvägen</summary>
        private void CommonFilePathButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cancelling the dialog leaves the text box unchanged; the three folder handlers
            // differ only in which text box they fill.
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowser.SelectedPath;
                CommonFilePathTextBox.Text = path;
            }
        }

        /// <summary>Öppnar en folderbrowser och tar sökvägen</summary>
        private void CommpanyFilePathButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowser.SelectedPath;
                CompanyFilePathTextBox.Text = path;
            }
        }

        //Öppnar en folderbrowser och tar sökvägen
        private void DocumentFilePathButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string path = folderBrowser.SelectedPath;
                DocumentFilePathTextBox.Text = path;
            }
        }

        /// <summary>Anropar LoginToVisma som testar om vi kan Logga in i Visma</summary>
        private void Editsbutton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Passes the current text box values without validation, so empty fields go straight
            // to ConnectVismaADK.
            LoginToVisma(CommonFilePathTextBox.Text, CompanyFilePathTextBox.Text, VismaUserNameTextBox.Text, VismaPasswordTextBox.Password);
        }


        /// <summary>Testa om vi kan logga in i Visma</summary>
        /// <param name="commonFilePath">Sökvägen till Gemensamma filer</param>
        /// <param name="companyFilePath">Sökvägen till företagskatalogen</param>
        /// <param name="vismaUsername">Visma användarnamn</param>
        /// <param name="vismaPassword">Visma lösenord</param>
        public void LoginToVisma(string commonFilePath, string companyFilePath, string vismaUsername, string vismaPassword)
        {
            // On failure this method does nothing: no message is shown and LoggedInOK keeps its
            // value.
            if (ConnectToVisma.ConnectVismaADK(commonFilePath, companyFilePath, vismaUsername, vismaPassword))
            {
                Editsbutton.IsEnabled = false;
                Editsbutton.Visibility = System.Windows.Visibility.Hidden;
                LoginImage.Source = (ImageSource)this.TryFindResource("Authorize");
                LoginImage.IsEnabled = true;
                LoginImage.Visibility = System.Windows.Visibility.Visible;
                LoggedInOK = true;


                // Locks both path fields and their browse buttons along with the credentials, so
                // the saved Visma settings match the login that succeeded; the document folder
                // stays editable.
                VismaUserNameTextBox.IsEnabled = false;
                VismaPasswordTextBox.IsEnabled = false;
                CommonFilePathTextBox.IsEnabled = false;
                CompanyFilePathTextBox.IsEnabled = false;
                CommonFilePathButton.IsEnabled = false;
                CommpanyFilePathButton.IsEnabled = false;
            }
        }
        private void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both checks must have passed; for example, after only the API check ApiOk is true
            // and LoggedInOK false, so the Visma login message is shown instead.
            if (LoggedInOK && ApiOk)
            {
                if (WriteConfiguration())
                {
                    System.Windows.MessageBox.Show("Företaget '" + CompanyNameTextBox.Text + "' har lagts till!");
                    // Returns the form to its starting state: fields cleared, both success images
                    // hidden, flags reset and every locked control re-enabled, ready for the next
                    // company.
                    CompanyNameTextBox.Text = "";
                    ApiUrlTextBox.Text = "";
                    ApiKeyTextBox.Text = "";
                    CommonFilePathTextBox.Text = "";
                    CompanyFilePathTextBox.Text = "";
                    DocumentFilePathTextBox.Text = "";
                    VismaUserNameTextBox.Text = "";
                    VismaPasswordTextBox.Password = "";

                    LoginImage.IsEnabled = false;
                    LoginImage.Visibility = System.Windows.Visibility.Hidden;
                    LoggedInOK = false;

                    AuthImage.IsEnabled = false;
                    AuthImage.Visibility = System.Windows.Visibility.Hidden;
                    ApiOk = false;

                    AuthoriseButton.IsEnabled = true;
                    ApiUrlTextBox.IsEnabled = true;
                    ApiKeyTextBox.IsEnabled = true;

                    VismaUserNameTextBox.IsEnabled = true;
                    VismaPasswordTextBox.IsEnabled = true;
                    CommonFilePathTextBox.IsEnabled = true;
                    CompanyFilePathTextBox.IsEnabled = true;
                    CommonFilePathButton.IsEnabled = true;
                    CommpanyFilePathButton.IsEnabled = true;
                    Editsbutton.IsEnabled = true;

                    AuthoriseButton.IsEnabled = true;
                    Editsbutton.IsEnabled = true;
                    Editsbutton.Visibility = System.Windows.Visibility.Visible;
                    AuthoriseButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // A failed write keeps all fields and flags, so the user can retry without
                    // checking again.
                    return;
                }
            }
            else if (LoggedInOK && !ApiOk)
            {
                System.Windows.MessageBox.Show("Vänligen Auktorisera mot Evravan API för att lägga till företaget!");
            }
            else if (!LoggedInOK && ApiOk)
            {
                System.Windows.MessageBox.Show("Vänligen logga in i Visma för att lägga till företaget!");
            }
            else if (!LoggedInOK && !ApiOk)
            {
                System.Windows.MessageBox.Show("Vänligen Auktorisera mot Evravan API och logga in i Visma för att spara!");
            }
        }
    }
}
