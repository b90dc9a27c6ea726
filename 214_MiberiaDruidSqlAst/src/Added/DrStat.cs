// Added: DrStat, the base of the Druid native query statements (DrNativeScanQuery, DrNativeSearchQuery,
// DrNativeAggregationQuery, DrNativeUnsupportedQuery; DrConstants.Stat, DrExtent.DrStat), is used by the
// first commit but not held by it; written from those callers. DrLanguageServices lists the Druid Stat
// kind under the ANSI Stat and Compound kinds, so it derives from SqlStat.
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.Druid.Sql.Ast
{
	/// <summary>Abstract base of the Druid statements; it has no members of its own.</summary>
	public abstract class DrStat : SqlStat, IDrAst
	{
		public new const string NodeName = "Stat";

		static readonly Nil InitToken = DrLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		protected DrStat(int __filler) : base(0)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrStat(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrStat(ref LocationInfo locationInfo) : base(ref locationInfo)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected DrStat(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>Every Druid statement reports the Druid language services.</summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => DrLanguageServices.Instance;
	}
}
