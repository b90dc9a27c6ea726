using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.Xml.AST;

/// <summary>
/// Custom node that represents a compound. All our compound nodes
/// should inherit from this type.
/// </summary>
[AstGenerated]
public abstract class XmCompound : Compound, IXmCompound
{

    public const string NodeName = "Compound";

    /// <summary>
    /// Cached once per type, so the shared language services are set up before the first node of
    /// any XmCompound subclass exists.
    /// </summary>
    private static readonly Nil InitToken = XmLanguageServices.InitToken;

    /// <summary>
    /// Each concrete node writes itself and its children to the writer; a document writes only its
    /// root element.
    /// </summary>
    public abstract void WriteTo(XmlWriter writer);

    /// <summary>
    /// Dummy constructor. Do not use.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmCompound(int __filler) : base(0)
    {
        // Make sure static initializer ran
        var doNotUse = InitToken;
    }

    /// <summary>
    /// Creates a XmCompound from a LocationInfo and its node type
    /// </summary>
    /// <param name="locationInfo">Location of the compound</param>
    /// <param name="isError">Whether the created compound is an error node or not</param>
    [ExcludeFromCodeCoverage]
    protected XmCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        // Reading the static field forces XmLanguageServices to initialize before any node of this
        // language is built; every constructor repeats this read.
        var doNotUse = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected XmCompound(Sequence<PlainAtom> text) : base(text)
    {
        var doNotUse = InitToken;
    }

    /// <summary>
    /// Creates a XmCompound from a LocationInfo (as an error node)
    /// </summary>
    /// <param name="locationInfo"></param>
    [ExcludeFromCodeCoverage]
    protected XmCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    {
        var doNotUse = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected XmCompound(PlainAtom node) : base(node)
    {
        var doNotUse = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => XmLanguageServices.Instance;
}
