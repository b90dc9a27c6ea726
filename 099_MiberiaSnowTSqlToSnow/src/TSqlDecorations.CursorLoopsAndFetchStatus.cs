/*
 * Attaches facts to AST nodes about cursor loops, OPEN and FETCH statements, system-catalog
 * lookups, constant table variables and @-name expressions. Each fact has a Set or Mark method and
 * a matching getter, keyed in the decoration store of an IDecorable. A later pass sees a value
 * only if it queries the same node with the same IDecorable. Boolean getters fall back to false,
 * and enum values are stored as int and read back with a None or Unknown fallback. The list
 * getters differ: some give null for an unset node, and others give an empty list.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.ConstantTableVariable;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.PreProcessRules;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    public static void SetCursorForLoopProjectionAliases(this ICompound node, IDecorable instance, System.Collections.Generic.List<string> aliases)
        => DecorationUtils.SetDecoration(node, instance, CursorForLoopProjectionAliasesKey, aliases);

    /// <summary>
    /// There is no fallback argument, so the nullable result lets an unset node read as null,
    /// unlike the key-variable and appended-column getters below.
    /// </summary>
    public static System.Collections.Generic.List<string>? GetCursorForLoopProjectionAliases(ICompound node, IDecorable instance)
        => GetDecoration<System.Collections.Generic.List<string>>(node, instance, CursorForLoopProjectionAliasesKey);

    public static void SetCursorKeyVariableDeclarations(this ICompound node, IDecorable instance, List<string> variables)
        => DecorationUtils.SetDecoration(node, instance, CursorKeyVariableDeclarationsKey, variables);

    /// <summary>
    /// For an unset node the result is a new empty list that is not attached to the node, so adding
    /// to it stores nothing. The trailing ?? also turns a stored null into an empty list, so this
    /// never returns null.
    /// </summary>
    public static List<string> GetCursorKeyVariableDeclarations(ICompound node, IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, CursorKeyVariableDeclarationsKey, new List<string>())
           ?? new List<string>();

    public static void SetCursorKeyAppendedColumns(this ICompound node, IDecorable instance, System.Collections.Generic.List<string> columns)
        => DecorationUtils.SetDecoration(node, instance, CursorKeyAppendedColumnsKey, columns);

    /// <summary>
    /// Although declared nullable, the empty-list fallback plus the ?? guard mean it returns a
    /// non-null list. GetCursorForLoopKeyAssignments behaves the same way.
    /// </summary>
    public static System.Collections.Generic.List<string>? GetCursorKeyAppendedColumns(ICompound node, IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, CursorKeyAppendedColumnsKey, new System.Collections.Generic.List<string>())
           ?? new System.Collections.Generic.List<string>();

    public static void SetCursorForLoopKeyAssignments(this ICompound node, IDecorable instance, System.Collections.Generic.List<string> assignments)
        => DecorationUtils.SetDecoration(node, instance, CursorForLoopKeyAssignmentsKey, assignments);

    public static System.Collections.Generic.List<string>? GetCursorForLoopKeyAssignments(ICompound node, IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, CursorForLoopKeyAssignmentsKey, new System.Collections.Generic.List<string>())
           ?? new System.Collections.Generic.List<string>();


    public static void SetPositionedKeyPredicate(this ICompound node, IDecorable instance, List<string> predicate)
        => DecorationUtils.SetDecoration(node, instance, PositionedKeyPredicateKey, predicate);

    /// <summary>
    /// Null is passed as the fallback explicitly, so an unset node reads as null and callers must
    /// check before iterating.
    /// </summary>
    public static List<string>? GetPositionedKeyPredicate(ICompound node, IDecorable instance)
        => DecorationUtils.GetDecoration<List<string>>(node, instance, PositionedKeyPredicateKey, null);

    public static void MarkCursorForLoopScanned(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CursorForLoopScannedKey, true);

    /// <summary>
    /// An unmarked loop reads as false, so the scanned state can only move from false to true
    /// through MarkCursorForLoopScanned.
    /// </summary>
    public static bool IsCursorForLoopScanned(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorForLoopScannedKey, false);

    public static void SetCursorRecordSynthesizedAliases(this ICompound node, IDecorable instance, System.Collections.Generic.List<string> aliases)
        => DecorationUtils.SetDecoration(node, instance, CursorRecordSynthesizedAliasesKey, aliases);

    /// <summary>
    /// There is no fallback, so an unset node gives a null list rather than an empty one.
    /// </summary>
    public static System.Collections.Generic.List<string>? GetCursorRecordSynthesizedAliases(ICompound node, IDecorable instance)
        => GetDecoration<System.Collections.Generic.List<string>>(node, instance, CursorRecordSynthesizedAliasesKey);

    public static void MarkRedundantSystemCatalogFilter(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, RedundantSystemCatalogFilterKey, true);

    public static bool IsRedundantSystemCatalogFilter(this ICompound node, IDecorable instance)
        => GetDecoration(node, instance, RedundantSystemCatalogFilterKey, false);

    public static void MarkSystemDatabasesCurrentIdOperand(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, SystemDatabasesCurrentIdOperandKey, true);

    public static bool IsSystemDatabasesCurrentIdOperand(this ICompound node, IDecorable instance)
        => GetDecoration(node, instance, SystemDatabasesCurrentIdOperandKey, false);

    public static void SetSystemProceduresColumnQualifier(this ICompound node, IDecorable instance, string alias)
        => DecorationUtils.SetDecoration(node, instance, SystemProceduresColumnQualifierKey, alias);

    /// <summary>
    /// An unset node yields string.Empty rather than null, so test for emptiness to tell whether a
    /// qualifier alias was recorded.
    /// </summary>
    public static string? GetSystemProceduresColumnQualifier(this ICompound node, IDecorable instance)
        => GetDecoration(node, instance, SystemProceduresColumnQualifierKey, string.Empty);

    /// <summary>
    /// The role is stored as its int value; GetColumnCatalogLookupRole casts it back and reads an
    /// unset node as ColumnCatalogLookupRole.None.
    /// </summary>
    public static void SetColumnCatalogLookupRole(
        this ICompound node,
        IDecorable instance,
        ColumnCatalogLookupRole role)
        => DecorationUtils.SetDecoration(node, instance, ColumnCatalogLookupRoleKey, (int)role);

    public static ColumnCatalogLookupRole GetColumnCatalogLookupRole(
        this ICompound node,
        IDecorable instance)
        => (ColumnCatalogLookupRole)GetDecoration(node, instance, ColumnCatalogLookupRoleKey, (int)ColumnCatalogLookupRole.None);

    public static void SetColumnCatalogLookupNameAlias(
        this ICompound node,
        IDecorable instance,
        string? columnCatalogAlias)
        => DecorationUtils.SetDecoration(node, instance, ColumnCatalogLookupNameAliasKey, columnCatalogAlias);

    /// <summary>
    /// The setter accepts a null alias and the fallback is string.Empty, so treat both null and
    /// empty results as no alias.
    /// </summary>
    public static string? GetColumnCatalogLookupNameAlias(
        this ICompound node,
        IDecorable instance)
        => GetDecoration<string>(node, instance, ColumnCatalogLookupNameAliasKey, string.Empty);

    public static void SetColumnCatalogLookupKeptFromElement(
        this ICompound node,
        IDecorable instance,
        int index)
        => DecorationUtils.SetDecoration(node, instance, ColumnCatalogLookupKeptFromElementKey, index);

    /// <summary>
    /// Falls back to -1, so an unset node gives -1. That value can stand for nothing recorded only
    /// as long as setters store non-negative element indexes.
    /// </summary>
    public static int GetColumnCatalogLookupKeptFromElement(
        this ICompound node,
        IDecorable instance)
        => GetDecoration(node, instance, ColumnCatalogLookupKeptFromElementKey, -1);

    public static void SetColumnCatalogLookupKeptJoinSide(
        this ICompound node,
        IDecorable instance,
        bool keepsJoinedSource)
        => DecorationUtils.SetDecoration(node, instance, ColumnCatalogLookupKeptJoinSideKey, keepsJoinedSource);

    /// <summary>
    /// Read as bool? with no fallback, so the stored true or false keepsJoinedSource value comes
    /// back as given. An unset node is expected to give null, which keeps not recorded apart from
    /// false.
    /// </summary>
    public static bool? GetColumnCatalogLookupKeptJoinSide(
        this ICompound node,
        IDecorable instance)
        => GetDecoration<bool?>(node, instance, ColumnCatalogLookupKeptJoinSideKey);

    public static void MarkCursorRecordNamedProjection(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CursorRecordNamedProjectionKey, true);

    public static bool IsCursorRecordNamedProjection(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorRecordNamedProjectionKey, false);

    public static void MarkConstantTableVariableStatement(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, ConstantTableVariableStatementKey, true);

    public static bool IsConstantTableVariableStatement(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, ConstantTableVariableStatementKey, false);

    /// <summary>
    /// The lookup comes before the instance here, the reverse of the other setters' order, so
    /// positional calls must follow this signature.
    /// </summary>
    public static void SetConstantTableLookup(this ICompound node, TSqlConstantTableLookup lookup, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, ConstantTableLookupKey, lookup);

    /// <summary>
    /// There is no fallback, so a node without a recorded lookup gives a nullable result that
    /// callers must check.
    /// </summary>
    public static TSqlConstantTableLookup? GetConstantTableLookup(ICompound node, IDecorable instance)
        => GetDecoration<TSqlConstantTableLookup>(node, instance, ConstantTableLookupKey);

    /// <summary>
    /// Writes through the instance's typed decoration rather than DecorationUtils, but under the
    /// same key that IsCursorForLoopRemove reads.
    /// </summary>
    public static void MarkCursorForLoopRemove(this ICompound node, IDecorable instance)
        => instance.GetDecoration<bool>(CursorForLoopRemoveKey).Save(node, true);

    public static bool IsCursorForLoopRemove(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorForLoopRemoveKey, false);

    public static void SetCursorLifetimeName(this ICompound node, IDecorable instance, string name)
        => DecorationUtils.SetDecoration(node, instance, CursorLifetimeNameKey, name);

    /// <summary>
    /// There is no fallback, so an unset node gives null rather than an empty name.
    /// </summary>
    public static string? GetCursorLifetimeName(ICompound node, IDecorable instance)
        => GetDecoration<string>(node, instance, CursorLifetimeNameKey);

    public static void SetDynamicCursorDeclaration(this ICompound node, IDecorable instance, string cursorName)
        => DecorationUtils.SetDecoration(node, instance, DynamicCursorDeclarationKey, cursorName);

    public static string? GetDynamicCursorDeclaration(ICompound node, IDecorable instance)
        => GetDecoration<string>(node, instance, DynamicCursorDeclarationKey);

    public static void SetCursorRowsValue(
        this TSqlAtNameExpr node,
        IDecorable instance,
        TSqlCursorRowsValue value)
        => DecorationUtils.SetDecoration(node, instance, CursorRowsValueKey, (int)value);

    /// <summary>
    /// Stored as int; an unset node reads as TSqlCursorRowsValue.Unknown through the int fallback.
    /// </summary>
    public static TSqlCursorRowsValue GetCursorRowsValue(
        TSqlAtNameExpr node,
        IDecorable instance)
        => (TSqlCursorRowsValue)DecorationUtils.GetDecoration(node, instance, CursorRowsValueKey, (int)TSqlCursorRowsValue.Unknown);

    /// <summary>
    /// Both the setter and the getter take a TSqlOpen, so the flag is recorded on, and read from,
    /// the OPEN statement itself.
    /// </summary>
    public static void MarkCursorRowsCapturedAtOpen(this TSqlOpen node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CursorRowsCapturedAtOpenKey, true);

    public static bool IsCursorRowsCapturedAtOpen(TSqlOpen node, IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, CursorRowsCapturedAtOpenKey, false);

    public static void MarkCursorBindAdmitted(this ICompound node, IDecorable instance)
        => instance.GetDecoration<bool>(CursorBindAdmittedKey).Save(node, true);

    public static bool IsCursorBindAdmitted(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorBindAdmittedKey, false);

    public static void SetCursorBindSnapshotVariables(this ICompound node, IDecorable instance, List<string> variables)
        => DecorationUtils.SetDecoration(node, instance, CursorBindSnapshotVariablesKey, variables);

    /// <summary>
    /// Unlike GetCursorKeyVariableDeclarations there is no ?? guard, so the result rests on the
    /// fallback alone. For an unset node that fallback is a fresh empty list that is not stored.
    /// </summary>
    public static List<string> GetCursorBindSnapshotVariables(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorBindSnapshotVariablesKey, new List<string>());

    public static void MarkCursorBindSnapshotInBody(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CursorBindSnapshotInBodyKey, true);

    /// <summary>
    /// Read independently of IsCursorBindAdmitted, so this can be true on a node for which no
    /// admission was recorded.
    /// </summary>
    public static bool IsCursorBindSnapshotInBody(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorBindSnapshotInBodyKey, false);

    public static void MarkCursorBindNotSupported(this ICompound node, IDecorable instance, string reason)
        => instance.GetDecoration<string>(CursorBindNotSupportedKey).Save(node, reason);

    /// <summary>
    /// An unset node gives string.Empty, so a non-empty result is the reason that was passed to
    /// MarkCursorBindNotSupported.
    /// </summary>
    public static string? GetCursorBindNotSupportedReason(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorBindNotSupportedKey, string.Empty);

    public static void MarkFetchFirstReadsNextRow(this TSqlFetchStatement node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, FetchFirstReadsNextRowKey, true);

    /// <summary>
    /// The mark is set on a TSqlFetchStatement but this accepts any ICompound, so query with the
    /// fetch statement node; any other node reads false.
    /// </summary>
    public static bool IsFetchFirstReadingNextRow(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, FetchFirstReadsNextRowKey, false);

    public static void MarkCursorReadOnlyForward(
        this Miberia.AnsiSql.AST.SqlCursorProperties node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CursorReadOnlyForwardKey, true);

    /// <summary>
    /// The mark sits on the SqlCursorProperties node, so pass that node here; a node that was not
    /// itself marked reads false.
    /// </summary>
    public static bool IsCursorReadOnlyForward(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, CursorReadOnlyForwardKey, false);

    public static void MarkFetchStatusProvablyZero(this ICompound node, IDecorable instance)
        => instance.GetDecoration<bool>(FetchStatusProvablyZeroKey).Save(node, true);

    public static bool IsFetchStatusProvablyZero(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, FetchStatusProvablyZeroKey, false);

    /// <summary>
    /// This uses a key separate from FetchStatusProvablyZeroKey, so a node can carry both marks and
    /// each getter checks only its own.
    /// </summary>
    public static void MarkFetchStatusProvablyEndOfResult(this ICompound node, IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, FetchStatusProvablyEndOfResultKey, true);

    public static bool IsFetchStatusProvablyEndOfResult(ICompound node, IDecorable instance)
        => GetDecoration(node, instance, FetchStatusProvablyEndOfResultKey, false);

    /// <summary>
    /// The three @-name flags that follow use separate keys and are read separately, so marking one
    /// does not make the others true.
    /// </summary>
    public static void MarkErrorProvablyZero(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, ErrorProvablyZeroKey, true);

    public static bool IsErrorProvablyZero(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, ErrorProvablyZeroKey, false);

    public static void MarkErrorZeroUnlessRaised(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, ErrorZeroUnlessRaisedKey, true);

    public static bool IsErrorZeroUnlessRaised(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, ErrorZeroUnlessRaisedKey, false);

    public static void MarkErrorZeroAfterReturningCatch(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, ErrorZeroAfterReturningCatchKey, true);

    public static bool IsErrorZeroAfterReturningCatch(
        this TSqlAtNameExpr node,
        IDecorable instance)
        => DecorationUtils.GetDecoration(node, instance, ErrorZeroAfterReturningCatchKey, false);
}
