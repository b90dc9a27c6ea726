using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;

/// <summary>
/// Delegation wrapper around a shared <see cref="InfPcSnowflakeScriptContext"/>. Creates one
/// per mapping variant (user MAPPING, or one per MAPPLET/TRANSFORMATION) while sharing the
/// underlying IR state (DagPipeline, helpers, registries) across all variants of a file.
/// </summary>
public class InfPcEtlIrToSnowflakeContext : IInfPcEtlIrToSnowflakeContext
{
    /// <summary>
    /// Shared across every variant of a file. Writes through the setters below reach all variants,
    /// unlike the variant-local fields.
    /// </summary>
    private readonly InfPcSnowflakeScriptContext inner;

    // -- Variant-local state --

    private IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> carryColumnsByInstance;
    private bool isPassiveMapplet;
    /// <summary>
    /// Only adds, never removals, so the order of calls to AddReusableDeploymentStatement is the
    /// order of statements in the preamble.
    /// </summary>
    private readonly List<Miberia.AnsiSql.AST.ISqlStatement> reusableDeploymentPreamble = [];
    /// <summary>
    /// Names compare case-insensitively, so two sequence names differing only in case reserve the
    /// same slot.
    /// </summary>
    private readonly HashSet<string> reservedFanOutSequences = new(StringComparer.OrdinalIgnoreCase);
    // Router group → placeholder target table name, registered through RegisterCommentOnlyRouterGroup
    // for groups emitted as comment-only placeholders. Consumed by GetUpstreamCteName so downstream
    // transforms in those branches resolve their source from the placeholder instead of the
    // entire router CTE.
    private readonly Dictionary<string, string> commentOnlyRouterGroupTables = new(StringComparer.OrdinalIgnoreCase);
    // Fully-qualified targets already emitted in this script file; writers de-dup per file.
    private readonly HashSet<string> reservedConsolidatedTargetTables = new(StringComparer.OrdinalIgnoreCase);

    public InfPcEtlIrToSnowflakeContext(
        InfPcSnowflakeScriptContext inner,
        IEtlAssessmentBuilderForPipelineContainer assessmentReportsServiceForContainer,
        IEtlEwiService ewiService,
        IMultiDialectEtlSqlProcessor sqlProcessor,
        string currentFileName,
        string mappingName,
        string folderName,
        IReadOnlyList<string> orderedTargetInstanceNames,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null)
    {
        // Every dependency except variableDefinitions is required, and a null throws at
        // construction time instead of at first use.
        this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
        AssessmentReportsServiceForContainer = assessmentReportsServiceForContainer
            ?? throw new ArgumentNullException(nameof(assessmentReportsServiceForContainer));
        EwiService = ewiService ?? throw new ArgumentNullException(nameof(ewiService));
        SqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        CurrentFileName = currentFileName ?? throw new ArgumentNullException(nameof(currentFileName));
        MappingName = mappingName ?? throw new ArgumentNullException(nameof(mappingName));
        FolderName = folderName ?? throw new ArgumentNullException(nameof(folderName));
        OrderedTargetInstanceNames = orderedTargetInstanceNames ?? throw new ArgumentNullException(nameof(orderedTargetInstanceNames));
        // A missing variable list becomes an empty list, so callers never need a null check.
        VariableDefinitions = variableDefinitions ?? [];
        // Starts empty, so lookups made before SetCarryColumns find no carry columns instead of
        // failing.
        carryColumnsByInstance = new Dictionary<string, IReadOnlyList<CarryColumnMapping>>();
        isPassiveMapplet = false;
    }

    // -- IInfPcEtlIrToSnowflakeContext: IR state delegated to shared inner context --

    public DagPipeline<Transformation> DagPipeline => inner.DagPipeline;
    public DagPipeline<Transformation> ColumnProjectionDagPipeline => inner.ColumnProjectionDagPipeline;
    public ILogger Logger => inner.Logger;
    public IEtlAssessmentBuilderForPipelineContainer AssessmentReportsServiceForContainer { get; }
    public IEtlEwiService EwiService { get; }
    public IReadOnlyList<string> OrderedTargetInstanceNames { get; }
    public IMultiDialectEtlSqlProcessor SqlProcessor { get; }
    public string CurrentFileName { get; }
    public string MappingName { get; }
    public IReadOnlyList<EtlVariableDefinition> VariableDefinitions { get; }

    /// <summary>Forwarded from inner.</summary>
    public IReadOnlyDictionary<string, InfPcMappingVariableRecord> MappingVariables => inner.MappingVariables;

    /// <summary>Forwarded from inner.</summary>
    public IReadOnlyDictionary<string, IReadOnlyList<string>> LookupPromotedVariables => inner.LookupPromotedVariables;

    public IReadOnlyDictionary<string, InfPcUnconnectedNormalSpInfo> UnconnectedNormalSpCatalog => inner.UnconnectedNormalSpCatalog;

