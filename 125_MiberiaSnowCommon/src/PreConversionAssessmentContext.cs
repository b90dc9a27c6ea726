using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common;

public class PreConversionAssessmentContext : ScopeAwareContext
{
    public MaterializedTracker MaterializedTracker { get; set; } = new();
    public ILanguageMappings Mappings { get; init; } = new AnsiMappings();
    public Stack<ISet<string>> FetchInLoopsStack { get; set; } = new();

    private List<ISqlName> currentOperandScope;

    // Operand-root subtrees keyed by reference identity, mapped to the operand
    // names captured while each subtree is visited.
    private readonly Dictionary<IAst, List<ISqlName>> operandRoots =
        new(ReferenceEqualityComparer.Instance);

    // Token bags of registered subtrees: every atom visited while the subtree
    // is open is collected into its bag.
    private readonly Dictionary<IAst, List<IAtom>> tokenRoots =
        new(ReferenceEqualityComparer.Instance);
    // The owned subtrees still open, innermost last. The list instances are
    // the payloads of tokenRoots.
    private readonly List<List<IAtom>> openTokenScopes = new();

    // GROUP BY expressions and their role records, deferred per select body.
    private readonly Dictionary<SqlSelectBody, List<(SqlExpr Value, InsertColumnRoleRecord Role)>>
        // ReferenceEqualityComparer: AstItem defines value equality, and these collections
        // are queried with a different node instance than the one used as the key.
        deferredGroupByRoles = new(ReferenceEqualityComparer.Instance);

    // The DDL object keys the visitor is currently inside, innermost on top.
    private readonly Stack<string> objectKeys = new();

    // INSERT targets in effect while the visitor walks assessed inserts,
    // innermost on top.
    private readonly Stack<InsertTargetFrame> insertTargets = new();

    // The FROM bindings in scope at each enclosing select body or statement.
    // One list per scope, newest table appended.
    private readonly Stack<List<SqlTableFactor>> tableSourceFrames = new();

    // One frame per active assignment whose RHS may contain a query. A frame
    // is marked when any select body is visited inside it.
    private readonly Stack<AssignedValueFrame> assignedValueFrames = new();

    // Keys of identifier names declared as a routine's formal parameters or
    // body variables.
    private readonly HashSet<string> routineVariableKeys = new(StringComparer.Ordinal);

    // Ids assigned to control-flow arms in order of first lookup.
    private readonly Dictionary<IAst, int> controlFlowArmIds = new(ReferenceEqualityComparer.Instance);

    // The column symbols a registered cursor projects, keyed by cursor name.
    private readonly Dictionary<string, IReadOnlyList<IColumnSymbol>> cursorProjections = new(StringComparer.OrdinalIgnoreCase);

    // Open EXISTS/NOT EXISTS capture frames, innermost on top.
    private readonly Stack<SemiAntiCaptureFrame> semiAntiFrames = new();

    // Nodes registered as negated EXISTS operands, by reference identity.
    private readonly HashSet<object> negatedExistsNodes =
        new(ReferenceEqualityComparer.Instance);

    // Columns with computed expressions in their column definitions, keyed by
    // (table, column key). The value maps referenced function names to their targets.
    private readonly Dictionary<(string Table, string Column), Dictionary<string, string>> computedExpressions = new();

    // Canonical value trees recorded for computed columns, keyed by (table, column key).
    private readonly Dictionary<(string Table, string Column), ValueNode> computedValues = new();

    // The computed column whose definition the visitor is currently inside.
    private readonly Stack<(IAst Node, string Table, string Column)> computedExpressionScopes = new();

    // Tables whose computed column keys are tracked, keyed by creation node.
    private readonly Stack<(IAst Node, string Table, HashSet<string> Columns)> computedTables = new();

    public int WhereCounter { get; set; }
    public int SetClauseCounter { get; set; }
    public int ObjectDefinitionsCounter { get; set; }

    // The source builder being assessed.
    public IDecorable ItemInstance { get; private set; }
    public IAnsiSymbolResolver SymbolResolver { get; private set; }

    // The locator of the file being assessed.
    public AstLocatorToken CurrentFileLocator { get; set; }

