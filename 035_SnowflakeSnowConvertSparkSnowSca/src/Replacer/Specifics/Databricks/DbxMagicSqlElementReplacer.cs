using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

/// <summary>
/// Converts a SQL magic cell's SQL through the SQL engine into a Jupyter SQL cell, as 111's DbxMagicSqlElementReplacerConvert does.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxMagicSqlElementReplacer : JsonReplacerBase<DbxMagicSqlElement, JupyterStringSqlElement>
{
    protected override bool Transform(
        DbxMagicSqlElement node,
        IPySclReplacerContext ctx,
        DbxMagicSqlElement originalNode,
        out JupyterStringSqlElement result)
    {
        // The Databricks unit holds the JSON string's quotes and escapes, which JsonDecode takes off.
        ctx.SnowConvert.ParseAndLoad(Snowflake.SnowConvert.Json.AST.JsonUtils.JsonDecode(node.Command.Unit.Text), out var sqlSource, ctx.CurrentFileName);
        ctx.SnowConvert.Convert(sqlSource, out string convertedSql);

        result = Jupyter.StringSqlElement(Snowflake.SnowConvert.Json.AST.JsonUtils.JsonEncode(convertedSql, true));

        return true;
    }
}
