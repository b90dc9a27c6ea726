/*
 * Abstract base for the define-assign part of a fast-load define statement in the syntax tree. It
 * adds no fields or slots of its own and only forwards each constructor shape to TdsCompound, so
 * concrete subclasses decide what the node holds.
 */
using System.Diagnostics.CodeAnalysis;

using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
	public abstract class TdsFLDefineAssign : TdsCompound, IFLoadAst
	{
		public const string NodeName = "FLDefineAssign";

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineAssign(int __filler) : base(0) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineAssign(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineAssign(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// This constructor always passes true as the error flag, so a node built from a location
		/// alone is marked as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsFLDefineAssign(ref LocationInfo locationInfo) : base(ref locationInfo ,true) {}

		[ExcludeFromCodeCoverage]
		protected TdsFLDefineAssign(PlainAtom node) : base(node) {}
	}
}
