/*
 * Base type shared by the clauses that name the target of a COMMENT ON statement; it adds no
 * children and only forwards each constructor to OraCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraCommentOnBaseClause : OraCompound
	{

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnBaseClause(int __filler)
		: base(default(int))
		{}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnBaseClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnBaseClause(Sequence<PlainAtom> text)
		: base(text)
		{}
		
		/// <summary>
		/// Passes true as the error flag, so a subclass error node built from a location alone is
		/// marked as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnBaseClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
		protected OraCommentOnBaseClause(PlainAtom node)
		: base(node)
		{}

		public const string NodeName = "CommentOnBaseClause";
		
	}
}
