using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

/// <summary>
/// Exported under both source dialects, so the same replacement runs for either input.
/// </summary>
[
    Export("Sy->Snow", typeof(IExtensibleAstDelegate)),
    Export("TSql->Snow", typeof(IExtensibleAstDelegate))
]
public class TSqlToSSEnvironmentVariableReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    // The '@@' system variables translated to a SQLSCRIPT value: '@@ROWCOUNT' maps to 'SQLROWCOUNT'.
    private ImmutableDictionary<string, string> EquivalenceMapping =>
        ImmutableDictionary.Create<string, string>(System.StringComparer.OrdinalIgnoreCase)
            .Add("@@ROWCOUNT", "SQLROWCOUNT");

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
    {
        // Only '@@' names present in the mapping qualify; the lookup ignores case, so '@@rowcount'
        // matches too.
        return context.ShouldMigrateToSnowScript &&
               context.IsInsideScriptNode() &&
               this.EquivalenceMapping.ContainsKey(node.Name.Text);
    }

    protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
    {
        // Resolves the node the read originates from
        var sourceNode = TSqlRowCountReplacement.SourceOf(node, ctx);

        // IsApplicable already checked the key, so this lookup always succeeds here.
        this.EquivalenceMapping.TryGetValue(node.Name.Text, out var equivalentVariableName);

        // A '@@ROWCOUNT' read decorated with a row counter is bound to the synthetic row count variable.
        var rowcountRowCounter = TSqlDecorations.GetRowcountRowCounter(sourceNode, ctx.ItemInstance);
        // The checks run in a fixed order: a row counter wins over a loaded table, which wins over
        // the simple assignment and reset markers; reordering changes which value a read gets.
        if (rowcountRowCounter != null)
        {
            // A row counter already emitted in this context resolves to its bound variable.
            if (ctx.EmittedRowcountRowCounters.Contains(rowcountRowCounter))
            {
                return TSqlSetRowcountUtils.BuildVariableReference(rowcountRowCounter);
            }

            var rowCounterVariableReference = Sql.SingleNameExpr(Sql.Ident(equivalentVariableName));
            this.EwiProcessor.AddEwiDecoration(rowCounterVariableReference, ctx, IssueName.TSqlValidReferenceChanged);
            return rowCounterVariableReference;
        }

        // A read backed by a loaded table counts the rows of that table.
        var loadedTable = TSqlRowCountReplacement.LoadedTable(sourceNode, node, ctx);
        if (loadedTable != null)
        {
            return TSqlRowCountReplacement.CountRows(loadedTable);
        }

        // A read following a simple assignment yields 1 (an assignment sets a single row).
        if (TSqlRowCountReplacement.Marked(
                sourceNode,
                node,
                ctx.ItemInstance,
                (read, instance) => TSqlRowCountAfterSelectIntoDecorations.FollowsSimpleAssignment(read, instance)))
        {
            // A single assigned row makes the count a constant, so the read becomes the literal 1.
            return Sql.SignedNumericLiteral(1);
        }

        // A read following a row count reset yields 0.
        if (TSqlRowCountReplacement.Marked(
                sourceNode,
                node,
                ctx.ItemInstance,
                (read, instance) => TSqlRowCountAfterSelectIntoDecorations.FollowsRowCountReset(read, instance)))
        {
            return Sql.SignedNumericLiteral(0);
        }

        // Both names start on the same node; only the reference read inside a SQL statement is
        // wrapped as a host parameter.
        var ssRetrneVariableReference = Sql.SingleNameExpr(Sql.Ident(equivalentVariableName));
        SqlExpr ssVariableReference = ssRetrneVariableReference;

        // A read inside a SQL statement is consumed as a host parameter.
        if (TSqlRowCountReplacement.IsReadBySqlStatement(ctx))
        {
            ssVariableReference = Sql.HostParameterName(ssRetrneVariableReference);
        }

        if (TSqlRowCountReplacement.Marked(
                sourceNode,
                node,
                ctx.ItemInstance,
                (read, instance) => TSqlRowCountAfterSelectIntoDecorations.IsWhileConditionAfterSelectInto(read, instance)))
        {
            // The warning goes on the reference actually returned, host parameter or not.
            this.EwiProcessor.AddEwiDecoration(ssVariableReference, ctx, IssueName.TSqlRowCountInWhileConditionAfterSelectInto);
        }

        return ssVariableReference;
    }

}
