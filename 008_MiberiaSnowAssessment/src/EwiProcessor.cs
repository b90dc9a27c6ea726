/*
 * Collects migration issues (EWIs) for the assessment reports from two sources. The file-level
 * ProcessEWI overloads build entries and add them straight to the repository. Notifications from
 * the code model reader whose code starts with the SSC prefix are merged into the same repository
 * at most once. The AST-level ProcessEWI, AddEwiDecoration and RegisterEwi paths instead record
 * the issue on code units, mark the node's migration status and register the EWI with the context.
 * Issues, ConversionErrors, GetCategoryCount and UniqueIssues first trigger that merge, and Clear
 * resets the repository and every cache so the next query reads again.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Globalization;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Common.Contracts.AssessmentModel;
using Miberia.Common.Contracts.AssessmentModel.Models;
using Miberia.Common.Events;
using Miberia.Common.Tasks;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Testbed.Contracts;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.Utils;
using Miberia.Snow.Constants;
using SelveDor.Lineage;
using ConcurrentCollections;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Exported under both contracts, so consumers of either interface can receive this processor.
/// </summary>
[Export(typeof(IEwiProcessor))]
[Export(typeof(IAssessmentCalculator))]
public class EwiProcessor : AssessmentCalculator, IEwiProcessor
{
    /// <summary>
    /// Only notifications whose code begins with this prefix become repository entries in
    /// ReadIssuesFromNotifications; all others are ignored.
    /// </summary>
    private const string SSCPrefix = "SSC";
    /// <summary>
    /// Backs DisableEWIsGeneration; as an AsyncLocal, a value set in one asynchronous flow is seen
    /// by that flow and the tasks it starts afterwards, not by unrelated flows.
    /// </summary>
    private static readonly AsyncLocal<bool> DisableEWIsGenerationValue = new();

    /// Disables EWIs generation when the value is <c>true</c> within the current asynchronous flow.
    public static bool DisableEWIsGeneration
    {
        get => DisableEWIsGenerationValue.Value; set => DisableEWIsGenerationValue.Value = value;
    }

    private readonly IEwiInformationService ewiInformation;
    private readonly IEwiFormatter formatter;
    private readonly IEwiRepository repository;
    private readonly IMigrationDataService migrationDataService;
    private readonly ICodeModelReader codeModelReader;

    /// <summary>
    /// Cached sorted summary built on the first UniqueIssues read; only Clear resets it, so EWIs
    /// added after that first read are not reflected until Clear.
    /// </summary>
    private IOrderedEnumerable<CustomIssueItem> uniqueIssues;
    /// <summary>
    /// Cached result of codeModelReader.ReadNotifications, filled on first use through
    /// Notifications and reset by Clear.
    /// </summary>
    private IEnumerable<NotificationEntry> notifications;
    /// <summary>
    /// Serializes the one-time merge of notifications into the repository in
    /// EnsureNotificationsRead.
    /// </summary>
    private readonly Lock notificationsLock = new();
    // volatile: read outside the lock by EnsureNotificationsRead's fast path,
    // so the store must be visible to all threads without depending on the
    // lock acquisition that sets it later.
    private volatile bool notificationsRead;
    /// <summary>
    /// Starts true, is set to false by StopProcessing when an EFProcessFinished event arrives, and
    /// goes back to true in Clear.
    /// </summary>
    private bool isProcessing;

    /// <summary>
    /// Leaves all caches empty and processing enabled, the same state Clear restores.
    /// </summary>
    [ImportingConstructor]
    public EwiProcessor(IEwiInformationService ewiInformation, IEwiFormatter formatter,
        ICodeModelReader codeModelReader, IMigrationDataService migrationDataService, IEwiRepository repository)
    {
        this.migrationDataService = migrationDataService;
        this.ewiInformation = ewiInformation;
        this.formatter = formatter;
        this.repository = repository;
        this.codeModelReader = codeModelReader;
        uniqueIssues = null;
        notifications = null;
        notificationsRead = false;
        isProcessing = true;
    }

    /// <summary>
    /// Sorted by the complexity of each issue's severity ascending, then instance count descending,
    /// then code; e.g. two codes of equal complexity with 5 and 2 instances list the 5 first.
    /// </summary>
    public IEnumerable<CustomIssueItem> UniqueIssues =>
        uniqueIssues ??= GetUniqueIssues()
            .OrderBy(issue => ewiInformation.GetComplexity(issue.Level))
            .ThenByDescending(issue => issue.Instances)
            .ThenBy(issue => issue.ErrorCode);

    public int ConversionErrors
    {
        get
        {
            // Merges code-model notifications first so the count includes them, not only EWIs
            // added directly.
            EnsureNotificationsRead();
            return repository.CountByCode("SSC-EWI-0013");
        }
    }

    public IEnumerable<EwiInfo> Issues
    {
        get
        {
            // Entries are returned only after notifications are merged, so readers see both
            // sources.
            EnsureNotificationsRead();
            return repository.Enumerate();
        }
    }

    [Import(AllowDefault = true)]
    public EventAggregator Events
    {
        // Write-only import: a missing aggregator arrives as null (AllowDefault) and no
        // subscription is made; otherwise StopProcessing runs when EFProcessFinished is published.
        set => value?.Subscribe<EFProcessFinished>(StopProcessing);
    }

    /// <summary>
    /// Reads the notifications from the code model only on first access; later reads reuse the
    /// cached sequence until Clear.
    /// </summary>
    private IEnumerable<NotificationEntry> Notifications => notifications ??= codeModelReader.ReadNotifications();


    /// <summary>
    /// Check if the comment of an ewi must be removed to avoid duplicated comments on the new code. This function
    /// is used when we are not dealing with top level objects that has their source code as a property of an
    /// expression and all the EWIs are managed as tags. In case the EWIs are comments we need a flag to remove
    /// the duplicated comments on scripts, procedures and functions.
    /// </summary>
    /// <param name="comment">String with the comment to evaluate</param>
    /// <returns>A boolean value. If true the comment must be removed</returns>
    public static bool EwiMustBeRemoved(string comment)
    {
        // True only when generation is disabled for the current async flow and the text contains
        // the exact, case-sensitive substring "EWI".
        return DisableEWIsGeneration && comment.Contains("EWI");
    }

    public string ProcessEWI(IAst node, IEwiProcessorContext ctx, IssueName issue, params object[] args)
    {
        // Error-level issues are marked recursively; all others non-recursively.
        var recursive = ewiInformation.IsError(issue);
        return ProcessEWI(node, ctx, issue, recursive, args);
    }

    public string ProcessEWI(IAst node, IEwiProcessorContext ctx, IssueName issue, bool recursive, params object[] args)
    {
        // Every code unit in the context's hierarchy records the issue; a null hierarchy yields an
        // empty sequence, so nothing is recorded.
        foreach (var codeUnitInformation in ctx.CodeUnitInformationHierarchy?.GetCodeUnits() ?? [])
        {
            codeUnitInformation.AddEwi(issue);
        }

        // The cast lets null through, and MarkAndRegisterNotification then returns at once: no
        // status is marked and no notification registered, yet the code units above still record
        // the issue and the comment is still returned.
        MarkAndRegisterNotification((ICompound)node, ctx, issue, recursive, ctx.EmbeddedCodeStartLine, args);
        return formatter.CreateEwiComment(issue, args);
    }

    /// <summary>
    /// Generates an ewi with the given id and process it
    /// </summary>
    /// <param name="issue">Id of the issue</param>
    /// <param name="fileName">Relative path of the file the issue belongs to</param>
    public void ProcessEWI(IssueName issue, string fileName)
    {
        ProcessEWI(issue, fileName, []);
    }

    /// <summary>
    /// Generates an ewi with the given id the given args and process it
    /// </summary>
    /// <param name="issue">Id of the issue</param>
    /// <param name="fileName">Relative path of the file the issue belongs to</param>
    /// <param name="args">Additional arguments to inject into the description string</param>
    public void ProcessEWI(IssueName issue, string fileName, params object[] args)
    {
        // Line and column 0 are used when the position is unknown.
        ProcessEWI(issue, fileName, 0, 0, args);
    }

    public void ProcessEWI(IssueName issue, string fileName, int line, int column, params object[] args)
    {
        // Builds the EWI entirely from the issue's static information and stores it in the
        // repository directly, bypassing notifications; numbers are written with the invariant
        // culture.
        var code = ewiInformation.GetCode(issue);
        // Kind holds the issue's numeric enum value as text, which GetUniqueIssues later reads
        // back as ewi.Kind.
        var kind = (int)issue;
        var ewi = new EwiInfo.Builder(code, line.ToString(CultureInfo.InvariantCulture),
            column.ToString(CultureInfo.InvariantCulture), [])
        {
            SessionId = migrationDataService.PartitionKey,
            MigrationId = migrationDataService.MigrationId,
            RelativeParentFile = fileName,
            Name = ewiInformation.GetFriendlyName(issue),
            Description = ewiInformation.GetDescription(issue, args),
            Severity = ewiInformation.GetSeverity(issue),
            ManualEffort = ewiInformation.GetManualEffort(issue).ToString(CultureInfo.InvariantCulture),
            MassManualFix = ewiInformation.HasMassManualFix(issue),
            Kind = kind.ToString(),
            DocumentationUrl = ewiInformation.GetDocumentationUrl(issue),
        }.BuildAsEwiInfo();
        repository.Add(ewi);
    }

    public string GetEwiCode(IssueName issue)
    {
        return ewiInformation.GetCode(issue);
    }

    public void AddEwiDecoration(ICompound convertedNode, IAst originalNode, IEwiProcessorContext context, IssueName issue,
        CommentPos position = default, params string[] args)
    {
        ArgumentNullException.ThrowIfNull(convertedNode);
        ArgumentNullException.ThrowIfNull(originalNode);
        // A missing or empty argument list becomes a single empty string, so CreateEwi always
        // receives at least one description argument.
        if (args == null || args.Length <= 0)
        {
            args = [string.Empty];
        }

        // The EWI is attached to the converted node as a decoration, while the warning is
        // registered against the original node.
        var ewi = CreateEwi(originalNode, context, issue, position, args);
        AssessmentDecorations.SetDecorationEwi(convertedNode, context.ItemInstance, ewi);
        WarningDecoration.RegisterWarning(originalNode, context);
    }

    public void AddEwiDecoration(ICompound convertedNode, IReplacerEwiProcessorContext context, IssueName issue,
        CommentPos position = default, params string[] args)
    {
        AddEwiDecoration(convertedNode, context.GetOriginalNode(), context, issue, position, args);
    }

    public Ewi CreateEwi(IAst originalNode, IEwiProcessorContext context, IssueName issue,
        CommentPos position = default, IEnumerable<object> ewiDescriptionArguments = null)
    {
        var shouldBeMarkedWithEmbeddedStatus = context.ShouldMarkWithEmbeddedStatus;
        var code = GetEwiCode(issue);

        // Session id, migration id and code come from this processor and its services, so each EWI
        // created here carries the current migration's identifiers.
        return new Ewi.Builder(originalNode, context)
        {
            EwiDescriptionArguments = ewiDescriptionArguments,
            Position = position,
            ShouldMarkWithEmbeddedStatus = shouldBeMarkedWithEmbeddedStatus,
            SessionId = migrationDataService.PartitionKey,
            IssueName = issue,
            MigrationId = migrationDataService.MigrationId,
            Code = code,
        }.Build();
    }

    public Ewi PrepareEwiArguments(Ewi ewi, IReplacerEwiProcessorContext context)
    {
        // The code unit is looked up only when the EWI has a key; without one the code unit
        // columns fall back to N/A or empty values.
        var codeUnitInformation = ewi.CodeUnitKey.HasValue ? context.TopLevelsInformation[ewi.CodeUnitKey.Value] : null;
        return PrepareEwiArguments(ewi, context, context.GetOriginalNode(), codeUnitInformation);
    }

    /// <summary>
    /// The event argument is ignored; any finished-process event stops processing.
    /// </summary>
    public void StopProcessing(EFProcess process) => isProcessing = false;


    public int GetCategoryCount(EwiCategory category)
    {
        EnsureNotificationsRead();
        return repository.CountByCategory(category);
    }

    public override void Clear()
    {
        // Empties the repository and drops every cache so the next query re-reads the
        // notifications and rebuilds UniqueIssues.
        repository.Clear();
        uniqueIssues = null;
        notifications = null;
        notificationsRead = false;
        isProcessing = true;
    }

    public void RegisterEwi(IEwiProcessorContext ctx, Ewi ewi)
    {
        foreach (var topLevelObjectKey in ewi.TopLevelObjectKeys)
        {
            // Keys absent from TopLevelsInformation are skipped without error.
            if (ctx.TopLevelsInformation.TryGetValue(topLevelObjectKey, out ISqlCodeUnitInformationBuilder codeUnitInformation))
            {
                codeUnitInformation.AddEwi(ewi.IssueName);
            }
        }
        ctx.RegisterNotification(ewi);

        // Only error-level issues change the node's migration status here, and always recursively.
        if (ewiInformation.IsError(ewi.IssueName))
        {
            MarkTransformation(ewi.OriginalNode, ctx, ewi.IssueName, true, ewi.ShouldMarkWithEmbeddedStatus);
        }
    }

    public IEnumerable<CustomIssueItem> GetIssuesOfType(IssueType type)
    {
        // The type is derived from the error code alone, via IssueTypesInformation.
        return UniqueIssues.Where(issue => IssueTypesInformation.GetIssueType(issue.ErrorCode) == type);
    }

    public IEnumerable<CustomIssueItem> GetOtherIssuesWithoutOutOfScopeIssues()
    {
        // Drops the out-of-scope code; the comparison is exact and case-sensitive.
        return GetIssuesOfType(IssueType.Other)
            .Where(issue => issue.ErrorCode != "SSC-OOS");
    }

    [Obsolete(message: "Obsolete EWI process: Missing information in report caused by copied nodes")]
    private void MarkAndRegisterNotification(ICompound node, IEwiProcessorContext ctx, IssueName issue, bool markRecursive, int codeStart,
        object[] args)
    {
        if (node == null)
        {
            return;
        }

        // The highest code unit in the hierarchy supplies the code unit columns of the report
        // entry.
        var currentCodeUnit = ctx.CodeUnitInformationHierarchy?.GetHighestCodeUnit();
        var ewi = CreateEwi(node, ctx, issue, ewiDescriptionArguments: args);
        // The returned Ewi carries the filled EwiInfoBuilder and replaces the one created above.
        ewi = PrepareEwiArguments(ewi, ctx, node, currentCodeUnit);

        MarkTransformation(ewi.OriginalNode, ctx, ewi.IssueName, markRecursive, ewi.ShouldMarkWithEmbeddedStatus);

        // When no info builder is attached, an empty array is registered instead.
        ctx.RegisterNotification(node, ewi.Code, codeStart, null, ewi.EwiInfoBuilder?.BuildAsArray() ?? []);
    }

    private IEnumerable<CustomIssueItem> GetUniqueIssues()
    {
        // Keyed by code ignoring case, so codes that differ only in case merge into one item.
        var uniqueIssues = new ConcurrentDictionary<string, CustomIssueItem>(StringComparer.OrdinalIgnoreCase);

        foreach (var ewi in Issues)
        {
            // The first EWI of a code creates the item with Instances 1 and that EWI's severity
            // and URL; each later one only increments Instances, e.g. three EWIs with one code
            // give Instances 3.
            uniqueIssues.AddOrUpdate(ewi.Code,
                new CustomIssueItem
                {
                    ErrorCode = ewi.Code,
                    Description = ewiInformation.GetFriendlyName(ewi.Kind),
                    Instances = 1,
                    Level = ewiInformation.GetSeverity(ewi.Kind),
                    DocumentationUrl = ewi.DocumentationUrl,
                },
                (_, value) =>
                {
                    value.Instances++;
                    return value;
                });
        }

        return uniqueIssues.Values;
    }

    // Ensures that the notifications are read from the code model at most once.
    private void EnsureNotificationsRead()
    {
        // Fast path without locking once the merge has completed.
        if (notificationsRead)
        {
            return;
        }

        using (notificationsLock.EnterScope())
        {
            // Check again once the lock is acquired to avoid reading the
            // notifications twice.
            if (notificationsRead)
            {
                return;
            }

            ReadIssuesFromNotifications();
        }
    }

    /// <summary>
    /// Called only under notificationsLock; notificationsRead is set at the end, so if reading or
    /// adding throws, the flag stays false and the next query retries.
    /// </summary>
    private void ReadIssuesFromNotifications()
    {
        var ewis = new List<EwiInfo>();

        foreach (var notification in Notifications)
        {
            if (notification.Code.StartsWith(SSCPrefix))
            {
                // A missing line or column becomes "0"; the notification's Args fill the builder.
                var ewi = new EwiInfo.Builder(notification.Code, (notification.Line ?? 0).ToString(), (notification.Column ?? 0).ToString(), notification.Args).BuildAsEwiInfo();

                // Entries flagged as coming from ephemeral source elements are kept out of the
                // repository.
                if (!ewi.SourceElementIsEphemeral)
                {
                    ewis.Add(ewi);
                }
            }
        }

        // Skips the repository call when no entry qualified.
        if (ewis.Count > 0)
        {
            repository.AddRange(ewis);
        }

        notificationsRead = true;
    }

    /// <summary>
    /// Mark transformation with the given EWI.
    /// </summary>
    private void MarkTransformation(IAst node, IEwiProcessorContext ctx, IssueName issue, bool markRecursive,
        bool shouldBeMarkedWithEmbeddedStatus)
    {
        if (node == null)
        {
            return;
        }

        // The status depends on the issue and on whether embedded status is requested.
        var status = ewiInformation.GetMigrationStatus(issue, shouldBeMarkedWithEmbeddedStatus);
        node.MarkTransformation(ctx, status, true, markRecursive);
    }

    private Ewi PrepareEwiArguments(Ewi ewi, IEwiProcessorContext context, IAst originalNode, ISqlCodeUnitInformationBuilder codeUnitInformation)
    {
        // Missing code unit fields read empty for top-level objects and N/A for any other node;
        // CodeUnitType uses N/A in both cases.
        var undefinedString = originalNode is ISqlTopLevelObject ? string.Empty : "N/A";

        var source = context.CurrentItem.Source;
        // A null source is treated as not ephemeral; SourceLanguage below falls back to its
        // default value.
        var sourceElementIsEphmeral = source != null && source.Root.IsEphemeralSqlFragment(source);

        // Line and column are fixed at "0"; the file is identified through RelativeParentFile,
        // derived from the EWI's FileId relative to the input path.
        var ewiInfoBuilder = new EwiInfo.Builder(ewi.Code, "0", "0", [])
        {
            SessionId = migrationDataService.PartitionKey,

            Name = ewiInformation.GetFriendlyName(ewi.IssueName),
            Description = ewiInformation.GetDescription(ewi.IssueName, [.. ewi.EwiDescriptionArguments]),
            Severity = ewiInformation.GetSeverity(ewi.IssueName),
            CodeUnitType = codeUnitInformation?.CodeUnitType ?? "N/A",
            CodeUnitId = codeUnitInformation?.Id ?? undefinedString,
            CodeUnitDatabase = codeUnitInformation?.Database ?? undefinedString,
            CodeUnitSchema = codeUnitInformation?.Schema ?? undefinedString,
            CodeUnitPackage = codeUnitInformation?.Package ?? undefinedString,
            CodeUnitName = codeUnitInformation?.Name ?? undefinedString,
            CodeUnitSize = codeUnitInformation?.Size ?? undefinedString,
            ManualEffort = ewiInformation.GetManualEffort(ewi.IssueName).ToString(CultureInfo.InvariantCulture),
            MassManualFix = ewiInformation.HasMassManualFix(ewi.IssueName),
            SourceElementIsEphemeral = sourceElementIsEphmeral.ToString(),
            RelativeParentFile = migrationDataService.InputPath.GetRelativePath(ewi.FileId),
            Kind = ((int)ewi.IssueName).ToString(),
            DocumentationUrl = ewiInformation.GetDocumentationUrl(ewi.IssueName),
            SourceLanguage = source != null ? source.Language : default,
            MigrationId = migrationDataService.MigrationId,
        };

        // Returns a new Ewi built from the given one with the info builder set; callers must use
        // the return value.
        return new Ewi.Builder(ewi) { EwiInfoBuilder = ewiInfoBuilder }.Build();
    }
}
