/*
 * Collects Databricks "other" magic elements by passing each one to the shared
 * DbxMagicCollectorUtils.Collect, the same helper the Python, Scala and SQL magic collectors call.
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
    public class DbxMagicOtherCollector : JsonCollectorBase<DbxMagicOtherElement>
    {
        public override void Collect(
            DbxMagicOtherElement node, IPySclCollectorContext ctx)
        {
            DbxMagicCollectorUtils.Collect(node, ctx);
        }
    }
}
