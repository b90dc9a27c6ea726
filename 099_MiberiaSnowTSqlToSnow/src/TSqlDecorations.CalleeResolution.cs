/*
 * Setter and getter pairs attach flags and names to CREATE TABLE, EXECUTE and compound nodes, and
 * a list of identities to the script's root unit, through an IDecorable's keyed decorations. A
 * getter sees a value only when given the same node and the same IDecorable the setter wrote to.
 * The boolean getters pass false as their fallback, so a node that was never marked reads as
 * false.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public static partial class TSqlDecorations
{
    internal static void MarkAddIfNotExists(
        this SqlCreateTable node,
        IDecorable instance)
        => instance.GetDecoration<bool>(AddIfNotExistsToCreateTableKey).Save(node, true);

    internal static bool ShouldAddIfNotExists(
        this SqlCreateTable node,
        IDecorable? instance)
    {
        // A null instance or node answers false before any decoration lookup is attempted.
        if (instance == null || node == null) return false;

        return GetDecoration(node, instance, AddIfNotExistsToCreateTableKey, false);
    }

    public static void MarkCalleeOrderUnaffectedByInput(
        this SqlExecute node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CalleeOrderUnaffectedByInputKey, true);

    /// <summary>
    /// This is not an extension method, so it can be called with a null node, which returns false.
    /// </summary>
    public static bool IsCalleeOrderUnaffectedByInput(
        SqlExecute? node,
        IDecorable instance)
    {
        if (node == null || instance == null) return false;

        return GetDecoration(node, instance, CalleeOrderUnaffectedByInputKey, false);
    }

    public static void MarkCalleeDeclarationUnique(
        this SqlExecute node,
        IDecorable instance)
        => DecorationUtils.SetDecoration(node, instance, CalleeDeclarationUniqueKey, true);

    public static bool IsCalleeDeclarationUnique(
        SqlExecute? node,
        IDecorable instance)
    {
        if (node == null || instance == null) return false;

        return GetDecoration(node, instance, CalleeDeclarationUniqueKey, false);
    }

    public static void SaveAmbiguousCalleeIdentities(
        this TSqlsUnit unit,
        IDecorable instance,
        List<string> identities)
        => DecorationUtils.SetDecoration(unit, instance, AmbiguousCalleeIdentitiesKey, identities);

    /// <summary>
    /// Reads from the builder's Origin.Root, so identities come back only when instance is an
    /// AstSourceBuilder whose root is the TSqlsUnit that SaveAmbiguousCalleeIdentities decorated;
    /// any other instance gives null.
    /// </summary>
    public static List<string>? GetAmbiguousCalleeIdentities(
        IDecorable instance)
        => (instance as AstSourceBuilder)?.Origin?.Root is TSqlsUnit unit
            ? GetDecoration<List<string>>(unit, instance, AmbiguousCalleeIdentitiesKey)
            : null;

    public static void MarkCallBindingUnestablished(
        this ICompound node,
        IDecorable instance,
        string routineName)
        => DecorationUtils.SetDecoration(node, instance, CallBindingUnestablishedKey, routineName);

    /// <summary>
    /// The fallback is string.Empty, not null, so a node with no routine recorded yields an empty
    /// string.
    /// </summary>
    public static string? GetCallBindingUnestablishedRoutine(
        ICompound node,
        IDecorable instance)
        => GetDecoration(node, instance, CallBindingUnestablishedKey, string.Empty);
}
