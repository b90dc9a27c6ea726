using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

public partial class InformaticaExpressionTranslator
{
    /// <summary>
    /// Context for expression translation that provides access to column information
    /// and other contextual data needed for accurate expression conversion.
    /// </summary>
    public partial class TranslationContext
    {
        private readonly Dictionary<string, string> idsToQualify;
        private readonly Dictionary<string, string> idResolutions;
        private readonly Dictionary<string, string> functionRenamings;
        private readonly Dictionary<string, string> portTypeLookup;
        private readonly IEnumerable<EtlVariableReference> variableReferences;
        private readonly Dictionary<string, (InfExprExpression? Parsed, string RawText)> inlinableLocalPortExpressions;
        private readonly IEnumerable<Column> currentColumns;
        private readonly HashSet<string> currentTransformationColumnNames;

        public TranslationContext(
            Dictionary<string, string> idsToQualify = null,
            IReadOnlyDictionary<string, string> functionRenamings = null,
            IEnumerable<Column> currentColumns = null,
            EtlIssueReporter issueReporter = null,
            IEnumerable<EtlVariableReference> variableReferences = null,
            UdfManager udfManager = null,
            IUdfProcessorContext udfProcessorContext = null,
            bool isControlFlowContext = false,
            System.Func<string, string> decisionDdlNameResolver = null,
            string mappingName = null,
            Dictionary<string, string> idResolutions = null,
            string orchestratorName = null,
            string folderName = null,
            bool isInsideLookupArgument = false,
            IReadOnlyDictionary<string, string> instanceTableNames = null,
            string macroPackagePrefix = null,
            IReadOnlyDictionary<string, string> lookupPackagePrefixes = null,
            Column receivingColumn = null,
            List<SqlExpr> rowErrorConditions = null)
        {
            // The three name maps are copied into new case-insensitive dictionaries, so later
            // edits to the caller's maps never reach this context, and identifier lookups ignore
            // case whatever comparer the caller used. A null argument yields an empty map, so
            // lookups fall back to the original name.
            this.idsToQualify = idsToQualify != null
                ? new Dictionary<string, string>(idsToQualify, System.StringComparer.InvariantCultureIgnoreCase)
                : new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            this.idResolutions = idResolutions != null
                ? new Dictionary<string, string>(idResolutions, System.StringComparer.InvariantCultureIgnoreCase)
                : new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            this.functionRenamings = functionRenamings != null
                ? new Dictionary<string, string>(functionRenamings, System.StringComparer.InvariantCultureIgnoreCase)
                : new Dictionary<string, string>(System.StringComparer.InvariantCultureIgnoreCase);
            // currentColumns is kept as passed and may be null; the derived port-type, column-name
            // and inlining caches built below are always non-null and simply empty in that case.
            this.currentColumns = currentColumns;
            this.portTypeLookup = BuildPortTypeLookup(currentColumns);
            this.currentTransformationColumnNames = BuildCurrentTransformationColumnNames(currentColumns);
            this.variableReferences = variableReferences ?? System.Array.Empty<EtlVariableReference>();
            IssueReporter = issueReporter;
            UdfManager = udfManager;
            UdfProcessorContext = udfProcessorContext;
            IsControlFlowContext = isControlFlowContext;
            DecisionDdlNameResolver = decisionDdlNameResolver;
            MappingName = mappingName;
            OrchestratorName = orchestratorName;
            FolderName = folderName;
            IsInsideLookupArgument = isInsideLookupArgument;
            // The inlining cache is built once per context from the same columns;
            // WithInsideLookupArgument rebuilds it, re-parsing every Local formula.
            this.inlinableLocalPortExpressions = BuildInlinableLocalPortExpressions(currentColumns);
            InstanceTableNames = instanceTableNames;
            ReceivingColumn = receivingColumn;
            MacroPackagePrefix = macroPackagePrefix;
            LookupPackagePrefixes = lookupPackagePrefixes;
            RowErrorConditions = rowErrorConditions;
        }

