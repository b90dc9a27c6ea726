/*
 * Maps a Databricks Python string element onto a Jupyter Python string element that carries the
 * same Program node, and reports success unconditionally.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxStringPythonElementReplacer : JsonReplacerBase<DbxStringPythonElement, JupyterStringPythonElement>
{
    protected override bool Transform(
        DbxStringPythonElement node,
        IPySclReplacerContext ctx,
        DbxStringPythonElement originalNode,
        out JupyterStringPythonElement result)
    {
        // The program is passed through with no Python conversion.
        result = Jupyter.StringPythonElement(node.Program);

        return true;
    }
}
