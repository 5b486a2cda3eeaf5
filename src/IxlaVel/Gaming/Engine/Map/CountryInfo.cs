/*
 * Plain value pair of a country name and code, with no behavior.
 */
namespace IxlaVel.Gaming.Engine.Map
{
    public struct CountryInfo
    {
        public string CountryName;
        public string CountryCode;
    }
}
