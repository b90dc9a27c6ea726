/*
 * Collects a Databricks string SQL element by stamping it with the current notebook cell id and
 * passing its unit text to the base's SnowConvertParseAndLoad; unlike the SQL magic collector, it
 * does not call the shared magic helper.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Magics
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class DbxStringSqlElementCollector : JsonCollectorBase<DbxStringSqlElement>
    {
        public override void Collect(DbxStringSqlElement node, IPySclCollectorContext ctx)
        {
            // The cell id comes from the context's current notebook cell and must be set before
            // the text is handed on.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);
            SnowConvertParseAndLoad(node, node.Unit.Text, ctx);
        }
    }
}
