/*
 * Turns a Databricks Scala magic cell into a Jupyter Python string element when the Jupyter
 * conversion manager is active. It is exported under both the "Spark->Snowpark" and
 * "SnowparkConnect" contracts.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicScalaElementReplacer : JsonReplacerBase<DbxMagicScalaElement, JupyterStringPythonElement>
    {
        protected override bool ShouldTransform(DbxMagicScalaElement node, IPySclReplacerContext ctx)
        {
            return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxMagicScalaElement node, IPySclReplacerContext ctx, DbxMagicScalaElement originalNode, out JupyterStringPythonElement result)
        {
            // The helper receives both the transformed unit from node and the unit from
            // originalNode, together with ctx. The PyProgram it returns becomes the cell content.
            PyProgram pyUnit = DbxToJupyterHelper.CreateCommentedScalaCellAsPython(node.Command.Unit, originalNode.Command.Unit, ctx);
            result = Jupyter.StringPythonElement(pyUnit);
            return true;
        }
    }
}
