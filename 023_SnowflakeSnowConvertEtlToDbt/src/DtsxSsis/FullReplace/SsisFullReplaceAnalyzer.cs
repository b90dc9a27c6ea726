/*
 * Decides, for each data-flow destination in an SSIS package, whether an Execute SQL task that
 * empties the same table (a TRUNCATE TABLE or an unfiltered DELETE) can be treated as part of a
 * full-replace load. Analyze first registers the package's connection managers, then builds the
 * direct-predecessor pairs. It then runs a census that walks the control flow and every event
 * handler, collecting emptying statements, writers, destinations, component reads, parent links
 * and disabled flags into one CensusResult. RegisterDestinations passes each destination through
 * the ordered gates in Decide and records a decision code, a detail and any suppression plans in
 * an SsisFullReplaceIndex. Table names become SsisResolvedTableIdentity values: missing server and
 * database parts are filled from the connection manager service, which is why connection managers
 * must be registered before the census.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

/// <summary>
/// Exported through MEF; the three collaborators arrive through the importing constructor, and a
/// null for any of them throws there.
/// </summary>
[Export(typeof(ISsisFullReplaceAnalyzer))]
public sealed class SsisFullReplaceAnalyzer : ISsisFullReplaceAnalyzer
{
    /// <summary>
    /// Emptying means one plain TRUNCATE or an unfiltered DELETE of a resolved table. ReadOnly
    /// means SELECTs only. Writer means a write whose target resolved. Opaque covers everything
    /// else, with a detail string giving the reason.
    /// </summary>
    private enum SqlKind { Emptying, ReadOnly, Writer, Opaque }
    /// <summary>
    /// Used both as the operation text of an emptying classification and as the prefix when a batch
    /// statement is rebuilt.
    /// </summary>
    private const string TruncateDisplay = "TRUNCATE TABLE";
    /// <summary>
    /// Operation text for a single DELETE, while batch entries are rebuilt with DeleteFromCommand
    /// so the stored text reads as a complete statement.
    /// </summary>
    private const string DeleteDisplay = "DELETE";
    private const string DeleteFromCommand = "DELETE FROM";
    /// <summary>
    /// PlansFor chooses this warning or DeleteWarning by the task's IsDelete flag.
    /// </summary>
    private const string TruncateWarning = "Other database-side effects of the original statement are not reproduced.";
    private const string DeleteWarning = "DELETE triggers and other database-side effects of the original statement are not reproduced.";
    /// <summary>
    /// Appended only when the reset table matched the destination under the default-schema
    /// assumption and not exactly.
    /// </summary>
    private const string DefaultSchemaWarning = "One of the names omitted the schema, so it was matched as dbo on the same connection; verify the default schema of the connecting login.";
    /// <summary>
    /// AccessMode is compared as text; this value is also assumed when a source component has no
    /// AccessMode property.
    /// </summary>
    private const string TableAccessMode = "0";
    /// <summary>
    /// The only other access mode ComponentReads accepts; any other mode yields null reads.
    /// </summary>
    private const string SqlCommandAccessMode = "2";
    /// <summary>
    /// Captures a write target of up to four dot-separated parts after UPDATE, INSERT INTO, MERGE
    /// INTO or DELETE FROM. Each part is bracketed, double-quoted or a bare identifier, and the
    /// part after a dot may be empty. For example, "INSERT INTO Sales..Orders" captures
    /// "Sales..Orders". IgnorePatternWhitespace lets the pattern span lines.
    /// </summary>
    private static readonly Regex KnownWriteTargetRegex = new(@"\b(?:UPDATE|INSERT\s+INTO|MERGE\s+INTO|DELETE\s+FROM)\s+
(?<target>
  (?:\[[^\]]+\]|""[^""]+""|[A-Za-z_#$@][A-Za-z0-9_#$@]*)
  (?:\s*\.\s*(?:\[[^\]]+\]|""[^""]+""|[A-Za-z_#$@][A-Za-z0-9_#$@]*)?){0,3}
)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);
    /// <summary>
    /// A source or lookup command matching any of these keywords is given no known reads, because
    /// the tables it touches cannot be listed from its text.
    /// </summary>
    private static readonly Regex UnknownReadRegex = new(@"\b(?:EXEC|EXECUTE|SP_EXECUTESQL|OPENQUERY|OPENROWSET|OPENDATASOURCE)\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ISsisConnectionManagerService connectionManagerService;
    private readonly ILogger logger;
    [ImportingConstructor]
    public SsisFullReplaceAnalyzer(IEtlSqlProcessor sqlProcessor, ISsisConnectionManagerService connectionManagerService, ILogger logger)
    { ArgumentNullException.ThrowIfNull(sqlProcessor); ArgumentNullException.ThrowIfNull(connectionManagerService); ArgumentNullException.ThrowIfNull(logger); this.sqlProcessor = sqlProcessor; this.connectionManagerService = connectionManagerService; this.logger = logger; }

    /// <summary>
    /// packagePath and the package DTSID scope all connection-manager lookups, and when either is
    /// empty no connection managers are registered. The returned index is never null.
    /// </summary>
    public SsisFullReplaceIndex Analyze(DtsxExecutable package, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath)
    {
        ArgumentNullException.ThrowIfNull(package); ArgumentNullException.ThrowIfNull(definitions);
        // The index exists before any analysis, so it is returned even when a later step throws.
        // Its callback captures package and definitions so the index can later re-fingerprint a
        // task by its ref id.
        var index = new SsisFullReplaceIndex(taskRefId => Recompute(package, definitions, taskRefId));
        try
        {
            // An empty id makes RegisterPackageConnectionManagers register nothing, so later
            // identities get no server or catalog from connection managers.
            var packageDtsId = package.DTSID.Value.AsString() ?? string.Empty;
            // Must run before Census, because FinishIdentity reads server names and initial
            // catalogs through the same service.
            RegisterPackageConnectionManagers(package, packageDtsId, packagePath);
            var directPairs = SsisFullReplaceDirectPairIndex.Build(package);
            var census = Census(package, definitions, packagePath, packageDtsId);
            // Component reads are registered before destinations, so the index holds them by the
            // time decisions are registered.
            index.RegisterComponentReads(census.ComponentReads);
            RegisterDestinations(index, census, directPairs);
        }
        catch (Exception e) { logger.LogWarning(e, "Full-replace analysis failed closed for {Package}", packagePath); }
        return index;
    }

    /// <summary>
    /// Registers each connection manager under two package-scoped keys, its DTSID and its RefId. A
    /// component or task can name a connection by either form and still be found.
    /// </summary>
    private void RegisterPackageConnectionManagers(DtsxExecutable package, string packageDtsId, string packagePath)
    {
        if (string.IsNullOrEmpty(packagePath) || string.IsNullOrEmpty(packageDtsId)) return;
        foreach (var connectionManager in package.ConnectionManagers)
        {
            var dtsId = connectionManager.DTSID.Value.AsString();
            if (!string.IsNullOrEmpty(dtsId)) connectionManagerService.TryAddConnectionManager(SsisConnectionManagerKeys.PackageScoped(packagePath, packageDtsId, dtsId), connectionManager);
            var refId = connectionManager.RefId.Value?.Value.AsString();
            if (!string.IsNullOrEmpty(refId)) connectionManagerService.TryAddConnectionManager(SsisConnectionManagerKeys.PackageScoped(packagePath, packageDtsId, refId), connectionManager);
        }
    }

    /// <summary>
    /// Returns null when there are no executables, no executable has the ref id (compared
    /// case-insensitively), or the command text is not a literal. Otherwise it returns the
    /// command's source kind and fingerprint, from the first matching executable in walk order.
    /// </summary>
    private (SsisExecuteSqlSourceKind, string)? Recompute(DtsxExecutable package, IReadOnlyList<EtlVariableDefinition> definitions, string taskRefId)
    {
        if (!package.Executables.HasValue) return null;
        foreach (var executable in DtsxExecutableWalker.WalkAll(package.Executables.Value.Executables))
        {
            if (!string.Equals(executable.RefId.Value.AsString(), taskRefId, StringComparison.OrdinalIgnoreCase)) continue;
            var resolution = SsisExecuteSqlCommandResolver.Resolve(executable, definitions);
            return resolution.LiteralText is null ? null : (resolution.Kind, SsisExecuteSqlCommandResolver.Fingerprint(resolution.LiteralText));
        }
        return null;
    }

    /// <summary>
    /// WalkMain fills the parent map and both disabled sets first. They are attached to the result
    /// before the event-handler census runs, and AncestorBlocked reads them later in Decide.
    /// </summary>
    private CensusResult Census(DtsxExecutable package, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId)
    {
        var result = new CensusResult();
        if (!package.Executables.HasValue) return result;
        var parents = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        var disabled = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var disabledExpression = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Top-level executables get a null parent, so they never appear as keys in the parent map.
        WalkMain(package.Executables.Value.Executables, null, definitions, packagePath, packageDtsId, parents, disabled, disabledExpression, result);
        result.Parents = parents; result.Disabled = disabled; result.DisabledExpression = disabledExpression;
        CensusEventHandlers(package, definitions, packagePath, packageDtsId, result);
        return result;
    }

    /// <summary>
    /// Recursive depth-first walk of the main control flow. Every executable with a ref id gets its
    /// parent link and disabled flags recorded, whether or not it is classified.
    /// </summary>
    private void WalkMain(Sequence<DtsxControlFlowExecutable> executables, string? parentRefId, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, Dictionary<string, string> parents, HashSet<string> disabled, HashSet<string> disabledExpression, CensusResult result)
    {
        foreach (var executable in executables)
        {
            var refId = executable.RefId.Value.AsString();
            if (refId is null) continue;
            if (parentRefId is not null) parents[refId] = parentRefId;
            // Static Disabled flag; AncestorBlocked checks it only on ancestors of a data flow.
            if (executable.IsDisabled()) disabled.Add(refId);
            // A Disabled property expression means the enabled state is decided at run time, so it
            // is tracked separately and also blocks descendants.
            if (executable.PropertyExpressions.ToPropertyExpressionDictionary().ContainsKey("Disabled")) disabledExpression.Add(refId);
            var type = executable.ExecutableType.Value.AsString();
            // Falls back to CreationName when ExecutableType is empty, so both ways a task type
            // can be stored are recognised.
            if (string.IsNullOrEmpty(type) && executable.CreationName.HasValue) type = executable.CreationName.Value.Value.AsString();
            // A disabled executable contributes no emptying statements, writers or destinations,
            // but its children are still walked and later blocked through AncestorBlocked.
            if (!executable.IsDisabled())
            {
                // One bad executable is logged and skipped, so the rest of the census still
                // completes.
                try { ClassifyExecutable(executable, type, definitions, packagePath, packageDtsId, result); }
                catch (Exception e) { logger.LogWarning(e, "Full-replace census skipped executable {Executable}", refId); }
            }
            // Children record this executable as their parent, which gives the chain that
            // AncestorBlocked climbs.
            foreach (var child in executable.Executables) WalkMain(child.Executables, refId, definitions, packagePath, packageDtsId, parents, disabled, disabledExpression, result);
        }
    }

    /// <summary>
    /// Only data flows and Execute SQL tasks feed the census; every other executable type adds
    /// nothing.
    /// </summary>
    private void ClassifyExecutable(DtsxControlFlowExecutable executable, string? type, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, CensusResult result)
    {
        if (type == "Microsoft.Pipeline") CensusDataFlow(executable, definitions, packagePath, packageDtsId, result);
        else if (type == "Microsoft.ExecuteSQLTask") CensusExecuteSql(executable, definitions, packagePath, packageDtsId, result);
    }

    /// <summary>
    /// Records an Execute SQL task either as one or more emptying statements or as a writer of the
    /// tables it modifies. Read-only SQL leaves no trace.
    /// </summary>
    private void CensusExecuteSql(DtsxControlFlowExecutable executable, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, CensusResult result)
    {
        var taskRefId = executable.RefId.Value.AsString() ?? string.Empty;
        var resolution = SsisExecuteSqlCommandResolver.Resolve(executable, definitions);
        var sqlTaskData = executable.GetSqlTaskData();
        // Computed before the literal check and stored on every emptying entry, so Decide can
        // reject a reset that is not a fixed, parameter-free command.
        var staticFailure = StaticCommandFailure(executable, resolution, sqlTaskData);
        // A command without literal text contributes neither emptying statements nor writers.
        if (resolution.LiteralText is null) return;
        AstSource parsed;
        try { parsed = sqlProcessor.ParseSqlQueryWithoutSemantics(resolution.LiteralText, "full-replace.sql"); }
        catch (Exception e)
        {
            logger.LogWarning(e, "Full-replace parse failed for executable {Executable}", taskRefId);
            // Unparsed text still records any write targets the pattern can find.
            foreach (Match match in KnownWriteTargetRegex.Matches(resolution.LiteralText))
                if (IdentityFromQualifiedName(match.Groups["target"].Value, ConnectionId(sqlTaskData), packageDtsId, packagePath) is { } identity) result.Writers.Add(new(taskRefId, identity));
            return;
        }
        if (parsed?.Root is null) return;
        var connectionId = ConnectionId(sqlTaskData);
        // A batch of reset statements is tried first. Each statement becomes its own emptying
        // entry that shares the fingerprint of the whole command.
        var resetBatch = ClassifyResetBatch(parsed.Root, connectionId, packageDtsId, packagePath);
        if (resetBatch is not null)
        {
            var fingerprint = SsisExecuteSqlCommandResolver.Fingerprint(resolution.LiteralText);
            var allStatements = resetBatch.Select(reset => reset.Item4).ToList();
            // For "TRUNCATE TABLE a; DELETE FROM b;" this adds two entries, with indexes 0 and 1,
            // each holding both rebuilt statement texts.
            for (var i = 0; i < resetBatch.Count; i++) result.Emptying.Add(new(taskRefId, resolution.Kind, resetBatch[i].Item1, resetBatch[i].Item2, resetBatch[i].Item3, fingerprint, staticFailure, i, allStatements));
            return;
        }
        // Reached for single statements and for any batch that is not purely resets.
        var classification = ClassifySql(parsed.Root, connectionId, packageDtsId, packagePath);
        if (classification.Kind == SqlKind.Emptying && classification.Table is not null && classification.Operation is not null)
        {
            result.Emptying.Add(new(taskRefId, resolution.Kind, classification.Table, classification.Operation, classification.IsDelete, SsisExecuteSqlCommandResolver.Fingerprint(resolution.LiteralText), staticFailure));
        }
        else if (classification.Kind != SqlKind.ReadOnly)
        {
            foreach (var table in FindKnownWriterTables(parsed.Root, resolution.LiteralText, connectionId, packageDtsId, packagePath))
                result.Writers.Add(new(taskRefId, table));
        }
    }

    /// <summary>
    /// Scans the first pipeline payload of a data flow. It records destinations, treats
    /// destinations and OLE DB Command components as writers, and records what source and lookup
    /// components read.
    /// </summary>
    private void CensusDataFlow(DtsxControlFlowExecutable executable, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, CensusResult result)
    {
        var dataFlowRefId = executable.RefId.Value.AsString() ?? string.Empty;
        DtsxPipeline? pipeline = null;
        foreach (var data in executable.ObjectData) if (data is DtsxPipeline p) { pipeline = p; break; }
        if (pipeline is null) return;
        foreach (var component in pipeline.Components.Components)
        {
            var classId = component.ComponentClassID.Value.AsString() ?? string.Empty;
            var componentRefId = component.RefId.Value?.Value.AsString() ?? string.Empty;
            // These five destination classes are recorded, but only OLE DB destinations can pass
            // Decide.
            if (classId is "Microsoft.OLEDBDestination" or "Microsoft.SSISOracleDst" or "Microsoft.ExcelDestination" or "Microsoft.FlatFileDestination" or "Microsoft.RawDestination")
            {
                var connectionId = ComponentConnectionId(component);
                string? fromEntry = null; var resolutionDetail = "UnresolvedDestination";
                // The resolver sets both the literal name and the detail. Other destinations read
                // TableName, or OpenRowset when TableName is absent, and keep the
                // "UnresolvedDestination" detail.
                if (classId == "Microsoft.OLEDBDestination") SsisDestinationTableResolver.TryResolveLiteralTable(component, definitions, out fromEntry, out resolutionDetail);
                else fromEntry = ReadProperty(component, "TableName") ?? ReadProperty(component, "OpenRowset");
                var table = IdentityFromQualifiedName(fromEntry, connectionId, packageDtsId, packagePath);
                var relation = SsisDbtOutputRelationResolver.Predict(fromEntry);
                // Recorded even when the table is unresolved, so Decide can still return a reason
                // code for it.
                result.Destinations.Add(new(dataFlowRefId, componentRefId, classId, table, relation, resolutionDetail));
                // Every resolved destination is also a writer. Decide skips the destination's own
                // component ref id when it looks for a second writer.
                if (table is not null) result.Writers.Add(new(componentRefId, table));
            }
            else if (classId is "Microsoft.OLEDBSource" or "Microsoft.DataReaderSourceAdapter" or "Microsoft.ADONETSource" or "Microsoft.Lookup")
            {
                var reads = ComponentReads(component, classId, packageDtsId, packagePath);
                // A component whose reads cannot be fully determined is left out of the map
                // entirely.
                if (reads is not null) result.ComponentReads[componentRefId] = reads;
            }
            else if (classId == "Microsoft.OLEDBCommand")
            {
                var sql = ReadProperty(component, "SqlCommand");
                // Parameter markers are replaced before parsing. A component without an SqlCommand
                // property passes null to AnalyzeParsed.
                var commandAnalysis = OleDbCommandSqlAnalyzer.AnalyzeParsed(sql is null ? null : sqlProcessor.ParseSqlQueryWithoutSemantics(OleDbCommandSqlAnalyzer.ReplaceParameterMarkers(sql), "full-replace-command.sql"));
                var targetName = commandAnalysis.TargetName;
                // When the analyzer gives no target name, one is built as schema.table, or as the
                // bare table name when there is no schema.
                if (string.IsNullOrEmpty(targetName)) targetName = commandAnalysis.SchemaName is null ? commandAnalysis.TableName : commandAnalysis.SchemaName + "." + commandAnalysis.TableName;
                var identity = IdentityFromQualifiedName(targetName, ComponentConnectionId(component), packageDtsId, packagePath);
                // Counts as a writer only when the target resolves and the analysis found a table
                // name.
                if (identity is not null && !string.IsNullOrEmpty(commandAnalysis.TableName)) result.Writers.Add(new(componentRefId, identity));
            }
        }
    }

    /// <summary>
    /// Returns every table a source or lookup reads, or null when any part of that set cannot be
    /// known. A null here is different from an empty list.
    /// </summary>
    private IReadOnlyList<SsisResolvedTableIdentity>? ComponentReads(DtsxComponent component, string classId, string packageDtsId, string packagePath)
    {
        var connectionId = ComponentConnectionId(component);
        string? command;
        // Lookups always take their SqlCommand and skip the access-mode check.
        if (classId == "Microsoft.Lookup") command = ReadProperty(component, "SqlCommand");
        else
        {
            var accessMode = ReadProperty(component, "AccessMode") ?? TableAccessMode;
            if (accessMode == TableAccessMode)
            {
                // OpenRowset takes precedence over TableOrViewName. A table-mode source reads
                // exactly one table, or null when its name does not resolve.
                var table = ReadProperty(component, "OpenRowset") ?? ReadProperty(component, "TableOrViewName");
                var identity = IdentityFromQualifiedName(table, connectionId, packageDtsId, packagePath);
                return identity is null ? null : [identity];
            }
            if (accessMode != SqlCommandAccessMode) return null;
            command = ReadProperty(component, "SqlCommand");
        }
        // A blank command, or one containing dynamic or remote execution keywords, gives null.
        if (string.IsNullOrWhiteSpace(command) || UnknownReadRegex.IsMatch(command)) return null;
        Zenletia.Common.AST.AstSource parsed;
        try { parsed = sqlProcessor.ParseSqlQueryWithoutSemantics(OleDbCommandSqlAnalyzer.ReplaceParameterMarkers(command), "full-replace-source.sql"); }
        catch (Exception e) { logger.LogWarning(e, "Full-replace source parse failed for component {Component}", component.RefId.Value?.Value.AsString()); return null; }
        // Table-valued functions and statements the parser marked as errors make the read set
        // unknowable.
        if (parsed?.Root is null || parsed.Root.DescendentCompounds(false).Any(compound => compound is SqlTableFunctionFactor || (compound is TSqlsStat && compound.IsError))) return null;
        // Every top-level statement must be a SELECT. An empty batch also gives null.
        var statements = TopLevelStatements(parsed.Root); if (statements.Count == 0 || statements.Any(statement => !IsSelect(statement))) return null;
        var reads = new List<SsisResolvedTableIdentity>();
        // Every single-table reference anywhere in the tree is collected. If even one fails to
        // resolve, the whole result becomes null rather than a partial list.
        foreach (var table in parsed.Root.DescendentCompounds(false).OfType<ISqlSingleTableReference>())
        {
            var identity = IdentityFromName(table.GetBaseTableName(), connectionId, packageDtsId, packagePath);
            if (identity is null) return null;
            reads.Add(identity);
        }
        return reads;
    }

    /// <summary>
    /// Runs the decision for each destination in census order and registers the outcome, whether or
    /// not the destination is eligible.
    /// </summary>
    private void RegisterDestinations(SsisFullReplaceIndex index, CensusResult census, SsisFullReplaceDirectPairIndex directPairs)
    {
        var aliasCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        // Counts predicted output aliases case-insensitively across all destinations. Two
        // destinations predicted to alias "orders" give a count of 2, and both are rejected in
        // Decide.
        foreach (var destination in census.Destinations) if (destination.Relation is not null) aliasCounts[destination.Relation.Alias] = aliasCounts.GetValueOrDefault(destination.Relation.Alias) + 1;
        foreach (var destination in census.Destinations)
        {
            var (code, detail, eligible) = Decide(destination, census, directPairs, aliasCounts);
            // Suppression plans are built only for a decision marked eligible and not Promoted;
            // every other outcome registers an empty list.
            IReadOnlyList<SsisEmptyingStatementSuppressionPlan> plans = code == SsisFullReplaceDecisionCode.Promoted ? [] : eligible ? PlansFor(destination, census) : [];
            index.Register(destination.DataFlowRefId, destination.ComponentRefId, new(code, detail, destination.DataFlowRefId, destination.ComponentRefId), destination.Table, destination.Relation, plans, eligible);
        }
    }

    /// <summary>
    /// Applies ordered gates, where the first one that fails returns its code and detail with
    /// eligibility false. Passing every gate returns R01 "Preliminary" with eligibility true.
    /// </summary>
    private (SsisFullReplaceDecisionCode, string, bool) Decide(DestinationFact destination, CensusResult census, SsisFullReplaceDirectPairIndex directPairs, Dictionary<string, int> aliasCounts)
    {
        // Matches the destination against emptying statements by exact identity or under the
        // default-schema assumption.
        var statements = census.Emptying.Where(task => destination.Table is not null && ResetMatches(task.Table, destination.Table)).ToList();
        // R01 when the package has no emptying statements at all or the destination table is
        // unresolved. R04 when emptying statements exist but none of them target this table.
        if (statements.Count == 0) return census.Emptying.Count == 0 || destination.Table is null ? (SsisFullReplaceDecisionCode.R01, "NoEmptyingStatementForTarget", false) : (SsisFullReplaceDecisionCode.R04, "NoEmptyingTaskForSamePhysicalTable", false);
        var failing = statements.FirstOrDefault(task => task.StaticFailure is not null);
        // One non-static matching reset blocks the destination, and its reason, such as "Bindings"
        // or "DynamicCommand", becomes the detail.
        if (failing is not null) return (SsisFullReplaceDecisionCode.R02, failing.StaticFailure ?? "NotStatic", false);
        if (AncestorBlocked(destination.DataFlowRefId, census)) return (SsisFullReplaceDecisionCode.R02, "DisabledAncestor", false);
        if (destination.ClassId != "Microsoft.OLEDBDestination") return (SsisFullReplaceDecisionCode.R03, "NotOleDbDestination", false);
        if (destination.Table is null || destination.Relation is null) return (SsisFullReplaceDecisionCode.R03, destination.ResolutionDetail, false);
        if (aliasCounts.TryGetValue(destination.Relation.Alias, out var count) && count > 1) return (SsisFullReplaceDecisionCode.R05, "RelationCollision", false);
        // Batch entries count separately, so a batch that empties the same table twice fails this
        // gate.
        if (statements.Count != 1) return (SsisFullReplaceDecisionCode.R06, "MultipleEmptyingTasksForTarget", false);
        // The load needs a reset task paired directly with its data flow, and that task must be
        // the one emptying statement found above.
        if (!directPairs.TryGetResetTaskRefId(destination.DataFlowRefId, out var resetTaskRefId)) return (SsisFullReplaceDecisionCode.R06, "NoDirectResetLoadPair", false);
        if (!string.Equals(statements[0].TaskRefId, resetTaskRefId, StringComparison.OrdinalIgnoreCase)) return (SsisFullReplaceDecisionCode.R06, "DirectPredecessorDoesNotResetTarget", false);
        // Any other writer whose table could be the same one blocks the destination. Other
        // destinations, OLE DB Command components and writing Execute SQL tasks all count.
        if (census.Writers.Any(writer => !string.Equals(writer.RefId, destination.ComponentRefId, StringComparison.OrdinalIgnoreCase) && writer.Table.PotentiallyMatches(destination.Table))) return (SsisFullReplaceDecisionCode.R09, "SecondWriter", false);
        // Any writer found in an event handler blocks the destination, including a handler task
        // that empties the table.
        if (census.EventHandlerWriters.Any(writer => writer.Table.PotentiallyMatches(destination.Table))) return (SsisFullReplaceDecisionCode.R10, "WritingEventHandler", false);
        return (SsisFullReplaceDecisionCode.R01, "Preliminary", true);
    }

    /// <summary>
    /// Builds one plan per matching static emptying statement. For an eligible destination this is
    /// exactly one plan, because Decide already required a single matching statement with no static
    /// failure.
    /// </summary>
    private IReadOnlyList<SsisEmptyingStatementSuppressionPlan> PlansFor(DestinationFact destination, CensusResult census)
    {
        var plans = new List<SsisEmptyingStatementSuppressionPlan>();
        foreach (var task in census.Emptying)
        {
            if (destination.Table is null || !ResetMatches(task.Table, destination.Table) || task.StaticFailure is not null) continue;
            var warning = task.IsDelete ? DeleteWarning : TruncateWarning;
            // A match that held only under the default-schema assumption gets the extra schema
            // warning.
            if (!task.Table.Matches(destination.Table)) warning += " " + DefaultSchemaWarning;
            plans.Add(new(task.TaskRefId, task.SourceKind, task.Operation, task.Table.DisplayName, warning, task.Fingerprint, task.StatementIndex, task.BatchStatements));
        }
        return plans;
    }

    /// <summary>
    /// Accepts only a batch of two or more statements that are each a plain emptying
    /// TRUNCATE TABLE or DELETE. Returns null when the batch contains anything else,
    /// causing the caller to fall through to the single-statement classifier.
    /// </summary>
    private List<(SsisResolvedTableIdentity, string, bool, string)>? ClassifyResetBatch(ICompound root, string? connectionId, string packageDtsId, string packagePath)
    {
        // Only script units are treated as batches. Any other root falls through to
        // single-statement classification.
        if (root is not SnowFlake.Common.Script.Ast.IScriptUnit script) return null;
        var allStatements = script.GetStatements().OfType<IScriptStatWithTermination>()
            .Select(statement => statement.GetStat()).Where(statement => statement is not null).ToList();
        // Single-statement scripts return null here and are handled by ClassifySql, which also
        // accepts IF wrappers; this batch path does not.
        if (allStatements.Count < 2) return null;
        var result = new List<(SsisResolvedTableIdentity, string, bool, string)>();
        foreach (var statement in allStatements)
        {
            // Takes the name used for display: the only name of a single-name TRUNCATE, or a
            // DELETE's table name when it is an SqlName.
            var qualifiedName = statement is SqlTruncateTableStatement trunc && trunc.Names is { Count: 1 }
                ? trunc.Names[0]
                : statement is SqlDelete del ? del.GetTableName() as SqlName
                : null;
            if (qualifiedName is null || statement is not ICompound core) return null;
            // Runs the full single-statement rules, so options, WHERE, USING, TOP, OUTPUT or FROM
            // on any statement reject the whole batch.
            var coreClassification = ClassifyCoreStatement(core, connectionId, packageDtsId, packagePath);
            if (coreClassification is null || coreClassification.Kind != SqlKind.Emptying
                || coreClassification.Table is null || coreClassification.Operation is null) return null;
            var operationDisplay = coreClassification.IsDelete ? DeleteFromCommand : TruncateDisplay;
            // The stored text is rebuilt from the parsed name rather than copied from the source,
            // for example "TRUNCATE TABLE " + fully qualified name + ";".
            result.Add((coreClassification.Table, coreClassification.Operation, coreClassification.IsDelete, operationDisplay + " " + qualifiedName.GetName(NameFormat.FullyQualified) + ";"));
        }
        return result;
    }

    /// <summary>
    /// A reset matches either exactly or under the default-schema assumption; PlansFor tells the
    /// two apart to decide whether to add the schema warning.
    /// </summary>
    private static bool ResetMatches(SsisResolvedTableIdentity reset, SsisResolvedTableIdentity destination) =>
        reset.Matches(destination) || reset.MatchesAssumingDefaultSchema(destination);

    private SqlClassification ClassifySql(ICompound root, string? connectionId, string packageDtsId, string packagePath)
    {
        var statements = TopLevelStatements(root);
        // A multi-statement batch is ReadOnly only when every top-level statement is a SELECT.
        // Zero statements or any write gives Opaque "MixedBatch".
        if (statements.Count != 1) return statements.Count > 0 && statements.All(IsSelect) ? SqlClassification.ReadOnly() : SqlClassification.Opaque("MixedBatch");
        var statement = statements[0];
        if (statement is SqlIfStatement ifStatement) return ClassifyWrapper(ifStatement, connectionId, packageDtsId, packagePath);
        return ClassifyCoreStatement(statement, connectionId, packageDtsId, packagePath);
    }

    /// <summary>
    /// Accepts only an IF without ELSE IF or ELSE whose body is a single emptying statement guarded
    /// by an existence test on that same table. Anything else is Opaque "UnsupportedIf".
    /// </summary>
    private SqlClassification ClassifyWrapper(SqlIfStatement ifStatement, string? connectionId, string packageDtsId, string packagePath)
    {
        if (ifStatement.ElseIf.Count > 0 || ifStatement.Else.HasValue || ifStatement.Statements.Count != 1) return SqlClassification.Opaque("UnsupportedIf");
        var body = ifStatement.Statements[0];
        if (body is null) return SqlClassification.Opaque("UnsupportedIf");
        var emptying = ClassifyCoreStatement(body, connectionId, packageDtsId, packagePath);
        if (emptying.Kind != SqlKind.Emptying || emptying.Table is null) return SqlClassification.Opaque("UnsupportedIf");
        return WrapperConditionMatches(ifStatement.ConditionalExpression, emptying.Table, connectionId, packageDtsId, packagePath) ? emptying : SqlClassification.Opaque("UnsupportedIf");
    }

    /// <summary>
    /// Each flag is set when any node anywhere in the condition has the shape, regardless of where
    /// it sits in the condition.
    /// </summary>
    private bool WrapperConditionMatches(ICompound condition, SsisResolvedTableIdentity emptyingTable, string? connectionId, string packageDtsId, string packagePath)
    {
        var objectId = false;
        var sqlServerExists = condition is TSqlIfExists;
        var negated = false;
        SsisResolvedTableIdentity? guardTable = null;
        foreach (var compound in condition.DescendentCompounds(false))
        {
            if (compound is TSqlIfExists) sqlServerExists = true;
            if (compound is SqlNot) negated = true;
            if (compound is SqlName name && string.Equals(name.GetName(NameFormat.None), "OBJECT_ID", StringComparison.OrdinalIgnoreCase)) objectId = true;
        }
        // The guard table comes from the first string or Unicode literal that resolves to an
        // identity. A literal that fails to resolve leaves the search open for the next one.
        foreach (var atom in condition.DescendentAtoms(false)) if (atom is SqlLiteral literal && literal.Kind is Miberia.AnsiSql.AST.LiteralKind.String or Miberia.AnsiSql.AST.LiteralKind.UnicodeString && guardTable is null) guardTable = IdentityFromQualifiedName(literal.Text, connectionId, packageDtsId, packagePath);
        // Accepts a non-negated IF EXISTS ... OBJECT_ID or a negated OBJECT_ID test without EXISTS, and only when the guarded
        // name resolves to exactly the emptied table; any other guard leaves the task opaque.
        return sqlServerExists && !negated && objectId && guardTable is not null && guardTable.Matches(emptyingTable) || !sqlServerExists && negated && objectId && guardTable is not null && guardTable.Matches(emptyingTable);
    }

    /// <summary>
    /// Classifies one statement. Only a plain TRUNCATE or an unfiltered, unmodified DELETE of a
    /// resolvable table counts as emptying.
    /// </summary>
    private SqlClassification ClassifyCoreStatement(ICompound statement, string? connectionId, string packageDtsId, string packagePath)
    {
        if (statement is SqlTruncateTableStatement truncate)
        {
            // TRUNCATE options or more than one name make the statement opaque rather than
            // emptying.
            if (truncate.Options.Count > 0 || truncate.Names.Count != 1) return SqlClassification.Opaque("TruncateOptions");
            var table = IdentityFromName(truncate.Names[0], connectionId, packageDtsId, packagePath);
            return table is null ? SqlClassification.Opaque("UnresolvedTruncate") : SqlClassification.Emptying(table, TruncateDisplay, isDelete: false);
        }
        if (statement is SqlDelete delete)
        {
            // A filtered DELETE removes only some rows, so at most it counts as a writer of its
            // target.
            if (delete.Where.HasValue || delete.Using.HasValue) return WriterOrOpaque(delete, connectionId, packageDtsId, packagePath, "DeleteHasWhere");
            // In T-SQL, TOP, OUTPUT or a FROM clause turns a DELETE into a writer or an opaque
            // statement as well.
            if (delete is TSqlDelete sql && (sql.TopClause.HasValue || sql.OutputClause.HasValue || sql.FromClause.HasValue)) return WriterOrOpaque(delete, connectionId, packageDtsId, packagePath, "DeleteHasModifier");
            if (delete is SqlDeleteStatement plain && plain.FromClause.HasValue && delete is not TSqlDelete) return WriterOrOpaque(delete, connectionId, packageDtsId, packagePath, "DeleteHasFrom");
            var table = delete.GetTableName() is SqlName name ? IdentityFromName(name, connectionId, packageDtsId, packagePath) : null;
            return table is null ? SqlClassification.Opaque("UnresolvedDelete") : SqlClassification.Emptying(table, DeleteDisplay, isDelete: true);
        }
        if (statement is SqlUpdateStatement update) return WriterOrOpaque(update, connectionId, packageDtsId, packagePath, "Update");
        if (IsSelect(statement)) return SqlClassification.ReadOnly();
        // INSERT and MERGE are recognised by their runtime type name containing "Insert" or
        // "Merge", which covers dialect-specific node types.
        if (statement.GetType().Name.Contains("Insert", StringComparison.Ordinal) || statement.GetType().Name.Contains("Merge", StringComparison.Ordinal)) return WriterOrOpaque(statement, connectionId, packageDtsId, packagePath, "Write");
        return SqlClassification.Opaque("UnrecognizedSql");
    }

    /// <summary>
    /// Writer when the target name resolves to an identity, otherwise Opaque carrying the given
    /// detail.
    /// </summary>
    private SqlClassification WriterOrOpaque(ICompound statement, string? connectionId, string packageDtsId, string packagePath, string detail)
    {
        var target = WriteTargetName(statement);
        var identity = target is null ? null : IdentityFromName(target, connectionId, packageDtsId, packagePath);
        return identity is null ? SqlClassification.Opaque(detail) : SqlClassification.Writer(identity, detail);
    }

    /// <summary>
    /// Collects write targets from every node in the tree, then adds regex captures from the raw
    /// text.
    /// </summary>
    private List<SsisResolvedTableIdentity> FindKnownWriterTables(ICompound root, string literalText, string? connectionId, string packageDtsId, string packagePath)
    {
        var result = new List<SsisResolvedTableIdentity>();
        foreach (var compound in root.DescendentCompounds(false))
        {
            var target = WriteTargetName(compound);
            if (target is null) continue;
            var identity = IdentityFromName(target, connectionId, packageDtsId, packagePath);
            if (identity is not null) result.Add(identity);
        }
        foreach (Match match in KnownWriteTargetRegex.Matches(literalText))
        {
            var qualified = match.Groups["target"].Value;
            // Only captures with an empty dotted part are kept. "Sales..Orders" splits into
            // "Sales", "" and "Orders", so it passes and resolves through the double-dot branch,
            // while "dbo.Orders" is skipped.
            if (!qualified.Split('.').Any(string.IsNullOrWhiteSpace)) continue;
            var identity = IdentityFromQualifiedName(qualified, connectionId, packageDtsId, packagePath);
            if (identity is not null) result.Add(identity);
        }
        return result;
    }

    /// <summary>
    /// Extracts the target name for UPDATE with exactly one target, both INSERT body shapes, MERGE,
    /// single-name TRUNCATE and DELETE. Every other node gives null.
    /// </summary>
    private static SqlName? WriteTargetName(ICompound statement) => statement switch
    {
        SqlUpdateStatement { TargetTable.Count: 1 } update when update.TargetTable!.First is SqlUpdateTargetName name => name.NameTarget,
        SqlInsertStatement insert when insert.Body is SqlInsertIntoBody { InsertionTarget: SqlInsertionTargetName target } => target.InsertionTarget,
        SqlInsertStatement { Body: TSqlInsertBodyStatement { IntoBody.InsertionTarget: SqlInsertionTargetName tsql } } => tsql.InsertionTarget,
        SqlMergeStatement merge => merge.GetTargetTable(),
        SqlTruncateTableStatement { Names.Count: 1 } truncate => truncate.Names[0],
        SqlDelete delete => delete.GetTableName() as SqlName,
        _ => null
    };

    /// <summary>
    /// Maps a dotted name onto server, database, schema and table from the right, so a missing part
    /// stays null. More than four parts, or a blank input, gives null.
    /// </summary>
    private SsisResolvedTableIdentity? IdentityFromQualifiedName(string? qualified, string? connectionId, string packageDtsId, string packagePath)
    {
        if (string.IsNullOrWhiteSpace(qualified)) return null;
        // "db..table" omits the schema: "Sales..Orders" becomes database Sales, schema null, table
        // Orders, and "Srv.Sales..Orders" adds server Srv. A left side of three or more parts, or
        // a right side of more than one part, is rejected.
        var double_dot = qualified.IndexOf("..", StringComparison.Ordinal);
        if (double_dot >= 0)
        {
            var first = SsisNameUtilities.SplitQualifiedName(qualified[..double_dot]); var second = SsisNameUtilities.SplitQualifiedName(qualified[(double_dot + 2)..]);
            if (second.Length != 1 || first.Length is < 1 or > 2) return null;
            return first.Length == 1 ? FinishIdentity(null, first[0], null, second[0], connectionId, packageDtsId, packagePath) : FinishIdentity(first[0], first[1], null, second[0], connectionId, packageDtsId, packagePath);
        }
        var parts = SsisNameUtilities.SplitQualifiedName(qualified);
        string? server = null, database = null, schema = null, table;
        // "a.b.c" becomes database a, schema b, table c; "a" alone becomes just a table.
        if (parts.Length == 1) table = parts[0];
        else if (parts.Length == 2) { schema = parts[0]; table = parts[1]; }
        else if (parts.Length == 3) { database = parts[0]; schema = parts[1]; table = parts[2]; }
        else if (parts.Length == 4) { server = parts[0]; database = parts[1]; schema = parts[2]; table = parts[3]; }
        else return null;
        return FinishIdentity(server, database, schema, table, connectionId, packageDtsId, packagePath);
    }

    /// <summary>
    /// Rejects names with no parts or more than four, then goes through the same string path using
    /// the fully qualified form.
    /// </summary>
    private SsisResolvedTableIdentity? IdentityFromName(SqlName name, string? connectionId, string packageDtsId, string packagePath)
    {
        var count = name.Names.Count();
        return count is < 1 or > 4 ? null : IdentityFromQualifiedName(name.GetName(NameFormat.FullyQualified), connectionId, packageDtsId, packagePath);
    }

    /// <summary>
    /// Completes an identity using the connection. Server and database missing from the name are
    /// filled from the connection manager, and the connection id is normalised to the manager's
    /// DTSID when that manager is registered.
    /// </summary>
    private SsisResolvedTableIdentity FinishIdentity(string? server, string? database, string? schema, string table, string? connectionId, string packageDtsId, string packagePath)
    {
        var selector = CanonicalConnectionId(connectionId);
        var resolvedConnectionId = ResolveConnectionManagerId(selector, packageDtsId, packagePath);
        if (string.IsNullOrWhiteSpace(server) && selector is not null && connectionManagerService.TryGetServerName(selector, packageDtsId, packagePath, out var s)) server = s;
        if (string.IsNullOrWhiteSpace(database) && selector is not null && connectionManagerService.TryGetInitialCatalog(selector, packageDtsId, packagePath, out var d)) database = d;
        var trusted = true;
        // With no server in the end, the identity is trusted. Otherwise it is trusted only when
        // the connection manager's server equals it, ignoring square brackets and case. "[SRV1]"
        // on a connection to "srv1" is trusted, and an explicit server with no connection is not.
        // A server filled in from the connection always passes.
        if (!string.IsNullOrWhiteSpace(server)) trusted = selector is not null && connectionManagerService.TryGetServerName(selector, packageDtsId, packagePath, out var unresolved) && string.Equals(Unquote(server), Unquote(unresolved), StringComparison.OrdinalIgnoreCase);
        return new(server, database, schema, table, resolvedConnectionId, trusted);
    }

    /// <summary>
    /// Uses the registered manager's DTSID when one is found, otherwise keeps the id as given.
    /// </summary>
    private string? ResolveConnectionManagerId(string? connectionManagerId, string packageDtsId, string packagePath)
        => connectionManagerId is null ? null : CanonicalConnectionId(connectionManagerService.GetConnectionManager(connectionManagerId, packageDtsId, packagePath)?.DTSID.Value?.AsString()) ?? connectionManagerId;

    /// <summary>
    /// Blank ids become null, and a trailing ":external" is cut off case-insensitively, so
    /// "Conn1:external" becomes "Conn1".
    /// </summary>
    private static string? CanonicalConnectionId(string? connectionId)
        => string.IsNullOrWhiteSpace(connectionId) ? null : connectionId.EndsWith(":external", StringComparison.OrdinalIgnoreCase) ? connectionId[..^":external".Length] : connectionId;

    /// <summary>
    /// Looks at package-level handlers first, then the handlers of every executable the walker
    /// yields. Only writers are collected, into EventHandlerWriters.
    /// </summary>
    private void CensusEventHandlers(DtsxExecutable package, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, CensusResult result)
    {
        CensusHandlerWriters(package.EventHandlers, definitions, packagePath, packageDtsId, result);
        if (!package.Executables.HasValue) return;
        foreach (var executable in DtsxExecutableWalker.WalkAll(package.Executables.Value.Executables)) CensusHandlerWriters(executable.EventHandlers, definitions, packagePath, packageDtsId, result);
    }

    /// <summary>
    /// Unlike the main census, this ignores whether a command is static. Any emptying statement
    /// counts as a writer, and a parse failure is logged by the catch with no regex fallback.
    /// </summary>
    private void CensusHandlerWriters(Sequence<DtsxEventHandler> handlers, IReadOnlyList<EtlVariableDefinition> definitions, string packagePath, string packageDtsId, CensusResult result)
    {
        foreach (var handler in handlers)
        {
            if (!handler.Executables.HasValue) continue;
            foreach (var executable in DtsxExecutableWalker.WalkAll(handler.Executables.Value.Executables))
            {
                // Disabled executables inside a handler are skipped one by one.
                if (executable.IsDisabled()) continue;
                try
                {
                    var type = executable.ExecutableType?.Value?.AsString();
                    if (string.IsNullOrEmpty(type) && executable.CreationName.HasValue) type = executable.CreationName.Value.Value.AsString();
                    if (type == "Microsoft.Pipeline")
                    {
                        // A throwaway census runs the normal data-flow scan, and only its writers
                        // are kept. Its destinations and reads are discarded so they do not enter
                        // the main census.
                        var nested = new CensusResult();
                        CensusDataFlow(executable, definitions, packagePath, packageDtsId, nested);
                        result.EventHandlerWriters.AddRange(nested.Writers);
                        continue;
                    }
                    if (type != "Microsoft.ExecuteSQLTask") continue;
                    var resolution = SsisExecuteSqlCommandResolver.Resolve(executable, definitions);
                    if (resolution.LiteralText is null) continue;
                    var parsed = sqlProcessor.ParseSqlQueryWithoutSemantics(resolution.LiteralText, "full-replace-handler.sql");
                    if (parsed?.Root is null) continue;
                    var sqlTaskData = executable.GetSqlTaskData();
                    var classification = ClassifySql(parsed.Root, ConnectionId(sqlTaskData), packageDtsId, packagePath);
                    if (classification.Table is not null && classification.Kind == SqlKind.Emptying) result.EventHandlerWriters.Add(new(executable.RefId.Value.AsString() ?? string.Empty, classification.Table));
                    else foreach (var table in FindKnownWriterTables(parsed.Root, resolution.LiteralText, ConnectionId(sqlTaskData), packageDtsId, packagePath)) result.EventHandlerWriters.Add(new(executable.RefId.Value.AsString() ?? string.Empty, table));
                }
                catch (Exception e) { logger.LogWarning(e, "Full-replace event-handler census skipped executable {Executable}", executable.RefId.Value.AsString()); }
            }
        }
    }

    /// <summary>
    /// Returns the first reason the command is not a fixed, side-effect-free reset, or null when it
    /// is. The order of checks decides which reason is reported.
    /// </summary>
    private static string? StaticCommandFailure(DtsxControlFlowExecutable executable, SsisExecuteSqlCommandResolution resolution, DtsxSqlTaskData? sqlTaskData)
    {
        // Only variable or direct-input sources with literal text and no variable expression count
        // as static.
        if (resolution.Kind is not (SsisExecuteSqlSourceKind.Variable or SsisExecuteSqlSourceKind.DirectInput) || resolution.LiteralText is null || resolution.VariableHasExpression) return "DynamicCommand";
        if (sqlTaskData is null) return "MissingSqlTaskData";
        // A task that returns a result set, or binds parameters or results, is not a plain reset.
        if (sqlTaskData.GetResultSetType() != Enums.SsisResultSetType.None) return "ResultSet";
        if (sqlTaskData.ParameterBinding.Any() || sqlTaskData.ResultBinding.Any()) return "Bindings";
        if (executable.PropertyExpressions.ToPropertyExpressionDictionary().ContainsKey("Disabled")) return "DisabledExpression";
        return null;
    }

    /// <summary>
    /// Destinations inside a statically disabled data flow never reach here, because WalkMain does
    /// not census them. This method covers the data flow's own Disabled expression and any disabled
    /// or expression-disabled ancestor, climbing to the root.
    /// </summary>
    private static bool AncestorBlocked(string? refId, CensusResult census)
    {
        var current = refId;
        // Checks the data flow's own Disabled expression, then walks up through recorded parents.
        if (current is not null && census.DisabledExpression.Contains(current)) return true;
        while (current is not null && census.Parents.TryGetValue(current, out var parent))
        {
            if (census.Disabled.Contains(parent) || census.DisabledExpression.Contains(parent)) return true;
            current = parent;
        }
        return false;
    }

    /// <summary>
    /// Keeps only the outermost statement-like nodes. An IF that holds a TRUNCATE yields just the
    /// IF, and in INSERT ... SELECT the SELECT sits inside the INSERT, so only the INSERT is kept.
    /// The containment check compares every pair of candidates.
    /// </summary>
    private static List<ICompound> TopLevelStatements(ICompound root)
    {
        var candidates = root.DescendentCompounds(false)
            .Where(c => c is SqlTruncateTableStatement or SqlDelete or SqlUpdateStatement or SqlIfStatement or SqlSelect ||
                        c.GetType().Name.Contains("Insert") || c.GetType().Name.Contains("Merge") || c.GetType().Name.Contains("Execute"))
            .Cast<ICompound>()
            .ToList();
        var nested = new List<ICompound>();
        foreach (var candidate in candidates)
        {
            var contained = false;
            foreach (var other in candidates)
            {
                if (other == candidate) continue;
                foreach (var child in other.DescendentCompounds(false)) if (child == candidate) { contained = true; break; }
                if (contained) break;
            }
            if (!contained) nested.Add(candidate);
        }
        return nested;
    }

    /// <summary>
    /// Also matches dialect-specific nodes whose runtime type name contains "Select".
    /// </summary>
    private static bool IsSelect(ICompound statement) => statement is SqlSelect || statement.GetType().Name.Contains("Select");
    /// <summary>
    /// Null when there is no task data or the task names no connection.
    /// </summary>
    private static string? ConnectionId(DtsxSqlTaskData? sqlTaskData) => sqlTaskData is not null && sqlTaskData.Connection.HasValue ? sqlTaskData.Connection.Value.AsString() : null;
    /// <summary>
    /// Uses the first connection entry that carries a manager id.
    /// </summary>
    private static string? ComponentConnectionId(DtsxComponent component) { foreach (var connection in component.Connections) if (connection.ConnectionManagerID.HasValue) return connection.ConnectionManagerID.Value.Value.AsString(); return null; }
    /// <summary>
    /// Case-insensitive property lookup; the first property with the name wins.
    /// </summary>
    private static string? ReadProperty(DtsxComponent component, string name) { foreach (var property in component.Properties) if (string.Equals(property.Name.Value.AsString(), name, StringComparison.OrdinalIgnoreCase)) return property.TextContents.Value.AsString(); return null; }
    /// <summary>
    /// Trims the value and removes one pair of surrounding square brackets; double quotes are left
    /// in place, and a blank value gives null.
    /// </summary>
    private static string? Unquote(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return null;
        var trimmed = value.Trim();
        return trimmed.Length >= 2 && trimmed.StartsWith('[') && trimmed.EndsWith(']') ? trimmed[1..^1] : trimmed;
    }

    /// <summary>
    /// Shared accumulator filled during the census and read by RegisterDestinations, Decide and
    /// PlansFor. The three settable collections are replaced by the ones WalkMain built.
    /// </summary>
    private sealed class CensusResult
    {
        public List<EmptyingTask> Emptying { get; } = new();
        public List<Writer> Writers { get; } = new();
        public List<Writer> EventHandlerWriters { get; } = new();
        public List<DestinationFact> Destinations { get; } = new();
        public Dictionary<string, IReadOnlyList<SsisResolvedTableIdentity>> ComponentReads { get; } = new(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Parents { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> Disabled { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        public HashSet<string> DisabledExpression { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    }
    /// <summary>
    /// For Emptying, Detail repeats the operation text. Table is null for ReadOnly and Opaque.
    /// </summary>
    private sealed record SqlClassification(SqlKind Kind, SsisResolvedTableIdentity? Table, string? Operation, bool IsDelete, string Detail)
    {
        public static SqlClassification Emptying(SsisResolvedTableIdentity table, string operation, bool isDelete) => new(SqlKind.Emptying, table, operation, isDelete, operation);
        public static SqlClassification ReadOnly() => new(SqlKind.ReadOnly, null, null, false, "ReadOnly");
        public static SqlClassification Writer(SsisResolvedTableIdentity table, string detail) => new(SqlKind.Writer, table, null, false, detail);
        public static SqlClassification Opaque(string detail) => new(SqlKind.Opaque, null, null, false, detail);
    }
    /// <summary>
    /// StatementIndex and BatchStatements are set only for entries that came from a batch of
    /// resets.
    /// </summary>
    private sealed record EmptyingTask(string TaskRefId, SsisExecuteSqlSourceKind SourceKind, SsisResolvedTableIdentity Table, string Operation, bool IsDelete, string Fingerprint, string? StaticFailure, int? StatementIndex = null, IReadOnlyList<string>? BatchStatements = null);
    /// <summary>
    /// RefId is a task ref id for Execute SQL writers and a component ref id for data-flow writers.
    /// </summary>
    private sealed record Writer(string RefId, SsisResolvedTableIdentity Table);
    /// <summary>
    /// Table and Relation stay null when the destination name could not be resolved or predicted.
    /// </summary>
    private sealed record DestinationFact(string DataFlowRefId, string ComponentRefId, string ClassId, SsisResolvedTableIdentity? Table, SsisResolvedOutputRelationIdentity? Relation, string ResolutionDetail);
}
