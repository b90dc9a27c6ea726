/*
 * Records each Databricks magic-SQL element as one SQL statement inventory item during the
 * usages-inventory pass. A processor extracts the SQL information from the node. The item is
 * tagged "NotebookCell", given the node's line number as its sibling id, and added to the
 * context's SQL statement storage. Debug log lines mark the start and end of the work.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Specifics.Sql;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class DbxMagicSqlCollector : JsonCollectorBase<DbxMagicSqlElement>
{
    public override void Collect(DbxMagicSqlElement node, IPySclCollectorContext ctx)
    {
        ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "Start CollectMagicSqlStatements");
        var sqlInformation = new DbxMagicSqlProcessor().GetLiteralInformation(node);
        // The line number becomes the sibling id, so magic elements on different lines get
        // different ids.
        var siblingId = ctx.GetLineNumber(node).ToString();
        var sqlElementInventory = PySclSqlStatementsCollectorUtils.GetSqlStatementsInventoryItem(ctx, sqlInformation, element: "NotebookCell", siblingId);
        ctx.SqlStatementsInventoryStorage.AddItem(sqlElementInventory);
        ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "End CollectMagicSqlStatements");
    }
}