    public PreConversionAssessmentContext(
        AstSourceBuilder sourceBuilder,
        IAnsiSymbolResolver symbolResolver,
        ExceptionHandler exceptionHandler = null)
        : base(sourceBuilder, symbolResolver, exceptionHandler)
    {
        this.SymbolResolver = symbolResolver;
        this.ItemInstance = sourceBuilder;
        this.CurrentFileName = sourceBuilder.Name;
    }

    public bool InsideWhere => this.WhereCounter > 0;

    // True while the visitor is inside a dynamic SQL branch.
    public bool IsInsideDynamicSqlBranch { get; private set; }

    /// <summary>
    /// This is a flag, not a counter. Exiting a nested dynamic branch clears it for the enclosing
    /// branch too.
    /// </summary>
    public void EnterDynamicSqlBranch() => this.IsInsideDynamicSqlBranch = true;

    public void ExitDynamicSqlBranch() => this.IsInsideDynamicSqlBranch = false;
    public bool InsideSetClause => this.SetClauseCounter > 0;
    /// <summary>
    /// The counter is 1 while inside a top-level object definition, so a value above 1 means a
    /// definition nested inside another.
    /// </summary>
    public bool InsideOtherObject => this.ObjectDefinitionsCounter > 1;
    public bool IsCursorWithVariablesOrParameters { get; set; }
    public bool IsProcedure { get; set; }
    public bool IsTable { get; set; }
    public bool IsFunction { get; set; }
    public bool IsPackage { get; set; }
    public bool IsView { get; set; }

    /// <summary>Set by the assessment visitor for top-level redefinable DDL
    /// objects.</summary>
    public bool IsMineableObjectScope { get; set; }

    /// <summary>The mined object is an always-bound helper (its predicates are the shape of its invocation, not
    /// selectivity about a data table): the constant-predicate collector records none of them. No visitor in the
    /// tree recognizes such helpers yet, so it stays false.</summary>
    public bool IsAlwaysBoundInvocationShape { get; set; }

    public bool IsStatefulPackage { get; set; }
    public bool HasBuiltInPackages { get; set; }

    public bool IsInvalidSubquery { get; set; }

    public bool TableHasInsensitiveCollationColumn { get; set; }

    public string CurrentFileName { get; }

    // The script item being assessed.
    public ScriptItem CurrentScriptItem { get; set; }

    // Invoked once when the visitor is unset, then cleared.
    public Action OnFileAssessmentFinished { get; set; }

    public void RegisterOperandRoot(IAst node)
    {
        // A null payload marks the root as registered but not yet visited. Names are captured only
        // when the root's own start event fires, and registering it again discards a list it
        // already captured.
        this.operandRoots[node] = null;
    }

    /// <summary>Names a registered subtree owns, captured at its visit; empty
    /// for a subtree that was never registered or yielded no named term.</summary>
    public IReadOnlyList<ISqlName> GetOperandNames(IAst node)
    {
        return operandRoots.TryGetValue(node, out List<ISqlName> captured) && captured != null
            ? captured
            : Array.Empty<ISqlName>();
    }

    /// <summary>Registers a token-bag root. Token collection starts at the
    /// root's visit; a node already registered is left as is.</summary>
    public void RegisterTokenRoot(IAst node)
    {
        // TryAdd keeps an existing entry, so registering again neither resets a bag that was
        // already captured nor reopens it.
        tokenRoots.TryAdd(node, null);
    }

    /// <summary>Takes a completed token bag, or null when the subtree never
    /// registered or captured no bag. Both clear the registration; a taken
    /// bag also closes its collection scope.</summary>
    public IReadOnlyList<IAtom> TakeTokens(IAst node)
    {
        if (!tokenRoots.Remove(node, out List<IAtom> tokens) || tokens == null)
        {
            return null;
        }
        // Taking a bag before its root closes also takes it out of the open scopes, so later atoms
        // stop landing in a list the caller now holds.
        openTokenScopes.Remove(tokens);
        return tokens;
    }

    /// <summary>Queues a GROUP BY expression and its role record for a select body.</summary>
    public void DeferGroupByRole(SqlSelectBody body, SqlExpr value, InsertColumnRoleRecord role)
    {
        if (!deferredGroupByRoles.TryGetValue(body, out var deferred))
        {
            deferred = new List<(SqlExpr Value, InsertColumnRoleRecord Role)>();
            deferredGroupByRoles[body] = deferred;
        }
        deferred.Add((value, role));
    }