        /// <summary>
        /// Row-error conditions accumulated up the expression-tree recursion in the current port's row-error scope.
        /// Each branching node (IIF, COMB_IN) prepends its non-selected arm's error conditions before recursing into
        /// the selected arm, so failures in an unselected branch are correctly preserved when the enclosing
        /// ERROR/@RowError comparison fires. Null in single-port translation contexts, which keep the legacy in-place
        /// hoist path so non-dbt callers retain today's behavior (Output is NOT NULL, etc.).
        /// </summary>
        public List<SqlExpr> RowErrorConditions { get; }

        /// <summary>
        /// Root InfExprExpression of the expression currently being translated, set by InfPcParser
        /// immediately before it walks the tree. Used by validations that need consumer-case context
        /// (e.g., the case-join + simple-case port concat validation) to inspect the surrounding AST
        /// without parallel manual-recursion logic.
        /// </summary>
        public Snowflake.SnowConvert.InfExpr.AST.InfExprExpression TopLevelExpression { get; set; }

        private EtlIssueReporter IssueReporter { get; }

        // Package-level prefix for macro-call renames (UDF_*, UDFG_*); must match what
        // InformaticaMacroProcessor writes to YamlPackageFile.PackageName.
        private string MacroPackagePrefix { get; }

        // Per-LKP prefix lookup keyed by resource (join) name; values come from
        // LookupCacheTopologyBuilder.FindSharedOwner. Null / missing entries fall back to
        // MacroPackagePrefix. In solo deploys the two converge.
        private IReadOnlyDictionary<string, string> LookupPackagePrefixes { get; }

        /// <summary>UDF manager for tracking UDF usage across the workflow.</summary>
        public UdfManager UdfManager { get; }

        /// <summary>Processor context for registering UDF output imports (workflow scope).</summary>
        public IUdfProcessorContext UdfProcessorContext { get; }

        /// <summary>
        /// True when translation is running inside a decision condition / sequence-transformation context.
        /// Certain Informatica functions (EXIT_WORKFLOW) emit different SQL in this mode than they do
        /// inline in a mapping expression — the receiving Decision/Jinja surrounding code expects the
        /// bare token rather than a wrapped macro reference. Callers: DecisionConditionTranslator +
        /// SequenceTransformationSqlBuilder.
        /// </summary>
        public bool IsControlFlowContext { get; }

        /// <summary>
        /// Resolver that maps an Informatica decision-task name to its associated InvokeDbtTaskScript
        /// unique name. When set, EXIT_WORKFLOW in control-flow contexts routes the arg through this
        /// resolver rather than emitting the raw integer sentinel — producing runtime SQL the caller
        /// can dispatch on (dbt build <model> --args {
        /// task_status: dry_run}).
        /// Null disables the control-flow routing (legacy bare-token behavior). The resolver itself is
        /// the contract: it may decline (return null) for arguments it can't meaningfully resolve.
        /// </summary>
        public System.Func<string, string> DecisionDdlNameResolver { get; }

        /// <summary>
        /// Name of the mapping being converted, used to qualify SEQUENCE3's O_RowWork stream ref
        /// ({{MappingName}}_SEQUENCE3_ORWORK). Null when translating outside a mapping context.
        /// </summary>
        public string MappingName { get; }

        /// <summary>
        /// Name of the orchestrator (mapplet workflow) that owns the target, used to qualify
        /// orchestrator-scope function calls like SESSLOG_PUT as a dbt Jinja macro invocation
        /// ({{OrchestratorName}}_SESSLOG_PUT). Null when translating in a mapping-only context
        /// (e.g. tests that only exercise SqlExpr emission).
        /// </summary>
        public string OrchestratorName { get; }

        /// <summary>
        /// Informatica folder name owning this mapping. Populated out-of-band by the orchestration
        /// driver so folder-scope functions (D_PM_SQLDB_TABLENAME) can render a `folders/{FolderName}/`
        /// path without re-deriving from MappingName. Null in mapping-only translation contexts.
        /// </summary>
        public string FolderName { get; }

        /// <summary>
        /// True while translating a lookup(...) argument expression. Column references inside a
        /// lookup's conditional (source_expr) must stay as-is — the outer `SOURCE.` prefix would
        /// produce an unrunnable `SOURCE.LKP_RESOURCE_NAME` correlated subquery reference in dbt.
        /// </summary>
        public bool IsInsideLookupArgument { get; }

