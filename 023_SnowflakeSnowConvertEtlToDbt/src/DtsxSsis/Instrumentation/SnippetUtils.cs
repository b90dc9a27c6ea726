using System;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation
{
    public static class SnippetUtils
    {
        /// <summary>
        /// SSIS expects the string GUIDs to be formatted in upper case
        /// enclosed in curly braces
        /// </summary>
        public static string FormatGuid(this Guid guid)
        {
            // The "B" format gives the braced form, so the result looks like
            // "{B4939A46-284E-42A5-A4A4-6AD1B12EAE6E}".
            return guid.ToString("B").ToUpperInvariant();
        }
    }

}
