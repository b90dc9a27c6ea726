/*
 * Maps a Databricks SQL string element onto a Jupyter SQL string element that holds the same text.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxStringSqlElementReplacer : JsonReplacerBase<DbxStringSqlElement, JupyterStringSqlElement>
{
    protected override bool Transform(
        DbxStringSqlElement node,
        IPySclReplacerContext ctx,
        DbxStringSqlElement originalNode,
        out JupyterStringSqlElement result)
    {
        // The Jupyter element holds the unit's text.
        var unit = Jupyter.Text(node.Unit.Text);

        // Unlike the SQL magic replacer, this one does not JSON-decode the SQL or parse and
        // convert it through the SnowConvert engine.
        result = Jupyter.StringSqlElement(unit);

        return true;
    }
}