        /// <summary>
        /// Instance-name → resolved temp-table-name mapping used by macro bodies that reference
        /// upstream mapping stages by their Informatica instance name (e.g. CMN_SEQUENCE_GENERATOR_FT
        /// referencing `GEN_FT`). Null in contexts that don't need it.
        /// </summary>
        public IReadOnlyDictionary<string, string> InstanceTableNames { get; }

        /// <summary>
        /// The outermost Informatica column whose field expression the translator is currently
        /// walking. Threaded through from the upstream-transformation code path (e.g.
        /// ColumnTransformationStrategy, AggregatorStrategy) so aggregate emission can look up the
        /// pre-declared accumulator column on the same row via InfPcAggExpansionVisitor.MangleForAccumulator.
        /// Null in non-mapping contexts.
        /// </summary>
        public Column ReceivingColumn { get; }

        /// <summary>
        /// Returns the lookup-cache macro-package prefix for the given lookup (resource) name,
        /// falling back to the package-level prefix when the SQ is unshared or no map was wired in.
        /// </summary>
        public string GetLookupPackagePrefix(string lookupName)
        {
            // A lookup name with no entry, or with a null or empty entry, falls back to the
            // package-level prefix, so an empty shared prefix is never returned. An empty lookup
            // name also takes the fallback.
            if (!string.IsNullOrEmpty(lookupName)
                && LookupPackagePrefixes != null
                && LookupPackagePrefixes.TryGetValue(lookupName, out var shared)
                && !string.IsNullOrEmpty(shared))
            {
                return shared;
            }
            return MacroPackagePrefix;
        }

        /// <summary>
        /// This copy passes rowErrorConditions, so the derived context shares the current
        /// RowErrorConditions list. TopLevelExpression is not carried over.
        /// </summary>
        public TranslationContext WithInsideLookupArgument() =>
            new(idsToQualify: idsToQualify,
                functionRenamings: functionRenamings,
                currentColumns: currentColumns,
                issueReporter: IssueReporter,
                variableReferences: variableReferences,
                udfManager: UdfManager,
                udfProcessorContext: UdfProcessorContext,
                isControlFlowContext: IsControlFlowContext,
                decisionDdlNameResolver: DecisionDdlNameResolver,
                mappingName: MappingName,
                idResolutions: idResolutions,
                orchestratorName: OrchestratorName,
                folderName: FolderName,
                isInsideLookupArgument: true,
                instanceTableNames: InstanceTableNames,
                macroPackagePrefix: MacroPackagePrefix,
                lookupPackagePrefixes: LookupPackagePrefixes,
                receivingColumn: ReceivingColumn,
                rowErrorConditions: RowErrorConditions);

        /// <summary>
        /// Adds an Error and Warning to an expression if the reporter is available.
        /// Used for issues detected during expression translation that need EWIs.
        /// </summary>
        public T AddEwiToExpression<T>(T expression, IssueName issueName, params object[] args)
            where T : SqlCompound
        {
            // A reporter that returns null leaves the original expression in place, so callers
            // always receive a usable expression. The cast assumes the reporter hands back the
            // same compound type it was given.
            return IssueReporter != null
                ? (T)IssueReporter.Invoke(expression, issueName, args) ?? expression
                : expression;
        }

        /// <summary>
        /// Attempts to get renaming for a function, falling back to the original name if not found.
        /// </summary>
        public bool TryGetRenaming(string functionName, out string renamed)
        {
            // Lookup ignores case because the map was rebuilt with a case-insensitive comparer. On
            // a miss the out value is the input name, so callers may use it whether or not this
            // returns true.
            if (functionRenamings.TryGetValue(functionName, out renamed))
            {
                return true;
            }
            renamed = functionName;
            return false;
        }

