/*
 * Decorates UPDATE statements that have a FROM option with what their FROM clause says about the
 * update target. Decorate searches the FROM tables, including both sides of joins, for a factor
 * whose correlation name equals the target name. The first such factor decorates the statement
 * with that factor's source. If the factor is a top-level FROM element, it is also marked as
 * repeated. If no alias matches, a simple-name target that equals an aliased source table causes
 * each SET expression to be tagged with that alias and with every FROM alias. Decorate runs both
 * from the visitor and from RecordSourceFacts over a whole tree.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Update;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// A transformer class that implements the bind decoration between the Update and From Clause.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlUpdateStatementPreprocess
    : BaseSearchAstDelegate<TSqlUpdateStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// Decorates every UPDATE statement of the tree, the root included, with
    /// its update-source facts.
    /// </summary>
    public static void RecordSourceFacts(IAst root, IDecorable instance)
    {
        // A root that is not a compound has no descendants to search, so nothing is decorated.
        if (root is not ICompound compoundRoot)
        {
            return;
        }

        // Prepend makes the root itself a candidate alongside its descendants.
        foreach (TSqlUpdateStatement update in compoundRoot.Descendants(false)
            .Prepend(compoundRoot).OfType<TSqlUpdateStatement>())
        {
            Decorate(update, instance);
        }
    }

    protected override void Visit(TSqlUpdateStatement node, TSqlPreProcessContext ctx)
    {
        Decorate(node, ctx.ItemInstance);
    }

    private static void Decorate(TSqlUpdateStatement node, IDecorable instance)
    {
        // Only look for sources when the update comes with a "From Source" clause.
        if (node.UpdateOptions.FirstOrDefault(x => x is SqlUpdateFromOption) is not SqlUpdateFromOption updateOption)
        {
            return;
        }

        // Only the first target entry is read, taken as a SqlUpdateTargetName, and its name is
        // what aliases are compared against.
        string targetName = ((SqlUpdateTargetName)node.TargetTable[0]).NameTarget.GetName();
        foreach (SqlFromElement element in updateOption.FromClause.Tables)
        {
            // Only elements at the top level of the FROM list can get the repeated-FROM mark;
            // factors reached through a join pass false.
            if (TryDecorateUpdateTarget(element, targetName, node, instance, element is SqlTableOrQueryFactor))
            {
                // The first element with an alias that names the target ends the search, which
                // skips later elements and the bare-alias fallback.
                return;
            }
        }

        // No source is aliased as the target: when the target is a simple name
        // matching an aliased source table, annotate the SET elements with that
        // alias and with all aliases of the FROM clause.
        DecorateSetClauseForBareTargetAlias(node, updateOption, instance);
    }

    private static void DecorateSetClauseForBareTargetAlias(
        TSqlUpdateStatement node, SqlUpdateFromOption updateOption, IDecorable instance)
    {
        // Only a simple-name target can equal a source table name; other target names get no
        // fallback decoration.
        if (((SqlUpdateTargetName)node.TargetTable[0]).NameTarget is not SqlSimpleName simpleName)
        {
            return;
        }

        string targetSimpleNameText = simpleName.GetName();

        // Example: for UPDATE t SET ... FROM t AS a JOIN u AS b, the aliases collected are [a, b]
        // and the match is a.
        List<string> allFromAliases = [];
        string? matchingAlias = null;
        CollectFromAliasesAndMatch(updateOption.FromClause.Tables, targetSimpleNameText, allFromAliases, ref matchingAlias);

        // Without an aliased source named like the target, there is no alias to give the SET
        // elements.
        if (matchingAlias is null)
        {
            return;
        }

        foreach (SqlUpdateSetElement element in node.SetClause.SetClauseList)
        {
            if (element is TSqlUpdateSetExprElement exprElement)
            {
                // Every tagged element gets its own info object, but all of these objects share
                // the same alias list instance.
                TSqlDecorations.SetDecorationForBareTargetAlias(
                    exprElement, instance, new BareTargetAliasInfo
                    {
                        Alias = matchingAlias,
                        FromAliases = allFromAliases,
                    });
            }
        }
    }

    /// <summary>
    /// The FROM tree is walked depth-first, with the left side of a join before the right side.
    /// Aliases are therefore collected in that order, and the earliest matching table wins.
    /// </summary>
    private static void CollectFromAliasesAndMatch(
        IEnumerable<SqlFromElement> tables, string targetSimpleNameText,
        List<string> allFromAliases, ref string? matchingAlias)
    {
        foreach (SqlFromElement element in tables)
        {
            if (element is SqlTableOrQueryFactor tableOrQuery)
            {
                AccumulateFromFactor(tableOrQuery, targetSimpleNameText, allFromAliases, ref matchingAlias);
            }
            else if (element is SqlJoinedTable joinedTable)
            {
                // Recurse into both sides of a joined table.
                CollectFromAliasesAndMatch(
                    [joinedTable.TableReference], targetSimpleNameText, allFromAliases, ref matchingAlias);
                // A join may lack a second table reference, in which case only its left side is
                // walked.
                if (joinedTable.Join?.TableReference2.HasValue == true)
                {
                    CollectFromAliasesAndMatch(
                        [joinedTable.Join.TableReference2.Value], targetSimpleNameText, allFromAliases, ref matchingAlias);
                }
            }
        }
    }

    private static void AccumulateFromFactor(
        SqlTableOrQueryFactor factor, string targetSimpleNameText,
        List<string> allFromAliases, ref string? matchingAlias)
    {
        // The alias comes from the factor's AS correlation option, read through a SqlTableFactor
        // cast; with no such option, the alias is null.
        string? alias = ((SqlTableFactor)factor).GetOption<SqlAsCorrelationName>()?.CorrelationName.Value.GetName();
        if (!string.IsNullOrEmpty(alias))
        {
            allFromAliases.Add(alias);
        }

        // Once matchingAlias is set, later tables with the same name only add their aliases. The
        // name comparison ignores case, and an unaliased table can never match.
        if (matchingAlias is null
            && factor.TableOrQuery is SqlSimpleName source
            && source.GetName().Equals(targetSimpleNameText, StringComparison.OrdinalIgnoreCase)
            && !string.IsNullOrEmpty(alias))
        {
            matchingAlias = alias;
        }
    }

    /// <summary>
    /// Returns true once a factor aliased as the target has decorated the update. In a join, the
    /// right side is tried only when the left side found nothing, and its result becomes the join's
    /// result.
    /// </summary>
    private static bool TryDecorateUpdateTarget(SqlFromElement table, string targetName, TSqlUpdateStatement node, IDecorable instance, bool isTopLevelFactor)
    {
        // Case 1: Base factor. We check if the factor points to the update's target.
        if (table is SqlTableOrQueryFactor tableOrQuery)
        {
            if (!CheckTableOrQueryFactor(tableOrQuery, targetName, node, instance))
            {
                return false;
            }
            // Decorate for the factor.
            if (isTopLevelFactor)
            {
                Common.Decorations.SetDecorationForFromRepeated(tableOrQuery, instance);
            }

            return true;
        }

        if (table is SqlJoinedTable joinedTable)
        {
            if (TryDecorateUpdateTarget(joinedTable.TableReference, targetName, node, instance, false))
            {
                return true;
            }

            if (joinedTable.Join?.TableReference2.HasValue == true)
            {
                return TryDecorateUpdateTarget(joinedTable.Join.TableReference2!.Value, targetName, node, instance, false);
            }

            return false;
        }

        return false;
    }

    private static bool CheckTableOrQueryFactor(SqlTableOrQueryFactor tableOrQuery, string targetName, TSqlUpdateStatement node, IDecorable instance)
    {
        // The alias is compared to the target name with invariant-culture case folding. On a
        // match, the factor's underlying table or query is recorded as the update source.
        if (tableOrQuery.Options.Any(option =>
            option is SqlAsCorrelationName correlationName
            && correlationName.CorrelationName.Value.GetName().Equals(targetName, StringComparison.InvariantCultureIgnoreCase)))
        {
            Common.Decorations.SetDecorationForUpdate(node, instance, tableOrQuery.TableOrQuery);
            return true;
        }
        return false;
    }
}
