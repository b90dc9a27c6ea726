/*
 * Rebuilds a query tree through the AST nodes' Copy methods, letting a caller-supplied function
 * replace each leaf FROM element. Both public methods first use DbtRefFinder to locate ref()
 * factors. One swaps a lone ref for an inbound-source call; the other swaps chain-member refs for
 * plain table names. The walk descends through WITH clauses and their CTEs, SELECT bodies, set
 * operations, joins and derived-table subqueries. Only FROM clauses are rewritten, and any root or
 * node outside these shapes is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Rewrites dbt <c>ref()</c> calls found in the FROM clauses of a query tree and returns
/// the rewritten copy of the tree.
/// </summary>
internal static class DbtRefRewriter
{
    /// <summary>
    /// When the tree holds exactly one ref, replaces it with a call to the inbound source
    /// so the tree still resolves and pulls from the inbound staging node.
    /// </summary>
    public static ICompound RewriteSingleRefAsInboundSource(ICompound root, string sourceName)
    {
        List<DbtRefLocation> refs = DbtRefFinder.FindAll(root).ToList();
        // With zero refs, or two or more (for example a join of two refs), the original tree
        // instance is returned untouched.
        if (refs.Count != 1)
        {
            return root;
        }

        // The replacement keeps this factor's Options, so whatever they carry stays on the new
        // table factor.
        SqlTableFunctionFactor refFactor = refs[0].Factor;
        // Builds the expression __inbound_source_ref__('<sourceName>'), with sourceName emitted as
        // a literal argument.
        SqlFunctionExpr sourceArg = SqlEmit.Instance.FunctionExpr(
            SqlEmit.Instance.SingleNameExpr((SqlIdent)"__inbound_source_ref__"),
            SqlEmit.Instance.ArgumentList(
                new SqlArgument[]
                {
                    SqlEmit.Instance.Argument(
                        SqlEmit.Instance.LiteralExpr(
                            SqlEmit.Instance.Literal((LiteralValue)sourceName, default))),
                }));
        SqlTableFunctionFactor replacement = SqlEmit.Instance.TableFunctionFactor(
            SqlEmit.Instance.ParenthesizedExpr(new[] { sourceArg }),
            refFactor.Options);

        // Matching is by reference, so this relies on the finder returning node instances that
        // belong to root itself. A structurally equal ref elsewhere would not be replaced.
        return RewriteFromElements(root, element =>
            ReferenceEquals(element, refFactor) ? replacement : element);
    }

    /// <summary>
    /// Converts every <c>ref()</c> call whose model name is a key of
    /// <paramref name="formattedToOriginal"/> back to the original table name it maps to.
    /// Throws if any such <c>ref()</c> call is left in the rewritten tree.
    /// </summary>
    public static ICompound RewriteRefsForChainMembers(ICompound root,
        IReadOnlyDictionary<string, string> formattedToOriginal)
    {
        List<DbtRefLocation> allRefs = DbtRefFinder.FindAll(root).ToList();
        // No refs at all means there is nothing to rewrite or verify, so the same instance is
        // returned.
        if (allRefs.Count == 0)
        {
            return root;
        }

        // Pre-compute which refs will be rewritten BEFORE applying the transformation.
        List<DbtRefLocation> refsToConvert = allRefs
            .Where(loc => formattedToOriginal.ContainsKey(loc.ModelName))
            .ToList();
        if (refsToConvert.Count == 0)
        {
            return root; // No refs to rewrite
        }

        // Membership test for the replace callback; refs whose model name is not a key of the map
        // are never in this set and pass through unchanged.
        HashSet<SqlTableFunctionFactor> refSet = refsToConvert.Select(loc => loc.Factor).ToHashSet();

        ICompound rewritten = RewriteFromElements(root, element =>
        {
            if (element is SqlTableFunctionFactor factor && refSet.Contains(factor))
            {
                // Looks the location up again to recover its model name. For example, with the map
                // {"stg_orders" -> "ORDERS"}, ref('stg_orders') becomes the plain table factor
                // ORDERS with the same Options.
                DbtRefLocation refLoc = refsToConvert.First(loc => loc.Factor == factor);
                string original = formattedToOriginal[refLoc.ModelName];
                return SqlEmit.Instance.TableOrQueryFactor(
                    SqlEmit.Instance.SimpleName((SqlIdent)original),
                    factor.Options);
            }

            return element;
        });

        // Verify all chain-member refs were actually rewritten for defense-in-depth
        List<DbtRefLocation> remainingRefs = DbtRefFinder.FindAll(rewritten)
            .Where(loc => formattedToOriginal.ContainsKey(loc.ModelName))
            .ToList();

        // Any chain-member ref the finder still reports was not reached by the FROM-clause walk.
        // Leaving it would point at a removed model, so the method throws instead of returning a
        // partly rewritten tree.
        if (remainingRefs.Count > 0)
        {
            // Distinct names a model once even when several calls to it remain, while the count in
            // the message still counts each call.
            string refDetails = string.Join(", ", remainingRefs.Select(loc => loc.ModelName).Distinct());
            throw new System.InvalidOperationException(
                $"RewriteRefsForChainMembers left {remainingRefs.Count} ref() call(s) unrewritten for " +
                $"chain member(s) [{refDetails}]. These models are being removed during consolidation, so the " +
                $"surviving ref() call(s) would point at a model that no longer exists.");
        }

        return rewritten;
    }

    private static ICompound RewriteFromElements(
        ICompound root,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Roots that are not DML statements pass through without any rewrite.
        return root is ISqlDml dml ? RewriteDmlFromElements(dml, replaceElement) : root;
    }

    private static ISqlDml RewriteDmlFromElements(
        ISqlDml dml,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Dispatches on the DML shape; any other DML kind is returned as is.
        return dml switch
        {
            SqlWithCte sqlWithCte => RewriteWithCteFromElements(sqlWithCte, replaceElement),
            SqlSelect select => RewriteSelectFromElements(select, replaceElement),
            SqlSetOperation setOperation => RewriteSetOperationFromElements(setOperation, replaceElement),
            _ => dml
        };
    }

    private static SqlSetOperation RewriteSetOperationFromElements(
        SqlSetOperation setOperation,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // The left operand is rewritten only when it is DML; each remaining part goes through
        // RewriteSetOperationPart.
        ISqlStatement left = setOperation.Left is ISqlDml leftDml
            ? RewriteDmlFromElements(leftDml, replaceElement)
            : setOperation.Left;
        ISqlQuery[] parts = setOperation.Parts
            .Select(part => RewriteSetOperationPart(part, replaceElement))
            .ToArray();

        return setOperation.Copy(left, parts);
    }

    private static ISqlQuery RewriteSetOperationPart(
        ISqlQuery part,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Parts of another type, or with a null Query, are kept unchanged.
        if (part is not SqlSetOperationPart { Query: not null } setPart)
        {
            return part;
        }

        // The cast holds because each handled shape returns a copy of its own type, and unhandled
        // shapes return the input itself.
        ISqlSetQuery query = (ISqlSetQuery)RewriteDmlFromElements(setPart.Query, replaceElement);
        return setPart.Copy(query: query);
    }

    private static SqlWithCte RewriteWithCteFromElements(
        SqlWithCte withCte,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Only SqlCommonTableExpression entries get their queries rewritten; any other WITH
        // element is copied over unchanged.
        List<SqlWithElement> ctes = withCte.CTEs
            .Select(cte => cte is SqlCommonTableExpression commonTableExpression
                ? commonTableExpression.Copy(query: RewriteDmlFromElements(commonTableExpression.Query, replaceElement))
                : cte)
            .ToList();

        // The statement after the CTE list is rewritten as well, again only when it is DML.
        ISqlStatement statement = withCte.Statement is ISqlDml dml
            ? RewriteDmlFromElements(dml, replaceElement)
            : withCte.Statement;

        return withCte.Copy(cTEs: ctes, statement: statement);
    }

    private static SqlSelect RewriteSelectFromElements(
        SqlSelect select,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        SqlSelectBody selectBody = RewriteSelectBodyFromElements(select.SelectBody, replaceElement);
        return select.Copy(selectBody: selectBody);
    }

    private static SqlSelectBody RewriteSelectBodyFromElements(
        SqlSelectBody body,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Clauses other than FROM (select list, WHERE and so on) are kept as they are.
        SqlSelectBodyClause[] clauses = body.SelectBodyClauses
            .Select(clause => clause is SqlFromClause fromClause
                ? RewriteFromClauseElements(fromClause, replaceElement)
                : clause)
            .ToArray();

        return body.Copy(selectBodyClauses: clauses);
    }

    private static SqlFromClause RewriteFromClauseElements(
        SqlFromClause fromClause,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        SqlFromElement[] tables = fromClause.Tables
            .Select(table => RewriteFromElement(table, replaceElement))
            .ToArray();

        return fromClause.Copy(tables: tables);
    }

    private static SqlFromElement RewriteFromElement(
        SqlFromElement element,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // Joins recurse into both sides and derived tables into their subquery. Every other
        // element is a leaf handed to replaceElement, which decides whether to swap it.
        switch (element)
        {
            case SqlJoinedTable joinedTable:
                return joinedTable.Copy(
                    tableReference: (SqlTableReference)RewriteFromElement(
                        joinedTable.TableReference,
                        replaceElement),
                    join: RewriteJoinElement(joinedTable.Join, replaceElement));
            // A derived table whose DerivedTable is not a SqlSubQuery falls to the default branch
            // and is treated as a leaf.
            case SqlDerivedTableFactor { DerivedTable: SqlSubQuery subQuery } derivedTable:
                return derivedTable.Copy(
                    derivedTable: RewriteSubQuery(subQuery, replaceElement));
            default:
                return replaceElement(element);
        }
    }

    private static SqlJoinElement RewriteJoinElement(
        SqlJoinElement join,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // A join with no second table reference has nothing below it to rewrite.
        if (!join.TableReference2.HasValue)
        {
             return join;
        }
        
        var tableReference2 = (SqlTableReference?)RewriteFromElement(join.TableReference2.Value, replaceElement);
        return join.Copy(tableReference2: tableReference2);
    }

    private static SqlSubQuery RewriteSubQuery(
        SqlSubQuery subQuery,
        Func<SqlFromElement, SqlFromElement> replaceElement)
    {
        // The subquery body is rewritten through the same DML dispatch, so nested WITH, SELECT and
        // set operations are all reached.
        ISqlQuery query = (ISqlQuery)RewriteDmlFromElements(subQuery.QueryExpression, replaceElement);
        return subQuery.Copy(queryExpression: query);
    }
}