        /// <summary>
        /// Converts an Informatica identifier/variable reference into its canonical qualified form.
        /// Input uses Informatica conventions: local variables "$$VarName" or external references
        /// "SOURCE.Field", "LKP.RESOURCE.Field", "TARGET.Field".
        /// Returns one of:
        /// - "@VAR_NAME" for local variables
        /// - "@$$SCOPE_NAME" for scoped variables (e.g., $$SESSION_NAME, $$PROJECT_NAME)
        /// - "SOURCES.SQ_NAME.Column" for source references
        /// - "LOOKUP.LKP_NAME.Port" for lookup references
        /// - "Column" for null (indicating the caller is probably on the Target side where empty column names are valid)
        /// </summary>
        public string GetQualification(string idName) =>
            idsToQualify.GetValueOrDefault(idName, idName);

        /// <summary>
        /// Resolves an Informatica identifier (column/port name) to the actual output name from the rename map.
        /// Returns the resolved name if found, otherwise returns the original ID.
        /// This handles renamed ports where the formula references the original name but output uses a suffixed name.
        /// </summary>
        public string GetResolvedIdName(string idName) =>
            idResolutions.GetValueOrDefault(idName, idName);

        /// <summary>
        /// Unlike the Is*Variable helpers, no variable prefix is stripped here; callers pass the
        /// bare name themselves.
        /// </summary>
        public EtlVariableReference FindVariableReference(string variableName) =>
            variableReferences.FindByNameAndNamespace(variableName);

        /// <summary>
        /// Returns true if the port with the given name has a Text data type (STRING, VARCHAR, etc.).
        /// Used to suppress DECODE/TO_CHAR wrapping when the expression is already a string.
        /// Ports have no "@" prefix, unlike variables.
        /// </summary>
        public bool IsStringTypedPort(string portName) =>
            portTypeLookup.TryGetValue(portName, out var dt)
            && InfPcToSnowflakeTypeMapper.Instance.IsStringDataType(dt);

        /// <summary>
        /// Returns true when the given name corresponds to an inbound port in the current
        /// transformation (either a FIELD or a local EXPRESSION). Used by the INSTR handler to
        /// decide whether an argument reference is an inbound port (and so needs per-row reindexing
        /// via COALESCE) versus a graph-level / static SQL identifier like a lookup result column
        /// or a block scalar that already evaluates to an integer (in which case COALESCE=1 would
        /// silently corrupt the macro's start_idx / occurrence / match_mode contract).
        /// </summary>
        public bool IsKnownPort(string portName) => portTypeLookup.ContainsKey(portName);

        /// <summary>
        /// Looks up the Column that matches the given Informatica port name in the current
        /// transformation context, or null when there is no match. Used by the aggregator
        /// expression walker to detect FIELD references to the aggregator's own fields and
        /// resolve them to the row's pre-declared accumulator column
        /// (Aggregate mapping.yml entries with <see cref="Column.InitialValue"/> set). Matching
        /// is case-insensitive to mirror Informatica's identifier rules.
        /// </summary>
        public Column FindCurrentColumn(string portName) =>
            currentColumns.FindByName(portName);

        /// <summary>
        /// Looks up the declared data type of the port with the given name in the current
        /// transformation. Returns false when the port is not known.
        /// </summary>
        public bool TryGetPortDataType(string portName, out string dataType) =>
            portTypeLookup.TryGetValue(portName, out dataType);

        /// <summary>
        /// Returns true if the given variable reference is string-typed (TEXT, STRING, CHAR, VARCHAR).
        /// Used for direction detection in string comparisons.
        /// </summary>
        public bool IsStringTypedVariable(string variableName)
        {
            // The variable prefix is stripped before lookup, so "$$Name" and "Name" find the same
            // reference. An unknown variable reports false rather than throwing.
            var classification = InfPcNameUtilities.StripVariablePrefix(variableName);
            var reference = FindVariableReference(classification);
            return reference != null
                && InfPcToSnowflakeTypeMapper.Instance.IsStringDataType(reference.ReferencedVariable.DataType);
        }

        /// <summary>
        /// Returns true if the port with the given name has a date string type.
        /// </summary>
        public bool IsDateTypedPort(string portName) =>
            portTypeLookup.TryGetValue(portName, out var dt)
            && InfPcToSnowflakeTypeMapper.Instance.IsDateDataType(dt);

