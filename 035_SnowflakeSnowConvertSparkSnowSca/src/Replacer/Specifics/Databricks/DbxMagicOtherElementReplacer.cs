/*
 * Converts a Databricks magic element into a general Jupyter magic string element. The command's
 * name text becomes the magic identifier and its text becomes the magic expression.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class DbxMagicOtherElementReplacer : JsonReplacerBase<DbxMagicOtherElement, JupyterMagicStringGeneralElement>
{
    protected override bool Transform(
        DbxMagicOtherElement node,
        IPySclReplacerContext ctx,
        DbxMagicOtherElement originalNode,
        out JupyterMagicStringGeneralElement result)
    {
        // Only raw text is carried over; the command body is neither parsed nor converted.
        var expression = Jupyter.Text(node.Command.Text.Text);
        var command = Jupyter.MagicCommand(Jupyter.MagicId(node.Command.Name.Text), expression);
        result = Jupyter.MagicStringGeneralElement(command);

        return true;
    }
}
