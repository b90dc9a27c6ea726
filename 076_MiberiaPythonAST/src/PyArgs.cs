using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Abstract base for argument list nodes; subclasses reuse these constructors for normal, error
	/// and plain-text nodes.
	/// </summary>
	public abstract class PyArgs : PyCompound
	{
		/// <summary>
		/// Language independent name of this node type
		/// </summary>
		public const string NodeName = "Args";

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="__filler">Do not use</param>
		[ExcludeFromCodeCoverage]
		protected PyArgs(int __filler) : base(0)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		/// <param name="isError">Error flag</param>
		[ExcludeFromCodeCoverage]
		protected PyArgs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructor used by tokenizer and other proprietary tools.  For internal use only.
		/// </summary>
		/// <param name="text">Plain text being wrapped by this node</param>
		[ExcludeFromCodeCoverage]
		protected PyArgs(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		[ExcludeFromCodeCoverage]
		protected PyArgs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// AST constructor.  For internal use only.
		/// </summary>
		/// <param name="node"></param>
		[ExcludeFromCodeCoverage]
		protected PyArgs(PlainAtom node) : base(node)
		{
		}
	}
}
