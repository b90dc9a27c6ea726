using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Folds the nodes of one statement, met in walk order, into the name of the
/// table it writes: the read-from node's typed write target when it has one,
/// otherwise the first name met once the read-from node has been entered.
/// Elements inside nested queries are ignored for alias tracking, and an
/// unqualified target that is an alias of a table in the statement's own
/// scope resolves to that table.
/// </summary>
public sealed class TargetTableFold
{
    /// <summary>
    /// The fold adds at most one canonical name to this list, and only when Close is called.
    /// </summary>
    private readonly List<string> targets;
    private readonly IdentifierNameComparer comparer;
    private readonly ICompound readFrom;
    private readonly ISqlName? typedTarget;
    private bool reading;
    private ISqlName? firstName;
    private ICompound? nestedQuery;

    // alias -> table name, captured outside nested queries
    private Dictionary<string, string>? correlations;

    public TargetTableFold(
        ICompound statement,
        ICompound readFrom,
        List<string> targets,
        IdentifierNameComparer comparer)
    {
        Statement = statement;
        this.readFrom = readFrom;
        // When the statement itself is the read-from node, reading starts at once.
        reading = ReferenceEquals(statement, readFrom);
        this.targets = targets;
        this.comparer = comparer;
        typedTarget = (readFrom as ISqlWriteTarget)?.GetWriteTarget();
    }

    public ICompound Statement { get; }

    public void Fold(ICompound inside)
    {
        if (!reading)
        {
            // The read-from node's own entry only switches reading on. Its elements are folded on
            // later calls.
            reading = ReferenceEquals(inside, readFrom);
            return;
        }

        // The first name is taken even inside nested queries, because this check comes before the
        // scope check.
        if (typedTarget is null && firstName is null
            && inside is ISqlNamedElement named
            && named.GetName() is { } firstInsideName)
        {
            // without a typed target, the first name encountered is the target
            firstName = firstInsideName;
        }

        if (nestedQuery is not null)
        {
            // inside a nested query: its elements are its own scope's
            return;
        }

        if (inside is ISqlQuery)
        {
            // a nested query: its elements belong to the nested scope
            nestedQuery = inside;
            return;
        }

        if (inside is SqlTableOrQueryFactor factor
            && factor.GetTableAlias()?.GetName(NameFormat.Qualified) is { Length: > 0 } alias
            && factor.GetName()?.GetName(NameFormat.Qualified) is { Length: > 0 } referencedName)
        {
            // Remember alias=table pairs of this statement's own scope; the
            // first pair for an alias wins.
            correlations ??= new(comparer);
            correlations.TryAdd(alias, referencedName);
        }
    }

    public void Leave(ICompound node)
    {
        if (ReferenceEquals(node, nestedQuery))
        {
            nestedQuery = null;
        }

        // A statement that is its own read-from node keeps reading for its whole walk.
        if (!ReferenceEquals(node, Statement) && ReferenceEquals(node, readFrom))
        {
            // leaving the read-from node stops reading until it is entered again
            reading = false;
        }
    }

    public void Close()
    {
        // Nothing is added when there is no usable name, so targets may gain no entry for this
        // statement.
        var target = typedTarget ?? firstName;
        if (target?.GetName(NameFormat.Qualified) is not { Length: > 0 } name)
        {
            return;
        }

        // An unqualified name that is an alias in this statement resolves to
        // its table; qualified names pass through unchanged.
        if (!name.Contains('.') && correlations is not null
            && correlations.TryGetValue(name, out var resolved)
        )
        {
            name = resolved;
        }

        // Names are canonicalized with the same comparer that keys the alias map.
        targets.Add(comparer.Canonicalize(name));
    }
}
