// Added: SsisExprOperator, a token of the SSIS expression AST, is used by the first commit (SsisExprEmit, the parser
// (195), the node classes and the delegate provider) but not held by it; written from those callers on the
// pattern of the generated twin InfExprOperator of 097, with the texts of the SSIS operators.
namespace Snowflake.SnowConvert.SsisExpr.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

public class SsisExprOperator : SsisExprAtom, IAtomWithKind<Operator>, IOperatorToken
{
    /// <summary>
    /// Held as ushort; operator enum values must fit in 16 bits.
    /// </summary>
    ushort kind;
    const long uniqueKey = 639276725215000105;

    protected SsisExprOperator()
    {
    }

    internal SsisExprOperator(Operator kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    internal SsisExprOperator(Operator kind, ref AtomMetadata md) : base((int)kind, ref md)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SsisExprConstants.Operator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Operator Kind
    {
        get => (Operator)kind;
    }

    [ExcludeFromCodeCoverage]
    protected override int IntKind
    {
        get => kind;
    }

    /// <summary>
    /// Returning the canonical text lets the node's text follow its kind; getText false skips that
    /// allocation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override string? SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        if (!getText)
        {
            return null; // garbage collection optimization
        }

        return ((Operator)kind).ToText();
    }

    /// <summary>
    /// Only the kind is compared, so source text or spacing does not affect equality.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is SsisExprOperator i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    /// <summary>
    /// Text is not serialized; on load it is rebuilt from the kind through ToText.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    new protected class Serializer : Atom.Serializer<SsisExprOperator>
    {
        protected override bool SerializeText => false;

        protected override SsisExprOperator CreateObject(SerializerContext ctx)
            => new SsisExprOperator();

        public override long Key => uniqueKey;
    }
}

public static class OperatorExt
{
    /// <summary>The text of each operator of SSIS expressions.</summary>
    public static string ToText(this Operator kind)
        => kind switch
        {
            Operator.Plus => "+",
            Operator.Minus => "-",
            Operator.Multiply => "*",
            Operator.Divide => "/",
            Operator.And => "&&",
            Operator.Or => "||",
            Operator.GreaterThan => ">",
            Operator.LessThan => "<",
            Operator.GreaterEqualThan => ">=",
            Operator.LessEqualThan => "<=",
            Operator.Equals => "==",
            Operator.NotEqualTo => "!=",
            Operator.Assign => "=",
            Operator.Modulus => "%",
            _ => throw new NotImplementedException()
        };
}
