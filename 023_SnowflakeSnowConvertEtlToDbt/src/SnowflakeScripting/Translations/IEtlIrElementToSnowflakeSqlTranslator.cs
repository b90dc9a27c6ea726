using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Interface for translating IR transformations into Snowflake Script structures
/// Unlike standard ETL translators, this works with Snowflake Scripting context
/// </summary>
public interface IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// Gets the type name of the transformation this translator applies to
    /// </summary>
    string TypeNameToApplyTo { get; }

    /// <summary>
    /// Translates an IR transformation into Snowflake Script structures
    /// </summary>
    /// <param name="transformation">The IR transformation to translate</param>
    /// <param name="context">The Snowflake Scripting context</param>
    /// <returns>The translation result with tasks and/or channels</returns>
    SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context);
}

/// <summary>
/// Interface for translating IR transformations into Snowflake Script structures with strongly-typed context
/// Unlike standard ETL translators, this works with Snowflake Scripting context
/// </summary>
public interface IEtlIrElementToSnowflakeSqlTranslator<TContext> where TContext : IEtlIrToSnowflakeContext
{
    /// <summary>
    /// Gets the type name of the transformation this translator applies to
    /// </summary>
    string TypeNameToApplyTo { get; }

    /// <summary>
    /// Translates an IR transformation into Snowflake Script structures
    /// </summary>
    /// <param name="transformation">The IR transformation to translate</param>
    /// <param name="context">The Snowflake Scripting context with strong typing</param>
    /// <returns>The translation result with tasks and/or channels</returns>
    SnowflakeTranslationResult Translate(
        Transformation transformation,
        TContext context);
}
