/*
 * Adds one SQL statements inventory item for each Databricks magic SQL element. The literal
 * information comes from DbxMagicSqlProcessor, and the item is marked as a notebook cell with its
 * row index fixed at 1. Debug log lines mark the start and end of the work, tagged with the
 * current file name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.PythonSnow.Common;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Specifics.Sql
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class DbxMagicSqlCollector : JsonCollectorBase<DbxMagicSqlElement>
    {
        protected override void Collect(DbxMagicSqlElement node, IPySclCollectorContext ctx)
        {
            ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "Start CollectMagicSqlStatements");
            var sqlLiteralInfo = new DbxMagicSqlProcessor().GetLiteralInformation(node);
            var sqlElementStatementCellType = "NotebookCell";
            // Fixed at 1 here, whereas the string SQL collector takes the row index from the
            // node's line.
            var sqlElementStatementRowIndex = "1";
            var inventoryItem = PySclSqlStatementsCollectorUtils.GetSqlStatementsInventoryItem(ctx, sqlLiteralInfo, sqlElementStatementCellType, sqlElementStatementRowIndex);
            ctx.SqlStatementsInventoryStorage.AddItem(inventoryItem);
            ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "End CollectMagicSqlStatements");
        }
    }
}
