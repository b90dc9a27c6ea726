/*
 * Attaches flags, strings, lists, data types and dictionaries to syntax-tree nodes through an
 * IDecorable instance, each under a named key, so one pass can mark a node and a later pass can
 * query it. Most members come in pairs, a Mark or Set writer and an Is or Get reader that share
 * one key. Writers use either instance.GetDecoration<T>(key).Save or
 * DecorationUtils.SetDecoration. Readers go through GetDecoration with an explicit fallback value,
 * so a getter reports that fallback until its writer has run on the same node with the same
 * instance. Two overloads taking a TSqlPreProcessContext combine the plain mark with a lookup in
 * that context.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.ChainWalk;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    /// <summary>
    /// Returns null without consulting the decoration store when either the node or the instance is
    /// null; otherwise it reads the stored MergeActionCountPattern, with null as the fallback for
    /// an unmarked select body.
    /// </summary>
    public static MergeActionCountPattern? GetMergeActionCount(this SqlSelectBody node, IDecorable instance)
    {
        if (instance is null || node is null)
        {
            return null;
        }

        return GetDecoration<MergeActionCountPattern>(node, instance, MergeCountPatternKey, null);
    }

    /// <summary>
    /// This is a plain static method rather than an extension, so it is called with the class name.
    /// It writes true under the IsVariableAtName key on the given expression.
    /// </summary>
    public static void MarkLeftAtNameDecoration(SqlExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsVariableAtName).Save(node, true);
    }

    /// <summary>
    /// Writes true under the same key that IsTableVariableReference reads, so a name counts as a
    /// table variable reference only after this method or the context overload below has run on it.
    /// </summary>
    public static void MarkAsTableVariableReference(ISqlName node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsTableVariableReferenceKey)
            .Save(node, true);
    }

    /// <summary>
    /// Reads with false as the fallback, so any name never marked reports false.
    /// </summary>
    public static bool IsTableVariableReference(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, IsTableVariableReferenceKey, false);
    }

    public static void MarkAsTableValuedParameterReference(ISqlName node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsTableValuedParameterReferenceKey)
            .Save(node, true);
    }

    /// <summary>
    /// The stored value is the type name itself rather than a flag;
    /// GetLowerableTableValuedParameterType reads it back.
    /// </summary>
    public static void MarkAsLowerableTableValuedParameter(ISqlName node, IDecorable instance, string typeName)
    {
        instance.GetDecoration<string>(IsLowerableTableValuedParameterKey)
            .Save(node, typeName);
    }

    /// <summary>
    /// Reads with string.Empty as the fallback and folds both empty and null to null. For example,
    /// a name saved with "" reads the same as an unmarked name, so callers only need to check for
    /// null.
    /// </summary>
    public static string? GetLowerableTableValuedParameterType(ISqlName node, IDecorable instance)
    {
        var typeName = GetDecoration<string>(node, instance, IsLowerableTableValuedParameterKey, string.Empty);
        return string.IsNullOrEmpty(typeName) ? null : typeName;
    }

    /// <summary>
    /// The refusal is kept under its own key, apart from the lowerable type name, so one name can
    /// carry both decorations; IsRefusedTableValuedParameterLowering reads it back with false as
    /// the fallback.
    /// </summary>
    public static void MarkAsRefusedTableValuedParameterLowering(ISqlName node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, IsRefusedTableValuedParameterLoweringKey, true);
    }

    public static bool IsRefusedTableValuedParameterLowering(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, IsRefusedTableValuedParameterLoweringKey, false);
    }

    public static bool IsTableValuedParameterReference(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, IsTableValuedParameterReferenceKey, false);
    }

    public static void MarkAsWidthPreservingEncryptionPlaintext(ISqlName node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, WidthPreservingEncryptionPlaintextKey, true);
    }

    public static bool PreservesEncryptionPlaintextWidth(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, WidthPreservingEncryptionPlaintextKey, false);
    }

    public static void MarkAsConvertibleGlobalReference(TSqlAtNameExpr node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ConvertibleGlobalReferenceKey, true);
    }

    public static bool IsConvertibleGlobalReference(TSqlAtNameExpr node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, ConvertibleGlobalReferenceKey, false);
    }

    /// <summary>
    /// Records the declared type name of a table-valued parameter;
    /// GetTableValuedParameterDeclaredTypeName returns null until this has run.
    /// </summary>
    public static void SetTableValuedParameterDeclaredTypeName(ISqlName node, IDecorable instance, string typeName)
    {
        DecorationUtils.SetDecoration(node, instance, TableValuedParameterDeclaredTypeNameKey, typeName);
    }

    public static string? GetTableValuedParameterDeclaredTypeName(ISqlName node, IDecorable instance)
    {
        return GetDecoration<string?>(node, instance, TableValuedParameterDeclaredTypeNameKey, null);
    }

    /// <summary>
    /// Attached to an ICompound rather than an ISqlName, unlike the other table-valued parameter
    /// decorations here; the getter returns null for a compound that never received a list.
    /// </summary>
    public static void SetTableValuedParameterInferredColumnNames(
        ICompound node,
        IDecorable instance,
        List<string> columnNames)
    {
        DecorationUtils.SetDecoration(node, instance, TableValuedParameterInferredColumnNamesKey, columnNames);
    }

    public static List<string>? GetTableValuedParameterInferredColumnNames(ICompound node, IDecorable instance)
    {
        return GetDecoration<List<string>?>(node, instance, TableValuedParameterInferredColumnNamesKey, null);
    }

    public static void MarkAsUserDefinedTypeVariableReference(ISqlName node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, IsUserDefinedTypeVariableReferenceKey, true);
    }

    public static bool IsUserDefinedTypeVariableReference(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, IsUserDefinedTypeVariableReferenceKey, false);
    }

    /// <summary>
    /// Always applies the plain user-defined type mark first, then asks the context for a missing
    /// type name. When that lookup fails, the name stays marked with no type name stored, so
    /// GetMissingUserDefinedTypeName returns null for it.
    /// </summary>
    public static void MarkAsUserDefinedTypeVariableReference(ISqlName node, TSqlPreProcessContext context)
    {
        MarkAsUserDefinedTypeVariableReference(node, context.ItemInstance);
        if (!context.TryGetMissingUserDefinedTypeName(node, out var typeName))
        {
            return;
        }

        DecorationUtils.SetDecoration(node, context.ItemInstance, MissingUserDefinedTypeNameKey, typeName);
    }

    public static string? GetMissingUserDefinedTypeName(ISqlName node, IDecorable instance)
    {
        return GetDecoration<string?>(node, instance, MissingUserDefinedTypeNameKey, null);
    }

    /// <summary>
    /// Written by the context overload of MarkAsTableVariableReference when the context yields a
    /// key; GetLoweredTableTypeKey reads it back with null as the fallback.
    /// </summary>
    public static void SetLoweredTableTypeKey(ISqlName node, IDecorable instance, string typeKey)
    {
        DecorationUtils.SetDecoration(node, instance, LoweredTableTypeKey, typeKey);
    }

    /// <summary>
    /// This flag is separate from the lowered type key, so IsLoweredTableTypeCreatedAtBodyStart
    /// reads false until this method runs, even on a name that already has a key.
    /// </summary>
    public static void SetLoweredTableTypeCreatedAtBodyStart(ISqlName node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, LoweredTableTypeCreatedAtBodyStartKey, true);
    }

    public static bool IsLoweredTableTypeCreatedAtBodyStart(ISqlName node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, LoweredTableTypeCreatedAtBodyStartKey, false);
    }

    /// <summary>
    /// Mirrors the user-defined type overload. The table variable flag is set on every call through
    /// the IDecorable overload, and the key from TryGetLoweredTableTypeKey is added only when that
    /// lookup succeeds.
    /// </summary>
    public static void MarkAsTableVariableReference(ISqlName node, TSqlPreProcessContext context)
    {
        MarkAsTableVariableReference(node, context.ItemInstance);
        if (!context.TryGetLoweredTableTypeKey(node, out var typeKey))
        {
            return;
        }

        SetLoweredTableTypeKey(node, context.ItemInstance, typeKey);
    }

    public static string? GetLoweredTableTypeKey(ISqlName node, IDecorable instance)
    {
        return GetDecoration<string?>(node, instance, LoweredTableTypeKey, null);
    }

    /// <summary>
    /// Marks an OPENQUERY-style table-valued function call; IsUnwrappableOpenQuery reads it with
    /// false as the fallback.
    /// </summary>
    public static void MarkAsUnwrappableOpenQuery(SqlTableValuedFunctionCall node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsUnwrappableOpenQueryKey).Save(node, true);
    }

    public static bool IsUnwrappableOpenQuery(SqlTableValuedFunctionCall node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, IsUnwrappableOpenQueryKey, false);
    }

    /// <summary>
    /// Writes two independent decorations, the table name and the column list, on the same insert
    /// statement; they are read back by two separate getters.
    /// </summary>
    public static void SetOpenQueryInsertTarget(
        TSqlInsertIntoBodyStatement node,
        IDecorable instance,
        string tableName,
        List<string> columnNames)
    {
        DecorationUtils.SetDecoration(node, instance, OpenQueryInsertTargetTableKey, tableName);
        DecorationUtils.SetDecoration(node, instance, OpenQueryInsertTargetColumnsKey, columnNames);
    }

    public static string? GetOpenQueryInsertTargetTable(TSqlInsertIntoBodyStatement node, IDecorable instance)
    {
        return GetDecoration<string?>(node, instance, OpenQueryInsertTargetTableKey, null);
    }

    public static List<string>? GetOpenQueryInsertTargetColumns(
        TSqlInsertIntoBodyStatement node,
        IDecorable instance)
    {
        // The fallback here is an empty list, while GetOpenQueryInsertTargetTable's fallback is
        // null, so for an unmarked statement the two getters can return null and an empty list
        // respectively.
        return GetDecoration<List<string>?>(node, instance, OpenQueryInsertTargetColumnsKey, []);
    }

    internal static void MarkWithWithDeleteDecoration(this SqlWithCte node, IDecorable instance)
    {
        instance.GetDecoration<bool>(WithDeleteKey).Save(node, true);
    }

    internal static void MarkIfExistsNeeded(this SqlAlterTableStatement node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IfExistsNeeded).Save(node, false);
    }

    /// <summary>
    /// Stores the given function signature string under the AlterTableWithMaskingStatement key on
    /// any ICompound.
    /// </summary>
    internal static void SetMaskingSignature(this ICompound node, string functionSignature, IDecorable instance)
    {
        instance.GetDecoration<string>(AlterTableWithMaskingStatement).Save(node, functionSignature);
    }

    internal static void MarkWithEmbeddedBulkInsert(this SqlCreateProcedure node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasBulkInsertKey).Save(node, true);
    }

    internal static void MarkWithCreateOrDropTable(this SqlBaseIf node, IDecorable instance)
    {
        instance.GetDecoration<bool>(HasCreateOrDropTableKey).Save(node, true);
    }

    internal static void MarkAtNameAsReference(this TSqlAtNameExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(AtNameReferenceKey).Save(node, true);
    }

    /// <summary>
    /// Marks a single variable reference; the statement-level list of such references is kept
    /// separately by SetAssignmentSelfReads.
    /// </summary>
    internal static void MarkAsAssignmentSelfRead(this TSqlAtNameExpr node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, AssignmentSelfReadKey, true);
    }

    internal static bool IsAssignmentSelfRead(this TSqlAtNameExpr node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, AssignmentSelfReadKey, false);
    }

    internal static void SetAssignmentSelfReads(
        this TSqlSetLocalVariableStatement node,
        List<TSqlAtNameExpr> selfReads,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, AssignmentSelfReadsKey, selfReads);
    }

    /// <summary>
    /// Never returns null. A null instance yields an empty array without any lookup, and a missing
    /// or null stored list becomes a new empty list, so callers can iterate the result directly.
    /// </summary>
    internal static IReadOnlyList<TSqlAtNameExpr> GetAssignmentSelfReads(
        this TSqlSetLocalVariableStatement node,
        IDecorable instance)
    {
        if (instance is null)
        {
            return Array.Empty<TSqlAtNameExpr>();
        }

        return GetDecoration<List<TSqlAtNameExpr>>(node, instance, AssignmentSelfReadsKey, null)
            ?? new List<TSqlAtNameExpr>();
    }

    /// <summary>
    /// Attaches the given list of variable reads to an IF node; GetConditionReadsOfSetVariable
    /// reads it back.
    /// </summary>
    internal static void SetConditionReadsOfSetVariable(
        this SqlBaseIf node,
        List<TSqlAtNameExpr> reads,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ConditionReadsOfSetVariableKey, reads);
    }

    /// <summary>
    /// Follows the same null handling as GetAssignmentSelfReads: an empty array for a null instance
    /// and an empty list when nothing was stored.
    /// </summary>
    internal static IReadOnlyList<TSqlAtNameExpr> GetConditionReadsOfSetVariable(
        this SqlBaseIf node,
        IDecorable instance)
    {
        if (instance is null)
        {
            return Array.Empty<TSqlAtNameExpr>();
        }

        return GetDecoration<List<TSqlAtNameExpr>>(node, instance, ConditionReadsOfSetVariableKey, null)
            ?? new List<TSqlAtNameExpr>();
    }

    /// <summary>
    /// The enum is stored as its int value, which GetOperandContent reads back as an int and casts
    /// to TSqlOperandContent.
    /// </summary>
    internal static void SetOperandContent(this ICompound node, TSqlOperandContent content, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, OperandContentKey, (int)content);
    }

    /// <summary>
    /// With a null instance this returns None directly. Otherwise an unmarked node reads the
    /// fallback 0, which the cast turns into whichever TSqlOperandContent member has the value 0.
    /// </summary>
    internal static TSqlOperandContent GetOperandContent(this ICompound node, IDecorable instance)
    {
        if (instance is null)
        {
            return TSqlOperandContent.None;
        }

        return (TSqlOperandContent)GetDecoration<int>(node, instance, OperandContentKey, 0);
    }

    internal static void MarkExpressionAsVariableAssignment(this SqlExpr node, IDecorable instance)
    {
        instance.GetDecoration<bool>(VariableAssignmentKey).Save(node, true);
    }

    /// <summary>
    /// Writes under the IsSelectColumn key.
    /// </summary>
    internal static void MarkExpressionAsTableValuedSelect(this TSqlSelectBody node, IDecorable instance)
    {
        instance.GetDecoration<bool>(IsSelectColumn).Save(node, true);
    }

    internal static void MarkAsUnresolvedInlineFunctionSelect(this TSqlSelectBody node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, IsUnresolvedInlineFunctionSelectKey, true);
    }

    /// <summary>
    /// Returns false for a null node or instance before any lookup, and false for a select body
    /// that was never marked.
    /// </summary>
    internal static bool GetIsUnresolvedInlineFunctionSelect(this TSqlSelectBody node, IDecorable instance)
    {
        if (instance is null || node is null)
        {
            return false;
        }

        return GetDecoration<bool>(node, instance, IsUnresolvedInlineFunctionSelectKey, false);
    }

    /// <summary>
    /// The whole FunctionPatternInfo object is stored as the decoration value on the function node.
    /// </summary>
    internal static void MarkFunctionPattern(this SqlCreateFunction node, FunctionPatternInfo functionPattern, IDecorable instance)
    {
        instance.GetDecoration<FunctionPatternInfo>(CreateFunctionPatternKey).Save(node, functionPattern);
    }

    internal static void SetChainWalkUdf(
        this SqlCreateFunction node,
        TSqlChainWalkUdf walk,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ChainWalkUdfKey, walk);
    }

    /// <summary>
    /// Reads through DecorationUtils.GetDecoration and returns null when no walk was set on the
    /// function.
    /// </summary>
    internal static TSqlChainWalkUdf? GetChainWalkUdf(this SqlCreateFunction node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration<TSqlChainWalkUdf?>(node, instance, ChainWalkUdfKey, null);
    }

    /// <summary>
    /// Links one definition node to another; the decoration value is the rowsFunction node itself,
    /// which GetChainWalkRowsFunction returns.
    /// </summary>
    internal static void SetChainWalkRowsFunction(
        this SqlDataDefinitionLanguage node,
        SqlDataDefinitionLanguage rowsFunction,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ChainWalkRowsFunctionKey, rowsFunction);
    }

    internal static SqlDataDefinitionLanguage? GetChainWalkRowsFunction(
        this SqlDataDefinitionLanguage node,
        IDecorable instance)
    {
        return DecorationUtils.GetDecoration<SqlDataDefinitionLanguage?>(node, instance, ChainWalkRowsFunctionKey, null);
    }

    /// <summary>
    /// Records the declared type for an assignment expression; the getter returns null for a null
    /// instance or when no type was recorded.
    /// </summary>
    internal static void MarkAssignedVariableDeclaredType(
        this TSqlLocalVariableAssignExpression node,
        SqlDataType declaredType,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, AssignedVariableDeclaredTypeKey, declaredType);
    }

    internal static SqlDataType? GetAssignedVariableDeclaredType(
        this TSqlLocalVariableAssignExpression node,
        IDecorable instance)
    {
        if (instance is null)
        {
            return null;
        }

        return GetDecoration<SqlDataType?>(node, instance, AssignedVariableDeclaredTypeKey, null);
    }

    /// <summary>
    /// Records the stored type used when folding this expression; GetFoldStoredType returns null if
    /// the instance is null or nothing was recorded.
    /// </summary>
    internal static void MarkFoldStoredType(this SqlExpr node, SqlDataType storedType, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, FoldStoredTypeKey, storedType);
    }

    internal static SqlDataType? GetFoldStoredType(this SqlExpr node, IDecorable instance)
    {
        if (instance is null)
        {
            return null;
        }

        return GetDecoration<SqlDataType?>(node, instance, FoldStoredTypeKey, null);
    }

    /// <summary>
    /// The length is written as a long and read back as a nullable long with a null fallback. An
    /// unmarked expression therefore gives null rather than 0, so a recorded length of 0 stays
    /// distinguishable from no record.
    /// </summary>
    internal static void MarkFoldTruncatedLength(this SqlExpr node, long length, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, FoldTruncatedLengthKey, length);
    }

    internal static long? GetFoldTruncatedLength(this SqlExpr node, IDecorable instance)
    {
        if (instance is null)
        {
            return null;
        }

        return GetDecoration<long?>(node, instance, FoldTruncatedLengthKey, null);
    }

    internal static void MarkInt32OverflowGuardIncrement(
        this TSqlSetLocalVariableStatement node,
        int increment,
        IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, Int32OverflowGuardIncrementKey, increment);
    }

    /// <summary>
    /// Returns 0 both for a null instance and for an unmarked statement, so a stored increment of 0
    /// reads the same as no mark at all.
    /// </summary>
    internal static int GetInt32OverflowGuardIncrement(
        this TSqlSetLocalVariableStatement node,
        IDecorable instance)
    {
        if (instance is null)
        {
            return 0;
        }

        return GetDecoration<int>(node, instance, Int32OverflowGuardIncrementKey, 0);
    }

    /// <summary>
    /// Writes true under the ShouldDeclareResultset key on the set query.
    /// </summary>
    internal static void MarkShouldDeclareResultset(this ISqlSetQuery node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ShouldDeclareResultset).Save(node, true);
    }

    /// <summary>
    /// The scope flags that follow (dynamic SQL block, parameterized sp_executesql scope, explicit
    /// transaction) each use their own key and read false on any compound that was not marked.
    /// </summary>
    public static void SetDynamicSqlScriptingBlock(this ICompound node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, DynamicSqlScriptingBlockKey, true);
    }

    public static bool IsDynamicSqlScriptingBlock(this ICompound node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, DynamicSqlScriptingBlockKey, false);
    }

    public static void MarkParameterizedSpExecuteSqlScope(this ICompound node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ParameterizedSpExecuteSqlScopeKey, true);
    }

    public static bool IsParameterizedSpExecuteSqlScope(this ICompound node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, ParameterizedSpExecuteSqlScopeKey, false);
    }

    public static void MarkExplicitTransactionScope(this ICompound node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, ExplicitTransactionScopeKey, true);
    }

    public static bool IsExplicitTransactionScope(this ICompound node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, ExplicitTransactionScopeKey, false);
    }

    /// <summary>
    /// Marks a compound under DynamicSqlSelectVariableAssignmentKey;
    /// GetDynamicSqlSelectVariableAssignment reads it back with false as the fallback.
    /// </summary>
    internal static void MarkDynamicSqlSelectVariableAssignment(this ICompound node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, DynamicSqlSelectVariableAssignmentKey, true);
    }

    internal static bool GetDynamicSqlSelectVariableAssignment(this ICompound node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, DynamicSqlSelectVariableAssignmentKey, false);
    }

    /// <summary>
    /// Marks an execute node so that IsRemotePayloadFixedByDeclaration later reports true for it;
    /// unmarked nodes report false.
    /// </summary>
    public static void MarkRemotePayloadFixedByDeclaration(this SqlExecute node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, RemotePayloadFixedByDeclarationKey, true);
    }

    public static bool IsRemotePayloadFixedByDeclaration(this SqlExecute node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, RemotePayloadFixedByDeclarationKey, false);
    }

    /// <summary>
    /// Marks an sp_executesql call that sits inside an INSERT ... EXEC; the getter reads false on
    /// any execute node not marked.
    /// </summary>
    internal static void MarkSpExecuteSqlNestedInInsertExec(this SqlExecute node, IDecorable instance)
    {
        DecorationUtils.SetDecoration(node, instance, SpExecuteSqlNestedInInsertExecKey, true);
    }

    internal static bool IsSpExecuteSqlNestedInInsertExec(this SqlExecute node, IDecorable instance)
    {
        return GetDecoration<bool>(node, instance, SpExecuteSqlNestedInInsertExecKey, false);
    }

    /// <summary>
    /// Written through Save on the typed decoration and read by GetSpExecuteSqlOuterDeclarations
    /// under the same key with a null fallback; the dictionary maps string keys to variable
    /// declarations.
    /// </summary>
    internal static void SetSpExecuteSqlOuterDeclarations(
        this SqlExecute node,
        IDecorable instance,
        Dictionary<string, TSqlLocalVariableDeclare> declarations)
    {
        instance.GetDecoration<Dictionary<string, TSqlLocalVariableDeclare>>(SpExecuteSqlOuterDeclarationsKey)
            .Save(node, declarations);
    }

    internal static Dictionary<string, TSqlLocalVariableDeclare>? GetSpExecuteSqlOuterDeclarations(
        this SqlExecute node,
        IDecorable instance)
    {
        return GetDecoration<Dictionary<string, TSqlLocalVariableDeclare>?>(
            node,
            instance,
            SpExecuteSqlOuterDeclarationsKey,
            null);
    }

    /// <summary>
    /// Attaches a string-keyed map of variable declarations to a WAITFOR node;
    /// GetWaitForBatchDeclarations returns null when none was set.
    /// </summary>
    internal static void SetWaitForBatchDeclarations(
        this TSqlWaitFor node,
        IDecorable instance,
        Dictionary<string, TSqlLocalVariableDeclare> declarations)
    {
        DecorationUtils.SetDecoration(node, instance, WaitForBatchDeclarationsKey, declarations);
    }

    internal static Dictionary<string, TSqlLocalVariableDeclare>? GetWaitForBatchDeclarations(
        this TSqlWaitFor node,
        IDecorable instance)
    {
        return GetDecoration<Dictionary<string, TSqlLocalVariableDeclare>?>(
            node,
            instance,
            WaitForBatchDeclarationsKey,
            null);
    }

    /// <summary>
    /// Attaches a set of names to a batch. The getter returns null for an unmarked batch, which
    /// keeps a stored empty set distinguishable from no decoration.
    /// </summary>
    internal static void SetNonExecutionVariableReads(
        this TSqlsBatch node,
        IDecorable instance,
        HashSet<string> variables)
    {
        DecorationUtils.SetDecoration(node, instance, NonExecutionVariableReadsKey, variables);
    }

    internal static HashSet<string>? GetNonExecutionVariableReads(
        this TSqlsBatch node,
        IDecorable instance)
    {
        return GetDecoration<HashSet<string>?>(node, instance, NonExecutionVariableReadsKey, null);
    }
}
