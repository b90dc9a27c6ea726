/*
 * Collects a Databricks SQL magic in three steps: the shared magic collection, stamping the
 * current notebook cell id on the node, then handing the command's SQL text to the base's
 * SnowConvertParseAndLoad.
 */
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Magics
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class DbxMagicSqlCollector : JsonCollectorBase<DbxMagicSqlElement>
    {
        public override void Collect(
            DbxMagicSqlElement node, IPySclCollectorContext ctx)
        {
            DbxMagicCollectorUtils.Collect(node, ctx);

            // The cell id is set before the SQL text is handed on, so the node already carries it
            // when parsing and loading run.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);

            // Passes the command unit's text exactly as it is held.
            SnowConvertParseAndLoad(node, node.Command.Unit.Text, ctx);
        }
    }
}
