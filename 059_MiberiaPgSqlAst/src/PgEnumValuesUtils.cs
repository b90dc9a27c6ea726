/*
 * Turns keyword and literal enum values into their text by using each value's integer as an index
 * into PgKeywordExt.Values, and throws InvalidOperationException when that slot is null. Callers
 * reach it through the shared Instance.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.Enums;
    public class PgEnumValuesUtils : EnumValuesUtils
    {
        protected PgEnumValuesUtils()
        {
        }

        public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
        {
            // An enum value at or beyond the array length throws IndexOutOfRangeException here,
            // before the null check is reached.
            string s = PgKeywordExt.Values[(int)kw];
            if (null == s)
            {
                throw new System.InvalidOperationException("Missing Keyword");
            }
            return s;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            string s = PgKeywordExt.Values[(int)kw];
            if (null == s)
            {
                throw new System.InvalidOperationException("Missing Keyword");
            }
            return s;
        }
        public static readonly PgEnumValuesUtils Instance = new PgEnumValuesUtils();
    }
}
