/*
 * Abstract base for leaf nodes of the Xm syntax tree: each constructor hands text, kind or both,
 * with emit or atom metadata, straight to Atom. Its static constructor reads
 * XmLanguageServices.InitToken, so that type's static setup runs before any XmAtom is used.
 */
namespace Snowflake.SnowConvert.Xml.AST;


using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


public abstract class XmAtom: Atom, IXmAtom {
    private static readonly Nil InitToken;

    protected XmAtom() : base ()
    {}


    protected XmAtom (
        string text, 
        ref EmitMetadata md) : base(text, ref md)
    {}


    protected XmAtom (
        string text, 
        ref AtomMetadata md) : base (text, ref md)
    {}


    protected XmAtom (
        int kind, 
        ref EmitMetadata md) : base (kind, ref md)
    {}


    protected XmAtom (
        int kind, 
        ref AtomMetadata md) : base (kind, ref md)
    {}


    protected XmAtom (
        string text, 
        int kind, 
        ref EmitMetadata md) : base( text, kind, ref md)
    {}


    protected XmAtom (
        string text, 
        int kind, 
        ref AtomMetadata md) : base (text, kind, ref md)
    {}


    public string GetLine (AstLocatorToken locator)
    {
        Location loc;
        loc = new ();
        GetLocation (locator, ref loc);
        return loc.Line.ToString ();
    }

    public string GetName()
    {
        return Text;
    }

    static XmAtom ()
    {
        InitToken = XmLanguageServices.InitToken;
    }
}