        /// <summary>
        /// Returns true if the port with the given name can carry a non-zero day component
        /// (TIMESTAMP_*, or DATE while still pending a datetime→date widening migration).
        /// </summary>
        public bool IsDayTruncatablePort(string portName) =>
            portTypeLookup.TryGetValue(portName, out var dt)
            && InfPcToSnowflakeTypeMapper.Instance.IsDayTruncatableDataType(dt);

        /// <summary>
        /// Returns true if the given variable reference has a date/time type.
        /// </summary>
        public bool IsDateTypedVariable(string variableName)
        {
            var classification = InfPcNameUtilities.StripVariablePrefix(variableName);
            var reference = FindVariableReference(classification);
            return reference != null
                && InfPcToSnowflakeTypeMapper.Instance.IsDateDataType(reference.ReferencedVariable.DataType);
        }

        /// <summary>
        /// Follows the same strip-then-find rule as IsDateTypedVariable, testing the
        /// day-truncatable type set instead.
        /// </summary>
        public bool IsDayTruncatableVariable(string variableName)
        {
            var classification = InfPcNameUtilities.StripVariablePrefix(variableName);
            var reference = FindVariableReference(classification);
            return reference != null
                && InfPcToSnowflakeTypeMapper.Instance.IsDayTruncatableDataType(reference.ReferencedVariable.DataType);
        }

        /// <summary>
        /// Returns the parsed InfExprExpression + trimmed raw text for a Local port whose formula
        /// has been recorded for system-variable inlining. Returns false when the port isn't a
        /// Local, has no formula, or the formula was rejected by the inline-safe heuristics
        /// (references another port, contains lookup/UDF/SP calls, or otherwise unsuitable for
        /// re-translation = risk of double EWI emission).
        /// </summary>
        public bool TryGetInlinableLocalPortExpression(string portName, out InfExprExpression parsed, out string rawText)
        {
            // On a miss both outs are set to null, so callers must check the return value before
            // using them.
            if (inlinableLocalPortExpressions.TryGetValue(portName, out var value))
            {
                parsed = value.Parsed;
                rawText = value.RawText;
                return true;
            }
            parsed = null;
            rawText = null;
            return false;
        }

        /// <summary>
        /// True when the given name matches an output column declared by the generating
        /// transformation (a port on the mapping YAML). Used by the SP/UDF passthrough
        /// qualification logic to recognize column references inside Lookup arg exprs
        /// like <c>to_char(LkpData1.NON_NUMERIC_COMMISSION)</c> and qualify them as
        /// <c>SOURCE.NON_NUMERIC_COMMISSION</c>. The lookup is case-insensitive.
        /// </summary>
        public bool IsCurrentTransformationColumn(string name) =>
            currentTransformationColumnNames.Contains(name);

        /// <summary>
        /// Columns with a null or empty Name are skipped because every cache below is keyed by
        /// name. A null sequence yields nothing, which leaves those caches empty.
        /// </summary>
        private static IEnumerable<Column> GetNamedColumns(IEnumerable<Column> currentColumns)
        {
            if (currentColumns == null) yield break;
            foreach (var column in currentColumns)
            {
                if (!string.IsNullOrEmpty(column.Name)) yield return column;
            }
        }

        private static HashSet<string> BuildCurrentTransformationColumnNames(IEnumerable<Column> currentColumns)
        {
            // OrdinalIgnoreCase matches Informatica's case-insensitive port names; duplicate names
            // that differ only in case collapse into one entry.
            var set = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var column in GetNamedColumns(currentColumns))
            {
                set.Add(column.Name);
            }
            return set;
        }

