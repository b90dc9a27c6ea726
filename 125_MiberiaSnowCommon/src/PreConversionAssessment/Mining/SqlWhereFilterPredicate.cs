#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// Mines the WHERE predicate of a statement into a single `WHERE_FILTER` branch of the object record.
public static class SqlWhereFilterPredicate
{
    public const string WhereFilterKind = "WHERE_FILTER";

    // Whether `ancestorTypes`, ordered innermost first, mark their search context as one whose row set a WHERE predicate bounds:
    // a DML statement other than a SELECT, or a SELECT body not nested inside an EXISTS predicate. A filter clause or a MERGE
    // insert specification reached first clears the context.
    public static bool IsRowFilterOwner(IEnumerable<Type> ancestorTypes)
    {
        // Set once a SELECT body is passed while innermost; from then on only an enclosing SELECT
        // body or an EXISTS predicate decides the result.
        var innerSelectCleared = false;
        foreach (var ancestorType in ancestorTypes)
        {
            if (!innerSelectCleared)
            {
                if (Is<SqlFilterClause>(ancestorType) || Is<SqlMergeInsertSpecification>(ancestorType))
                {
                    // A filter clause or MERGE insert specification nearer than any statement
                    // means this predicate does not bound the owner's rows.
                    return false;
                }

                if (Is<ISqlDml>(ancestorType) && !Is<ISqlSelect>(ancestorType))
                {
                    return true;
                }

                if (Is<SqlSelectBody>(ancestorType))
                {
                    innerSelectCleared = true;
                }
            }
            else
            {
                if (Is<SqlSelectBody>(ancestorType))
                {
                    return true;
                }

                if (Is<SqlExistsPredicate>(ancestorType))
                {
                    return false;
                }
            }
        }

        // Running out of ancestors after a SELECT body counts as a top-level query, so it owns the
        // filter; an empty sequence gives false.
        return innerSelectCleared;
    }

    private static bool Is<T>(Type ancestor) => typeof(T).IsAssignableFrom(ancestor);

    // Whether `node` or any descendant is an atom without a parameter that binds exactly one column to at least one literal value.
    public static bool BindsLiteralColumnAtom(PredicateNode? node)
    {
        if (node is null)
        {
            return false;
        }

        if (node.Children is not null)
        {
            foreach (var child in node.Children)
            {
                if (BindsLiteralColumnAtom(child))
                {
                    return true;
                }
            }
        }

        // Children are searched first, so a composite node qualifies through any qualifying atom
        // below it.
        if (node.Kind != "atom" || node.Parameter is not null)
        {
            return false;
        }

        if (node.Values is not { } values || !values.Any())
        {
            return false;
        }

        var columns = node.Columns;
        if (columns is null)
        {
            return false;
        }

        // Exactly one non-null first column: an empty list, a null first entry or a second column
        // all give false.
        return columns.FirstOrDefault() is not null && !columns.Skip(1).Any();
    }

    /// <summary>
    /// The branch index is the current count, so indexes stay dense and ordered as long as branches
    /// are only appended.
    /// </summary>
    public static void AddWhereFilter(
        MiningObjectRecord record,
        int line,
        string predicateText,
        IReadOnlyList<ResolvedColumnRef> columns,
        PredicateNode predicate)
        => record.Branches.Add(new BranchRecord(
            record.Branches.Count,
            WhereFilterKind,
            line,
            predicateText,
            columns,
            predicate,
            ConstructSubKind: null,
            Parameters: BranchPredicateParameters.Collect(predicate)));
}
