/*
 * Picks the arranger for a parsed T-SQL statement by its runtime type. SelectDelegate looks in a
 * per-type cache and, on a miss, GatherArrangerDelegatesOnDemand walks the statement's class chain
 * from the base type down to the concrete type, filling the cache as it goes. Choose then takes
 * the first entry, which belongs to the most-derived registered type. Every cached list is a
 * separate copy, so one type's entry never changes when a later type adds to its own list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Miberia.Snow.Arrange.Interfaces;

namespace Miberia.Snow.Arrange;

public class ArrangeDelegateSelector(Dictionary<Type, IObjectArranger> delegates)
{
    /// <summary>
    /// Position where each newly found delegate is inserted, so delegates for more-derived types
    /// end up ahead of those for their base types.
    /// </summary>
    private const int STARTINDEX = 0;

    private Dictionary<Type, IObjectArranger> SpecificDelegates { get; } = delegates;

    /// <summary>
    /// Cache from statement type to its delegates, most-derived first; ConcurrentDictionary lets
    /// several threads fill it at once.
    /// </summary>
    private ConcurrentDictionary<Type, IList<IObjectArranger>> CompatibleDelegates { get; set; } = new();

    public IObjectArranger SelectDelegate(TSqlStatement statement)
    {
        if (!CompatibleDelegates.TryGetValue(statement.GetType(), out var suitableDelegates))
        {
            suitableDelegates = GatherArrangerDelegatesOnDemand(statement);
        }

        return Choose(suitableDelegates);
    }

    private IObjectArranger Choose(IList<IObjectArranger> delegateList)
    {
        var result = delegateList?.FirstOrDefault();

        if (result is null)
        {
            // Fallback when no list or an empty list was found; it needs an entry keyed by
            // TSqlStatement itself.
            result = SpecificDelegates[typeof(TSqlStatement)];
        }

        return result;
    }

    /// <summary>
    /// Example: B derives from A, which derives from TSqlStatement, and delegates exist for
    /// TSqlStatement and B. Pops give object (skipped), TSqlFragment (skipped), TSqlStatement
    /// giving [dT], then A giving [dT] with nothing added, then B giving [dB, dT]. Every type is
    /// cached, and B's list is returned.
    /// </summary>
    private IList<IObjectArranger> GatherArrangerDelegatesOnDemand(TSqlStatement statement)
    {
        var statementType = statement.GetType();
        var compatibleDelegates = new List<IObjectArranger>();
        var statementTypeInheritanceStack = GetInheritanceTreeOf(statementType);
        while (statementTypeInheritanceStack.Count > 0)
        {
            var type = statementTypeInheritanceStack.Pop();
            if (typeof(TSqlStatement).IsAssignableFrom(type))
            {
                var containsType = CompatibleDelegates.TryGetValue(type, out var delegatesList);
                if (delegatesList is not null && containsType && delegatesList.Count != 0)
                {
                    // An already cached non-empty list replaces what was built so far, so earlier
                    // work done by another call is reused.
                    compatibleDelegates = [.. delegatesList];
                }
                else
                {
                    if (SpecificDelegates.TryGetValue(type, out var specificDelegate))
                    {
                        compatibleDelegates.Insert(STARTINDEX, specificDelegate);
                    }
                }

                if (!containsType)
                {
                    // If another thread adds the type first, TryAdd leaves that thread's entry in
                    // place, and the final lookup returns it.
                    CompatibleDelegates.TryAdd(type, compatibleDelegates);
                }

                // Copies the list before the next type can insert into it, so the list just cached
                // stays as it was.
                compatibleDelegates = [.. compatibleDelegates];
            }
        }

        CompatibleDelegates.TryGetValue(statementType, out var selectedArrangers);
        return selectedArrangers;
    }

    /// <summary>
    /// Pushes from the given type up to object, so pops run from the most basic type down to the
    /// given one.
    /// </summary>
    private Stack<Type> GetInheritanceTreeOf(Type type)
    {
        var typesInheritanceStack = new Stack<Type>();
        for (var baseType = type; baseType != null; baseType = baseType.BaseType)
        {
            typesInheritanceStack.Push(baseType);
        }

        return typesInheritanceStack;
    }
}
