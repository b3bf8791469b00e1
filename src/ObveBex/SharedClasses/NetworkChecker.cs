/*
 * Reports whether any network interface is up, treating an exception from the check as no network.
 */
using System.Net.NetworkInformation;

namespace ObveBex.SharedClasses
{
    public class NetworkChecker
    {
        public static bool IsNetWorkConnected()
        {
            try
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }catch
            {
                return false;
            }
        }
    }
}
