using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// Keyword text lookups for this dialect, backed by SparkKeywordExt.Values.
	/// </summary>
	public class SparkEnumValuesUtils : EnumValuesUtils
	{
		public static readonly SparkEnumValuesUtils Instance = new SparkEnumValuesUtils();
		protected SparkEnumValuesUtils() {}
		#region GetText

		/// <summary>
		/// LiteralKind values index the same keyword table as Keyword values. A null entry throws.
		/// </summary>
		public override string GetText(LiteralKind kw)
		{
			var txt = SparkKeywordExt.Values [(int)kw];
			if (txt == null)
			{
				throw new InvalidOperationException ("Missing Keyword");
			}
			return txt;
		}

		public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
		{
			var txt = SparkKeywordExt.Values [(int)kw];
			if (txt == null)
			{
				throw new InvalidOperationException ("Missing Keyword");
			}
			return txt;
		}
		#endregion
	}
}
