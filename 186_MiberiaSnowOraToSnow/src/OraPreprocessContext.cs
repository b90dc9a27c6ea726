using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.OraToSnow.PreProcessRules;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Preprocess state for one walk; the stacks and buffers here must be pushed and popped in step
    /// with the visitor.
    /// </summary>
    public class OraPreprocessContext : PreProcessContext, IOraScopeInformationContext
    {
        /// <summary>
        /// Case-insensitive, so COL1 and col1 count as one constraint column.
        /// </summary>
        public HashSet<string> CheckConstraintColumnNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Both constructors bind the Oracle binding manager; only the exception handler differs.
        /// </summary>
        public OraPreprocessContext() : base(null, OraBindingManager.Instance) { }
        public OraPreprocessContext(ExceptionHandler e) : base(e, OraBindingManager.Instance) { }


        public string CurrentPackageName { get; set; } = string.Empty;

        public string ParametrizableCursorName { get; set; }

        /// <summary>
        /// ACTION: ORA_00663.7
        /// Buffer scope for correlated JSON_TABLE(outer.col, ...) FROM items.
        /// Request is recorded while walking the FROM item; rewrite is materialized
        /// lazily when the enclosing SqlFromClause::End fires.
        /// </summary>
        internal System.Collections.Generic.Dictionary<
            Miberia.Ora.Sql.Ast.OraSelectBody,
            OraJsonTableCorrelatedPlan
        > JsonTableBuffers { get; } = new();

        /// <summary>
        /// Keyed by select body instance, one hierarchical buffer per select.
        /// </summary>
        internal Dictionary<OraSelectBody, OraHierarchicalSelectBuffer> HierarchicalBuffers { get; } = new();

        /// <summary>
        /// Reference equality keeps two structurally equal statements apart; a value comparer could
        /// merge distinct nodes.
        /// </summary>
        internal HashSet<Zenletia.Common.AST.ICompound> RowNumReadingStatements { get; } = new(System.Collections.Generic.ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Keyed by node identity for the same reason as the row-number set above.
        /// </summary>
        internal Dictionary<ICompound, List<OraHierarchicalSelectBuffer>> PendingRejoinSelects { get; } = new(System.Collections.Generic.ReferenceEqualityComparer.Instance);

        internal Stack<OraAutonomousTransactionScopeState> AutonomousTransactionScopes { get; } = new();

        public bool CanBeTransformedToJsFunction { get; set; } = true;

        public int FunctionEmbedmentLevel { get; set; }
        public bool IsInsideTopLevelFunction { get; set; }
        public string OriginalProcedureOrFunctionName { get; set; } = string.Empty;

        /// <summary>
        /// Null until first read, then cached for the life of this context.
        /// </summary>
        private System.Collections.Generic.HashSet<string> topLevelRoutineNames;

        public System.Collections.Generic.Stack<OraSelectBody> CurrentSelect { get; set; } = new();

        /// <summary>Lazy union of <see cref="OraTopLevelRoutineNames.TryRead"/> for this parse file.</summary>
        public System.Collections.Generic.HashSet<string> TopLevelRoutineNames =>
            topLevelRoutineNames ??= OraTopLevelRoutineNames.TryRead(SymbolResolver);
        /// <summary>
        /// Stack so nested declare sections restore the outer one when popped.
        /// </summary>
        public Stack<SqlDeclarationItemList> CurrentDeclareSection { get; set; } = new();
        public string CurrentImplicitSchema { get; set; } = string.Empty;
        public ProceduralContext ProceduralContext { get; set; } = new();
        public OraNoDataFoundRegionStack NoDataFoundRegions { get; } = new();
        public OraNoDataFoundUnitStack NoDataFoundUnits { get; } = new();

        /// <summary>
        /// RAISE_APPLICATION_ERROR state for the routines being walked.
        /// </summary>
        internal Stack<OraRaiseMessageScope> RaiseMessageScopes { get; } = new();

        /// <summary>
        /// Package-level string variable names.
        /// </summary>
        internal HashSet<string> StringPackageVariables { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>Lexical / CTAS metadata for ROWID locator elimination.</summary>
        public OraRowIdLocatorWalkState RowIdLocator { get; } = new();

        /// <summary>
        /// Drop-known-table frame tracker.
        /// </summary>
        internal Stack<OraDropTableIfScopeState> DropTableIfScopes { get; } = new();

        /// <summary>
        /// Top-of-stack set of names visible in each enclosing
        /// range-variable scope.
        /// </summary>
        internal Stack<HashSet<string>> VisibleRangeVariables { get; } = new();
        /// <summary>
        /// Represent names from local variables encapsulated inside of the current block. 
        /// </summary>
        internal Stack<HashSet<string>> ActiveLocalBindingNames { get; } = new();
        /// <summary>
        /// Names of ambiguous record variables visible
        /// at the current source location.
        /// </summary>
        internal Stack<HashSet<string>> ActiveAmbiguousRecordVariableNames { get; } = new();

        internal OraDbmsSqlProtocolPreprocessState DbmsSqlProtocolPreprocess { get; } = new();

        public CreateMaterializedViewPreprocessContext MaterializedViewPreprocessContext { get; set; } = new();

        public Dictionary<string, CursorUsages> CursorsUsage { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, OraCursorFetchRecordProfile> CursorFetchRecordProfiles { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public IOraNestedRoutineTracker OraNestedRoutineTracker { get; init; } = new OraNestedRoutineTracker();

        /// <summary>
        /// Compared ordinally ignoring case, so "sum" and "Sum" both match; the
        /// comparer does not vary with the culture setting.
        /// </summary>
        public override System.Collections.Generic.HashSet<string> AggregateFunctionsInventory { get; set; } =
            new(System.StringComparer.OrdinalIgnoreCase)
            {
                "ANY_VALUE", "APPROX_COUNT", "APPROX_COUNT_DISTINCT", "APPROX_COUNT_DISTINCT_AGG",
                "APPROX_COUNT_DISTINCT_DETAIL", "APPROX_MEDIAN", "APPROX_PERCENTILE",
                "APPROX_PERCENTILE_AGG", "APPROX_PERCENTILE_DETAIL", "APPROX_RANK", "APPROX_SUM",
                "AVG", "COLLECT", "CORR", "CORR_K", "CORR_S", "COUNT", "COVAR_POP", "COVAR_SAMP",
                "CUME_DIST", "DENSE_RANK", "FIRST", "GROUP_ID", "GROUPING", "GROUPING_ID",
                "LAST", "LISTAGG", "MAX", "MEDIAN", "MIN", "PERCENT_RANK", "PERCENTILE_CONT",
                "PERCENTILE_DISC", "RANK", "REGR_SLOPE", "REGR_INTERCEPT", "REGR_COUNT", "REGR_R2",
                "REGR_AVGX", "REGR_AVGY", "REGR_SXX", "REGR_SXY", "REGR_SYY", "STATS_BINOMIAL_TEST",
                "STATS_CROSSTAB", "STATS_F_TEST", "STATS_KS_TEST", "STATS_MODE",
                "STATS_MW_TEST", "STATS_ONE_WAY_ANOVA", "STATS_T_TEST_ONE", "STATS_T_TEST_PAIRED",
                "STATS_T_TEST_INDEP", "STATS_T_TEST_INDEPU", "STATS_WSR_TEST", "STDDEV",
                "STDDEV_POP", "STDDEV_SAMP", "SUM", "SYS_OP_ZONE_ID", "SYS_XMLAGG",
                "TO_APPROX_COUNT_DISTINCT", "TO_APPROX_PERCENTILE", "VAR_POP", "VAR_SAMP", "VARIANCE",
                "XMLAGG"
            };

        /// <summary>
        /// This property holds an instance of the OraTypeSolver.
        /// <para>
        /// TypeSolver is responsible for resolution of Oracle datatypes, including user-defined types,
        /// and providing type inference for identifiers, expressions, and statements within Oracle SQL scripts.
        /// It is used by the preprocess phase to support accurate translation and transformation of 
        /// Oracle-specific types and schema elements.
        /// </para>
        /// </summary>
        /// <value>
        /// An instance of <see cref="OraTypeSolver"/> for resolving Oracle SQL type information.
        /// </value>
        public override AnsiTypeSolver TypeSolver { get; set; } = OraTypeSolver.Instance;
        /// <summary>
        /// Nesting counter; zero means outside any constraint.
        /// </summary>
        public int ConstraintNestingLevel { get; set; }

        /// <summary>
        /// In cases where the next pass (transformer) is going back one step within the AST
        /// we need to preserve a way of knowing what is the current instance this OraCompilationUnit
        /// represents.
        /// Using it consciously!
        /// </summary>
        public ICompound CurrentProceduralSourceBodyNode { get; set; }

        /// <summary>
        /// Outermost PL/SQL block of the unit being walked; null until assigned.
        /// </summary>
        public Miberia.Ora.Sql.Ast.OraPlSqlBlock TopBlock { get; set; }

        protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
        {
            // Both indexes are cleared before the handlers are attached so no state from an
            // earlier walk leaks into this one.
            OraRowIdCreateTableIndex.Clear(ItemInstance);
            CountExistenceTypeProof.Clear();

            // The cast throws if the visitor does not raise events for this context type.
            var events = (IDelegatorVisitorWithEvents<IAst, OraPreprocessContext>)visitor;
            // Start handlers run in subscription order, so row-id scopes and variables are
            // registered before the DBMS_SQL and COUNT/EXISTS handlers see the same node.
            events.StartVisitEvent += OnStartRowIdLocatorVisit;
            events.EndVisitEvent += OnEndRowIdLocatorVisit;
            events.StartVisitEvent += OnStartDbmsSqlProtocolVisit;
            events.EndVisitEvent += OnEndDbmsSqlProtocolVisit;
            events.StartVisitEvent += OnStartCountExistenceTypeProofVisit;
            events.EndVisitEvent += OnEndCountExistenceTypeProofVisit;

            // Base setup runs after the handlers are attached.
            base.SetupVisitor(visitor);
        }

        protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
        {
            // Every handler added in SetupVisitor must be removed here, or a reused visitor would
            // call into this context again.
            var events = (IDelegatorVisitorWithEvents<IAst, OraPreprocessContext>)visitor;
            events.StartVisitEvent -= OnStartRowIdLocatorVisit;
            events.EndVisitEvent -= OnEndRowIdLocatorVisit;
            events.StartVisitEvent -= OnStartDbmsSqlProtocolVisit;
            events.EndVisitEvent -= OnEndDbmsSqlProtocolVisit;
            events.StartVisitEvent -= OnStartCountExistenceTypeProofVisit;
            events.EndVisitEvent -= OnEndCountExistenceTypeProofVisit;
            base.UnsetVisitor(visitor);
        }

        private void OnStartRowIdLocatorVisit(IAst node, OraPreprocessContext context) =>
            RowIdLocator.OnStartVisit(node, context);

        private void OnEndRowIdLocatorVisit(IAst node, OraPreprocessContext context) =>
            RowIdLocator.OnEndVisit(node);

        private void OnStartDbmsSqlProtocolVisit(IAst node, OraPreprocessContext context)
        {
            // Only compound nodes open and close DBMS_SQL protocol state; leaf nodes are ignored.
            if (node is ICompound compound)
                DbmsSqlProtocolPreprocess.Begin(compound);
        }

        private void OnEndDbmsSqlProtocolVisit(IAst node, OraPreprocessContext context)
        {
            if (node is ICompound compound)
                DbmsSqlProtocolPreprocess.End(compound, context.ItemInstance);
        }

        /// <summary>Scoped COUNT/EXISTS type-proof classifier state.</summary>
        internal OraCountExistenceTypeProofWalkState CountExistenceTypeProof { get; } = new();

        private void OnStartCountExistenceTypeProofVisit(IAst node, OraPreprocessContext context) =>
            CountExistenceTypeProof.OnStartVisit(node, context);

        private void OnEndCountExistenceTypeProofVisit(IAst node, OraPreprocessContext context) =>
            CountExistenceTypeProof.OnEndVisit(node, context);

        /// <summary>
        /// Always true for Oracle.
        /// </summary>
        public override bool IsCustomFunctionResolution()
        {
            return true;
        }

        /// <summary>
        /// DUAL is the only dummy table, matched ignoring case.
        /// </summary>
        protected override bool IsDummyTableName(string tableName) =>
            tableName.Equals("DUAL", StringComparison.OrdinalIgnoreCase);
    }
}
