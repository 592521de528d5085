/*
 * Finds the machine's country and maps it to a continent. One lookup method queries an XML service
 * and fills every location property; the other queries a plain-text service and fills only
 * CountryCode. Both return false instead of throwing when the request or parsing fails.
 * GetContinent and GetContinentAsString then translate CountryCode through the country table into
 * a two-letter continent code, and from there into a Continent value or a display name, falling
 * back to EU for codes not in the table. GetContinentFromCurrentCulture skips the network and uses
 * the region of the current thread's culture. A lookup must run before the continent methods on
 * the same instance.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;

namespace MobileConfig.Classes.Utils
{
    /// <summary>
    /// ContinentFromAbb is the shown way to turn a continent code string into one of these values.
    /// </summary>
    public enum Continent
    {
        AustraliaOceania,
        Asia,
        Africa,
        Antarctica,
        SouthAmerica,
        Europe,
        NorthAmerica
    }

    public class GeoLocation
    {
        /// <summary>
        /// Location properties have private setters and stay null until a lookup fills them. The
        /// XML lookup sets all eleven, with absent tags becoming empty strings, while the
        /// plain-text lookup sets only CountryCode.
        /// </summary>
        public string IP { get; private set; }
        public string CountryCode { get; private set; }
        public string CountryName { get; private set; }
        public string RegionCode { get; private set; }
        public string RegionName { get; private set; }
        public string City { get; private set; }
        public string ZipCode { get; private set; }
        public string TimeZone { get; private set; }
        public string Latitude { get; private set; }
        public string Longitude { get; private set; }
        public string MetroCode { get; private set; }

        /// <summary>
        /// Maps each of the seven continent codes to a display name and is read only by
        /// ContinentFullNameFromAbb. Its codes are the same as the case labels of ContinentFromAbb.
        /// </summary>
        private static string[,] ContinentToFullName = new string[,]
        {
              {"EU", "Europe"},
              {"AS", "Asia"},
              {"NA", "North America"},
              {"AF", "Africa"},
              {"AN", "Antarctica"},
              {"SA", "South America"},
              {"OC", "Australia/Oceania"}
        };

        /// <summary>
        /// Maps a two-letter country code to one of the seven continent codes.
        /// GetContinentFromCountry searches the rows in order, so only the first row for a code
        /// counts. The two columns are separate code spaces: the country code NA in the first
        /// column maps to AF, while NA in the second column means North America. Examples: DE gives
        /// EU, CA gives NA, CY gives AS, and TR and RU give EU.
        /// </summary>
        private static string[,] CountryContinent = new string[,]
            {
                                    {"AD","EU"}
                                   ,{"AE","AS"}
                                   ,{"AF","AS"}
                                   ,{"AG","NA"}
                                   ,{"AI","NA"}
                                   ,{"AL","EU"}
                                   ,{"AM","AS"}
                                   ,{"AN","NA"}
                                   ,{"AO","AF"}
                                   ,{"AP","AS"}
                                   ,{"AQ","AN"}
                                   ,{"AR","SA"}
                                   ,{"AS","OC"}
                                   ,{"AT","EU"}
                                   ,{"AU","OC"}
                                   ,{"AW","NA"}
                                   ,{"AX","EU"}
                                   ,{"AZ","AS"}
                                   ,{"BA","EU"}
                                   ,{"BB","NA"}
                                   ,{"BD","AS"}
                                   ,{"BE","EU"}
                                   ,{"BF","AF"}
                                   ,{"BG","EU"}
                                   ,{"BH","AS"}
                                   ,{"BI","AF"}
                                   ,{"BJ","AF"}
                                   ,{"BL","NA"}
                                   ,{"BM","NA"}
                                   ,{"BN","AS"}
                                   ,{"BO","SA"}
                                   ,{"BR","SA"}
                                   ,{"BS","NA"}
                                   ,{"BT","AS"}
                                   ,{"BV","AN"}
                                   ,{"BW","AF"}
                                   ,{"BY","EU"}
                                   ,{"BZ","NA"}
                                   ,{"CA","NA"}
                                   ,{"CC","AS"}
                                   ,{"CD","AF"}
                                   ,{"CF","AF"}
                                   ,{"CG","AF"}
                                   ,{"CH","EU"}
                                   ,{"CI","AF"}
                                   ,{"CK","OC"}
                                   ,{"CL","SA"}
                                   ,{"CM","AF"}
                                   ,{"CN","AS"}
                                   ,{"CO","SA"}
                                   ,{"CR","NA"}
                                   ,{"CU","NA"}
                                   ,{"CV","AF"}
                                   ,{"CX","AS"}
                                   ,{"CY","AS"}
                                   ,{"CZ","EU"}
                                   ,{"DE","EU"}
                                   ,{"DJ","AF"}
                                   ,{"DK","EU"}
                                   ,{"DM","NA"}
                                   ,{"DO","NA"}
                                   ,{"DZ","AF"}
                                   ,{"EC","SA"}
                                   ,{"EE","EU"}
                                   ,{"EG","AF"}
                                   ,{"EH","AF"}
                                   ,{"ER","AF"}
                                   ,{"ES","EU"}
                                   ,{"ET","AF"}
                                   ,{"EU","EU"}
                                   ,{"FI","EU"}
                                   ,{"FJ","OC"}
                                   ,{"FK","SA"}
                                   ,{"FM","OC"}
                                   ,{"FO","EU"}
                                   ,{"FR","EU"}
                                   ,{"FX","EU"}
                                   ,{"GA","AF"}
                                   ,{"GB","EU"}
                                   ,{"GD","NA"}
                                   ,{"GE","AS"}
                                   ,{"GF","SA"}
                                   ,{"GG","EU"}
                                   ,{"GH","AF"}
                                   ,{"GI","EU"}
                                   ,{"GL","NA"}
                                   ,{"GM","AF"}
                                   ,{"GN","AF"}
                                   ,{"GP","NA"}
                                   ,{"GQ","AF"}
                                   ,{"GR","EU"}
                                   ,{"GS","AN"}
                                   ,{"GT","NA"}
                                   ,{"GU","OC"}
                                   ,{"GW","AF"}
                                   ,{"GY","SA"}
                                   ,{"HK","AS"}
                                   ,{"HM","AN"}
                                   ,{"HN","NA"}
                                   ,{"HR","EU"}
                                   ,{"HT","NA"}
                                   ,{"HU","EU"}
                                   ,{"ID","AS"}
                                   ,{"IE","EU"}
                                   ,{"IL","AS"}
                                   ,{"IM","EU"}
                                   ,{"IN","AS"}
                                   ,{"IO","AS"}
                                   ,{"IQ","AS"}
                                   ,{"IR","AS"}
                                   ,{"IS","EU"}
                                   ,{"IT","EU"}
                                   ,{"JE","EU"}
                                   ,{"JM","NA"}
                                   ,{"JO","AS"}
                                   ,{"JP","AS"}
                                   ,{"KE","AF"}
                                   ,{"KG","AS"}
                                   ,{"KH","AS"}
                                   ,{"KI","OC"}
                                   ,{"KM","AF"}
                                   ,{"KN","NA"}
                                   ,{"KP","AS"}
                                   ,{"KR","AS"}
                                   ,{"KW","AS"}
                                   ,{"KY","NA"}
                                   ,{"KZ","AS"}
                                   ,{"LA","AS"}
                                   ,{"LB","AS"}
                                   ,{"LC","NA"}
                                   ,{"LI","EU"}
                                   ,{"LK","AS"}
                                   ,{"LR","AF"}
                                   ,{"LS","AF"}
                                   ,{"LT","EU"}
                                   ,{"LU","EU"}
                                   ,{"LV","EU"}
                                   ,{"LY","AF"}
                                   ,{"MA","AF"}
                                   ,{"MC","EU"}
                                   ,{"MD","EU"}
                                   ,{"ME","EU"}
                                   ,{"MF","NA"}
                                   ,{"MG","AF"}
                                   ,{"MH","OC"}
                                   ,{"MK","EU"}
                                   ,{"ML","AF"}
                                   ,{"MM","AS"}
                                   ,{"MN","AS"}
                                   ,{"MO","AS"}
                                   ,{"MP","OC"}
                                   ,{"MQ","NA"}
                                   ,{"MR","AF"}
                                   ,{"MS","NA"}
                                   ,{"MT","EU"}
                                   ,{"MU","AF"}
                                   ,{"MV","AS"}
                                   ,{"MW","AF"}
                                   ,{"MX","NA"}
                                   ,{"MY","AS"}
                                   ,{"MZ","AF"}
                                   ,{"NA","AF"}
                                   ,{"NC","OC"}
                                   ,{"NE","AF"}
                                   ,{"NF","OC"}
                                   ,{"NG","AF"}
                                   ,{"NI","NA"}
                                   ,{"NL","EU"}
                                   ,{"NO","EU"}
                                   ,{"NP","AS"}
                                   ,{"NR","OC"}
                                   ,{"NU","OC"}
                                   ,{"NZ","OC"}
                                   ,{"OM","AS"}
                                   ,{"PA","NA"}
                                   ,{"PE","SA"}
                                   ,{"PF","OC"}
                                   ,{"PG","OC"}
                                   ,{"PH","AS"}
                                   ,{"PK","AS"}
                                   ,{"PL","EU"}
                                   ,{"PM","NA"}
                                   ,{"PN","OC"}
                                   ,{"PR","NA"}
                                   ,{"PS","AS"}
                                   ,{"PT","EU"}
                                   ,{"PW","OC"}
                                   ,{"PY","SA"}
                                   ,{"QA","AS"}
                                   ,{"RE","AF"}
                                   ,{"RO","EU"}
                                   ,{"RS","EU"}
                                   ,{"RU","EU"}
                                   ,{"RW","AF"}
                                   ,{"SA","AS"}
                                   ,{"SB","OC"}
                                   ,{"SC","AF"}
                                   ,{"SD","AF"}
                                   ,{"SE","EU"}
                                   ,{"SG","AS"}
                                   ,{"SH","AF"}
                                   ,{"SI","EU"}
                                   ,{"SJ","EU"}
                                   ,{"SK","EU"}
                                   ,{"SL","AF"}
                                   ,{"SM","EU"}
                                   ,{"SN","AF"}
                                   ,{"SO","AF"}
                                   ,{"SR","SA"}
                                   ,{"ST","AF"}
                                   ,{"SV","NA"}
                                   ,{"SY","AS"}
                                   ,{"SZ","AF"}
                                   ,{"TC","NA"}
                                   ,{"TD","AF"}
                                   ,{"TF","AN"}
                                   ,{"TG","AF"}
                                   ,{"TH","AS"}
                                   ,{"TJ","AS"}
                                   ,{"TK","OC"}
                                   ,{"TL","AS"}
                                   ,{"TM","AS"}
                                   ,{"TN","AF"}
                                   ,{"TO","OC"}
                                   ,{"TR","EU"}
                                   ,{"TT","NA"}
                                   ,{"TV","OC"}
                                   ,{"TW","AS"}
                                   ,{"TZ","AF"}
                                   ,{"UA","EU"}
                                   ,{"UG","AF"}
                                   ,{"UM","OC"}
                                   ,{"US","NA"}
                                   ,{"UY","SA"}
                                   ,{"UZ","AS"}
                                   ,{"VA","EU"}
                                   ,{"VC","NA"}
                                   ,{"VE","SA"}
                                   ,{"VG","NA"}
                                   ,{"VI","NA"}
                                   ,{"VN","AS"}
                                   ,{"VU","OC"}
                                   ,{"WF","OC"}
                                   ,{"WS","OC"}
                                   ,{"YE","AS"}
                                   ,{"YT","AF"}
                                   ,{"ZA","AF"}
                                   ,{"ZM","AF"}
                                   ,{"ZW","AF"}
            };

        /// <summary>
        /// Returns the inner text of the first element whose tag name matches exactly and
        /// case-sensitively. A missing element makes the indexer yield null, and the resulting
        /// exception is caught, so an absent tag comes back as an empty string rather than null.
        /// </summary>
        private static string GetXMLValue(XmlDocument doc, string Tag)
        {
            try
            {
                return doc.GetElementsByTagName(Tag)[0].InnerText;
            }
            catch(Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Requests the XML record for ip, or for the caller's own address when ip is null, since
        /// concatenating null adds nothing to the request path. Network and XML errors propagate,
        /// because the catch only rethrows; GetGeoLocationFreegeoip turns them into false. If the
        /// request or the response is not of the HTTP type, no property is set and the method still
        /// returns normally.
        /// </summary>
        private void GetGeoLocationFreegeoipCore(string ip)
        {
            try
            {
                var httpWebRequest = WebRequest.Create("http://freegeoip.net/xml/" + ip) as HttpWebRequest;
                if (httpWebRequest != null)
                {
                    httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; SLCC1; .NET CLR 2.0.50727)";
                    using (var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse)
                    {
                        if (httpWebResponse != null)
                        {
                            using (var responseReader = new StreamReader(httpWebResponse.GetResponseStream()))
                            {
                                var doc = new XmlDocument();
                                // Load reads the whole response as one XML document; a body that
                                // is not XML throws, and the wrapper turns that into false.
                                doc.Load(responseReader);
                                // Each property takes the first element with its tag. A tag
                                // missing from the document yields an empty string, so after a
                                // successful parse none of the eleven properties is null.
                                IP = GetXMLValue(doc, "IP");
                                CountryCode = GetXMLValue(doc, "CountryCode");
                                CountryName = GetXMLValue(doc, "CountryName");
                                RegionCode = GetXMLValue(doc, "RegionCode");
                                RegionName = GetXMLValue(doc, "RegionName");
                                City = GetXMLValue(doc, "City");
                                ZipCode = GetXMLValue(doc, "ZipCode");
                                TimeZone = GetXMLValue(doc, "TimeZone");
                                Latitude = GetXMLValue(doc, "Latitude");
                                Longitude = GetXMLValue(doc, "Longitude");
                                MetroCode = GetXMLValue(doc, "MetroCode");
                            }
                        }
                    }
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Any exception, from the network or from the service, returns false and leaves
        /// CountryCode unchanged, since the assignment happens only after the download succeeds.
        /// </summary>
        private bool GetGeoLocationIpinfoCore(string ip)
        {
            try
            {
                // With ip null the request path is just country; with an ip it is that ip followed
                // by /country.
                var requestString = "http://ipinfo.io/" + (ip != null ? ip + "/" : "") + "country";
                using (var client = new WebClient())
                {
                    // The body is trimmed of surrounding whitespace and otherwise stored as it is.
                    // A body that matches no table row later falls back to EU in
                    // GetContinentFromCountry.
                    CountryCode = client.DownloadString(requestString).Trim();
                }
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True means the request ran without throwing, not that any property holds data. A
        /// response of a non-HTTP type leaves every property null and still returns true.
        /// </summary>
        public bool GetGeoLocationFreegeoip(string ip)
        {
            try
            {
                GetGeoLocationFreegeoipCore(ip);
                return true;
            }
            catch(Exception)
            {
                return false;            
            }
        }

        /// <summary>
        /// On success only CountryCode is set, which is all that GetContinent and
        /// GetContinentAsString read.
        /// </summary>
        public bool GetGeoLocationIpinfo(string ip)
        {
            return GetGeoLocationIpinfoCore(ip);
        }

        /// <summary>
        /// Searches the country table linearly with exact, case-sensitive string equality. A code
        /// missing from the table, a lowercase code such as us, and null all fall back to EU, so an
        /// unrun or failed lookup ends in Europe.
        /// </summary>
        private string GetContinentFromCountry(string countryCode)
        {
            try
            {
                // GetLength(0) is the row count; column 0 holds the country code and column 1 the
                // continent code.
                for (int i = 0; i < CountryContinent.GetLength(0); i++)
                {
                    if (CountryContinent[i, 0] == countryCode)
                        return CountryContinent[i, 1];
                }
            }
            catch(Exception)
            {
            }
            return "EU";
        }

        /// <summary>
        /// Returns the display name for a continent code, or the text &lt;not found&gt; for any
        /// other input. When called through GetContinentAsString, its input comes from the country
        /// table or the EU fallback.
        /// </summary>
        private string ContinentFullNameFromAbb(string abb)
        {
            for (int i = 0; i < ContinentToFullName.GetLength(0); i++)
            {
                if (ContinentToFullName[i, 0] == abb)
                    return ContinentToFullName[i, 1];
            }
            return "<not found>";
        }


        /// <summary>
        /// Converts a continent code to the enum with exact matching; anything else, including null
        /// or lowercase text, throws ArgumentException. Callers in this class pass only results of
        /// GetContinentFromCountry.
        /// </summary>
        public Continent ContinentFromAbb(string abb)
        {
            switch (abb)
            {
                case "EU":
                    return Continent.Europe;
                case "AS":
                    return Continent.Asia;
                case "NA":
                    return Continent.NorthAmerica;
                case "AF":
                    return Continent.Africa;
                case "AN":
                    return Continent.Antarctica;
                case "SA":
                    return Continent.SouthAmerica;
                case "OC":
                    return Continent.AustraliaOceania;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Example: a CountryCode of BR becomes SA and then South America; with CountryCode still
        /// null the result is Europe.
        /// </summary>
        public String GetContinentAsString()
        {
            return ContinentFullNameFromAbb(GetContinentFromCountry(CountryCode));
        }

        /// <summary>
        /// Example: a CountryCode of CA gives NA and thus NorthAmerica, MX does the same, and a
        /// null CountryCode from an unrun or failed lookup gives Europe.
        /// </summary>
        public Continent GetContinent()
        {
            return ContinentFromAbb(GetContinentFromCountry(CountryCode));
        }

        /// <summary>
        /// Takes the region from the current thread's culture name; for example, en-US gives US,
        /// then NA, then NorthAmerica, and en-GB gives GB and Europe. A culture name without a
        /// region can make the RegionInfo constructor throw ArgumentException, which this method
        /// does not catch.
        /// </summary>
        public Continent GetContinentFromCurrentCulture()
        {
            var country = new RegionInfo(Thread.CurrentThread.CurrentCulture.Name).TwoLetterISORegionName;
            return ContinentFromAbb(GetContinentFromCountry(country));
        }
    }

}
