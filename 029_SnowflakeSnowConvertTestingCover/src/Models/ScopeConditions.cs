using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// Resolves the coverage conditions that gate coverable code scopes: an IF/ELSEIF's
/// <see cref="SqlBaseIf.ConditionalExpression"/>, a WHILE's <see cref="SqlWhile.Condition"/>,
/// or the <see cref="SqlRepeatBody.Condition"/> a REPEAT loop puts on its body via
/// <see cref="SqlRepeat.Body"/>. A scope's condition expression is identified by being
/// an ancestor of a node, never by its source offset.
/// </summary>
internal static class ScopeConditions
{
    /// <summary>
    /// Returns the SCAI condition expression carried by a coverable node: the IF/ELSEIF
    /// condition, the WHILE condition, or the REPEAT body's condition. Null when the node
    /// has no condition expression.
    /// </summary>
    public static SqlExpr? ConditionOf(ICompound? node) => node switch
    {
        SqlBaseIf sqlIf => sqlIf.ConditionalExpression,
        SqlElseIf elseIf => elseIf.ConditionalExpression,
        SqlWhile sqlWhile => sqlWhile.Condition,
        SqlRepeat repeat => repeat.Body?.Condition,
        _ => null,
    };

    /// <summary>
    /// True when <paramref name="node"/>, or one of its ancestors, is the condition expression
    /// of its own parent: the condition of an IF/ELSEIF, WHILE or REPEAT node
    /// (<see cref="ConditionOf"/>), or the condition of a REPEAT body.
    /// </summary>
    public static bool IsInScopeCondition(ICompound node, SearchState state)
    {
        // The walk treats parents[0] as the direct parent of node and each later entry as the
        // parent of the one before it.
        var parents = state.GetParents();
        ICompound current = node;
        for (var i = 0; i < parents.Count; i++)
        {
            var parent = parents[i];
            // A REPEAT body carries its own condition, which ConditionOf does not resolve, since
            // ConditionOf only maps a REPEAT node to its body's condition.
            object? condition = parent is SqlRepeatBody repeatBody ? repeatBody.Condition : ConditionOf(parent);
            // Reference identity rather than value equality, because two identical expressions
            // elsewhere in the tree must not match.
            if (ReferenceEquals(condition, current))
                return true;
            // Climb one level, so the next parent is compared against this ancestor as a possible
            // condition.
            current = parent;
        }

        // No ancestor is a condition of its parent, including when the parent list is empty.
        return false;
    }
}
