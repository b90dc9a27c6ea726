/*
 * Extension methods that attach marker values to AST nodes through an IDecorable instance and read
 * them back, each under a long key declared elsewhere in this partial class. Most members come in
 * pairs: a setter saves a flag, string, symbol key or object on the node, and a getter returns a
 * fixed default when nothing was saved. The function-source pairs work differently. They keep a
 * map per source root, keyed by the start offset of the function name, so that a later lookup at
 * the same position finds the node that was registered first. Getters that accept a null instance
 * return their default without reading any decoration. That default is true for the two
 * parse-error checks, so a missing decoration counts as an error.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Marker decorations on AST nodes.
/// </summary>
public static partial class TSqlDecorations
{
    /// <summary>
    /// Records this call as the partition-number source for its name's start offset; the
    /// registration and lookup rules are in RegisterFunctionSource and TryGetFunctionSource.
    /// </summary>
    internal static void RegisterPartitionNumberSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator)
    {
        RegisterFunctionSource(node, instance, locator, PartitionNumberSourceMapKey);
    }

    /// <summary>
    /// Returns the node registered at the same name offset under the same root, which may be a
    /// different node from this one.
    /// </summary>
    internal static bool TryGetPartitionNumberSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator,
        out SqlFunctionExpr? sourceNode)
    {
        return TryGetFunctionSource(node, instance, locator, PartitionNumberSourceMapKey, out sourceNode);
    }

    /// <summary>
    /// Fills location from the atom's position in the locator and passes through GetLocation's
    /// success flag.
    /// </summary>
    private static bool TryGetFullLocation(
        Zenletia.Common.AST.Atom atom,
        AstLocatorToken locator,
        out FullLocation location)
    {
        return atom.GetLocation(locator, out location);
    }

    /// <summary>
    /// Same scheme as the partition-number source, kept apart under its own map key.
    /// </summary>
    internal static void RegisterChooseFunctionSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator)
    {
        RegisterFunctionSource(node, instance, locator, ChooseFunctionSourceMapKey);
    }

    internal static bool TryGetChooseFunctionSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator,
        out SqlFunctionExpr? sourceNode)
    {
        return TryGetFunctionSource(node, instance, locator, ChooseFunctionSourceMapKey, out sourceNode);
    }

    /// <summary>
    /// Same scheme again, under the DIFFERENCE map key.
    /// </summary>
    internal static void RegisterDifferenceFunctionSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator)
    {
        RegisterFunctionSource(node, instance, locator, DifferenceFunctionSourceMapKey);
    }

    internal static bool TryGetDifferenceFunctionSource(
        this SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator,
        out SqlFunctionExpr? sourceNode)
    {
        return TryGetFunctionSource(node, instance, locator, DifferenceFunctionSourceMapKey, out sourceNode);
    }

    /// <summary>
    /// The decoration is keyed by the root node of the builder's origin, and its value maps a name
    /// start offset to the first function node seen there. The method silently does nothing when
    /// there is no root or no valid location.
    /// </summary>
    private static void RegisterFunctionSource(
        SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator,
        long decorationKey)
    {
        // Any IDecorable that is not an AstSourceBuilder gives a null root, so nothing is
        // registered for it.
        var builder = instance as AstSourceBuilder;
        var root = builder?.Origin?.Root;
        if (root is null)
        {
            return;
        }

        // Without a valid location there is no offset to key on, so the node is skipped and not
        // stored under some placeholder offset.
        if (!TryGetFullLocation(node.Name.GetStart(), locator, out var location) || !location.IsValid)
        {
            return;
        }
        
        // One decoration table per key, holding one offset map per root.
        var decoration = instance.GetDecoration<Dictionary<int, SqlFunctionExpr>>(decorationKey);
        // The map is created lazily the first time a root is seen, and an entry saved as null is
        // also replaced with a fresh map.
        if (!decoration.TryGetValue(root, out var functionMap) || functionMap is null)
        {
            functionMap = new Dictionary<int, SqlFunctionExpr>();
            decoration.Save(root, functionMap);
        }

        // TryAdd keeps the first registration. If two nodes both have names starting at offset
        // 120, the first one stays, and a lookup from either node returns it.
        functionMap.TryAdd(location.Offset1, node);
    }

    /// <summary>
    /// Mirror of RegisterFunctionSource with the same root and location checks. It returns false
    /// when there is no root, the location is invalid, the root has no map, or the offset has no
    /// entry.
    /// </summary>
    private static bool TryGetFunctionSource(
        SqlFunctionExpr node,
        IDecorable instance,
        AstLocatorToken locator,
        long decorationKey,
        out SqlFunctionExpr? sourceNode)
    {
        // The out value is cleared first, so every early return leaves it null.
        sourceNode = null;
        var builder = instance as AstSourceBuilder;
        var root = builder?.Origin?.Root;
        if (root is null)
        {
            return false;
        }

        if (!TryGetFullLocation(node.Name.GetStart(), locator, out var location) || !location.IsValid)
        {
            return false;
        }

        // A null default stands for a root that never had anything registered under this key.
        var functionMap = GetDecoration<Dictionary<int, SqlFunctionExpr>?>(root, instance, decorationKey, null);
        return functionMap is not null && functionMap.TryGetValue(location.Offset1, out sourceNode);
    }

    internal static void MarkDifferenceHasExplicitCollation(
        this SqlFunctionExpr node,
        IDecorable instance)
    {
        // Only true is ever written here, so an unmarked node is told apart from a marked one by
        // the getter's false default.
        node.SetDecoration(instance, DifferenceHasExplicitCollationKey, true);
    }

    internal static bool DifferenceHasExplicitCollation(
        this SqlFunctionExpr node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, DifferenceHasExplicitCollationKey, false);
    }

    internal static void MarkDifferenceArgumentEquivalentDataType(
        this SqlDataType node,
        IDecorable instance)
    {
        node.SetDecoration(instance, DifferenceArgumentEquivalentDataTypeKey, true);
    }

    internal static bool IsDifferenceArgumentEquivalentDataType(
        this SqlDataType node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, DifferenceArgumentEquivalentDataTypeKey, false);
    }

    /// <summary>
    /// Writes straight through the decoration table instead of SetDecoration. Only single-name
    /// expressions can be marked, but the getter below accepts any SqlExpr and returns false for
    /// the others.
    /// </summary>
    internal static void MarkAsProvenChooseCteIntegerColumn(
        this TSqlSingleNameExpr node,
        IDecorable instance)
    {
        instance.GetDecoration<bool>(ProvenChooseCteIntegerColumnKey)
            .Save(node, true);
    }

    internal static bool IsProvenChooseCteIntegerColumn(
        this SqlExpr node,
        IDecorable instance)
    {
        return GetDecoration(node, instance, ProvenChooseCteIntegerColumnKey, false);
    }

    /// <summary>
    /// Caller and callee are stored under two separate keys, and TryGetUserFunctionCall needs both
    /// of them.
    /// </summary>
    public static void SetUserFunctionCall(
        this SqlFunctionExpr node,
        IDecorable instance,
        ISymbolKey caller,
        ISymbolKey callee)
    {
        node.SetDecoration(instance, UserFunctionCallerKey, caller);
        node.SetDecoration(instance, UserFunctionCalleeKey, callee);
    }

    public static bool TryGetUserFunctionCall(
        this SqlFunctionExpr node,
        IDecorable? instance,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ISymbolKey? caller,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ISymbolKey? callee)
    {
        caller = null;
        callee = null;

        if (instance is null)
        {
            return false;
        }

        caller = GetDecoration<ISymbolKey?>(node, instance, UserFunctionCallerKey, null);
        callee = GetDecoration<ISymbolKey?>(node, instance, UserFunctionCalleeKey, null);
        // When only one key is found the result is false, but that symbol key is still left in its
        // out parameter.
        return caller is not null && callee is not null;
    }

    public static void MarkAsCallerBoundArgumentCall(this SqlFunctionExpr node, IDecorable instance)
    {
        node.SetDecoration(instance, CallerBoundArgumentCallKey, true);
    }

    /// <summary>
    /// A null instance means no decorations can be read, so the call counts as unmarked.
    /// </summary>
    public static bool IsCallerBoundArgumentCall(this SqlFunctionExpr node, IDecorable? instance)
    {
        if (instance is null)
        {
            return false;
        }

        return GetDecoration(node, instance, CallerBoundArgumentCallKey, false);
    }

    public static void SetStaticObjectName(this SqlFunctionExpr node, IDecorable instance, string objectName)
    {
        instance.GetDecoration<string>(StaticObjectNameKey)
            .Save(node, objectName);
    }

    /// <summary>
    /// Returns an empty string both when nothing was set and when there is no instance, so an unset
    /// name cannot be told apart from an empty one.
    /// </summary>
    public static string GetStaticObjectName(this SqlFunctionExpr node, IDecorable? instance)
    {
        if (instance is null)
        {
            return string.Empty;
        }

        return GetDecoration(node, instance, StaticObjectNameKey, string.Empty);
    }

    /// <summary>
    /// This flag is stored separately from the static object name, so a node can carry either one
    /// or both.
    /// </summary>
    public static void SetStaticObjectAbsent(this SqlFunctionExpr node, IDecorable instance)
    {
        instance
            .GetDecoration<bool>(StaticObjectAbsentKey)
            .Save(node, true);
    }

    public static bool IsStaticObjectAbsent(this SqlFunctionExpr node, IDecorable? instance)
    {
        if (instance is null)
        {
            return false;
        }

        return GetDecoration(node, instance, StaticObjectAbsentKey, false);
    }

    public static void MarkXmlVariableAsRawText(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlVariableAsRawTextKey, true);
    }

    /// <summary>
    /// False when there is no instance or the compound was never marked.
    /// </summary>
    public static bool IsXmlVariableRawText(this ICompound node, IDecorable? instance)
    {
        if (instance is null)
        {
            return false;
        }

        return GetDecoration(node, instance, XmlVariableAsRawTextKey, false);
    }

    public static void MarkXmlModifyDeleteLowerable(this TSqlSetVariableMethod node, IDecorable instance)
    {
        node.SetDecoration(instance, XmlModifyDeleteLowerableKey, true);
    }

    /// <summary>
    /// Short-circuits on a null instance before any decoration lookup.
    /// </summary>
    public static bool IsXmlModifyDeleteLowerable(this TSqlSetVariableMethod node, IDecorable? instance)
    {
        return instance is not null && GetDecoration(node, instance, XmlModifyDeleteLowerableKey, false);
    }

    /// <summary>
    /// The mutation object itself is stored, and its presence is what makes the node count as
    /// lowerable for insert-attribute.
    /// </summary>
    public static void MarkXmlModifyInsertAttributeLowerable(
        this TSqlSetVariableMethod node,
        IDecorable instance,
        TSqlXmlInsertAttributeMutation mutation)
    {
        node.SetDecoration(instance, XmlModifyInsertAttributeLowerableKey, mutation);
    }

    public static TSqlXmlInsertAttributeMutation? GetXmlModifyInsertAttributeLowerable(
        this TSqlSetVariableMethod node,
        IDecorable? instance)
    {
        if (instance is null)
        {
            return null;
        }

        // Null both when there is no instance and when nothing was saved.
        return GetDecoration<TSqlXmlInsertAttributeMutation?>(node, instance, XmlModifyInsertAttributeLowerableKey, null);
    }

    public static bool IsXmlModifyInsertAttributeLowerable(this TSqlSetVariableMethod node, IDecorable? instance)
    {
        return node.GetXmlModifyInsertAttributeLowerable(instance) is not null;
    }

    /// <summary>
    /// True if either kind of lowering was recorded. The delete check runs first and
    /// short-circuits.
    /// </summary>
    public static bool IsXmlModifyLowerable(this TSqlSetVariableMethod node, IDecorable? instance)
    {
        return node.IsXmlModifyDeleteLowerable(instance)
            || node.IsXmlModifyInsertAttributeLowerable(instance);
    }

    public static void MarkXmlRawTextSubqueryStore(
        this TSqlSetLocalVariableStatement node,
        IDecorable instance)
    {
        node.SetDecoration(instance, XmlRawTextSubqueryStoreKey, true);
    }

    public static bool IsXmlRawTextSubqueryStore(
        this TSqlSetLocalVariableStatement node,
        IDecorable? instance)
    {
        // False for a null instance or an unmarked statement.
        return instance is not null
            && GetDecoration(node, instance, XmlRawTextSubqueryStoreKey, false);
    }

    public static void MarkXmlRawTextSelectStore(
        this TSqlLocalVariableAssignExpression node,
        IDecorable instance)
    {
        node.SetDecoration(instance, XmlRawTextSelectStoreKey, true);
    }

    public static bool IsXmlRawTextSelectStore(
        this TSqlLocalVariableAssignExpression node,
        IDecorable? instance)
    {
        // Same rule as the subquery store, applied to a SELECT assignment node.
        return instance is not null
            && GetDecoration(node, instance, XmlRawTextSelectStoreKey, false);
    }

    public static void SetValuesConstructorHasParseError(
        this TSqlTableValueConstructor node,
        IDecorable instance,
        bool hasParseError)
    {
        // The given bool is saved as-is, so unlike most markers here a false value can be recorded
        // explicitly.
        instance.GetDecoration<bool>(ValuesConstructorHasParseErrorKey)
            .Save(node, hasParseError);
    }

    /// <summary>
    /// Defaults to true: with no instance or no saved value the constructor counts as having a
    /// parse error, and only an explicit false clears it.
    /// </summary>
    public static bool HasValuesConstructorParseError(
        this TSqlTableValueConstructor node,
        IDecorable? instance)
    {
        if (instance is null)
        {
            return true;
        }

        return GetDecoration(node, instance, ValuesConstructorHasParseErrorKey, true);
    }

    public static void SetCorrelatedScalarEmptyResultType(
        this SqlSubQuery node,
        SqlTypeAlias typeAlias,
        IDecorable instance)
    {
        // The enum is stored as an int and cast back in the getter.
        node.SetDecoration(instance, CorrelatedScalarEmptyResultTypeKey, (int)typeAlias);
    }

    public static SqlTypeAlias GetCorrelatedScalarEmptyResultType(
        this SqlSubQuery node,
        IDecorable? instance)
    {
        // Reads through DecorationUtils with the instance as given. When nothing was saved the
        // result is Varchar.
        return (SqlTypeAlias)DecorationUtils.GetDecoration(
            node,
            instance,
            CorrelatedScalarEmptyResultTypeKey,
            (int)SqlTypeAlias.Varchar);
    }

    public static void SetValuesRowHasParseError(
        this SqlParenthesizedExpr node,
        IDecorable instance,
        bool hasParseError)
    {
        instance.GetDecoration<bool>(ValuesRowHasParseErrorKey)
            .Save(node, hasParseError);
    }

    /// <summary>
    /// Same true default as the table-value constructor: a row counts as clean only after
    /// SetValuesRowHasParseError(false).
    /// </summary>
    public static bool HasValuesRowParseError(
        this SqlParenthesizedExpr node,
        IDecorable? instance)
    {
        if (instance is null)
        {
            return true;
        }

        return GetDecoration(node, instance, ValuesRowHasParseErrorKey, true);
    }

    // ---------------------------------------------------------------
    // Captured tabular procedure marker
    // ---------------------------------------------------------------

    public static void MarkCapturedProcedureResultSet(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, CapturedProcedureResultSetKey, true);
    }

    /// <summary>
    /// The nullable instance goes straight to DecorationUtils.GetDecoration, with false as the
    /// default.
    /// </summary>
    public static bool IsCapturedProcedureResultSet(this ICompound node, IDecorable? instance)
    {
        return DecorationUtils.GetDecoration(node, instance, CapturedProcedureResultSetKey, false);
    }

    // ---------------------------------------------------------------
    // Sufficiently-known non-query dynamic SQL marker
    // ---------------------------------------------------------------
    public static void SetAssumedNonQueryDynamicSqlKeyword(this ICompound node, string keyword, IDecorable instance)
    {
        node.SetDecoration(instance, AssumedNonQueryDynamicSqlKeywordKey, keyword);
    }

    /// <summary>
    /// Null means no keyword was assumed for this compound.
    /// </summary>
    public static string? GetAssumedNonQueryDynamicSqlKeyword(this ICompound node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, AssumedNonQueryDynamicSqlKeywordKey, (string?)null);
    }

    // ---------------------------------------------------------------
    // Folded CREATE SEQUENCE values
    // ---------------------------------------------------------------
    public static void SetFoldedSequenceRestart(this SqlAlterSequenceStatement node, IDecorable instance)
    {
        // A plain flag set to true, with no parameters beyond the node.
        node.SetDecoration(instance, FoldedSequenceRestartKey, true);
    }

    public static bool IsFoldedSequenceRestart(this SqlAlterSequenceStatement node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, FoldedSequenceRestartKey, false);
    }

    /// <summary>
    /// A null start value may be saved, and the getter cannot tell it apart from a value that was
    /// never set.
    /// </summary>
    public static void SetFoldedSequenceStartValue(this SqlSequenceGeneratorDefinition node,
        IDecorable instance, string? startValue)
    {
        node.SetDecoration(instance, FoldedSequenceStartValueKey, startValue);
    }

    public static string? GetFoldedSequenceStartValue(this SqlSequenceGeneratorDefinition node,
        IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, FoldedSequenceStartValueKey, (string?)null);
    }

    /// <summary>
    /// Same null rule as the start value.
    /// </summary>
    public static void SetFoldedSequenceIncrementValue(this SqlSequenceGeneratorDefinition node,
        IDecorable instance, string? incrementValue)
    {
        node.SetDecoration(instance, FoldedSequenceIncrementValueKey, incrementValue);
    }

    public static string? GetFoldedSequenceIncrementValue(this SqlSequenceGeneratorDefinition node,
        IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, FoldedSequenceIncrementValueKey, (string?)null);
    }

    // ---------------------------------------------------------------
    // Collated grouping element marker
    // ---------------------------------------------------------------
    public static void SetAdmitsCollatedGrouping(this SqlGroupingElement node, IDecorable instance)
    {
        // Marks the grouping element; the getter returns false for unmarked elements.
        node.SetDecoration(instance, AdmitsCollatedGroupingKey, true);
    }

    public static bool GetAdmitsCollatedGrouping(this SqlGroupingElement node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, AdmitsCollatedGroupingKey, false);
    }

    // ---------------------------------------------------------------
    // Inlined scalar UDF SET-assignment
    // ---------------------------------------------------------------
    public static void MarkInlinedScalarUdfCall(this SqlFunctionExpr node, ISymbolKey calleeKey, IDecorable instance)
    {
        node.SetDecoration(instance, InlinedScalarUdfCalleeKey, calleeKey);
    }

    public static ISymbolKey? GetInlinedScalarUdfCallee(this SqlFunctionExpr node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration<ISymbolKey?>(node, instance, InlinedScalarUdfCalleeKey, null);
    }

    /// <summary>
    /// Statement-level flag that goes with the per-call callee marker above.
    /// </summary>
    public static void MarkHoldsInlinedScalarUdfCalls(this TSqlSetLocalVariableStatement node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsInlinedScalarUdfCallsKey, true);
    }

    public static bool HoldsInlinedScalarUdfCalls(this TSqlSetLocalVariableStatement node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, HoldsInlinedScalarUdfCallsKey, false);
    }

    // ---------------------------------------------------------------
    // Backslash-escaped dynamic SQL markers
    // ---------------------------------------------------------------
    public static void MarkSplicesBackslashDynamicSqlValue(this TSqlRoutineBody node, IDecorable instance)
    {
        node.SetDecoration(instance, SplicesBackslashDynamicSqlValueKey, true);
    }

    public static bool SplicesBackslashDynamicSqlValue(this TSqlRoutineBody node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, SplicesBackslashDynamicSqlValueKey, false);
    }

    /// <summary>
    /// Block-level counterpart to the routine flag, read back with a false default.
    /// </summary>
    public static void MarkHoldsBackslashDynamicSqlText(this SqlDynamicSqlBlockExpr node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsBackslashDynamicSqlTextKey, true);
    }

    public static bool HoldsBackslashDynamicSqlText(this SqlDynamicSqlBlockExpr node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, HoldsBackslashDynamicSqlTextKey, false);
    }

    /// <summary>
    /// Flags on ICompound that are read back with a false default when unset.
    /// </summary>
    public static void MarkHoldsDynamicSqlTransaction(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsDynamicSqlTransactionKey, true);
    }

    public static bool HoldsDynamicSqlTransaction(this ICompound node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, HoldsDynamicSqlTransactionKey, false);
    }

    public static void MarkHoldsDynamicSqlRuntimeValue(this ICompound node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsDynamicSqlRuntimeValueKey, true);
    }

    public static bool HoldsDynamicSqlRuntimeValue(this ICompound node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, HoldsDynamicSqlRuntimeValueKey, false);
    }

    /// <summary>
    /// Literal-level flag, false unless marked.
    /// </summary>
    public static void MarkBackslashSpelled(this SqlLiteralExpr node, IDecorable instance)
    {
        node.SetDecoration(instance, BackslashSpelledLiteralKey, true);
    }

    public static bool IsBackslashSpelled(this SqlLiteralExpr node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, BackslashSpelledLiteralKey, false);
    }

    /// <summary>
    /// Select-body flag, false unless marked.
    /// </summary>
    public static void MarkHoldsAggregateCall(this SqlSelectBody node, IDecorable instance)
    {
        node.SetDecoration(instance, HoldsAggregateCallKey, true);
    }

    public static bool HoldsAggregateCall(this SqlSelectBody node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, HoldsAggregateCallKey, false);
    }

    // ---------------------------------------------------------------
    // Computed-column inline collation
    // ---------------------------------------------------------------
    public static void SetComputedColumnCollation(this SqlColumnDefinition node, IDecorable instance, string specifier)
    {
        node.SetDecoration(instance, ComputedColumnCollationKey, specifier);
    }

    public static string? GetComputedColumnCollation(this SqlColumnDefinition node, IDecorable instance)
    {
        return DecorationUtils.GetDecoration(node, instance, ComputedColumnCollationKey, (string?)null);
    }
}