        private static Dictionary<string, string> BuildPortTypeLookup(IEnumerable<Column> currentColumns)
        {
            var lookup = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var column in GetNamedColumns(currentColumns))
            {
                // TryAdd keeps the first column for a duplicate name, so a later same-named column
                // never overrides its type. A null DataType is stored as an empty string so the
                // key still counts as a known port for IsKnownPort.
                lookup.TryAdd(column.Name, column.DataType ?? string.Empty);
            }
            return lookup;
        }

        // Builds a parallel cache of the XML-sourced port-level expressions for Local ports,
        // pre-parsed for the system-variable inlining fallback. Only entries that pass the
        // safety checks (no references to other ports, no macro/call nodes) are inserted —
        // unsafe formulas (e.g. SEQUENCE3.O_Sequence = inputName + O_RowWork, ULU.ULUValue =
        // lookupCall(lookupPortRef)) are deliberately excluded so AccessField falls through to
        // the standard untranslated handler instead of emitting unqualified port names.
        private static Dictionary<string, (InfExprExpression Parsed, string RawText)> BuildInlinableLocalPortExpressions(IEnumerable<Column> currentColumns)
        {
            var cache = new Dictionary<string, (InfExprExpression Parsed, string RawText)>(System.StringComparer.OrdinalIgnoreCase);

            // Port names are gathered in a first pass so that a formula referencing a port
            // declared after it in the list is still rejected by ReferencesAnyPort.
            var localPortNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var column in GetNamedColumns(currentColumns))
            {
                localPortNames.Add(column.Name);
            }

            var parser = new InfExprParser();
            foreach (var column in GetNamedColumns(currentColumns))
            {
                if (column is not Models.Columns.ColumnExpression cle) continue;
                if (!cle.IsLocal) continue;
                // Lagged Locals are excluded and never inlined, even when their formula would pass
                // the other checks.
                if (cle.IsLagged) continue;
                var raw = cle.Expression;
                if (string.IsNullOrWhiteSpace(raw)) continue;

                InfExprExpression? expr;
                try
                {
                    // A parse failure skips only this port; it does not abort building the cache
                    // for the remaining Locals.
                    expr = parser.ParseExpr(raw);
                }
                catch (System.Exception)
                {
                    continue;
                }
                if (expr == null) continue;
                // References to any port of the current transformation exclude the formula.
                if (ReferencesAnyPort(expr, localPortNames)) continue;
                if (ContainsMacroOrCallNode(expr)) continue;
                // Raw text is trimmed for storage but parsing used the untrimmed text. The indexer
                // means a later duplicate name overwrites an earlier entry.
                cache[cle.Name] = (expr, raw.Trim());
            }
            return cache;
        }

        /// <summary>
        /// Walks the parsed expression looking for an InfExprIdAccess whose Id (the first segment
        /// of an Informatica-style A.B.C access — variables are "$$NAME" and ports are bare names)
        /// matches an entry in <paramref name="portNames"/>. Used to ensure inlining does not pull
        /// in another mapping port from the source XML.
        /// </summary>
        internal static bool ReferencesAnyPort(InfExprExpression expr, HashSet<string> portNames)
        {
            // The searcher visits every node without stopping at the first hit; the flag only
            // records that some match occurred. Matching is on the first segment of the access,
            // using the set's own comparer.
            bool foundReference = false;
            new Zenletia.Common.Tools.Searcher()
            {
                Spec = Zenletia.Common.Tools.Spec.New<InfExprIdAccess>(idAccess =>
                {
                    if (portNames.Contains(idAccess.Id.Text)) foundReference = true;
                })
            }.Execute(expr, Zenletia.Common.Visitor.Traversal.AllChildren | Zenletia.Common.Visitor.Traversal.NoRepeat);
            return foundReference;
        }

        /// <summary>
        /// Detects presence of any nodes that we treat as opaque (lookup, UDF, SP). Any match
        /// means the formula cannot be safely re-translated through the visitor without risking emitting
        /// EWIs that the standard expression translation already added on a previous pass.
        /// </summary>
        internal static bool ContainsMacroOrCallNode(InfExprExpression expr)
        {
            // The specs are combined with |, so a match on any of the three call node types sets
            // the flag.
            bool foundMacroOrCall = false;
            new Zenletia.Common.Tools.Searcher()
            {
                Spec = Zenletia.Common.Tools.Spec.New<InfExprLookupCall>(_ => foundMacroOrCall = true)
                     | Zenletia.Common.Tools.Spec.New<InfExprUdfCall>(_ => foundMacroOrCall = true)
                     | Zenletia.Common.Tools.Spec.New<InfExprSpCall>(_ => foundMacroOrCall = true)
            }.Execute(expr, Zenletia.Common.Visitor.Traversal.AllChildren | Zenletia.Common.Visitor.Traversal.NoRepeat);
            return foundMacroOrCall;
        }
    }
}
