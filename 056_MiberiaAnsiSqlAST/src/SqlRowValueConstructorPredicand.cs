/*
 * Abstract base for row value constructor predicand nodes that adds no members of its own. Each
 * constructor forwards to SqlRowValuePredicand, so subclasses inherit the regular, location, error
 * and text-based construction paths; the single-argument location overload always marks the node
 * as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlRowValueConstructorPredicand : SqlRowValuePredicand
	{
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicand(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicand(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicand(PlainAtom node) : base(node)
		{
		}

		public const string NodeName = "RowValueConstructorPredicand";
	}
}
