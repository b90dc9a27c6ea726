using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Abstract base for the call-argument node kinds; subclasses reuse these constructors for
	/// normal, error and plain-text nodes.
	/// </summary>
	public abstract class PyArgument : PyCompound
	{
		/// <summary>
		/// Language independent name of this node type
		/// </summary>
		public const string NodeName = "Argument";

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="__filler">Do not use</param>
		[ExcludeFromCodeCoverage]
		protected PyArgument(int __filler) : base(0)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		/// <param name="isError">Error flag</param>
		[ExcludeFromCodeCoverage]
		protected PyArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Constructor used by tokenizer and other proprietary tools.  For internal use only.
		/// </summary>
		/// <param name="text">Plain text being wrapped by this node</param>
		[ExcludeFromCodeCoverage]
		protected PyArgument(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Constructs an error node.  For internal use only.
		/// </summary>
		/// <param name="locationInfo">Non null LocationInfo object provided by the builder</param>
		[ExcludeFromCodeCoverage]
		protected PyArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// AST constructor.  For internal use only.
		/// </summary>
		/// <param name="node"></param>
		[ExcludeFromCodeCoverage]
		protected PyArgument(PlainAtom node) : base(node)
		{
		}
	}
}
