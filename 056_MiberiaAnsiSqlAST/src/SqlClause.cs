/*
 * Serves as an abstract base for clause nodes. It adds no members, and each constructor forwards
 * to SqlCompound, so subclasses choose between a plain, located, error or text-built node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlClause :
		SqlCompound
	{
		public const string NodeName = "Clause";

		[ExcludeFromCodeCoverage]
		protected SqlClause(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error, passing isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlClause(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlClause(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
	}
}
