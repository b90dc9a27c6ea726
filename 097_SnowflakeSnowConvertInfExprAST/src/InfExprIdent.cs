/*
 * Identifier atom for InfExpr that keeps its name as atom text and registers a serializer, keyed
 * by uniqueKey, that rebuilds it through the private constructor.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class InfExprIdent : InfExprAtom, IUnfixedAtom, Zenletia.Common.AST.Interfaces.IIdentifier
{
    const long uniqueKey = 639276723443620124;

    private InfExprIdent()
    {
    }

    internal InfExprIdent(string value, ref AtomMetadata md) : base(value, ref md)
    {
    }
    internal InfExprIdent(string value, ref EmitMetadata md) : base(value, ref md)
    {
    }

    /// <summary>
    /// Two identifiers match only when both are InfExprIdent and their texts are equal under
    /// ordinal, case-sensitive string comparison, so "a" and "A" differ.
    /// </summary>
    public override bool SEquals(IAst other)
        => other is InfExprIdent id && id.Text == Text;

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Ident;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    new class Serializer : Atom.Serializer<InfExprIdent>
    {
        protected override InfExprIdent CreateObject(SerializerContext ctx)
            => new InfExprIdent();

        public override long Key => uniqueKey;
    }
}
