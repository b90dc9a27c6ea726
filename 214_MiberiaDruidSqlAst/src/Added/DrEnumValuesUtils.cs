// Added: DrEnumValuesUtils, the keyword texts the Druid parser (122) hands the ANSI parser
// (`base(parsingErrorCustomizer, DrEnumValuesUtils.Instance, ...)`), is used by the first commit but not
// held by it; written from that caller in the form of CalEnumValuesUtils, over the Druid keyword table
// (DrKeywordExt: ANSI SQL's keywords followed by Druid's).
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Druid.Sql.Ast
{
	public class DrEnumValuesUtils : EnumValuesUtils
	{
		protected DrEnumValuesUtils() : base() { }

		public static readonly DrEnumValuesUtils Instance = new DrEnumValuesUtils();

		/// <summary>The text of a literal kind (its value indexes the keyword table).</summary>
		public override string GetText(LiteralKind kw)
		{
			var value = DrKeywordExt.Values[(int)kw];
			if (value == null)
				throw new InvalidOperationException("Missing Keyword");
			return value;
		}

		/// <summary>The text of a keyword.</summary>
		public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
		{
			var value = DrKeywordExt.Values[(int)kw];
			if (value == null)
				throw new InvalidOperationException("Missing Keyword");
			return value;
		}
	}
}
