/*
 * Base class for collectors that visit one kind of JSON AST node: Visit runs the subclass's
 * Collect inside an open/close log scope, and if Collect throws it logs the error and makes the
 * visitor skip either the node's children (when IsScope is true) or only the current node, so one
 * bad node does not stop the whole traversal. AddCellInventoryItem turns a JSON element into a
 * notebook-cell inventory entry for the current file and cell, then adds that cell's lines of code
 * and technology to the context's running sizing statistics.
 */
using System;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Microsoft.Extensions.Logging;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors;

public abstract class JsonCollectorBase<TDelegator> : SearchAstDelegate<TDelegator, IPySclCollectorContext>
    where TDelegator : class, IJson
{
    public override int Priority => 1;
    protected abstract void Collect(TDelegator node, IPySclCollectorContext ctx);

    protected static void AddCellInventoryItem(IPySclCollectorContext ctx, JsonElement element)
    {
        // Stores the path relative to the input folder, not the absolute file name.
        var phyicalName = PathsHelper.TrimStartPath(ctx.CurrentFileName, ctx.InputPath);
        var cellId = ctx.CurrentNotebookCellId;
        var commandInformation = DbcCellsUtils.GetCommandInformation(element, ctx.CurrentFileName, ctx);
        var cellItem = DbcCellsUtils.GetItem(commandInformation, phyicalName, ctx.ProjectId, ctx.SessionId, cellId, ctx.ExecutionId);
        ctx.NotebookCellsInventoryStorage.AddItem(cellItem);

        // FillSizingStatInformation returns the updated stats, so the result must be assigned back
        // or this cell's lines are lost.
        ctx.AuxSizingStat = JsonCollectorHelper.FillSizingStatInformation(ctx.AuxSizingStat, cellItem.LOC, commandInformation.Technology);
    }
    /// <summary>
    /// Subclasses return true when their node scopes other nodes, so a failure skips the whole
    /// subtree instead of just this node.
    /// </summary>
    protected virtual bool IsScope => false;

    protected override void Visit(TDelegator node, IPySclCollectorContext ctx)
    {             
        try
        {
            ctx.Logger?.OpenLogScope($"START collecting \'{node.GetName()}\' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
            Collect(node, ctx);
        }
        catch (Exception err)
        {
            // The visitor is only reachable through the concrete SearchContext, so the collector
            // context is cast to it here.
            var searchContext = (SearchContext)ctx;
            if (IsScope)
            {
                searchContext.Visitor.SkipChildren(true);
            }
            else
            {
                searchContext.Visitor.SkipCurrent();
            }

            ctx.Logger?.LogError(err, "Error collecting DBC file");
        }
        finally
        {
            // Runs on success and on failure, so every scope opened before Collect is closed with
            // a matching message.
            ctx.Logger?.CloseLogScope($"FINISH collecting \'{node.GetName()}\' - ['{ctx.CurrentFileName}']", ctx.CurrentFileName);
        }
    }
}
