using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.Services.Dialects;

/// <summary>
/// Collects the SQL dialects seen while processing connections and resolves database types and ODBC
/// connection names to a dialect, falling back to the main dialect whenever no mapping applies.
/// </summary>
[Export(typeof(IEtlDialectCollectorService))]
public class EtlDialectCollectorService : IEtlDialectCollectorService
{
    private readonly SourceLanguage mainDialect;

    // Thread-safe collection of dialects found during processing
    private readonly ConcurrentDictionary<SourceLanguage, byte> collectedDialects;

    // Logger for debugging and error handling
    private readonly ILogger logger;

    // ODBC dialect mapping data
    private readonly Configuration.OdbcDialectMappingData odbcMappingData;

    // Static mapping from Informatica database types to SnowConvert-Light dialects
    private static readonly Dictionary<string, SourceLanguage> InformaticaDatabaseTypeMapping = new Dictionary<string, SourceLanguage>
    {
        ["Oracle"] = SourceLanguage.Oracle,
        ["Microsoft SQL Server"] = SourceLanguage.Transact,
        ["DB2"] = SourceLanguage.DB2,
        ["Teradata"] = SourceLanguage.Teradata,
        ["PostgreSQL"] = SourceLanguage.PostgreSQL,
        ["Netezza"] = SourceLanguage.Netezza
    };

    [ImportingConstructor]
    public EtlDialectCollectorService(
        IMigrationDataService migrationDataService,
        [Import(AllowDefault = true)] ILogger? logger = null,
        [Import("OdbcDialectMappingData", AllowDefault = true)] Configuration.OdbcDialectMappingData? odbcMappingData = null)
    {
        var sourceLanguageString = migrationDataService.SourceLanguage;

        // Parsing ignores case, and None is rejected as well, so mainDialect is never None and
        // every fallback below returns a real dialect.
        if (Enum.TryParse<SourceLanguage>(sourceLanguageString, true, out var parsedDialect) &&
            parsedDialect != SourceLanguage.NONE)
        {
            mainDialect = parsedDialect;
        }
        else
        {
            logger?.LogWarning("Invalid source language '{MainDialect}', defaulting to Transact",
                sourceLanguageString);
            mainDialect = SourceLanguage.Transact;
        }

        // Logger and ODBC data may be null here despite the null-forgiving operators, which is why
        // every use goes through a null-conditional or null check.
        this.logger = logger!;
        this.odbcMappingData = odbcMappingData!;
        collectedDialects = [];
    }

    public void RegisterDialect(SourceLanguage dialect)
    {
        // The byte value is unused; the dictionary works as a concurrent set, and TryAdd makes
        // registering a duplicate a no-op.
        collectedDialects.TryAdd(dialect, 0);
    }

    public IReadOnlySet<SourceLanguage> GetCollectedDialects()
    {
        // Returns a snapshot copy, so later registrations do not change a set already handed out.
        return collectedDialects.Keys.ToHashSet();
    }

    public bool HasSqlDialect(string databaseType)
    {
        // The lookup is case-sensitive, so "oracle" is not recognised here even though the ODBC
        // and Flat File checks ignore case.
        return InformaticaDatabaseTypeMapping.ContainsKey(databaseType);
    }

    /// <summary>
    /// Maps an Informatica database type to a SnowConvert-Light SourceLanguage dialect
    /// </summary>
    /// <param name="databaseType">The database type from Informatica (e.g., "Oracle", "Microsoft SQL Server")</param>
    /// <returns>The corresponding SourceLanguage dialect</returns>
    public SourceLanguage MapDatabaseTypeToDialect(string databaseType, string? odbcConnectionName = null)
    {
        if (string.IsNullOrWhiteSpace(databaseType))
        {
            logger?.LogWarning("Empty database type encountered, using default dialect {MainDialect}", mainDialect);
            return mainDialect;
        }

        // Special handling for ODBC connections when connection name is provided
        if (databaseType.Equals("ODBC", StringComparison.OrdinalIgnoreCase) &&
            !string.IsNullOrWhiteSpace(odbcConnectionName))
        {
            // An ODBC type without a connection name skips this branch and falls through to the
            // unknown-type warning, since "ODBC" is not in the type mapping.
            return MapOdbcConnectionToDialect(odbcConnectionName);
        }

        // Normal database type mapping
        if (InformaticaDatabaseTypeMapping.TryGetValue(databaseType, out var mappedDialect))
        {
            return mappedDialect;
        }

        // Special case for Flat File - use main dialect as fallback
        if (databaseType.Equals("Flat File", StringComparison.OrdinalIgnoreCase))
        {
            // Flat files carry no SQL dialect of their own, so they take the main dialect without
            // the unknown-type warning.
            return mainDialect;
        }

        // Log unknown database types and return fallback
        logger?.LogWarning("Unknown database type '{DatabaseType}', using default dialect {MainDialect}",
            databaseType, mainDialect);

        return mainDialect;
    }

    /// <summary>
    /// Maps an ODBC connection name to a SourceLanguage dialect using the loaded mapping data.
    /// </summary>
    /// <param name="connectionName">The ODBC connection name to look up.</param>
    /// <returns>The corresponding SourceLanguage dialect, or fallback dialect if not found.</returns>
    private SourceLanguage MapOdbcConnectionToDialect(string connectionName)
    {
        // Check if ODBC mapping data was loaded
        if (odbcMappingData == null)
        {
            logger?.LogWarning("ODBC connection '{ConnectionName}' found but no ODBC dialect mapping file provided. Using default dialect {MainDialect}",
                connectionName, mainDialect);
            return mainDialect;
        }

        // Look up dialect name in mapping data
        if (odbcMappingData.TryGetDialect(connectionName, out var dialectName))
        {
            var dialect = ParseDialectName(dialectName);

            // None counts as invalid here, so a mapping file entry of "None" falls back to the
            // main dialect, just as an unparsable name does.
            if (dialect != SourceLanguage.NONE)
            {
                logger?.LogInformation("Mapped ODBC connection '{ConnectionName}' to dialect {Dialect}",
                    connectionName, dialect);
                return dialect;
            }
            else
            {
                logger?.LogWarning("Invalid dialect name '{DialectName}' for ODBC connection '{ConnectionName}'. Using default dialect {MainDialect}",
                    dialectName, connectionName, mainDialect);
                return mainDialect;
            }
        }

        // Connection not found in mapping file
        logger?.LogWarning("No dialect mapping found for ODBC connection '{ConnectionName}'. Using default dialect {MainDialect}",
            connectionName, mainDialect);
        return mainDialect;
    }

    /// <summary>
    /// Parses a dialect name string to SourceLanguage enum value.
    /// </summary>
    /// <param name="dialectName">The dialect name from configuration file.</param>
    /// <returns>The corresponding SourceLanguage enum value, or None if invalid.</returns>
    private SourceLanguage ParseDialectName(string dialectName)
    {
        // Parsing ignores case, and numeric strings also parse, so a value such as "3" yields
        // whichever member has that value.
        if (!Enum.TryParse<SourceLanguage>(dialectName, true, out var dialect))
        {
            return SourceLanguage.NONE;
        }
        return dialect;
    }
}
