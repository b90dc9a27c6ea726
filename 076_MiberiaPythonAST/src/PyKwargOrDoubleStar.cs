/*
 * Abstract base shared by PyKwargOrDoubleStarDoubleStar and PyKwargOrDoubleStarKwarg. It holds no
 * children, and each constructor only forwards to PyCompound; the form taking only a ref
 * LocationInfo marks the node as an error.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
namespace Miberia.Python.AST;

public abstract class PyKwargOrDoubleStar : PyCompound
{
	public new const string NodeName = "KwargOrDoubleStar";
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStar(int __filler)
		: base(0)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStar(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStar(Sequence<PlainAtom> text)
		: base(text)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStar(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
	}
	[ExcludeFromCodeCoverage]
	protected PyKwargOrDoubleStar(PlainAtom node)
		: base(node)
	{
	}
}
