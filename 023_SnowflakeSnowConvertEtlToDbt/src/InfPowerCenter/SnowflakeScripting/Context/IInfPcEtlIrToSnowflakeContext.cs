/*
 * Extends the shared ETL-to-Snowflake context with PowerCenter-specific data that translation code
 * reads and updates for one mapping or mapplet: file, folder and mapping names, variable catalogs,
 * SQL processing, issue and assessment services, and reservation and registration methods that
 * hold state across transformations. The settable members near the end let translators change
 * per-run state, such as the constant stored-procedure lift session and the collected row-error
 * conditions.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;

public interface IInfPcEtlIrToSnowflakeContext : IEtlIrToSnowflakeContext
{
    IEtlAssessmentBuilderForPipelineContainer
        AssessmentReportsServiceForContainer { get; }
    IReadOnlyList<string> OrderedTargetInstanceNames { get; }
    IMultiDialectEtlSqlProcessor SqlProcessor { get; }
    string CurrentFileName { get; }
    string MappingName { get; }
    IReadOnlyList<EtlVariableDefinition> VariableDefinitions { get; }
    string FolderName { get; }
    IEtlEwiService EwiService { get; }
    IReadOnlyDictionary<string, InfPowerCenter.Services.InfPcMappingVariableRecord>
        MappingVariables { get; }
    IReadOnlyDictionary<string, IReadOnlyList<string>> LookupPromotedVariables { get; }
    /// <summary>
    /// Whether the context is translating a mapplet body rather than a regular mapping.
    /// </summary>
    bool IsInMappletBody { get; }
    /// <summary>
    /// Returns the same T it was given, so a caller can attach an issue and keep using the node in
    /// one expression; the target element is chosen by its id.
    /// </summary>
    T AddIssueToElementForId<T>(
        T compound,
        string elementId,
        IssueName issueName,
        params object[] args
    )
        where T : class, ICompound;
    /// <summary>
    /// Attaches several issue-and-arguments pairs to one element in a single call, and returns the
    /// compound as AddIssueToElementForId does.
    /// </summary>
    T AddStackedIssuesToElementForId<T>(
        T compound,
        string elementId,
        IReadOnlyList<(IssueName IssueName, object[] Args)> issues
    )
        where T : class, ICompound;
    IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> CarryColumnsByInstance { get; }
    bool IsPassiveMapplet { get; }
    /// <summary>
    /// Follows the .NET Try pattern, so the bool reports whether the named reservation was made and
    /// callers should check it.
    /// </summary>
    bool TryReserveFanOutSequence(string sequenceName);
    /// <summary>
    /// This is a read-only list paired with AddReusableDeploymentStatement, the only member shown
    /// here that adds to it.
    /// </summary>
    IReadOnlyList<ISqlStatement> ReusableDeploymentPreamble { get; }
    void AddReusableDeploymentStatement(ISqlStatement statement);
    bool TryReserveConsolidatedTargetTable(string qualifiedTableName);
    void RegisterCommentOnlyRouterGroup(
        string routerId,
        string groupName,
        string placeholderTableName);
    DagPipeline<Transformation> ColumnProjectionDagPipeline { get; }
    IReadOnlyDictionary<string, InfPcUnconnectedNormalSpInfo> UnconnectedNormalSpCatalog { get; }
    /// <summary>
    /// It is nullable and settable, so the session can be installed and cleared while translating.
    /// </summary>
    InfPcConstantSpCallLiftSession? ConstantSpCallLiftSession { get; set; }
    /// <summary>
    /// The row-error conditions accumulated while translating, or null when none are collected.
    /// </summary>
    List<SqlExpr>? RowErrorConditions { get; set; }
    /// <summary>
    /// Whether statements are currently being written inside an abort gate.
    /// </summary>
    bool AbortGateActive { get; set; }
}
