using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Per-run map of T-SQL constraint names to their owning base-table name.
///
/// An <c>sp_rename [schema.]constraint, new_name</c> call may appear either
/// before or after the <c>CREATE TABLE</c> that owns the constraint.
///
/// The forward path handles the case where the CREATE TABLE comes first:
/// <see cref="RegisterCreateTable"/> records each constraint in
/// <see cref="owners"/>, and a later rename call is decorated immediately.
/// The reverse path handles the case where the rename comes first: the
/// <c>SqlExecute</c>+<see cref="IDecorable"/> pair is stored in
/// <see cref="pendingRenames"/>, and the owning <c>CREATE TABLE</c> removes
/// the pair and emits the decoration when it is registered. Whatever is still
/// pending is dropped by <see cref="ReleasePending"/>.
///
/// The same run index also carries SELECT INTO and INSERT destination-schema
/// evidence across batches. A table may be created in one batch, renamed
/// through <c>sp_rename</c> in a later batch, then written to in another
/// batch. Destinations whose name matches a known table rename are aligned
/// with the rename's default schema; others wait until such a rename is seen.
/// </summary>
public sealed class TSqlNamedConstraintOwnerIndex
{
    private readonly ConcurrentDictionary<string, string> owners;
    private readonly ConcurrentDictionary<string, List<PendingRename>> pendingRenames;
    private readonly ConcurrentDictionary<string, byte> tableRenameNames;
    private readonly ConcurrentDictionary<string, List<PendingSelectInto>> pendingSelectIntos;
    private readonly ConcurrentDictionary<string, List<PendingInsert>> pendingInserts;
    private readonly IdentifierNameComparer nameComparer;
    private readonly object gate = new();

