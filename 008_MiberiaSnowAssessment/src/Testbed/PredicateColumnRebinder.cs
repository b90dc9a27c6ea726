using System.Linq;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Re-homes a predicate AST's column references to their source column NAME.
/// <para>
/// Atom column lists and <see cref="ValueNode"/> column operands, including those
/// nested inside function or operator arguments and cardinality filters, are passed
/// through <see cref="TestbedColumnRefBinder"/>; ids the binder does not know are
/// kept verbatim.
/// </para>
/// </summary>
public sealed class PredicateColumnRebinder
{
    private readonly TestbedColumnRefBinder binder;

    public PredicateColumnRebinder(TestbedColumnRefBinder binder)
    {
        this.binder = binder;
    }

    /// <summary>
    /// Returns a rebound copy of <paramref name="decomposition"/>, keeping its raw
    /// text and diagnostics. A decomposition without a root is returned as is.
    /// </summary>
    public PredicateDecomposition Rebind(PredicateDecomposition decomposition)
    {
        // A null decomposition and one without a root both come back unchanged, so a null input
        // yields null.
        if (decomposition?.Root == null)
        {
            return decomposition;
        }

        // Only the tree is rebuilt; raw text and diagnostics are passed through by reference.
        return new PredicateDecomposition(decomposition.Raw, RebindNode(decomposition.Root), decomposition.Diagnostics);
    }

    public System.Collections.Generic.List<PredicateDecomposition> RebindAll(
        System.Collections.Generic.IReadOnlyList<PredicateDecomposition> decompositions)
    {
        if (decompositions == null)
        {
            return null;
        }

        // Null entries in the input are dropped, so the result can be shorter than the input.
        var rebound = new System.Collections.Generic.List<PredicateDecomposition>(decompositions.Count);
        foreach (var decomposition in decompositions)
        {
            var value = Rebind(decomposition);
            if (value != null)
            {
                rebound.Add(value);
            }
        }

        return rebound;
    }

    private PredicateNode RebindNode(PredicateNode node)
    {
        // Operands are rebound before the kind switch because every node kind carries them,
        // including connectives, whose operands are not passed on.
        var operands = RebindOperands(node.Operands);

        switch (node.Kind)
        {
            case "atom":
                if (node.Columns == null)
                {
                    // Parameter-SUBJECT atom `:input <op> <subquery>`: unsourced,
                    // so there are no column refs to re-home.
                    return PredicateNode.ParameterSubjectAtom(node.Parameter, node.Operator, node.Values, operands, node.Like);
                }

                // Columns are mapped lazily; the sequence is only evaluated when the factory
                // enumerates it.
                var columns = node.Columns.Select(BindColumn);
                return node.Parameter == null
                    ? PredicateNode.Atom(columns, node.Operator, node.Values, operands, node.Like)
                    : PredicateNode.ParameterAtom(columns, node.Operator, node.Parameter, operands, node.Like);

            case "cardinality":
                // A missing operand becomes zero through GetValueOrDefault, and a missing filter
                // stays null.
                return PredicateNode.Cardinality(node.Table, node.Aggregate, node.Operator, node.Operand.GetValueOrDefault(), RebindOptional(node.Filter), operands);

            default:
                // and | or | if | exists | not_exists — connectives and
                // subquery holders carry child NODES, each rebound in place.
                return PredicateNode.Connective(node.Kind, node.Children?.Select(RebindNode));
        }
    }

    private PredicateNode RebindOptional(PredicateNode node)
        => node == null ? null : RebindNode(node);

    private System.Collections.Generic.IEnumerable<ValueNode> RebindOperands(
        System.Collections.Generic.IEnumerable<ValueNode> operands)
        => operands?.Select(RebindValue);

    private ValueNode RebindValue(ValueNode value)
        => value.Kind switch
        {
            "column" => ValueNode.ColumnRef(BindColumn(value.Column), value.Text),
            "fn" or "operator" => value.WithArgs(RebindOperands(value.Args)),
            // Any other kind carries no column reference.
            _ => value,
        };

    private string BindColumn(string raw)
        // Bind returns null for ids it has no entry for — keep those verbatim.
        => binder.Bind(raw) ?? raw;
}
