/*
 * Maps an SSIS lookup to Snowflake Scripting statements. SsisLookupPlanBuilder, built once from
 * the imported SQL processor, produces a plan holding a temp table statement and target
 * statements, and Translate copies them into the result. A lookup the builder cannot handle yields
 * a null plan, a logged warning and the unsupported stub.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SsisLookupToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    private readonly SsisLookupPlanBuilder planBuilder;

    /// <summary>
    /// MEF composition calls this and supplies the SQL processor, which the plan builder keeps for
    /// every later Translate call.
    /// </summary>
    [ImportingConstructor]
    public SsisLookupToSnowflakeTranslator(IEtlSqlProcessor sqlProcessor)
    {
        planBuilder = new SsisLookupPlanBuilder(sqlProcessor);
    }

    public string TypeNameToApplyTo => typeof(SsisLookupTransformation).FullName!;

    public SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        if (transformation is not SsisLookupTransformation lkp)
            return SsisUnsupportedSqlHelper.Generate(transformation, context);

        var plan = planBuilder.BuildScriptingPlan(lkp, context);
        if (plan is null)
        {
            context.Logger.LogWarning("Lookup {Name} is outside the supported OLE DB equality-lookup shape; emitting unsupported stub", lkp.Name);
            return SsisUnsupportedSqlHelper.Generate(lkp, context);
        }

        // The first target statement and the remaining ones go in separate slots, next to the temp
        // table statement and its name; the other slots stay null or false.
        return new SnowflakeTranslationResult(
            null,
            plan.FirstTargetStatement,
            false,
            null,
            plan.TempTableStatement,
            plan.TempTableName,
            null,
            plan.RemainingTargetStatements);
    }
}
