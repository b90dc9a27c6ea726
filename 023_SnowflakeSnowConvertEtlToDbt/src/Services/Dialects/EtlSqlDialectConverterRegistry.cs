using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Microsoft.CodeAnalysis;
using Miberia.Snow.Common;
using Miberia.Snow.SnowConvert.API;
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Dialects;

/// <summary>
/// Holds one converter per dialect and, for dialects without one, falls back to the converter of
/// the main dialect once it has been set.
/// </summary>
[Export(typeof(IEtlSqlDialectConverterRegistry))]
public class EtlSqlDialectConverterRegistry : IEtlSqlDialectConverterRegistry
{
    private readonly Dictionary<SourceLanguage, ISnowConvertLight> converters = [];
    private readonly ILogger<EtlSqlDialectConverterRegistry> logger;
    private SourceLanguage mainDialect = SourceLanguage.NONE;

    [ImportingConstructor]
    public EtlSqlDialectConverterRegistry([Import(AllowDefault = true)] ILogger<EtlSqlDialectConverterRegistry>? logger = null)
    {
        this.logger = logger!;
    }

    /// <summary>
    /// Registers a SnowConvert-Light converter for a specific dialect
    /// </summary>
    /// <param name="dialect">The SQL dialect to register</param>
    /// <param name="converter">The converter instance for that dialect</param>
    public void RegisterConverter(SourceLanguage dialect, ISnowConvertLight converter)
    {
        // Registering the same dialect again replaces the earlier converter.
        converters[dialect] = converter;
    }

    /// <summary>
    /// Gets the registered converter for a specific dialect
    /// </summary>
    /// <param name="dialect">The SQL dialect</param>
    /// <returns>The converter instance</returns>
    /// <exception cref="System.InvalidOperationException">Thrown when no converter is registered for the dialect</exception>
    public ISnowConvertLight GetConverter(SourceLanguage dialect)
    {
        if (converters.TryGetValue(dialect, out var converter))
        {
            return converter;
        }
        // The fallback applies only after SetMainDialect has been called with a value other than
        // None and a converter exists for that dialect; otherwise the call throws.
        if (mainDialect != SourceLanguage.NONE && converters.TryGetValue(mainDialect, out var mainConverter))
        {
            logger?.LogWarning(
                "Converter for dialect {RequestedDialect} not found. Falling back to main dialect {MainDialect}.",
                dialect,
                mainDialect);

            return mainConverter;
        }
        throw new System.InvalidOperationException($"No converter registered for dialect {dialect} and no main dialect fallback is available.");
    }


    /// <summary>
    /// Checks if a converter is registered for a specific dialect
    /// </summary>
    /// <param name="dialect">The SQL dialect to check</param>
    /// <returns>True if converter is registered</returns>
    public bool HasConverter(SourceLanguage dialect)
    {
        // Reports only exact registrations, so it can be false while GetConverter still succeeds
        // through the main-dialect fallback.
        return converters.ContainsKey(dialect);
    }

    public void SetMainDialect(SourceLanguage mainDialect)
    {
        this.mainDialect = mainDialect;
    }
}
