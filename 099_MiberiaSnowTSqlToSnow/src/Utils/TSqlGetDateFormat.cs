/*
 * Maps SQL Server CONVERT datetime style numbers, held as strings, to Snowflake datetime format
 * strings, and falls back to the style "20" format for any style not listed. GetFormat only reads
 * the shared public Formats dictionary, so changes made to that dictionary change what every
 * caller gets. Keys are matched exactly after trimming. This means a zero-padded "020" is not
 * found and falls back, while " 101 " resolves to "mm/dd/yyyy". Style "999" is not listed, so it
 * yields "yyyy-mm-dd hh:mi:ss".
 */
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// https://learn.microsoft.com/en-us/sql/t-sql/functions/cast-and-convert-transact-sql?view=sql-server-ver17#datetime-styles
    /// https://learn.microsoft.com/en-us/sql/t-sql/data-types/date-and-time-styles-for-string-literals-in-sql-server?view=sql-server-ver17#date-and-time-styles-that-are-supported-by---cast-----convert-
    /// </summary>
    public static class TSqlGetDateFormat
    {
        /// <summary>
        /// Returns the Snowflake datetime format for the given SQL Server style, or the format of style
        /// "20" when the style is not listed.
        /// </summary>
        public static string GetFormat(string style)
        {
            // The style must not be null, since Trim is called on it. Only surrounding whitespace
            // is removed, so the key must otherwise match exactly.
            string normalized = style.Trim();
            // The fallback reads Formats["20"] with the indexer, which throws KeyNotFoundException
            // if that entry is ever removed from the public dictionary. The "20" entry must
            // therefore stay present.
            return Formats.TryGetValue(normalized, out var format) ? format : Formats["20"];
        }

        /// <summary>
        /// Supported Transact-SQL <c>CAST</c>/<c>CONVERT</c> datetime styles mapped to a Snowflake datetime format.
        /// </summary>
        public static Dictionary<string, string> Formats { get; } = new()
        {
            // Date only styles
            { "1"  , "mm/dd/yy" },
            { "2"  , "yy.mm.dd"},
            { "3"  , "dd/mm/yy"},
            { "4"  , "dd.mm.yy"},
            { "5"  , "dd-mm-yy"},
            { "6"  , "dd Mon yy"},
            { "7"  , "Mon dd, yy"},
            { "10" , "mm-dd-yy"},
            { "11" , "yy/mm/dd"},
            { "12" , "yymmdd"},
            { "23" , "yyyy-mm-dd" },
            { "101", "mm/dd/yyyy" },
            { "102", "yyyy.mm.dd" },
            { "103", "dd/mm/yyyy" },
            { "104", "dd.mm.yyyy" },
            { "105", "dd-mm-yyyy" },
            { "106", "dd Mon yyyy" },
            { "107", "Mon dd, yyyy" },
            { "110", "mm-dd-yyyy" },
            { "111", "yyyy/mm/dd" },
            { "112", "yyyymmdd" },
            // Time only styles
            { "8", "hh:mi:ss" },
            { "14", "hh:mi:ss:ff3" },
            { "24", "hh:mi:ss" },
            { "108", "hh:mi:ss" },
            { "114", "hh:mi:ss:ff3" },
            // Date and time styles
            { "0", "Mon dd yyyy hh12:mi PM" },
            { "9", "Mon dd yyyy hh12:mi:ss:ff3 PM" },
            { "13", "dd Mon yyyy hh:mi:ss:ff3" },
            { "20", "yyyy-mm-dd hh:mi:ss" },
            { "21", "yyyy-mm-dd hh:mi:ss.ff3" },
            { "22", "mm/dd/yy hh12:mi:ss PM" },
            { "25", "yyyy-mm-dd hh:mi:ss.ff3" },
            { "100", "Mon dd yyyy hh12:mi PM" },
            { "109", "Mon dd yyyy hh12:mi:ss:ff3 PM" },
            { "113", "dd Mon yyyy hh:mi:ss:ff3" },
            { "120", "yyyy-mm-dd hh:mi:ss" },
            { "121", "yyyy-mm-dd hh:mi:ss.ff3" },
            { "126", "yyyy-mm-dd\"T\"hh:mi:ss.ff3" },
            { "127", "yyyy-mm-dd\"T\"hh:mi:ss.ff3" },
            { "130", "dd mmm yyyy hh12:mi:ss:ff3 PM" },
            { "131", "dd mmm yyyy hh12:mi:ss:ff3 PM" }
        };
    }
}
