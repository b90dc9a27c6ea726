using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Walks a normalized APPLY's derived-table inner FROM. It collects every
/// alias the FROM introduces: ordinary tables, joins and admitted
/// values-list row sources. It also checks that the ON conditions of the
/// joins reference only those aliases.
/// </summary>
internal static class ApplyInnerScopeAnalyzer
{
    /// <summary>
    /// Collects every alias the inner FROM introduces. Returns null when the
    /// FROM is missing or empty, when an element is not a supported table
    /// reference or has no alias, or when a join ON condition references a
    /// name outside the inner aliases.
    /// </summary>
    public static HashSet<string> TryCollectInnerAliases(
        SqlFromClause fromClause, IDecorable instance)
    {
        // A missing or empty FROM gives no inner scope, so the APPLY is not rewritten.
        if (fromClause?.Tables == null || fromClause.Tables.Count == 0)
        {
            return null;
        }

        // Aliases compare case-insensitively, matching how the ON check and later lookups treat
        // names.
        var innerAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var fromElement in fromClause.Tables)
        {
            // One unsupported element rejects the whole FROM rather than returning a partial alias
            // set.
            if (!TryCollectFromElement(fromElement, innerAliases, instance))
            {
                return null;
            }
        }

        if (innerAliases.Count == 0)
        {
            return null;
        }

        // ON conditions are checked only after every alias is collected, so a join may reference
        // an alias introduced by a later FROM item.
        foreach (var fromElement in fromClause.Tables)
        {
            if (!ValidateJoinOnPredicates(fromElement, innerAliases))
            {
                return null;
            }
        }

        return innerAliases;
    }

    private static bool TryCollectFromElement(
        SqlFromElement fromElement, HashSet<string> aliases, IDecorable instance)
    {
        // Anything that is not a table reference has no alias to collect and rejects the FROM.
        return fromElement is SqlTableReference tableReference
            && TryCollectTableReference(tableReference, aliases, instance);
    }

    private static bool TryCollectJoinedTable(
        SqlJoinedTable joined, HashSet<string> aliases, IDecorable instance)
    {
        if (!TryCollectTableReference(joined.TableReference, aliases, instance))
        {
            return false;
        }

        var join = joined.Join;
        // A join with no right-hand reference contributes only its left side.
        if (join?.TableReference2.HasValue == true)
        {
            var right = join.TableReference2.Value;
            if (!TryCollectTableReference(right, aliases, instance))
            {
                return false;
            }
        }

        return true;
    }

    private static bool TryCollectTableReference(
        SqlTableReference tableReference, HashSet<string> aliases, IDecorable instance)
    {
        switch (tableReference)
        {
            case SqlTableOrQueryFactor tableOrQueryFactor:
                // An explicit alias wins over the table name; for "dbo.T AS x" only x is
                // collected.
                var name = tableOrQueryFactor.GetTableAlias() ?? tableOrQueryFactor.GetName();
                return TryAddAlias(name, aliases);
            case SqlJoinedTable joined:
                return TryCollectJoinedTable(joined, aliases, instance);
            default:
                // Values-list sources count only when the helper admits them for this instance.
                if (ApplyValuesRowSourceHelper.IsAdmittedValuesRowSource(tableReference, instance))
                {
                    return TryAddAlias(ApplyValuesRowSourceHelper.TryGetAlias(tableReference, instance), aliases);
                }
                return false;
        }
    }

    private static bool TryAddAlias(ISqlName name, HashSet<string> aliases)
    {
        var identifier = name?.GetName(NameFormat.Identifier);
        // A missing or empty alias cannot be referenced from ON, so the element is rejected.
        if (string.IsNullOrEmpty(identifier))
        {
            return false;
        }

        // Duplicate aliases are collapsed silently; the set keeps one entry.
        aliases.Add(identifier);
        return true;
    }

    // The ON condition of every qualified join must reference only inner
    // aliases. Joined tables nested on either side of a join are checked
    // the same way.
    private static bool ValidateJoinOnPredicates(
        SqlFromElement fromElement, ISet<string> innerAliases)
    {
        // Plain table factors carry no ON condition.
        if (fromElement is not SqlJoinedTable joined)
        {
            return true;
        }

        // Only an ON specification is checked; other join specifications pass without a check
        // here.
        if (joined.Join is SqlNaturalQualifiedJoin naturalJoin
            && naturalJoin.Specification.HasValue
            && naturalJoin.Specification.Value is SqlOnCondition naturalOnCondition
            && !ApplyAliasReferenceValidator.ReferencesOnlyAliases(naturalOnCondition, innerAliases))
        {
            return false;
        }

        if (!ValidateJoinOnPredicates(joined.TableReference, innerAliases))
        {
            return false;
        }

        var join = joined.Join;
        // The right side is recursed only when it is itself a joined table; plain right tables
        // have no ON of their own.
        if (join?.TableReference2.HasValue == true
            && join.TableReference2.Value is SqlJoinedTable rightJoined
            && !ValidateJoinOnPredicates(rightJoined, innerAliases))
        {
            return false;
        }

        return true;
    }
}
