using System.Windows;
using AdkNet4Wrapper;

namespace LanvoRo.Utils
{
    public static class ConnectToVisma
    {
        /// <summary>Tries to log in to the Visma company; shows the ADK's error text when it cannot.</summary>
        public static bool ConnectVismaADK(string commonPath, string companyPath, string user, string password)
        {
            // A successful open is closed again at once, so this only tests the paths and
            // credentials. Any nonzero lRc counts as failure.
            var result = Api.AdkOpen2(commonPath, companyPath, user, password);
            if (result.lRc != 0)
            {
                MessageBox.Show("Fel vid inloggning till Visma: " + Api.AdkGetErrorText(result, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_TEXT));
                return false;
            }
            Api.AdkClose();
            return true;
        }
    }
}
