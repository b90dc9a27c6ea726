/*
 * Turns a Databricks Python string cell into a Jupyter Python string element when the Jupyter
 * conversion manager is active. It is exported under both the "Spark->Snowpark" and
 * "SnowparkConnect" contracts.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxStringPythonElementReplacer : JsonReplacerBase<DbxStringPythonElement, JupyterStringPythonElement>
    {
        protected override bool ShouldTransform(DbxStringPythonElement node, IPySclReplacerContext ctx)
        {
            return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxStringPythonElement node, IPySclReplacerContext ctx, DbxStringPythonElement originalNode, out JupyterStringPythonElement result)
        {
            // The element's Program becomes the cell content directly, with no rewriting in this
            // replacer.
            result = Jupyter.StringPythonElement(node.Program);
            return true;
        }
    }
}
