/*
 * Punctuator atoms for InfExpr, such as parentheses, the comma and the dot, store their kind as a
 * ushort and derive their text with PunctuatorExt.ToText. The class is also the base of
 * InfExprComma, which fixes the kind. An explicit cast from Punctuator gets an instance from
 * InfExprEmit.Instance.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class InfExprPunctuator : InfExprAtom,
                                  IAtomWithKind<Punctuator>
{
    ushort kind;
    const long uniqueKey = 639276723443620831;

    protected InfExprPunctuator()
    {
    }

    internal InfExprPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    internal InfExprPunctuator(string text, Punctuator kind, ref AtomMetadata md) :
        base(text, (int)kind, ref md)
    {
    }

    internal InfExprPunctuator(Punctuator kind, ref AtomMetadata md) :
        base((int)kind, ref md)
    {
    }

    public static explicit operator InfExprPunctuator(Punctuator Punctuator)
        => InfExprEmit.Instance.Punctuator(Punctuator);

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Punctuator;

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
    /// Writes the kind and returns text only when getText is true; an unknown Punctuator value
    /// makes ToText throw NotImplementedException.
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
    /// The kind alone decides equality; the text is never compared.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is InfExprPunctuator i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Unlike the comma serializer, this one keeps the inherited SerializeText setting.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected new class Serializer : Atom.Serializer<InfExprPunctuator>
    {
        protected override InfExprPunctuator CreateObject(SerializerContext ctx)
            => new InfExprPunctuator();

        public override long Key => uniqueKey;
    }
}

public static class PunctuatorExt
{
    /// <summary>
    /// Eql here and Operator.Equals both produce "=", so a printed "=" alone cannot tell a
    /// punctuator from an operator.
    /// </summary>
    public static string ToText(this Punctuator kw)
        => kw switch
        {
            Punctuator.Lpar => "(",
            Punctuator.Rpar => ")",
            Punctuator.Eql => "=",
            Punctuator.Comma => ",",
            Punctuator.Dot => ".",
            Punctuator.At => "@",
            _ => throw new NotImplementedException()
        };
}
