/*
 * Turns a Databricks Scala string cell into a Jupyter Python string element when the Jupyter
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
    public class DbxStringScalaElementReplacer : JsonReplacerBase<DbxStringScalaElement, JupyterStringPythonElement>
    {
        protected override bool ShouldTransform(DbxStringScalaElement node, IPySclReplacerContext ctx)
        {
            return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxStringScalaElement node, IPySclReplacerContext ctx, DbxStringScalaElement originalNode, out JupyterStringPythonElement result)
        {
            // Both the transformed unit from node and the unit from originalNode are passed with
            // ctx. The helper's PyProgram becomes the cell content.
            PyProgram pyUnit = DbxToJupyterHelper.CreateCommentedScalaCellAsPython(node.Unit, originalNode.Unit, ctx);
            result = Jupyter.StringPythonElement(pyUnit);
            return true;
        }
    }
}
