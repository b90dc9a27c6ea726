namespace Snowflake.SnowConvert.Scala.AST;

using Zenletia.Common.AST;

// ------------------------------------ GENERATED CODE ------------------------------------
// Changes made to this file are subject to being overwritten when the code is regenerated.

#nullable enable

using SclLocation = Zenletia.Common.AST.LocationInfo;

public abstract partial class SclTmplDef : SclCompound
{
    /// <summary>
    /// Template constructor
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclTmplDef(int __filler)
        : base(0)
    {}

    /// <summary>
    /// Location constructor
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclTmplDef(ref SclLocation locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Error constructor from text
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclTmplDef(Sequence<PlainAtom> text)
        : base(text)
    {}

    /// <summary>
    /// Error constructor
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclTmplDef(ref SclLocation locationInfo)
        : base(ref locationInfo, true)
    {}

    /// <summary>
    /// Construct a error node from an atom
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SclTmplDef(PlainAtom node)
        : base(node)
    {}
}