    /// <summary>Drains the deferred GROUP BY roles of a statement body.</summary>
    public IReadOnlyList<(SqlExpr Value, InsertColumnRoleRecord Role)> TakeDeferredGroupByRoles(
        SqlSelectBody body)
    {
        // Returns null when nothing was deferred for the body. Removing the entry means a second
        // call also returns null.
        return deferredGroupByRoles.Remove(body, out var deferred) ? deferred : null;
    }

    /// <summary>The DDL object key the visitor is currently inside, or null at
    /// item scope.</summary>
    public string CurrentObjectKey =>
        objectKeys.Count > 0 ? objectKeys.Peek() : null;

    /// <summary>Enters a DDL object scope.</summary>
    public void PushObjectKey(string objectKey)
    {
        // A null key is stored as an empty string. CurrentObjectKey then returns empty rather than
        // null inside an object, and null still means item scope.
        objectKeys.Push(objectKey ?? string.Empty);
    }

    public void PopObjectKey()
    {
        if (objectKeys.Count > 0)
        {
            objectKeys.Pop();
        }
    }

    /// <summary>The innermost INSERT target, or null outside an assessed
    /// insert.</summary>
    public InsertTargetFrame CurrentInsertTarget =>
        insertTargets.Count > 0 ? insertTargets.Peek() : null;

    public void PushInsertTarget(InsertTargetFrame frame)
    {
        insertTargets.Push(frame);
    }

    public void PopInsertTarget()
    {
        if (insertTargets.Count > 0)
        {
            insertTargets.Pop();
        }
    }

    /// <summary>
    /// The FROM bindings in scope at the innermost enclosing select body or
    /// statement. Empty when the visitor is outside any.
    /// </summary>
    public IReadOnlyList<SqlTableFactor> TableSourcesInScope =>
        tableSourceFrames.Count > 0 ? tableSourceFrames.Peek() : Array.Empty<SqlTableFactor>();

    /// <summary>
    /// Opens the RHS tracking scope for one assignment. The pair is popped
    /// whether or not a query body was seen.
    /// </summary>
    public void BeginAssignedValueScope(IAst assignment)
    {
        assignedValueFrames.Push(new AssignedValueFrame(assignment));
    }

    /// <summary>
    /// Closes the assignment scope and reports whether a query body was seen
    /// inside it. A mismatched close is ignored and returns null so visitor
    /// instability cannot corrupt an unrelated parent's frame.
    /// </summary>
    public bool? EndAssignedValueScope(IAst assignment)
    {
        // Only the frame on top can be closed, and only by the same assignment node compared by
        // reference. Anything else leaves the stack unchanged.
        if (assignedValueFrames.Count == 0 ||
            !ReferenceEquals(assignedValueFrames.Peek().Assignment, assignment))
        {
            return null;
        }

        return assignedValueFrames.Pop().ReadsQuery;
    }

    /// <summary>Registers a formal parameter or body variable name.</summary>
    public void DeclareRoutineVariable(string name)
    {
        string key = RoutineVariableKey(name);
        if (key != null)
        {
            routineVariableKeys.Add(key);
        }
    }

    /// <summary>True when the name matches a declared routine variable or
    /// parameter.</summary>
    public bool DeclaresRoutineVariable(string name)
    {
        string key = RoutineVariableKey(name);
        return key != null && routineVariableKeys.Contains(key);
    }

    /// <summary>Clears the declared routine variable and parameter names.</summary>
    public void ClearRoutineVariables()
    {
        routineVariableKeys.Clear();
    }

    /// <summary>Ids of the control-flow arms enclosing the visitor's current
    /// position, outermost first.</summary>
    public IReadOnlyList<int> ControlFlowArmsOf(IAst node)
    {
        List<int> arms = new();
        IAst child = node;
        // The parents run from the innermost outward. The node that is not skipped and lies just
        // below each control-flow statement is that statement's arm. For IF → THEN block → node,
        // the id recorded is the THEN block's, so sibling arms get different ids.
        foreach (Compound parent in this.GetParents())
        {
            if (ReferenceEquals(parent, node))
            {
                continue;
            }
            if (parent is ISqlControlOfFlowStatement)
            {
                arms.Add(ControlFlowArmId(child));
            }
            child = parent;
        }
        // The parents were walked innermost first, so the list is reversed to give the outermost
        // arm first.
        arms.Reverse();
        return arms;
    }

