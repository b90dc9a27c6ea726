/*
 * Abstract base with no children of its own. Its constructors only forward to PyCompound: the form
 * taking only a ref LocationInfo passes isError true, and the int form calls base(0).
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Python.AST;

public abstract class PyKwargOrStar : PyCompound
{
	public new const string NodeName = "KwargOrStar";
	[ExcludeFromCodeCoverage]
	protected PyKwargOrStar(int __filler)
		: base(0)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrStar(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrStar(Sequence<PlainAtom> text)
		: base(text)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrStar(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrStar(PlainAtom node)
		: base(node)
	{
	}
}
