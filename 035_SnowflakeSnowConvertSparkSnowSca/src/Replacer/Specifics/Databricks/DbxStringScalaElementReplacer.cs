/*
 * Maps a Databricks Scala string element onto a Jupyter Scala string element, wrapping the
 * element's Scala unit in a notebook node first.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxStringScalaElementReplacer : JsonReplacerBase<DbxStringScalaElement, JupyterStringScalaElement>
{
    protected override bool Transform(
        DbxStringScalaElement node,
        IPySclReplacerContext ctx,
        DbxStringScalaElement originalNode,
        out JupyterStringScalaElement result)
    {
        // The existing unit node is placed inside the new notebook node rather than copied or
        // converted.
        var notebook = Scl.Notebook(node.Unit);
        result = Jupyter.StringScalaElement(notebook);

        return true;
    }
}
