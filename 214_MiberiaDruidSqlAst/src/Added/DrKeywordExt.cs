// Added: the text of the Druid keywords, which DrKeyword reads through Keyword.ToText(), is not held by
// the first commit; written in the form of CalKeywordExt (the ANSI keyword table followed by the
// dialect's keywords, numbered on from it as the Keyword enum is).
using System;
using System.Linq;

namespace Miberia.Druid.Sql.Ast
{
	public static class DrKeywordExt
	{
		static DrKeywordExt()
		{
			Values =
				new System.Collections.Generic.List<string>()
				.Concat(AnsiSql.AST.EnumValues.keywordValues)
				.Concat(new[] { "PARTITIONED", "CLUSTERED", "LAST" })
				.ToArray();

			// Keeps the table in step with the Keyword enum (Partitioned = 649 ... LAST = 651).
			if (Values.Length != (int)Keyword.LAST + 1)
				throw new InvalidOperationException("Keyword enumeration is out of sync.");
		}

		/// <summary>The text of each keyword, indexed by its value.</summary>
		public static readonly string[] Values;

		/// <summary>The text of the keyword.</summary>
		public static string ToText(this Keyword keyword)
		{
			return Values[(int)keyword];
		}
	}
}
