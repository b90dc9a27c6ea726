/*
 * Maps both literal kinds and keywords to text by using the enum's integer value as an index into
 * one shared lookup array. A null entry throws InvalidOperationException, and a single shared
 * instance is exposed statically.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;


namespace Miberia.T12Data.Sql.Ast {
	public class T12EnumValuesUtils : EnumValuesUtils {
		protected T12EnumValuesUtils() {
		}

		public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
			=> KeywordExt.Values[(int)kw]
			?? throw new InvalidOperationException("Missing Keyword");

		public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
			=> KeywordExt.Values[(int)kw]
			?? throw new InvalidOperationException("Missing Keyword");

		public static readonly T12EnumValuesUtils Instance = new T12EnumValuesUtils();
	}
}
