/*
 * String and enum helpers for display: casing, HTML tag removal, enum description lookup and
 * extracting the first or last segment of a slash-separated category path.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace Ray.Common.Helpers
{
    public static class Extensions
    {
        /// <summary>
        /// "hELLO" becomes "Hello": only the first character is uppercased and the rest lowercased;
        /// null or empty input gives an empty string.
        /// </summary>
        public static string FirstCharToUpper(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            return char.ToUpper(s[0]) + s.Substring(1).ToLower();
        }
        public static string StripHtml(this string text)
        {
            // The lazy *? ends each match at the first >, so "<b>Hi</b>" becomes "Hi"; (.|\n) lets
            // a tag span line breaks, which . alone would not match.
            string htmlTagPattern = "<(.|\n)*?>";
            return Regex.Replace(text, htmlTagPattern, string.Empty);
        }
        public static string GetEnumDescription(this Enum value)
        {

            // Reads the DescriptionAttribute on the enum field whose name equals value.ToString();
            // without one, the member name itself is returned.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();

        }
        /// <summary>
        /// "news/local-sports" gives "local sports"; input without a slash comes back unchanged,
        /// hyphens included, and a null input throws inside the try and is returned as null by the
        /// catch.
        /// </summary>
        public static string GetParsedLastCategoryName(this string category)
        {
            try
            {
                var newCategory = category;
                if (category.Contains("/"))
                {
                    var slashIndex = category.LastIndexOf('/');
                    newCategory = category.Substring(slashIndex + 1);
                    return newCategory?.Replace("-", " ");
                }
                return newCategory;
            }
            catch
            {

                return category;
            }
        }
        /// <summary>
        /// Mirrors the last-segment helper but cuts at the first slash: "news-world/local" gives
        /// "news world".
        /// </summary>
        public static string GetParsedFirstCategoryName(this string category)
        {
            try
            {
                var newCategory = category;
                if (category.Contains("/"))
                {
                    var slashIndex = category.IndexOf('/');
                    newCategory = category.Substring(0, slashIndex);
                    return newCategory?.Replace("-", " ");
                }
                return newCategory;
            }
            catch
            {
                return category;
            }
        }
    }
}
