/*
 * Plugs PowerCenter embedded-SQL extraction into MEF composition as an IEmbeddedSqlLineageEmitter.
 * The constructor captures the imported services and connection mappings, and EnumerateEmbeddedSql
 * hands any InfPcSource to InfPcEmbeddedSqlEnumerator.Enumerate with them, passing its fragments
 * through unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

[Export(typeof(IEmbeddedSqlLineageEmitter))]
public class InfPcEmbeddedSqlLineageEmitter : IEmbeddedSqlLineageEmitter
{
    private readonly IEtlDialectCollectorService dialectCollector;
    private readonly IPowrmartLookupServiceFactory lookupServiceFactory;
    private readonly IEnumerable<IInfPcEmbeddedSqlSource> embeddedSqlSources;
    private readonly ILogger logger;
    /// <summary>
    /// Taken from connectionMappingsLoader.Result when the emitter is constructed and passed to
    /// every enumeration; when null, source database names are kept as written.
    /// </summary>
    private readonly IReadOnlyDictionary<string, (string DatabaseName, string SchemaName)>? connectionMappings;
    private readonly IInfPcMigrationRegistry? migrationRegistry;

    [ImportingConstructor]
    public InfPcEmbeddedSqlLineageEmitter(
        IEtlDialectCollectorService dialectCollector,
        IPowrmartLookupServiceFactory lookupServiceFactory,
        [ImportMany("InfPcToDbtAndSnowflakeScripting")]
            IEnumerable<IInfPcEmbeddedSqlSource> embeddedSqlSources,
        ILogger logger,
        IInfPcConnectionMappingsLoader connectionMappingsLoader,
        [Import(AllowDefault = true)]
            IInfPcMigrationRegistry? migrationRegistry = null)
    {
        this.dialectCollector = dialectCollector;
        this.lookupServiceFactory = lookupServiceFactory;
        this.embeddedSqlSources = embeddedSqlSources;
        this.logger = logger;
        this.connectionMappings = connectionMappingsLoader.Result.Mappings;
        this.migrationRegistry = migrationRegistry;
    }

    public bool CanEmit(IAstSource source) => source is InfPcSource;

    /// <summary>
    /// Non-PowerCenter sources yield nothing rather than throwing; isParseAndAssess defaults to
    /// true and is carried into each instance context.
    /// </summary>
    public IEnumerable<EmbeddedSqlFragment> EnumerateEmbeddedSql(IAstSource source, bool isParseAndAssess = true)
    {
        if (source is not InfPcSource pc) yield break;

        foreach (var fragment in InfPcEmbeddedSqlEnumerator.Enumerate(
            pc,
            dialectCollector,
            lookupServiceFactory,
            embeddedSqlSources,
            isParseAndAssess,
            migrationRegistry,
            logger,
            connectionMappings))
        {
            yield return fragment;
        }
    }
}
