using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Magics
{
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyLiteralSqlCollector : PyCollectorBase<PyLiteralSql>
    {
        public override void Collect(PyLiteralSql node, IPySclCollectorContext ctx)
        {
            // Literal SQL only receives its cell id here; its text is not parsed in this
            // collector.
            Decorations.SetCellId(node, ctx.ItemInstance, ctx.CurrentNotebookCellId);
        }
    }
}
