/*
 * Converts a Databricks Scala magic element into a Jupyter Scala magic string element by pairing a
 * new Scala keyword with the command's existing unit.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxMagicScalaElementReplacer : JsonReplacerBase<DbxMagicScalaElement, JupyterMagicStringScalaElement>
{
    protected override bool Transform(
        DbxMagicScalaElement node,
        IPySclReplacerContext ctx,
        DbxMagicScalaElement originalNode,
        out JupyterMagicStringScalaElement result)
    {
        // The unit node is reused as is; this replacer itself does not rewrite its Scala code.
        var command = Jupyter.MagicScalaCommand(Jupyter.ScalaKeyword(), node.Command.Unit);

        result = Jupyter.MagicStringScalaElement(command);

        return true;
    }
}
