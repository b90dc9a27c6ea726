// Added: SsisExprIdent, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprIdent of 097.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class SsisExprIdent : SsisExprAtom, IUnfixedAtom, Zenletia.Common.AST.Interfaces.IIdentifier
{
    /// <summary>
    /// Serializer key for this node type; changing it breaks reading of previously serialized
    /// trees.
    /// </summary>
    const long uniqueKey = 639276725215000102;

    protected SsisExprIdent()
    {
    }

    internal SsisExprIdent(string value, ref AtomMetadata md) : base(value, ref md)
    {
    }
    internal SsisExprIdent(string value, ref EmitMetadata md) : base(value, ref md)
    {
    }

    /// <summary>
    /// Identifiers are equal by text alone, compared case-sensitively as ordinary string equality.
    /// </summary>
    public override bool SEquals(IAst other)
        => other is SsisExprIdent id && id.Text == Text;

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.Ident;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// The private parameterless constructor exists only so this serializer can create an empty
    /// node before filling it.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    new class Serializer : Atom.Serializer<SsisExprIdent>
    {
        protected override SsisExprIdent CreateObject(SerializerContext ctx)
            => new SsisExprIdent();

        public override long Key => uniqueKey;
    }
}