    /// <summary>Forwarded from inner.</summary>
    public InfPcConstantSpCallLiftSession ConstantSpCallLiftSession
    {
        get => inner.ConstantSpCallLiftSession;
        // The setter replaces the session on the shared inner context, so every variant sees the
        // new session.
        set => inner.ConstantSpCallLiftSession = value;
    }

    /// <summary>Forwarded from inner — shared ABORT row-error gate state across all sub-contexts.</summary>
    public List<SqlExpr> RowErrorConditions
    {
        get => inner.RowErrorConditions;
        // Setting this replaces the list for all sub-contexts. Adding to the list through the
        // getter also changes the shared instance.
        set => inner.RowErrorConditions = value;
    }

    public bool AbortGateActive
    {
        // The ABORT gate flag is kept on the inner context, so turning it on in one variant turns
        // it on for all of them.
        get => inner.AbortGateActive;
        set => inner.AbortGateActive = value;
    }

    // -- IInfPcEtlIrToSnowflakeContext: variant-local state --

    public string FolderName { get; }
    public IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> CarryColumnsByInstance => carryColumnsByInstance;
    public bool IsPassiveMapplet => isPassiveMapplet;
    public IReadOnlyList<Miberia.AnsiSql.AST.ISqlStatement> ReusableDeploymentPreamble => reusableDeploymentPreamble;

    /// <summary>
    /// Replaces the whole map; entries from any earlier call are not merged. A null map throws.
    /// </summary>
    public void SetCarryColumns(IReadOnlyDictionary<string, IReadOnlyList<CarryColumnMapping>> carryColumns)
        => carryColumnsByInstance = carryColumns ?? throw new ArgumentNullException(nameof(carryColumns));

    public void SetIsPassiveMapplet(bool isPassive) => isPassiveMapplet = isPassive;

    /// <summary>
    /// A null statement throws before anything is added, so the preamble never holds null.
    /// </summary>
    public void AddReusableDeploymentStatement(Miberia.AnsiSql.AST.ISqlStatement statement)
        => reusableDeploymentPreamble.Add(statement ?? throw new ArgumentNullException(nameof(statement)));

    /// <summary>
    /// True when this context is the sub-context of an InfPcMapplet whose body is being translated.
    /// </summary>
    public bool IsInMappletBody { get; init; }

    // -- IEtlIrToSnowflakeContext: delegated to inner --

    public void RegisterCteName(string transformationId, string cteName) => inner.RegisterCteName(transformationId, cteName);
    public string GetCteName(string transformationId) => inner.GetCteName(transformationId);

    public string GetUpstreamCteName(Transformation transformation)
    {
        // Router → downstream resolution: when an upstream router group has been emitted as
        // a comment-only placeholder, the downstream's CTE must reference that placeholder
        // instead of the upstream router's standard CTE (which contains every output group).
        var placeholderCteName = TryCommentOnlyRouterGroupPlaceholder(transformation);
        // The placeholder takes precedence; inner resolution only runs when no upstream router
        // group was registered as comment-only.
        if (placeholderCteName is not null)
        {
            return placeholderCteName;
        }

        return inner.GetUpstreamCteName(transformation);
    }

    /// <summary>
    /// Registers the placeholder target table name emitted for a router group that was
    /// translated as a comment-only placeholder.
    /// </summary>
    public void RegisterCommentOnlyRouterGroup(string routerId, string groupName, string placeholderTableName)
    {
        // Registering the same router and group again overwrites the earlier placeholder name.
        commentOnlyRouterGroupTables[CommentOnlyRouterGroupKey(routerId, groupName)] = placeholderTableName;
    }

    /// <summary>
    /// Returns the registered placeholder table name of the first upstream router group of the
    /// transformation that was emitted as a comment-only placeholder, or <c>null</c> when there
    /// is none.
    /// </summary>
    private string TryCommentOnlyRouterGroupPlaceholder(Transformation transformation)
    {
        // The same helper resolves the router groups at registration time, so the keys match.
        foreach (var (router, sourceGroupName) in InfPcRouterGroupConditionResolver
                     .EnumerateUpstreamRouterGroups(DagPipeline.Edges, transformation))
        {
            // The first match in enumeration order wins, so with several comment-only upstream
            // groups the edge order decides which placeholder is used.
            if (commentOnlyRouterGroupTables.TryGetValue(CommentOnlyRouterGroupKey(router.Id, sourceGroupName), out var placeholder))
            {
                return placeholder;
            }
        }

        return null;
    }

    /// <summary>
    /// The unit separator character joins the two parts, so a router id and group name containing
    /// ordinary punctuation cannot form the same key as another pair.
    /// </summary>
    private static string CommentOnlyRouterGroupKey(string routerId, string groupName)
        => $"{routerId}\u001F{groupName}";

