/*
 * Maps a compact JSON header of programs and a date onto readable names through Newtonsoft
 * JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace Ray.Models.Models.Header
{
    public class HeaderModel
    {
        /// <summary>
        /// JSON key "p" fills Program, and "d" fills Date.
        /// </summary>
        [JsonProperty(PropertyName = "p")]
        public Program[] Program { get; set; }

        [JsonProperty(PropertyName = "d")]
        public string Date { get; set; }
    }

    public class Program
    {
        /// <summary>
        /// Properties without attributes (id, h, f, u, su, s, c, mun) bind by their own names; only
        /// n, i, mu, w and live are renamed.
        /// </summary>
        public string id { get; set; }

        public string h { get; set; }

        public string f { get; set; }

        [JsonProperty(PropertyName = "n")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "i")]
        public string Image { get; set; }

        public string u { get; set; }

        [JsonProperty(PropertyName = "mu")]
        public string Url { get; set; }

        public string su { get; set; }

        public string s { get; set; }

        public string c { get; set; }

        /// <summary>
        /// WifiRequired stays a string as sent, not a bool, unlike Live.
        /// </summary>
        [JsonProperty(PropertyName = "w")]
        public string WifiRequired { get; set; }

        public string mun { get; set; }

        [JsonProperty(PropertyName = "live")]
        public bool Live { get; set; }
    }
}
