/*
 * Builds one keyword text table, with the Pg keyword list followed by extra keywords, and maps a
 * Keyword value to its text by position.
 */
using Miberia.Pg.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.GP.Sql.Ast
{
    public static class GPKeywordExt
    {
        public static readonly string[] Values;
        static GPKeywordExt()
        {
            Values = new List<string>()
                .Concat(PgKeywordExt.Values)
                .Concat(new string[] {
                    "COORDINATOR", "DISTRIBUTED", "ERRORS", "EXCHANGE", "FILL", "HOST", "INCLUSIVE", "INITPLAN", "MISSING", "NEWLINE", "PERSISTENTLY", "PROTOCOL", "RANDOMLY", "READABLE", "REJECT", "REPLICATED", "ROOTPARTITION", "SEGMENT", "SEGMENTS", "SPLIT", "SUBPARTITION", "VALIDATION", "WEB", "WRITABLE", "LAST" })
                .ToArray();
            // Type initialization fails if the total differs from 892. With the 25 words added
            // above, PgKeywordExt.Values must hold 867 entries, which puts COORDINATOR at index
            // 867.
            if (Values.Length != 892) throw new InvalidOperationException("Keyword enumeration is out of sync.");
        }

        public static string ToText(this Keyword keyword)
        {
            return Values[(int)keyword];
        }
    }
}
