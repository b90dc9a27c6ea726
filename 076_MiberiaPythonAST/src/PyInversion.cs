/*
 * Abstract base for the inversion node kinds in this document, PyInversionComparison and
 * PyInversionNot, with no children of its own. Its constructors only forward to PyCompound, and
 * the one taking just a location marks the node as an error.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public abstract class PyInversion : PyCompound
	{
		public const string NodeName = "Inversion";

		[ExcludeFromCodeCoverage]
		protected PyInversion(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversion(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversion(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversion(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyInversion(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
	}
}
