/*
 * String helpers for matching names and building URLs. RemoveDiacritics decomposes the text, drops
 * combining marks and recomposes it, so "Economía" becomes "Economia". GetCategoryColor fetches
 * the theme's section colors once into a static cache and compares names after turning hyphens
 * into spaces, lowercasing and stripping accents on both sides, so "mundo-hoy" matches "Mundo
 * Hoy".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Ray.Models.Models.Theme;
using Ray.Services.Api;

namespace Ray.Helpers
{
    public static class AppHelper
    {
        private const string DefaultCategoryColor = "#C62828"; // colors.xml primaryColor
        private static List<SectionsColor> sectionsColors;

        public static string RemoveDiacritics(this string text)
        {
            var result = new StringBuilder();
            foreach (var c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    result.Append(c);
            }

            return result.ToString().Normalize(NormalizationForm.FormC);
        }

        public static string GetCategoryColor(string categoryName)
        {
            // A failed or null fetch caches an empty list, so it is not retried and every lookup
            // returns the default color.
            if (sectionsColors == null)
            {
                try
                {
                    sectionsColors = new ThemeService().GetAll() ?? new List<SectionsColor>();
                }
                catch
                {
                    sectionsColors = new List<SectionsColor>();
                }
            }

            var name = categoryName?.Replace("-", " ").ToLower().RemoveDiacritics();
            var color = sectionsColors.FirstOrDefault(x => x.Name?.Replace("-", " ").ToLower().RemoveDiacritics() == name)?.Color;

            return string.IsNullOrEmpty(color) ? DefaultCategoryColor : color;
        }

        public static string BuildUrlForSharing(string text)
        {
            // Example: "Año Nuevo!" becomes "ano nuevo!" and then "anonuevo", since only ASCII
            // letters, digits and hyphens survive; text must not be null.
            return new string(text.ToLower().RemoveDiacritics().Where(c => char.IsAsciiLetterOrDigit(c) || c == '-').ToArray());
        }
    }
}
