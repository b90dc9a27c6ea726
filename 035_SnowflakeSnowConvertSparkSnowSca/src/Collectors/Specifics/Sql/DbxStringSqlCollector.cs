/*
 * Adds one SQL statements inventory item for each Databricks string SQL element. The item is built
 * from the literal information that DbxStringSqlProcessor extracts and is marked as a notebook
 * cell. The row index is the element's line number from the context, converted to text. Debug log
 * lines mark the start and end, tagged with the current file name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.PythonSnow.Common;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Collectors.Specifics.Sql
{
    [Export("ScalaSparkUsagesInventory", typeof(IExtensibleAstDelegate))]
    public class DbxStringSqlCollector : JsonCollectorBase<DbxStringSqlElement>
    {
        protected override void Collect(DbxStringSqlElement node, IPySclCollectorContext ctx)
        {
            ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "Start CollectStringSqlStatements");

            var sqlLiteralInfo = new DbxStringSqlProcessor().GetLiteralInformation(node);
            // The shared inventory helper takes the row index as a string, so the line number is
            // converted here.
            var sqlElementStatementRowIndex = ctx.GetLineNumber(node).ToString();
            var inventoryItem = PySclSqlStatementsCollectorUtils.GetSqlStatementsInventoryItem(ctx, sqlLiteralInfo, "NotebookCell", sqlElementStatementRowIndex);
            ctx.SqlStatementsInventoryStorage.AddItem(inventoryItem);

            ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "End CollectStringSqlStatements");
        }
    }
}
