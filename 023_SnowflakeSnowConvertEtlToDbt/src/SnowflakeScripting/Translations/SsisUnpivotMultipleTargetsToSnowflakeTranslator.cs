using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS Unpivot transformation that exposes more than one output destination
/// column into a native Snowflake CTE.
/// Falls back to the DBT stub when the metadata is incomplete or ambiguous.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisUnpivotMultipleTargetsToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// Registered for the multi-target unpivot model type; the shared script does the work.
    /// </summary>
    public string TypeNameToApplyTo => typeof(UnpivotWithMultipleTargetColumns).FullName;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not UnpivotWithMultipleTargetColumns unpivot)
        {
            // Any other type returns a DBT fallback rather than an unsupported stub, unlike the
            // sort and union translators.
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var plan = SsisUnpivotPlanBuilder.BuildPlan(unpivot);
        return SsisUnpivotSnowflakeScript.Translate(plan, unpivot, context);
    }
}
