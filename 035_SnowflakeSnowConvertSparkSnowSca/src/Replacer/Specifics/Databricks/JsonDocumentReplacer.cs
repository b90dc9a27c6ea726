/*
 * Handles the whole JSON notebook document. DbxToJupyterHelper.ConvertStructureToJupyter builds
 * the replacement document, and Transform reports success unconditionally.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkCommon.Tasks;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Databricks;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class JsonDocumentReplacer : JsonReplacerBase<JsonDocument, JsonDocument>
{
    protected override bool Transform(
        JsonDocument node,
        IPySclReplacerContext ctx,
        JsonDocument originalNode,
        out JsonDocument result)
    {
        // The helper is given node, not originalNode.
        result = DbxToJupyterHelper.ConvertStructureToJupyter(node);
        return true;
    }
}
