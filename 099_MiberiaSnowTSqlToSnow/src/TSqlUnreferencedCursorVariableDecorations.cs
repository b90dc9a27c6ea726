/*
 * Stores and reads an unreferenced cursor variable's source name as a per-instance decoration on a
 * node under one fixed key. Reading a node where nothing was set returns null.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlUnreferencedCursorVariableDecorations
{
    private const long UnreferencedCursorVariableKey = 639009600000000148L;

    public static void SetUnreferencedCursorVariable(
        this ICompound node, IDecorable instance, string sourceName)
    {
        node.SetDecoration(instance, UnreferencedCursorVariableKey, sourceName);
    }

    public static string GetUnreferencedCursorVariable(
        this ICompound node, IDecorable instance)
    {
        return node.GetDecoration(instance, UnreferencedCursorVariableKey, null as string);
    }
}
