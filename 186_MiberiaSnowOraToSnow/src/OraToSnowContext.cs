using System.Collections.Concurrent;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.SymbolTable;
using System;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment.Models;
using System.Linq;
using Miberia.Snow.OraToSnow.Tables;

namespace Miberia.Snow.OraToSnow
{
    public class OraToSnowContext : ToSnowContext, IOraToSnowContext
    {
        //=============================================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="OraToSnowContext" /> class.
        /// </summary>
        /// <param name="ewiProcessor">The ewi processor.</param>
        /// <param name="locationService">The location service.</param>
        /// <param name="exceptionHandler">The exception handler.</param>
        //=============================================================================================
        public OraToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler)
            : base(exceptionHandler, ewiProcessor, locationService, new OraKeySelector(), new OraCodeUnitInformationHierarchy())
        {
            // Every new context starts with a fresh assessment state.
            AssessmentState = new AssessmentState();
        }

        public Stack<IBulkCollectIntoTargets> BulkCollectIntoTargetScopes { get; } = new Stack<IBulkCollectIntoTargets>();

        //=============================================================================================
        /// <summary>
        /// Gets or sets a variable PackageConstantDictionary
        /// </summary>
        //=============================================================================================
        public Dictionary<string, OraPlConstantDeclaration> PackageConstantDictionary { get; set; }

        public IBulkCollectIntoTargets BulkCollectIntoTargets { get; set; }
        public Stack<OraSelectBody> CurrentSelect { get; set; }
        public Stack<bool> ShouldNlssortBeConverted { get; set; }
        public string CurrentImplicitSchema { get; set; } = string.Empty;

