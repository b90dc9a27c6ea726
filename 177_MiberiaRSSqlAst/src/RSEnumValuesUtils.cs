/*
 * Supplies keyword text for the EnumValuesUtils base through one shared Instance, reading both
 * keyword and literal-kind numbers as indexes into RSKeywordExt.Values.
 */
using System;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.RS.Sql.Ast
{
    public class RSEnumValuesUtils : EnumValuesUtils
    {
        public static readonly RSEnumValuesUtils Instance = new RSEnumValuesUtils();

        protected RSEnumValuesUtils()
        {
        }

        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            // A null entry raises InvalidOperationException rather than returning null, and a
            // number past the table end throws IndexOutOfRangeException.
            var result = RSKeywordExt.Values[(int)kw];
            if (result == null)
                throw new InvalidOperationException("Missing Keyword");
            return result;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            var result = RSKeywordExt.Values[(int)kw];
            if (result == null)
                throw new InvalidOperationException("Missing Keyword");
            return result;
        }
    }
}
