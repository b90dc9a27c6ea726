/*
 * Parses SQL text held in JSON-based sources and records notebook cell inventory data for
 * collectors of JSON compound nodes. SnowConvertParseAndLoad decodes and parses the SQL, attaches
 * it to a node, and collects its elements. AddCellInventoryItem stores one inventory row per cell
 * and folds that cell's size into the sizing statistics kept on the shared context.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors;

public abstract class JsonCollectorBase<TNode> : CollectorBase<TNode, IPySclCollectorContext> where TNode : class, IJsonCompound
{
    protected void SnowConvertParseAndLoad(ICompound node, string sqlCode, IPySclCollectorContext ctx)
    {
        // The text is JSON-decoded before parsing so that the parser receives plain SQL.
        sqlCode = JsonUtils.JsonDecode(sqlCode);

        var fileName = ctx.CurrentItem.Source.Name;
        // The parse is tagged with the current source file name. The resulting source is attached
        // to the node for this item instance before its SQL elements are collected.
        ctx.SnowConvert.ParseAndLoad(sqlCode, out AstSource sqlSource, fileName);
        node.SetSqlSource(sqlSource, ctx.ItemInstance);
        ctx.CollectSqlElements(node, sqlSource);
    }

    protected void AddCellInventoryItem(IPySclCollectorContext ctx, JsonElement element)
    {
        var currentFileId = ctx.GetCurrentFileId();
        var notebookCellIndex = ctx.CurrentNotebookCellId;
        var notebookCell = DbcCellsUtils.GetCommandInformation(element, ctx.CurrentFileName, ctx);

        var notebookCellItem = DbcCellsUtils.GetItem(notebookCell, currentFileId, ctx.ProjectId, ctx.SessionId, notebookCellIndex, ctx.ExecutionId);
        ctx.NotebookCellsInventoryStorage.AddItem(notebookCellItem);
        // The returned statistics replace AuxSizingStat, adding this cell's line count under its
        // technology.
        ctx.AuxSizingStat = JsonCollectorHelper.FillSizingStatInformation(ctx.AuxSizingStat, notebookCellItem.LOC, notebookCell.Technology);
    }
}
