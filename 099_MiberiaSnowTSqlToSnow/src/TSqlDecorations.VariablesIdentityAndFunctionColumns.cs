/*
 * Extension methods that attach facts to T-SQL and ANSI SQL syntax nodes and read them back,
 * covering variable tracking, dynamic SQL, identity and SCOPE_IDENTITY handling, function column
 * casts and IF-block naming. Each fact is written under a key constant together with an IDecorable
 * instance and read with the same key and instance, so a reader must pass the instance the writer
 * used. Writers use either node.SetDecoration or instance.GetDecoration<T>(key).Save; readers go
 * through GetDecoration with a fallback value that is returned when nothing was stored. A fact
 * must therefore be written by an earlier pass before a later pass reads it. Many readers also
 * return a neutral value when the node or instance is null.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    /// <summary>
    /// Stores the set of variable names read outside their own assignments on the batch;
    /// GetVariableReadsOutsideOwnAssignments reads it back under the same key.
    /// </summary>
    internal static void SetVariableReadsOutsideOwnAssignments(
        this TSqlsBatch node,
        IDecorable instance,
        HashSet<string> variables)
    {
        node.SetDecoration(instance, VariableReadsOutsideOwnAssignmentsKey, variables);
    }

    /// <summary>
    /// Returns null when no set was stored, which lets callers tell "never analyzed" apart from an
    /// analyzed batch with an empty set.
    /// </summary>
    internal static HashSet<string>? GetVariableReadsOutsideOwnAssignments(this TSqlsBatch node, IDecorable instance)
    {
        return GetDecoration<HashSet<string>?>(node, instance, VariableReadsOutsideOwnAssignmentsKey, null);
    }

    /// <summary>
    /// Stores the untracked-write variable names for the batch; GetUntrackedWriteVariables reads
    /// the same key and yields null when unset.
    /// </summary>
    internal static void SetUntrackedWriteVariables(
        this TSqlsBatch node,
        IDecorable instance,
        HashSet<string> variables)
    {
        node.SetDecoration(instance, UntrackedWriteVariablesKey, variables);
    }

    /// <summary>
    /// Stores a dictionary from string to string for the batch; the matching reader is
    /// GetStatementVariableParameterDefinitions.
    /// </summary>
    internal static void SetStatementVariableParameterDefinitions(
        this TSqlsBatch node,
        IDecorable instance,
        Dictionary<string, string> definitions)
    {
        node.SetDecoration(instance, StatementVariableParameterDefinitionsKey, definitions);
    }

    /// <summary>
    /// Marks a SET statement with a true flag; there is no matching method here that clears it.
    /// </summary>
    internal static void MarkOverwrittenStatementValue(
        this TSqlSetLocalVariableStatement node,
        IDecorable instance)
    {
        node.SetDecoration(instance, OverwrittenStatementValueKey, true);
    }

    /// <summary>
    /// Passes false as the fallback, so a statement that was never marked reads as not overwritten.
    /// </summary>
    internal static bool IsOverwrittenStatementValue(
        this TSqlSetLocalVariableStatement node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, OverwrittenStatementValueKey, false);
    }

    /// <summary>
    /// Null fallback: a batch without stored definitions yields null, not an empty dictionary.
    /// </summary>
    internal static Dictionary<string, string>? GetStatementVariableParameterDefinitions(
        this TSqlsBatch node,
        IDecorable instance)
    {
        return GetDecoration<Dictionary<string, string>?>(
            node,
            instance,
            StatementVariableParameterDefinitionsKey,
            null);
    }

    /// <summary>
    /// Stores the list of DECLARE nodes on the batch; GetDynamicSqlStringDeclarations returns null
    /// until this has run.
    /// </summary>
    internal static void SetDynamicSqlStringDeclarations(
        this TSqlsBatch node,
        IDecorable instance,
        List<TSqlLocalVariableDeclare> declarations)
    {
        node.SetDecoration(instance, DynamicSqlStringDeclarationsKey, declarations);
    }

    internal static List<TSqlLocalVariableDeclare>? GetDynamicSqlStringDeclarations(
        this TSqlsBatch node,
        IDecorable instance)
    {
        return GetDecoration<List<TSqlLocalVariableDeclare>?>(node, instance, DynamicSqlStringDeclarationsKey, null);
    }

    internal static HashSet<string>? GetUntrackedWriteVariables(this TSqlsBatch node, IDecorable instance)
    {
        return GetDecoration<HashSet<string>?>(node, instance, UntrackedWriteVariablesKey, null);
    }

    /// <summary>
    /// Stores the drop-index profile on the statement under DropIndexSourceFactsKey, which
    /// GetDropIndexSourceProfile reads with a null fallback.
    /// </summary>
    internal static void SetDropIndexSourceProfile(
        this TSqlsStat node,
        IDecorable instance,
        TSqlDropIndexSourceProfile facts)
    {
        node.SetDecoration(instance, DropIndexSourceFactsKey, facts);
    }

    /// <summary>
    /// Public flag setter; once set it stays true through these methods, and
    /// IsContinuedByRuntimeFragment reads false for any statement never marked.
    /// </summary>
    public static void SetContinuedByRuntimeFragment(
        this TSqlsStat node,
        IDecorable instance)
    {
        node.SetDecoration(instance, ContinuedByRuntimeFragmentKey, true);
    }

    public static bool IsContinuedByRuntimeFragment(
        this TSqlsStat node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, ContinuedByRuntimeFragmentKey, false);
    }

    internal static TSqlDropIndexSourceProfile? GetDropIndexSourceProfile(
        this TSqlsStat node,
        IDecorable instance)
    {
        return GetDecoration<TSqlDropIndexSourceProfile?>(node, instance, DropIndexSourceFactsKey, null);
    }

    /// <summary>
    /// Flags an execute node as standalone dynamic SQL; IsStandaloneDynamicSqlExecute reads false
    /// for unmarked nodes.
    /// </summary>
    internal static void MarkStandaloneDynamicSqlExecute(
        this SqlExecute node,
        IDecorable instance)
    {
        node.SetDecoration(instance, StandaloneDynamicSqlExecuteKey, true);
    }

    internal static bool IsStandaloneDynamicSqlExecute(
        this SqlExecute node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, StandaloneDynamicSqlExecuteKey, false);
    }

    /// <summary>
    /// Looks up the root of the item's origin and asks the shared decorations helper whether that
    /// root was analyzed for dynamic SQL.
    /// </summary>
    internal static bool WasFileAnalyzedForDynamicSql(this TSqlPreProcessContext context)
    {
        // Origin may be null, and then so is root; the check below turns that case into false
        // without calling the helper.
        ICompound? root = context.ItemInstance.Origin?.Root;
        return root != null && global::Miberia.Snow.Common.Decorations.WasAnalyzedForDynamicSql(root, context.ItemInstance);
    }

    /// <summary>
    /// Decides whether an INSERT ... EXECUTE can be lowered, checking three conditions in a fixed
    /// order.
    /// </summary>
    internal static bool CanLowerTopLevelInsertExecute(
        this TSqlInsertIntoExecute node,
        TSqlPreProcessContext context)
    {
        // This check comes first so that an execute matched by the logging-info utility is refused
        // even in a file already analyzed for dynamic SQL.
        if (Utils.TSqlXpLogingInfoUtility.IsApplicable(node.Execute))
        {
            return false;
        }

        // A file already analyzed for dynamic SQL is accepted without resolving the called
        // procedure.
        if (context.WasFileAnalyzedForDynamicSql())
        {
            return true;
        }

        // Otherwise the body must be a TSqlExecuteBody whose name resolves to a procedure symbol;
        // any other body kind, or a name with no symbol, gives false.
        return node.Execute.ExecuteBody is TSqlExecuteBody executeBody
            && context.SymbolResolver.GetSymbol<global::Miberia.AnsiSql.SymbolTable.Interfaces.IProcedureSymbol>(executeBody.GetName()) != null;
    }

    /// <summary>
    /// Stores the static SQL text on any compound node; GetSpExecuteSqlStaticText returns null when
    /// nothing was stored.
    /// </summary>
    internal static void SetSpExecuteSqlStaticText(
        this ICompound node,
        string sqlText,
        IDecorable instance)
    {
        node.SetDecoration(instance, SpExecuteSqlStaticTextKey, sqlText);
    }

    internal static string? GetSpExecuteSqlStaticText(
        this ICompound node,
        IDecorable instance)
    {
        return node.GetDecoration(instance, SpExecuteSqlStaticTextKey, (string?)null);
    }

    /// <summary>
    /// Stores the parameter definition text on the execute node, read back by
    /// GetSpExecuteSqlRoutineParameterDefinition with a null fallback.
    /// </summary>
    internal static void SetSpExecuteSqlRoutineParameterDefinition(
        this SqlExecute node,
        string definitionText,
        IDecorable instance)
    {
        node.SetDecoration(instance, SpExecuteSqlRoutineParameterDefinitionKey, definitionText);
    }

    internal static string? GetSpExecuteSqlRoutineParameterDefinition(
        this SqlExecute node,
        IDecorable instance)
    {
        return node.GetDecoration(instance, SpExecuteSqlRoutineParameterDefinitionKey, (string?)null);
    }

    /// <summary>
    /// Saves the count under ProcedureResultsetCount; GetProcedureResultsetCount reads it with -1
    /// as the fallback, so a saved 0 stays distinct from "not counted".
    /// </summary>
    internal static void MarkProcedureResultsetCount(
        this ICompound node,
        IDecorable instance,
        int resultsetCount)
    {
        instance.GetDecoration<int>(ProcedureResultsetCount).Save(node, resultsetCount);
    }

    /// <summary>
    /// Stores the pre-analyzed <see cref="TSqlRoutineRowSourceFacts"/> on <paramref name="node"/> keyed by
    /// <paramref name="instance"/>.
    /// </summary>
    internal static void SetRoutineRowSourceFacts(
        this ICompound node,
        IDecorable instance,
        TSqlRoutineRowSourceFacts facts)
    {
        node.SetDecoration(instance, RoutineRowSourceFactsKey, facts);
    }

    /// <summary>
    /// Stores a copy of the labels of a GOTO-label-skip claim on a routine body.
    /// </summary>
    internal static void SetFunctionGotoClaim(
        this TSqlRoutineBody node,
        IDecorable instance,
        Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils.TSqlForwardGotoSkipClaim claim)
    {
        node.SetDecoration(instance, FunctionGotoClaimKey, claim.CopyLabels());
    }

    /// <summary>
    /// Records <see cref="TSqlDynamicSqlResultSetShapeOutcome"/> on the parser <see cref="TSqlsBatch"/>
    /// as its numeric value.
    /// </summary>
    internal static void SetDynamicSqlResultSetShapeOutcome(
        this TSqlsBatch node,
        IDecorable instance,
        TSqlDynamicSqlResultSetShapeOutcome outcome)
    {
        // The enum is stored as its int value, so a reader of DynamicSqlResultSetShapeOutcomeKey
        // gets an int and has to cast it back to the enum.
        node.SetDecoration(instance, DynamicSqlResultSetShapeOutcomeKey, (int)outcome);
    }

    /// <summary>
    /// Saves the int-to-name dictionary for the IF node; GetVariableName returns a new empty
    /// dictionary when none was saved.
    /// </summary>
    internal static void SetVariableName(
        this SqlBaseIf node,
        Dictionary<int, string> variableNames,
        IDecorable instance)
    {
        instance.GetDecoration<Dictionary<int, string>>(VariablesNameInsideIf).Save(node, variableNames);
    }

    /// <summary>
    /// Saves the name manager for the IF node under MultipleLineIfNameManager, read by
    /// GetMultiLineNameManager.
    /// </summary>
    internal static void SetMultiLineNameManager(
        this SqlBaseIf node,
        FunctionTableNameManager tableNameManager,
        IDecorable instance)
    {
        instance.GetDecoration<FunctionTableNameManager>(MultipleLineIfNameManager).Save(node, tableNameManager);
    }

    /// <summary>
    /// Null node or instance yields null before any lookup; unset nodes also yield null.
    /// </summary>
    internal static string? GetSingleVariableName(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return null;
        }

        return GetDecoration<string?>(node, instance, VariableName, null);
    }

    /// <summary>
    /// Unlike the reader, this does no null checks on node or instance.
    /// </summary>
    internal static void SetSingleVariableName(this ISqlStatement node, string variableName, IDecorable instance)
    {
        instance.GetDecoration<string>(VariableName).Save(node, variableName);
    }

    /// <summary>
    /// Saves the pattern under MergeCountPatternKey; each call replaces any pattern stored before
    /// on the same node.
    /// </summary>
    internal static void AddMergeActionCountPattern(this TSqlSelectBody node, Utils.MergeActionCountPattern pattern, IDecorable instance)
    {
        instance.GetDecoration<Utils.MergeActionCountPattern>(MergeCountPatternKey).Save(node, pattern);
    }

    /// <summary>
    /// Sets a true flag on the WITH node; IsWithDeleteJoinSource reads false for unmarked nodes.
    /// </summary>
    internal static void MarkWithDeleteJoinSource(this SqlWithCte node, IDecorable instance)
    {
        node.SetDecoration(instance, WithDeleteJoinSourceKey, true);
    }

    internal static bool IsWithDeleteJoinSource(this SqlWithCte node, IDecorable instance)
    {
        return node.GetDecoration(instance, WithDeleteJoinSourceKey, false);
    }

    /// <summary>
    /// Same flag pattern as above, under WithLastCteBoundByNameKey.
    /// </summary>
    internal static void MarkWithLastCteBoundByName(this SqlWithCte node, IDecorable instance)
    {
        node.SetDecoration(instance, WithLastCteBoundByNameKey, true);
    }

    internal static bool IsWithLastCteBoundByName(this SqlWithCte node, IDecorable instance)
    {
        return node.GetDecoration(instance, WithLastCteBoundByNameKey, false);
    }

    /// <summary>
    /// Reads WithDeleteKey; no setter for that key appears in this partial.
    /// </summary>
    internal static bool HasWithDeleteDecoration(this SqlWithCte node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, WithDeleteKey, false);
    }

    /// <summary>
    /// The fallback is true, so an ALTER TABLE that was never decorated reads as needing IF EXISTS,
    /// while a null node or instance reads false.
    /// </summary>
    internal static bool GetIfExistsNeeded(this SqlAlterTableStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IfExistsNeeded, true);
    }

    /// <summary>
    /// Returns an empty string both when node or instance is null and when no signature was stored,
    /// so callers cannot tell those cases apart.
    /// </summary>
    internal static string GetMaskingSignature(this ICompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return string.Empty;
        }

        return GetDecoration<string>(node, instance, AlterTableWithMaskingStatement, string.Empty);
    }

    /// <summary>
    /// Reads HasBulkInsertKey with false as the fallback.
    /// </summary>
    internal static bool HasEmbeddedBulkInsert(this IScriptTopLevelElement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HasBulkInsertKey, false);
    }

    /// <summary>
    /// Reads QueryHasIdentityStatement; the ISqlStatement overload below uses the same key, and
    /// SetHasIdentity writes it on DDL nodes.
    /// </summary>
    internal static bool GetHasIdentity(this IScriptTopLevelElement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, QueryHasIdentityStatement, false);
    }

    /// <summary>
    /// Same key and fallback as the top-level-element overload, for statement nodes.
    /// </summary>
    internal static bool GetHasIdentity(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, QueryHasIdentityStatement, false);
    }

    /// <summary>
    /// Saves true under the key both GetHasIdentity overloads read; nothing here saves false.
    /// </summary>
    internal static void SetHasIdentity(this SqlDataDefinitionLanguage node, IDecorable instance)
    {
        instance.GetDecoration<bool>(QueryHasIdentityStatement).Save(node, true);
    }

    /// <summary>
    /// The scope-identity flags that follow each sit on a compound node under their own key, read
    /// false until set, and stay true once set through these methods.
    /// </summary>
    internal static bool GetHasScopeIdentityUsage(this ISqlCompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HasScopeIdentityUsageKey, false);
    }

    /// <summary>
    /// Writes true via instance.GetDecoration&lt;bool&gt;(...).Save rather than node.SetDecoration;
    /// both forms store under the given key.
    /// </summary>
    internal static void SetHasScopeIdentityUsage(this ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasScopeIdentityUsageKey).Save(node, true);
    }

    /// <summary>
    /// Reads ScopeIdentityQueryIdDeclaredKey, set by SetScopeIdentityQueryIdDeclared.
    /// </summary>
    internal static bool GetScopeIdentityQueryIdDeclared(this ISqlCompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, ScopeIdentityQueryIdDeclaredKey, false);
    }

    internal static void SetScopeIdentityQueryIdDeclared(this ISqlCompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ScopeIdentityQueryIdDeclaredKey).Save(node, true);
    }

    /// <summary>
    /// Reads ScopeIdentityValueDeclaredKey, set by SetScopeIdentityValueDeclared.
    /// </summary>
    internal static bool GetScopeIdentityValueDeclared(this ISqlCompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, ScopeIdentityValueDeclaredKey, false);
    }

    internal static void SetScopeIdentityValueDeclared(this ISqlCompound node, IDecorable instance)
    {
        node.SetDecoration(instance, ScopeIdentityValueDeclaredKey, true);
    }

    /// <summary>
    /// Reads ScopeIdentityColumnDeclaredKey, set by SetScopeIdentityColumnDeclared.
    /// </summary>
    internal static bool GetScopeIdentityColumnDeclared(this ISqlCompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, ScopeIdentityColumnDeclaredKey, false);
    }

    internal static void SetScopeIdentityColumnDeclared(this ISqlCompound node, IDecorable instance)
    {
        node.SetDecoration(instance, ScopeIdentityColumnDeclaredKey, true);
    }

    /// <summary>
    /// Flags a statement under HoldsIdentityGeneratingStatementKey; the getter below reads false
    /// when unset.
    /// </summary>
    internal static void SetHoldsIdentityGeneratingStatement(this ISqlStatement node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsIdentityGeneratingStatementKey, true);
    }

    internal static bool GetHoldsIdentityGeneratingStatement(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HoldsIdentityGeneratingStatementKey, false);
    }

    /// <summary>
    /// Flags a statement under IdentityCapturedAtRunTimeKey; the getter reads false when unset.
    /// </summary>
    internal static void SetIdentityCapturedAtRunTime(this ISqlStatement node, IDecorable instance)
    {
        node.SetDecoration(instance, IdentityCapturedAtRunTimeKey, true);
    }

    internal static bool GetIdentityCapturedAtRunTime(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IdentityCapturedAtRunTimeKey, false);
    }

    /// <summary>
    /// Flags a statement under HoldsScopeIdentityReadKey; the getter reads false when unset.
    /// </summary>
    internal static void SetHoldsScopeIdentityRead(this ISqlStatement node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsScopeIdentityReadKey, true);
    }

    internal static bool GetHoldsScopeIdentityRead(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HoldsScopeIdentityReadKey, false);
    }

    /// <summary>
    /// Saves the table name and replaces any name saved before; the getter returns an empty string
    /// when none was saved.
    /// </summary>
    internal static void SetResolvedDynamicInsertTableName(this ISqlStatement node, IDecorable instance, string tableName)
    {
        instance.GetDecoration<string>(ResolvedDynamicInsertTableNameKey).Save(node, tableName);
    }

    internal static string GetResolvedDynamicInsertTableName(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return string.Empty;
        }

        return GetDecoration<string>(node, instance, ResolvedDynamicInsertTableNameKey, string.Empty);
    }

    /// <summary>
    /// Appends one table name, copying any list already saved into a new list first. For example, a
    /// node holding ["A"] ends up holding a new list ["A", "B"] after adding "B". The earlier list
    /// object is not changed, and duplicates are kept.
    /// </summary>
    internal static void AddNestedInsertTargetTable(this ISqlStatement node, IDecorable instance, string tableName)
    {
        var decoration = instance.GetDecoration<List<string>>(NestedInsertTargetTablesKey);
        List<string> tables = new();
        if (decoration.TryGetValue(node, out List<string>? existingTables))
        {
            tables.AddRange(existingTables);
        }

        tables.Add(tableName);
        // Saving the new list replaces the stored reference, so a reader that fetched the old list
        // keeps the old contents.
        decoration.Save(node, tables);
    }

    /// <summary>
    /// Only instance is null-checked here; a null instance gives an empty array, and a node with no
    /// saved list gives a new empty list.
    /// </summary>
    internal static IReadOnlyList<string> GetNestedInsertTargetTables(this ISqlStatement node, IDecorable instance)
    {
        if (instance == null)
        {
            return Array.Empty<string>();
        }

        return GetDecoration<List<string>?>(node, instance, NestedInsertTargetTablesKey, null) ?? new List<string>();
    }

    /// <summary>
    /// When nothing is stored, a fresh dictionary is returned and not saved, so entries a caller
    /// adds to it are not kept on the node.
    /// </summary>
    internal static Dictionary<int, string> GetVariableName(this SqlBaseIf node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return new Dictionary<int, string>();
        }

        return GetDecoration<Dictionary<int, string>>(node, instance, VariablesNameInsideIf, new Dictionary<int, string>());
    }

    /// <summary>
    /// Null only for a null node or instance; otherwise an undecorated IF gets a new manager that
    /// is not stored back, so changes to it are lost.
    /// </summary>
    internal static FunctionTableNameManager? GetMultiLineNameManager(this SqlBaseIf node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return null;
        }

        return GetDecoration<FunctionTableNameManager>(node, instance, MultipleLineIfNameManager, new FunctionTableNameManager());
    }

    /// <summary>
    /// Reads the IsVariableAtName key; false when unset.
    /// </summary>
    internal static bool IsLeft(this TSqlAtNameExpr node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IsVariableAtName, false);
    }

    /// <summary>
    /// Only instance is null-checked; the node is passed on to GetDecoration as given.
    /// </summary>
    internal static bool HasCreateOrDropTable(this SqlBaseIf node, IDecorable instance)
    {
        if (instance == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HasCreateOrDropTableKey, false);
    }

    /// <summary>
    /// Reads VariableAssignmentKey with false as the fallback; only instance is null-checked.
    /// </summary>
    internal static bool IsVariableAssignment(this SqlExpr node, IDecorable instance)
    {
        if (instance == null)
        {
            return false;
        }

        return GetDecoration(node, instance, VariableAssignmentKey, false);
    }

    /// <summary>
    /// Accepts any IAst, but only ICompound nodes are looked up; any other node, or a null one,
    /// returns false.
    /// </summary>
    internal static bool IsReference(this IAst node, IDecorable instance)
    {
        if (instance == null || node is not ICompound compound)
        {
            return false;
        }

        return GetDecoration<bool>(compound, instance, AtNameReferenceKey, false);
    }

    /// <summary>
    /// Reads the IsSelectColumn key; false when unset or when node or instance is null.
    /// </summary>
    internal static bool GetIsTableValuedSelect(this TSqlSelectBody node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IsSelectColumn, false);
    }

    /// <summary>
    /// Public flag pair under IsTableMetricsRedirectKey; the getter reads false unless this was
    /// called.
    /// </summary>
    public static void SetIsTableMetricsRedirect(this TSqlSelectBody node, IDecorable instance)
    {
        node.SetDecoration(instance, IsTableMetricsRedirectKey, true);
    }

    public static bool GetIsTableMetricsRedirect(this TSqlSelectBody node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IsTableMetricsRedirectKey, false);
    }

    /// <summary>
    /// Public flag pair under IsSysindexesRowCountRedirectKey, with the same false-by-default
    /// reading.
    /// </summary>
    public static void SetIsSysindexesRowCountRedirect(this TSqlSelectBody node, IDecorable instance)
    {
        node.SetDecoration(instance, IsSysindexesRowCountRedirectKey, true);
    }

    public static bool GetIsSysindexesRowCountRedirect(this TSqlSelectBody node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IsSysindexesRowCountRedirectKey, false);
    }

    /// <summary>
    /// Reads ColumnstoCastKey, which MarkFunctionColumnsToCast writes; null when unset or when node
    /// or instance is null.
    /// </summary>
    internal static Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>? GetFunctionColumns(this SqlCreateFunction node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return null;
        }

        return GetDecoration<Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>>(node, instance, ColumnstoCastKey, null);
    }

    /// <summary>
    /// Names and types go under two separate keys, so each getter below can return null on its own
    /// and callers must check both results.
    /// </summary>
    internal static void SetExpandedFunctionColumns(
        this SqlSelectBody node,
        List<string> names,
        Dictionary<int, SqlSymbolType> types,
        IDecorable instance)
    {
        node.SetDecoration(instance, ExpandedFunctionColumnNamesKey, names);
        node.SetDecoration(instance, ExpandedFunctionColumnTypesKey, types);
    }

    internal static List<string>? GetExpandedFunctionColumnNames(this SqlSelectBody node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return null;
        }

        return GetDecoration<List<string>?>(node, instance, ExpandedFunctionColumnNamesKey, null);
    }

    internal static Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>?
        GetExpandedFunctionColumnTypes(this SqlSelectBody node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return null;
        }

        return GetDecoration<Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>?>(
            node,
            instance,
            ExpandedFunctionColumnTypesKey,
            null);
    }

    /// <summary>
    /// Writes ColumnstoCastKey, which GetFunctionColumns reads.
    /// </summary>
    internal static void MarkFunctionColumnsToCast(this SqlCreateFunction node,
                                                   Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>? columns, IDecorable instance)
    {
        var decoration = instance.GetDecoration<Dictionary<int, global::Miberia.AnsiSql.SymbolTable.SqlSymbolType>>(ColumnstoCastKey);
        // A null columns argument saves nothing, leaving any earlier saved dictionary in place.
        if (columns != null)
        {
            decoration.Save(node, columns);
        }
    }

    /// <summary>
    /// Static helper, not an extension method, so it is called as
    /// TSqlDecorations.SetTransactionWithNestedTransactions(node, instance).
    /// </summary>
    public static void SetTransactionWithNestedTransactions(TSqlBeginTransaction node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasNestedTransactions).Save(node, true);
    }

    /// <summary>
    /// Also a plain static helper; false when unset or when node or instance is null.
    /// </summary>
    public static bool GetTransactionWithNestedTransactions(TSqlBeginTransaction node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, HasNestedTransactions, false);
    }

    /// <summary>
    /// Reads ShouldDeclareResultset with false as the fallback; no setter for it appears in this
    /// partial.
    /// </summary>
    internal static bool GetShouldDeclareResultset(this ISqlSetQuery node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        return GetDecoration(node, instance, ShouldDeclareResultset, false);
    }

    /// <summary>
    /// -1 stands for both a null argument and "no count saved", matching the fallback used when
    /// MarkProcedureResultsetCount was not called.
    /// </summary>
    internal static int GetProcedureResultsetCount(this ICompound node, IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return -1;
        }

        return GetDecoration(node, instance, ProcedureResultsetCount, -1);
    }
}
