namespace Miberia.Snow.TSqlToSnow;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

using Miberia.Snow.Common;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.TSqlToSnow.PreProcessRules;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.FunctionCallCycles;

public class TSqlPreProcessContext : PreProcessContext
{
    private bool hasGotoLabel = false;
    /// <summary>
    /// Holds only the most recent function and its recognized fill; see
    /// GetTableVariableConstantFill.
    /// </summary>
    private (SqlCreateFunction FunctionDefinition, TSqlTableVariableConstantFill Fill)? constantFill;
    /// <summary>
    /// Saves the outer batch's anonymous-block flag and reserved slot count while a nested batch is
    /// processed.
    /// </summary>
    private readonly Stack<(bool PreviousNeedsAnonymousBlock, int PreviousBlockResultSetCount)> batchResultSetScopes =
        new();
    /// <summary>
    /// Variable name to enclosing loop to the dynamic EXECs inside it that call the procedure named
    /// by that variable.
    /// </summary>
    private readonly Dictionary<string, Dictionary<Compound, HashSet<SqlExecute>>> literalDynamicProcedureExecutesByLoop =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// For each variable, the innermost loops in which it was reassigned by a procedure known to
    /// produce no result set.
    /// </summary>
    private readonly Dictionary<string, HashSet<Compound>> knownSideEffectOnlyProcedureReassignmentLoopsByVariable =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Variables with such a reassignment outside every loop, which dominates all later code.
    /// </summary>
    private readonly HashSet<string> variablesWithDominatingKnownSideEffectOnlyProcedureReassignments =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Variables whose every reassignment so far has called a procedure known to produce no result
    /// set.
    /// </summary>
    private readonly HashSet<string> variablesWithOnlyKnownSideEffectOnlyProcedureReassignments =
        new(StringComparer.OrdinalIgnoreCase);

    public ILanguageMappings Mappings { get; set; } = new TSqlMappings();

    public Stack<List<SqlFunctionExpr>> ChecksumFunctionScopes { get; } = new();

    public Stack<SqlFunctionExpr> ActiveChecksumFunctions { get; } = new();

    public HashSet<SqlFunctionExpr> ChecksumFunctionsWithSubqueryArguments { get; } = new();

    /// <summary>
    /// Keyed by node identity, so structurally equal calls at different places keep separate
    /// prologs.
    /// </summary>
    public Dictionary<SqlFunctionExpr, List<SqlWithCte>> XmlAttributeTestExistPrologs { get; } =
        new(ReferenceEqualityComparer.Instance);

    protected TSqlPreProcessContext(ExceptionHandler exceptionHandler, Common.BindingManager bindingManager) : base(exceptionHandler, bindingManager)
    {

    }

    public TSqlPreProcessContext() : base(null, TSqlBindingManager.Instance)
    {

    }

    public TSqlPreProcessContext(ExceptionHandler e) : base(e, TSqlBindingManager.Instance)
    {

    }

    #region ContainerFlags

    public ITSqlFunctionFoldAdmissions? FunctionFoldAdmissions
    {
        get;
        set;
    }

    /// <summary>
    /// <c>true</c> while the Input being converted may define a T-SQL
    /// trigger, <c>false</c> when it cannot, <c>null</c> before the
    /// whole-Input pre-scan has run.
    /// </summary>
    public bool? InputMayDefineTrigger
    {
        get;
        set;
    }

    public ITSqlFunctionCallCycles? FunctionCallCycles
    {
        get;
        set;
    }

    #endregion

    public bool IsCurrentAssignment
    {
        get;
        set;
    }

    public string? AssignedVariableName
    {
        get;
        set;
    }

    public bool HasCreateOrDrop
    {
        get;
        set;
    }

    /// <summary>
    /// HasCreateOrDrop of each enclosing IF, saved while a nested IF is visited.
    /// </summary>
    public Stack<bool> EnclosingCreateOrDrop { get; } = new();

