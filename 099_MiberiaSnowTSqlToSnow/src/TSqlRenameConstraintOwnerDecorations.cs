/*
 * Records on an EXECUTE node the name of the table that owns a constraint being renamed, and
 * returns that name only when a non-empty one was stored.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decoration carrying the owning table name for a T-SQL sp_rename of a
/// constraint.
/// </summary>
internal static class TSqlRenameConstraintOwnerDecorations
{
    private const long SpRenameConstraintOwnerKey = 639582019384756310L;

    internal static void SetSpRenameConstraintOwner(
        this SqlExecute node,
        IDecorable instance,
        string tableName)
        => node.SetDecoration(instance, SpRenameConstraintOwnerKey, tableName);

    internal static bool TryGetSpRenameConstraintOwner(
        this SqlExecute node,
        IDecorable instance,
        out string tableName)
    {
        tableName = string.Empty;
        // A null instance or node also reports false.
        if (instance == null || node == null)
        {
            return false;
        }

        // A stored null or empty string counts as no owner: the call returns false and tableName
        // stays string.Empty.
        if (!instance
                .GetDecoration<string>(SpRenameConstraintOwnerKey)
                .TryGetValue(node, out string owner) ||
            string.IsNullOrEmpty(owner))
        {
            return false;
        }

        tableName = owner;
        return true;
    }
}
