using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Represents the values used to parse an embedded SQL statement for a PowerCenter instance.
/// </summary>
/// <param name="Instance">The instance of the mapping.</param>
/// <param name="FolderName">The name of the folder in the repository containing the mapping.</param>
/// <param name="MappingName">The name of the mapping.</param>
/// <param name="Folder">The folder AST element.</param>
/// <param name="SourceDialectByInstance">The repository source dialect by instance name.</param>
/// <param name="TargetDialectByDefinition">The target dialect by table name.</param>
/// <param name="InstancesByName">The instances in the mapping by name.</param>
/// <param name="SourceInstancesByName">Source-qualifier instances, restricted to instances defined in the instance's folder. Used by the multi-source lineage pass.</param>
/// <param name="LookupService">The Powrmart lookup service.</param>
/// <param name="IsParseAndAssess">Whether this is a parse and assess run.</param>
/// <param name="MigrationRegistry">The registry of external references.</param>
/// <param name="RepositoryName">The repository name.</param>
/// <param name="Logger">The logger.</param>
/// <param name="ConnectionMappings">Raw connection metadata per relational or ODBC instance.</param>
public sealed record InfPcEmbeddedSqlSourceContext(
    InfPcInstanceElement Instance,
    string FolderName,
    string MappingName,
    InfPcFolder Folder,
    IReadOnlyDictionary<string, SourceLanguage> SourceDialectByInstance,
    IReadOnlyDictionary<string, SourceLanguage> TargetDialectByDefinition,
    IReadOnlyDictionary<string, InfPcInstanceElement> InstancesByName,
    IReadOnlyDictionary<string, InfPcInstanceElement> SourceInstancesByName,
    IPowrmartLookupService LookupService,
    bool IsParseAndAssess,
    IInfPcMigrationRegistry MigrationRegistry,
    string RepositoryName,
    ILogger Logger,
    IReadOnlyDictionary<string, (string ConnectionType, string ConnectionName)> ConnectionMappings);