    private int ControlFlowArmId(IAst arm)
    {
        if (!controlFlowArmIds.TryGetValue(arm, out int id))
        {
            // Ids start at 1 and rise in the order arms are first looked up: 1, 2, 3. They are
            // never cleared, so an arm keeps its id for the life of this context.
            id = controlFlowArmIds.Count + 1;
            controlFlowArmIds.Add(arm, id);
        }
        return id;
    }

    private string RoutineVariableKey(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        // Without a resolver, or when the key factory returns no key, the name gets no key. It is
        // then neither declared nor reported as declared.
        string key = SymbolResolver?.KeyFactory.CreateKey(name)?.Key;
        return string.IsNullOrEmpty(key) ? null : key;
    }

    /// <summary>Registers the column symbols a cursor's declared query
    /// projects, keyed by cursor name.</summary>
    public void RegisterCursorProjections(string cursorName, IReadOnlyList<IColumnSymbol> columns)
    {
        if (string.IsNullOrEmpty(cursorName))
        {
            return;
        }
        // A later registration under the same name, compared case-insensitively, replaces the
        // earlier columns.
        cursorProjections[cursorName] = columns;
    }

    /// <summary>The value column(s) a registered cursor projects, or null for a
    /// cursor name outside the visitor's cursor registry.</summary>
    public IReadOnlyList<IColumnSymbol> GetCursorProjections(string cursorName)
    {
        // A null cursor name makes the dictionary throw ArgumentNullException.
        return cursorProjections.TryGetValue(cursorName, out var columns) ? columns : null;
    }

    /// <summary>Opens a semi-join/anti-join capture frame.
    /// <paramref name="scope"/> is the capture's subquery node.</summary>
    public void BeginSemiAnti(
        string kind,
        bool captureColumns,
        SqlSubQuery scope = null)
    {
        semiAntiFrames.Push(new SemiAntiCaptureFrame(kind, captureColumns, scope));
    }

    /// <summary>The innermost semi/anti capture frame, or null outside one.</summary>
    public SemiAntiCaptureFrame CurrentSemiAntiFrame =>
        semiAntiFrames.Count > 0 ? semiAntiFrames.Peek() : null;

    /// <summary>Closes the innermost capture frame and returns it, or null when
    /// none is open.</summary>
    public SemiAntiCaptureFrame EndSemiAnti()
    {
        return semiAntiFrames.Count > 0 ? semiAntiFrames.Pop() : null;
    }

    /// <summary>Registers a node as the operand of a negated EXISTS.</summary>
    public void MarkNegatedExists(object existsNode)
    {
        // Nodes are compared by reference, so an equal node instance that was not itself marked
        // does not match.
        negatedExistsNodes.Add(existsNode);
    }

    /// <summary>True when the node was registered as the operand of a negated
    /// EXISTS.</summary>
    public bool IsNegatedExists(object existsNode) =>
        negatedExistsNodes.Contains(existsNode);

    /// <summary>The literals of each IN value list met in a mineable object, one list per IN value list.</summary>
    public List<List<string>> InPredicateValueScopes { get; } = new();

    public void BeginInPredicateValueScope() => InPredicateValueScopes.Add(new List<string>());

    /// <summary>Adds a literal to the IN value list last opened; with none open, the literal is not an IN value.</summary>
    public void CollectInPredicateValue(string value)
    {
        if (InPredicateValueScopes.Count > 0) InPredicateValueScopes[^1].Add(value);
    }

