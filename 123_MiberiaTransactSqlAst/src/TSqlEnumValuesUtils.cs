/*
 * Maps T-SQL keyword and literal-kind numbers to their text through one shared singleton.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlEnumValuesUtils : EnumValuesUtils
	{
		public static readonly TSqlEnumValuesUtils Instance = new TSqlEnumValuesUtils();
		protected TSqlEnumValuesUtils() { }
		/// <summary>
		/// Both overloads index TSqlKeywordExt.Values by the enum's integer value, and a null entry
		/// throws InvalidOperationException rather than returning null.
		/// </summary>
		public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw) { string s = TSqlKeywordExt.Values[(int)kw]; if (s == null) throw new System.InvalidOperationException("Missing Keyword"); return s; }
		public override string GetText(Miberia.AnsiSql.AST.Keyword kw) { string s = TSqlKeywordExt.Values[(int)kw]; if (s == null) throw new System.InvalidOperationException("Missing Keyword"); return s; }
	}

}
