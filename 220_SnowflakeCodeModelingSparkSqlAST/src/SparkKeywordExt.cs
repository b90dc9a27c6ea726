/*
 * Builds the Spark keyword text table once, in the static constructor, by appending Spark-only
 * words after the shared EnumValues.keywordValues list. Entries are indexed by Keyword value, and
 * both ToText and SparkEnumValuesUtils read the array directly.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public static class SparkKeywordExt
    {
        public static readonly string[] Values;
        static SparkKeywordExt()
        {
            var list = new List<string>();
            // The order of the appended words fixes their Keyword numbers; with 598 base entries,
            // AFTER lands at 598 and ZORDER at 628.
            Values = list
                .Concat(EnumValues.keywordValues)
                .Concat(new string[] {
                    "AFTER",
                    "ALTER",
                    "BYTE",
                    "CHANGE",
                    "DEEP",
                    "DBPROPERTIES",
                    "DROP",
                    "EXTENDED",
                    "FIRST",
                    "FUNCTIONS",
                    "IDENTITY",
                    "IMAGE",
                    "MASK",
                    "NOSCAN",
                    "OPTIMIZE",
                    "OPTIONS",
                    "RECOVER",
                    "REMOVE",
                    "SEMI",
                    "SERDE",
                    "SERDEPROPERTIES",
                    "SHALLOW",
                    "SHORT",
                    "SYNC",
                    "TABLES",
                    "TAGS",
                    "TIMESERIES",
                    "USE",
                    "VIEWS",
                    "WIDGET",
                    "ZORDER",
                }
                ).ToArray();

            // With 31 words appended, keywordValues must hold exactly 598 entries; any other count
            // makes type initialization throw.
            if (Values.Length != 629)
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }
        /// <summary>
        /// No checks: a value past the end throws IndexOutOfRangeException and a null slot comes
        /// back as null.
        /// </summary>
        public static string ToText(this Keyword keyword)
        {
            return Values[(int)keyword];
        }
    }
}