    public bool HasEmbeddedBulkInsert
    {
        get;
        set;
    }

    /// <summary>
    /// True if ROWCOUNT is set
    /// </summary>
    public bool HasRowCount
    {
        get;
        set;
    }

    public int RowcountVariableCounter
    {
        get;
        set;
    }

    public bool HasSelfAssignment
    {
        get;
        set;
    }

    /// <summary>
    /// Determines whether the preprocessing context supports removing ROWGUIDCOL.
    /// </summary>
    /// <returns>True if the preprocessing context can remove ROWGUIDCOL; otherwise, false.</returns>
    public virtual bool CanRemoveRowGuidCol { get => true; }

    /// <summary>
    /// Determines whether the preprocessing context supports proven cursor rows.
    /// </summary>
    public virtual bool ProvesCursorRows { get => true; }

    /// <summary>
    /// Determines whether the preprocessing context supports removing the FILESTREAM logged option.
    /// </summary>
    /// <returns>True if the preprocessing context can remove the FILESTREAM option; otherwise, false.</returns>
    public virtual bool CanRemoveFilestreamColumnOption { get => true; }

    /// <summary>
    /// Determines whether the context supports T-SQL's narrow DATE cast rewriting
    /// into Snowflake's packed date probe.
    /// </summary>
    public virtual bool ConvertsDateCastToPackedDateProbe { get => true; }

    public virtual bool OpensFunctionDatabaseScope { get => true; }

    public virtual bool CanFoldSequenceRestart { get => true; }

