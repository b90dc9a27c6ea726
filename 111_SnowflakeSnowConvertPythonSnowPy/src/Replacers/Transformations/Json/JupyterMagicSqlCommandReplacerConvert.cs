/*
 * Rewrites the SQL inside Jupyter magic SQL command nodes by running it through SnowConvertConvert
 * and storing the result as the node's new text. Every node of this type is accepted, so each
 * magic SQL command in a notebook is converted.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Json
{
    /// <summary>
    /// This replacer converts the SQL content of Jupyter Magic SQL Commands.
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JupyterMagicSqlCommandReplacerConvert : JsonReplacerBase<JupyterMagicSqlCommand, JupyterMagicSqlCommand>
    {
        public override bool ShouldTransform(JupyterMagicSqlCommand node, IPySclReplacerContext ctx)
        {
            // There is no filter: every magic SQL command node is converted.
            return true;
        }

        public override bool Transform(JupyterMagicSqlCommand node, IPySclReplacerContext ctx, JupyterMagicSqlCommand originalNode, out JupyterMagicSqlCommand result)
        {
            var contentSql = SnowConvertConvert(node, ctx);
            // The converted SQL is wrapped as Jupyter text as it is, without JSON encoding, unlike
            // the string SQL element replacer.
            var jsonText = Jupyter.Text(contentSql);
            result = node.Copy(null, jsonText);
            return true;
        }
    }
}
