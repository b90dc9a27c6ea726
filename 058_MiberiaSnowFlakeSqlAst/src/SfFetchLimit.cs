/*
 * Holds no members of its own: it supplies the constructors that derived nodes such as SfFetch
 * chain to, and it reports the SnowFlake language services. Its static constructor copies
 * SfLanguageServices.InitToken, so that type is initialized before any derived node is built.
 */
using System.Diagnostics.CodeAnalysis;

using SnowFlake.Common;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Common base for select body clauses that combine a <see cref="SqlResultOffsetClause"/>
	/// and a <see cref="SqlFetchFirstClause"/>.
	/// </summary>
	public abstract class SfFetchLimit
		: SqlSelectBodyClause
		, ISfAst
	{
		public const string NodeName = "FetchLimit";

		private static readonly Nil InitToken;

		[ExcludeFromCodeCoverage]
		protected SfFetchLimit(int __filler)
			: base(0)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfFetchLimit(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfFetchLimit(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfFetchLimit(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SfFetchLimit(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

		static SfFetchLimit()
		{
			InitToken =
				SfLanguageServices.InitToken;
		}
	}
}
