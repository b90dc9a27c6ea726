/*
 * Converts a Databricks Python magic element into a Jupyter Python magic string element by pairing
 * a new Python keyword with the command's existing unit.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxMagicPythonElementReplacer : JsonReplacerBase<DbxMagicPythonElement, JupyterMagicStringPythonElement>
{
    protected override bool Transform(
        DbxMagicPythonElement node,
        IPySclReplacerContext ctx,
        DbxMagicPythonElement originalNode,
        out JupyterMagicStringPythonElement result)
    {
        // The unit node is reused as is, and its Python code is not converted here.
        var command = Jupyter.MagicPythonCommand(Jupyter.PythonKeyword(), node.Command.Unit);

        result = Jupyter.MagicStringPythonElement(command);

        return true;
    }
}