    protected override void SetupVisitor(IDelegatorVisitor<IAst> visitor)
    {
        // The cast throws InvalidCastException if the visitor does not raise start and end visit
        // events.
        var events = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
        events.StartVisitEvent += this.OpenComputedExpressionEvent;
        events.EndVisitEvent += this.CloseComputedExpressionEvent;
        events.StartVisitEvent += this.OpenOperandScopeEvent;
        events.EndVisitEvent += this.CloseOperandScopeEvent;
        events.StartVisitEvent += this.OpenTokenScopeEvent;
        events.EndVisitEvent += this.CloseTokenScopeEvent;
        events.StartVisitEvent += this.EnterSetClauseScopeEvent;
        events.EndVisitEvent += this.ExitSetClauseScopeEvent;
        events.StartVisitEvent += this.MarkAssignedValueQueryEvent;
        events.StartVisitEvent += this.OpenTableSourceScopeEvent;
        events.EndVisitEvent += this.CloseTableSourceScopeEvent;
        // Handlers fire in the order they are subscribed. On each node, computed-column scopes
        // open before operand and token capture, and the base context's handlers come last.
        base.SetupVisitor(visitor);
    }

    protected override void UnsetVisitor(IDelegatorVisitor<IAst> visitor)
    {
        var events = (IDelegatorVisitorWithEvents<IAst, ScopeAwareContext>)visitor;
        events.StartVisitEvent -= this.OpenComputedExpressionEvent;
        events.EndVisitEvent -= this.CloseComputedExpressionEvent;
        // The computed-column state is cleared before the finish callback runs, so the callback
        // sees none of it. The operand, token, SET and table-source handlers are still attached
        // while it runs.
        computedExpressions.Clear();
        computedValues.Clear();
        computedExpressionScopes.Clear();
        computedTables.Clear();
        // The finish callback runs once and is cleared before it is invoked.
        var finished = OnFileAssessmentFinished;
        OnFileAssessmentFinished = null;
        finished?.Invoke();
        events.StartVisitEvent -= this.OpenOperandScopeEvent;
        events.EndVisitEvent -= this.CloseOperandScopeEvent;
        events.StartVisitEvent -= this.OpenTokenScopeEvent;
        events.EndVisitEvent -= this.CloseTokenScopeEvent;
        events.StartVisitEvent -= this.EnterSetClauseScopeEvent;
        events.EndVisitEvent -= this.ExitSetClauseScopeEvent;
        events.StartVisitEvent -= this.MarkAssignedValueQueryEvent;
        events.StartVisitEvent -= this.OpenTableSourceScopeEvent;
        events.EndVisitEvent -= this.CloseTableSourceScopeEvent;
        base.UnsetVisitor(visitor);
    }

    public void PushProceduralObjectFlags() => this.ProceduralFlagsHandler.PushProceduralObjectFlags();
    public ISet<string> PopProceduralObjectFlags() => this.ProceduralFlagsHandler.PopProceduralObjectFlags();
    public void AddFlagImpactingProceduralObject(string flag) => this.ProceduralFlagsHandler.AddFlagImpactingProceduralObject(flag);

    public void UpdateSubqueryCount(IAssessmentSourceCalculator calculator, string reportKey)
    {
        calculator.Add(reportKey, 1);
        // Any key other than the two generic ones marks the current subquery as invalid.
        if (!IsGeneralSubqueryCountReportKey(reportKey))
        {
            this.IsInvalidSubquery = true;
        }
        if (ObjectDefinitionsCounter > 0)
        {
            // The keys are collected only inside an object definition. The set drops duplicates,
            // so each key is added once per object when the scope is registered.
            SubqueryReportKeysInParent.Add(reportKey);
        }
    }

    // The generic subquery report keys do not mark an invalid subquery.
    private bool IsGeneralSubqueryCountReportKey(string reportKey) =>
        reportKey == "CorrelatedSubqueries" ||
        reportKey == "Subqueries";

    private readonly HashSet<string> SubqueryReportKeysInParent = new();
    private ProceduralFlagsHandler ProceduralFlagsHandler = new();
    public void RegisterSubqueryReportKeysForScope(IAssessmentSourceCalculator calculator, string objectPrefix)
    {
        foreach (var key in SubqueryReportKeysInParent)
        {
            // For example, prefix "Procedure" and key "Subqueries" add 1 to "ProcedureSubqueries".
            calculator.Add(objectPrefix + key, 1);
        }
        SubqueryReportKeysInParent.Clear();
    }

    public void PrepareInvalidSubqueryFlag()
    {
        // This must be paired with RestoreInvalidSubqueryFlag. The outer value is saved and the
        // flag starts false for the nested subquery.
        this.InvalidSubqueryStack.Push(this.IsInvalidSubquery);
        this.IsInvalidSubquery = default;
    }

