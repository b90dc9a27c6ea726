/*
 * Comma token for InfExpr: a punctuator fixed to Punctuator.Comma, with its own AST type, node
 * index and serializer so that it is saved and rebuilt as a distinct node.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class InfExprComma : InfExprPunctuator
{
    const long uniqueKey = 639276723443619651;

    private InfExprComma()
    {
    }

    internal InfExprComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md)
    {
    }

    internal InfExprComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Comma;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Reuses punctuator serialization but turns off text output; deserialization builds a bare
    /// comma through the private constructor.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    new class Serializer : InfExprPunctuator.Serializer
    {
        protected override bool SerializeText => false;

        protected override InfExprPunctuator CreateObject(SerializerContext ctx)
            => new InfExprComma();

        public override long Key => uniqueKey;
    }
}
