/*
 * Abstract base for attribute clustering clause nodes. It adds only a node name and passes each
 * constructor form (plain, located, error, text and atom) straight to OraClause.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraAttributeClusteringClause : OraClause
	{
		public const string NodeName = "AttributeClusteringClause";
		[ExcludeFromCodeCoverage]
		protected OraAttributeClusteringClause(int __filler)
			: base(default(int))
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAttributeClusteringClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAttributeClusteringClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Location-only form always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraAttributeClusteringClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraAttributeClusteringClause(PlainAtom node)
			: base(node)
		{
		}
	}
}
