/*
 * Abstract base for the alternatives of star_named_expr; it adds no members and forwards each
 * constructor form to PyCompound.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

/// <summary>
///  Grammar Rule: star_expr | '*' named_expr
/// </summary>
public abstract class PyStarNamedExpr:PyCompound
{
	
	public const string NodeName="StarNamedExpr";
	[ExcludeFromCodeCoverage]
	protected PyStarNamedExpr(int __filler) : base (0) {

	}
	
	
	/// <summary>
	/// The error and text constructors are protected, so only derived node classes can create these
	/// error forms.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected PyStarNamedExpr(ref LocationInfo locationInfo,bool isError) : base (ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(Sequence<PlainAtom> text) : base (text) {}
    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(ref LocationInfo locationInfo) : base (ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyStarNamedExpr(PlainAtom node)
        : base(node)
    { }

}
