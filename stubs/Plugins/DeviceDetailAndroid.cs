// Stands in for the Android device-details plugin, answering with this machine's values.
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace IxlaVel.Gaming.Plugins
{
    public static class DeviceDetailAndroid
    {
        /// <summary>Physical address of the first non-loopback interface that has one, as XX:XX:XX:XX:XX:XX; empty if none.</summary>
        public static string getMacAddress()
        {
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                    if (bytes.Length == 0 || bytes.All(b => b == 0)) continue;
                    return string.Join(":", bytes.Select(b => b.ToString("X2")));
                }
            }
            catch (NetworkInformationException) { }
            return string.Empty;
        }

        /// <summary>The system language as ISO 639-2 (three letters); "eng" for the invariant culture.</summary>
        public static string getLanguageCode()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            string code = culture.ThreeLetterISOLanguageName;
            if (culture.Equals(CultureInfo.InvariantCulture) || string.IsNullOrEmpty(code) || code == "ivl") return "eng";
            return code;
        }

        /// <summary>No telephony on this machine: empty.</summary>
        public static string getCountryCodeByTelephone()
        {
            return string.Empty;
        }
    }
}
