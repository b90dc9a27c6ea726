using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Interface for IR to Snowflake translation
/// </summary>
public interface IEtlIrToSnowflakeTranslator
{
    /// <summary>
    /// Translates data flow transformations into Snowflake Script structures
    /// </summary>
    /// <param name="transformations">The transformations to translate</param>
    /// <param name="context">The Snowflake context</param>
    /// <returns>The translation result with set and select statements as well as all orchestration units to be returned as a single unit each</returns>
    (ISqlStatement Sql, IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestratorUnit) TranslateDataFlow(
        IEnumerable<Transformation> transformations,
        IEtlIrToSnowflakeContext context);

    /// <summary>
    /// Translates a single transformation into Snowflake Script structures
    /// </summary>
    /// <param name="transformation">The transformation to translate</param>
    /// <param name="context">The Snowflake context</param>
    /// <returns>The translation result or null if no translation available</returns>
    SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context);
}

/// <summary>
/// Interface for IR to Snowflake translation with strongly-typed context
/// </summary>
public interface IEtlIrToSnowflakeTranslator<TContext> where TContext : IEtlIrToSnowflakeContext
{
    /// <summary>
    /// Translates data flow transformations into Snowflake Script structures
    /// </summary>
    /// <param name="transformations">The transformations to translate</param>
    /// <param name="context">The Snowflake context with strong typing</param>
    /// <returns>The translation result with set and select statements as well as all orchestration units to be returned as a single unit each</returns>
    (ISqlStatement Sql, IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestratorUnit) TranslateDataFlow(
        IEnumerable<Transformation> transformations,
        TContext context);

    /// <summary>
    /// Translates a single transformation into Snowflake Script structures
    /// </summary>
    /// <param name="transformation">The transformation to translate</param>
    /// <param name="context">The Snowflake context with strong typing</param>
    /// <returns>The translation result or null if no translation available</returns>
    SnowflakeTranslationResult Translate(
        Transformation transformation,
        TContext context);
}