    public void RestoreInvalidSubqueryFlag()
    {
        // Pop throws InvalidOperationException when no matching Prepare call was made.
        this.IsInvalidSubquery = this.InvalidSubqueryStack.Pop();
    }

    public bool IsInsensitiveCollation(Miberia.AnsiSql.AST.SqlName collationName)
    {
        // This is a substring test, so "_CI" anywhere in the compact collation name counts, in any
        // letter case.
        return collationName.GetName(NameFormat.SimpleQualified).Contains("_CI", StringComparison.OrdinalIgnoreCase);
    }

    public void IncrementTableCounts(IAssessmentSourceCalculator sourceCalculator)
    {

        foreach (KeyValuePair<string, bool> tableElement in this.TableElementFlags)
        {
            if (tableElement.Value)
            {
                // Only flags set to true are counted. A key "Identity" adds 1 to
                // "TablesWithIdentity".
                var reportKey = "TablesWith" + tableElement.Key;
                sourceCalculator.Add(reportKey, 1);
            }
        }
    }
    public Dictionary<string, bool> TableElementFlags { get; set; } = new();
    private Stack<bool> InvalidSubqueryStack { get; set; } = new();
    public NestedCursorUtils NestedCursorUtils { get; } = new();

    /// <summary>True when the visitor is currently inside a computed-column definition.</summary>
    public bool IsComputedColumnScope => computedExpressionScopes.Count > 0;

    /// <summary>Canonical symbol-table key of a written column name - null for
    /// empty names.</summary>
    public string ColumnKey(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        // Unlike RoutineVariableKey, this requires a symbol resolver. An empty key from the
        // factory is returned as it is.
        return SymbolResolver.KeyFactory.CreateKey(name)?.Key;
    }

    /// <summary>Records the canonical value tree of a computed column
    /// (no-op for an empty column name; the first record wins).</summary>
    public void RecordComputedValue(string table, string column, ValueNode value)
    {
        string key = ColumnKey(column);
        if (key != null)
        {
            computedValues.TryAdd((table, key), value);
        }
    }

    /// <summary>The canonical value tree recorded for a computed column, or null.</summary>
    public ValueNode ComputedValue(string table, string column)
    {
        string key = ColumnKey(column);
        return key != null && computedValues.TryGetValue((table, key), out ValueNode value)
            ? value
            : null;
    }

    public void BeginComputedTable(SqlCreateTable node, string table, IEnumerable<string> columns)
    {
        // Names that yield no key are left out. An empty set makes the open event skip every
        // column of this table.
        var computedColumns = new HashSet<string>(StringComparer.Ordinal);
        foreach (string column in columns)
        {
            string key = ColumnKey(column);
            if (key != null)
            {
                computedColumns.Add(key);
            }
        }
        computedTables.Push((node, table, computedColumns));
    }

    public void EndComputedTable(SqlCreateTable node)
    {
        // A close for any other table, or a close with no table open, leaves the stack as it is.
        if (computedTables.TryPeek(out var entry) && ReferenceEquals(entry.Node, node))
        {
            computedTables.Pop();
        }
    }

    /// <summary>Function names the named column's computed expression references,
    /// mapped to their targets. Null when none was recorded for the column.</summary>
    public IReadOnlyDictionary<string, string> ComputedFunctionTargets(string table, string column)
    {
        string key = ColumnKey(column);
        return key != null && computedExpressions.TryGetValue((table, key), out var functions)
            ? functions
            : null;
    }

    public void RecordComputedFunctionTarget(string name, string target)
    {
        if (computedExpressionScopes.TryPeek(out var scope))
        {
            // The indexer cannot miss, because the open event adds the dictionary entry before it
            // pushes the scope. TryAdd keeps the first target seen for each function name, and the
            // names compare case-insensitively.
            computedExpressions[(scope.Table, scope.Column)].TryAdd(name, target);
        }
    }

