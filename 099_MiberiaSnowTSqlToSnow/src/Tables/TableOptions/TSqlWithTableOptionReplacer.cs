/*
 * Handles a T-SQL WITH table option clause. An empty list, or a list made only of Azure Synapse
 * options (clustered index, distribution, partition, heap), is handed to the base remove-node
 * replacer. A list whose every option already carries a comment-out marker is kept and commented
 * out as a whole. Any other list is left untouched. For Synapse lists, the visitor is told to skip
 * children before they are visited.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables.TableOptions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWithTableOptionReplacer : BaseRemoveNodeReplacer<TSqlWithTableOption, TSqlToSnowContext>
{
    protected override bool ShouldSkipChildren { get; set; } = false;

    protected override void BeforeChildren(TSqlWithTableOption node, TSqlToSnowContext ctx)
    {
        // Azure Synapse: skip entire child tree to prevent postcondition checks
        // on data types (e.g. binary[8000]) that are unmappable in Snowflake
        var tableOptions = node.TableOption.ToList();
        if (IsAzureSynapseAnalytics(tableOptions))
        {
            ctx.Visitor.SkipChildren(false);
        }

        base.BeforeChildren(node, ctx);
    }

    protected override bool ReplaceNode(TSqlWithTableOption node, TSqlToSnowContext ctx,
        out TSqlWithTableOption result)
    {

        var tableOptions = node.TableOption.ToList();

        // The empty list is handled here because the all-commented check further down would
        // succeed on it.
        if (tableOptions.Count == 0)
        {
            return base.ReplaceNode(node, ctx, out result);
        }

        if (IsAzureSynapseAnalytics(tableOptions))
        {
            return base.ReplaceNode(node, ctx, out result);
        }

        if (HasNoLiveOption(tableOptions, ctx))
        {
            result = node;
            // The empty array passes no extra items to CommentOut.
            PrettyPrinter.CommentOut(ctx.ItemInstance, result, []);
            // The marker is set on the clause itself, matching the markers its options already
            // carry.
            Decorations.SetHasCommentOutMarker(result, ctx.ItemInstance);
            return true;
        }

        result = node;
        // Returning false reports that no replacement was made.
        return false;
    }

    private static bool HasNoLiveOption(
        IReadOnlyList<ISqlCreateTableOption> tableOptions,
        TSqlToSnowContext ctx)
    {
        return tableOptions.All(option =>
            option is ICompound ast && ast.HasCommentOutMarker(ctx.ItemInstance)
        );
    }

    /// <summary>
    /// Returns true whe the table options belong to an Azure Synapse Analytics
    /// table. All the options will be removed.
    /// </summary>
    private bool IsAzureSynapseAnalytics(IReadOnlyList<ISqlCreateTableOption> tableOptions)
    {
        // Without this guard, All would return true for an empty list.
        if (tableOptions.Count == 0)
        {
            return false;
        }

        return tableOptions.All(tableOption =>
            tableOption is
                TSqlTableOptionClusteredIndex or
                TSqlTableOptionDistribution or
                TSqlTableOptionPartition or
                TSqlTableOptionHeap
            );
    }
}
