/*
 * Rewrites a JSON object node during notebook conversion, for both Spark->Snowpark and
 * SnowparkConnect. Objects that pass the implicit-imports check get a copy whose member list comes
 * from DbxToJupyterHelper, but only while the Jupyter conversion setting is active.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Configuration = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Json
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class JsonObjectReplacer : JsonReplacerBase<JsonObject, JsonObject>
    {
        public override int Priority => 1;

        /// <summary>
        /// Only objects for which DbcCellsUtils reports implicit imports are selected; every other
        /// object is left alone.
        /// </summary>
        public override bool ShouldTransform(JsonObject node, IPySclReplacerContext ctx)
            => Common.DbcCellsUtils.HasImplicitImports(node);

        public override bool Transform(JsonObject node, IPySclReplacerContext ctx, JsonObject originalNode, out JsonObject result)
        {
            result = null;
            // With the setting off, result stays null and true is still returned.
            if (Configuration.EnableJupyterConversionManager.IsActive)
            {
                var members = DbxToJupyterHelper.GetNewMembersList(node);
                result = node.Copy(members);
            }
            return true;
        }
    }
}
