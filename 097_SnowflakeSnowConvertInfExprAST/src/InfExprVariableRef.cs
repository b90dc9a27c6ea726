/*
 * Variable reference atom for InfExpr. It keeps the reference as its text, is compared by that
 * text, and registers its own serializer key, separate from the identifier's, so that saved trees
 * restore it as this type.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System;
using System.Diagnostics.CodeAnalysis;

public class InfExprVariableRef : InfExprAtom, IUnfixedAtom, Zenletia.Common.AST.Interfaces.IIdentifier
{
    const long uniqueKey = 639276723443621037;

    private InfExprVariableRef()
    {
    }

    internal InfExprVariableRef(string value, ref AtomMetadata md) : base(value, ref md)
    {
    }

    internal InfExprVariableRef(string value, ref EmitMetadata md) : base(value, ref md)
    {
    }

    /// <summary>
    /// Matches only another InfExprVariableRef with identical text; an InfExprIdent with the same
    /// text is not equal.
    /// </summary>
    public override bool SEquals(IAst other)
        => other is InfExprVariableRef ps && ps.Text == Text;

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.VariableRef;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    new class Serializer : Atom.Serializer<InfExprVariableRef>
    {
        protected override InfExprVariableRef CreateObject(SerializerContext ctx)
            => new InfExprVariableRef();

        public override long Key => uniqueKey;
    }
}
