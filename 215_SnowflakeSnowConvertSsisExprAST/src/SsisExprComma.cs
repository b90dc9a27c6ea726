// Added: SsisExprComma, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprComma of 097.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class SsisExprComma : SsisExprPunctuator
{
    /// <summary>
    /// Serializer key that identifies this node type in serialized data, so it must stay unique and
    /// unchanged.
    /// </summary>
    const long uniqueKey = 639276725215000101;

    private SsisExprComma()
    {
    }

    /// <summary>
    /// The kind is fixed to Comma; no other punctuator kind can be given here.
    /// </summary>
    internal SsisExprComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md)
    {
    }

    internal SsisExprComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.Comma;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Commas are always the Comma punctuator, so the text is not written and is rebuilt from the
    /// kind on load.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    new class Serializer : SsisExprPunctuator.Serializer
    {
        protected override bool SerializeText => false;

        protected override SsisExprPunctuator CreateObject(SerializerContext ctx)
            => new SsisExprComma();

        public override long Key => uniqueKey;
    }
}