    /// <summary>
    /// ISJSON is the only name treated as a built-in inside a CHECK constraint here; the comparison
    /// ignores case.
    /// </summary>
    public override bool IsCheckConstraintBuiltInFunction(string functionName) =>
        string.Equals(functionName, "ISJSON", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// More than 0 if the query has a SYS foreign keys with nested select
    /// for Constraints
    /// </summary>
    public int QueryWithSysForeignKeyLevel
    {
        get;
        set;
    }

    /// <summary>
    /// More than 0 if the query has a SYS constraints
    /// </summary>
    public int QueryWithSysconstraintsLevel
    {
        get;
        set;
    }

    /// <summary>
    /// More than 0 if the query has a SYS default constraints
    /// </summary>
    public int QueryWithSysDefaultConstraintsLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Non-zero when visiting nodes nested inside a sys.default_constraints scan.
    /// Zero outside.
    /// </summary>
    public int QueryNestedInsideSysDefaultConstraintsLevel
    {
        get;
        set;
    }

    public int QueryWithSysKeyConstraintsLevel
    {
        get;
        set;
    }

    public int QueryNestedInsideSysKeyConstraintsLevel
    {
        get;
        set;
    }

    public int QueryWithSysforeignkeysLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Indicates if the script has at least one query with FROM clause, it is different from Select queries without FROM
    /// </summary>
    public bool HasSelectWithFromClause
    {
        get;
        set;
    }

    public bool IsInsertIntoValuesWithQueries
    {
        get;
        set;
    }

    public Dictionary<int, SqlSymbolType>? FunctionColumns
    {
        get;
        set;
    }

    public Dictionary<string, SortedSet<MergeAction>>? MergeOutputTables
    {
        get;
        set;
    }


    /// <summary>
    /// Returns the constant fill fact for a scalar T-SQL function, or null
    /// when its body is not recognized. The answer for the last function
    /// asked is memoized.
    /// </summary>
    public TSqlTableVariableConstantFill? GetTableVariableConstantFill(
        SqlCreateFunction function)
    {
        // The cache holds a single entry keyed by reference, so alternating between two functions
        // recomputes each time; a null result is cached too.
        if (constantFill is (var cachedFunction, var cachedFill) &&
            ReferenceEquals(cachedFunction, function))
        {
            return cachedFill;
        }

        var fill =
            TSqlTableVariableConstantFill.Recognize(function);
        constantFill = (function, fill);
        return fill;
    }

    /// <summary>
    /// Records the column count of a table variable's column declaration,
    /// or forgets it when the count cannot be determined.
    /// </summary>
    public void RegisterTableVariableColumns(
        ISqlName node, SqlTableType table)
    {
        string name = node.GetName();

        // When the count cannot be determined the old entry is removed, so a stale count from an
        // earlier declaration of the same name is never returned.
        if (Utils.TSqlMergeOutputIntoTarget.TryCountPositionalColumns(
                table, out int columnCount))
        {
            positionalTableVariableColumnCounts[name] = columnCount;
        }
        else
        {
            positionalTableVariableColumnCounts.Remove(name);
        }
    }

    /// <summary>
    /// Returns the column count recorded for a `@variable` reference, or
    /// false when none was recorded.
    /// </summary>
    public bool TryGetPositionalTableVariableColumnCount(ISqlName node, out int count)
    {
        return positionalTableVariableColumnCounts.TryGetValue(node.GetName(), out count);
    }

    /// <summary>
    /// The `@parameter TABLE (...)` parameters of the routine being converted.
    /// </summary>
    public ISet<string> TableVariableNames
    {
        get;
    } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Routine-scoped like TableVariableNames and cleared with it.
    /// </summary>
    private readonly Dictionary<string, int> positionalTableVariableColumnCounts =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The `DECLARE @variable XML` declarations seen while preprocessing.
    /// </summary>
    public ISet<string> XmlTypedLocalVariableNames
    {
        get;
    } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The declared table type of each table-valued parameter, by parameter name.
    /// </summary>
    public IDictionary<string, string> TableValuedParameterDeclaredTypes
    {
        get;
    } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns whether a reference denotes a `@parameter TABLE (...)`.
    /// </summary>
    public bool IsTableValuedParameterReference(ISqlName node)
    {
        return TableValuedParameterDeclaredTypes.ContainsKey(node.GetName());
    }

    /// <summary>
    /// Returns the declared type name of a table-valued parameter when one
    /// was recorded and is not blank.
    /// </summary>
    public bool TryGetTableValuedParameterDeclaredType(ISqlName node, out string declaredTypeName)
    {
        // A recorded but blank type name is treated as not recorded, though
        // IsTableValuedParameterReference still reports the parameter.
        if (TableValuedParameterDeclaredTypes.TryGetValue(node.GetName(), out string? name) &&
            !string.IsNullOrWhiteSpace(name))
        {
            declaredTypeName = name;
            return true;
        }

        declaredTypeName = string.Empty;
        return false;
    }

    /// <summary>
    /// The `@variable` references whose declared named type is one no
    /// `CREATE TYPE` in the Input defines, mapped to that type name.
    /// </summary>
    public IDictionary<string, string> UserDefinedTypeVariableMissingTypeNames
    {
        get;
    } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The `@variable` references whose declared named type is a user table
    /// type, mapped to that type's lowered name.
    /// </summary>
    public IDictionary<string, string> LoweredTableTypeVariableKeys
    {
        get;
    } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    public bool IsUserDefinedTypeVariableReference(ISqlName node)
    {
        return UserDefinedTypeVariableMissingTypeNames.ContainsKey(node.GetName());
    }

    public bool TryGetMissingUserDefinedTypeName(ISqlName node, out string typeName)
    {
        if (UserDefinedTypeVariableMissingTypeNames.TryGetValue(node.GetName(), out string? name) &&
            !string.IsNullOrEmpty(name))
        {
            typeName = name;
            return true;
        }

        typeName = string.Empty;
        return false;
    }

    public bool TryGetLoweredTableTypeKey(ISqlName node, [NotNullWhen(true)] out string? typeKey)
    {
        return LoweredTableTypeVariableKeys.TryGetValue(node.GetName(), out typeKey);
    }

    /// <summary>
    /// Whether each variable preserves its plaintext width for encryption.
    /// </summary>
    private readonly Dictionary<string, bool> encryptedPlaintextWidthByName =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Once any declaration of the name does not preserve the plaintext width, the false sticks;
    /// later true registrations cannot restore it.
    /// </summary>
    public void RegisterEncryptedPlaintextWidth(ISqlName node, bool preservesPlaintext)
    {
        string name = node.GetName();
        if (encryptedPlaintextWidthByName.TryGetValue(name, out bool preserves) && !preserves)
        {
            return;
        }

        encryptedPlaintextWidthByName[name] = preservesPlaintext;
    }

    public bool PreservesEncryptedPlaintextWidth(ISqlName node)
    {
        return encryptedPlaintextWidthByName.TryGetValue(node.GetName(), out bool preserves) && preserves;
    }

    /// <summary>
    /// The declared data types of each variable.
    /// </summary>
    private readonly Dictionary<string, List<SqlDataType>> declaredVariableTypes =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly HashSet<string> declaredVariableNames =
        new(StringComparer.OrdinalIgnoreCase);

    public void RegisterDeclaredVariable(ISqlName node)
    {
        declaredVariableNames.Add(node.GetName());
    }

    public bool IsDeclaredVariable(ISqlName node)
    {
        return declaredVariableNames.Contains(node.GetName());
    }

    /// <summary>
    /// Every declaration is kept, so a name declared several times, for example in sibling scopes,
    /// keeps all its types.
    /// </summary>
    public void RegisterDeclaredVariableType(ISqlName node, SqlDataType dataType)
    {
        string name = node.GetName();
        if (!declaredVariableTypes.TryGetValue(name, out List<SqlDataType>? types))
        {
            types = [];
            declaredVariableTypes[name] = types;
        }

        types.Add(dataType);
    }

    public bool IsNarrowVariable(ISqlName node, long minimumWidth)
    {
        // A variable is narrow when any of its recorded declarations is too narrow, not only the
        // latest one.
        return declaredVariableTypes.TryGetValue(node.GetName(), out List<SqlDataType>? types) &&
            types.Exists(type => Utils.TSqlTargetWidth.IsTooNarrow(type, minimumWidth));
    }

    public bool IfExistsNeeded { get; set; } = true;

    /// <summary>
    /// Constant values assigned to local variables in the current code flow.
    /// </summary>
    public Dictionary<string, string> LiteralVariableInitializers { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    public HashSet<string> ReassignedLiteralVariableInitializers { get; } =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The aggregate function names known for T-SQL.
    /// </summary>
    public override HashSet<string> AggregateFunctionsInventory { get; set; } =
      new(TSqlAggregateFunctionNames.All, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Gets or sets the mapping of cursor variable names to the execute bodies where they are used as output parameters.
    /// </summary>
    public IDictionary<string, List<TSqlExecuteBody>> CursorVariablesUsedAsOutParameters { get; set; } =
      new Dictionary<string, List<TSqlExecuteBody>>(StringComparer.OrdinalIgnoreCase);

    public Stack<int> FunctionDatabaseScopeOpenCounts { get; } = new();

    public override AnsiTypeSolver TypeSolver { get; set; } = TSqlTypeSolver.Instance;

    public Stack<HashSet<ISqlStatement>> TryCatchCatchBodies { get; } = new();

    public Stack<InlineProcedureEligibilityScope> InlineProcedureEligibilityScopes { get; } = new();

    public Stack<SqlWithCte> CommonTableExpressionScopes { get; } = new();

    public Dictionary<SqlCommonTableExpression, int> CommonTableExpressionReferenceCounts { get; } =
        new(ReferenceEqualityComparer.Instance);

    public Dictionary<Compound, TSqlCursorKeyNameAllocator> CursorKeyNameAllocators { get; } =
        new(ReferenceEqualityComparer.Instance);

    public Dictionary<SqlCreateProcedure, TSqlDynamicCursorDeclarationRecognizer> DynamicCursorDeclarationRecognizers { get; } =
        new(ReferenceEqualityComparer.Instance);

    public bool IsInsideAlterTable { get; set; }
    public int ResultSetCount { get; set; }

    /// <summary>
    /// Extra result-set slots contributed by EXEC bodies that live in the other
    /// arm of an IF / ELSE IF at the same sibling level as a sequential chain.
    /// </summary>
    public int SequentialIfArmExtraResultSetCount { get; set; }

    /// <summary>
    /// True when a result-set marker has already been assigned to an EXEC
    /// inside an IF arm.
    /// </summary>
    public bool ResultSetMarkedInIfArm { get; set; }

    /// <summary>
    /// Result-set slots still reserved by the current T-SQL block.
    /// </summary>
    public int BlockResultSetCount { get; set; }

    /// <summary>
    /// Forgets the literal initializer of a reassigned variable and marks the
    /// dynamic EXECs in the enclosing loops that use it.
    /// </summary>
    public void InvalidateLiteralVariableInitializer(string variableName, string? assignedProcedureName = null)
    {
        // Removing the initializer only succeeds on the first reassignment after a literal was
        // recorded; later reassignments fall to the else branch.
        if (LiteralVariableInitializers.Remove(variableName))
        {
            ReassignedLiteralVariableInitializers.Add(variableName);
            // A variable counts as reassigned only by side-effect-only procedures when its first
            // reassignment runs outside any IF, TRY or other non-loop control-of-flow statement
            // and the routine has no GOTO.
            if (HasSupportedDominatingReassignmentScope() &&
                IsKnownSideEffectOnlyProcedure(assignedProcedureName))
            {
                variablesWithOnlyKnownSideEffectOnlyProcedureReassignments.Add(variableName);
                RecordKnownSideEffectOnlyProcedureReassignmentScope(variableName);
            }
        }
        else if (ReassignedLiteralVariableInitializers.Contains(variableName))
        {
            // Any later reassignment by a procedure that may produce a result set, or by no known
            // procedure, drops every side-effect-only fact for the variable.
            if (!IsKnownSideEffectOnlyProcedure(assignedProcedureName))
            {
                ClearKnownSideEffectOnlyProcedureReassignmentFacts(variableName);
            }
            else if (
                variablesWithOnlyKnownSideEffectOnlyProcedureReassignments.Contains(variableName) &&
                HasSupportedDominatingReassignmentScope())
            {
                RecordKnownSideEffectOnlyProcedureReassignmentScope(variableName);
            }
        }

        // Without tracked executes for this variable there is nothing to mark in the enclosing
        // loops.
        if (!literalDynamicProcedureExecutesByLoop.TryGetValue(variableName, out Dictionary<Compound, HashSet<SqlExecute>>? executesByLoop))
        {
            return;
        }

        // Only loops that enclose both the reassignment and a recorded EXEC are affected; executes
        // in loops that are no longer on the parent chain keep their marks unchanged.
        foreach (Compound parent in GetParents())
        {
            if (
                parent is ISqlLoopStatement &&
                executesByLoop.TryGetValue(parent, out HashSet<SqlExecute>? executes))
            {
                foreach (SqlExecute execute in executes)
                {
                    execute.MarkLiteralDynamicProcedureNameReassigned(ItemInstance);
                    // The result is still supported when the new value names a procedure known to
                    // produce no result set.
                    if (!IsKnownSideEffectOnlyProcedure(assignedProcedureName))
                    {
                        execute.MarkUnsupportedLoopDynamicProcedureResult(ItemInstance);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called for an EXEC whose variable was already reassigned, so the reassigned mark is set even
    /// when the EXEC sits in no loop.
    /// </summary>
    public void TrackReassignedLiteralDynamicProcedureExecute(string variableName, SqlExecute execute)
    {
        execute.MarkLiteralDynamicProcedureNameReassigned(ItemInstance);
        // Each enclosing loop records the EXEC, so nested loops register the same EXEC once per
        // level.
        foreach (Compound parent in GetParents())
        {
            if (parent is not ISqlLoopStatement)
            {
                continue;
            }

            if (!literalDynamicProcedureExecutesByLoop.TryGetValue(variableName, out Dictionary<Compound, HashSet<SqlExecute>>? executesByLoop))
            {
                executesByLoop = [];
                literalDynamicProcedureExecutesByLoop[variableName] = executesByLoop;
            }

            if (!executesByLoop.TryGetValue(parent, out HashSet<SqlExecute>? executes))
            {
                executes = [];
                executesByLoop[parent] = executes;
            }

            executes.Add(execute);

            // The result stays supported only if every reassignment so far was side-effect-only
            // and one of them dominates this EXEC, either outside all loops or in an enclosing
            // loop.
            if (!HasDominatingKnownSideEffectOnlyProcedureReassignment(variableName))
            {
                execute.MarkUnsupportedLoopDynamicProcedureResult(ItemInstance);
            }
        }
    }

    public void TrackLiteralDynamicProcedureExecute(string variableName, string procedureName, SqlExecute execute)
    {
        // An EXEC outside any loop is not recorded, so a later reassignment never marks it.
        foreach (Compound parent in GetParents())
        {
            if (parent is not ISqlLoopStatement)
            {
                continue;
            }

            if (!literalDynamicProcedureExecutesByLoop.TryGetValue(variableName, out Dictionary<Compound, HashSet<SqlExecute>>? executesByLoop))
            {
                executesByLoop = [];
                literalDynamicProcedureExecutesByLoop[variableName] = executesByLoop;
            }

            if (!executesByLoop.TryGetValue(parent, out HashSet<SqlExecute>? executes))
            {
                executes = [];
                executesByLoop[parent] = executes;
            }

            executes.Add(execute);

            // The name is still the literal here, so support depends on the procedure it names
            // rather than on earlier reassignments.
            if (!IsKnownSideEffectOnlyProcedure(procedureName))
            {
                execute.MarkUnsupportedLoopDynamicProcedureResult(ItemInstance);
            }
        }
    }

    /// <summary>
    /// A blank name or a procedure the symbol resolver cannot find counts as unknown, and so as one
    /// that may produce a result set.
    /// </summary>
    private bool IsKnownSideEffectOnlyProcedure(string? procedureName)
    {
        return !string.IsNullOrWhiteSpace(procedureName) &&
            SymbolResolver.GetAnyOverload<IProcedureSymbol>(procedureName) is { ProducesResultSet: false };
    }

    /// <summary>
    /// GOTO can jump past a reassignment, and an IF or other non-loop branch may skip it, so
    /// neither can prove the reassignment dominates later code.
    /// </summary>
    private bool HasSupportedDominatingReassignmentScope()
    {
        if (ProcedureHasGoto)
        {
            return false;
        }

        foreach (Compound parent in GetParents())
        {
            if (parent is ISqlControlOfFlowStatement and not ISqlLoopStatement)
            {
                return false;
            }
        }

        return true;
    }

    private void RecordKnownSideEffectOnlyProcedureReassignmentScope(string variableName)
    {
        // Only the innermost enclosing loop is recorded; the reassignment dominates code in that
        // loop alone.
        foreach (Compound parent in GetParents())
        {
            if (parent is ISqlLoopStatement)
            {
                if (!knownSideEffectOnlyProcedureReassignmentLoopsByVariable.TryGetValue(
                    variableName,
                    out HashSet<Compound>? loops))
                {
                    loops = [];
                    knownSideEffectOnlyProcedureReassignmentLoopsByVariable[variableName] = loops;
                }

                loops.Add(parent);
                return;
            }
        }

        // Outside all loops the reassignment dominates every later EXEC in the flow.
        variablesWithDominatingKnownSideEffectOnlyProcedureReassignments.Add(variableName);
    }

    private bool HasDominatingKnownSideEffectOnlyProcedureReassignment(string variableName)
    {
        if (!variablesWithOnlyKnownSideEffectOnlyProcedureReassignments.Contains(variableName))
        {
            return false;
        }

        if (variablesWithDominatingKnownSideEffectOnlyProcedureReassignments.Contains(variableName))
        {
            return true;
        }

        if (!knownSideEffectOnlyProcedureReassignmentLoopsByVariable.TryGetValue(
            variableName,
            out HashSet<Compound>? loops))
        {
            return false;
        }

        // An EXEC is covered when one of its enclosing loops is a loop in which a qualifying
        // reassignment ran.
        foreach (Compound parent in GetParents())
        {
            if (parent is ISqlLoopStatement && loops.Contains(parent))
            {
                return true;
            }
        }

        return false;
    }

    private void ClearKnownSideEffectOnlyProcedureReassignmentFacts(string variableName)
    {
        variablesWithOnlyKnownSideEffectOnlyProcedureReassignments.Remove(variableName);
        variablesWithDominatingKnownSideEffectOnlyProcedureReassignments.Remove(variableName);
        knownSideEffectOnlyProcedureReassignmentLoopsByVariable.Remove(variableName);
    }

    /// <summary>
    /// Used when a variable is redeclared or given a fresh literal, so facts from its previous
    /// lifetime do not carry over.
    /// </summary>
    public void ResetLiteralVariableInitializer(string variableName)
    {
        LiteralVariableInitializers.Remove(variableName);
        ReassignedLiteralVariableInitializers.Remove(variableName);
        literalDynamicProcedureExecutesByLoop.Remove(variableName);
        ClearKnownSideEffectOnlyProcedureReassignmentFacts(variableName);
    }

    public void ClearLiteralVariableInitializerFacts()
    {
        LiteralVariableInitializers.Clear();
        ReassignedLiteralVariableInitializers.Clear();
        literalDynamicProcedureExecutesByLoop.Clear();
        variablesWithOnlyKnownSideEffectOnlyProcedureReassignments.Clear();
        variablesWithDominatingKnownSideEffectOnlyProcedureReassignments.Clear();
        knownSideEffectOnlyProcedureReassignmentLoopsByVariable.Clear();
    }

    /// <summary>
    /// Determines if a Do block is needed to wrap result sets
    /// </summary>
    public bool NeedsAnonymousBlock { get; set; }

    /// <summary>
    /// Each batch starts with no anonymous block and no reserved slots; the outer values come back
    /// on the matching pop.
    /// </summary>
    public void PushBatchResultSetScope()
    {
        batchResultSetScopes.Push((NeedsAnonymousBlock, BlockResultSetCount));
        NeedsAnonymousBlock = false;
        BlockResultSetCount = 0;
    }

    public void PopBatchResultSetScope()
    {
        // An unbalanced pop resets to the initial state instead of throwing on an empty stack.
        if (batchResultSetScopes.Count == 0)
        {
            NeedsAnonymousBlock = false;
            BlockResultSetCount = 0;
            return;
        }

        (bool previousNeedsAnonymousBlock, int previousBlockResultSetCount) = batchResultSetScopes.Pop();
        NeedsAnonymousBlock = previousNeedsAnonymousBlock;
        BlockResultSetCount = previousBlockResultSetCount;
    }

    /// <summary>
    /// Unlike ProcedureHasGoto, this flag changes only through SetHasGotoLabel and
    /// ClearHasGotoLabel.
    /// </summary>
    public bool HasGotoLabel => hasGotoLabel;

    /// <summary>
    /// True when the surrounding CREATE PROCEDURE / FUNCTION / TRIGGER's
    /// body contains at least one GOTO.
    /// </summary>
    public bool ProcedureHasGoto { get; set; }

    /// <summary>
    /// The GOTO jumps of the enclosing routine body; null when there are none.
    /// </summary>
    public TSqlTryExitLabelJumpRecord? RoutineGotoJumps { get; set; }

    /// <summary>
    /// True when the routine's body left an explicit transaction open.
    /// </summary>
    public bool ProcedureBodyOpenedTransaction { get; set; }

    /// <summary>
    /// Analysis of the WAITFOR DELAY statements.
    /// </summary>
    public TSqlWaitForDelayAnalysis? WaitForDelayAnalysis { get; set; }

    /// <summary>
    /// Mark that the source contains a label ref.
    /// </summary>
    public void SetHasGotoLabel()
    {
        hasGotoLabel = true;
    }

    public void ClearHasGotoLabel()
    {
        hasGotoLabel = false;
    }

    /// <summary>
    /// True once a SELECT assignment was seen in the current dynamic SQL execute scope.
    /// </summary>
    public bool DynamicSqlSelectAssignmentSeen { get; private set; }

    /// <summary>
    /// Each dynamic SQL execute starts unmarked, so a SELECT assignment seen in an earlier execute
    /// does not carry over.
    /// </summary>
    public void BeginDynamicSqlExecuteScope()
    {
        DynamicSqlSelectAssignmentSeen = false;
    }

    public void MarkDynamicSqlSelectAssignmentSeen()
    {
        DynamicSqlSelectAssignmentSeen = true;
    }

    public bool IsTableVariableReference(ISqlName node)
    {
        var name = node.GetName();
        return TableVariableNames.Contains(name);
    }

    /// <summary>
    /// Only names tied to a routine's parameters and declarations are cleared here; literal
    /// initializer facts have their own reset.
    /// </summary>
    public void ClearRoutineScopedNames()
    {
        // Clear @parameter TABLE names on routine exit so a same-named
        // variable in a sibling procedure is not falsely demoted.
        TableVariableNames.Clear();
        // A parameter's column count is as routine-scoped as its name.
        positionalTableVariableColumnCounts.Clear();
        // The missing-type and lowered-type reference maps must not leak
        // into a sibling procedure either.
        UserDefinedTypeVariableMissingTypeNames.Clear();
        // Lowered table-type keys are cleared too, so a sibling routine cannot resolve its
        // variables to another routine's types.
        LoweredTableTypeVariableKeys.Clear();
        TableValuedParameterDeclaredTypes.Clear();
        // Width and declared-type facts are per routine, so a same-named variable in the next
        // routine starts with no recorded narrowing.
        encryptedPlaintextWidthByName.Clear();
        declaredVariableTypes.Clear();
        declaredVariableNames.Clear();
    }

    public int ExplicitTransactionsCount { get; set; } = 0;

    public int CatchHandlerDepth { get; set; } = 0;

    /// <summary>
    /// The handler bodies that @@TRANCOUNT reaches.
    /// </summary>
    public TSqlXactAbortHandlerReach XactAbortHandlerReach { get; set; } = null!;

    public TSqlHighAvailabilityCatalogScopeTracker HighAvailabilityCatalogScopeTracker { get; set; } = null!;

    /// <summary>
    /// The repository being converted; null when none was set.
    /// </summary>
    public Repository? Repository { get; set; }

    /// <summary>
    /// Which objects owned a named constraint, and under what spelling.
    /// </summary>
    public TSqlNamedConstraintOwnerIndex NamedConstraintOwners { get; init; } = new();

    /// <summary>
    /// <see cref="TSqlHybridTableConstraintCorrelator"/>'s index over the
    /// decorated conversion.
    /// </summary>
    public TSqlHybridTableConstraintCorrelator HybridTableConstraints { get; init; } = new();

    /// <summary>
    /// Parameter arities of functions whose references keep their
    /// namespaces; null when none are recorded.
    /// </summary>
    public ISet<string>? FunctionAritiesWithRetainedNamespaces { get; set; }
}
