using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;


namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This class represents the parent of a family of nodes.Is not intended to be instantiated.
	/// </summary>
	public abstract partial class OraConstraint : OraCompound
	{

		/// <summary>To track the consistency of public members (ErrorNodes are unchecked)</summary>
		public const string NodeName = "Constraint";

		/// <summary>
		/// Used for nodes built from source, where isError says whether the parse failed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraint(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError){ }

		/// <summary>
		/// The int parameter only selects this overload apart from the others; its value is never
		/// used.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraint(int __filler) : base (0) {}

		/// <summary>
		/// Creates a new instance of OraConstraint that serves as an input pattern for node serialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraint(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Always builds an error node for the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

		[ExcludeFromCodeCoverage]
		protected OraConstraint(PlainAtom node) : base(node){}
	}
}
