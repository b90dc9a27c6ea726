/*
 * Collects Databricks Python magic elements by handing each to DbxMagicCollectorUtils.Collect, the
 * helper shared with the other magic collectors, so the Python magic adds no handling of its own.
 */
using Snowflake.SnowConvert.Python.AST;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Magics
{
    /// <summary>
    /// The "UsagesInventory" export lets composition find this collector as an
    /// IExtensibleAstDelegate.
    /// </summary>
    [Export("UsagesInventory", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class DbxMagicPythonCollector : JsonCollectorBase<DbxMagicPythonElement>
    {
        public override void Collect(
            DbxMagicPythonElement node, IPySclCollectorContext ctx)
        {
            DbxMagicCollectorUtils.Collect(node, ctx);
        }
    }
}
