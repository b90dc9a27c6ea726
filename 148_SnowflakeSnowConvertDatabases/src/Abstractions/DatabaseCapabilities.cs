using System.Collections.Frozen;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.AzureSynapse.Queries;
using Snowflake.SnowConvert.Databases.BigQuery.Queries;
using Snowflake.SnowConvert.Databases.Oracle.Queries;
using Snowflake.SnowConvert.Databases.Postgresql.Queries;
using Snowflake.SnowConvert.Databases.Redshift.Queries;
using Snowflake.SnowConvert.Databases.SqlServer.Queries;
using Snowflake.SnowConvert.Databases.Teradata.Queries;

namespace Snowflake.SnowConvert.Databases.Abstractions;

/// <summary>
/// Provides methods to determine database capabilities and supported operations.
/// </summary>
public static class DatabaseCapabilities
{
    /// <summary>
    /// Ordered array feeding both the frozen set and the display strings, because FrozenSet
    /// enumeration order is not guaranteed to match insertion order. Entry order here is the order
    /// users see in help text and messages, so reorder only on purpose. Adding a dialect here also
    /// makes it eligible for the new project structure unless SupportsNewProjectStructure excludes
    /// it, which changes FullMigrationDialectsDisplayString and CodeUnitRegistryDialects too.
    /// </summary>
    private static readonly SourceDialect[] CodeConversionDialectsOrdered =
    [
        SourceDialect.Oracle ,
        SourceDialect.Teradata,
        SourceDialect.SqlServer,
        SourceDialect.BigQuery,
        SourceDialect.Redshift,
        SourceDialect.Greenplum,
        SourceDialect.Sybase,
        SourceDialect.Postgresql,
        SourceDialect.Netezza,
        SourceDialect.Databricks,
        SourceDialect.Spark,
        SourceDialect.Vertica,
        SourceDialect.Hive,
        SourceDialect.Db2,
        SourceDialect.Druid,
        SourceDialect.AzureSynapse
    ];

