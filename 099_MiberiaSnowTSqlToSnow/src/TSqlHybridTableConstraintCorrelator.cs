/*
 * Folds ALTER TABLE statements that only add primary or foreign key constraints into the matching
 * CREATE TABLE, in whichever order the two are registered. Both register methods key their work by
 * canonical table name. An alter whose create is already known is attached at once; otherwise it
 * is queued and drained when that create arrives. All map reads and writes happen under one lock,
 * so the lookup-then-queue steps cannot interleave. Nodes are kept as compound references and
 * resolved on use, and a failure to build or resolve one skips that statement.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

public sealed class TSqlHybridTableConstraintCorrelator
{
    /// <summary>
    /// Holds the latest CREATE TABLE for each canonical name; a second create with the same name
    /// replaces the first.
    /// </summary>
    private readonly ConcurrentDictionary<string, CreateEntry> creates;
    /// <summary>
    /// Holds alters seen before their create, and the whole list is removed when that create
    /// registers.
    /// </summary>
    private readonly ConcurrentDictionary<string, List<AlterEntry>> pendingAlters;
    private readonly object gate = new();
    /// <summary>
    /// The same comparer also keys both dictionaries, so lookups match names by the rules that
    /// produce the canonical form.
    /// </summary>
    private readonly IdentifierNameComparer nameComparer =
        new(TSqlSymbolKeyFactory.Instance);

    public TSqlHybridTableConstraintCorrelator()
    {
        creates = new ConcurrentDictionary<string, CreateEntry>(nameComparer);
        pendingAlters = new ConcurrentDictionary<string, List<AlterEntry>>(nameComparer);
    }

    public void RegisterCreateTable(SqlCreateTable node, TSqlPreProcessContext ctx)
    {
        var tableName = CanonicalTableName(node.TableName);
        if (string.IsNullOrEmpty(tableName) || ctx.ItemInstance is null)
        {
            return;
        }

        if (!TryCreateRef(node, ctx, out var createRef) || createRef is null)
        {
            return;
        }

        lock (gate)
        {
            // This entry is recorded even for CREATE ... AS SELECT so a later alter can find it,
            // but such a create never receives folded constraints.
            creates[tableName] = new CreateEntry(createRef, ctx.ItemInstance);
            // For an AS-subquery create, any queued alters stay queued instead of being folded.
            if (node.TableContentsSource.Value is SqlAsSubqueryClause)
            {
                return;
            }

            if (!pendingAlters.TryRemove(tableName, out var alters) || alters.Count == 0)
            {
                return;
            }

            foreach (var alter in alters)
            {
                // If an alter no longer resolves or no longer qualifies, it is skipped and stays
                // unmarked, although it has already left the queue.
                if (!TryGetNode(alter.Ref, out var alterTable) || alterTable is null ||
                    !TryGetPkFkOnlyAddConstraints(alterTable, out var constraints))
                {
                    continue;
                }

                AttachConstraints(node, constraints, ctx.ItemInstance);
                // The mark uses the alter's own instance, while the constraints were attached
                // under the create's instance.
                alterTable.MarkHybridAlterConstraintFolded(alter.Instance);
            }
        }
    }

    public void RegisterAlter(SqlAlterTableStatement node, TSqlPreProcessContext ctx)
    {
        if (ctx.ItemInstance is null || !TryGetPkFkOnlyAddConstraints(node, out var constraints))
        {
            return;
        }

        // Only the first entry of TableName serves as the key.
        var tableNameNode = node.TableName.Count > 0 ? node.TableName.First : null;
        var tableName = CanonicalTableName(tableNameNode);
        if (string.IsNullOrEmpty(tableName))
        {
            return;
        }

        lock (gate)
        {
            // The alter folds immediately when a resolvable create that is not AS SELECT is
            // already registered.
            if (creates.TryGetValue(tableName, out var create) &&
                TryGetNode(create.Ref, out var createTable) && createTable is not null &&
                createTable.TableContentsSource.Value is not SqlAsSubqueryClause)
            {
                AttachConstraints(createTable, constraints, create.Instance);
                node.MarkHybridAlterConstraintFolded(ctx.ItemInstance);
                return;
            }

            // Otherwise the alter is queued: for example, ALTER on T before CREATE TABLE T leaves
            // one entry under T, which RegisterCreateTable later folds.
            if (!TryCreateRef(node, ctx, out var alterRef) || alterRef is null)
            {
                return;
            }

            pendingAlters
                .GetOrAdd(tableName, static _ => new List<AlterEntry>())
                .Add(new AlterEntry(alterRef, ctx.ItemInstance));
        }
    }

    /// <summary>
    /// A null name yields an empty string, which makes both register methods ignore the statement.
    /// </summary>
    private string CanonicalTableName(ISqlName? name) =>
        name is null ? string.Empty : nameComparer.Canonicalize(name.GetName(NameFormat.IdentifierAsIs));

    /// <summary>
    /// This needs the item's origin, and it turns an InvalidOperationException or
    /// KeyNotFoundException from CompoundRef.Create into false with a null reference.
    /// </summary>
    private static bool TryCreateRef<T>(
        T node,
        TSqlPreProcessContext ctx,
        out CompoundRef<T>? compoundRef)
        where T : Compound
    {
        compoundRef = null;
        var origin = ctx.ItemInstance?.Origin;
        if (origin is null)
        {
            return false;
        }

        try
        {
            compoundRef = CompoundRef.Create(ctx.Repository, origin, node);
            return true;
        }
        catch (InvalidOperationException)
        {
            return false;
        }
        catch (KeyNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// A thrown InvalidOperationException or NullReferenceException, or a null result, yields
    /// false.
    /// </summary>
    private static bool TryGetNode<T>(CompoundRef<T> compoundRef, out T? node)
        where T : Compound
    {
        try
        {
            node = compoundRef.Get();
            return node is not null;
        }
        catch (InvalidOperationException)
        {
            node = null;
            return false;
        }
        catch (NullReferenceException)
        {
            node = null;
            return false;
        }
    }

    private static void AttachConstraints(
        SqlCreateTable createTable,
        IEnumerable<SqlTableConstraintDefinition> constraints,
        IDecorable createInstance)
    {
        foreach (var constraint in constraints)
        {
            createTable.AddHybridDeferredTableConstraint(createInstance, constraint);
        }
    }

    /// <summary>
    /// The check is all-or-nothing. Every action must add elements, and every element must be a PK
    /// or FK constraint definition. For example, adding a PRIMARY KEY and a FOREIGN KEY yields two
    /// constraints, but adding a column or a CHECK anywhere rejects the whole alter.
    /// </summary>
    private static bool TryGetPkFkOnlyAddConstraints(
        SqlAlterTableStatement node,
        out List<SqlTableConstraintDefinition> constraints)
    {
        constraints = new List<SqlTableConstraintDefinition>();
        if (node.AlterTableAction.Count == 0)
        {
            return false;
        }

        foreach (var action in node.AlterTableAction)
        {
            if (action is not SqlAddTableElement addTableElement)
            {
                return false;
            }

            foreach (var element in addTableElement.Elements)
            {
                if (element is not SqlAddColumnTableElement addColumn ||
                    addColumn.Element is not SqlTableConstraintDefinition constraintDefinition)
                {
                    return false;
                }

                var (constraintType, _) = constraintDefinition.TableConstraint.GetConstraintInfo();
                if (constraintType is not (SqlConstraintType.PrimaryKey or SqlConstraintType.ForeignKey))
                {
                    return false;
                }

                constraints.Add(constraintDefinition);
            }
        }

        // Add actions with no elements produce no constraints and therefore return false.
        return constraints.Count > 0;
    }

    /// <summary>
    /// The instance is the decoration target passed on when constraints are attached or the
    /// statement is marked.
    /// </summary>
    private sealed record CreateEntry(
        CompoundRef<SqlCreateTable> Ref,
        IDecorable Instance);

    private sealed record AlterEntry(
        CompoundRef<SqlAlterTableStatement> Ref,
        IDecorable Instance);
}
