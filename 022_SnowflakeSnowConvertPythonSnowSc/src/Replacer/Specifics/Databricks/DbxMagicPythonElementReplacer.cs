/*
 * Turns a Databricks Python magic cell into a Jupyter Python string element whenever the Jupyter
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
    public class DbxMagicPythonElementReplacer : JsonReplacerBase<DbxMagicPythonElement, JupyterStringPythonElement>
    {
        protected override bool ShouldTransform(DbxMagicPythonElement node, IPySclReplacerContext ctx)
        {
            return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxMagicPythonElement node, IPySclReplacerContext ctx, DbxMagicPythonElement originalNode, out JupyterStringPythonElement result)
        {
            // The command's unit becomes the cell content as it is, with no further rewriting in
            // this replacer.
            result = Jupyter.StringPythonElement(node.Command.Unit);
            return true;
        }
    }
}