    private void OpenComputedExpressionEvent(IAst node, ScopeAwareContext context)
    {
        if (node is SqlColumnDefinition definition
            && computedTables.TryPeek(out var entry)
            && entry.Columns.Count > 0)
        {
            // A definition opens a computed scope only when its key matches one of the keys
            // collected for the table on top. Both sides go through ColumnKey, so differently
            // written forms of the same name match.
            string key = ColumnKey(definition.ColumnName.GetName(NameFormat.SimpleQualified));
            if (key != null && entry.Columns.Contains(key))
            {
                computedExpressions.TryAdd((entry.Table, key), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
                computedExpressionScopes.Push((node, entry.Table, key));
            }
        }
    }

    private void CloseComputedExpressionEvent(IAst node, ScopeAwareContext context)
    {
        // The scope is popped only by the same column-definition node compared by reference, so
        // nested nodes cannot close it early.
        if (computedExpressionScopes.TryPeek(out var scope) && ReferenceEquals(scope.Node, node))
        {
            computedExpressionScopes.Pop();
        }
    }

    private void OpenOperandScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (operandRoots.ContainsKey(node))
        {
            // Only one operand scope is current at a time. Opening any registered root starts a
            // fresh list, and closing any registered root sets the current scope to null. A root
            // that opens inside another root therefore ends collection for the outer one as well.
            this.currentOperandScope = new List<ISqlName>();
            operandRoots[node] = this.currentOperandScope;
            return;
        }
        // Names nested inside another name are not collected on their own.
        if (this.currentOperandScope != null &&
            node is ISqlName name &&
            this.Parent is not ISqlName)
        {
            this.currentOperandScope.Add(name);
        }
    }

    private void CloseOperandScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (operandRoots.ContainsKey(node))
        {
            this.currentOperandScope = null;
        }
    }

    private void OpenTokenScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (tokenRoots.ContainsKey(node))
        {
            var bag = new List<IAtom>();
            // A root visited a second time gets a new bag that replaces the earlier one in
            // tokenRoots.
            tokenRoots[node] = bag;
            openTokenScopes.Add(bag);
        }

        if (node is not IAtom atom)
        {
            return;
        }
        // Every open bag collects the atom.
        foreach (var bag in openTokenScopes)
        {
            // Open scopes nest, so an atom inside an inner root is added to the inner bag and to
            // every outer bag that is still open.
            bag.Add(atom);
        }
    }

    private void CloseTokenScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (tokenRoots.TryGetValue(node, out var bag) && bag != null)
        {
            // List.Remove compares the lists by reference here, so only this root's bag is closed.
            // If TakeTokens already removed it, this does nothing.
            openTokenScopes.Remove(bag);
        }
    }

    private void EnterSetClauseScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (node is not ISqlSetClauseScope)
        {
            return;
        }

        SetClauseCounter++;
    }

    private void ExitSetClauseScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (node is not ISqlSetClauseScope)
        {
            return;
        }

        SetClauseCounter--;
    }

    private void MarkAssignedValueQueryEvent(IAst node, ScopeAwareContext context)
    {
        if (node is not SqlSelectBody)
        {
            return;
        }

        // Every open frame is marked, not just the innermost. A query nested in an inner
        // assignment's RHS also counts as read by each enclosing assignment.
        foreach (var frame in assignedValueFrames)
        {
            frame.ReadsQuery = true;
        }
    }

    private void OpenTableSourceScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (IsTableSourceScope(node))
        {
            // Return here so that a select body or statement is never counted as a binding in its
            // own frame or its parent's.
            tableSourceFrames.Push(new List<SqlTableFactor>());
            return;
        }

        if (node is SqlTableFactor factor && tableSourceFrames.Count > 0)
        {
            // A table factor is bound only to the innermost open frame. A table in a subquery
            // lands in that subquery's select-body frame, not in the outer statement's frame.
            tableSourceFrames.Peek().Add(factor);
        }
    }

    private void CloseTableSourceScopeEvent(IAst node, ScopeAwareContext context)
    {
        if (IsTableSourceScope(node) && tableSourceFrames.Count > 0)
        {
            tableSourceFrames.Pop();
        }
    }

    // Select bodies and statements each open their own FROM binding frame.
    private static bool IsTableSourceScope(IAst node) =>
        node is SqlSelectBody or SqlStat;

    private sealed class AssignedValueFrame
    {
        public AssignedValueFrame(IAst assignment)
        {
            Assignment = assignment;
        }

        public IAst Assignment { get; }
        public bool ReadsQuery { get; set; }
    }
}
