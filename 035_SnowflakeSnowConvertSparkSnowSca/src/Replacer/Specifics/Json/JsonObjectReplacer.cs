/*
 * Recognizes JSON objects in which DbcCellsUtils finds implicit imports and treats them as
 * notebooks. Each match is recorded on the context's ApplicableNodeStack during the applicability
 * check.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Json;

/// <summary>
/// Replacer to jupyter nodes
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class JsonObjectReplacer : JsonReplacerBase<JsonObject, JsonObject>
{
    public override int Priority => 1;

    protected override bool IsApplicable(JsonObject node, IPySclReplacerContext ctx)
    {
        var isNotebook = DbcCellsUtils.HasImplicitImports(node);
        if (isNotebook)
        {
            // Pushing here gives the check a side effect each time it succeeds.
            ctx.ApplicableNodeStack.Push(node);
        }

        return isNotebook;
    }

    protected override bool Transform(JsonObject node, IPySclReplacerContext context, JsonObject originalNode, out JsonObject result)
    {
        // Reports success while producing no replacement object.
        result = null!;
        return true;
    }
}
