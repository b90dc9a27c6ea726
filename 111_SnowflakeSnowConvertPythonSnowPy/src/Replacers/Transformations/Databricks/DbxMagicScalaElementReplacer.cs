/*
 * Turns a Databricks Scala magic cell into a Jupyter Python string element built by a
 * DbxToJupyterHelper call, for both exports.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicScalaElementReplacer : JsonReplacerBase<DbxMagicScalaElement, JupyterStringPythonElement>
    {
        public override bool Transform(DbxMagicScalaElement node, IPySclReplacerContext ctx, DbxMagicScalaElement originalNode, out JupyterStringPythonElement result)
        {
            // The helper receives the unit of the node being transformed and the unit of the
            // original node, plus the context; the program it returns becomes the cell.
            var program = DbxToJupyterHelper.CreateCommentedScalaCellAsPython(node.Command.Unit, originalNode.Command.Unit, ctx);

            result = Jupyter.StringPythonElement(program);
            return true;
        }
    }
}
