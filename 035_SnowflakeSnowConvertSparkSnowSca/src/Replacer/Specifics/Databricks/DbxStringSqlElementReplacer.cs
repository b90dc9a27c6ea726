using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

/// <summary>
/// Maps a plain SQL notebook cell to a Jupyter SQL string element holding the same unit.
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxStringSqlElementReplacer : JsonReplacerBase<DbxStringSqlElement, JupyterStringSqlElement>
{
    protected override bool Transform(
        DbxStringSqlElement node,
        IPySclReplacerContext ctx,
        DbxStringSqlElement originalNode,
        out JupyterStringSqlElement result)
    {
        // Typed as ISqlUnit so the Jupyter factory receives the interface it expects.
        ISqlUnit unit = node.Unit;

        result = Jupyter.StringSqlElement(unit);

        return true;
    }
}
