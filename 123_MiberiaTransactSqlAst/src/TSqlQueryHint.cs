/*
 * Abstract base for query-hint nodes in the T-SQL syntax tree. It declares no members of its own
 * and only passes each constructor form on to TSqlCompound, so concrete hints can be made as
 * normal nodes, error nodes (location-only or text-only) or nodes wrapping a raw atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;


namespace Miberia.Transact.Sql.Ast
{
	[Category("Query", true, false)]
	[GrammarElement("Query", true, false)]
	public abstract class TSqlQueryHint : TSqlCompound
	{
		public const string NodeName = "QueryHint";
		[ExcludeFromCodeCoverage]
		protected TSqlQueryHint(int __filler)
			: base(0)
		{
		}
		[ExcludeFromCodeCoverage]
		protected TSqlQueryHint(ref LocationInfo locationInfo, bool isError)
		: base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlQueryHint(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlQueryHint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlQueryHint(PlainAtom node)
		: base (node)
		{
		}
	}

}
