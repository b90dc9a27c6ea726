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
    public class JupyterMagicSqlCommandCollector : JsonCollectorBase<JupyterMagicSqlCommand>
    {
        public override void Collect(JupyterMagicSqlCommand node, IPySclCollectorContext ctx)
        {
            // The cell id is set first so parse results carry the Jupyter cell they came from.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);
            // The parser keeps a magic's SQL as the notebook's JSON text without its quotes; the base decodes a quoted JSON string.
            SnowConvertParseAndLoad(node, $"\"{node.Text.Text}\"", ctx);
        }
    }
}
