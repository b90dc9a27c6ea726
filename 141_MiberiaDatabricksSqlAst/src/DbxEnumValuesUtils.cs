/*
 * Singleton that maps AnsiSql literal kinds and keywords to their Databricks text by using the
 * enum value as an index into DbxKeywordExt.Values.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Databricks.Sql.Ast
{
    public class DbxEnumValuesUtils : EnumValuesUtils
    {
        private DbxEnumValuesUtils() { }
        public static readonly DbxEnumValuesUtils Instance = new();
        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            // Both overloads read one table, so a LiteralKind and a Keyword with equal numeric
            // values give the same text; a null entry throws instead of returning null.
            string text = DbxKeywordExt.Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Keyword");
            return text;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            string text = DbxKeywordExt.Values[(int)kw];
            if (text == null)
                throw new InvalidOperationException("Missing Keyword");
            return text;
        }
    }
}
