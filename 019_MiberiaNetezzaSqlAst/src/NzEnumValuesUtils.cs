/*
 * Maps literal-kind and keyword enum values to their text through the shared NzKeywordExt.Values
 * table, using a single instance that overrides the Pg behaviour. Both overloads index the table
 * by the enum's integer value and throw InvalidOperationException when the entry is null.
 */
using System;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzEnumValuesUtils : PgEnumValuesUtils
    {
        private NzEnumValuesUtils() { }
        public static readonly NzEnumValuesUtils Instance = new NzEnumValuesUtils();

        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            string result = NzKeywordExt.Values[(int)kw];
            if (result is null)
                throw new InvalidOperationException("Missing Keyword");
            return result;
        }
        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            string result = NzKeywordExt.Values[(int)kw];
            if (result is null)
                throw new InvalidOperationException("Missing Keyword");
            return result;
        }
    }
}
