// Stand-in for the TimeAgo NuGet package (not served here): "hace 5 minutos" in Spanish, "5 minutes ago" otherwise.
using System;
using System.Globalization;

namespace TimeAgo
{
    public static class DateTimeExtensions
    {
        public static string TimeAgo(this DateTime dateTime, CultureInfo culture)
        {
            var span = DateTime.Now - dateTime;
            var spanish = culture.TwoLetterISOLanguageName == "es";
            if (span.TotalMinutes < 1)
                return spanish ? "hace un momento" : "just now";
            var (count, unit) = span.TotalHours < 1 ? ((int)span.TotalMinutes, 0)
                : span.TotalDays < 1 ? ((int)span.TotalHours, 1)
                : span.TotalDays < 30 ? ((int)span.TotalDays, 2)
                : span.TotalDays < 365 ? ((int)(span.TotalDays / 30), 3)
                : ((int)(span.TotalDays / 365), 4);
            var units = spanish
                ? new[] { "minuto", "hora", "día", "mes", "año" }
                : new[] { "minute", "hour", "day", "month", "year" };
            var name = units[unit] + (count == 1 ? "" : spanish && unit == 3 ? "es" : "s");
            return spanish ? $"hace {count} {name}" : $"{count} {name} ago";
        }
    }
}
