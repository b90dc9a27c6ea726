/*
 * Collects SQL that is already present as a PyLiteralSql node: it stamps the node with the current
 * notebook cell id, then asks the context to collect SQL elements from the SQL source decoration
 * attached to the node.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Magics
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyLiteralSqlCollector : PyCollectorBase<PyLiteralSql>
    {
        public override void Collect(PyLiteralSql node, IPySclCollectorContext ctx)
        {
            // Literal SQL receives its cell id here; its text was parsed by the replacer that made it.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);
            // Reads the SQL source recorded for this node and this item instance, then collects
            // SQL elements from it.
            ctx.CollectSqlElements(node, Miberia.Snow.Common.Decorations.GetSqlSource(node, ctx.ItemInstance));
        }
    }
}
