using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.T12ToSnow.VisitEvents;
using Miberia.T12Data.Script.Parser;
using Miberia.T12Data.Sql.Parser;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NamingUtils = Miberia.Snow.Common.NamingUtils;
using System.Xml.Linq;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Per-run converter state shared by the Teradata visitors; most members are plain flags and
/// collections that other passes read and write, so their meaning is set by those passes.
/// </summary>
public class T12ToSnowReplacerContext :
    ToSnowContext,
    ITdToSnowContext, IReplaceAssessmentContext, IForbiddenVariableContext
{
    /// <summary>Variables assigned a query that must not be executed (as T12ToJsTransformerContext keeps them).</summary>
    public Dictionary<string, bool> DontExecuteVariable { get; set; } = new Dictionary<string, bool>();

    #region Constants

    /// <summary>
    /// Starting value for generated custom exception numbers; ResetCustomExceptionsConsecutive
    /// restores it.
    /// </summary>
    internal const int DefaultCustomExceptionsConsecutive = -20001;
    #endregion

    #region Properties

    /// <summary>
    /// Dynamic SQL target names are compared case-insensitively, so "T1" and "t1" are the same
    /// entry.
    /// </summary>
    internal HashSet<string> RewrittenDynamicSqlTargets { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    internal HashSet<string> RemovedPrimaryIndexDynamicSqlTargets { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// A name in this set is never kept in RemovedPrimaryIndexDynamicSqlTargets; see
    /// NoteLiveDynamicSqlWriter.
    /// </summary>
    internal HashSet<string> LiveDynamicSqlWriters { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    internal HashSet<string> ProcedureParameterNames { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> CtesNames { get; set; } = new HashSet<string>();
    public CursorsWithReturnInformation CursorsWithReturnInformation { get; set; } = new CursorsWithReturnInformation();
    public string CurrentPrepareCursorNameScoped { get; set; } = string.Empty;
    /// <summary>
    /// Public field incremented by GetNextPreparedCursorName, so each generated cursor name gets a
    /// distinct suffix.
    /// </summary>
    public int CurrentPrepareCursorNameCount;

    public Dictionary<string, List<SqlExpr>> BindedVariablesForOpenCursor { get; } = [];
    public Dictionary<string, List<ISqlUsingItem>> PreparePatternUsingItems { get; } =
        new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> PreparePatternUsingAppliedFor { get; } =
        new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> UncapturablePreparedStatements { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> ConvertedPreparedStatementNames { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> LocalPreparedCursorStatements { get; } = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> CursorPreparedStatements { get; } = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> ReturnablePreparedCursorStatements { get; } =
        new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, string> OpenedPreparedCursorNames { get; } =
        new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> PreparedCursorIdentifiers { get; } = new(StringComparer.OrdinalIgnoreCase);
    public HashSet<string> CharacterPreparedStatements { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public ITdProcedureDeclarationItemTracker ProcedureDeclarationItemTracker { get; init; } = new TdProcedureDeclarationItemTracker();
    public List<SqlExceptionHandler> Handlers { get; private set; } = [];
    public List<(string, string, string)> RemovedDerivedPeriods { get; } = [];
    public ProceduralContext ProceduralContext { get; set; } = new ProceduralContext();
    public ISet<string> KnownTableNames { get; set; } = new HashSet<string>();
    /// <summary>
    /// -1 means no dynamic result set count has been set.
    /// </summary>
    public int NumberOfDynamicResultSets { get; set; } = -1;
    public Dictionary<string, int> NumericLiteralsInSelect { get; set; } = new Dictionary<string, int>();

    public List<SqlExceptionHandler> OtherHandlers { get; private set; } = [];
    public override AnsiTypeSolver TypeSolver { get; set; } = TdTypeSolver.Instance;
    public Stack<string> ForCursorBindingNames { get; } = [];
    public Stack<string> EnclosingForCursorRecordNames { get; } = [];
    public List<string> ForCursorRecordNames { get; } = [];

    public Dictionary<string, List<(string Search, string Replace)>> PreparedStatementMappedVariables { get; set; } =
        new Dictionary<string, List<(string Search, string Replace)>>();

    /// <summary>
    /// Tracks PREPARE statement to Sql_Query variable mappings for cursor declarations
    /// When a cursor references a prepared statement (e.g., "DECLARE show_users_cursor CURSOR FOR viewall1"),
    /// this dictionary tracks the prepared statement name (viewall1) and the Sql_Query variable (SB_TXT_P).
    /// During cursor declaration transformation, this allows linking the cursor to its backing store.
    /// Key: Prepared statement name (e.g., "viewall1")
    /// Value: The Sql_Query variable name (e.g., "SB_TXT_P")
    /// </summary>
    public Dictionary<string, string> CursorPrepareWithQueryNames { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Database names matched case-insensitively, so "dbc" also counts as a system database.
    /// </summary>
    public ISet<string> SystemDatabases { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DBC", "SYS_CALENDAR" };

    /// <summary>
    /// Gets or sets the number used for default exceptions numbering sequence (-20001 _+ n).
    /// </summary>
    public int CustomExceptionConsecutive { get; set; } = DefaultCustomExceptionsConsecutive;
    public Stack<TdCurrentQueryContext> CurrentQueryContext { get; set; } = [];
    public List<SqlArgumentBase> PeriodOperationArguments { get; set; } = [];
    public bool ShouldAddToBinary { get; set; } = true;
    /// <summary>
    /// ContinueHandlerPlans and ContinueHandlerBlocks are pushed in pairs;
    /// LeaveContinueHandlerBlock pops one of each, so pushing only one throws them out of step.
    /// </summary>
    public Stack<TdContinueHandlerPlan> ContinueHandlerPlans { get; } = [];
    public Stack<SqlCompoundStat> ContinueHandlerBlocks { get; } = [];
    public Stack<int> ContinueHandlerSectionFloors { get; } = [];

    #endregion

    #region Ctors

    public T12ToSnowReplacerContext(
        IEwiProcessor ewiProcessor,
        ILocationService locationService,
        ExceptionHandler exceptionHandler)
        : base(exceptionHandler, ewiProcessor, locationService, null, null)
    {
        this.AssessmentState = new AssessmentState();
        this.visitEventHandler = new TdVisitEventHandler();
    }

    /// <summary>
    /// Without an exception handler (TdTransformationTask.CreateContext makes one per source this way).
    /// </summary>
    public T12ToSnowReplacerContext(IEwiProcessor ewiProcessor, ILocationService locationService)
        : this(ewiProcessor, locationService, null)
    {
    }

    /// <summary>
    /// Copy constructor: takes the property values of an existing context through PropertyCopier.
    /// </summary>
    public T12ToSnowReplacerContext(
        IEwiProcessor ewiProcessor,
        ILocationService locationService,
        ExceptionHandler exceptionHandler,
        T12ToSnowReplacerContext context)
        : base(exceptionHandler, ewiProcessor, locationService, null, null)
    {
        PropertyCopier.CopyPropertiesTo(context, this);
    }
    #endregion

    public override SqlTableAnalyzer TableAnalyzer { get; } = new TdTableAnalyzer();

    internal void RememberRewrittenDynamicSqlTarget(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            RewrittenDynamicSqlTargets.Add(name);
        }
    }

    internal void ForgetRewrittenDynamicSqlTarget(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            RewrittenDynamicSqlTargets.Remove(name);
        }
    }

    /// <summary>
    /// Marks a name as written by live dynamic SQL and drops it from the removed-primary-index set,
    /// so a later writer overrides an earlier removal. Null or empty names are ignored.
    /// </summary>
    internal void NoteLiveDynamicSqlWriter(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        LiveDynamicSqlWriters.Add(name);
        RemovedPrimaryIndexDynamicSqlTargets.Remove(name);
    }

    /// <summary>
    /// Skipped for null or empty names and for names already noted as live writers, so a live
    /// writer always wins regardless of call order.
    /// </summary>
    internal void RememberRemovedPrimaryIndexDynamicSqlTarget(string name)
    {
        if (string.IsNullOrEmpty(name) || LiveDynamicSqlWriters.Contains(name))
        {
            return;
        }

        RemovedPrimaryIndexDynamicSqlTargets.Add(name);
    }

    /// <summary>
    /// Clears both sets together so a live-writer mark cannot outlast the removals it guards.
    /// </summary>
    internal void ClearRemovedPrimaryIndexDynamicSqlTargets()
    {
        RemovedPrimaryIndexDynamicSqlTargets.Clear();
        LiveDynamicSqlWriters.Clear();
    }

    public IList<SqlDeclarationItemWithSemiColon> GeneratedVariableDeclarations { get; } = [];
    public IList<string> CallOutArgumentResets { get; } = [];
    public Dictionary<string, SqlExpr> LayoutFieldColumnExpressions { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    public CastTransformationObject? CastTransformationObject { get; set; }
    public bool IsEvaluationOperationDirectParent { get; set; }
    public bool ColumnTypeToVarchar { get; set; }

    // Display the database ID as schema
    public bool DisplaceDatabaseAsSchema { get; set; }

    public T12ScriptsToSnowTransformerContext T12ToScriptsToSnowTransformerContext { get; set; }

    public FileExtensions CurrentFileLanguage { get; set; }
    public ElementReportItem? CurrentTopObjectDetailsItem { get; set; }

    public string CustomSchemaNameFromTag { get; set; }

    /// <summary>
    /// Gets or sets the rules to apply to the Embedded Comments
    /// </summary>
    public EmbeddedCommentsBehavior EmbeddedCommentsBehavior { get; set; }

    public bool IsBteq { get; set; }
    public bool RootQueryResultSetIsReportText { get; set; }
    public bool IsCreateSetTable { get; set; }
    public bool IsInsideCursorDeclaration { get; set; }
    public bool IsLabelProcEmpty { get; set; }
    public bool IsQueueTable { get; set; }
    public bool IsScript { get; set; }
    public bool IsScriptTargetingSnowSql => IsScript && !IsScriptsTargetPython;
    public bool HasBashVariableReference { get; set; }
    public bool SelectHasResetWhenClause { get; set; }
    public bool IsScriptsTargetPython { get; set; }
    public int NestedQueryCount { get; set; }

    /// <summary>
    /// Hides the base Parent and returns null whenever the base getter throws, so callers must
    /// handle null instead of catching.
    /// </summary>
    public new ICompound? Parent
    {
        get
        {
            try
            {
                return base.Parent;
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Gets or sets the name of the parent cursor when we are within a cursor definition.
    /// In Snow, this is needed to help us determine whether a (select into) has to be a "SELECT t.*"
    /// </summary>
    public string? ParentCursorDeclarationName { get; set;}

    public bool IsInsideForCursorQuery() => GetParents().HasOfType<SqlForQueryBody>(this);


    public bool ReplaceDeleteAllToTruncate { get; set; }
    // Whether the shared @RowCount declaration has been emitted anywhere in the
    // program.
    public bool RowCountVariableIsDeclared { get; set; }
    /// <summary>
    /// Counter, not a flag, so nested anonymous blocks are tracked; Leave never takes it below
    /// zero, so an extra Leave has no effect.
    /// </summary>
    private int preparePatternAnonymousBlockDepth;
    public bool IsPreparePatternInsideAnonymousBlock => preparePatternAnonymousBlockDepth > 0;
    public void EnterPreparePatternAnonymousBlock() => preparePatternAnonymousBlockDepth++;
    public void LeavePreparePatternAnonymousBlock()
    {
        if (preparePatternAnonymousBlockDepth > 0)
        {
            preparePatternAnonymousBlockDepth--;
        }
    }
    public DynamicStore Store { get; set; }
    public bool PeriodDataTypeShouldBeSplitted { get; set; }
    public bool UsePeriodDatatype { get; set; }
    public bool DisableTopologicalLevelReorder { get; set; }
    public string TableName { get; set; }
    public Dictionary<IAst, SqlType> TransformedNodesType { get; set; }
    public List<string> ViewColumnNameList { get; set; }
    public int MacroReturnableStatsCount { get; set; }

    /// <summary>
    /// Tracks whether the enclosing procedure declared any EXCEPTION handler
    /// whose condition value is not a string literal. Our current ERROR_NUMBER
    /// remap only matches literal codes, so emitting it on those procedures
    /// would produce permanent dead branches. Populated during procedure
    /// pre-processing so the check is available before transformEvents run.
    /// </summary>
    public bool ProcedureHasNonLiteralExceptionMessages { get; set; }

    /// <summary>
    /// Layout field names declared in the enclosing Teradata script (SET
    /// LAYOUT). When the context is scoped to a procedure body we copy
    /// the outer script's set here so the procedure's MERGE write rewrite
    /// can resolve column references (e.g. <c>EMP_ID</c>) written as
    /// <c>Script_Name.Var_Name</c>, where the "column" is really a layout
    /// variable the SQL doesn't otherwise declare. Empty for plain SPs.
    /// </summary>
    public HashSet<string> ScriptLayoutFieldNames { get; set; }

    public bool IsBteqReportExportSelect { get; set; }
    public bool IsInsideCallSysExecSql { get; set; }
    public bool IsInsideSysExecSqlIdentNameOption { get; set; }
    public TdSysExecSqlCtasMetadata CurrentSysExecSqlCtasMetadata { get; set; }
    public bool CurrentSysExecSqlHasParsingError { get; set; }
    public bool TableHasJsonColumns { get; set; }
    public ISqlStatement? ContinueHandlerStat { get; set; }
    public int NativeContinueHandlerBlockDepth { get; set; }

    /// <summary>
    /// Pops only when the top block is this node or the original node, so a call for an unrelated
    /// compound leaves the stacks untouched. An empty stack is also ignored.
    /// </summary>
    public void LeaveContinueHandlerBlock(IAst node)
    {
        if (ContinueHandlerBlocks.Count == 0)
        {
            return;
        }

        SqlCompoundStat block = ContinueHandlerBlocks.Peek();
        if (!ReferenceEquals(block, node) && !ReferenceEquals(block, OriginalNode))
        {
            return;
        }

        ContinueHandlerBlocks.Pop();
        // Only ContinueOnly plans raised the native depth, so only they lower it here.
        if (ContinueHandlerPlans.Pop() == TdContinueHandlerPlan.ContinueOnly)
        {
            NativeContinueHandlerBlockDepth--;
        }
    }

    public bool IsMload => CurrentFileLanguage == FileExtensions.MultiLoad;

    public bool TableHasQueryLevelCollation { get; set; }

    /// <summary>
    /// One entry per open query scope; true once query-level collation has been applied in that
    /// scope.
    /// </summary>
    private Stack<bool> QueryLevelCollationScopes { get; } = [];

    public void BeginQueryLevelCollationScope()
    {
        QueryLevelCollationScopes.Push(false);
    }

    /// <summary>
    /// Sets the innermost scope to true. Does nothing with no open scope or when it is already
    /// true.
    /// </summary>
    public void MarkQueryLevelCollationApplied()
    {
        if (QueryLevelCollationScopes.Count == 0 || QueryLevelCollationScopes.Peek())
        {
            return;
        }

        QueryLevelCollationScopes.Pop();
        QueryLevelCollationScopes.Push(true);
    }

    /// <summary>
    /// Returns whether collation was applied in the closed scope; false with no open scope, not an
    /// exception.
    /// </summary>
    public bool EndQueryLevelCollationScope()
    {
        return QueryLevelCollationScopes.Count > 0 && QueryLevelCollationScopes.Pop();
    }

    public void AddCurrentQueryContext()
    {
        CurrentQueryContext.Push(new TdCurrentQueryContext());
    }

    public TdCurrentQueryContext PopCurrentQueryContext()
    {
        // Throws InvalidOperationException when no query context is open, as Stack.Pop does.
        return CurrentQueryContext.Pop();
    }

    /// <summary>
    /// Adds a declaration unless one with the same name already exists.
    /// </summary>
    /// <param name="declaration"></param>
    public void AddDeclarationItem(ISqlDeclarationItem declaration)
    {
        // The cast fails for a declaration that is not also an ISqlTopLevelStatement.
        SqlDeclarationItemWithSemiColon with = SqlEmit.Instance
                .DeclarationItemWithSemiColon((ISqlTopLevelStatement)declaration);
        // Duplicate names are matched case-insensitively against current declarations; the first
        // one wins.
        if(!this.WasDeclarationDynamicallyCreated(declaration))
        {
            ProcedureDeclarationItemTracker.AddDeclaration(with);
        }
    }

    /// <summary>
    /// Adds a declaration to the outermost (procedure) scope and guarantees
    /// no inner-scope shadow survives. Required for CTAS-materialized local
    /// temp tables so subsequent statements across nested blocks resolve.
    /// </summary>
    /// <param name="declaration"></param>
    public bool AddOutermostDeclarationItem(ISqlDeclarationItem declaration)
    {
        // Any existing declaration with this name counts as already present and returns true
        // without adding.
        string itemName = NamingUtils.GetNonTopLevelObjectName(declaration);
        if (ProcedureDeclarationItemTracker.HasDeclarationNamed(itemName))
        {
            return true;
        }

        SqlDeclarationItemWithSemiColon with = SqlEmit.Instance
            .DeclarationItemWithSemiColon(declaration);
        return ProcedureDeclarationItemTracker.AddDeclarationToOutermostScope(with);
    }

    /// <summary>
    /// Replaces an existing declaration — matched by name against any scope —
    /// with <paramref name="updatedDeclaration"/>. Used when an inner scope's
    /// shadow must be overwritten by a semantically equivalent outermost
    /// declaration (e.g. CTAS-populated empty VARTABLE).
    /// </summary>
    public void UpdateDeclarationItem(ISqlDeclarationItem updatedDeclaration)
    {
        string itemName = NamingUtils.GetNonTopLevelObjectName(updatedDeclaration);
        // Replaces only the first entry whose name is equal, using case-sensitive comparison,
        // unlike WasDeclarationDynamicallyCreated. No match means no change.
        List<SqlDeclarationItemWithSemiColon> current = ProcedureDeclarationItemTracker.GetCurrentDeclarations()
            ?? [];
        for (int i = 0; i < current.Count; i++)
        {
            string existingName = NamingUtils.GetNonTopLevelObjectName(current[i].Item);
            if (itemName != existingName)
            {
                continue;
            }

            SqlDeclarationItemWithSemiColon with = SqlEmit.Instance
                .DeclarationItemWithSemiColon(updatedDeclaration);
            ProcedureDeclarationItemTracker.UpdateDeclarationItemAtIndex(i, with);
            return;
        }
    }

    public void AddHandler(SqlExceptionHandler declaration)
    {
        Handlers.Add(declaration);
    }

    public void AddOtherHandler(SqlExceptionHandler declaration)
    {
        OtherHandlers.Add(declaration);
    }

    public override void AddSemanticError<TResult>(
        ICompound node,
        TResult result,
        IEwiProcessor ewiProcessor,
        string scopeName)
    {
        // Inside a native continue-handler block, a CREATE TABLE in a duplicate scope gets no
        // "cannot be resolved" issue.
        if (NativeContinueHandlerBlockDepth > 0
            && node is SqlCreateTable
            && node.IsDuplicateScope(ItemInstance))
        {
            return;
        }

        string itemName = NamingUtils.GetItemName(result, null, out _);

        EwiProcessor.AddEwiDecoration(
            result,
            this,

            IssueName.CannotBeResolved,

            CommentPos.Right,
            [itemName]);
    }


    /// <summary>
    /// Adds a SqlType of original node that has been transformed. This in order to get the node type in post-evaluation/transform events safely.
    /// </summary>
    public void AddTransformedNode(IAst node, SqlType type)
    {
        // Unknown types are not stored, and the first type recorded for a node is kept; nothing is
        // recorded while the map is null.
        if (type != SqlType.UnknownType && TransformedNodesType is not null && !TransformedNodesType.ContainsKey(node))
        {
            TransformedNodesType.Add(node, type);
        }
    }

    /// <summary>
    /// Clears handlers.
    /// </summary>
    public void ClearHandlers()
    {
        Handlers.Clear();
        OtherHandlers.Clear();
    }
    /// <summary>
    /// Gets the type of the transformed node. If not in transformation node method and transformed node type returns Unknown SqlType.
    /// </summary>
    /// <param name="node">The node.</param>
    public SqlType GetTypeNodeTransformed(IAst node)
    {
        // Reading removes the entry, so a second call for the same node returns Unknown.
        if (TransformedNodesType is not null && TransformedNodesType.TryGetValue(node, out SqlType type))
        {
            _ = TransformedNodesType.Remove(node);
            return type;
        }
        return SqlType.UnknownType;
    }

    /// <summary>
    /// Whether inside procedure, function, or embedded procedural block.
    /// </summary>
    /// <returns></returns>
    public bool IsInsideProcedureOrEmbeddedProcedure()
    {
        return IsInsideProceduralObject || IsProcedure || IsEmbeddedInProceduralBlock;
    }

    /// <summary>
    /// Merges handlers.
    /// </summary>
    public void MergeHandlers()
    {
        // Copies OtherHandlers into Handlers but does not clear OtherHandlers; calling twice adds
        // them twice.
        Handlers.AddRange(OtherHandlers);
    }

    public bool WasDeclarationDynamicallyCreated(ISqlDeclarationItem declaration)
    {
        return (ProcedureDeclarationItemTracker.GetCurrentDeclarations() ?? []).Exists(x => string.Equals(NamingUtils.GetNonTopLevelObjectName(x.Item), NamingUtils.GetNonTopLevelObjectName(declaration), StringComparison.OrdinalIgnoreCase));
    }

    public void ResetCustomExceptionsConsecutive()
    {
        CustomExceptionConsecutive = DefaultCustomExceptionsConsecutive;
    }

    /// <summary>
    /// Throws when no query context is open; check IsWithinQueryWithContext first.
    /// </summary>
    public TdCurrentQueryContext GetQueryContext() => CurrentQueryContext.Peek();

    /// <summary>
    /// Returns the query contexts that are visible from the current nested query scope.
    /// Strtok split helpers are published per derived-table alias, so the scope should not leak into peer cursors or other sibling subqueries.
    /// </summary>
    public IEnumerable<TdCurrentQueryContext> GetVisibleQueryContexts()
    {
        bool precedingContextHasDerivedTableAlias = false;

        foreach (TdCurrentQueryContext queryContext in CurrentQueryContext)
        {
            if (!precedingContextHasDerivedTableAlias)
            {
                yield return queryContext;
            }

            precedingContextHasDerivedTableAlias = queryContext.CurrentDerivedTableAlias.Length > 0;
        }
    }

    public bool IsWithinQueryWithContext() => CurrentQueryContext.Count > 0;

    /// <summary>
    /// Example: statement "S1" with count 3 gives "CURSOR_S1_INSTANCE_V3", and the count becomes 4.
    /// </summary>
    public string GetNextPreparedCursorName(string statementName) => $"CURSOR_{statementName}_INSTANCE_V{CurrentPrepareCursorNameCount++}";

    /// <summary>
    /// Script files are never tagged, whatever the base rule says.
    /// </summary>
    public override bool ShouldObjectBeTagged() =>!CurrentFileLanguage.IsScript() && base.ShouldObjectBeTagged();

    protected override void ExecuteSetupVisitorEvents(IDelegatorVisitor<IAst> visitor)
    {
        base.SetupVisitor<T12ToSnowReplacerContext>(visitor);
    }

    protected override void ExecuteUnsetVisitorEvents(IDelegatorVisitor<IAst> visitor)
    {
        base.UnsetVisitor<T12ToSnowReplacerContext>(visitor);
    }
}
