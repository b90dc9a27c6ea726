/*
 * Collects a Jupyter string SQL element: it stamps the node with the current notebook cell id,
 * then passes the node's text to the base's SnowConvertParseAndLoad unchanged, with no quotes
 * added around it.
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
    public class JupyterStringSqlElementCollector : JsonCollectorBase<JupyterStringSqlElement>
    {
        public override void Collect(JupyterStringSqlElement node, IPySclCollectorContext ctx)
        {
            // The cell id is set first, so the node already carries it when its text is parsed and
            // loaded.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);
            SnowConvertParseAndLoad(node, node.Text.Text, ctx);
        }
    }
}
