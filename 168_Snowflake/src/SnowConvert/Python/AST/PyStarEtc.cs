namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This is the base for a star etc expression, these are:
    /// StarEtcNoDefault : Like a param_no_default but in the form of *, x, which makes x kwarg only 
    /// StarEtcMaybeDefault : This is a param_maybe_default in the form of *, x=1 where * is optional and makes param_maybe_default
    /// StarEtcKwds : This is a param_no_default, but in the form of kwargs
    /// </summary>
	public abstract class PyStarEtc : PyCompound
	{
		/// <summary>
		/// Only concrete subclasses override AstType and slots, so this base class has no children
		/// of its own.
		/// </summary>
		public const string NodeName = "StarEtc";


		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtc(int __filler) : base(0) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtc(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtc(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtc(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true) {}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
protected PyStarEtc(Zenletia.Common.AST.PlainAtom node) : base(node) {}
	}
}
