/*
 * Removes CTEs whose body only re-selects the columns of one sibling CTE, and points their
 * consumers at that sibling instead. DropIdentityReprojectCtes calls TryDropAt repeatedly until a
 * full pass drops nothing. TryDropAt confirms the candidate's body is an identity projection and
 * then picks one of two rewrites. When the candidate's name appears only as table names, every
 * simple name equal to it is renamed to the upstream; otherwise each FROM factor reading it
 * becomes `upstream AS candidate`, so qualifiers still resolve. The helpers run conservative
 * checks over the other CTE bodies plus the tail statement, and any one of them can keep the
 * candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Traversal = Zenletia.Common.Visitor.Traversal;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker
{

/// <summary>
/// Has no fields, so one instance can be reused; all state lives in the list and tail statement
/// passed in.
/// </summary>
public sealed class IdentityReprojectCteRemover
{
    /// <summary>
    /// Walks the query depth-first and swaps each SqlSimpleName whose text equals oldName, ignoring
    /// case, for a new simple name carrying the old node's own comments. It does not look at where
    /// a name sits, so TryDropByRenamingSimpleNames calls it only after HasNameOutsideTablePosition
    /// reported no other use.
    /// </summary>
    public static ISqlDml RenameSimpleNames(ISqlDml query, string oldName, string newName)
    {
        ICompound root = query;
        var replacer = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlSimpleName, SqlSimpleName>(n =>
            {
                if (string.Equals(n.Name.Text, oldName, StringComparison.OrdinalIgnoreCase))
                {
                    return SqlEmit.Instance.SimpleName(newName)
                        .AddOriginalComments(n.CopyNodeComments(EmbeddedCommentsBehavior.None), context: null);
                }
                return n;
            })
        };

        replacer.Execute(ref root, Traversal.Dfs);
        // If the replaced root is not ISqlDml, the unmodified query is returned.
        return root as ISqlDml ?? query;
    }

    /// <summary>
    /// Drops every CTE that is a pure identity re-projection of another CTE in the list and
    /// points its consumers at that upstream CTE instead.
    /// </summary>
    public void DropIdentityReprojectCtes(List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes, ref ISqlStatement tailStatement)
    {
        ArgumentNullException.ThrowIfNull(allCtes);

        // A successful drop rewrites consumers and shifts indexes, so the scan restarts at index 0
        // after each one. Example: A from a base table, B = SELECT * FROM A, C = SELECT * FROM B.
        // The first pass drops B, so C now reads A; the next pass drops C; the third pass finds
        // nothing.
        bool removedAny = true;
        while (removedAny)
        {
            removedAny = false;

            for (var index = 0; index < allCtes.Count; index++)
            {
                // A shallow copy of the tuple list and the tail reference, restored if TryDropAt
                // throws partway through a rewrite.
                var snapshot = allCtes.ToList();
                var tailSnapshot = tailStatement;
                try
                {
                    if (!TryDropAt(allCtes, index, ref tailStatement))
                        continue;

                    removedAny = true;
                    // Leaves the for loop so the next while pass starts from the shifted list.
                    break;
                }
                catch (Exception)
                {
                    // Best-effort: if the remainder cannot be computed or the query cannot be
                    // rewritten, keep this CTE and try the next one.
                    allCtes.Clear();
                    allCtes.AddRange(snapshot);
                    tailStatement = tailSnapshot;
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// Returns true only after every consumer is rewritten and the candidate is removed at index.
    /// Each false return happens before any change to allCtes or tailStatement.
    /// </summary>
    private bool TryDropAt(
        List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes,
        int index,
        ref ISqlStatement tailStatement)
    {
        var candidate = allCtes[index];
        var candidateName = candidate.CommonTableExpression.QueryName.GetName(NameFormat.Raw);
        // Includes the candidate's own name; TryGetIdentityUpstream rejects a self-reference on
        // its own.
        var cteNames = CollectCteNames(allCtes);

        // A column list of its own renames the body's columns, so such a CTE is never an identity.
        if (candidate.CommonTableExpression.WithColumnNameList.HasValue
            || !TryGetIdentityUpstream(candidate.CommonTableExpression.Query, candidateName, cteNames, out var upstreamName, out var isStarBody))
        {
            return false;
        }

        // The tail statement is appended last, so the final query is checked like every other
        // consumer.
        var remainingQueries = CollectRemainingQueries(allCtes, index, tailStatement);

        // Example: for `stage_2 AS (SELECT * FROM stage_1)`, a consumer `SELECT id FROM stage_2`
        // becomes `SELECT id FROM stage_1` by plain renaming.
        if (!HasNameOutsideTablePosition(remainingQueries, candidateName))
        {
            return TryDropByRenamingSimpleNames(allCtes, index, ref tailStatement, remainingQueries, candidateName, upstreamName, isStarBody);
        }

        // Reached only when the name is used outside table positions. A mention in a literal or
        // comment blocks the drop entirely, since neither rewrite changes literal or comment text.
        if (HasLiteralOrCommentMention(remainingQueries, candidateName))
        {
            return false;
        }

        // The factor rewrite only replaces a tail that is ISqlDml.
        if (tailStatement is not ISqlDml)
        {
            return false;
        }

        // An explicit column list can be narrower than the upstream, so a consumer's `*` would
        // widen once it reads the upstream. A star body has the upstream's columns exactly and is
        // exempt.
        if (!isStarBody && ConsumerProjectsStar(remainingQueries, candidateName))
        {
            return false;
        }

        // Same reasoning for `candidate.*`, which after retargeting would expand to every upstream
        // column.
        if (!isStarBody && ConsumerProjectsQualifiedStar(remainingQueries, candidateName))
        {
            return false;
        }

        if (!TryCollectFactorsToRetarget(remainingQueries, candidateName, out var factors))
        {
            return false;
        }

        // Consumers are rewritten before RemoveAt, so index still addresses the candidate while
        // its comments are read and it is skipped.
        RetargetCollectedFactors(allCtes, index, ref tailStatement, factors, upstreamName, candidateName);
        allCtes.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// The rename path, used when the candidate's name occurs only as table names. It rewrites
    /// every other CTE body and the tail through RenameSimpleNames, then removes the candidate.
    /// </summary>
    private bool TryDropByRenamingSimpleNames(
        List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes,
        int index,
        ref ISqlStatement tailStatement,
        List<ICompound> remainingQueries,
        string candidateName,
        string upstreamName,
        bool isStarBody)
    {
        if (!isStarBody && ConsumerProjectsStar(remainingQueries, candidateName))
        {
            return false;
        }

        // With a non-star body, upstream columns the candidate did not project would enter a
        // join's scope after the rename. An unqualified column could then bind to a different
        // table or turn ambiguous.
        if (!isStarBody && ConsumerJoinsWithBareColumn(remainingQueries, candidateName))
        {
            return false;
        }

        // Prefer CTE consumers first so column-list CTEs and SELECT internals keep
        // their original comments; the tail statement must never absorb the
        // candidate's comments before a consumer does.
        if (tailStatement is not ISqlDml tailDml)
        {
            return false;
        }

        // Copied once from the candidate's body and handed to at most one rewritten query, through
        // the shared commentsCopied flag.
        var commentsToTransfer = allCtes[index].CommonTableExpression.Query.CopyNodeComments();
        var commentsCopied = false;
        // Runs before RemoveAt, so consumer indexes stay aligned. Every other CTE goes through the
        // rename, even one that never reads the candidate.
        for (var consumerIndex = 0; consumerIndex < allCtes.Count; consumerIndex++)
        {
            if (consumerIndex == index)
                continue;

            var (consumerCte, consumerContext) = allCtes[consumerIndex];
            var consumerQuery = consumerCte.Query;
            var rewrittenConsumer = RenameSimpleNames(consumerQuery, candidateName, upstreamName);
            rewrittenConsumer = WithDroppedQueryComments(
                rewrittenConsumer, consumerQuery, candidateName, commentsToTransfer, ref commentsCopied);
            allCtes[consumerIndex] = (
                consumerCte.Copy(query: rewrittenConsumer),
                consumerContext);
        }

        // The tail is handled after all CTEs, so it receives the comments only when no consumer
        // CTE reads the candidate in a FROM.
        tailStatement = WithDroppedQueryComments(
            RenameSimpleNames(tailDml, candidateName, upstreamName), tailDml, candidateName,
            commentsToTransfer, ref commentsCopied);
        allCtes.RemoveAt(index);
        return true;
    }

    /// <summary>
    /// Flags any select, nested ones included, that has two or more direct FROM factors, one naming
    /// the candidate, and an unqualified column. Example: `SELECT id FROM stage_2 JOIN orders ON
    /// ...` is flagged, but `SELECT s.id FROM stage_2 s JOIN orders o ON s.k = o.k` is not.
    /// </summary>
    private static bool ConsumerJoinsWithBareColumn(IReadOnlyList<ICompound> remainingQueries, string candidateName)
    {
        foreach (var select in CollectSelects(remainingQueries))
        {
            var fromFactors = CollectFactors(select);
            if (fromFactors.Count >= 2
                && fromFactors.Any(f => NamesMatch(f.TableOrQuery.GetName(NameFormat.Raw), candidateName))
                && SelectHasUnqualifiedColumn(select, fromFactors))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks every select scope separately and returns false at the first one whose use of the
    /// candidate a factor rewrite could not keep. On true, factors holds every direct FROM factor
    /// naming the candidate across all remaining queries.
    /// </summary>
    private static bool TryCollectFactorsToRetarget(
        IReadOnlyList<ICompound> remainingQueries,
        string candidateName,
        out HashSet<SqlTableOrQueryFactor> factors)
    {
        // Keyed by reference, because RetargetFactorsInQuery must find these exact nodes again.
        // The consumers are not rewritten between collection and retargeting.
        factors = new HashSet<SqlTableOrQueryFactor>(ReferenceEqualityComparer.Instance);
        foreach (var select in CollectSelects(remainingQueries))
        {
            var fromFactors = CollectFactors(select);
            var candidateFactors = new List<SqlTableOrQueryFactor>();
            var aliasShadowsCandidate = false;
            foreach (var factor in fromFactors)
            {
                var name = factor.TableOrQuery.GetName(NameFormat.Raw);
                var alias = FactorAliasText(factor);
                if (NamesMatch(name, candidateName))
                {
                    candidateFactors.Add(factor);
                }
                else if (alias is not null && NamesMatch(alias, candidateName))
                {
                    // Example: `FROM orders AS stage_2` makes `stage_2.` qualifiers in this select
                    // refer to orders.
                    aliasShadowsCandidate = true;
                }
            }

            // A select that reads no candidate factor and whose only use of the name is another
            // factor's alias is left alone.
            if (aliasShadowsCandidate && candidateFactors.Count == 0)
                continue;

            if (candidateFactors.Count == 0)
            {
                // Without a candidate factor of its own, any identifier with the name in this
                // select's scope, such as a qualifier reaching an outer select, rejects the whole
                // drop.
                if (SelectUsesName(select, candidateName))
                    return false;

                continue;
            }

            // Every other use must be the left side of a qualified reference like `stage_2.id`.
            // Such a reference still resolves once the factor carries the alias stage_2.
            if (!SelectUsesNameOnlyAsQualifier(select, candidateName, candidateFactors))
                return false;

            foreach (var factor in candidateFactors)
            {
                var alias = FactorAliasText(factor);
                // A factor with some other alias, e.g. `stage_2 AS s`, rejects the drop. Only
                // unaliased or self-aliased factors are taken, matching how RetargetFactorsInQuery
                // keeps or adds the alias.
                if (alias is not null && !NamesMatch(alias, candidateName))
                    return false;

                // Example: `FROM stage_2 JOIN stage_2 ON ...` would leave two factors aliased
                // stage_2 after retargeting.
                if (RetargetWouldCollide(fromFactors, factor, candidateName))
                    return false;
            }

            // Same join rule as ConsumerJoinsWithBareColumn, applied here regardless of the body's
            // shape.
            if (fromFactors.Count >= 2 && SelectHasUnqualifiedColumn(select, fromFactors))
                return false;

            foreach (var factor in candidateFactors)
            {
                factors.Add(factor);
            }
        }

        return true;
    }

    /// <summary>
    /// Mirrors the renaming loop, but the replacer touches only factors in the collected set and
    /// leaves all other factors as they are.
    /// </summary>
    private static void RetargetCollectedFactors(
        List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes,
        int index,
        ref ISqlStatement tailStatement,
        HashSet<SqlTableOrQueryFactor> factors,
        string upstreamName,
        string candidateName)
    {
        var commentsToTransfer = allCtes[index].CommonTableExpression.Query.CopyNodeComments();
        var commentsCopied = false;
        for (var consumerIndex = 0; consumerIndex < allCtes.Count; consumerIndex++)
        {
            if (consumerIndex == index)
                continue;

            var (consumerCte, consumerContext) = allCtes[consumerIndex];
            var consumerQuery = consumerCte.Query;
            var rewrittenConsumer = WithDroppedQueryComments(
                RetargetFactorsInQuery(consumerQuery, factors, upstreamName, candidateName),
                consumerQuery, candidateName, commentsToTransfer, ref commentsCopied);
            allCtes[consumerIndex] = (
                consumerCte.Copy(query: rewrittenConsumer),
                consumerContext);
        }

        // TryDropAt has already required an ISqlDml tail before calling this.
        if (tailStatement is ISqlDml tailDml)
        {
            tailStatement = WithDroppedQueryComments(
                RetargetFactorsInQuery(tailDml, factors, upstreamName, candidateName), tailDml, candidateName,
                commentsToTransfer, ref commentsCopied);
        }
    }

    /// <summary>
    /// Replaces each factor from the set with one that reads upstreamName and uses the candidate's
    /// name as its correlation name. For example, `FROM stage_2` becomes `FROM stage_1 AS stage_2`,
    /// so `stage_2.id` still resolves.
    /// </summary>
    private static ISqlDml RetargetFactorsInQuery(
        ISqlDml query,
        ISet<SqlTableOrQueryFactor> factors,
        string upstreamName,
        string candidateName)
    {
        ICompound root = query;
        var replacer = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlTableOrQueryFactor, SqlTableOrQueryFactor>(factor =>
            {
                if (!factors.Contains(factor))
                    return factor;

                ISqlTableFactorOption[] options;
                var alias = FactorAliasText(factor);
                // A factor already aliased with the candidate's name keeps its options. Otherwise
                // the alias is appended after the existing options.
                if (alias is not null && NamesMatch(alias, candidateName))
                {
                    options = factor.Options.ToArray();
                }
                else
                {
                    var correlationName = SqlEmit.Instance.AsCorrelationName(true, SqlEmit.Instance.SimpleName(candidateName), default);
                    options = [.. factor.Options, correlationName];
                }

                // Comments on the old table name are preferred; the factor's own comments are used
                // only when that copy is null.
                var comments = factor.TableOrQuery.CopyNodeComments(EmbeddedCommentsBehavior.None)
                               ?? factor.CopyNodeComments(EmbeddedCommentsBehavior.None);
                var upstream = SqlEmit.Instance.SimpleName(upstreamName)
                    .AddOriginalComments(comments, context: null);
                return SqlEmit.Instance.TableOrQueryFactor(upstream, options);
            })
        };

        replacer.Execute(ref root, Traversal.Dfs);
        return root as ISqlDml ?? query;
    }

    /// <summary>
    /// Adds the dropped CTE's comments to the first rewritten query whose original form reads the
    /// candidate in a FROM. copied is shared by ref across one drop's calls, so later consumers and
    /// the tail get nothing.
    /// </summary>
    private static ISqlDml WithDroppedQueryComments(
        ISqlDml rewritten,
        ICompound originalQuery,
        string candidateName,
        Dictionary<CommentPos, List<IComment>>? comments,
        ref bool copied)
    {
        // originalQuery is tested rather than the rewrite, since the rewrite no longer names the
        // candidate in its FROM clauses.
        if (copied || comments is null || !QueryNamesTable(originalQuery, candidateName))
        {
            return rewritten;
        }

        copied = true;
        return rewritten.AddOriginalComments(comments);
    }

    /// <summary>
    /// Looks at every select inside the query, nested ones included.
    /// </summary>
    private static bool QueryNamesTable(ICompound query, string cteName)
    {
        foreach (var select in CollectSelects(new[] { query }))
        {
            if (SelectFromNamesTable(select, cteName))
            {
                return true;
            }
        }

        return false;
    }

    private static HashSet<string> CollectCteNames(List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (cte, _) in allCtes)
        {
            names.Add(cte.QueryName.GetName(NameFormat.Raw));
        }

        return names;
    }

    private static List<ICompound> CollectRemainingQueries(
        List<(SqlCommonTableExpression CommonTableExpression, CteTransformationContext Context)> allCtes,
        int skipIndex,
        ISqlStatement tailStatement)
    {
        var queries = new List<ICompound>();
        for (var index = 0; index < allCtes.Count; index++)
        {
            if (index == skipIndex)
                continue;

            queries.Add(allCtes[index].CommonTableExpression.Query);
        }

        queries.Add(tailStatement);
        return queries;
    }

    /// <summary>
    /// Accepts only `SELECT &lt;identity columns&gt; FROM &lt;sibling CTE&gt;`: a SqlSelect without
    /// start options, whose only body clause is the FROM, with exactly one plain table factor. Any
    /// further body clause rejects it.
    /// </summary>
    private static bool TryGetIdentityUpstream(ISqlDml? query, string candidateName, IReadOnlySet<string> siblingNames, out string upstreamName, out bool isStarBody)
    {
        upstreamName = string.Empty;
        isStarBody = false;

        if (query is not SqlSelect select || select.SelectBody.StartOptions.Count > 0)
            return false;

        if (select.SelectBody.SelectBodyClauses is not { Count: 1 } clauses || clauses[0] is not SqlFromClause fromClause)
            return false;

        if (fromClause.Tables.Count != 1 || fromClause.Tables[0] is not SqlTableOrQueryFactor factor)
            return false;

        var upstream = factor.TableOrQuery.GetName(NameFormat.Raw);
        if (string.IsNullOrEmpty(upstream) || string.Equals(upstream, candidateName, StringComparison.OrdinalIgnoreCase))
            return false;

        // A base table is never an upstream; only a CTE in the list, compared ignoring case.
        if (!siblingNames.Contains(upstream))
            return false;

        if (!TryClassifyIdentityProjection(select, out isStarBody))
            return false;

        upstreamName = upstream;
        return true;
    }

    /// <summary>
    /// Example: `SELECT *` sets isStarBody; `SELECT id, name AS name` is a non-star identity.
    /// `SELECT id AS key`, `SELECT id AS ID`, `SELECT *, id` and `SELECT id + 1` all return false.
    /// </summary>
    private static bool TryClassifyIdentityProjection(SqlSelect select, out bool isStarBody)
    {
        isStarBody = false;
        var columns = select.SelectBody.Columns;
        if (columns.Count == 1 && columns[0] is SqlSingleNameExpr starExpr && IsSelectAll(starExpr))
        {
            isStarBody = true;
            return true;
        }

        foreach (var column in columns)
        {
            if (column is not SqlSingleNameExpr nameExpr)
            {
                if (column is not SqlExprAlias alias)
                    return false;

                if (alias.Expr is not SqlSingleNameExpr aliasedName)
                    return false;

                if (IsSelectAll(aliasedName))
                    return false;

                // An alias node with no alias is treated as the bare name.
                if (!alias.Alias.HasValue)
                    continue;

                var aliasText = alias.Alias.Value.Name.GetName(NameFormat.Raw);
                // Compared ordinally, so an alias differing only in case counts as a rename.
                if (string.IsNullOrEmpty(aliasText) || !string.Equals(aliasText, aliasedName.Name.Text, StringComparison.Ordinal))
                    return false;

                continue;
            }

            if (!IsSelectAll(nameExpr))
                continue;
            return false;
        }

        // An empty column list is not an identity.
        return columns.Count > 0;
    }

    private static bool IsSelectAll(SqlSingleNameExpr name) => name.Name.Text == "*";

    /// <summary>
    /// True when an identifier with the CTE name appears in a remaining query outside a table position,
    /// or when a literal or an attached comment mentions the CTE name.
    /// </summary>
    internal static bool HasNameOutsideTablePosition(IReadOnlyList<ICompound> remainingQueries, string cteName)
        => HasIdentOutsideTablePosition(remainingQueries, cteName)
           || HasLiteralOrCommentMention(remainingQueries, cteName);

    /// <summary>
    /// First collects by reference every identifier inside a table factor naming the CTE, then
    /// flags any other identifier with that text, ignoring case. Example: in `SELECT stage_2.id
    /// FROM stage_2`, the FROM identifier is allowed and the qualifier is not, so the result is
    /// true.
    /// </summary>
    private static bool HasIdentOutsideTablePosition(IReadOnlyList<ICompound> remainingQueries, string cteName)
    {
        var allowedIdents = new HashSet<SqlIdent>(ReferenceEqualityComparer.Instance);
        foreach (var query in remainingQueries)
        {
            CollectTableNameIdents(query, cteName, allowedIdents);
        }

        var foundOutside = false;
        var spec = Spec.New<SqlIdent>(ident =>
        {
            if (string.Equals(ident.Text, cteName, StringComparison.OrdinalIgnoreCase) && !allowedIdents.Contains(ident))
            {
                foundOutside = true;
            }
        });

        var searcher = new Searcher { Spec = spec };
        foreach (var query in remainingQueries)
        {
            searcher.Execute(query);
        }

        return foundOutside;
    }

    /// <summary>
    /// One visitor built with | checks literal values and the comments attached to each node.
    /// Literals are compared unquoted and count JSON keys, while comments skip them.
    /// </summary>
    private static bool HasLiteralOrCommentMention(IReadOnlyList<ICompound> remainingQueries, string cteName)
    {
        var found = false;
        var spec = Spec.New<SqlLiteralExpr>(literal =>
        {
            var text = literal.GetLiteral(LiteralFormat.Unquoted);
            if (text is not null && TextMentionsName(text, cteName, skipJsonKeys: false))
                found = true;
        })
            | Spec.New<ICompound>(compound =>
            {
                if (AttachedCommentsMentionName(compound, cteName))
                    found = true;
            });

        var searcher = new Searcher { Spec = spec };
        foreach (var query in remainingQueries)
        {
            searcher.Execute(query);
        }

        return found;
    }

    private static List<SqlSelect> CollectSelects(IReadOnlyList<ICompound> remainingQueries)
    {
        var selects = new List<SqlSelect>();
        var spec = Spec.New<SqlSelect>(select => selects.Add(select));
        var searcher = new Searcher { Spec = spec };
        foreach (var query in remainingQueries)
        {
            searcher.Execute(query);
        }

        return selects;
    }

    /// <summary>
    /// Table factors declared directly in the select's own FROM clause. Scoped through the
    /// enclosing select so CTEs nested inside the select's tables do not leak in.
    /// </summary>
    private static List<SqlTableOrQueryFactor> CollectFactors(SqlSelect select)
    {
        var factors = new List<SqlTableOrQueryFactor>();
        if (select.SelectBody.FromClause is null)
            return factors;

        // Parent tracking lets the callback find each factor's enclosing select.
        var ctx = new SearchState();
        ctx.EnableParentTracking();

        var spec = Spec.New<SqlTableOrQueryFactor, SearchState>((factor, context) =>
        {
            var enclosing = EnclosingSelect(context);
            // A factor inside a subquery in this FROM belongs to that subquery's select and is
            // left out.
            if (enclosing is not null && ReferenceEquals(enclosing, select))
                factors.Add(factor);
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(select, Traversal.Dfs, ctx);
        return factors;
    }

    /// <summary>
    /// Returns the first SqlSelect that GetParents yields, or null. The scoping checks in this
    /// class treat that select as the node's own scope.
    /// </summary>
    private static SqlSelect? EnclosingSelect(SearchState ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            if (parent is SqlSelect select)
                return select;
        }

        return null;
    }

    private static string? FactorAliasText(SqlTableOrQueryFactor factor)
    {
        var alias = factor.GetTableAlias();
        return alias?.GetName(NameFormat.Raw);
    }

    private static bool NamesMatch(string left, string right) =>
        string.Equals(left, right, StringComparison.OrdinalIgnoreCase);

    /// <summary>True when an identifier equal to the CTE name belongs to the select's own expressions (not a nested select).</summary>
    private static bool SelectUsesName(SqlSelect select, string candidateName)
    {
        var found = false;
        var ctx = new SearchState();
        ctx.EnableParentTracking();

        var spec = Spec.New<SqlIdent, SearchState>((ident, context) =>
        {
            if (!NamesMatch(ident.Text, candidateName))
                return;

            var enclosing = EnclosingSelect(context);
            if (enclosing is not null && ReferenceEquals(enclosing, select))
                found = true;
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(select, Traversal.Dfs, ctx);
        return found;
    }

    /// <summary>
    /// True when every CTE-named identifier in the select, other than those of the candidate factors
    /// themselves (their name or alias), is the qualifier of a qualified reference.
    /// </summary>
    private static bool SelectUsesNameOnlyAsQualifier(
        SqlSelect select,
        string candidateName,
        IReadOnlyList<SqlTableOrQueryFactor> candidateFactors)
    {
        // Identifiers forming the candidate factors' own table name or alias are exempt.
        var allowedIdents = new HashSet<SqlIdent>(ReferenceEqualityComparer.Instance);
        foreach (var factor in candidateFactors)
        {
            CollectMatchingIdents(factor.TableOrQuery, candidateName, allowedIdents);
            var alias = factor.GetOption<SqlAsCorrelationName>();
            if (alias is not null)
            {
                CollectMatchingIdents(alias, candidateName, allowedIdents);
            }
        }

        var disallowed = false;
        var ctx = new SearchState();
        ctx.EnableParentTracking();

        var spec = Spec.New<SqlIdent, SearchState>((ident, context) =>
        {
            if (!NamesMatch(ident.Text, candidateName) || allowedIdents.Contains(ident))
                return;

            var enclosing = EnclosingSelect(context);
            // Identifiers in nested selects are left to those selects, which CollectSelects also
            // returns.
            if (enclosing is null || !ReferenceEquals(enclosing, select))
                return;

            if (!IsQualifierPrefixIdent(context))
            {
                disallowed = true;
            }
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(select, Traversal.Dfs, ctx);
        return !disallowed;
    }

    private static void CollectMatchingIdents(ICompound root, string candidateName, ISet<SqlIdent> allowedIdents)
    {
        var spec = Spec.New<SqlIdent>(ident =>
        {
            if (NamesMatch(ident.Text, candidateName))
                allowedIdents.Add(ident);
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(root);
    }

    /// <summary>
    /// Succeeds when an ancestor is a qualified name whose left part, or a member access whose
    /// owner, is itself an ancestor. Example: in `stage_2.id`, stage_2 lies under the left part and
    /// passes; in `t.stage_2` it lies under the right part and fails.
    /// </summary>
    private static bool IsQualifierPrefixIdent(SearchState ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            switch (parent)
            {
                case SqlQualifiedNameExprBase qualified when ParentContains(ctx, qualified.GetLeftPart()):
                    return true;
                case SqlMemberAccessExpr member:
                {
                    if (member.Owner is { } owner && ParentContains(ctx, owner))
                        return true;
                    break;
                }
            }
        }

        return false;
    }

    private static bool ParentContains(SearchState ctx, ICompound root)
    {
        foreach (var parent in ctx.GetParents())
        {
            if (ReferenceEquals(parent, root))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Another factor in the same FROM that already uses the candidate's name, as table or alias,
    /// would clash with the alias the retarget gives this one.
    /// </summary>
    private static bool RetargetWouldCollide(
        IReadOnlyList<SqlTableOrQueryFactor> fromFactors,
        SqlTableOrQueryFactor candidateFactor,
        string candidateName)
    {
        foreach (var factor in fromFactors)
        {
            if (ReferenceEquals(factor, candidateFactor))
                continue;

            var name = factor.TableOrQuery.GetName(NameFormat.Raw);
            var alias = FactorAliasText(factor);
            if (NamesMatch(name, candidateName) || (alias is not null && NamesMatch(alias, candidateName)))
                return true;
        }

        return false;
    }

    /// <summary>True when the select uses an unqualified column reference (not `*`, not a function).</summary>
    private static bool SelectHasUnqualifiedColumn(SqlSelect select, IReadOnlyList<SqlTableOrQueryFactor> fromFactors)
    {
        var found = false;
        var ctx = new SearchState();
        ctx.EnableParentTracking();

        var spec = Spec.New<SqlSingleNameExpr, SearchState>((name, context) =>
        {
            if (!IsUnqualifiedColumnReference(name, select, fromFactors, context))
                return;

            found = true;
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(select, Traversal.Dfs, ctx);
        return found;
    }

    /// <summary>
    /// A bare name is a column reference when it is not `*`, is not a factor/alias/function reference
    /// itself, and does not name a FROM table or its alias.
    /// </summary>
    private static bool IsUnqualifiedColumnReference(
        SqlSingleNameExpr name,
        SqlSelect select,
        IReadOnlyList<SqlTableOrQueryFactor> fromFactors,
        SearchState ctx)
    {
        if (IsSelectAll(name))
            return false;

        var enclosing = EnclosingSelect(ctx);
        if (enclosing is null || !ReferenceEquals(enclosing, select))
            return false;

        // The walk stops at the first argument node, so a bare name passed to a function still
        // counts as a column. Meeting a function node first marks the name as the function's own
        // name.
        foreach (var parent in ctx.GetParents())
        {
            if (parent is SqlTableOrQueryFactor or SqlAsCorrelationName or SqlQualifiedNameExprBase or SqlMemberAccessExpr)
                return false;

            if (parent is SqlArgumentBase)
                break;

            if (parent is SqlFunctionExpr)
                return false;
        }

        // A bare name equal to a FROM table or its alias is a relation reference, not a column.
        foreach (var factor in fromFactors)
        {
            if (NamesMatch(factor.TableOrQuery.GetName(NameFormat.Raw), name.Name.Text))
                return false;

            var alias = FactorAliasText(factor);
            if (alias is not null && NamesMatch(alias, name.Name.Text))
                return false;
        }

        return true;
    }

    /// <summary>
    /// True when any select reading from the candidate relation projects its qualified star
    /// (e.g. `stage_1.*`).
    /// </summary>
    private static bool ConsumerProjectsQualifiedStar(IReadOnlyList<ICompound> remainingQueries, string cteName)
    {
        var found = false;
        var spec = Spec.New<SqlSelect>(select =>
        {
            if (!SelectFromNamesTable(select, cteName))
                return;

            foreach (var column in select.SelectBody.Columns)
            {
                if (IsQualifiedStarColumn(column, cteName))
                    found = true;
            }
        });

        var searcher = new Searcher { Spec = spec };
        foreach (var query in remainingQueries)
        {
            searcher.Execute(query);
        }

        return found;
    }

    /// <summary>
    /// Recognises `cte.*` either as a qualified name or as a member access, optionally under an
    /// alias node. The qualifier match ignores case; the `*` test is exact.
    /// </summary>
    private static bool IsQualifiedStarColumn(SqlExpr column, string cteName)
    {
        var expr = column;
        if (column is SqlExprAlias alias)
        {
            expr = alias.Expr;
        }

        if (expr is SqlQualifiedNameExprBase qualified
            && NamesMatch(qualified.GetLeftPart().GetName(NameFormat.Raw), cteName)
            && qualified.GetRightPart().GetName(NameFormat.Raw) == "*")
        {
            return true;
        }

        if (expr is SqlMemberAccessExpr member
            && member.Owner is SqlSingleNameExpr owner
            && NamesMatch(owner.Name.Text, cteName)
            && member.Member.Name.Text == "*")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the Before, Right and PendingLeft comment slots on both the start and end of the
    /// node.
    /// </summary>
    private static bool AttachedCommentsMentionName(ICompound compound, string cteName)
    {
        return SequenceMentionsName(compound.GetStart()[CommentPos.Before], cteName)
               || SequenceMentionsName(compound.GetStart()[CommentPos.Right], cteName)
               || SequenceMentionsName(compound.GetStart()[CommentPos.PendingLeft], cteName)
               || SequenceMentionsName(compound.GetEnd()[CommentPos.Before], cteName)
               || SequenceMentionsName(compound.GetEnd()[CommentPos.Right], cteName)
               || SequenceMentionsName(compound.GetEnd()[CommentPos.PendingLeft], cteName);
    }

    private static bool SequenceMentionsName(Sequence<IComment>? comments, string cteName)
    {
        if (comments is null)
            return false;

        foreach (var comment in comments)
        {
            if (CommentMentionsName(comment, cteName))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Line comments are checked as one text and block comments line by line; any other comment
    /// kind never counts.
    /// </summary>
    private static bool CommentMentionsName(IComment comment, string cteName)
    {
        switch (comment)
        {
            case LineComment lineComment:
                return TextMentionsName(lineComment.Text, cteName, skipJsonKeys: true);
            case BlockComment blockComment:
                foreach (var line in blockComment.Lines)
                {
                    if (TextMentionsName(line, cteName, skipJsonKeys: true))
                        return true;
                }

                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Finds the name as a whole word, ignoring case, where letters, digits and underscore are word
    /// characters. Example: `from stage_2x` is skipped because x follows. With skipJsonKeys, a hit
    /// written as `"stage_2":` is ignored.
    /// </summary>
    private static bool TextMentionsName(string text, string cteName, bool skipJsonKeys)
    {
        var index = 0;
        while (true)
        {
            index = text.IndexOf(cteName, index, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
                return false;

            var end = index + cteName.Length;
            var boundedBefore = index == 0 || !IsIdentifierChar(text[index - 1]);
            var boundedAfter = end >= text.Length || !IsIdentifierChar(text[end]);
            var isJsonKey = index > 0 && text[index - 1] == '"' && end < text.Length && text[end] == '"'
                            && end + 1 < text.Length && text[end + 1] == ':';

            if (boundedBefore && boundedAfter && !(skipJsonKeys && isJsonKey))
                return true;

            // Advancing by one rather than by the name's length keeps overlapping later hits
            // reachable.
            index++;
        }
    }

    private static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_';

    /// <summary>
    /// These identifiers are the table positions that HasIdentOutsideTablePosition allows.
    /// </summary>
    private static void CollectTableNameIdents(ICompound query, string cteName, ISet<SqlIdent> allowedIdents)
    {
        var spec = Spec.New<SqlTableOrQueryFactor>(factor =>
        {
            if (!string.Equals(factor.TableOrQuery.GetName(NameFormat.Raw), cteName, StringComparison.OrdinalIgnoreCase))
                return;

            var nameSpec = Spec.New<SqlIdent>(ident => allowedIdents.Add(ident));
            var nameSearcher = new Searcher { Spec = nameSpec };
            nameSearcher.Execute(factor.TableOrQuery);
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(query);
    }

    /// <summary>
    /// Flags a select whose list has a bare `*` and whose FROM names the CTE.
    /// </summary>
    private static bool ConsumerProjectsStar(IReadOnlyList<ICompound> remainingQueries, string cteName)
    {
        var found = false;
        var spec = Spec.New<SqlSelect>(select =>
        {
            if (!SelectListContainsStar(select) || !SelectFromNamesTable(select, cteName))
                return;

            found = true;
        });

        var searcher = new Searcher { Spec = spec };
        foreach (var query in remainingQueries)
        {
            searcher.Execute(query);
        }

        return found;
    }

    private static bool SelectListContainsStar(SqlSelect select)
    {
        foreach (var column in select.SelectBody.Columns)
        {
            if (column is SqlSingleNameExpr starExpr && IsSelectAll(starExpr))
                return true;

            if (column is SqlExprAlias alias
                && alias.Expr is SqlSingleNameExpr nameExpr
                && IsSelectAll(nameExpr))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike CollectFactors, this search is not scoped to the select. A factor anywhere under the
    /// FROM clause, including inside a derived table, matches.
    /// </summary>
    private static bool SelectFromNamesTable(SqlSelect select, string cteName)
    {
        var fromClause = select.SelectBody.FromClause;
        if (fromClause is null)
            return false;

        var found = false;
        var spec = Spec.New<SqlTableOrQueryFactor>(factor =>
        {
            if (string.Equals(factor.TableOrQuery.GetName(NameFormat.Raw), cteName, StringComparison.OrdinalIgnoreCase))
                found = true;
        });

        var searcher = new Searcher { Spec = spec };
        searcher.Execute(fromClause);
        return found;
    }
}
}
