/*
 * Finds the device's country. GetCountry is a coroutine that starts Unity's location service,
 * waits up to 20 one-second steps for it, and takes one fix. It then sends the coordinates to the
 * Google Maps reverse geocoding XML endpoint and copies the country's short and long names into
 * the static CountryData. Results are shared through static fields, so callers read CountryData
 * after the coroutine finishes. Every failure path leaves CountryCode and CountryName as empty
 * strings. As an iterator it does nothing until driven, for example by StartCoroutine.
 */
using System.Collections;
using System.Globalization;
using System.Xml;
using IxlaVel.Gaming.Plugins;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.Map
{
    /// <summary>
    /// Stores country information based on location
    /// </summary>
    public class RegionData
    {
        /// <summary>
        /// Latitude and longitude of the device
        /// </summary>
        static float latitude, longitude;

        /// <summary>
        /// Country Information Data of Specific Location
        /// </summary>
        public static CountryInfo CountryData;

        /// <summary>
        /// Gets Current location from device and stores country data for selected node
        /// </summary>
        public static IEnumerator GetCountry()
        {
            // A new object is made on every call, so code that holds an earlier CountryData
            // reference does not see the new result; the empty strings let callers detect failure.
            CountryData = new CountryInfo();
            CountryData.CountryCode = string.Empty;
            CountryData.CountryName = string.Empty;
            // Start the location service
            Input.location.Start();

            // Wait until service initializes
            int maximumWait = 20;
            // Polls once per second, at most 20 times, while the service is still initializing.
            while (Input.location.status == LocationServiceStatus.Initializing && maximumWait > 0)
            {
                yield return new WaitForSeconds(1);
                maximumWait--;
            }

            // Service didn't initialize in 20 seconds, failed, or was never started (location disabled)
            if (maximumWait < 1 || Input.location.status != LocationServiceStatus.Running)
            {
                // The service is stopped on every path after it was started, both here and after
                // the single reading below.
                Input.location.Stop();
                yield break;
            }
            else
            {
                // Only this one reading is used; the coordinates are formatted with the invariant
                // culture, so a comma decimal separator cannot break the query.
                latitude = Input.location.lastData.latitude;
                longitude = Input.location.lastData.longitude;
                Input.location.Stop();
                
            }

            //Get country code and description from coordinates
            WWW www = new WWW("https://maps.googleapis.com/maps/api/geocode/xml?latlng=" + latitude.ToString(CultureInfo.InvariantCulture) + "," + longitude.ToString(CultureInfo.InvariantCulture) + "&sensor=true");
            // Suspends the coroutine until the request completes.
            yield return www;
            if (www.error != null)
            {
                yield break;
            }
            XmlDocument reverseGeocodeResult = new XmlDocument();
            // A null resolver keeps LoadXml from fetching any external DTDs or entities the
            // response names.
            reverseGeocodeResult.XmlResolver = null;
            reverseGeocodeResult.LoadXml(www.text);
            // The text of the first status element must be "OK"; any other status leaves the
            // country fields empty.
            if (reverseGeocodeResult.GetElementsByTagName("status").Item(0).ChildNodes.Item(0).Value != "OK")
            {
                yield break;
            }
            // XPath selects the address_component whose type is country; short_name gives the code
            // and long_name below gives the name.
            CountryData.CountryCode = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/short_name");
            CountryData.CountryName = GetDataFromXML.RetriveFromXML(reverseGeocodeResult, "GeocodeResponse/result/address_component[type='country']/long_name");
        }
    }
}
