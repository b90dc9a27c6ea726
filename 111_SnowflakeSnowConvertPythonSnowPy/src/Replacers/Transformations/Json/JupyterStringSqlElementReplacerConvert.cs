/*
 * Converts the SQL held in Jupyter string SQL elements through SnowConvertConvert and puts the
 * converted text back into the node. Every node of this type is accepted. Because the element sits
 * inside a JSON string, the converted SQL is JSON-encoded before it replaces the element's text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Json
{
    /// <summary>
    /// This replacer converts the SQL content of Jupyter string SQL elements.
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JupyterStringSqlElementReplacerConvert : JsonReplacerBase<JupyterStringSqlElement, JupyterStringSqlElement>
    {
        public override bool ShouldTransform(JupyterStringSqlElement node, IPySclReplacerContext ctx)
        {
            // There is no filter: every string SQL element is converted.
            return true;
        }

        public override bool Transform(JupyterStringSqlElement node, IPySclReplacerContext ctx, JupyterStringSqlElement originalNode, out JupyterStringSqlElement result)
        {
            var contentSql = SnowConvertConvert(node, ctx);
            // The converted SQL goes back inside a JSON string, so it is passed through
            // JsonUtils.JsonEncode before being wrapped as Jupyter text, unlike the magic command
            // replacer.
            var jsonText = Jupyter.Text(JsonUtils.JsonEncode(contentSql, true));
            result = node.Copy(jsonText);
            return true;
        }
    }
}
