/*
 * Rewrites JSON objects of Dbx notebooks that DbcCellsUtils reports as having implicit imports,
 * replacing their members with the list built by DbxToJupyterHelper. The replacer is registered
 * for both the Spark->Snowpark and SnowparkConnect pipelines.
 */
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Json;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Json
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class JsonObjectReplacer : JsonReplacerBase<JsonObject, JsonObject>
    {
        public override int Priority => 1;

        protected override bool ShouldTransform(JsonObject node, IPySclReplacerContext ctx)
        {
            return ctx.NotebookType == NotebookType.Dbx && DbcCellsUtils.HasImplicitImports(node);
        }

        protected override bool Transform(JsonObject node, IPySclReplacerContext context, JsonObject originalNode, out JsonObject result)
        {
            result = null;
            // A copy with the new members is produced only while Jupyter conversion is active.
            // Otherwise result stays null and true is still returned.
            if (EnableJupyterConversionManager.IsActive)
            {
                var members = DbxToJupyterHelper.GetNewMembersList(node);

                result = node.Copy(members);
            }

            return true;
        }
    }
}
