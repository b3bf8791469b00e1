/*
 * Opens an ADK session for one company using its file paths and credentials, trying up to three
 * times with no pause between attempts. On lasting failure or an exception it raises the global
 * stop flag and returns false, so the polling loop ends after its current pass.
 */
using System;
using AdkNet4Wrapper;

namespace ObveBex.SharedClasses
{
    internal class ConnectToVismaADK
    {
        public static bool ConnectVismaADK(Models.Company company)
        {

            // Open the connection
            Api.ADKERROR lReturn;
            var counter = 1;
            try
            {

                // counter starts at 1 and is raised after each attempt, so attempts run at 1, 2
                // and 3, and the loop stops when it reaches 4.
                do
                {
                    lReturn = Api.AdkOpen2(company.CommonFilePath, company.CompanyFilePath, company.VismaUsername, company.VismaPassword);
                    if (lReturn.lRc != 0)
                    {
                        GlobalLogger.Fatal("Fel vid inloggning till Visma: " + Api.AdkGetErrorText(lReturn, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_TEXT),company.CompanyName);
                    }

                    counter = counter + 1;
                } while ((lReturn.lRc != 0) && (counter <= 3));
                if (lReturn.lRc != 0)
                {
                    /* avbryt loopen */
                    GlobalThreadCommunication.HasStopSignal = true;
                    return false;
                }


            }
            catch (Exception error)
            {
                GlobalLogger.Fatal("Fel vid inloggning till Visma: " + error.Message, company.CompanyName);
                GlobalThreadCommunication.HasStopSignal = true;
                Api.AdkClose();
                return false;
            }

            return true;
        }
    }
}
