/*
 * Abstract base for bounds-clause nodes, with no members of its own. Its constructors forward to
 * OraCompound, and the location-only form always marks the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraPlBoundsClause : OraCompound
	{
		public const string NodeName = "PlBoundsClause";

		[ExcludeFromCodeCoverage]
		protected OraPlBoundsClause(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlBoundsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlBoundsClause(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlBoundsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlBoundsClause(PlainAtom node) : base(node)
		{
		}
    }
}
