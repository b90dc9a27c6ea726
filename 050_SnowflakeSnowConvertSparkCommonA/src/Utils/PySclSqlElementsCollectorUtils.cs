using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Lists the statements of SQL parsed out of a notebook cell or a sql call in the SQL elements inventory, each at the
/// host node's line and column, with the category, status and EWI the catalogue gives its name and the context's flavor.
/// </summary>
public static class PySclSqlElementsCollectorUtils
{
    public static void CollectSqlElements(this IPySclCollectorContext ctx, IAst host, AstSource sqlSource)
    {
        if (ctx.SqlElementsInventoryStorage == null || ctx.SqlElementsInfoData == null || sqlSource?.Root == null)
        {
            return;
        }

        // A node the conversion made has no place in the file; the nearest enclosing one that has gives it.
        var located = new[] { host }.Concat(ctx.Parents).FirstOrDefault(node => ctx.GetLineNumber(node) > 0) ?? host;
        var line = ctx.GetLineNumber(located);
        var column = ctx.GetColumnNumber(located);
        foreach (var statement in sqlSource.Root.Children().Where(child => child.DescendentAtoms().Any()))
        {
            // A statement with its terminator is listed as the statement it holds.
            var inner = statement.Children().ToList();
            var name = (inner.Count == 1 ? inner[0] : statement).GetType().Name;
            var info = ctx.SqlElementsInfoData.GetSqlElementsInfoItem(name, ctx.SqlFlavor);
            ctx.SqlElementsInventoryStorage.AddItem(new SqlElementsInventoryItem(name, ctx.ProjectId, ctx.GetCurrentFileId(),
                ctx.CurrentNotebookCellId, line, column, ctx.SessionId, ctx.ExecutionId, ctx.SqlFlavor, name, line, column,
                name, line, column, info.ConversionStatus, info.Category, info.Ewi));
        }
    }
}
