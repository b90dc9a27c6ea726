using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates an SSIS Unpivot transformation that exposes a single output destination
/// column into a native Snowflake CTE.
/// Falls back to the DBT stub when the metadata is incomplete or ambiguous.
/// </summary>
[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisUnpivotSingleTargetToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// Registered for the single-target unpivot model type; it uses the same plan builder and
    /// script as the multi-target case.
    /// </summary>
    public string TypeNameToApplyTo => typeof(UnpivotWithSingleTargetColumn).FullName;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not UnpivotWithSingleTargetColumn unpivot)
        {
            // Any other type returns a DBT fallback rather than an unsupported stub.
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var plan = SsisUnpivotPlanBuilder.BuildPlan(unpivot);
        return SsisUnpivotSnowflakeScript.Translate(plan, unpivot, context);
    }
}