    /// <summary>
    /// Source dialects that can be used for code conversion.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> CodeConversionDialects = CodeConversionDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for code conversion dialects (comma-separated).
    /// </summary>
    public static readonly string CodeConversionDialectsDisplayString = string.Join(", ", CodeConversionDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Display string for full-migration code conversion dialects (supports new project structure, i.e. ProjectType=Full).
    /// </summary>
    public static readonly string FullMigrationDialectsDisplayString = string.Join(", ",
        CodeConversionDialectsOrdered.Where(d => d.SupportsNewProjectStructure()).Select(d => d.ToString()));

    /// <summary>
    /// Display string for code-conversion-only dialects (no new project structure, i.e. convert-only).
    /// </summary>
    public static readonly string CodeConversionOnlyDialectsDisplayString = string.Join(", ",
        CodeConversionDialectsOrdered.Where(d => !d.SupportsNewProjectStructure()).Select(d => d.ToString()));

    /// <summary>
    /// Source database types that support connection configuration.
    /// </summary>
    public static readonly FrozenSet<DbType> SourceDatabaseTypes = new[]
     {
        DbType.SqlServer,
        DbType.Redshift,
        DbType.Teradata,
        DbType.Oracle,
        DbType.Postgresql,
        DbType.BigQuery,
        DbType.AzureSynapse,
        DbType.Db2,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for source database types (comma-separated).
    /// </summary>
    public static readonly string SourceDatabaseTypesDisplayString = string.Join(", ", SourceDatabaseTypes.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that support connection configuration.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> SourceDatabaseDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
        SourceDialect.Postgresql,
        SourceDialect.BigQuery,
        SourceDialect.AzureSynapse,
        SourceDialect.Db2,
    }.ToFrozenSet();

    /// <summary>
    /// Canonical catalog-query implementations keyed by DbType. GetSupportedObjectTypes indexes
    /// this dictionary directly and throws KeyNotFoundException for a type with no entry, such as
    /// Db2, which is listed in SourceDatabaseTypes but has no entry here; callers should check
    /// HasMetadataSupport first. Snowflake is registered even though it is not a source type, so
    /// metadata support is not the same as being a source database.
    /// </summary>
    private static readonly FrozenDictionary<DbType, IMetadataQueries> MetadataQueries = new Dictionary<DbType, IMetadataQueries>
    {
        [DbType.SqlServer] = new SqlServerMetadataQueries(),
        [DbType.Redshift] = new RedshiftMetadataQueries(),
        [DbType.Snowflake] = new Snowflake.Queries.SnowflakeMetadataQueries(),
        [DbType.Teradata] = new TeradataMetadataQueries(),
        [DbType.Oracle] = new OracleMetadataQueries(),
        [DbType.Postgresql] = new PostgresqlMetadataQueries(),
        [DbType.BigQuery] = new BigQueryMetadataQueries(),
        [DbType.AzureSynapse] = new AzureSynapseMetadataQueries(),
    }.ToFrozenDictionary();

    /// <summary>
    /// Source dialects that can be used for code extraction.
    /// </summary>
    public static readonly FrozenSet<DbType> CodeExtractionDatabaseTypes = new[]
    {
        DbType.SqlServer,
        DbType.Redshift,
        DbType.Teradata,
        DbType.Oracle,
        DbType.Postgresql,
        DbType.BigQuery,
        DbType.AzureSynapse,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for code extraction dialects (comma-separated).
    /// </summary>
    public static readonly string CodeExtractionDatabaseTypesDisplayString = string.Join(", ", CodeExtractionDatabaseTypes.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that can be used for code extraction.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> CodeExtractionDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
        SourceDialect.Postgresql,
        SourceDialect.BigQuery,
        SourceDialect.AzureSynapse,
     }.ToFrozenSet();

    /// <summary>
    /// Source dialects that can be used for running anti-patterns analysis.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> AntiPatternsDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Oracle,
        SourceDialect.Teradata,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for anti-patterns analysis dialects (comma-separated).
    /// </summary>
    public static readonly string AntiPatternsDialectsDisplayString = string.Join(", ", AntiPatternsDialects.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that can be used for running effort estimate analysis.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> EffortEstimateDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for effort estimate analysis dialects (comma-separated).
    /// </summary>
    public static readonly string EffortEstimateDialectsDisplayString = string.Join(", ", EffortEstimateDialects.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that can be used for running workload insights (object dependency list).
    /// </summary>
    public static readonly FrozenSet<SourceDialect> WorkloadInsightsDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Teradata,
        SourceDialect.Redshift,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for workload insights dialects (comma-separated).
    /// </summary>
    public static readonly string WorkloadInsightsDialectsDisplayString = string.Join(", ", WorkloadInsightsDialects.Select(d => d.ToString()));

    /// <summary>
    /// Kept as an array so DeploymentDialectsDisplayString lists dialects in this order; the frozen
    /// set built from it is for lookups only. Keep both in sync by editing only this array.
    /// </summary>
    private static readonly SourceDialect[] DeploymentDialectsOrdered =
    [
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Postgresql,
        SourceDialect.Oracle,
        SourceDialect.BigQuery,
        SourceDialect.AzureSynapse,
    ];

    /// <summary>
    /// Source dialects that can be used for code deployment.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> DeploymentDialects = DeploymentDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for deployment dialects (comma-separated).
    /// </summary>
    public static readonly string DeploymentDialectsDisplayString = string.Join(", ", DeploymentDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Dialects whose source code can be executed against the source system, a narrower list than
    /// DeploymentDialects. Order matters only for the display string.
    /// </summary>
    private static readonly SourceDialect[] SourceDeploymentDialectsOrdered =
    [
        SourceDialect.Redshift,
        SourceDialect.SqlServer,
        SourceDialect.Teradata,
    ];

    /// <summary>
    /// Source dialects that can be used for executing source code.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> SourceDeploymentDialects = SourceDeploymentDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for source deployment dialects (comma-separated).
    /// </summary>
    public static readonly string SourceDeploymentDialectsDisplayString = string.Join(", ", SourceDeploymentDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that can be used for enabling test generation.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> TestGenerationDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
    }.ToFrozenSet();

    /// <summary>
    /// Display string for test generation dialects (comma-separated).
    /// </summary>
    public static readonly string TestGenerationDialectsDisplayString = string.Join(", ", TestGenerationDialects.Select(d => d.ToString()));

    /// <summary>
    /// Ordered source for CoverageDialects and its display string. The membership currently equals
    /// TestGenerationDialects, but the two sets are separate and can diverge.
    /// </summary>
    private static readonly SourceDialect[] CoverageDialectsOrdered =
    [
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Teradata,
        SourceDialect.Oracle,
    ];

    /// <summary>
    /// Source dialects that can be used for running code-unit coverage analysis.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> CoverageDialects = CoverageDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for coverage dialects (comma-separated).
    /// </summary>
    public static readonly string CoverageDialectsDisplayString = string.Join(", ", CoverageDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// New-project-structure dialects eligible for the code unit registry.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> CodeUnitRegistryDialects = CodeConversionDialects
        .Where(d => d.SupportsNewProjectStructure())
        .ToFrozenSet();

    /// <summary>
    /// Ordered source for data migration. It has the same members as SourceDatabaseDialects but a
    /// different order, so the two display orders differ. Db2 is here even though it has no
    /// MetadataQueries entry and is not in CodeExtractionDialects.
    /// </summary>
    private static readonly SourceDialect[] DataMigrationDialectsOrdered =
    [
        SourceDialect.SqlServer,
        SourceDialect.Redshift,
        SourceDialect.Oracle,
        SourceDialect.Teradata,
        SourceDialect.Postgresql,
        SourceDialect.BigQuery,
        SourceDialect.AzureSynapse,
        SourceDialect.Db2,
    ];

    /// <summary>
    /// Source dialects that can be used for data migration.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> DataMigrationDialects = DataMigrationDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for data migration dialects (comma-separated).
    /// </summary>
    public static readonly string DataMigrationDialectsDisplayString = string.Join(", ", DataMigrationDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that use schema-less naming (single-part names instead of 3-part).
    /// For these dialects, generated SQL scripts use unqualified table names (e.g., TABLE_NAME
    /// instead of DB_NAME.TABLE_NAME).
    /// </summary>
    public static readonly FrozenSet<SourceDialect> SchemaLessSourceDialects = new[]
    {
        SourceDialect.Teradata
    }.ToFrozenSet();

    /// <summary>
    /// Determines whether the specified dialect uses schema-less source naming.
    /// </summary>
    /// <param name="dialect">The source dialect to check (nullable).</param>
    /// <returns>True if the dialect uses single-part (schema-less) source names; false otherwise.</returns>
    public static bool OmitsSourceSchema(SourceDialect? dialect)
        => dialect.HasValue && SchemaLessSourceDialects.Contains(dialect.Value);

    /// <summary>
    /// Snowflake is included, so validation can run with Snowflake as the source side. Because
    /// Snowflake and Db2 are not code conversion dialects, they end up in
    /// DataValidationOnlyDialects, while ProjectInitializationDialects is the union of conversion
    /// and validation dialects. Both of those sets depend on this array being initialized first, so
    /// keep it above them.
    /// </summary>
    private static readonly SourceDialect[] DataValidationDialectsOrdered =
    [
        SourceDialect.SqlServer, SourceDialect.Redshift, SourceDialect.Oracle,
        SourceDialect.Teradata, SourceDialect.Postgresql, SourceDialect.BigQuery,
        SourceDialect.AzureSynapse, SourceDialect.Db2, SourceDialect.Snowflake
    ];

    /// <summary>
    /// Source dialects that can be used for data validation.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> DataValidationDialects = DataValidationDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for data validation dialects (comma-separated).
    /// </summary>
    public static readonly string DataValidationDialectsDisplayString = string.Join(", ", DataValidationDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that can be used for project initialization.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> ProjectInitializationDialects = CodeConversionDialects.Concat(DataValidationDialects).ToFrozenSet();

    /// <summary>
    /// Dialects that support data-validation only (no code conversion).
    /// </summary>
    public static readonly FrozenSet<SourceDialect> DataValidationOnlyDialects = DataValidationDialects
        .Where(d => !CodeConversionDialects.Contains(d)).ToFrozenSet();

    /// <summary>
    /// Ordered source for code sync prompts. AzureSynapse is absent here although it supports
    /// extraction and deployment, so a dialect's presence elsewhere does not imply sync support.
    /// </summary>
    private static readonly SourceDialect[] CodeSyncDialectsOrdered =
    [
         SourceDialect.SqlServer,
         SourceDialect.Redshift,
         SourceDialect.Teradata,
         SourceDialect.Oracle,
         SourceDialect.Postgresql,
         SourceDialect.BigQuery
    ];

    /// <summary>
    /// Source dialects that can be used for code synchronization prompts.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> CodeSyncDialects = CodeSyncDialectsOrdered.ToFrozenSet();

    /// <summary>
    /// Display string for code sync dialects (comma-separated).
    /// </summary>
    public static readonly string CodeSyncDialectsDisplayString = string.Join(", ", CodeSyncDialectsOrdered.Select(d => d.ToString()));

    /// <summary>
    /// Source dialects that support data pipeline validation.
    /// </summary>
    public static readonly FrozenSet<SourceDialect> EtlValidateDialects = new[]
    {
        SourceDialect.SqlServer,
        SourceDialect.Teradata
    }.ToFrozenSet();

    /// <summary>
    /// Display string for data pipeline validation dialects (comma-separated).
    /// </summary>
    public static readonly string EtlValidateDialectsDisplayString = string.Join(", ", EtlValidateDialects.Select(d => d.ToString()));

    /// <summary>
    /// Database types that use external JDBC drivers stored in Snowflake stages.
    /// </summary>
    public static readonly FrozenSet<DbType> ExternalDriverDatabaseTypes = new[]
    {
        DbType.Oracle,
        DbType.Teradata,
    }.ToFrozenSet();

    /// <summary>
    /// Determines whether the specified database type requires an external JDBC driver.
    /// </summary>
    /// <param name="dbType">The database type to check.</param>
    /// <returns>True if the database requires an external driver; otherwise, false.</returns>
    public static bool RequiresExternalDriver(DbType dbType)
        => ExternalDriverDatabaseTypes.Contains(dbType);

    /// <summary>
    /// Determines whether the specified database type is a valid data source (not Snowflake).
    /// </summary>
    /// <param name="dbType">The database type to check.</param>
    /// <returns>True if the database type supports connection configuration; otherwise, false.</returns>
    public static bool IsSourceDatabase(DbType dbType)
        => SourceDatabaseTypes.Contains(dbType);

    /// <summary>
    /// Determines whether the specified dialect supports test generation.
    /// </summary>
    /// <param name="dialect">The source dialect to check.</param>
    /// <returns>True if the dialect supports test generation; otherwise, false.</returns>
    public static bool SupportsTestGeneration(SourceDialect dialect)
        => TestGenerationDialects.Contains(dialect);

    /// <summary>
    /// Gets the set of supported object types for metadata extraction by DbType.
    /// </summary>
    /// <param name="dbType">The database type.</param>
    /// <returns>A read-only set of supported top-level object types.</returns>
    public static IReadOnlySet<TopLevelObjectType> GetSupportedObjectTypes(DbType dbType)
        => MetadataQueries[dbType].SupportedObjectTypes;

    /// <summary>
    /// Determines whether the specified DbType has a canonical IMetadataQueries
    /// implementation registered.
    /// </summary>
    public static bool HasMetadataSupport(DbType dbType)
        => MetadataQueries.ContainsKey(dbType);

    /// <summary>
    /// Determines whether the target database can switch the current database mid-session
    /// (e.g., <c>USE dbName</c> or <c>SET PATH TO</c>). When true, downstream tooling can
    /// emit a single session preamble and subsequent per-object output files rely on that
    /// session state instead of re-emitting <c>USE</c>/<c>SET PATH</c> prefixes.
    /// </summary>
    public static bool SupportsMidSessionDatabaseSwitch(DbType dbType) => dbType switch
    {
        DbType.Snowflake => true,
        DbType.SqlServer => false,
        DbType.Teradata => false,
        DbType.Redshift => false,
        DbType.Postgresql => false,
        DbType.AzureSynapse => false,
        _ => false,
    };

    /// <summary>
    /// Determines whether the target database requires source schemas to exist before object
    /// creation (e.g., SQL Server's <c>USE [db]; IF NOT EXISTS ... CREATE SCHEMA ...</c>).
    /// </summary>
    public static bool PreCreatesSourceSchemas(DbType dbType)
        => dbType == DbType.SqlServer;

    /// <summary>
    /// Determines whether the target database should be targeted by source (as-is) names for
    /// destructive operations like DROP, rather than by SnowConvert-normalized identifiers.
    /// </summary>
    public static bool DropsSourceObjectsBySourceName(DbType dbType)
        => dbType == DbType.Teradata;

    /// <summary>
    /// Determines whether the target database organizes objects inside source schemas/owners.
    /// </summary>
    public static bool HasSourceSchemas(DbType dbType) => dbType != DbType.Teradata;
}
