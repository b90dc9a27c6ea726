/*
 * Turns a Databricks Python magic cell into a Jupyter Python string element by passing the
 * command's unit straight through, for both the "Spark->Snowpark" and "SnowparkConnect" exports.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Jupyter.AST;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicPythonElementReplacer : JsonReplacerBase<DbxMagicPythonElement, JupyterStringPythonElement>
    {
        public override bool Transform(DbxMagicPythonElement node, IPySclReplacerContext ctx, DbxMagicPythonElement originalNode, out JupyterStringPythonElement result)
        {
            // The unit object is handed on as it is, with no rewriting, and Transform always
            // reports success.
            result = Jupyter.StringPythonElement(node.Command.Unit);
            return true;
        }
    }
}