    public DagNode<Transformation> GetIncomingEntity(Transformation transformation) => inner.GetIncomingEntity(transformation);
    public bool IsInputColumnConnected(Transformation transformation, Models.Columns.Column inputColumn) => inner.IsInputColumnConnected(transformation, inputColumn);
    public bool IsOutputColumnConnected(Transformation transformation, Models.Columns.Column outputColumn) => inner.IsOutputColumnConnected(transformation, outputColumn);
    public string GetOriginColumnName(Transformation fromEntity, Transformation toEntity, string toColumnName) => inner.GetOriginColumnName(fromEntity, toEntity, toColumnName);
    public string GetSourceTableName(Transformation transformation) => inner.GetSourceTableName(transformation);
    public string GetTargetTableName(Transformation transformation) => inner.GetTargetTableName(transformation);
    public string GenerateCteName(Transformation transformation) => inner.GenerateCteName(transformation);

    public SqlExpr TranslateExpression(
        string expression,
        IEnumerable<Models.Columns.Column> columns,
        IEnumerable<EtlVariableReference> variableReferences,
        EtlIssueReporter issueReporter)
        => inner.TranslateExpression(expression, columns, variableReferences, issueReporter);

    public IReadOnlyList<string> FileFormatScripts => inner.FileFormatScripts;
    public IReadOnlyList<EtlVariableDefinition> SyntheticVariables => inner.SyntheticVariables;

    public void AddFileFormatScript(string script) => inner.AddFileFormatScript(script);
    public void AddSyntheticVariable(EtlVariableDefinition variable) => inner.AddSyntheticVariable(variable);

    public T AddIssueToElementForId<T>(T compound, string elementId, IssueName issueName, params object[] args)
        where T : class, Zenletia.Common.AST.ICompound
        => SqlUtils.AddIssueToElement(compound, issueName, EwiService, AssessmentReportsServiceForContainer, elementId, args);

    public T AddStackedIssuesToElementForId<T>(T compound, string elementId, IReadOnlyList<(IssueName IssueName, object[] Args)> issues)
        where T : class, Zenletia.Common.AST.ICompound
        => SqlUtils.AddStackedIssuesToElement(compound, issues, EwiService, AssessmentReportsServiceForContainer, elementId);

    /// <summary>
    /// HashSet.Add returns false on a duplicate, so only the first caller reserving a name, in this
    /// variant, gets true.
    /// </summary>
    public bool TryReserveFanOutSequence(string sequenceName) => reservedFanOutSequences.Add(sequenceName);
    /// <summary>
    /// Returns true only the first time a qualified table name is reserved in this context; case
    /// differences are ignored.
    /// </summary>
    public bool TryReserveConsolidatedTargetTable(string qualifiedTableName) => reservedConsolidatedTargetTables.Add(qualifiedTableName);
}

/// <summary>
/// Adapters that turn the context into EtlIssueReporter delegates, so translation code can report
/// issues without knowing the element id.
/// </summary>
public static class InfPcEtlIrToSnowflakeContextExtensions
{
    /// <summary>
    /// Build an <see cref="EtlIssueReporter"/> that binds every new issue to <paramref name="elementId"/>
    /// on the context's assessment pipeline.
    /// </summary>
    public static EtlIssueReporter IssueReporterFor(
        this IInfPcEtlIrToSnowflakeContext context,
        string elementId) =>
        (compound, issueName, args) =>
            context.AddIssueToElementForId(compound, elementId, issueName, args);

    /// <summary>
    /// Like <see cref="IssueReporterFor"/>, but issues listed in <paramref name="excluded"/> are
    /// skipped and the compound is returned unchanged.
    /// </summary>
    public static EtlIssueReporter IssueReporterForExcept(
        this IInfPcEtlIrToSnowflakeContext context,
        string elementId,
        params IssueName[] excluded) =>
        (compound, issueName, args) =>
            Array.IndexOf(excluded, issueName) >= 0
                ? compound
                : context.AddIssueToElementForId(compound, elementId, issueName, args);

    /// <summary>
    /// Comments-only sibling of <see cref="IssueReporterFor"/> — appends an EWI comment via
    /// <see cref="SqlUtils.AddCommentForEwiText{T}"/> and does NOT write to the assessment
    /// report.
    /// </summary>
    public static EtlIssueReporter IssueCommentReporterFor(this IInfPcEtlIrToSnowflakeContext context) =>
        (compound, issueName, args) =>
        {
            // Builds only the comment text; nothing is recorded in the assessment report along
            // this path.
            var ewiText = context.EwiService.EwiFormatter.CreateEwiComment(issueName, args);
            // Issues that are not FDMs are added as sub-statement comments, while FDMs are added
            // at statement level.
            var isSubStatement = !context.EwiService.IsNorvevex(issueName);
            return SqlUtils.AddCommentForEwiText(compound, ewiText, isSubStatement);
        };
}
