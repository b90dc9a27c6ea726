using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Base class for SSIS → Snowflake SQL translators.
/// Provides helpers for emitting unsupported stubs.
/// </summary>
public abstract class SsisBaseSnowflakeElementTranslator : BaseSnowflakeElementTranslator,
    IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>
{
    /// <summary>
    /// Each derived translator handles one transformation type and must return a result, falling
    /// back to a stub when the input does not fit.
    /// </summary>
    public abstract SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context);

    /// <summary>
    /// Generates a stub for transformations with no translator.
    /// </summary>
    protected static SnowflakeTranslationResult UnsupportedStub(Transformation transformation, ISsisSnowflakeScriptContext context)
        => SsisUnsupportedSqlHelper.Generate(transformation, context);

    /// <summary>
    /// Generates an unsupported stub that records the given issue.
    /// </summary>
    protected static SnowflakeTranslationResult UnsupportedStub(
        Transformation transformation,
        ISsisSnowflakeScriptContext context,
        Miberia.Snow.Issues.IssueName issueName,
        params object[] issueArgs)
        => SsisUnsupportedSqlHelper.Generate(transformation, context, issueName, issueArgs);
}
