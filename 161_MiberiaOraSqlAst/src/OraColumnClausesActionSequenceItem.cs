/*
 * Abstract base for the child items stored in OraColumnClausesActionSequence.Items; its
 * constructors only forward their arguments to OraCompound.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using System.CodeDom;
	using Zenletia.Common.Tools;
	using System.Diagnostics.CodeAnalysis;

	public abstract partial class OraColumnClausesActionSequenceItem : OraCompound
	{
		public const string NodeName = @"ColumnClausesActionSequenceItem";

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequenceItem(int __filler) : base(0) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequenceItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequenceItem(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Passes isError true, so a node made from just a location is marked as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequenceItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnClausesActionSequenceItem(PlainAtom node) : base(node) {}
	}
}
