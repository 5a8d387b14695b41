/*
 * Carries a request URL plus headers, which start as an empty dictionary.
 */
using System.Collections.Generic;

namespace Ray.Services
{
    public class ParamService
    {
        public string Url { get; set; }

        public Dictionary<string,string> Header = new Dictionary<string, string>();
    }
}
