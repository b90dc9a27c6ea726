// Added: the keyword texts of the Hive AST for the parser (139's HvParser hands
// Ast.HvEnumValuesUtils.Instance to the ANSI parser it extends) but that the first commit does not hold;
// written from that caller in the form of the other dialects' EnumValuesUtils (062's
// SparkEnumValuesUtils): keyword texts come from HvKeywordExt.Values, which holds the ANSI keywords and
// the Hive ones.
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>Keyword text lookups for this dialect, backed by HvKeywordExt.Values.</summary>
    public class HvEnumValuesUtils : EnumValuesUtils
    {
        public static readonly new HvEnumValuesUtils Instance = new HvEnumValuesUtils();

        protected HvEnumValuesUtils()
        {
        }

        /// <summary>LiteralKind values index the same keyword table as Keyword values. A null entry throws.</summary>
        public override string GetText(LiteralKind kw)
        {
            var txt = HvKeywordExt.Values[(int)kw];
            if (txt == null)
                throw new System.InvalidOperationException("Missing Keyword");
            return txt;
        }

        public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
        {
            var txt = HvKeywordExt.Values[(int)kw];
            if (txt == null)
                throw new System.InvalidOperationException("Missing Keyword");
            return txt;
        }
    }
}
