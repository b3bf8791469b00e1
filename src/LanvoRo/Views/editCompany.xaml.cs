/*
 * Lets the user pick a stored company, edit its settings and save or delete it. Company names are
 * loaded from ConfigRepository into the combo box, and choosing one copies the matching Company's
 * fields into the form. Saving is allowed only after AuthorizeToEvravanAsync sets ApiOk and
 * LoginToVisma sets LoggedInOK. WriteConfiguration then copies the form into the matching Company
 * in CompaniesConfigInformation and calls ConfigRepository.UpdateCompany. The handlers share
 * ActiveCompany as the key for matching by CompanyName, and a successful save clears both flags so
 * the next edit must pass both checks again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LanvoRo.Utils;
using ObveBex_Configuration.Utils;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Media;
using ObveBex.Models;
using ObveBex.Jeopardy.Repositories;

namespace LanvoRo.Views
{
    /// <summary>
    /// Interaction logic for EditCompany.xaml
    /// </summary>
    public partial class editCompany : UserControl
    {
        /// <summary>
        /// Set to true only by a successful AuthorizeToEvravanAsync. A successful save resets it to
        /// false.
        /// </summary>
        public bool ApiOk = false;
        /// <summary>
        /// Set to true only by a successful LoginToVisma. A successful save resets it to false.
        /// </summary>
        public bool LoggedInOK = false;
        /// <summary>
        /// Holds the selected company name, which is the lookup key against CompanyName. It is set
        /// to null after a delete.
        /// </summary>
        public string ActiveCompany = null;
        /// <summary>
        /// Holds the companies from the latest ConfigRepository read. WriteConfiguration edits the
        /// objects in this list in place.
        /// </summary>
        public List<Company> CompaniesConfigInformation;

        public editCompany()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it fills CompanyComboBox.
            checkCompanies();
        }

        public void checkCompanies()
        {
            try
            {
                // Clearing first stops names from being added twice when the list is reloaded
                // after a delete.
                CompanyComboBox.Items.Clear();
                CompanyComboBox.Text = "Välj företag";
                // If this list were null, reading Count would throw, and the catch below would
                // show the exception.
                CompaniesConfigInformation = ConfigRepository.ReadCompanyList();
                if(CompaniesConfigInformation.Count > 0) 
                { 
                    foreach (Company company in CompaniesConfigInformation) 
                    {
                        // Only names are added, so the selected value is the name string that
                        // later code compares with CompanyName.
                        CompanyComboBox.Items.Add(company.CompanyName); 
                    } 
                }                
            }
            catch (Exception exception)
            {
                MessageBox.Show("error" + exception.ToString());
            }

        }

        public void printSelectedCompany()
        {
            // With no selection, the form is left as it is.
            if (!string.IsNullOrEmpty(ActiveCompany))
            {
                foreach (Company company in CompaniesConfigInformation)
                {
                    // The string == comparison is ordinal and case-sensitive. If two companies
                    // share a name, the loop keeps going, so the last match's values end up in the
                    // form.
                    if (company.CompanyName == ActiveCompany)
                    {
                        CompanyNameTextBox.Text = company.CompanyName;
                        ApiUrlTextBox.Text = company.ApiUrl;
                        ApiKeyTextBox.Text = company.ApiToken;
                        CommonFilePathTextBox.Text = company.CommonFilePath;
                        CompanyFilePathTextBox.Text = company.CompanyFilePath;
                        DocumentFilePathTextBox.Text = company.DocumentFilePath;
                        VismaUserNameTextBox.Text = company.VismaUsername;
                        // A PasswordBox exposes its content through Password rather than Text.
                        VismaPasswordTextBox.Password = company.VismaPassword;
                        
                    }
                }
            }

            // The list is reread after every selection, so WriteConfiguration edits objects from
            // this newest read.
            CompaniesConfigInformation = ConfigRepository.ReadCompanyList();
        }

        private void CompanyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When checkCompanies clears the items, the selection empties and SelectedValue is
                // null. ToString then throws, the empty catch swallows it, and ActiveCompany keeps
                // its previous value.
                ActiveCompany = CompanyComboBox.SelectedValue.ToString();
                printSelectedCompany();
            }
            catch { }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Saving needs both flags. Each of the other three combinations shows a message naming
            // the missing step or steps.
            if (LoggedInOK == true && ApiOk == true)
            {
                // WriteConfiguration shows its own message on failure, so this returns silently.
                if (!WriteConfiguration()) { return; }
                // The name is read before the field is cleared below.
                MessageBox.Show("Företaget '" +  CompanyNameTextBox.Text + "' har uppdaterats!");
                // Resets the form and both flags, and re-enables the inputs and buttons. Another
                // save then needs a fresh authorization and login.
                CompanyNameTextBox.Text = "";
                ApiUrlTextBox.Text = "";
                ApiKeyTextBox.Text = "";
                CommonFilePathTextBox.Text = "";
                CompanyFilePathTextBox.Text = "";
                DocumentFilePathTextBox.Text = "";
                VismaUserNameTextBox.Text = "";
                VismaPasswordTextBox.Password = "";
                LoginImage.IsEnabled = false;
                LoginImage.Visibility = Visibility.Collapsed;
                LoggedInOK = false;
                AuthImage.IsEnabled = false;
                AuthImage.Visibility = Visibility.Collapsed;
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
                Editsbutton.Visibility = Visibility.Visible;
                AuthoriseButton.Visibility = Visibility.Visible;
            }
            else if (LoggedInOK == true && ApiOk == false)
            {
                MessageBox.Show("Vänligen Auktorisera mot Evravan API för att lägga till företaget!");
            }
            else if (LoggedInOK == false && ApiOk == true)
            {
                MessageBox.Show("Vänligen logga in i Visma för att lägga till företaget!");
            }
            else if (LoggedInOK == false && ApiOk == false)
            {
                MessageBox.Show("Vänligen Auktorisera mot Evravan API och logga in i Visma för att lägga till företaget!!");
            }
        }
        /// <summary>
        /// Returns true only when a company matching ActiveCompany was updated and UpdateCompany
        /// did not throw.
        /// </summary>
        private bool WriteConfiguration()
        {
            // The company name, user name and password fields are not part of this check.
            if (string.IsNullOrEmpty(ApiUrlTextBox.Text) ||
                string.IsNullOrEmpty(CommonFilePathTextBox.Text) ||
                string.IsNullOrEmpty(ApiKeyTextBox.Text) ||
                string.IsNullOrEmpty(CompanyFilePathTextBox.Text) ||
                string.IsNullOrEmpty(DocumentFilePathTextBox.Text))
            {
                MessageBox.Show("Vänligen fyll i samtliga fält för att slutföra konfigurationen");
                return false;
            }

            // Finds the company by the name selected before editing. Example: selecting "A" and
            // typing "B" as the name matches on "A", renames the object to "B", and then sets
            // ActiveCompany to "B".
            foreach (Company company in CompaniesConfigInformation)
            {
                if(company.CompanyName == ActiveCompany)
                {
                    company.ApiToken = ApiKeyTextBox.Text;
                    company.ApiUrl = ApiUrlTextBox.Text;
                    company.CommonFilePath = CommonFilePathTextBox.Text;
                    company.CompanyFilePath = CompanyFilePathTextBox.Text;
                    company.DocumentFilePath = DocumentFilePathTextBox.Text;
                    company.CompanyName = CompanyNameTextBox.Text;
                    company.VismaPassword = VismaPasswordTextBox.Password;
                    company.VismaUsername = VismaUserNameTextBox.Text;
                    try
                    {
                        // Called only after the in-memory Company has been changed.
                        ConfigRepository.UpdateCompany();
                        ActiveCompany = company.CompanyName;
                        return true;
                    }
                    catch (Exception error)
                    {
                        // After a failure the loop goes on. If no later entry matches, the method
                        // falls through to return false.
                        Trace.WriteLine("Error:" + error);
                        MessageBox.Show("Applikationen har ej administrationsrättigheter som behövs för att spara data");
                    }
                }
            }

            // Also reached without any message when no company matches, for example when
            // ActiveCompany is null.
            return false;
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            deleteCompany();
        }

        /// <summary>
        /// Deletes by name, then reloads the combo box so the removed entry disappears.
        /// ActiveCompany is nulled first, so the selection change triggered by the reload leaves it
        /// null.
        /// </summary>
        private void deleteCompany()
        {
            try
            {
                ConfigRepository.DeleteCompany(ActiveCompany);
                ActiveCompany = null;
                checkCompanies();
                // Uses the name still shown in the text box, because the fields are cleared only
                // afterwards.
                MessageBox.Show("Tog bort företaget: " +  CompanyNameTextBox.Text);
                CompanyNameTextBox.Text = "";
                ApiKeyTextBox.Text = "";
                ApiUrlTextBox.Text = "";
                CommonFilePathTextBox.Text = "";
                CompanyFilePathTextBox.Text = "";
                DocumentFilePathTextBox.Text = "";
                VismaUserNameTextBox.Text = "";
                VismaPasswordTextBox.Password = "";
            }
            catch (Exception e)
            {
                // If DeleteCompany throws, the steps above are skipped and the form keeps its
                // values.
                MessageBox.Show("Det gick inte att ta bort företaget: " + e.ToString());
            }
        }

        private void AuthoriseButton_Click(object sender, RoutedEventArgs e)
        {
            // Not awaited. The async void method finishes later and reports its outcome only
            // through ApiOk and the UI changes.
            AuthorizeToEvravanAsync(ApiUrlTextBox.Text, ApiKeyTextBox.Text);
        }

        public async void AuthorizeToEvravanAsync(string apiUrl, string apiToken)
        {
            // A throwaway Company carrying only the token and URL, used just for the check. It is
            // not added to the list.
            var companyModel = new Company { ApiToken = apiToken, ApiUrl = apiUrl };
            if (await new CommandsRepository().AuthenticateAsync(companyModel))
            {
                AuthoriseButton.IsEnabled = false;
                AuthoriseButton.Visibility = Visibility.Collapsed;
                AuthImage.Source = (ImageSource)TryFindResource("Authorize");
                AuthImage.IsEnabled = true;
                AuthImage.Visibility = Visibility.Visible;
                ApiOk = true;
                // Locks the URL and key so the saved values are the ones that were authorized.
                ApiUrlTextBox.IsEnabled = false;
                ApiKeyTextBox.IsEnabled = false;
            }
            else
            {
                MessageBox.Show("Auktorisering mot Evravan API misslyckades. \n Vänligen fyll i korrekta parametrar!");
            }
        }

        /// <summary>
        /// Opens a Windows Forms folder picker. Cancelling leaves the text box unchanged, and the
        /// two handlers below do the same for the other path fields.
        /// </summary>
        private void CommonFilePathButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.SelectedPath;
                CommonFilePathTextBox.Text = path;
            }
        }

        private void CommpanyFilePathButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.SelectedPath;
                CompanyFilePathTextBox.Text = path;
            }
        }

        private void DocumentFilePathButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = dialog.SelectedPath;
                DocumentFilePathTextBox.Text = path;
            }
        }

        private void Editsbutton_Click(object sender, RoutedEventArgs e)
        {
            // Only the two paths are required here. An empty user name or password is passed on as
            // is.
            if (!string.IsNullOrEmpty(CommonFilePathTextBox.Text) && !string.IsNullOrEmpty(CompanyFilePathTextBox.Text))
            {
                LoginToVisma(CommonFilePathTextBox.Text, CompanyFilePathTextBox.Text, VismaUserNameTextBox.Text, VismaPasswordTextBox.Password);
            }
            else
                MessageBox.Show("Fyll i alla parametrar för Visma för att kunna logga in");

        }

        public void LoginToVisma(string commonFilePath, string companyFilePath, string vismaUsername, string vismaPassword)
        {
            // On a false result nothing is shown here, and LoggedInOK stays false.
            if (ConnectToVisma.ConnectVismaADK(commonFilePath, companyFilePath, vismaUsername, vismaPassword) == true)
            {
                // Locks the login inputs and path pickers to the values that just connected.
                Editsbutton.IsEnabled = false;
                Editsbutton.Visibility = Visibility.Collapsed;
                LoginImage.Source = (ImageSource)TryFindResource("Authorize");
                LoginImage.IsEnabled = true;
                LoginImage.Visibility = Visibility.Visible;
                LoggedInOK = true;
                VismaUserNameTextBox.IsEnabled = false;
                VismaPasswordTextBox.IsEnabled = false;
                CommonFilePathTextBox.IsEnabled = false;
                CompanyFilePathTextBox.IsEnabled = false;
                CommonFilePathButton.IsEnabled = false;
                CommpanyFilePathButton.IsEnabled = false;
            }
        }
    }
}
