// Added: SsisExprPunctuator, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprPunctuator of 097, with the texts of the SSIS punctuators.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class SsisExprPunctuator : SsisExprAtom,
                                  IAtomWithKind<Punctuator>
{
    ushort kind;
    const long uniqueKey = 639276725215000104;

    protected SsisExprPunctuator()
    {
    }

    internal SsisExprPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    /// <summary>
    /// Keeps the source text as given alongside the kind.
    /// </summary>
    internal SsisExprPunctuator(string text, Punctuator kind, ref AtomMetadata md) :
        base(text, (int)kind, ref md)
    {
    }

    internal SsisExprPunctuator(Punctuator kind, ref AtomMetadata md) :
        base((int)kind, ref md)
    {
    }

    public static explicit operator SsisExprPunctuator(Punctuator Punctuator)
        => SsisExprEmit.Instance.Punctuator(Punctuator);

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.Punctuator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Punctuator Kind
    {
        get => (Punctuator)kind;
    }

    [ExcludeFromCodeCoverage]
    protected override int IntKind
    {
        get => kind;
    }

    /// <summary>
    /// With getText true the text comes from PunctuatorExt.ToText, which throws for kinds it does
    /// not list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        if (!getText)
        {
            return null; // garbage collection optimization
        }

        return ((Punctuator)kind).ToText();
    }

    /// <summary>
    /// Compared by kind only; any source text held by the node is ignored.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is SsisExprPunctuator i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<SsisExprPunctuator>
    {
        protected override SsisExprPunctuator CreateObject(SerializerContext ctx)
            => new SsisExprPunctuator();

        public override long Key => uniqueKey;
    }
}

public static class PunctuatorExt
{
    /// <summary>The text of each punctuator of SSIS expressions.</summary>
    public static string ToText(this Punctuator kind)
        => kind switch
        {
            Punctuator.Lpar => "(",
            Punctuator.Rpar => ")",
            Punctuator.Eql => "=",
            Punctuator.Comma => ",",
            Punctuator.Question => "?",
            Punctuator.Colon => ":",
            Punctuator.Exclamation => "!",
            Punctuator.Dot => ".",
            _ => throw new NotImplementedException()
        };
}
