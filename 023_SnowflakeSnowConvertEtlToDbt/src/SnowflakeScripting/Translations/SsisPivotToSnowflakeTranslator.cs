/*
 * Translates an SSIS pivot into a Snowflake CTE over the upstream element's CTE, leaving the SQL
 * itself to SsisPivotPlanBuilder. It logs a warning and returns the unsupported stub when there is
 * no upstream CTE, or when the builder reports failure or returns no CTE. Issues the builder
 * reports are attached to the CTE one at a time before it is returned.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates the static ordered SSIS Pivot subset to Snowflake SQL.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisPivotToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    public string TypeNameToApplyTo => typeof(SsisPivotTransformation).FullName!;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not SsisPivotTransformation pivot)
            return SsisUnsupportedSqlHelper.Generate(transformation, context);

        var source = context.GetUpstreamCteName(pivot);
        if (string.IsNullOrEmpty(source))
        {
            context.Logger.LogWarning("Pivot {Name} has no upstream CTE; emitting unsupported stub", pivot.Name);
            return SsisUnsupportedSqlHelper.Generate(pivot, context);
        }

        // The builder gets the source CTE and a freshly generated name for the new CTE, and hands
        // back both the CTE and any issues through out parameters.
        if (!SsisPivotPlanBuilder.TryBuildScriptingCte(
                pivot,
                source,
                context.GenerateCteName(pivot),
                out var cte,
                out var issues)
            || cte is null)
        {
            context.Logger.LogWarning("Pivot {Name} is outside the supported static ordered shape; emitting unsupported stub", pivot.Name);
            return SsisUnsupportedSqlHelper.Generate(pivot, context);
        }

        // cte is reassigned with each call's result, so every issue ends up on the CTE that is
        // returned.
        foreach (var issue in issues)
            cte = context.AddIssueToElementForId(cte, pivot.Id, issue);

        return SnowflakeTranslationResult.FromCte(cte);
    }
}
