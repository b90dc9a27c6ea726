/*
 * Operator atoms for InfExpr. Each operator is stored as a ushort kind, and its symbol is derived
 * from that kind through OperatorExt.ToText. Binary operation nodes hold these atoms as their
 * Operator. An exported serializer recreates instances without writing their text.
 */
namespace Snowflake.SnowConvert.InfExpr.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Testbed.Contracts;

public class InfExprOperator : InfExprAtom, IAtomWithKind<Operator>, IOperatorToken
{
    ushort kind;
    const long uniqueKey = 639276723443620674;

    protected InfExprOperator()
    {
    }

    internal InfExprOperator(Operator kind, ref EmitMetadata md) : base((int)kind, ref md)
    {
    }

    internal InfExprOperator(Operator kind, ref AtomMetadata md) : base((int)kind, ref md)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfExprConstants.Operator;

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
    /// Stores the kind and returns the symbol only when getText is true; a kind that the switch
    /// does not cover throws NotImplementedException.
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
    /// Compares the kind alone, so Different (&lt;&gt;) and NotEqualTo (!=) never match each other.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
        => other is InfExprOperator i && i.kind == kind;

    static readonly int nodeIndex = Atom.GetNodeIndex();

    [Export(typeof(ISerializerDelegate))]
    new protected class Serializer : Atom.Serializer<InfExprOperator>
    {
        /// <summary>
        /// Operator text is not serialized; SetKind can rebuild it from the kind.
        /// </summary>
        protected override bool SerializeText => false;

        protected override InfExprOperator CreateObject(SerializerContext ctx)
            => new InfExprOperator();

        public override long Key => uniqueKey;
    }
}

internal static class OperatorExt
{
    /// <summary>
    /// And and Or map to the same words as the matching keywords, so the text alone does not tell
    /// an operator from a keyword.
    /// </summary>
    public static string ToText(this Operator op)
        => op switch
        {
            Operator.Plus => "+",
            Operator.Minus => "-",
            Operator.Multiply => "*",
            Operator.Divide => "/",
            Operator.Modulus => "%",
            Operator.ConcatPipe => "||",
            Operator.And => "AND",
            Operator.Or => "OR",
            Operator.GreaterThan => ">",
            Operator.LessThan => "<",
            Operator.GreaterEqualThan => ">=",
            Operator.LessEqualThan => "<=",
            Operator.Equals => "=",
            Operator.NotEqualTo => "!=",
            Operator.Different => "<>",
            Operator.CaretNotEqualTo => "^=",
            _ => throw new NotImplementedException()
        };
}
