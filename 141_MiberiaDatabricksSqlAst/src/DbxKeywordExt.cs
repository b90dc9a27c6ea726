/*
 * Builds the keyword text table by adding this dialect's words to the end of HvKeywordExt.Values,
 * so a Keyword's number indexes its text and "FORCE" sits last.
 */
using Miberia.Hv.Sql.Ast;
using System.Linq;

namespace Miberia.Databricks.Sql.Ast
{
    public static class DbxKeywordExt
    {
        public static readonly string[] Values =
            HvKeywordExt.Values.Concat(new string[] {
            // Dbx keywords go here
            "FORCE"
            }).ToArray();

        static DbxKeywordExt()
        {
            const int countOfKeywords = 700;
            // A mismatch throws here, so any use of this type then fails with a
            // TypeInitializationException.
            if (Values.Length != countOfKeywords)
            {
                var message = "Keyword enumeration is out of sync.";
                throw new System.InvalidOperationException(message);
            }
        }

        /// <summary>
        /// No range check is made: a value outside 0 to 699 throws IndexOutOfRangeException.
        /// </summary>
        public static string ToText(this Keyword keyword)
        {
            return Values[(int)keyword];
        }
    }
}
