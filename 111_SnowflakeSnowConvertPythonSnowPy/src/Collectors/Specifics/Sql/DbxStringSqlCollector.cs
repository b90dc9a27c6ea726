/*
 * Records each Databricks string-SQL element as one SQL statement inventory item during the
 * usages-inventory pass. It follows the magic-SQL collector's steps except for how the sibling id
 * is chosen. A processor extracts the SQL information, and the item is tagged "NotebookCell" and
 * added to the context's SQL statement storage.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Specifics.Sql;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class DbxStringSqlCollector : JsonCollectorBase<DbxStringSqlElement>
{
    public override void Collect(DbxStringSqlElement node, IPySclCollectorContext ctx)
    {
        ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "Start CollectStringSqlStatements");
        var sqlInformation = new DbxStringSqlProcessor().GetLiteralInformation(node);
        const string nodeType = "NotebookCell";
        // The sibling id is the constant "1" and is not taken from the node's position, so every
        // string-SQL item carries the same id.
        const string siblingId = "1";
        var sqlElementInventory = PySclSqlStatementsCollectorUtils.GetSqlStatementsInventoryItem(ctx, sqlInformation, nodeType, siblingId);
        ctx.SqlStatementsInventoryStorage.AddItem(sqlElementInventory);
        ctx.Logger?.LogDebug("{FileName}{Separator}{Message}", ctx.CurrentFileName, "₡", "End CollectStringSqlStatements");
    }
}
