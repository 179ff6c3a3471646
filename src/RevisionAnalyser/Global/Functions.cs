using System;
using System.Net;

namespace RevisionAnalyser.Global
{
    public static class Functions
    {
        /// <summary>
        /// Encodes &amp;, &lt;, &gt; and quotes so the text can be written into an HTML page.
        /// </summary>
        public static string HTMLEncodeSpecialChars(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// Midnight of the given day, marked as UTC, e.g. 3 May 2010 14:20 local gives
        /// 3 May 2010 00:00 UTC.
        /// </summary>
        public static DateTime GetSimpleUtcDate(DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, DateTimeKind.Utc);
        }
    }
}
