using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// Abstract base for the expressions allowed after a dotted identifier; it declares no members
	/// of its own, so each concrete kind supplies its own slots.
	/// </summary>
	public abstract class SclDotIdTailExpr : SclCompound
	{
		[ExcludeFromCodeCoverage]
		protected SclDotIdTailExpr(int __filler) : base(0)
		{}

		[ExcludeFromCodeCoverage]
		protected SclDotIdTailExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new deserialized instance of the type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDotIdTailExpr(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new error node of the specified type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDotIdTailExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of the type from an existing compound node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDotIdTailExpr(PlainAtom node) : base(node) { }

		/// <summary>
		/// Name of the abstract node kind; concrete subclasses declare their own names.
		/// </summary>
		public const string NodeName = "DotIdTailExpr";
	  }
}
