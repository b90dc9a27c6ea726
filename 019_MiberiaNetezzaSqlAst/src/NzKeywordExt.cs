/*
 * Builds the Netezza keyword text table by appending seven Netezza-only words to the PostgreSQL
 * table, and maps a Keyword to its text by using its numeric value as the array index.
 */
using System;
using System.Linq;

namespace Miberia.Netezza.Sql.Ast
{
    public static class NzKeywordExt
    {
        static NzKeywordExt()
        {
            Values = new string[] { }.Concat(global::Miberia.Pg.Sql.Ast.PgKeywordExt.Values).Concat(new string[] { 
                "DATA_VERSION_RETENTION_TIME",
                "DISTRIBUTE",
                "INT1",
                "ORGANIZE",
                "RANDOM",
                "SAMEAS",
                "TIMESPAN"}).ToArray();
            // The Keyword enum must have exactly 874 members, which means the PostgreSQL list must
            // supply 867. On a mismatch the type initializer throws, and every later use of
            // NzKeywordExt fails.
            if (Values.Length != 874)
            {
                throw new InvalidOperationException("Keyword enumeration is out of sync.");
            }
        }
        /// <summary> Returns the keyword text for this keyword. </summary>
        public static string ToText(this Keyword keyword)
        {
            // The enum's numeric order must match the array order: the PostgreSQL words come
            // first, then the seven appended words.
            return Values[(int)keyword];
        }
        public static readonly string[] Values;
   }
}
