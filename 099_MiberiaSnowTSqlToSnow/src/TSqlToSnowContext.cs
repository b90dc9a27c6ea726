using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.Graph;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using static Miberia.Snow.TSqlToSnow.Procedure.TSqlSpExecuteSqlNativeLowering;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfCalleeInline;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Snow.TSqlToSnow.VisitEvents;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Class for TSql
    /// </summary>
    public class TSqlToSnowContext : ToSnowContext, ITSqlFunctionPatternContext, ITSqlToSnowContext, IWithQueryElements
    {
        /// <summary>
        /// Every context instance gets its own mapping object, created once and never replaced,
        /// because the property has no setter.
        /// </summary>
        public override ILanguageMappings Mappings { get; } = new TSqlMappings();
        /// <summary>
        /// Names are compared without regard to case, so a CTE spelled in different letter case is
        /// treated as the same name; the set can be replaced as a whole through its setter.
        /// </summary>
        public HashSet<string> SourceCteNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Innermost frame on top; IsInsideDynamicSqlStringBlock reads only this top frame.
        /// </summary>
        public Stack<TSqlBatchGotoClaimFrame> BatchGotoClaimFrames { get; } = new();
        /// <summary>
        /// Keyed by block name without regard to case, so names differing only in case share one
        /// entry.
        /// </summary>
        public Dictionary<string, bool> ParameterizedStatementBlocks { get; } = new(StringComparer.OrdinalIgnoreCase)
        {
        };

        /// <summary>
        /// Pairs of (label, parameters) that sp_executesql statements have grafted
        /// into the enclosing SC_Error statement block. When the reader reaches the
        /// matching `:Loop_N`, the converter injects wrapped EXECUTE IMMEDIATE prologue
        /// + epilogue so the graft edge can read a label-scoped runtime name.
        /// </summary>
        public Stack<(string StatementVariable, TSqlExecutedStringParameters BoundParameters, TSqlExecutedStringParameters OuterParameters)> GraftedStatementParameters { get; } = new();
        /// <summary>
        /// Default name of the variable that carries the return value on GOTO-based exits; the
        /// setter lets a run use another name.
        /// </summary>
        public string GotoReturnValueVariable { get; set; } = "SC_EXIT_CODE";
        /// <summary>
        /// Starts empty rather than null, so string comparisons on it need no null check until a
        /// caller assigns null explicitly.
        /// </summary>
        public string CurrentUseDatabaseName { get; set; } = string.Empty;

        /// <summary>
        /// The USE target in effect for unqualified procedure name resolution.
        /// Old routines have an implicit database declared by their
        /// ALTER requests. Track that database touch ordinarily because the target object
        /// can live there while procedure execution returns to the caller's database.
        /// </summary>
        public string AssumedCurrentDatabaseName { get; set; } = string.Empty;
        /// <summary>
        /// RoutineDatabaseName returns this value inside Transact procedures when no custom
        /// database name is configured.
        /// </summary>
        public string CurrentUseDatabaseTargetName { get; set; } = string.Empty;

        /// <summary>
        /// Local variables whose `DECLARE @v … = EXEC sp_executesql @sql` form is
        /// inlined as Snowflake `SELECT … INTO :v FROM (…)`. A later
        /// `SET @l = @v` over such a variable therefore carried an object-type
        /// Snowflake value in SnowScript's `@v` namespace and ordinary cast
        /// recovery incorrectly preserved it as a stored-procedure
        /// literal. Such a value cannot be navigated with lateral alias elements.
        /// </summary>
        public HashSet<string> InlinedDynamicSqlSourceVariables { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Local variables declared from sp_executesql in the procedure currently being
        /// converted. SQL Server's parameter syntax can copy the
        /// current binding value back into such a variable; pairing that with the runtime
        /// query's result is Snowflake's native dynamic-SQL model.
        /// </summary>
        public HashSet<string> NativeDynamicSqlOutputVariables { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Source-level native recipes for the structured dynamic SQL
        /// left to a runtime query. Qualified identifiers whose complete clause is the
        /// runtime query's single value are the retrievable 0,1 fold input. Some
        /// thresholded comparison-anchored shapes are optimized with USING binds or with
        /// literals after read-time pool checks. The rest remain typed text and use
        /// ordinary IDENT in populations that might touch a bare clause.
        /// </summary>
        public Dictionary<string, TSqlNativeDynamicSqlTemplate> NativeDynamicSqlTemplates { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Source variable ids for dynamic SQL templates whose STRING clause identifiers
        /// became native STRING bindings.
        /// </summary>
        public Dictionary<string, string> NativeDynamicSqlIdentifierAliases { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// String constants introduced by the optimization for closed 0,1 query values.
        /// These procedure locals are not source-level outputs and must not be
        /// needlessly propagated back as outputs.
        /// </summary>
        public Dictionary<string, string> NativeDynamicSqlStaticStrings { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Transferred bind variables consumed by a converted runtime query. Declarations
        /// that still existed only to carry a transferred value can then be omitted.
        /// </summary>
        public HashSet<string> ConsumedNativeDynamicSqlVariables { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Starts empty rather than null, matching the other database-name fields.
        /// </summary>
        public string ProcedureDatabaseName { get; set; } = string.Empty;
        /// <summary>
        /// Innermost window clause on top; the setter allows the whole stack to be swapped, for
        /// example around a nested scope.
        /// </summary>
        public Stack<SqlWindowClause> WindowClauses { get; set; } = new();

        /// <summary>
        /// Output statement accumulator. Typically the scalar callee InvisibleScopeVisitor parks the
        /// callee's converted body here while its hoisted declarations are still local, then flushes
        /// it from the CalleeBodyQuery branch of the enclosing execution-unit visitor.
        /// </summary>
        public List<ISqlStatement> PendingInlinedCalleeStatements { get; } = new();
        /// <summary>
        /// Names of scalar callees being inlined anywhere in the current conversion, outer-most first.
        /// Populated by the InvisibleScopeVisitor in scalar-callee-inline mode; a name recurring in the
        /// set marks a recursive cycle, which the callee scope declines.
        /// </summary>
        public HashSet<string> InlinedCalleeNames { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Raw SQL texts from `EXEC sp_executesql N'…'`, keyed by the literal's own start
        /// index on its line, that the statically isolated re-conversion proves statement-free for exactly
        /// this text. Such a literal is replaced by a brace block carrying `/*#PARSE_INTO:*/ ident` on its
        /// correction-flow edge, so a pipe-separated caller that pushed a constant result can be folded: a
        /// skipping sibling asserts the bound result feeds the pipe's discarded output. A missing entry (the
        /// text holds statements — a compound EXEC, a temp table, a cursor — whose execution the fold cannot
        /// observe) keeps Snowflake's model. Keyed by span rather than text: a given text re-converts once
        /// per requested fragment, and two distinct call sites may render to an identical node while only one
        /// is statement-free.
        /// </summary>
        public Dictionary<string, string> StaticSpExecuteSqlTexts { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Executed strings whose plan is the compiler's Native Runtime Plan: a
        /// bounded static corridor ending in one dynamic runtime tail. Only this
        /// map authorizes the compiler-owned `generic StringValue` EXECUTE carrier
        /// around the complete structured dynamic statement.
        /// </summary>
        public Dictionary<SqlExecute, RuntimeStatementPlan> RuntimeSpExecuteSqlPlans { get; } = new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Identities of the adorned assignments of the executed text's single value, recorded by the
        /// statically isolated re-conversion when its statement gives back exactly that value, and only
        /// then. The caller-side fold reads the closed result as 0 or 1 by the mere presence of such an
        /// assignment's degenerate LOOP anchor — a presence that itself decides the rendering (an assignment
        /// that binds the anchor suppresses the row-scan hint). Without this membership check a decoy
        /// assignment — one that overwrites the value, one beneath a conditional, one that reads the full
        /// text, one that passes the identifier along as part of the text — would otherwise license the fold.
        /// The check makes the audit a precondition of the fold rather than a heuristic over its output.
        /// </summary>
        public HashSet<int> BackPropAssignmentIds { get; } = new();

        /// <summary>
        /// Production only. While a runtime SP string is outside its deepest
        /// enclosing T-SQL block, records whether that nearest block is the original
        /// routine body. Runtime SpExecuteSql clones use this to prove a routine-body literal
        /// is outside the bounded leading static corridor without admitting its sibling output
        /// into an enclosing control-flow branch. A stack preserves the proof through nested
        /// anonymous/control blocks and pops at each AfterVisiting boundary.
        /// </summary>
        public Stack<bool> RuntimeStatementOuterStringFlags { get; } = new();
        /// <summary>
        /// Keys are compared ordinally, so two SQL texts that differ only in letter case are kept
        /// as separate entries.
        /// </summary>
        public Dictionary<string, string[]> RuntimeAssembledSqlTranslations { get; } = new(StringComparer.Ordinal);
        /// <summary>
        /// Same case-sensitive keying as the translation map above, so both maps can share the same
        /// text as key.
        /// </summary>
        public Dictionary<string, bool> RuntimeAssembledBatchTranslations { get; } = new(StringComparer.Ordinal);
        /// <summary>
        /// Equality of keys follows the comparer supplied by TSqlTemporaryComputedColumnView rather
        /// than default string comparison.
        /// </summary>
        public Dictionary<string, SqlCreateView> TemporaryComputedColumnViews { get; } = new(TSqlTemporaryComputedColumnView.NameComparer);
        /// <summary>
        /// Uses the default equality of ISymbolKey.
        /// </summary>
        public HashSet<ISymbolKey> TemporaryComputedColumnViewTables { get; } = new();

        /// <summary>
        /// Persistent temporary tables that carry a defaulted computed-column layout
        /// but whose literal defaults Snowflake's constant grammar cannot re-evaluate.
        /// </summary>
        public HashSet<ISymbolKey> TemporaryTablesWithoutComputedColumnView { get; } = new();
        /// <summary>
        /// Starts from the shared Empty scope instead of null, so readers can use it before any
        /// procedure sets a scope.
        /// </summary>
        public TSqlProcedureSessionTableScope SessionTableScope { get; set; } = TSqlProcedureSessionTableScope.Empty;

        /// <summary>
        /// Per reads-declared procedure visited: true if its subtree must execute as caller
        /// (a converted table function's returned rows would be read back while the
        /// owner's context is still active) — execution converts the declaration to
        /// EXECUTE AS CALLER, preserving the reads_sql_data contract.
        /// </summary>
        internal Stack<bool> ProcedureReadsNestLevelStack { get; } = new();
        /// <summary>
        /// A public field rather than a property, so callers can replace the list itself, not only
        /// its contents.
        /// </summary>
        public List<TSqlDefaultConstraintDefinition> DefaultConstraintValues = new List<TSqlDefaultConstraintDefinition>();
        /// <summary>
        /// A public field with default, case-sensitive string keys, unlike most name maps here.
        /// </summary>
        public Dictionary<string, DefaultConstraintInfo> AlterWithDefaults = new();

        /// <summary>
        /// Output targets already routed from-clause positions earlier in the conversion — RETURNING INTO outputs, R005 table variables, statement-level OUTPUT INTO variables.
        /// The second source-visible OUTPUT target paired with the same target now new executes the static DML and routes the later accumulation rows through into the visited target.
        /// </summary>
        public HashSet<string> VisitedOutputTables { get; set; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Empty rather than null when no ALTER TABLE target is set.
        /// </summary>
        public string AlterTableTarget { get; set; } = string.Empty;

        /// <summary>
        /// Name (unqualified, `[name]`, or `db.[schema].[name]`) of the target a `CREATE TABLE` statement inlined an
        /// inline <c>ALTER COLUMN … MASKED USING (…)</c> for. Set when the create visitor builds the target so that,
        /// if the same table is then the subject of a separate `ALTER TABLE … DROP COLUMN …`, that drop re-applies the
        /// masking — Snowflake rewrites the whole table definition when a column is dropped, which would otherwise drop
        /// the masking policy an inlined inline masking installed.
        /// </summary>
        public string CreateTableTarget { get; set; } = string.Empty;

        /// <summary>
        /// Per created table, the inlined inline MASKED USING clause — the masked column name and the
        /// masking-policy signature its (possibly placeholder) actual bound is then
        /// replaced with; populated by the create visitor, resolved when the masking policy is converted.
        /// </summary>
        public Dictionary<string, List<(string Column, string Signature)>> CreateTableMaskingColumns { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Used and updated when a select statement for a variable is about to be converted.
        /// The key is the name of a variable, the value is determined if the select statement
        /// was converted already and True if so
        /// </summary>
        public Dictionary<string, bool> VariablesWithSelect = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A public field keyed by variable name without regard to case.
        /// </summary>
        public Dictionary<string, string> VariableStringTemplates = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Bare value-less returns discovered by lookahead in primary result-source procedures.
        /// Provisionally rejected source statement blocks include these nested statements.
        /// </summary>
        public HashSet<SqlReturnStatement> ValuelessSourceReturns { get; } = new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Returns with a value discovered by the same lookahead. They are already one-value return sites, so exit cursors can declare the cursor type even when a valueless source return was not already visited.
        /// </summary>
        public List<SqlReturnStatement> ScalarReturns { get; } = new();

        /// <summary>
        /// Defaults to the shared T-SQL type solver instance; the setter allows a different solver
        /// to be substituted.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = TSqlTypeSolver.Instance;

        /// <summary>
        /// Tracks the row-counter variable names already emitted in the current execution
        /// unit, so the [@@ROWCOUNT](xref:RowCountVisitEvents.RowCountTemplate) expansion
        /// and the [GET&#x200B;_DMLPROCESSEDROWS _IMMEDIATE](xref:SnowConvert.TSqlToSnow.VisitEvents.RowCountVisitEvents.SnowScriptNoAssignmentRowCountStatement)
        /// assignment in [@@ROWCOUNT AFTER INSERT/UPDATE/DELETE](xref:RowCountVisitEvents.RowCountAfterExprTemplate)
        /// emit [DECLARE](xref:DeclareTemplate) for the same variable at most once.
        /// </summary>
        public ISet<string> EmittedRowcountRowCounters { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Starts at 1 while TotalResultSet starts at 0, so this value looks like a one-based
        /// position and the total like a count.
        /// </summary>
        public int CurrentResultSet { get; set; } = 1;

        /// <summary>
        /// Tracks CURSOR variables declared as an OUTPUT PARAMETER of the input proc.
        /// </summary>
        public ISet<string> CursorVariablesUsedAsOutParameters { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Per-cursor-name reconstituted call args (`<paramList>`, `<pkList>`) aggregated from SET assignments whose RHS is a cursor reconstitution.
        /// Key: lowercase cursor name. Value: (statement that first
        /// hosted the call (used as Parent so the EXEC-payload walker finds it),
        /// argument list). Drained by the dynamic-SQL-block exit code.
        /// </summary>
        public IDictionary<string, (ICompound FirstHost, List<TSqlCursorBindArgument> Args)> CursorBindArguments { get; } = new Dictionary<string, (ICompound, List<TSqlCursorBindArgument>)>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Map of parameter names to their SQL-Server data types (the parameters of the
        /// enclosing stored procedure). Used by SELECT INTO variable-args to disambiguate
        /// STRING-named things: a name that is a declared @parameter (e.g. `@sp` of type
        /// VARCHAR) should be wrapped in Convert.ToString for STRING targets, but
        /// a name that is a SnowScript local variable of type DECIMAL or any other
        /// non-STRING type (e.g. `v_sp` declared `DECIMAL(10,2) :=`) must NOT be wrapped
        /// because the local-variable namespace is shared between `ScriptIdentifier`
        /// and `SqlIdentifier` start states — the grammar collapses every unknown
        /// identifier to `SqlIdentifier`, so a hardcoded allowlist of which names to
        /// wrap cannot tell the two cases apart. The converter checks this map first
        /// (parameter) and falls back to the TypeSolver (local variable) before emitting.
        /// Populated when the create-procedure visitor walks the parameter list.
        /// </summary>
        public IDictionary<string, SqlTypeAttribute> SnowScriptParameterDataTypes { get; } = new Dictionary<string, SqlTypeAttribute>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Innermost TOP expression on top; the setter allows the stack to be swapped as a whole.
        /// </summary>
        public Stack<SqlExpr> TopToLimitExpressions { get; set; } = new Stack<SqlExpr>();

        public TSqlToSnowContext(
            ExceptionHandler exceptionHandler,
            IEwiProcessor ewiProcessor,
            ILocationService locationService
        ) : base(exceptionHandler, ewiProcessor, locationService)
        {
            // Lookups in this map ignore case, so variable names that differ only in letter case
            // share one entry.
            DontExecuteVariable = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Temporal ctor for testing purposes, this knows how to parse as Sql or SnowScript
        /// </summary>
        public TSqlToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler) : this(exceptionHandler, ewiProcessor, locationService)
        {
            // Only this constructor creates a fresh assessment state and a T-SQL visit event
            // handler; the main constructor leaves both to the base class or to the caller.
            AssessmentState = new AssessmentState();
            visitEventHandler = new VisitEvents.TSqlVisitEventHandler();
        }

        /// <summary>
        /// These GOTO flags start false; ShouldObjectBeTagged reads the batch flag.
        /// </summary>
        public bool IsInsideBatchWithGotoLabel { get; set; } = false;
        public bool IsInsideProcedureWithGotoLabel { get; set; } = false;
        public bool IsInsideProcedureWithAnyGoto { get; set; } = false;
        public bool ProcedureScopesLockTimeout { get; set; }
        public bool ProcedureScopesDateInputFormat { get; set; }
        public bool IsInsideView { get; set; } = false;

        /// <summary>
        /// Execution-unit scoped so that, once an session-absolute DEFAULT_SCHEMA_NAME request is
        /// emitted, later batches in the same SnowScript unit do not repeat it.
        /// </summary>
        public bool ScriptDefaultSchemaApplied { get; set; }

        /// <summary>
        /// True while a procedure that also declares `WITH SCHEMABINDING` had a polybase
        /// `[CREATE EXTERNAL TABLE …]` headed to `TEMPORARY TABLE` in its
        /// CREATE-TABLE-AS-SELECT lowering. Snowflake's procedure-level binding analysis is conservative:
        /// the converted TEMPORARY TABLE is treated as a
        /// descendant of its source namespace, blocking `ALTER VIEW … SWAP WITH …` and
        /// `DROP { SCHEMA | DATABASE }` of the source namespace —
        /// a Snowflake-strict refusal SQL Server's binder would not raise.
        /// Read by `TSqlProcedureVisitEvents.BeforeTSqlProcedureDeclarationVisiting`,
        /// which appends `EXECUTE AS CALLER` so the procedure runs under the caller's
        /// context, relaxing the conservative check.
        /// </summary>
        public bool ConvertedPolyBaseExternalTableInProcedure { get; set; }
        /// <summary>
        /// The GOTO label sets and maps start as null rather than empty, so readers must check for
        /// null before use.
        /// </summary>
        public HashSet<string> GotoDecomposedLabelNames { get; set; } = null;
        public HashSet<string> GotoNestedLabelNames { get; set; } = null;
        public Dictionary<string, int> GotoBackwardLoopLabels { get; set; } = null;
        public TSqlForwardGotoSkipClaim GotoForwardSkipClaim { get; set; } = null;

        /// <summary>
        /// Locks the predicate every consuming-BEGIN-scope and IF-rewrite classifier reuses —
        /// `_IMMEDIATE` markers, control-flow participation, and forward GOTO pair
        /// selection all ask it. Two questions, neither of which is "is this a
        /// diagnostic":
        ///
        /// 1. **Range.** SQL Server's GOTO is execution order. Snowflake script
        ///    labels are destinations only. A later sibling scope is skipped only
        ///    when the imperative parser already established that a referenced
        ///    label lives there — neither pair adjacency nor a lexical end has
        ///    runtime evidence. A statement after a groups' tail has no transfer
        ///    and must execute. When present the transfer stays a forward jump;
        ///    reversing an unsupported unconditional one creates a retry loop,
        ///    while a future conditional one must self-guard.
        ///
        /// 2. **Existence.** Wrapping a guard whose label has no standalone exit
        ///    impls in an IIF would announce `Goto statement for missing label`
        ///    for what is already a "relocated" diagnostic. The set lets the
        ///    emitters fire the diagnostic exactly once at the cut site.
        /// </summary>
        public bool IsForwardSkipJump(SqlGoto gotoNode)
        {
            // A null goto node or a goto without a label yields a null name here rather than an
            // exception; the claim lookups below then receive null and decide on their own.
            String gotoText = gotoNode?.Label?.GetName(NameFormat.Exact);
            // A goto counts as a forward skip when the forward-skip claim owns its label or when
            // the label is an exit label of either exit claim. With no forward claim set, only the
            // exit-label test can make this true.
            return (GotoForwardSkipClaim?.ContainsLabel(gotoText) ?? false) ||
                   IsExitLabel(gotoText);
        }

        public bool IsExitLabel(String labelName)
        {
            // Both exit claims are consulted, the ordinary one first. When a claim is not set it
            // contributes false, so with neither claim set every label is reported as not being an
            // exit label.
            return (GotoExitLabelClaim?.ContainsLabel(labelName) ?? false) ||
                   (GotoTryExitLabelClaim?.ContainsLabel(labelName) ?? false);
        }

        public String GetExitLoopLabel(String labelName)
        {
            // The ordinary exit claim wins over the TRY exit claim. The TRY claim is asked only
            // when the first claim is absent or returns null for this label. When both give
            // nothing the result is null, so callers must handle a missing loop label.
            return GotoExitLabelClaim?.GetLoopLabel(labelName) ?? GotoTryExitLabelClaim?.GetLoopLabel(labelName);
        }

        /// <summary>
        /// Returns null, not an empty set, while no forward-skip claim is in place, so readers must
        /// check for null before enumerating.
        /// </summary>
        public HashSet<string> GotoForwardSkipLabels => GotoForwardSkipClaim?.Labels;
        public TSqlBatchExitLabelClaim GotoExitLabelClaim { get; set; } = null;

        /// <summary>
        /// Exit reference that syntactically begins a terminal TRY region inside an rundown wave
        /// with no explicit enclosing GOTO loop. Its claim remains separate from
        /// diagnostic labels: an exact label named Continue still needs its normal
        /// diagnostic when no GOTO references it.
        /// </summary>
        public TSqlBatchExitLabelClaim GotoTryExitLabelClaim { get; set; } = null;

        /// <summary>
        /// TryPeek keeps this false on an empty frame stack instead of throwing; only the innermost
        /// frame decides, so a dynamic-SQL frame further down the stack does not count once an
        /// ordinary frame is pushed above it.
        /// </summary>
        public bool IsInsideDynamicSqlStringBlock => BatchGotoClaimFrames.TryPeek(out var frame) && frame.IsDynamicSqlString;
        /// <summary>
        /// No default, so this is null until a caller assigns it.
        /// </summary>
        public TSqlExecutedStringParameters ExecutedStringParameters { get; set; }
        /// <summary>
        /// Null until a masking signature is recorded.
        /// </summary>
        public string MaskingSignature { get; set; } = null;

        public bool IsUsingDatabase { get; set; } = false;

        /// <summary>
        /// Database of the routine currently being converted: the USE target in effect
        /// inside a Transact procedure when no custom database name is configured,
        /// otherwise empty.
        /// </summary>
        public string RoutineDatabaseName
        {
            get
            {
                // All three conditions must hold together. A configured custom database name
                // always suppresses the USE target, and outside a procedure, or for any source
                // language other than Transact (compared without regard to case), the result is
                // empty.
                if (IsInsideProcedure &&
                    string.IsNullOrEmpty(CustomDatabaseName) &&
                    string.Equals(SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase))
                {
                    // This returns the USE target name rather than CurrentUseDatabaseName or
                    // AssumedCurrentDatabaseName; it can still be empty when no USE target has
                    // been recorded.
                    return CurrentUseDatabaseTargetName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// False until set.
        /// </summary>
        public bool IsInTableValuedFunction { get; set; }

        /// <summary>
        /// The inline program of a table-valued function body whose single RETURN(query) was
        /// lowered to a query — the projection (when explicitly present) wrapped over the body's
        /// visible CTE scoping plus its in-scope table-variable SETs. Recorded by the scope
        /// visitor and consumed by the return visitor, which renders the query plus
        /// body program as a direct query because the body AST is still here.
        /// Only valid for an IsCompoundStatement UDF declaration.
        /// </summary>
        public ISqlQuery LoweredTableFunctionQuery { get; set; }

        /// <summary>
        /// Per-reference refuse memo for inline TVF bodies. Absence means the body can be lowered from a
        /// return visitor; presence returns its host structure to the implementation-deferred routing tier
        /// and passes this stated reason to that refusal's EWI. The shared declaration is never mutated to
        /// carry a caller's reason: one inline call communicates through a fresh cross-list reference, and
        /// a later reference can then lower.
        /// </summary>
        public string TableFunctionBodyDeclineReason { get; set; }

        /// <summary>
        /// False until set.
        /// </summary>
        public bool IsInsideExec { get; set; }
        public ICompound PreparedNativeDynamicSqlInsert { get; set; }

        /// <summary>
        /// Output capture for a DELETE ... OUTPUT deleted.* against an SCD-protected
        /// table. The conversion of single-target INSERT statements that belong to an active section-SCD protection (which captures deleted rows Type-1 updated) reads this to insert the deleted-row values into the protection work table.
        /// </summary>
        public bool DeleteOutputCaptureClaimed { get; set; }

        /// <summary>
        /// Set by BuildDeleteDeletedOutputCapture; consumed by the next SQL-Server-to-Snowflake INSERT conversion that's convertible to a Snowflake single-target INSERT.
        /// </summary>
        public SqlInsertStatement PreparedDeleteOutputCapture { get; set; }

        /// <summary>
        /// SET-DML boundaries fire #DELETE_OUTPUT_PROTECTION_CAPTURE after the source
        /// SELECT/VALUES has converted, but before the carrier INSERT can
        /// prove that it is SCD-backed. Detach the capture immediately so a
        /// declining open-RowSet/BINARY_CHECKSUM/dedup carrier cannot inherit a
        /// later raw DELETE's single OUTPUT slot.
        /// </summary>
        public void ClaimDeleteOutputCapture()
        {
            // Claiming the capture also drops any prepared capture straight away, so a capture
            // built before the claim can never be handed to a later INSERT.
            DeleteOutputCaptureClaimed = true;
            PreparedDeleteOutputCapture = null;
        }

        public SqlInsertStatement TakeDeleteOutputCapture(out bool unconsumedClaim)
        {
            // The capture and the claim flag are read before the release below clears both;
            // reversing these steps would always return null and report the claim as consumed.
            var capture = PreparedDeleteOutputCapture;
            // The out flag reports whether a claim was outstanding at the moment of the take, even
            // when no capture statement was prepared, so a caller can tell "claimed but empty"
            // apart from "never claimed".
            unconsumedClaim = DeleteOutputCaptureClaimed;
            // Every take resets both fields, so a capture is handed out at most once; a second
            // take right after returns null with the flag false.
            ReleaseDeleteOutputCapture();
            return capture;
        }

        public void ReleaseDeleteOutputCapture()
        {
            // Resetting both fields together keeps the claim flag and the prepared statement from
            // drifting apart; leaving the flag set would make the next take report a stale claim.
            DeleteOutputCaptureClaimed = false;
            PreparedDeleteOutputCapture = null;
        }

        /// <summary>
        /// Set by UPDATE/INSERT OUTPUT-prep; consumed by the next single-target INSERT whose VALUES is the dedicated SELECT ... (VALUES (batch_ins) (prev_outt)) synthetic emitted by the #DMLOUTPUT directive visitor.
        /// </summary>
        public bool DmlOutputCaptureClaimed { get; set; }

        /// <summary>
        /// True while a single-target INSERT whose literal source makes SQL Server register an input
        /// SHOWPLAN row. The caller's insert conversion sets it around the source and records the Exec's
        /// number and `== …` SQL text — the digest Snowflake compiles — into the statement's runtime
        /// twin. An Exec elsewhere, or from another execution, yields neither, so only the original digest seeds [input_request_detection; 023752](xref:input_request_detection.md.FlowLineAutoParam).
        /// </summary>
        public bool PendingStaticDynamicSqlInsert { get; set; }

        /// <summary>
        /// False until set; it has no documented counterpart in this class.
        /// </summary>
        public bool PendingDisclosedDynamicSqlInsert { get; set; }

        public bool ProcedureHasExecuteAsClause { get; set; }
        public bool ProcedureExecutedAsCaller { get; set; }
        public bool ProcedureExecutedAsOwner { get; set; }
        public bool ProcedureExecutedWithEncryption { get; set; }
        public bool ProcedureExecutedForReplication { get; set; }
        public bool IsFirstElementSelect { get; set; }
        public bool IsSelectIntoExecute { get; set; }
        public bool IsInsideParameterForSqlFunction { get; set; }
        /// <summary>
        /// A depth rather than a flag, so nested checksum calls can each add one on entry and take
        /// one away on exit; the value should be back at zero once the outermost call is done.
        /// </summary>
        public int ChecksumFunctionDepth { get; set; }
        public TSqlBulkInsertManager BulkInsertManager { get; set; }
        public SqlName SqlCreateProcedureName { get; set; }

        /// <summary>
        /// Both flags start false.
        /// </summary>
        public bool ShouldCollectProcedureName { get; set; }
        public bool ShouldRemoveCulture { get; set; } = false;

        /// <summary>
        /// Used to store the declarations found in a procedure in order
        /// to move the to the header of a SnowScript anonymous block
        /// </summary>
        public List<SqlDeclarationItemWithSemiColon> SnowScriptProcedureDeclarations { get; set; } = null;

        /// <summary>
        /// A <c>RETURN</c> position repaired inside a scalar-UDF callee inlined as a binding: the
        /// clean exit bypasses the body's remaining statements, arms the visitor's terminal
        /// ScriptingReturnVariable synthesis, and records the return expression. The callee
        /// converter publishes it instead of returning null; an empty-body inline declines and
        /// lowers to the callee's native reference.
        /// </summary>
        public TSqlInlinedCalleeExit InlinedCalleeExit { get; set; } = null;

        /// <summary>
        /// During a scalar-callee fold, supplies the callee's normalized body to the second license
        /// consultation. The body's submitted-text identity and twelve-body names let the type-safety
        /// gate recognize the provably reachable `callee: SELECT …; RETURN;` position, which tolerates
        /// `@name.*` projections resolving to that locally persisted type.
        /// </summary>
        public (ICompound Body, HashSet<string> BodyIdentifierNames)? SourceRoutineBodyIdentifiers { get; set; } = null;

        /// <summary>
        /// Staging list for declarations collected from an interior anonymous
        /// block. Kept separate from the procedure-level list because
        /// the block belongs to the enclosing procedure.
        /// </summary>
        public List<SqlDeclarationItemWithSemiColon> AnonymousBlockDeclarations { get; set; } = null;

        /// <summary>
        /// Dynamic SQL plan produced by a CALL visit and consumed by
        /// the immediately following generic acceptance of that SqlExecute.
        /// </summary>
        public (SqlExecute Execution, RuntimeStatementPlan Plan)? PendingRuntimeSpExecuteSqlPlan { get; set; }

        /// <summary>
        /// Origin root of a runtime SP statement being converted. Set with the
        /// index to read the already converted text with its inherited source
        /// anchors. Both are null when a transient unit has no normalized tree.
        /// </summary>
        public ICompound RuntimeAssembledOriginRoot { get; set; }

        /// <summary>
        /// Keyed by (line, column) pairs; used together with RuntimeAssembledOriginRoot, and null
        /// when no index has been set.
        /// </summary>
        public Dictionary<(int Line, int Column), ICompound> RuntimeAssembledOriginIndex { get; set; }

        /// <summary>
        /// Per-procedure counter that disambiguates [$DCALL](xref:DynamicProcedureCallIndexSegment) for
        /// [dynamic procedure call converter](xref:DynamicProcedureCallConverter). Incremented by the
        /// dynamic-EXEC path in [SqlExecuteVisitEvents](xref:SnowConvert.TSqlToSnow.VisitEvents.SqlExecuteVisitEvents)
        /// when it emits a direct CALL. Counted per-procedure (not per-statement) because SC_STATUS —
        /// the variable the validator overwrites — is itself procedure-scoped, so per-statement numbering
        /// can't disambiguate two call sites in the same proc body.
        /// </summary>
        public int DynamicProcedureCallIndex { get; set; } = 0;

        /// <summary>
        /// Collects all the drop statements produced when a DROP statement is found and the CreateParameterAndResultSetVisitor option is activated
        /// (we need to parse the project multiple times in the same execution). They are moved to the end of the file in AfterVisiting method.
        /// </summary>
        public List<SqlStat> DropTableStatements { get; set; } = null;

        /// <summary>
        /// Used for the temporary table creation produced by the StoreProcedureResultSetVisitor. The result set table creation is placed at the beggining of the file in AfterVisiting method.
        /// </summary>
        public List<SqlStat> BodyStartCreateTableStatements { get; set; } = null;

        /// <summary>
        /// String used to indicate that a file was created by the StoreProcedureResultSetVisitor. Used to prevent the visitor from inlining some of its temporary tables over and over.
        /// </summary>
        public string TemporaryTableCreationRoutine { get; set; } = null;

        /// <summary>
        /// No default, so this is null until a pass assigns it.
        /// </summary>
        public TSqlSessionTableCallGraph SessionTableCallGraph { get; set; }

        /// <summary>
        /// Set at the top of each reads-declared procedure's body visit by
        /// theness pass: true when the procedure's subtree reaches a
        /// cross-execution-unit call site — the only case where Snowflake's mandatory
        /// EXECUTE AS OWNER changes the reads opinion's meaning (a converted table function's
        /// returned rows would be read back while the owner's context is still
        /// active). Off-branch table usage never sets it; the procedure then converts
        /// to EXECUTE AS CALLER, reconstituting SQL Server's lack of an ownership transition.
        /// </summary>
        public bool ProcedureReadsNestLevel { get; set; }

        /// <summary>
        /// Name generator for the current conversion pass.
        /// </summary>
        public IUniqueNameGenerator NameGenerator { get; set; }

        /// <summary>
        /// Flagged during conversion of the first string of `sp_executesql`/`sp_execute` — that
        /// argument is the dynamic SQL text.
        /// </summary>
        public bool IsStringForExecuteStatement { get; set; } = false;

        /// <summary>
        /// EXEC(@sql-only) Skip. ISqlTransformContext does not
        /// declare this computed getter; cast to TSqlToSnowContext at the consulting site.
        /// </summary>
        public Lazy<bool> IsOnlyExecutedString { get; set; } = null;

        /// <summary>
        /// Name of the stored procedure currently being converted. Surfaced here so event handlers
        /// that receive an unrelated subtree (e.g. the SELECT body inside a procedure) can still
        /// recognize EWIs scoped to a specific procedure decline by their name match.
        /// Set by TSqlProcedureVisitEvents at the start of each procedure visit; cleared between files.
        /// </summary>
        public ISqlName CurrentProcedureName { get; set; }

        /// <summary>
        /// Owned by the conversion pass. Carries the SQL-Server-subset
        /// function-body symbol graph consumed by both the inline-admissibility classifier
        /// and the cross-procedure dependency tracker.
        /// </summary>
        public FunctionDependenciesGraph FunctionDependenciesGraph { get; set; }

        /// <summary>
        /// Owned by the conversion pass. Carries the table-function vocabulary for the general
        /// expression fold, kept separate from the scalar transformation vocabulary.
        /// </summary>
        public ITSqlFunctionFoldAdmissions FunctionFoldAdmissions { get; set; }

        /// <summary>
        /// Owned by the conversion pass. Distinguishes mutual recursion from harmless repeated
        /// inline-prefix definitions.
        /// </summary>
        public ITSqlFunctionCallCycles FunctionCallCycles { get; set; }

        /// <summary>
        /// Columns of a multi-statement table-valued function being converted, in definition
        /// order, with their symbol types. Stamped onto the SELECT ... INTO table
        /// variable write statements of the BODY PROGRAM (the function's FROM only;
        /// callers have explicit definitions or OBJECT projections carrying
        /// their own types), and injected as a VARIANT column when the
        /// body converts as a query or when a plain function correctly [update_locking_rowcount](xref:update_locking_rowcount.md.compliance_learning) refuses a
        /// caller SELECT ... INTO target.
        /// </summary>
        public Dictionary<int, SqlSymbolType> FunctionColumns { get; set; }

        /// <summary>
        /// No default, so this is null until assigned.
        /// </summary>
        public FunctionPatternInfo FunctionPattern { get; set; }

        /// <summary>
        /// Marks that the visitor is currently visiting an ALTER TABLE statement.
        /// Set by TSqlAlterTableVisitEvents at BeforeVisiting, cleared at AfterVisiting
        /// and at every pass boundary. Consumed by expression visitors that need to
        /// know they are inside an alter-table rewrite (e.g. RowCountVisitEvents)
        /// without having to walk the parent chain — a walk that crosses reparented
        /// nodes and can wrongly reach an unrelated ALTER TABLE.
        /// </summary>
        public bool IsInsideAlterTable { get; set; }

        /// <summary>
        /// True if the ALTER TABLE target refers to the current database (i.e. db == "__current__").
        /// Set by TSqlAlterTableVisitEvents before converting the subtree. Snowflake does not
        /// accept the <c>db.schema.table</c> form for ALTER TABLE, CREATE SEQUENCE, or CREATE INDEX
        /// targets, so when this is true the conversion strips the database prefix and pulls the
        /// identifiers up to PostProcessAnonymousBlock so ALTER COLUMN sub-actions can resolve
        /// against the parent's Arguments. When false (cross-database reference such as
        /// <c>otherdb.dbo.t</c>), the prefix is preserved.
        /// </summary>
        public bool IsAlterTableTargetInCurrentDatabase { get; set; }

        /// <summary>
        /// Set by SqlAlterTableAddConstraintVisitEvents.AfterVisiting when the constraint being
        /// dropped was marked as a cross-schema FK (db/server non-empty and not '__current__').
        /// Cleared at BeforeVisiting of each ALTER TABLE statement. The FTR-055
        /// EWI decline for complex ALTER TABLE constraint action reads this flag in
        /// ShouldDeclineComplexAlterStatement and this >2 rewrite check uses it to
        /// avoid a drop-plus-re-add rewrite that escalates to a Recreate-the-whole-target conversion.
        /// </summary>
        public bool HasWithCheckClauseRemoved { get; set; }
        /// <summary>
        /// Pairs with HasWithCheckClauseRemoved for the NOCHECK form; false until set.
        /// </summary>
        public bool HasWithNoCheckClauseRemoved { get; set; }

        /// <summary>
        /// True while visiting a SqlCreateSynonym. Used by the alter-table new-line visit events
        /// to skip the FTR-055 EWI ('complex ALTER TABLE constraint action')
        /// for the inner SqlAlterTable wrapper that CreateSynonym
        /// embeds when the synonym target is `ALTER TABLE ... SWITCH PARTITION <n> TO <t>`.
        /// The whole SqlCreateSynonym is detached in BeforeVisiting (the Snowflake
        /// synonym syntax is incompatible with ALTER TABLE partition switching), so
        /// the inner alter-table visits would otherwise still fire EWIs against a
        /// node that is about to be removed.
        /// </summary>
        public bool IsInCreateSynonym { get; set; }

        /// <summary>
        /// True while the visitor is inside a SqlIfElse conversion, where a polybase business table
        /// function becomes a view rather than a TEMPORARY TABLE. Read at its conversion to
        /// emit `TEMP[ORARY] VIEW` in place of the default CTAS `[update_locking_rowcount](xref:update_locking_rowcount.md.compliance_learning)`.
        /// See SC_EWI_DETECTED_CONVERTED_EXTERNAL_TABLE_BUSINESSFUNCTION2 / SSC-PND-1401.
        /// </summary>
        public bool IsInsideIf { get; set; }

        /// <summary>
        /// True while inside the emitted dynamic-SQL RESULTSET-to-relation wrap
        /// (the `(SELECT [* FROM Create;](xref:update_locking_rowcount.md.compliance_learning)` double parenthesization). Inside that wrap a `CREATE TABLE` must
        /// not split into an R002 parameter-and-result-set table plus a routine
        /// drop: no identifier it emits would remain visible after the wrap.
        /// Single-nest only — a nested dynamic-SQL RESULTSET inside this wrap
        /// does not flip CreateParameterAndResultSetVisitor back on,
        /// so the flag stays true throughout.
        /// </summary>
        public bool DynamicSqlBlockResultSetRefused { get; set; }

        /// <summary>
        /// True once some statement in the current dynamic-SQL block has performed
        /// a tracked `INSERT INTO #x EXEC&nbsp;…`. Snowflake's session-local temp
        /// catalog cannot distinguish the tempserver of a caller-supplied scripting
        /// expression from the tempserver of the
        /// script wrapping it, so a tracked INSERT raises error 7019 (recorded #38 in
        /// SSC-NORVEVEX-TS003) regardless of how we frame the wrapper —
        /// <c>execute immediate '…'</c> and
        /// <c>execute immediate $$ … $$</c> both fail. The structural answer is to
        /// keep the wrap converting normally and refuse materializing its
        /// RESULTSET relation: the listing then reads "found"
        /// via the visibility unit, and the later listing declines
        /// as a multi-step result set whose emitted INSERT INTO SELECT cannot
        /// reference the unowned temp (decline-only class (c), Panel does-not-call, SSC-NORVEVEX-TS003/030).
        /// </summary>
        public bool DynamicSqlBlockReturnedResultSet { get; set; }

        /// <summary>
        /// Whether any statement in the present dynamic-SQL RESULTSET block was converted after its
        /// result-row ownership had been refused. [update_locking_rowcount](xref:update_locking_rowcount.md.compliance_learning) proves no earlier
        /// statement converted, supporting later convertible statements. Every earlier statement stays converted.
        /// </summary>
        public bool DynamicSqlBlockResultSetWasRefused { get; set; }

        /// <summary>
        /// Set when the present dynamic-SQL block has a tracked INSERT; declines any
        /// later second-source INSERT in that block.
        /// </summary>
        public bool DynamicSqlBlockHasBulkInsert { get; set; }
        /// <summary>
        /// A count, not a flag; it starts at zero.
        /// </summary>
        public int NestedCapturedResultSetCount { get; set; }

        /// <summary>
        /// True while a captured SELECT sits conditionally inside an IF-ELSE or CursorLoop
        /// statement. Snowflake's scripting `LET rs
        /// RESULTSET := ...` has to be declared in the block's declaration
        /// section to land at the scripting result top, so a conditionally
        /// reached capture cannot be hoisted there; it would either fail to
        /// compile at the top of the script or land under the
        /// 1003 scope error at runtime.
        /// </summary>
        public bool ResultSetAssignedConditionally { get; set; }

        /// <summary>
        /// Whether a resultset is already assigned in the batch being converted.
        /// </summary>
        public bool BatchDynamicSqlResultSetCaptured { get; set; }

        /// <summary>
        /// Overrides the Parent getter to swallow the exception thrown when the parent chain is walked one step beyond an already-detached anchor.
        /// </summary>
        public new ICompound Parent
        {
            get
            {
                // Only the base getter is guarded. Any exception from walking the parent chain is
                // swallowed and turned into null, so callers cannot tell a real root from a failed
                // walk and must treat null as "no usable parent".
                try
                {
                    return base.Parent;
                }
                catch (System.Exception)
                {
                    // Returning null here also hides exceptions that have nothing to do with a
                    // detached anchor.
                    return null;
                }
            }
        }

        /// <summary>
        /// Since TSql allows to declare variables anywhere (but still at statement level)
        /// we must keep track of the current declaration in order to move the inline initializers
        /// to assignment statements.
        /// (In SnowScript variables can only be initialized at declaration)
        /// </summary>
        public bool IsInsideDeclare { get; set; } = false;



        /// <summary>
        /// Used to collect RESULTSET declarations in order to move them to the end of an anonymous block result set.
        /// </summary>
        public List<SqlDeclarationItemWithSemiColon> ResultSetToReturnDeclaration { get; set; } = null;

        /// <summary>
        /// If true, batches need to be converted to a SnowScript anonymous block.
        /// </summary>
        public bool BatchToAnonymousBlock { get; set; } = false;

        /// <summary>
        /// True when a procedure/function body anchors a SnowScript declaration block and remaining top-level statements need the scripting variable transform.
        /// </summary>
        public bool BindRemainingBatchAsScriptingVariables { get; set; } = false;
        /// <summary>
        /// These helper flags all start false and are set individually, so each XML helper is
        /// requested only on its own need.
        /// </summary>
        public bool NeedsXmlDescendantExistHelper { get; set; } = false;
        public bool NeedsXmlNamespacePathHelper { get; set; } = false;
        public bool NeedsXmlNamespaceSelectHelper { get; set; } = false;
        public bool NeedsXmlNamespaceAttributesHelper { get; set; } = false;

        /// <summary>
        /// True when the current TSql statement is being converted to a SnowScript statement.
        /// </summary>
        public bool IsScriptStatementInsideScriptingBlock => BatchToAnonymousBlock || IsInsideDynamicSqlBlock;




        /// <summary>
        /// Used to move IDENTITY FMD from create table into alter column.
        /// </summary>
        public bool ShouldAddIdentityFmd { get; set; } = false;

        /// <summary>
        /// A running total that starts at zero; distinct from CurrentResultSet, which starts at 1.
        /// </summary>
        public int TotalResultSet { get; set; } = 0;
        /// <summary>
        /// No initializer, so this starts at the int default of zero.
        /// </summary>
        public int RowDependentAssignCursorCounter { get; set; }
        public int ProcedureResultSetCount { get; set; } = 0;

        /// <summary>
        /// Null until a MERGE rewrite assigns it.
        /// </summary>
        public string MergeTargetQualifyAlias { get; set; }

        /// <summary>
        /// Temporary-WITH-query name (ISqlQuery CommonTableExpression[0]) synthesized from
        /// a MERGE USING-subquery source by the rewriter and NOT YET CONVERTED. Lets the
        /// subquery-reference visitor recognize the leaf CommonTableExpressionReference the
        /// selector produces and resolve it to the target name-mapping, so the recursive-CTE
        /// cross-boundary check does not run on the parser-arm strings. Cleared once the
        /// rewrite finishes wrapping.
        /// </summary>
        public string MergeTargetCteName { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public string MergeTargetFromAlias { get; set; }

        /// <summary>
        /// Our Snowflake target FROM-item alias for the synthesized WITH-list target ref
        /// (the name-mapping record's AliasName.Value), keyed by target-object key identity.
        /// Snowflake rejects the target qualifier inside a MERGE CTE body (selected-list
        /// alias; inner-WHERE correlated predicate) with “invalid identifier”, so both
        /// production TSqlColumnExpressionVisitEvents paths (selected list and inner
        /// expression) consult this map to substitute a target reference/qualifier by key
        /// identity and emit the target's FROM alias instead. The outer predicate and the CTE
        /// name reference reuse MergeTargetQualifyAlias verbatim and are untouched. Value-copied
        /// on the same ctx-copy pass that carries MergeTargetCteName.
        /// </summary>
        public MergeTargetCteScope MergeTargetCteScope { get; set; }


        /// <summary>
        /// Used to determine if the Alter Table statement contains unsupported constraints.
        /// </summary>
        [Obsolete("This flag should be removed with the refactor proposed in SCT-10405")]
        public bool ShouldLookForUnsupportedAlterTableConstraints { get; set; }

        /// <summary>
        /// Used to determine if the Alter Table statement contains unsupported alter table constraints,
        /// in order to Recreate and transform a SQL server query to a supported snowflake query, in the cases listed on SCT-9631.
        /// </summary>
        [Obsolete("This flag should be removed with the refactor proposed in SCT-10405")]
        public bool IsUnsupportedAlterTable { get; set; } = false;

        /// <summary>
        /// Null until sequence transformation data is recorded.
        /// </summary>
        public TSqlSequenceTransformationInfo SequenceTransformationInfo { get; set; } = null;

        /// <summary>
        /// True for plain (non-TABLE) non-compute T-SQL functions, which emit as a SQL scalar UDF
        /// rather than a SnowScript MEMOIZABLE FUNCTION — see TSqlFunctionDeclarationVisitEvents.
        /// </summary>
        public bool ShouldEmitInlineSqlUdfBody { get; set; }

        /// <summary>
        /// Used to determine if the current code unit is inside a create procedure unit or a batch to anonymous block unit.
        /// </summary>
        public bool IsInsideScriptNode() => IsInsideProceduralObject || BatchToAnonymousBlock;

        /// <summary>
        /// Looks up the transformation pattern of a function in the dependency graph, letting the fold admissions resolve it when present.
        /// </summary>
        public FunctionTargetTransformation? GetFunctionPattern(ISymbolKey functionSymbolKey)
        {
            // Reading the property once into a local keeps the null test and the lookup on the
            // same graph instance, even if the property is reassigned in between.
            var graph = FunctionDependenciesGraph;
            // Without a dependency graph there is no pattern at all; fold admissions are not
            // consulted in that case, even when they are set.
            if (graph == null) return null;
            var graphPattern = graph.GetPattern(functionSymbolKey);
            var foldAdmissions = FunctionFoldAdmissions;
            // Fold admissions receive the graph's pattern and may replace it. When no admissions
            // are set, or they return null, the graph's own pattern is used, so a null from the
            // admissions never hides a pattern the graph found.
            return foldAdmissions?.ResolvePattern(functionSymbolKey, graphPattern) ?? graphPattern;
        }

        public override bool ShouldObjectBeTagged()
        {
            // Objects inside a batch that holds a GOTO label are never tagged; every other case is
            // left to the base rule.
            if (IsInsideBatchWithGotoLabel)
            {
                return false;
            }
            return base.ShouldObjectBeTagged();
        }

        protected override void ExecuteSetupVisitorEvents(IDelegatorVisitor<IAst> visitor)
        {
            this.SetupVisitor<TSqlToSnowContext>(visitor);
        }

        protected override void ExecuteUnsetVisitorEvents(IDelegatorVisitor<IAst> visitor)
        {
            this.UnsetVisitor<TSqlToSnowContext>(visitor);
        }

        string ITSqlToSnowContext.ParentFileName
        {
            // The explicit interface implementation forwards to the inherited property, so both
            // names always read and write the same value.
            get
            {
                return ParentFileName;
            }
            set
            {
                ParentFileName = value;
            }
        }

    }
}
