/*
 * Turns the MultiLoad and BTEQ import and export commands of a parsed script into decorations on
 * the script's nodes. It appends CREATE STAGE and PUT statements to the output builder and puts
 * GET statements on the context's post-execute list. Collect runs four passes over the same
 * statement sequence in a fixed order: MultiLoad imports, BTEQ imports, no-op repeat marking, then
 * BTEQ exports. The passes share state only through the context, whose item instance keys every
 * decoration and whose ContainsPutStatement and ContainsExportStage flags keep each stage from
 * being created twice. The export pass keeps at most one pending export between its EXPORT
 * statement and the select it binds, while trackers follow the separator, OMIT, footing, format
 * and NULL settings in force.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Common.Contracts;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using SelveDor.Lineage;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Text;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Collects MLOAD and BTEQ import / export information from a T12 script,
/// attaches it as decorations to the involved nodes and inserts the
/// synthetic create-stage / put statements into the script statement
/// sequence.
/// </summary>
[Export(typeof(ITdsImportInformationCollector))]
public sealed class TdsImportInformationCollector : ITdsImportInformationCollector
{
    /// <summary>
    /// Stage that receives the files of imports through PUT statements.
    /// </summary>
    private const string StageName = "sc_import_stage";

    /// <summary>
    /// Reason tokens for declined exports; they are hyphenated, unlike the upper-cased enum names
    /// the fallback in DeclineVariantToken produces.
    /// </summary>
    private const string MultiSelectVariant = "MULTI-SELECT";
    private const string MultiStatementVariant = "MULTI-STATEMENT";

    /// <summary>
    /// Shared emitter instances: Sql builds names and identifiers, Sf builds the CREATE STAGE and
    /// PUT nodes, and Sfs wraps them as terminated script statements.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    private static readonly SfsEmit Sfs = SfsEmit.Instance;

    /// <summary>
    /// Only walks stats; every new statement goes to statsBuilder, in the order the passes produce
    /// it.
    /// </summary>
    public void Collect(
        Sequence<IScriptStat> stats,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        CollectMLoadImports(stats, statsBuilder, ctx);
        CollectBteqImports(stats, statsBuilder, ctx);
        // Must run after CollectBteqImports: a repeat can be marked only if no import consumed it,
        // and that is read from the decoration ConsumeFollowingRepeat sets.
        MarkBteqNoOpRepeats(stats, ctx);
        CollectBteqExports(stats, statsBuilder, ctx);
    }

    // Marks a BTEQ `.REPEAT` as a no-op when no import is pending, no import
    // consumed it and it only submits a single request.
    private static void MarkBteqNoOpRepeats(
        Sequence<IScriptStat> stats,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Set by any import and cleared only by an import reset. For IMPORT, REPEAT, IMPORT RESET,
        // REPEAT, only the last repeat can be marked, and only if it is unconsumed and submits a
        // single request.
        bool queueStatementPending = false;

        foreach (var wrapper in stats.OfType<TdsStatementSColon>())
        {
            switch (wrapper.Statement)
            {
                // The reset case must stay ahead of the TdsImport case, because a reset also
                // matches TdsImport.
                case TdsImportReset:
                    queueStatementPending = false;
                    break;
                case TdsImport:
                    queueStatementPending = true;
                    break;
                case TdsRepeat repeat when
                    !queueStatementPending &&
                    !TdDecorations.IsBteqRepeatConsumedByImport(wrapper, ctx.ItemInstance) &&
                    BteqNoOpRepeatClassifier.IsSingleSubmission(repeat):
                    TdDecorations.MarkBteqNoOpRepeat(wrapper, ctx.ItemInstance);
                    break;
            }
        }
    }

    private void CollectMLoadImports(
        Sequence<IScriptStat> stats,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Deferred query: Any and the foreach each enumerate stats again.
        var mloadStatements = stats
            .OfType<TdsStatementSColon>()
            .Select(s => s.Statement)
            .OfType<TdsMLImport>();

        // A script without MultiLoad imports skips the fragment, label and layout scans and gets
        // no TdQuery decorations.
        if (!mloadStatements.Any())
        {
            return;
        }

        // Labels and layouts are collected once from the whole script and shared by every import,
        // so two imports that name the same layout resolve to the same information.
        var fragment = stats.OfType<ITdsScriptStatement>().ToFragment();
        var labels = DmlLabelStatement.Instance.ObtainsMLLabelsWithQueries(fragment);
        var layouts = LayoutStatement.Instance.MatchLayoutPattern(fragment);

        foreach (var import in mloadStatements)
        {
            var layout = ResolveLayoutForImport(import, layouts);
            var labelsByImport = ResolveLabelsForImport(import, labels);
            var importInformation = new TdsImportInformation(layout, labelsByImport, import.CommonImport);

            // A failed import is only marked, together with its layout, fields and label
            // statements. It gets no stage and no PUT.
            if (importInformation.TransformationCouldNotBeApplied)
            {
                MarkImportAndRelatedNodesAsNotTransformed(import, importInformation, ctx);
            }
            else
            {
                TdDecorations.SetImportScriptInformation(import, ctx.ItemInstance, importInformation);
                // Here the PUT path comes from the import information, whereas the BTEQ passes
                // translate the FILE path themselves.
                CreateStageAndPut(import, importInformation.ImportPath, statsBuilder, ctx);
            }
        }

        // Covers every collected label, including labels no import applies and labels of imports
        // that failed.
        SaveTdQueryDecoration(labels, ctx);
    }

    /// <summary>
    /// Classifies each BTEQ <c>IMPORT ... FILE=&lt;path&gt;</c> command. Imports
    /// that cannot be translated are marked as such; the others consume the
    /// <c>.REPEAT</c> that follows them and get their file staged through a
    /// synthetic <c>PUT &lt;local&gt; @sc_import_stage</c> statement.
    /// </summary>
    private void CollectBteqImports(
        Sequence<IScriptStat> stats,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Materialized so FindFollowingRepeat can look ahead by index from position i.
        var statsList = stats.OfType<TdsStatementSColon>().ToList();
        for (int i = 0; i < statsList.Count; i++)
        {
            // Import resets are skipped along with every statement that is not an import.
            if (statsList[i].Statement is not TdsImport import || import is TdsImportReset)
            {
                continue;
            }

            var file = import.GetFile();
            // An import without a file gets no classification and no decoration in this pass.
            if (file is null)
            {
                continue;
            }

            // The repeat is resolved before the classifier runs, since it
            // takes part in the classification.
            var (followingRepeat, repeatWrapper) = FindFollowingRepeat(statsList, i);

            // A non-null result is the reason text. Null means the import can be translated.
            var notTransformedReason = BteqImportClassifier.Classify(import, file, followingRepeat);

            if (notTransformedReason != null)
            {
                TdDecorations.MarkImportScriptAsNotTransformed(import, ctx.ItemInstance, notTransformedReason);
                // A declined import leaves its repeat unconsumed and gets no stage or PUT.
                continue;
            }

            ConsumeFollowingRepeat(import, followingRepeat, repeatWrapper, ctx);

            // If the translated path is null, CreateStageAndPut adds nothing, although the repeat
            // has already been consumed.
            var pathInfo = TdsPathTranslator.Translate(file.Filename.FullOriginalPath);

            CreateStageAndPut(import, pathInfo, statsBuilder, ctx);
        }
    }

    /// <summary>
    /// Decorates BTEQ <c>EXPORT</c> scripts. It tracks the <c>SEPARATOR</c>,
    /// <c>OMIT</c>, footing, format and <c>NULL</c> settings in effect, prepares
    /// each file export with the <c>SELECT</c> it binds, and decorates the
    /// export when that select is reached.
    /// </summary>
    private void CollectBteqExports(
        Sequence<IScriptStat> stats,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Materialized for the index-based lookahead helpers that PrepareExport and the DEFAULTS
        // case use.
        var statsList = stats.OfType<TdsStatementSColon>().ToList();

        // Holds the last SEPARATOR in force and its wrapper. DEFAULTS clears both. A successful
        // export that consumed the wrapper clears only the wrapper.
        string activeSeparator = null;
        TdsStatementSColon separatorWrapper = null;

        (string Text, TdsStatementSColon Wrapper)? activeNullAscii = null;
        (string Text, TdsStatementSColon Wrapper)? activeNullVartext = null;

        var omitTracker = new BteqOmitTracker();
        var footingTracker = new BteqFootingTracker();
        // At most one file export waits for its bound select. A new export or an export reset
        // replaces or drops it without decorating it.
        PendingBteqExport shapeRepeatableExport = null;
        // True from any EXPORT until EXPORT RESET. A select seen while it holds, other than the
        // pending export's bound select, is reported to both trackers as unconverted.
        bool suppressedResultSet = false;
        bool carriesReportFormatting = false;
        // True for data and indicdata exports. A RECORDMODE seen while it holds, bare or under an
        // IF, is marked as sitting inside a record export.
        bool report = false;

        // Keyed by wrapper identity, so two textually equal NULL directives are tracked
        // separately. True means droppable, and ResolveExportNullString never turns a false back
        // into true.
        var nullWrapperDroppable = new Dictionary<TdsStatementSColon, bool>(
            ReferenceEqualityComparer.Instance);

        for (int i = 0; i < statsList.Count; i++)
        {
            var current = statsList[i];

            // Both NULL states advance on every statement, the bound select included, before the
            // pending export is checked.
            activeNullAscii = BteqExportNullStringTracker.Advance(
                activeNullAscii, current, false);
            activeNullVartext = BteqExportNullStringTracker.Advance(
                activeNullVartext, current, true);

            // Identity match on the wrapper the finder returned. Decorating here and then
            // continuing keeps this select out of the ISqlSelect case below, where it would count
            // as unconverted.
            if (shapeRepeatableExport != null &&
                ReferenceEquals(current, shapeRepeatableExport.BoundSelectWrapper))
            {
                footingTracker.MarkExportQuery(carriesReportFormatting);

                // The wrapper is dropped only when the export succeeded and consumed exactly that
                // wrapper. A later export then no longer records it, while activeSeparator still
                // holds its delimiter.
                if (DecorateExport(shapeRepeatableExport, omitTracker, statsBuilder, ctx) &&
                    ReferenceEquals(separatorWrapper, shapeRepeatableExport.SeparatorWrapper))
                {
                    separatorWrapper = null;
                }

                // Cleared whether or not decoration succeeded, so a failed export is not retried
                // at a later select.
                shapeRepeatableExport = null;
                continue;
            }

            switch (current.Statement)
            {
                case TdsSeparator separator:
                    activeSeparator = BteqExportInfoBuilder.ParseSeparatorLiteral(separator);
                    separatorWrapper = current;
                    break;
                case TdsDefaults:
                    // Flags a DEFAULTS inside a pending export whose delimiter came from a
                    // separator. The exception is when the block's last separator comes after this
                    // DEFAULTS and so still sets the delimiter before the select.
                    if (shapeRepeatableExport?.ActiveSeparator != null &&
                        !DelimiterComesFromSeparatorAfter(
                            shapeRepeatableExport, statsList, i))
                    {
                        TdDecorations.MarkBteqDefaultsInsideSeparatorExport(
                            current, ctx.ItemInstance);
                    }

                    activeSeparator = null;
                    separatorWrapper = null;
                    footingTracker.ApplyDefaults();
                    break;
                case TdsOmit omit:
                    omitTracker.Apply(omit, current);
                    break;
                // Conditional instructions appear either bare or inside a semicolon wrapper, so
                // each TdsIf case matches both shapes.
                case TdsIf { Instruction: TdsOmit or TdsStatementSColon { Statement: TdsOmit } }:
                    omitTracker.ApplyConditional();
                    break;
                case TdsIf { Instruction: TdsFooting or TdsStatementSColon { Statement: TdsFooting } } conditionalFooting:
                    footingTracker.ApplyConditional(conditionalFooting.Instruction as TdsStatementSColon);
                    break;
                case TdsIf { Instruction: TdsFormat or TdsDefaults or TdsStatementSColon { Statement: TdsFormat or TdsDefaults } }:
                    footingTracker.ApplyConditionalFormat();
                    break;
                // Only the wrapped RECORDMODE under an IF is marked, and only while a data or
                // indicdata export is active.
                case TdsIf { Instruction: TdsStatementSColon { Statement: TdsRecordMode } conditionalRecordMode } when report:
                    TdDecorations.MarkBteqRecordModeInsideRecordExport(conditionalRecordMode, ctx.ItemInstance);
                    break;
                case TdsFooting:
                    footingTracker.Apply(current);
                    break;
                case TdsFormat format:
                    footingTracker.ApplyFormat(format);
                    break;
                case TdsRecordMode when report:
                    TdDecorations.MarkBteqRecordModeInsideRecordExport(current, ctx.ItemInstance);
                    break;
                // Ends result-set suppression and report mode and drops any export still waiting,
                // undecorated.
                case TdsExportReset:
                    suppressedResultSet = false;
                    report = false;
                    shapeRepeatableExport = null;
                    break;
                // File exports match here before the general TdsExport case. Only file exports can
                // be prepared and later decorated; other exports just set the flags and drop any
                // pending one.
                case TdsExportFile file:
                    suppressedResultSet = true;
                    carriesReportFormatting = BteqFootingTracker.CarriesReportFormatting(file);
                    report = file is TdsExportData or TdsExportIndicData;
                    // Null when the export is declined or has no bound select. Later selects under
                    // it then count as unconverted.
                    shapeRepeatableExport = PrepareExport(
                        file, current, statsList, i, activeSeparator, separatorWrapper,
                        (activeNullAscii, activeNullVartext), nullWrapperDroppable, ctx);
                    break;
                case TdsExport exportSql:
                    suppressedResultSet = true;
                    carriesReportFormatting = BteqFootingTracker.CarriesReportFormatting(exportSql);
                    report = exportSql is TdsExportData or TdsExportIndicData;
                    shapeRepeatableExport = null;
                    break;
                // Selects outside any export are ignored.
                case ISqlSelect:
                    if (suppressedResultSet)
                    {
                        omitTracker.MarkUnconvertedExportSelect();
                        footingTracker.MarkExportQuery(carriesReportFormatting);
                    }

                    break;
            }
        }

        // The trackers report their state only once the whole script has been seen.
        omitTracker.Complete(ctx.ItemInstance);
        footingTracker.Complete(ctx.ItemInstance);

        // Only directives that every referring export left droppable are marked. Example: a report
        // export records true, then a later export that is neither report nor data records false
        // for the same directive, so it stays unmarked.
        foreach (var (wrapper, droppable) in nullWrapperDroppable)
        {
            if (droppable)
            {
                TdDecorations.MarkBteqNullConsumedByExport(wrapper, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// Builds the pending export, or marks the export with a reason and returns null.
    /// </summary>
    private static PendingBteqExport PrepareExport(
        TdsExportFile export,
        TdsStatementSColon exportWrapper,
        IReadOnlyList<TdsStatementSColon> statsList,
        int exportIndex,
        string activeSeparator,
        TdsStatementSColon separatorWrapper,
        ((string Text, TdsStatementSColon Wrapper)? Ascii,
         (string Text, TdsStatementSColon Wrapper)? Vartext) nullState,
        Dictionary<TdsStatementSColon, bool> nullWrapperDroppable,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // The routine-request classifier runs only when the export classifier finds nothing, so
        // the first reason wins.
        var notTransformedReason = BteqExportClassifier.Classify(export)
            ?? BteqExportRoutineRequestClassifier.Classify(statsList, exportIndex);

        if (notTransformedReason != null)
        {
            TdDecorations.MarkExportScriptAsNotTransformed(
                export, ctx.ItemInstance, notTransformedReason);
            return null;
        }

        var (boundSelect, boundSelectWrapper, declineKind) =
            BteqExportBoundSelectFinder.Find(statsList, exportIndex, ctx.ItemInstance);

        // A decline from the finder becomes the reason text through DeclineVariantToken.
        if (declineKind != null)
        {
            TdDecorations.MarkExportScriptAsNotTransformed(
                export, ctx.ItemInstance, DeclineVariantToken(declineKind.Value));
            return null;
        }

        // With no bound select and no decline, the export is left unmarked and nothing waits.
        if (boundSelect == null || boundSelectWrapper == null)
        {
            return null;
        }

        // A delimiter set between the export and its select overrides the one in force at the
        // export. The outer separator wrapper is still recorded and later consumed.
        var (blockActiveSeparator, blockSeparators) = FindSeparatorsBeforeBoundSelect(
            statsList, exportIndex, boundSelectWrapper);

        // Also records droppability of the NULL directives involved, in the dictionary shared
        // across the whole export pass.
        var nullString = ResolveExportNullString(
            export, statsList, exportIndex, boundSelectWrapper, nullState, nullWrapperDroppable);

        return new PendingBteqExport(
            export,
            exportWrapper,
            boundSelect,
            boundSelectWrapper,
            blockActiveSeparator ?? activeSeparator,
            separatorWrapper,
            blockSeparators,
            nullString);
    }

    /// <summary>
    /// Returns false, without any decoration, when a LIMIT cannot be carried over. Returns true
    /// once the export info, consumption marks, export stage and GET are in place.
    /// </summary>
    private bool DecorateExport(
        PendingBteqExport pending,
        BteqOmitTracker omitTracker,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        var export = pending.Export;
        var pathInfo = TdsPathTranslator.Translate(export.File.Filename.FullOriginalPath);

        IReadOnlyList<int> omittedColumns;
        // A LIMIT is kept only when its row count resolves and the planner can apply it to the
        // bound select. Otherwise the select counts as unconverted and the omit state is neither
        // reached nor blocked.
        if (export.File.Limit.HasValue &&
            !(BteqExportInfoBuilder.ResolveLimitRowCount(export.File).HasValue &&
              BteqExportRowLimitPlanner.CanApply(pending.BoundSelect)))
        {
            omitTracker.MarkUnconvertedExportSelect();
            return false;
        }

        // Also marks the omit tracker as reached or blocked.
        omittedColumns = ResolveOmittedColumns(export, pending.BoundSelect, omitTracker);

        var exportInfo = BteqExportInfoBuilder.Build(
            export,
            pending.ExportWrapper,
            pending.BoundSelect,
            pending.BoundSelectWrapper,
            pathInfo,
            pending.ActiveSeparator,
            omittedColumns,
            pending.NullString);

        TdDecorations.SetBteqExportInfo(export, ctx.ItemInstance, exportInfo);

        TdDecorations.MarkBteqExportSelectConsumed(
            pending.BoundSelectWrapper, ctx.ItemInstance);

        // The separator in force at the export and every separator in the block are all marked as
        // consumed by this export.
        if (pending.SeparatorWrapper is { } separatorWrapper)
        {
            TdDecorations.MarkBteqSeparatorConsumedByExport(
                separatorWrapper, ctx.ItemInstance);
        }

        foreach (var blockSeparator in pending.BlockSeparatorWrappers)
        {
            TdDecorations.MarkBteqSeparatorConsumedByExport(
                blockSeparator, ctx.ItemInstance);
        }

        MarkBashVariableReferenceIfNeeded(pathInfo, ctx);
        // The export stage is created on the first successful export only.
        AddExportStageIfNeeded(statsBuilder, ctx);

        // The GET goes to the context's post-execute list, not into statsBuilder like the stage
        // statement.
        ctx.PostExecuteImmediateStats.Add(
            BteqExportGetEmitter.BuildGetStatement(exportInfo, ctx));
        return true;
    }

    /// <summary>
    /// Resolves the columns the export omits. An empty omit set is reached
    /// as is; a non-empty one is kept only when the export has no format and
    /// the bound select can drop those columns. Otherwise every column is
    /// kept and the omit is marked as blocked.
    /// </summary>
    private static IReadOnlyList<int> ResolveOmittedColumns(
        TdsExportFile export,
        ISqlSelect boundSelect,
        BteqOmitTracker omitTracker)
    {
        var omittedColumns = omitTracker.OmittedColumns;

        // An explicitly empty set counts as reached, with no columns dropped.
        if (omittedColumns is { Count: 0 })
        {
            omitTracker.MarkReached();
            return Array.Empty<int>();
        }

        // A non-empty set survives only when the export resolves to the Report format kind and the
        // rewriter can drop those columns from the bound select. A null set also ends in the
        // blocked branch.
        if (omittedColumns is not null &&
            BteqExportInfoBuilder.ResolveFormatKind(export) == BteqExportFormatKind.Report &&
            BteqExportOmitRewriter.CanOmit(boundSelect, omittedColumns))
        {
            omitTracker.MarkReached();
            return omittedColumns;
        }

        // A blocked omit keeps every column.
        omitTracker.MarkBlocked();
        return Array.Empty<int>();
    }

    /// <summary>
    /// Resolves the NULL string in effect at the export's bound select and
    /// records for each involved NULL directive whether it may be dropped.
    /// Only report exports use the ASCII NULL string; data exports use none.
    /// </summary>
    private static string ResolveExportNullString(
        TdsExportFile export,
        IReadOnlyList<TdsStatementSColon> statsList,
        int exportIndex,
        TdsStatementSColon boundSelectWrapper,
        (
            (string Text, TdsStatementSColon Wrapper)? Ascii,
            (string Text, TdsStatementSColon Wrapper)? Vartext) nullState,
        Dictionary<TdsStatementSColon, bool> nullWrapperDroppable)
    {
        // Data exports use no NULL string and record nothing in the dictionary.
        if (export is TdsExportData)
        {
            return null;
        }

        // The ASCII NULL in force at the bound select is checked first. The vartext one is
        // consulted only when no ASCII NULL applies.
        var activeNull = BteqExportNullStringTracker.ResolveAtBoundSelect(
            statsList,
            exportIndex,
            boundSelectWrapper,
            nullState.Ascii,
            false);

        if (activeNull is { } ascii)
        {
            // Any other export cannot carry the ASCII NULL string, so the directive must stay. The
            // indexer overwrites an earlier true.
            if (export is not TdsExportReport)
            {
                nullWrapperDroppable[ascii.Origin] = false;
                return null;
            }

            // TryAdd leaves an existing false in place, so one export that needs the directive
            // kept outweighs any number that consume it.
            nullWrapperDroppable.TryAdd(ascii.Origin, true);
            return ascii.Literal;
        }

        var activeVartext = BteqExportNullStringTracker.ResolveAtBoundSelect(
            statsList,
            exportIndex,
            boundSelectWrapper,
            nullState.Vartext,
            true);

        if (activeVartext is { } vartext)
        {
            // A vartext NULL is never consumed by an export, so its directive is always kept.
            nullWrapperDroppable[vartext.Origin] = false;
        }

        return null;
    }

    /// <summary>
    /// MultiSelect maps to MULTI-SELECT, where the upper-cased ToString would give MULTISELECT. Any
    /// other kind falls back to its upper-cased name.
    /// </summary>
    private static string DeclineVariantToken(BteqExportDeclineKind kind) =>
        kind switch
        {
            BteqExportDeclineKind.MultiSelect => MultiSelectVariant,
            BteqExportDeclineKind.MultiStatement => MultiStatementVariant,
            _ => kind.ToString().ToUpperInvariant()
        };

    /// <summary>
    /// Uses its own flag and stage name, separate from the import stage. A script with both imports
    /// and exports gets both CREATE STAGE statements, each at most once per context.
    /// </summary>
    private void AddExportStageIfNeeded(
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        if (ctx.ContainsExportStage)
        {
            return;
        }

        var name = Sql.SimpleName(Sql.Ident("sc_export_stage"));
        var createStage = Sf.CreateStage(name, ifNotExist: Sql.IfNotExists(true));
        statsBuilder.Add(CreateStatWithTermination(createStage));
        ctx.ContainsExportStage = true;
    }

    /// <summary>
    /// Collects the <c>.SET SEPARATOR</c> wrappers between the export and its
    /// bound select together with the delimiter they set. A separator whose
    /// literal cannot be used as a delimiter clears both.
    /// </summary>
    private static (
        string Delimiter,
        List<TdsStatementSColon> Separators)
        FindSeparatorsBeforeBoundSelect(
            IReadOnlyList<TdsStatementSColon> statsList,
            int exportIndex,
            TdsStatementSColon boundSelectWrapper)
    {
        string delimiter = null;
        var separators = new List<TdsStatementSColon>();

        // Starts just after the export and stops at the bound select or at the end of the list.
        for (int scan = exportIndex + 1;
            scan < statsList.Count && !ReferenceEquals(statsList[scan], boundSelectWrapper);
            scan++)
        {
            if (statsList[scan].Statement is not TdsSeparator separator)
            {
                continue;
            }

            // Only a string-literal separator can supply a delimiter; any other separator, or a
            // rejected literal, resets both results. Example: SEPARATOR '|', then a non-literal
            // separator, then SEPARATOR ';' before the select gives ";" with only the ';' wrapper.
            // Without the last one, the result is null with an empty list.
            if (separator.ColumSeparator is { HasValue: true, Value: TdsNlString })
            {
                var parsed = BteqExportInfoBuilder.ParseSeparatorLiteral(separator);

                // Quotes, backslashes and `$` are not accepted as delimiters.
                if (parsed is { Length: > 0 } &&
                    !parsed.AsSpan().ContainsAny('\'', '\\', '$'))
                {
                    delimiter = parsed;
                    separators.Add(statsList[scan]);
                    continue;
                }
            }

            delimiter = null;
            separators.Clear();
        }

        return (delimiter, separators);
    }

    /// <summary>
    /// Whether the last separator of the pending export's block comes after
    /// the DEFAULTS statement and before the bound select.
    /// </summary>
    private static bool DelimiterComesFromSeparatorAfter(
        PendingBteqExport pending,
        IReadOnlyList<TdsStatementSColon> statsList,
        int defaultsIndex)
    {
        // With no block separators, any delimiter came from before the export, so a DEFAULTS
        // inside the block does clear it.
        if (pending.BlockSeparatorWrappers.Count == 0)
        {
            return false;
        }

        // Only the last block separator matters, since its delimiter is the one
        // FindSeparatorsBeforeBoundSelect returned.
        var lastSeparator = pending.BlockSeparatorWrappers[^1];

        for (int scan = defaultsIndex + 1; scan < statsList.Count; scan++)
        {
            // Reaching the select first means that separator sat before the DEFAULTS.
            if (ReferenceEquals(statsList[scan], pending.BoundSelectWrapper))
            {
                return false;
            }

            if (ReferenceEquals(statsList[scan], lastSeparator))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Finds the <c>.REPEAT</c> that follows the import, with its wrapper.
    /// Resolves to nulls when another import comes first or no repeat
    /// follows.
    /// </summary>
    private static (TdsRepeat, TdsStatementSColon) FindFollowingRepeat(
        IReadOnlyList<TdsStatementSColon> statsList,
        int importIndex)
    {
        // Statements of other kinds between the import and the repeat are stepped over.
        for (int scan = importIndex + 1; scan < statsList.Count; scan++)
        {
            switch (statsList[scan].Statement)
            {
                case TdsRepeat repeat:
                    return (repeat, statsList[scan]);
                // An import reset matches this case too and ends the search.
                case TdsImport:
                    // Another import starts before any repeat.
                    return (null, null);
                default:
                    continue;
            }
        }

        return (null, null);
    }

    /// <summary>
    /// The consumed mark set here is what MarkBteqNoOpRepeats checks later.
    /// </summary>
    private static void ConsumeFollowingRepeat(
        TdsImport import,
        TdsRepeat repeat,
        TdsStatementSColon wrapper,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // When no repeat was found, the import simply keeps no repeat.
        if (repeat == null || wrapper == null)
        {
            return;
        }

        TdDecorations.SetBteqImportRepeat(import, ctx.ItemInstance, repeat);
        TdDecorations.MarkBteqRepeatConsumedByImport(wrapper, ctx.ItemInstance);
    }

    /// <summary>
    /// Resolve the layout that this import references by name, matching the
    /// collected layouts case-insensitively against the import's layout name.
    /// </summary>
    private static LayoutStatementInformation ResolveLayoutForImport(
        TdsMLImport import,
        IList<LayoutStatementInformation> layouts)
    {
        // Returns null when there are no layouts, no layout clause, or an empty name.
        var layoutName = import.CommonImport.ImportLayout?.LayoutName.Text;
        if (layouts == null || layouts.Count == 0 || string.IsNullOrEmpty(layoutName))
        {
            return null;
        }

        // The first match wins. Layouts whose node is not a TdsMLLayout never match.
        return layouts.FirstOrDefault(l =>
            l.Layout is TdsMLLayout tdsLayout &&
            tdsLayout.Layoutname.Text.Equals(layoutName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Resolve the label(s) whose names the import applies, compared
    /// case-insensitively.
    /// </summary>
    private static IEnumerable<DmlLabelInformation<ISqlTopLevelStatement>> ResolveLabelsForImport(
        TdsMLImport import,
        IList<DmlLabelInformation<ISqlTopLevelStatement>> labels)
    {
        // Returns null rather than an empty sequence when no labels exist.
        if (labels == null || labels.Count == 0)
        {
            return null;
        }

        // A null CommonImport gives an empty name set, so no label matches.
        var importLabelNames = import.CommonImport?.GetApplyDmlNames() ?? new HashSet<string>();

        // Deferred Where: the filter runs each time the result is enumerated.
        return labels.Where(label =>
            importLabelNames.Any(name => name.Equals(label.GetLabelName(), StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// For every statement under the labels, saves the TdQuery decoration and
    /// marks the statements that are not supported import DMLs.
    /// </summary>
    private static void SaveTdQueryDecoration(
        IList<DmlLabelInformation<ISqlTopLevelStatement>> labels,
        T12ScriptsToSnowTransformerContext ctx)
    {
        if (labels == null)
        {
            return;
        }

        foreach (var label in labels)
        {
            foreach (var statement in label.Statements)
            {
                // An unsupported DML is flagged but still gets the TdQuery decoration.
                if (!IsSupportedInsertStatement(statement))
                {
                    TdDecorations.SetImportDmlNotSupported(statement, ctx.ItemInstance);
                }

                Common.Decorations.SaveDecorationTdQuery(statement, ctx.ItemInstance);
            }
        }
    }

    /// <summary>
    /// Spreads the same reason to every node the failed import involves, so none of them is
    /// translated on its own.
    /// </summary>
    private static void MarkImportAndRelatedNodesAsNotTransformed(
        TdsMLImport import,
        TdsImportInformation importInformation,
        T12ScriptsToSnowTransformerContext ctx)
    {
        var reason = importInformation.InvalidTranslationReason;
        TdDecorations.MarkImportScriptAsNotTransformed(import, ctx.ItemInstance, reason);

        // Without a resolved layout, only the import and the label nodes are marked.
        if (importInformation.Layout != null)
        {
            var layout = importInformation.Layout;
            TdDecorations.MarkImportScriptAsNotTransformed(layout.Layout, ctx.ItemInstance, reason);
            foreach (var item in layout.Fields)
            {
                TdDecorations.MarkImportScriptAsNotTransformed(item.OriginalNode, ctx.ItemInstance, reason);
            }
            if (layout.TableLayout is { } tableLayout)
            {
                TdDecorations.MarkImportScriptAsNotTransformed(tableLayout.OriginalNode, ctx.ItemInstance, reason);
            }
        }

        foreach (var label in importInformation.DmlLabels)
        {
            foreach (var statement in label.Statements)
            {
                TdDecorations.MarkImportScriptAsNotTransformed(statement, ctx.ItemInstance, reason);
            }
            TdDecorations.MarkImportScriptAsNotTransformed(label.TdsLabel, ctx.ItemInstance, reason);
        }
    }

    /// <summary>
    /// Returns true for INSERT statements whose body is not a
    /// column-select form.
    /// </summary>
    private static bool IsSupportedInsertStatement(ISqlTopLevelStatement statement) =>
        statement is SqlInsertStatement insert &&
        !(insert.Body is SqlInsertIntoBody body && body.InsertBody.Value is TdInsertColumnsSelect);

    /// <summary>
    /// Create the import stage when needed, plus a PUT statement that stages
    /// the file on it.
    /// </summary>
    private void CreateStageAndPut(
        Compound node,
        TdsPathInformation pathInfo,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // A null path adds nothing, not even the stage.
        if (pathInfo == null)
        {
            return;
        }

        // The stage is added before the PUT, so the first PUT in the builder follows its CREATE
        // STAGE.
        MarkBashVariableReferenceIfNeeded(pathInfo, ctx);
        AddStageIfNeeded(statsBuilder, ctx);
        AddPutStatement(node, pathInfo, statsBuilder, ctx);
    }

    /// <summary>
    /// If the resolved file path contains Unix bash variables, mark the
    /// context so the marker comment can be rendered in the final SQL.
    /// </summary>
    private void MarkBashVariableReferenceIfNeeded(TdsPathInformation pathInfo, T12ScriptsToSnowTransformerContext ctx)
    {
        // The flag is only ever set to true here, never cleared.
        if (pathInfo.ContainsBashVariables)
        {
            ctx.T12ToSnowReplacerContext.HasBashVariableReference = true;
        }
    }

    /// <summary>
    /// Add a CREATE STAGE statement the first time one is needed so the
    /// later PUT lands on a known target.
    /// </summary>
    private void AddStageIfNeeded(
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Within this class the flag is set only here, together with the CREATE STAGE. MultiLoad
        // and BTEQ imports both come through CreateStageAndPut and so share one stage.
        if (ctx.ContainsPutStatement)
        {
            return;
        }

        var name = Sql.SimpleName(Sql.Ident(StageName));
        var createStage = Sf.CreateStage(name, ifNotExist: Sql.IfNotExists(true));
        var statWithTermination = CreateStatWithTermination(createStage);

        statsBuilder.Add(statWithTermination);
        ctx.ContainsPutStatement = true;
    }

    private void AddPutStatement(
        Compound node,
        TdsPathInformation pathInfo,
        ISequenceBuilder<IScriptStat> statsBuilder,
        T12ScriptsToSnowTransformerContext ctx)
    {
        var put = (SfPut)CreatePutWithEwiComments(node, pathInfo, ctx);
        var statWithTermination = CreateStatWithTermination(put);
        statsBuilder.Add(statWithTermination);
    }

    private SqlCompound CreatePutWithEwiComments(
        Compound node,
        TdsPathInformation pathInfo,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // The stage reference is built from StageName with an @ prefix, so it always names the
        // stage AddStageIfNeeded creates.
        var put = (SqlCompound)Sf.Put(pathInfo.PutPathExpression, Sf.AtName((SqlIdent)("@" + StageName)));

        // With local variables the PUT is wrapped twice: first with the local-variable issue, then
        // with the needs-translation issue that every PUT gets.
        if (pathInfo.ContainsLocalVariables)
        {
            put = NodeCommentsUtils.CommentOutSqlNodeWithEwi(
                put,
                node,
                ctx,
                IssueName.LocalVariablesInPutStatement,
                new[] { "PUT" });
        }

        return NodeCommentsUtils.CommentOutSqlNodeWithEwi(
            put,
            node,
            ctx,
            IssueName.BteqImportOrExportNeedsTranslation,
            new[] { "PUT" });
    }

    /// <summary>
    /// Every statement this class adds to statsBuilder is wrapped here.
    /// </summary>
    private IScriptStat CreateStatWithTermination(IScriptTopLevelElement statement) =>
        Sfs.StatWithTermination(statement, true);

    /// <summary>
    /// A file export prepared at its <c>EXPORT</c> statement, decorated once
    /// its bound select is reached.
    /// </summary>
    private sealed record PendingBteqExport(
        TdsExportFile Export,
        TdsStatementSColon ExportWrapper,
        ISqlSelect BoundSelect,
        TdsStatementSColon BoundSelectWrapper,
        string ActiveSeparator,
        TdsStatementSColon SeparatorWrapper,
        IReadOnlyList<TdsStatementSColon> BlockSeparatorWrappers,
        string NullString);
}
