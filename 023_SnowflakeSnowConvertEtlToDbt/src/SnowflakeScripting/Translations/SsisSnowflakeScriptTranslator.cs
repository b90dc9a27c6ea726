/*
 * Plugs the SSIS element translators, collected by MEF, into the shared Snowflake script
 * translator and overrides two of its hooks. Unsupported transformations get the SSIS stub. Target
 * transformations whose writes are already produced by a conditional split or a lookup are
 * skipped.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

[Export(typeof(IEtlIrToSnowflakeTranslator<ISsisSnowflakeScriptContext>))]
public class SsisSnowflakeScriptTranslator : SnowflakeScriptTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// MEF supplies every exported element translator for the SSIS context, including the
    /// conditional-split translator.
    /// </summary>
    [ImportingConstructor]
    public SsisSnowflakeScriptTranslator(
        [ImportMany] IEnumerable<IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>> translators,
        ILogger logger
    ) : base(translators, logger) { }

    protected override SnowflakeTranslationResult CreateUnsupportedStub(
        Transformation transformation,
        ISsisSnowflakeScriptContext context
    ) => SsisUnsupportedSqlHelper.Generate(transformation, context);

    /// <summary>
    /// Only target transformations can be skipped. A target owned by a router or lookup receives
    /// its INSERT from that owner, so translating it here as well would write its rows twice.
    /// </summary>
    protected override bool ShouldSkip(
        Transformation transformation,
        ISsisSnowflakeScriptContext context
    )
    {
        if (!(transformation is TargetTransformation directTarget))
        {
            return false;
        }

        return SsisRouterTranslatorBase.IsDirectTargetOwned(
                directTarget,
                context.DagPipeline
            )
            || SsisLookupPlanBuilder.IsDirectTargetOwned(
                directTarget,
                context.DagPipeline
            );
    }
}
