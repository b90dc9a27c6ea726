using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Identifies computed columns that cannot be reproduced equivalently in Snowflake
/// and marks them with a <c>SnowflakeUnsupportedComputedColumn</c> decoration.
/// <para>
/// Snowflake requires computed column generation expressions to be immutable —
/// expressions like <c>CURRENT_TIMESTAMP</c>, which are deterministic per-row in Teradata,
/// become non-deterministic in Snowflake and cannot be persisted in a generation expression.
/// </para>
/// This delegator runs in the preprocessing phase (<c>"PreProcessContract"</c>).
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlComputedColumnPreprocess :
    BaseSearchAstDelegate<SqlColumnDefinition, PreProcessContext>
{
    /// <summary>
    /// High priority so this delegate opens the computed-column state before the detector delegates
    /// visit the child nodes.
    /// </summary>
    public override Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

    protected override void BeforeChildren(SqlColumnDefinition node, PreProcessContext ctx)
    {
        if (HasComputedColumnOption(node))
        {
            // The flag stays unset for plain columns, so the detectors ignore functions and
            // subqueries in defaults and constraints.
            ctx.ComputedColumn.IsInsideComputedColumn = true;
        }
    }

    protected override void AfterChildren(SqlColumnDefinition node, PreProcessContext ctx)
    {
        if (!ctx.ComputedColumn.IsInsideComputedColumn)
        {
            return;
        }

        var reasons = ctx.ComputedColumn.PendingUnsupportedReasons;
        if (reasons.Count > 0)
        {
            // Only the first recorded reason is used; detectors add at most one reason per column.
            var reason = reasons[0];
            Decorations.SetUnsupportedComputedColumn(node, reason, ctx.ItemInstance);
            AddColumnToParentTable(node, reason, ctx);
        }

        // The state is reset for every computed column, flagged or not, so reasons never leak into
        // the next column definition.
        ctx.ComputedColumn.Reset();
    }

    protected virtual bool HasComputedColumnOption(SqlColumnDefinition node)
    {
        // Columns that failed to parse are never treated as computed.
        if (node.IsError)
        {
            return false;
        }

        return node.ColumnOptions
            .Any(opt => opt is ISqlComputedColumnOption ||
                        (opt is SqlGeneratedClause genClause && genClause.Value is ISqlComputedColumnOption));
    }

    protected virtual void AddColumnToParentTable(SqlColumnDefinition node, UnsupportedComputedColumnReason reason, PreProcessContext ctx)
    {
        Decorations.AddToParentTableAsUnsupported(node, reason, ctx.GetParents(), ctx.ItemInstance);
    }

}
