using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

/// <summary>
/// Wraps a SQL magic cell's unit in a Jupyter SQL magic command with the SQL keyword.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxMagicSqlElementReplacer : JsonReplacerBase<DbxMagicSqlElement, JupyterMagicStringSqlElement>
{
    protected override bool Transform(
        DbxMagicSqlElement node,
        IPySclReplacerContext ctx,
        DbxMagicSqlElement originalNode,
        out JupyterMagicStringSqlElement result)
    {
        // The SQL unit is kept as written, under the single % the Databricks magic had; only the cell kind changes.
        // The Databricks unit holds the JSON string's quotes, which the Jupyter cell prints itself.
        var command = Jupyter.MagicSqlCommand(true, Jupyter.SqlKeyword(), Jupyter.Text(Snowflake.SnowConvert.Json.AST.JsonUtils.RemoveStartAndFinalQuotes(node.Command.Unit.Text)));

        result = Jupyter.MagicStringSqlElement(command);

        return true;
    }
}
