/*
 * Abstract base for drop-column nodes. Deriving from OraColumnClausesActionSequenceItem lets these
 * nodes appear in OraColumnClausesActionSequence.Items, and its constructors only forward to that
 * base.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using System.CodeDom;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;

	public abstract partial class OraDropColumnClause : OraColumnClausesActionSequenceItem
	{
		public const string NodeName = @"DropColumnClause";

		[ExcludeFromCodeCoverage]
		protected OraDropColumnClause(int __filler) : base(0) {}

		[ExcludeFromCodeCoverage]
		protected OraDropColumnClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected OraDropColumnClause(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Marks a node made from just a location as an error node by passing isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropColumnClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraDropColumnClause(PlainAtom node) : base(node) {}
	}
}