    public TSqlNamedConstraintOwnerIndex()
    {
        // Every map shares this comparer, so keys built by Canonicalize and raw lookups agree on
        // identifier equality.
        nameComparer = new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);
        owners = new ConcurrentDictionary<string, string>(nameComparer);
        pendingRenames = new ConcurrentDictionary<string, List<PendingRename>>(nameComparer);
        tableRenameNames = new ConcurrentDictionary<string, byte>(nameComparer);
        pendingSelectIntos = new ConcurrentDictionary<string, List<PendingSelectInto>>(nameComparer);
        pendingInserts = new ConcurrentDictionary<string, List<PendingInsert>>(nameComparer);
    }

    /// <summary>
    /// Record the constraint -> table mapping for every
    /// <see cref="SqlConstraintNameDefinition"/> descendant of
    /// <paramref name="node"/>. Flushes any pending <c>SqlExecute</c>
    /// registrations whose target was awaiting this CREATE TABLE.
    /// </summary>
    public void RegisterCreateTable(SqlCreateTable node)
    {
        var tableName = node.TableName.GetName(NameFormat.Ast);
        // A table with no name contributes no owners and flushes no pending renames.
        if (string.IsNullOrEmpty(tableName))
        {
            return;
        }

        foreach (var definition in node.DescendentCompounds(false).OfType<SqlConstraintNameDefinition>())
        {
            var constraintName = definition.Name.GetName(NameFormat.Ast);
            if (string.IsNullOrEmpty(constraintName))
            {
                continue;
            }
            RegisterOwner(constraintName, tableName);
        }
    }

    /// <summary>
    /// Handles an <see cref="SqlExecute"/> that calls <c>sp_rename</c> with
    /// literal old and new names and an <c>@objtype</c> that is missing,
    /// <c>OBJECT</c> or <c>TABLE</c>. For <c>OBJECT</c> renames the owner
    /// lookup is attempted in this order:
    /// <list type="bullet">
    /// <item><description>Exact-name <c>owners</c> match: emit the
    /// decoration immediately.</description></item>
    /// <item><description>Last-segment <c>owners</c> match: emit the
    /// decoration immediately.</description></item>
    /// <item><description>Pend by last segment: register the node and
    /// originating <see cref="IDecorable"/> until the owning CREATE TABLE is
    /// registered.</description></item>
    /// </list>
    /// Unless an owner was found, the old and new names are then recorded as
    /// table rename names and matching pending destinations are aligned.
    /// </summary>
    public void RegisterRenameExecute(SqlExecute node, TSqlPreProcessContext ctx)
    {
        if (!TryGetRenameLiteralNames(node, out var oldName, out var newName, out var isObject))
        {
            return;
        }

        if (ctx.ItemInstance is not null)
        {
            // One gate guards all five maps together, so a check and the add that follows it
            // cannot interleave with a flush on another thread. The concurrent dictionaries alone
            // would not give this.
            lock (gate)
            {
                if (isObject)
                {
                    foreach (var key in NameKeys(oldName))
                    {
                        // The owners dictionary uses nameComparer, so the raw key matches its
                        // canonical entry. Qualified "dbo.PK_T" is tried first, then "PK_T".
                        if (owners.TryGetValue(key, out var strongOwner))
                        {
                            TSqlRenameConstraintOwnerDecorations.SetSpRenameConstraintOwner(node, ctx.ItemInstance, strongOwner);
                            // Returning here skips RegisterTableRenameLocked, so a rename resolved
                            // to a constraint owner never records table rename names.
                            return;
                        }
                    }

                    // Pending renames are keyed by the canonical last segment, so "dbo.PK_T" waits
                    // under the same key that RegisterOwner later builds from the constraint name
                    // "PK_T".
                    var canonicalOwner = nameComparer.Canonicalize(TSqlQualifiedName.Unqualify(oldName));
                    if (!string.IsNullOrEmpty(canonicalOwner))
                    {
                        pendingRenames
                            .GetOrAdd(canonicalOwner, _ => new List<PendingRename>())
                            .Add(new PendingRename(node, ctx.ItemInstance));
                    }
                }

                // This runs for TABLE renames, for renames with no @objtype, and for OBJECT
                // renames with no known owner. An OBJECT rename may therefore be both pending as a
                // constraint and recorded as a table rename.
                RegisterTableRenameLocked(oldName, newName);
            }
        }
    }

    /// <summary>
    /// Register SELECT INTO destination schema evidence in first-pass order.
    /// If the destination table has already been renamed, align the weak
    /// origin-decoration candidate now; otherwise store it until the table
    /// rename node is visited. This intentionally stays name-based and does not
    /// create shared destination ownership.
    /// </summary>
    public void RegisterSelectInto(SqlSelect node, TSqlPreProcessContext ctx)
    {
        // Only the first INTO argument is examined, and it must be a plain name.
        if (ctx.ItemInstance is null
            || node.SelectBody?.IntoClause?.Arguments.First is not SqlArgument sqlArg
            || sqlArg.Expr is not ISqlName destination)
        {
            return;
        }

        // Only the last name segment is kept, so "a.dbo.T" and "T" share the same pending bucket.
        var destinationName = TSqlQualifiedName.Unqualify(destination.GetName(NameFormat.AbsoluteQuery));
        var canonicalName = nameComparer.Canonicalize(destinationName);
        if (string.IsNullOrEmpty(canonicalName))
        {
            return;
        }

        lock (gate)
        {
            // If the rename has already been seen, the destination is aligned now. Otherwise it
            // waits under its simple name until a rename naming that table arrives.
            if (tableRenameNames.ContainsKey(canonicalName))
            {
                AlignSelectInto(node, ctx.ItemInstance);
            }
            else
            {
                pendingSelectIntos
                    .GetOrAdd(canonicalName, _ => new List<PendingSelectInto>())
                    .Add(new PendingSelectInto(node, ctx.ItemInstance));
            }
        }
    }

    /// <summary>
    /// Register INSERT destination schema evidence in first-pass order. INSERT
    /// targets normally resolve only a schema-name candidate, so this shares the
    /// same rename timing without changing the table identity.
    /// </summary>
    public void RegisterInsert(SqlInsertStatement node, TSqlPreProcessContext ctx)
    {
        var target = GetInsertTargetName(node);
        if (ctx.ItemInstance is null || target is null)
        {
            return;
        }

        var targetName = TSqlQualifiedName.Unqualify(target.GetName(NameFormat.AbsoluteQuery));
        var canonicalName = nameComparer.Canonicalize(targetName);
        if (string.IsNullOrEmpty(canonicalName))
        {
            return;
        }

        lock (gate)
        {
            if (tableRenameNames.ContainsKey(canonicalName))
            {
                TSqlRenameTableDefaultSchemaDecorations.AlignTableRenameDefaultSchema(target, ctx.ItemInstance);
            }
            else
            {
                pendingInserts
                    .GetOrAdd(canonicalName, _ => new List<PendingInsert>())
                    .Add(new PendingInsert(target, ctx.ItemInstance));
            }
        }
    }

    /// <summary>
    /// Release deferred node handles after the first-pass walk.
    /// </summary>
    public void ReleasePending()
    {
        // The lists hold AST nodes and decorables. Clearing them after the first pass drops the
        // handles, and anything still unmatched is never decorated.
        lock (gate)
        {
            pendingRenames.Clear();
            pendingSelectIntos.Clear();
            pendingInserts.Clear();
        }
    }

    private static SqlName? GetInsertTargetName(SqlInsertStatement node)
    {
        var body = node.Body;
        return body switch
        {
            TSqlInsertBodyStatement tsql when tsql.IntoBody is
            {
                InsertionTarget: SqlInsertionTargetName absoluteNameTuple,
            } => absoluteNameTuple.InsertionTarget,

            SqlInsertIntoBody modern when modern.InsertionTarget is SqlInsertionTargetName absoluteNameTuple2
                => absoluteNameTuple2.InsertionTarget,

            _ => null,
        };
    }

    private void RegisterTableRenameLocked(string oldName, string newName)
    {
        RememberTableRenameName(oldName);
        RememberTableRenameName(newName);
        // Pending SELECT INTO destinations are flushed only under the old simple name, while
        // pending INSERT targets are flushed under both the old and the new simple names.
        FlushPendingSelectIntos(TSqlQualifiedName.Unqualify(oldName));
        FlushPendingInserts(TSqlQualifiedName.Unqualify(oldName));
        FlushPendingInserts(TSqlQualifiedName.Unqualify(newName));
    }

    private void RememberTableRenameName(string name)
    {
        foreach (var key in NameKeys(name))
        {
            // Unqualify is applied again, so the first key ("dbo.T") and the second key ("T") both
            // store "T".
            var simpleName = nameComparer.Canonicalize(TSqlQualifiedName.Unqualify(key));
            if (!string.IsNullOrEmpty(simpleName))
            {
                // This is used as a set; the byte value carries no meaning. Both the full and the
                // unqualified form reduce to the same simple-name key.
                tableRenameNames[simpleName] = 0;
            }
        }
    }

    private void FlushPendingSelectIntos(string simpleName)
    {
        var canonicalName = nameComparer.Canonicalize(simpleName);
        if (string.IsNullOrEmpty(canonicalName))
        {
            return;
        }

        if (!pendingSelectIntos.TryRemove(canonicalName, out var pending) || pending is null)
        {
            return;
        }

        foreach (var destination in pending)
        {
            AlignSelectInto(destination.Node, destination.Instance);
        }
    }

    private void FlushPendingInserts(string simpleName)
    {
        var canonicalName = nameComparer.Canonicalize(simpleName);
        if (string.IsNullOrEmpty(canonicalName))
        {
            return;
        }

        if (!pendingInserts.TryRemove(canonicalName, out var pending) || pending is null)
        {
            return;
        }

        foreach (var insert in pending)
        {
            TSqlRenameTableDefaultSchemaDecorations.AlignTableRenameDefaultSchema(insert.Name, insert.Instance);
        }
    }

    private static void AlignSelectInto(SqlSelect node, IDecorable instance)
    {
        TSqlRenameTableDefaultSchemaDecorations.AlignTableRenameDefaultSchema(node, instance);
        var fromClause = node.SelectBody?.FromClause;
        if (fromClause is null)
        {
            return;
        }

        // Every table factor in the FROM clause is aligned as well, nested ones included, with the
        // same decorable as the destination.
        foreach (var factor in fromClause.DescendentCompounds(false).OfType<SqlTableOrQueryFactor>())
        {
            TSqlRenameTableDefaultSchemaDecorations.AlignTableRenameDefaultSchema(factor.TableOrQuery, instance);
        }
    }

    private void RegisterOwner(string constraintName, string tableName)
    {
        var canonical = nameComparer.Canonicalize(constraintName);
        if (string.IsNullOrEmpty(canonical))
        {
            return;
        }

        lock (gate)
        {
            // The last registration wins. A constraint name reused by a later CREATE TABLE now
            // points at that table.
            owners[canonical] = tableName;

            // Removing the bucket under the gate means each pending rename is decorated at most
            // once, even if the same constraint name is registered again by another CREATE TABLE.
            if (pendingRenames.TryRemove(canonical, out var bucket) && bucket is not null)
            {
                foreach (var pending in bucket)
                {
                    TSqlRenameConstraintOwnerDecorations.SetSpRenameConstraintOwner(pending.Node, pending.Instance, tableName);
                }
            }
        }
    }

    /// <summary>
    /// Pulls the first two literal-string arguments out of an
    /// <c>sp_rename</c> invocation. Returns false when the call is not
    /// <c>sp_rename</c>, when fewer than two leading literal-string arguments
    /// could be bound, when @objtype is present but non-literal, or when
    /// @objtype is anything other than <c>OBJECT</c> or <c>TABLE</c>.
    /// <paramref name="isObject"/> is set when @objtype is <c>OBJECT</c>.
    /// </summary>
    private static bool TryGetRenameLiteralNames(SqlExecute node, out string oldName, out string newName, out bool isObject)
    {
        oldName = string.Empty;
        newName = string.Empty;
        isObject = false;

        if (node.ExecuteBody is not TSqlExecuteBody body)
        {
            return false;
        }

        var moduleName = body.ModuleName.Name.GetName(NameFormat.AbsoluteQuery);
        // Only the last segment of the module name is checked, so "sys.sp_rename" and
        // "dbo.sp_rename" both qualify, in any case.
        if (!TSqlQualifiedName.Unqualify(moduleName).Equals("sp_rename", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (!TSqlSpRenameArgumentBinder.TryBind(body, out var arguments))
        {
            return false;
        }
        if (arguments.Count < 2 || arguments[0] is not SqlLiteralExpr oldLiteral || arguments[1] is not SqlLiteralExpr newLiteral)
        {
            return false;
        }

        // With no third argument, isObject stays false, so the call is treated as a table rename
        // only.
        if (arguments.Count >= 3)
        {
            if (arguments[2] is not SqlLiteralExpr typeLiteral)
            {
                return false;
            }
            // Single quotes are trimmed before double quotes, so both 'OBJECT' and "OBJECT" text
            // reduce to OBJECT.
            var objectType = LiteralEmitterUtils.SingleTrim(LiteralEmitterUtils.SingleTrim(typeLiteral.Literal.Text, '\''), '"');
            // COLUMN and INDEX renames are rejected explicitly. Any other value besides OBJECT or
            // TABLE is rejected below.
            if (objectType.Equals("COLUMN", StringComparison.OrdinalIgnoreCase)
                || objectType.Equals("INDEX", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (objectType.Equals("OBJECT", StringComparison.OrdinalIgnoreCase))
            {
                isObject = true;
            }
            else if (!objectType.Equals("TABLE", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        oldName = LiteralEmitterUtils.SingleTrim(LiteralEmitterUtils.SingleTrim(oldLiteral.Literal.Text, '\''), '"');
        newName = LiteralEmitterUtils.SingleTrim(LiteralEmitterUtils.SingleTrim(newLiteral.Literal.Text, '\''), '"');
        // A literal that trims to empty makes the whole call ignored.
        return !string.IsNullOrEmpty(oldName) && !string.IsNullOrEmpty(newName);
    }

    /// <summary>
    /// This yields the name as written, then its last segment when that differs ignoring case. For
    /// example, "dbo.T" gives "dbo.T" and then "T", while "T" gives only "T".
    /// </summary>
    private static IEnumerable<string> NameKeys(string name)
    {
        yield return name;

        var simpleName = TSqlQualifiedName.Unqualify(name);
        // The comparison ignores case, so an unqualified name is not yielded twice.
        if (!simpleName.Equals(name, StringComparison.OrdinalIgnoreCase))
        {
            yield return simpleName;
        }
    }

    private sealed record PendingRename(SqlExecute Node, IDecorable Instance);

    private sealed record PendingSelectInto(SqlSelect Node, IDecorable Instance);

    private sealed record PendingInsert(SqlName Name, IDecorable Instance);
}
