/*
 * Keeps two side records for hybrid-table constraint handling, both held on the IDecorable
 * instance and keyed by node. Constraints pulled out of a CREATE TABLE body are appended one at a
 * time to a list on that statement and read back in the order they were added. An ALTER TABLE
 * statement gets a true flag once its constraint has been folded into the CREATE TABLE. Both
 * readers answer empty or false for a null instance or node, or when nothing was stored.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Decorations for hybrid table constraints:
///
/// (A) Deferred table constraint storage. Table constraints deferred from a
/// CREATE TABLE body are collected on the statement in declaration order.
///
/// (B) ALTER TABLE ADD CONSTRAINT folded-path marker, set when the constraint
/// has been folded into the CREATE TABLE body.
/// </summary>
internal static class TSqlHybridAlterConstraintDecorations
{
    private const long HybridDeferredTableConstraintsKey = 639582019384756201L;
    private const long HybridAlterConstraintFoldedKey = 639582019384756202L;

    internal static void AddHybridDeferredTableConstraint(
        this SqlCreateTable node,
        IDecorable instance,
        SqlTableConstraintDefinition constraint)
    {
        WritableDecoration<List<SqlTableConstraintDefinition>> decoration =
            instance.GetDecoration<List<SqlTableConstraintDefinition>>(HybridDeferredTableConstraintsKey);

        // A missing entry and a stored null list both start a fresh list, so the first constraint
        // for a statement begins it.
        if (!decoration.TryGetValue(node, out List<SqlTableConstraintDefinition> list) || list == null)
        {
            list = new List<SqlTableConstraintDefinition>();
        }

        list.Add(constraint);
        // Saving after each append is what stores the new list on the first call; a later call
        // saves the same list it read.
        decoration.Save(node, list);
    }

    internal static IReadOnlyList<SqlTableConstraintDefinition> GetHybridDeferredTableConstraints(
        this SqlCreateTable node,
        IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return Array.Empty<SqlTableConstraintDefinition>();
        }

        if (!instance
            .GetDecoration<List<SqlTableConstraintDefinition>>(HybridDeferredTableConstraintsKey)
            .TryGetValue(node, out List<SqlTableConstraintDefinition> list) || list == null)
        {
            return Array.Empty<SqlTableConstraintDefinition>();
        }

        return list;
    }

    internal static void MarkHybridAlterConstraintFolded(
        this SqlAlterTableStatement node,
        IDecorable instance)
    {
        instance
            .GetDecoration<bool>(HybridAlterConstraintFoldedKey)
            .Save(node, true);
    }

    internal static bool IsHybridAlterConstraintFolded(
        this SqlAlterTableStatement node,
        IDecorable instance)
    {
        if (instance == null || node == null)
        {
            return false;
        }

        // True only when a flag is stored and that flag is true.
        return instance
            .GetDecoration<bool>(HybridAlterConstraintFoldedKey)
            .TryGetValue(node, out bool folded) && folded;
    }
}