        /// <summary>
        /// Store of disabled constraint definitions, keyed by table name.
        /// When a constraint is disabled via ALTER TABLE ... DISABLE CONSTRAINT,
        /// the definition is captured here so inline validation can be emitted at usage sites.
        /// </summary>
        internal Dictionary<string, Dictionary<string, OraDisabledConstraintDefinition>> DisabledConstraintDefinitions { get; } = new Dictionary<string, Dictionary<string, OraDisabledConstraintDefinition>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets or sets the names to ignore in Translation for Apply Schema.
        /// </summary>
        /// <value>The names to ignore in apply schema.</value>
        public HashSet<string> NamesToIgnoreInApplySchema { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public bool IsInCreateOrReplaceSynonym { get; set; }
        public bool EnclosingRoutineUsesInvokerRights { get; set; }
        public string CurrentPackageName { get; set; } = string.Empty;
        public bool PackagesAsSchemas { get; set; } = true;
        public bool ReplaceOraPlPlaceHolderExpr { get; set; }
        public OraPlSqlBlock TopBlock { get; set; }
        public bool ShouldTransformSynonyms { get; set; } = true;

        public Stack<SqlDeclarationItemList> CurrentDeclareSection { get; set; } = new Stack<SqlDeclarationItemList>();
        /// <summary>
        /// Stack of cursor-FOR-loop descriptors for the loops currently being transformed.
        /// </summary>
        public Stack<OraCursorForLoopFrame> CursorForLoopFrames { get; } = new Stack<OraCursorForLoopFrame>();

        /// <summary>
        /// Bind lists are keyed by an integer id, not by cursor name.
        /// </summary>
        public Dictionary<int, OraCursorBindList> CursorBindLists { get; } = new Dictionary<int, OraCursorBindList>();

        public HashSet<string> CursorForLoopVariableNames { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reserves a unique iterator name for a cursor-FOR loop, appending a numeric suffix
        /// when the base name has already been taken in this context.
        /// </summary>
        public string AllocateCursorForLoopVariableName(string baseName)
        {
            // The base name itself is tried first; later clashes get suffixes from 2 upward, e.g.
            // "rec", "rec_2", "rec_3".
            var candidate = baseName;
            int suffix = 2;
            // HashSet.Add returns false for a name already taken, case ignored, so "REC" clashes
            // with "rec". Each name returned stays reserved for the life of this context.
            while (!CursorForLoopVariableNames.Add(candidate))
            {
                candidate = $"{baseName}_{suffix}";
                suffix++;
            }

            return candidate;
        }
        public PackageCursorState PackageCursorState { get; set; } = new PackageCursorState();
        public int ExecuteImmediateSelectIntoCounter { get; set; }
        public int TemporaryCursorCounter { get; set; }
        public int NameExceptionCounter { get; set; }
        public int ConnectByNoCycleCounter { get; set; }
        /// <summary>
        /// Each tuple holds an integer then two strings per user-defined exception.
        /// </summary>
        public List<Tuple<int, string, string>> UserDefinedExceptionRecords { get; set; } = new List<Tuple<int, string, string>>();
        public List<string> RuntimeMessageVariables { get; } = new List<string>();
        public ProceduralContext ProceduralContext { get; set; } = new ProceduralContext();

        /// <summary>
        /// Package-body variables that must be declared in the generated body, keyed by variable name.
        /// </summary>
        public IDictionary<string, Miberia.AnsiSql.AST.IType> PackageVariablesToBeDeclared { get; set; } = new Dictionary<string, Miberia.AnsiSql.AST.IType>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Maps a package-scoped variable name to the local scratch variable used when
        /// lifting <c>SELECT … INTO</c> with multiple targets.
        /// </summary>
        public IDictionary<string, string> PackageVariableSelectIntoScratchVariables { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Package-body record variables to be declared: keys are variable names, values are the
        /// <see cref="SqlSymbolType"/> describing their row type.
        /// </summary>
        public IDictionary<string, SqlSymbolType> RecordVariablesToBeDeclared { get; set; } = new Dictionary<string, SqlSymbolType>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Nested procedure/function declarations flattened from the body's outermost declare section.
        /// </summary>
        public List<SqlDeclarationItemWithSemiColon> FlattenedNestedProcedureDeclarations { get; } = new List<SqlDeclarationItemWithSemiColon>();
        /// <summary>
        /// The local nested-routine declarations flattened from each block declare section.
        /// </summary>
        public List<SqlDeclarationItemWithSemiColon> FlattenedNestedProcedureLocals { get; } = new List<SqlDeclarationItemWithSemiColon>();
        /// <summary>
        /// Nested routine definitions lifted out of their enclosing block into sibling DDLs.
        /// </summary>
        public List<SqlDataDefinitionLanguage> LiftedNestedFunctions { get; } = new List<SqlDataDefinitionLanguage>();

        public List<AnsiSql.AST.ISqlStatement> StatsToBeAddedToPlBody { get; set; } = new List<AnsiSql.AST.ISqlStatement>();
        public Stack<List<AnsiSql.AST.ISqlStatement>> PlBodyStatsState { get; set; } = new Stack<List<AnsiSql.AST.ISqlStatement>>();
        public Stack<int> ProcedureCallCaptureCountState { get; } = new Stack<int>();
        public int ProcedureCallCaptureCount { get; set; }

        /// <summary>
        /// Stack of flags indicating whether <c>RETURNING … INTO</c> clauses are being rewritten.
        /// </summary>
        public Stack<bool> ReturningIntoRewriteState { get; set; } = new Stack<bool>();
        public bool IsRewritingReturningInto { get; set; }

        /// <summary>
        /// Materialized subqueries recorded for a later promotion pass.
        /// Keys are original (pre-transform) references.
        /// </summary>
        public Dictionary<SqlSubQuery, SqlExpr> KeepLiftedSubqueries { get; } = new Dictionary<SqlSubQuery, SqlExpr>(ReferenceEqualityComparer.Instance);
        public ConcurrentDictionary<string, byte> PendingConstraintStateLabels { get; set; }
        public Dictionary<string, string> PackageVariablesToBeUpdatedAsOutputArgument { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// Hoisted CTEs introduced while lifting nested subqueries, to be added to the
        /// enclosing body's <c>WITH</c> list.
        /// </summary>
        public List<SqlWithElement> PendingKeepCtes { get; } = new List<SqlWithElement>();


        public int KeepCteCounter { get; set; }
        /// <summary>
        /// A depth count instead of a flag, so nested handlers keep this true until the outermost
        /// one exits.
        /// </summary>
        public bool IsInsideExceptionHandler { get { return exceptionHandlerDepth > 0; } }
        int exceptionHandlerDepth = 0;
        public void EnterExceptionHandler() { exceptionHandlerDepth++; }
        /// <summary>
        /// Enter and Exit must be paired; an extra Exit drives the depth below zero and makes later
        /// checks false even inside a handler.
        /// </summary>
        public void ExitExceptionHandler() { exceptionHandlerDepth--; }
        public bool IsInCursor { get; set; }
        public int UsingClauseBindCounter { get; set; }
        public int RowGeneratorCounter { get; set; }
        public bool IsInCursorForLoop { get; set; }
        public IReadOnlyList<string> CursorFetchRecordFieldNames { get; set; }
        public OraCursorFetchRecordFlags CursorFetchRecordFlags { get; set; }
        public string ForLoopIteratorName { get; set; } = string.Empty;
        public bool IsInCursorFetchAndLoop { get; set; }

        //=============================================================================================
        /// <summary>
        /// Stack of local cursor-name scopes for routines that can shadow package cursor contexts.
        /// </summary>
        //=============================================================================================
        public Stack<HashSet<string>> LocalCursorNameScopes { get; } = new Stack<HashSet<string>>();

        //=============================================================================================
        /// <summary>
        /// For parameters that have list values as default value to lift all necessary functions.
        /// </summary>
        //=============================================================================================
        public List<IParameterSymbol> ParameterSymbols { get; set; }

        public bool IsInsidePipelinedTableFunction { get; set; }
        public bool IsInsideLiftedSqlFunction { get; set; }
        public bool IsInsideCountExistenceFunction { get; set; }

        public bool IsInsidePackageOwnerLookupFunction { get; set; }

        public string PackageOwnerLookupInOutParameterName { get; set; } = string.Empty;

        /// <summary>Name of the helper that holds the package owner lookup state.</summary>
        public string PackageOwnerLookupStateHelperName { get; set; } = string.Empty;

        /// <summary>Names of the package owner lookup state variables that must be initialized.</summary>
        public HashSet<string> PackageOwnerLookupStateVariablesToInitialize { get; } = new HashSet<string>(StringComparer.Ordinal);

        public bool UsePackageOwnerLookupInOutInput { get; set; }
        public string ViewSchema { get; set; } = string.Empty;
        public List<IParameterSymbol> ParameterList { get; set; }

        /// <summary>
        /// Package column symbols captured by the assessment pass, used by body lifting (e.g. BULK COLLECT with a package-local table type).
        /// </summary>
        public List<IColumnSymbol> ColumnSymbols { get; set; }

        public override AnsiTypeSolver TypeSolver { get; set; } = OraTypeSolver.Instance;

        //=============================================================================================
        /// <summary>
        /// Gets or sets a value indicating whether the statement corresponds to a FORALL.
        /// </summary>
        /// <value>The FORALL pattern.</value>
        //=============================================================================================
        public ForAllPattern ForAllPattern { get; set; }

        public bool InForAllErrorLoggingHandler { get; set; }
        public string ForAllErrorLoggingCollectionName { get; set; }
        public bool IsBuiltInPackageAsAssignment { get; set; }

        public bool IsPackageBody { get; set; }

        /// <summary>
        /// True when the current top-level procedure/function/package unit uses Oracle definer rights.
        /// </summary>
        public bool EnclosingPackageHasDefinerRights { get; set; }

        public Dictionary<OraOutOfLineConstraintProperty, SqlName> ForeignKeyConstraint { get; } = new Dictionary<OraOutOfLineConstraintProperty, SqlName>();

        public void ShouldNlssortBeConvertedPop()
        {
            if (ShouldNlssortBeConverted.Count > 0)
            {
                ShouldNlssortBeConverted.Pop();
            }
        }

        public override string GetImplicitHierarchyName()
        {
            // The hierarchy name is built from schema then package; both default to empty strings.
            return new[] { CurrentImplicitSchema, CurrentPackageName }.AsString();
        }

        public bool IsAnonymousBlock()
        {
            // Having a TopBlock is what marks the context as an anonymous block.
            return TopBlock != null;
        }

        public bool IsTopLevelAnonymousBlock()
        {
            // A top block counts as top-level only when it is not a block nested inside a routine.
            return TopBlock != null && !OraDecorations.IsRoutineNestedTopBlock(TopBlock, ItemInstance);
        }

        public bool IsSnowScriptTarget()
        {
            // Snowflake Scripting is the target for anonymous blocks, package owner lookup
            // functions, and procedures or functions sent to Snowscript.
            return IsAnonymousBlock()
                || IsInsidePackageOwnerLookupFunction
                || ProceduralContext.To(ProceduralObjectKind.Procedure, TargetLanguages.SnowScript)
                || ProceduralContext.To(ProceduralObjectKind.Function, TargetLanguages.SnowScript);
        }
    }
}
