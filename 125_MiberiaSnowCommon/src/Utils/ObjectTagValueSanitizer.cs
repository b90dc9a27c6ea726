/*
 * Escapes backslashes first, then quotes, so backslashes added for quotes are not doubled again.
 */
using System;

namespace Miberia.Snow.Common.Utils
{
    public static class ObjectTagValueSanitizer
    {
        public static string SanitizeValue(String value)
        {
            string sanitizedValue = value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
            return sanitizedValue;
        }
    }
}
