using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Shrinks the CTE chain of a generated model. <see cref="MergePassthroughCtes"/> inlines a CTE that is just a pass-through:
/// a single-table <c>SELECT</c> over another CTE whose columns are bare or renamed flat columns. The CTE's columns are
/// substituted into each single-table consumer and the CTE is dropped. The merge repeats until no more merges apply, so a
/// rename can chain through intermediate aliases. <see cref="StripRedundantIdentityAliases"/> removes aliases that repeat the
/// column name, and <see cref="FoldPassthroughTail"/> folds the trailing pass-through statement into the CTE it reads.
/// </summary>
public sealed class PassthroughCteMerger
{
    #region Fold the final pass-through into the CTE above it

    /// <summary>
    /// Removes the trailing pass-through <c>SELECT</c> from a DML model when it only renames or reorders the final
    /// CTE. The folded select returns the caller's requested output names while the CTE body keeps
    /// its internal column names.
    /// </summary>
    public void FoldPassthroughTail(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes,
        ref ISqlStatement tailStatement)
    {
        ArgumentNullException.ThrowIfNull(allCtes);

        // Folding only shrinks the output. Any exception leaves the statement and list in the
        // state reached by the last completed fold.
        try
        {
            // Each fold removes one CTE and makes its body the new tail, so the loop can collapse
            // a chain of pass-throughs. It stops when the new tail no longer qualifies.
            while (TryFoldTail(allCtes, tailStatement, out var index, out var folded))
            {
                tailStatement = folded;
                // The CTE is removed only after the tail has been replaced, and TryFoldTail has
                // already checked that no other CTE reads it.
                allCtes.RemoveAt(index);
            }
        }
        catch (Exception)
        {
            // On any failure keep the original statement.
        }
    }

    private static bool TryFoldTail(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes,
        ISqlStatement tailStatement,
        out int index,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlSelect? folded)
    {
        index = -1;
        folded = null;

        // The tail must be a plain SELECT from exactly one CTE, with no DISTINCT or other start
        // option, no WHERE or other clause, only an AS correlation, and no comments, since its
        // comments would have nowhere to go.
        if (tailStatement is not SqlSelect tail
            || tail.SelectBody.StartOptions.Count > 0
            || tail.SelectBody.SelectBodyClauses is not { Count: 1 } tailClauses
            || tailClauses[0] is not SqlFromClause tailFrom
            || tailFrom.Tables.Count != 1
            || tailFrom.Tables[0] is not SqlTableOrQueryFactor tailFactor
            || !tailFactor.Options.All(option => option is SqlAsCorrelationName)
            || HasComments(tail))
            return false;

        var cteName = tailFactor.TableOrQuery?.GetName(NameFormat.Destination);
        if (string.IsNullOrEmpty(cteName))
            return false;

        // CTE names are compared case-insensitively, which matches the other lookups in this
        // class.
        index = allCtes.FindIndex(pair => string.Equals(pair.Cte.QueryName.GetName(NameFormat.Destination), cteName, StringComparison.OrdinalIgnoreCase));
        if (index < 0)
            return false;

        // A tail column may be qualified either with the CTE name or with its correlation name.
        var correlationName = tailFactor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value
            ?.GetName(NameFormat.Destination);
        // Duplicate output names in the tail would collapse into one column of the folded select.
        if (!TryCollectTailColumns(tail, cteName!, correlationName, out var pairs) || HasDuplicateOutputNames(tail))
            return false;

        var foldIndex = index;
        var remainingQueries = allCtes
            .Where((_, i) => i != foldIndex)
            .Select(pair => (ICompound)pair.Cte.Query)
            .ToList();

        // The folded CTE must not be read by any other CTE, whether as a table or by name
        // elsewhere, because removing it would leave those references unbound.
        if (remainingQueries.Any(query => CountTableFactorsNamed(query, cteName!) > 0) ||
            IdentityReprojectCteRemover.HasNameOutsideTablePosition(remainingQueries, cteName!))
            return false;

        var upstreamCte = allCtes[index].Cte;
        // WITH RECURSIVE, a column name list, SEARCH or CYCLE change what the CTE's columns are
        // called or how rows are produced, so only a plain CTE body can be lifted. Comments on the
        // CTE wrapper itself would be lost.
        if (upstreamCte.Query is not SqlSelect upstreamQuery ||
            upstreamCte.Recursive.HasValue ||
            upstreamCte.WithColumnNameList.HasValue ||
            upstreamCte.Search.HasValue ||
            upstreamCte.Cycle.HasValue ||
            HasCommentsOutside(upstreamCte, upstreamCte.Query))
            return false;

        var foldedColumns = BuildFoldedColumns(upstreamQuery, pairs);
        if (foldedColumns is null)
            return false;

        // The upstream keeps its FROM and other clauses; only its select list changes to the
        // tail's columns and names.
        folded = upstreamQuery.Copy(selectBody: upstreamQuery.SelectBody.Copy(columns: foldedColumns));
        return true;
    }

    private static bool TryCollectTailColumns(
        SqlSelect tail,
        string cteName,
        string? correlationName,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<(string InnerName, string OutputName)>? pairs)
    {
        pairs = new List<(string InnerName, string OutputName)>();
        var innerNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var column in tail.SelectBody.Columns)
        {
            var expression = column is ISqlColumnAlias aliasedColumn ? aliasedColumn.GetExpression() : column;
            string? innerName = expression switch
            {
                ISqlSingleNameExpr name when !IsSelectAll(name) => name.GetName(NameFormat.Destination),
                SqlMemberAccessExpr { Owner: ISqlSingleNameExpr owner } member
                    when IsTailQualifier(owner.GetName(NameFormat.Destination), cteName, correlationName) => member.Member.Name.Text,
                ISqlQualifiedName qualified when IsTailQualifier(qualified.GetLeftPart().GetName(NameFormat.Destination), cteName, correlationName)
                    => qualified.GetRightPart().GetName(NameFormat.Destination),
                _ => null,
            };

            var outputName = GetOutputName(column);
            // A duplicate inner name means the tail projects one upstream column twice. One
            // select-list entry cannot carry two names, so the fold is refused.
            if (string.IsNullOrEmpty(innerName) || string.IsNullOrEmpty(outputName) || !innerNames.Add(innerName!))
            {
                pairs = null;
                return false;
            }

            pairs.Add((innerName!, outputName));
        }

        // An empty select list yields no pairs and is treated as not foldable.
        return pairs.Count > 0;
    }

    private static bool IsTailQualifier(string qualifier, string cteName, string? correlationName)
    {
        return string.Equals(qualifier, cteName, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(qualifier, correlationName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool HasCommentsOutside(ICompound node, ICompound inner)
    {
        // Atoms are compared by reference, so equal-looking tokens in the wrapper are not mistaken
        // for ones inside the inner node.
        var innerAtoms = new HashSet<Atom>(inner.DescendentAtoms(), ReferenceEqualityComparer.Instance);
        return node.DescendentAtoms().Any(atom => atom.HasComments && !innerAtoms.Contains(atom));
    }

    private static Sequence<SqlExpr, SqlComma>? BuildFoldedColumns(
        SqlSelect upstream,
        List<(string InnerName, string OutputName)> pairs)
    {
        // Any clause beyond FROM, WHERE, ORDER BY, LIMIT, OFFSET or FETCH (GROUP BY, HAVING and
        // the like) or any start option such as DISTINCT makes the result depend on the whole
        // select list, so dropping or reordering columns could change the rows.
        var hasOuterOrdering = upstream.SelectBody.StartOptions.Count > 0 ||
            upstream.SelectBody.SelectBodyClauses.Any(clause => clause is not (SqlFromClause or SqlWhereClause or SqlOrderBy
                or SqlLimitClause or SqlResultOffsetClause or SqlFetchFirstClause));
        // A literal in ORDER BY or GROUP BY refers to a column position. Reordering or dropping
        // columns would make it refer to a different column.
        if (HasPositionalReference(upstream))
            return null;

        if (SelectListIsOnlyStar(upstream))
        {
            // Expanding a star into named columns is only done over a single plain table with no
            // clause that depends on the select list. Otherwise the star's columns cannot be named
            // from here.
            if (hasOuterOrdering ||
                upstream.SelectBody.FromClause is not { Tables: { Count: 1 } upstreamTables } ||
                upstreamTables[0] is not SqlTableFactor)
                return null;

            return pairs.Select(pair => RestoreOutputName(SqlEmit.Instance.SingleNameExpr(pair.InnerName), pair.OutputName)).ToList();
        }

        // With such clauses present, every upstream column must be kept. For example, a DISTINCT
        // over three columns folded to two columns could return fewer rows.
        if (HasDuplicateOutputNames(upstream) || (hasOuterOrdering && pairs.Count != upstream.SelectBody.Columns.Count))
            return null;

        var columns = upstream.SelectBody.Columns!;
        // Keyed by the tail's inner name, which must match an upstream output name.
        var pairByInner = pairs.ToDictionary(pair => pair.InnerName, pair => pair.OutputName, StringComparer.OrdinalIgnoreCase);
        var columnByOutput = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        for (var i = 0; i < columns.Count; i++)
        {
            var column = columns[i];
            var outputName = GetOutputName(column);
            // A column whose output name the tail asks for is kept. Any other column is dropped,
            // so it must carry no comments, and neither may the comma after it, or the comments
            // would be lost.
            var keepsRequestedName = pairByInner.TryGetValue(outputName, out var requestedName);
            // The comma after a column is read through the indexer's second argument.
            if (!keepsRequestedName && (HasComments(column) || columns[i, true]?.HasComments == true))
                return null;

            // An aliased column that is dropped or renamed must not have its output name used
            // elsewhere in the select, such as in ORDER BY. That use would then bind to the wrong
            // name or to nothing.
            if ((!keepsRequestedName || !string.Equals(outputName, requestedName, StringComparison.Ordinal)) &&
                column is ISqlColumnAlias && NameAppearsOutsideColumn(upstream, outputName, column))
                return null;

            columnByOutput[outputName] = i;
        }

        var builder = Sequence.CreateBuilder<SqlExpr, SqlComma>(pairs.Count);
        SqlComma? separator = null;

        foreach (var (innerName, outputName) in pairs)
        {
            // Every inner name the tail reads must be an output of the upstream select. If one is
            // missing, no fold is made.
            if (!columnByOutput.TryGetValue(innerName, out var columnIndex))
                return null;

            var column = columns[columnIndex];
            if (!string.Equals(GetOutputName(column), outputName, StringComparison.Ordinal))
            {
                var renamed = RenameColumn(column, outputName);
                if (renamed is null)
                    return null;

                column = renamed;
            }

            builder.Add(separator, column);
            // The comma that followed the chosen column becomes the separator before the next one,
            // so a comment attached after a column travels with that column even when the tail
            // reorders the columns.
            separator = columns[columnIndex, true];
        }

        // After the loop the separator holds the comma that followed the last chosen column. It
        // has no column after it, so its comments are moved onto the end of the last column rather
        // than dropped.
        if (separator?.HasComments == true)
        {
            var lastIndex = builder.Count - 1;
            builder[lastIndex] = AppendTrailingComments(builder[lastIndex],
                new[] { CommentPos.Above, CommentPos.Left, CommentPos.Right }.SelectMany(position => separator[position] ?? Sequence<IComment>.Empty),
                separator[CommentPos.Below]);
        }

        return builder.Build();
    }

    private static SqlExpr? RenameColumn(SqlExpr column, string outputName)
    {
        // Trailing comments sit on the column's last atom. They are lifted off and re-attached
        // after the new alias, so they stay at the end of the column and do not end up between the
        // expression and AS.
        var lastAtom = column.GetEnd();
        var rightComments = lastAtom[CommentPos.Right];
        var belowComments = lastAtom[CommentPos.Below];

        var strippedColumn = column.ApplyToComments(
            right: comments => comments.Clear(),
            below: comments => comments.Clear());

        var expression = strippedColumn is ISqlColumnAlias aliasedColumn ? aliasedColumn.GetExpression() : strippedColumn;
        // Comments on the old alias or AS keyword would be lost by the rename, so the rename is
        // refused.
        if (HasCommentsOutside(strippedColumn, expression))
            return null;

        var renamed = RestoreOutputName(expression, outputName);
        return AppendTrailingComments(renamed, rightComments, belowComments);
    }

    private static SqlExpr AppendTrailingComments(SqlExpr column, IEnumerable<IComment>? right, IEnumerable<IComment>? below)
    {
        return column.ApplyToComments(
            right: comments => comments.Add(right ?? Array.Empty<IComment>()),
            below: comments => comments.Add(below ?? Array.Empty<IComment>()));
    }

    internal static bool HasPositionalReference(SqlSelect select)
    {
        var found = false;
        // Any literal inside ORDER BY or GROUP BY counts, which also covers literals in
        // expressions and so errs toward refusing.
        var spec = Spec.New<SqlLiteralExpr>(_ => found = true);

        foreach (var clause in select.SelectBody.SelectBodyClauses)
        {
            if (clause is not (SqlOrderBy or SqlGroupBy))
                continue;

            new Searcher { Spec = spec }.Execute(clause);
        }

        return found;
    }

    private static bool NameAppearsOutsideColumn(SqlSelect select, string name, SqlExpr ownColumn)
    {
        var found = false;
        var spec = Spec.New<SqlIdent>(ident =>
        {
            // The match is on identifier text in any position, case-insensitive, which errs toward
            // treating a name as in use.
            if (string.Equals(ident.Text, name, StringComparison.OrdinalIgnoreCase))
                found = true;
        });
        var searcher = new Searcher { Spec = spec };

        foreach (var column in select.SelectBody.Columns)
        {
            if (!ReferenceEquals(column, ownColumn))
                searcher.Execute(column);
        }

        foreach (var clause in select.SelectBody.SelectBodyClauses)
            searcher.Execute(clause);

        return found;
    }
    #endregion

    #region Phase 1: inline the CTE into its consumers
    /// <summary>
    /// Merges pass-through CTEs into their consumers, restarting after every successful merge until none applies.
    /// A CTE whose merge fails is left as it is.
    /// </summary>
    public void MergePassthroughCtes(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes,
        ref ISqlStatement tailStatement)
    {
        ArgumentNullException.ThrowIfNull(allCtes);

        // Every successful merge changes the list and its indices, so the scan restarts from the
        // first CTE. A merge can also turn a later CTE into a pass-through, which lets renames
        // chain.
        var merged = true;
        while (merged)
        {
            merged = false;
            for (var i = 0; i < allCtes.Count; i++)
            {
                try
                {
                    // A CTE that throws is skipped. The loop ends only after a full pass with no
                    // merge.
                    if (TryMergeAt(allCtes, i, ref tailStatement))
                    {
                        merged = true;
                        break;
                    }
                }
                catch (Exception)
                {
                    // Merging is an output-size optimization; on any failure try the next CTE.
                }
            }
        }
    }

    private bool TryMergeAt(List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes, int index, ref ISqlStatement tailStatement)
    {
        var (candidateCte, _) = allCtes[index];
        var candidateName = candidateCte.QueryName.GetName(NameFormat.Destination);

        // The names of every CTE in the set; the candidate's upstream must be one of them.
        var siblingNames = CollectCteNames(allCtes);

        // The upstream must be another CTE in the set. A pass-through over a base table has no CTE
        // to substitute in.
        if (!TryGetPassthroughUpstream(candidateCte.Query, candidateName, siblingNames, out var upstreamName, out var passthroughSelect, out var renames))
            return false;

        // The candidate's own comments are attached to its query. Retiring it would orphan notes the model still renders.
        if (HasComments(candidateCte.Query))
            return false;

        var remainingQueries = CollectRemainingQueries(allCtes, index, tailStatement);

        // A name-keyed reference outside the FROM clause would become un-renameable if the CTE is removed.
        if (IdentityReprojectCteRemover.HasNameOutsideTablePosition(remainingQueries, candidateName))
            return false;

        // Every use of the candidate must be the single table of a consumer's FROM clause,
        // otherwise qualified identifiers like CTE_0.A cannot be renamed to UPSTREAM.A without touching unrelated references.
        if (!AllUsesAreTopLevelSingleTable(remainingQueries, candidateName))
            return false;

        // Apply the per-consumer rename gate.
        foreach (var query in remainingQueries)
        {
            if (query is not SqlSelect consumer || !SelectFromNamesTable(consumer, candidateName))
                continue;

            if (HasComments(consumer) || !IsRenameSetSafe(renames, consumer) || RenamedNameAppearsInClauses(consumer, renames))
                return false;
        }

        // Only a DML tail is accepted. A SELECT tail is rewritten below; other DML tails are left
        // as they are.
        if (tailStatement is not ISqlDml)
            return false;

        // Every other CTE goes through RewriteConsumer, which leaves any query that does not read
        // the candidate as its sole table unchanged.
        for (var i = 0; i < allCtes.Count; i++)
        {
            if (i == index)
                continue;

            var (other, otherCtx) = allCtes[i];
            if (other.Query is not SqlSelect otherSelect)
                continue;

            var rewritten = RewriteConsumer(otherSelect, candidateName, upstreamName, passthroughSelect, renames);
            allCtes[i] = (other.Copy(query: rewritten), otherCtx);
        }

        if (tailStatement is SqlSelect tailSelect)
            tailStatement = RewriteConsumer(tailSelect, candidateName, upstreamName, passthroughSelect, renames);

        // Removing the candidate shifts the later indices, which is why the caller restarts its
        // scan.
        allCtes.RemoveAt(index);
        return true;
    }

    private static HashSet<string> CollectCteNames(List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (cte, _) in allCtes)
            names.Add(cte.QueryName.GetName(NameFormat.Destination));
        return names;
    }

    private static List<ICompound> CollectRemainingQueries(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes,
        int skipIndex,
        ISqlStatement tailStatement)
    {
        var queries = new List<ICompound>();
        for (var j = 0; j < allCtes.Count; j++)
        {
            if (j != skipIndex)
                queries.Add(allCtes[j].Cte.Query);
        }

        queries.Add(tailStatement);
        return queries;
    }

    /// <summary>
    /// The candidate must be a <c>SELECT</c> over exactly one named source (the upstream), with no start options and no clause
    /// besides <c>FROM</c>, and each output column either a bare flat column or a flat column aliased to an explicit output name.
    /// That source name must be another CTE in the set, not the candidate itself. At least one alias must change the column's
    /// spelling, and every output name must stay unique.
    /// </summary>
    private static bool TryGetPassthroughUpstream(
        ISqlDml query,
        string candidateName,
        IReadOnlySet<string> siblingNames,
        out string upstreamName,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlSelect? passthroughSelect,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out Dictionary<string, SqlSingleNameExpr>? renames)
    {
        upstreamName = string.Empty;
        passthroughSelect = null;
        renames = null;

        var inner = query as SqlSelect;
        if (inner is null || inner.SelectBody.StartOptions.Count > 0 ||
            inner.SelectBody.SelectBodyClauses is not { Count: 1 } clauses ||
            clauses[0] is not SqlFromClause fromClause || fromClause.Tables.Count != 1 ||
            fromClause.Tables[0] is not SqlTableOrQueryFactor factor)
            return false;

        var candidateUpstream = factor.TableOrQuery.GetName(NameFormat.Destination);
        if (string.IsNullOrEmpty(candidateUpstream) ||
            string.Equals(candidateUpstream, candidateName, StringComparison.OrdinalIgnoreCase) ||
            !siblingNames.Contains(candidateUpstream))
            return false;

        // Collect renames: output -> inner. A bare column keeps its name and needs no rename.
        if (!TryCollectRenames(inner, out renames, out var hasOrdinalAliasChange) ||
            (renames.Count == 0 && !hasOrdinalAliasChange))
            return false;

        // The rewritten consumer only references output names, so no two columns may output the same name.
        if (HasDuplicateOutputNames(inner))
            return false;

        upstreamName = candidateUpstream;
        passthroughSelect = inner;
        return true;
    }

    private static bool TryCollectRenames(SqlSelect inner, out Dictionary<string, SqlSingleNameExpr> renames, out bool hasOrdinalAliasChange)
    {
        renames = new Dictionary<string, SqlSingleNameExpr>(StringComparer.OrdinalIgnoreCase);
        hasOrdinalAliasChange = false;

        foreach (var column in inner.SelectBody.Columns)
        {
            // A bare column passes through under its own name; a select-all is not a pass-through.
            switch (column)
            {
                case SqlSingleNameExpr bare when !IsSelectAll(bare):
                    continue;
                case SqlExprAlias { Expr: SqlSingleNameExpr innerName } exprAlias when !IsSelectAll(innerName):
                {
                    var output = exprAlias.Alias.Value?.Name.GetName(NameFormat.Destination);
                    if (string.IsNullOrEmpty(output))
                        return false;

                    // The ordinal check records any spelling change, including case only. The
                    // case-insensitive check below keys a rename only when the name really
                    // differs.
                    if (!string.Equals(output, innerName.Name.Text, StringComparison.Ordinal))
                        hasOrdinalAliasChange = true;

                    if (!string.Equals(output, innerName.Name.Text, StringComparison.OrdinalIgnoreCase))
                        renames[output] = innerName;
                    continue;
                }
                default:
                    return false;
            }
        }

        // An empty select list is not treated as a pass-through.
        return inner.SelectBody.Columns.Count > 0;
    }

    private static bool HasDuplicateOutputNames(SqlSelect select)
    {
        var outputs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in select.SelectBody.Columns)
        {
            var output = GetOutputName(column);
            // A column with no derivable name counts as a duplicate, so expressions without
            // aliases block the merge.
            if (string.IsNullOrEmpty(output) || !outputs.Add(output))
                return true;
        }

        return false;
    }

    private static bool HasComments(ICompound node) => node.DescendentAtoms().Any(atom => atom.HasComments);

    private static bool IsSelectAll(ISqlSingleNameExpr name) => name is ISqlSelectAllColumns { HasAsterisk: true };

    /// <summary>
    /// Each remaining query must reference <paramref name="cteName"/> at most once, as the single table of its FROM clause.
    /// Nested subqueries, joins, <c>WHERE</c> predicates, and any other position fall back to unmerged.
    /// </summary>
    private static bool AllUsesAreTopLevelSingleTable(IReadOnlyList<ICompound> remainingQueries, string cteName)
    {
        foreach (var query in remainingQueries)
        {
            var count = CountTableFactorsNamed(query, cteName);
            if (count == 0)
                continue;

            // A single FROM table that is also named elsewhere in the same query, for example in a
            // subquery, gives a count above one and is refused.
            if (query is not SqlSelect select || count != 1 || !IsSingleTableFromNamed(select, cteName))
                return false;
        }

        return true;
    }

    private static int CountTableFactorsNamed(ICompound query, string cteName)
    {
        var count = 0;
        var spec = Spec.New<SqlTableOrQueryFactor>(factor =>
        {
            if (string.Equals(factor.TableOrQuery.GetName(NameFormat.Destination), cteName, StringComparison.OrdinalIgnoreCase))
                count++;
        });

        new Searcher { Spec = spec }.Execute(query);
        return count;
    }

    private static bool IsSingleTableFromNamed(SqlSelect select, string cteName)
    {
        if (select.SelectBody.FromClause is not { Tables.Count: 1 } from ||
            from.Tables[0] is not SqlTableOrQueryFactor factor)
            return false;

        return string.Equals(factor.TableOrQuery.GetName(NameFormat.Destination), cteName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool SelectFromNamesTable(SqlSelect select, string cteName)
    {
        return IsSingleTableFromNamed(select, cteName);
    }

    /// <summary>
    /// <c>SELECT * FROM X</c> is unchanged by renames. Otherwise (explicit or mixed lists) fall back when an inner name of a
    /// rename is also a rename target or one of the consumer's aliases, since substituting it could collide with an output name.
    /// </summary>
    private static bool IsRenameSetSafe(Dictionary<string, SqlSingleNameExpr> renames, SqlSelect consumer)
    {
        // A star consumer takes the pass-through's select list whole, so no name substitution
        // happens in it.
        if (renames.Count == 0 || SelectListIsOnlyStar(consumer))
            return true;

        var outputNames = new HashSet<string>(renames.Keys, StringComparer.OrdinalIgnoreCase);
        foreach (var column in consumer.SelectBody.Columns!)
        {
            if (column is SqlExprAlias aliased)
            {
                var alias = aliased.Alias.Value?.Name.GetName(NameFormat.Destination);
                if (!string.IsNullOrEmpty(alias))
                    outputNames.Add(alias);
            }
        }

        // If a rename's source name is also a rename target or a consumer alias, substituting it
        // could bind a reference to the wrong column. For example, with B -> A, and a consumer
        // alias A, the substitution is refused.
        foreach (var innerName in renames.Values)
        {
            if (outputNames.Contains(innerName.Name.Text))
                return false;
        }

        return true;
    }

    private static bool RenamedNameAppearsInClauses(SqlSelect consumer, Dictionary<string, SqlSingleNameExpr> renames)
    {
        // Only the select list is substituted, so a renamed output name used in any other clause
        // would not exist once FROM reads the upstream.
        var found = false;
        var spec = Spec.New<SqlIdent>(ident =>
        {
            if (renames.ContainsKey(ident.Text))
                found = true;
        });
        var searcher = new Searcher { Spec = spec };

        foreach (var clause in consumer.SelectBody.SelectBodyClauses)
            searcher.Execute(clause);

        return found;
    }

    private static bool SelectListIsOnlyStar(SqlSelect select)
    {
        var columns = select.SelectBody.Columns;
        return columns.Count == 1 && columns[0] is ISqlSelectAllColumns { HasAsterisk: true };
    }

    private static SqlSelect RewriteConsumer(
        SqlSelect consumer,
        string candidateName,
        string upstreamName,
        SqlSelect passthroughSelect,
        Dictionary<string, SqlSingleNameExpr> renames)
    {
        // Only a consumer whose FROM clause is exactly the candidate is rewritten; any other query stays unchanged.
        if (!IsSingleTableFromNamed(consumer, candidateName))
            return consumer;

        // For a star consumer the pass-through's own columns are copied in, which keeps the
        // renamed output names.
        var columns = SelectListIsOnlyStar(consumer)
            ? passthroughSelect.SelectBody.Columns
            : SubstituteRenamesAndKeepOutputNames(consumer.SelectBody.Columns!, renames);

        var body = consumer.SelectBody.Copy(columns: columns);
        var rewritten = consumer.Copy(selectBody: body);
        // References qualified with the candidate's name are switched to the upstream's name after
        // the select list has been rewritten.
        return (SqlSelect)IdentityReprojectCteRemover.RenameSimpleNames(rewritten, candidateName, upstreamName);
    }

    private static Sequence<SqlExpr, SqlComma> SubstituteRenamesAndKeepOutputNames(
        Sequence<SqlExpr, SqlComma> columns,
        Dictionary<string, SqlSingleNameExpr> renames)
    {
        var builder = columns.ToBuilder();

        for (var i = 0; i < builder.Count; i++)
        {
            // The output name is taken before substitution so that the consumer's column keeps its
            // visible name afterwards.
            var originalOutput = GetOutputName(builder[i]);
            var column = builder[i];

            if (renames.Count > 0)
            {
                var innerReplace = new ReplaceSearcher
                {
                    Spec = RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(name => renames.TryGetValue(name.Name.Text, out var replacement) ? replacement : name) | RSpec<ReplaceState>.New<SqlMemberAccessExpr, SqlExpr>(member => renames.TryGetValue(member.Member.Name.Text, out var replacement) ? replacement : member) | RSpec<ReplaceState>.New<SqlQualifiedNameExprBase, SqlExpr>(qualified => renames.TryGetValue(qualified.GetRightPart().GetName(NameFormat.Destination), out var replacement) ? replacement : qualified),
                };

                innerReplace.Execute(ref column);
            }

            // Substitution can produce A AS A, so the identity alias is dropped before the name is
            // checked.
            column = DropRedundantIdentityAlias(column);

            // Substitution and alias removal can change the derived output name. Re-wrap so the outer
            // model keeps the same column name.
            column = RestoreOutputName(column, originalOutput);

            builder[i] = column;
        }

        return builder.Build();
    }

    /// <summary>
    /// The name another SQL processor sees for a column: the explicit <c>AS</c> alias, else a simple or qualified source column name.
    /// </summary>
    private static string GetOutputName(SqlExpr column) => column switch
    {
        ISqlColumnAlias aliased => aliased.GetAliasName(),
        ISqlSingleNameExpr name => name.GetName(NameFormat.Destination),
        SqlMemberAccessExpr member => member.Member.Name.Text,
        ISqlQualifiedName qualified => qualified.GetRightPart().GetName(NameFormat.Destination),
        _ => string.Empty,
    };

    private static SqlExpr RestoreOutputName(SqlExpr column, string? originalOutput)
    {
        // The ordinal comparison means a case-only difference still gets an explicit alias, so the
        // exact spelling is kept.
        if (string.IsNullOrEmpty(originalOutput) || string.Equals(GetOutputName(column), originalOutput, StringComparison.Ordinal))
            return column;

        // An explicit AS is added only when the derived name would differ from the required one.
        return SqlEmit.Instance.ExprAlias(column, SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName(originalOutput), true));
    }
    #endregion

    #region Phase 2: strip redundant identity aliases
    /// <summary>
    /// Rewrites <c>(EXPRESSION AS name)</c> as <c>EXPRESSION</c> in every CTE and the final statement when the alias spells
    /// the same name as the underlying column, such as <c>COL AS COL</c>, and drops a single-table correlation name that only
    /// qualifies the select list. A query whose rewrite fails keeps its original form.
    /// </summary>
    public void StripRedundantIdentityAliases(
        List<(SqlCommonTableExpression Cte, CteTransformationContext Ctx)> allCtes,
        ref ISqlStatement tailStatement)
    {
        ArgumentNullException.ThrowIfNull(allCtes);

        for (var i = 0; i < allCtes.Count; i++)
        {
            var (cte, ctx) = allCtes[i];
            if (cte.Query is not SqlSelect body)
                continue;

            try
            {
                // Each CTE is stripped on its own, so one failure leaves only that CTE unchanged.
                allCtes[i] = (cte.Copy(query: StripSelect(body)), ctx);
            }
            catch (Exception)
            {
                // Alias stripping is an output-size optimization; on any failure keep the original CTE body.
            }
        }

        if (tailStatement is SqlSelect tail)
        {
            try
            {
                tailStatement = StripSelect(tail);
            }
            catch (Exception)
            {
                // Same rule as above for the final statement.
            }
        }
    }

    private static SqlSelect StripSelect(SqlSelect select)
    {
        // A select without a select list is returned as it is.
        if (select.SelectBody.Columns is null)
            return select;

        var builder = select.SelectBody.Columns.ToBuilder();
        for (var i = 0; i < builder.Count; i++)
            builder[i] = DropRedundantIdentityAlias(builder[i]);

        var stripped = select.Copy(selectBody: select.SelectBody.Copy(columns: builder.Build()));
        // The correlation is removed after the identity aliases, because a column left as X.COL AS
        // COL would stop EveryColumnIsQualifiedWith from matching.
        return UnqualifySingleTableAlias(stripped);
    }

    /// <summary>
    /// Removes <c>EXPRESSION AS name</c> only when <c>name</c> spells exactly the same identifier as the underlying column
    /// (ordinal compare). Deliberate renames such as <c>COL AS OTHER</c> carry information and are left alone.
    /// </summary>
    private static SqlExpr DropRedundantIdentityAlias(SqlExpr column)
    {
        // The ordinal comparison keeps col AS COL, because the alias sets the emitted spelling.
        if (column is not SqlExprAlias { Alias.Value.Name: var alias } exprAlias ||
            InnerSimpleName(exprAlias.Expr) is not { } innerName ||
            !string.Equals(alias.GetName(NameFormat.Destination), innerName, StringComparison.Ordinal))
            return column;

        return exprAlias.Expr;
    }

    private static string? InnerSimpleName(SqlExpr expr) => expr switch
    {
        SqlSingleNameExpr single => single.Name.Text,
        SqlMemberAccessExpr member => member.Member.Name.Text,
        SqlQualifiedNameExprBase qualified => qualified.GetRightPart().GetName(NameFormat.Destination),
        _ => null,
    };

    /// <summary>
    /// Removes a query's <c>FROM UPSTREAM AS CTE_0</c> correlation when every column is qualified with that alias and the alias
    /// is never referenced outside those qualifiers: dropping it and the qualifiers yields <c>SELECT COL FROM UPSTREAM</c>.
    /// </summary>
    private static SqlSelect UnqualifySingleTableAlias(SqlSelect select)
    {
        // A select without body clauses has no FROM correlation to remove.
        if (select.SelectBody.SelectBodyClauses is null)
            return select;

        if (select.SelectBody.FromClause is not { Tables.Count: 1 } from ||
            from.Tables[0] is not SqlTableOrQueryFactor factor ||
            factor.TableOrQuery is null ||
            factor.GetOption<SqlAsCorrelationName>() is not { } correlation)
            return select;

        var aliasName = correlation.CorrelationName.Value?.GetName(NameFormat.Destination);
        // A column that is not qualified with the alias, or an empty select list, keeps the
        // correlation.
        if (string.IsNullOrEmpty(aliasName) || !EveryColumnIsQualifiedWith(select, aliasName!))
            return select;

        // Requiring no use outside the select list is what makes unqualifying safe: nothing else binds to the alias.
        if (AliasAppearsOutsideSelectList(select, aliasName!, correlation))
            return select;

        var columns = select.SelectBody.Columns.ToBuilder();
        for (var ci = 0; ci < columns.Count; ci++)
        {
            if (columns[ci] is SqlMemberAccessExpr member)
            {
                columns[ci] = SqlEmit.Instance.SingleNameExpr(member.Member.Name.Text);
            }
            else if (columns[ci] is SqlQualifiedNameExprBase qualified)
            {
                columns[ci] = SqlEmit.Instance.SingleNameExpr(qualified.GetRightPart().GetName(NameFormat.Destination));
            }
        }

        var bodyClauses = select.SelectBody.SelectBodyClauses.ToBuilder();
        for (var ci = 0; ci < bodyClauses.Count; ci++)
        {
            if (bodyClauses[ci] is SqlFromClause)
            {
                // The FROM clause is rebuilt with only the table, which drops the AS correlation.
                bodyClauses[ci] = SqlEmit.Instance.FromClause(true, new SqlFromElement[] { SqlEmit.Instance.TableOrQueryFactor(factor.TableOrQuery) });
            }
        }

        var rewritten = select.Copy(selectBody: select.SelectBody.Copy(columns: columns.Build(), selectBodyClauses: bodyClauses.Build()));
        return rewritten;
    }

    private static bool EveryColumnIsQualifiedWith(SqlSelect select, string aliasName)
    {
        foreach (var column in select.SelectBody.Columns!)
        {
            // Owner names are compared case-insensitively, matching how the alias is looked up
            // elsewhere.
            if (column is SqlMemberAccessExpr { Owner: SqlSingleNameExpr owner } &&
                string.Equals(owner.Name.Text, aliasName, StringComparison.OrdinalIgnoreCase))
                continue;

            if (column is SqlQualifiedNameExprBase qualified &&
                string.Equals(qualified.GetLeftPart().GetName(NameFormat.Destination), aliasName, StringComparison.OrdinalIgnoreCase))
                continue;

            return false;
        }

        return select.SelectBody.Columns.Count > 0;
    }

    private static bool AliasAppearsOutsideSelectList(SqlSelect select, string aliasName, SqlAsCorrelationName correlation)
    {
        // Identifiers in the correlation itself and in the column qualifiers are allowed uses. Any
        // other identifier with the alias's text, such as one in WHERE, blocks the rewrite.
        var allowed = new HashSet<SqlIdent>(ReferenceEqualityComparer.Instance);
        var collectAllowed = Spec.New<SqlIdent>(ident => allowed.Add(ident));
        new Searcher { Spec = collectAllowed }.Execute(correlation);
        foreach (var column in select.SelectBody.Columns)
        {
            switch (column)
            {
                case SqlMemberAccessExpr { Owner: var owner }:
                    new Searcher { Spec = collectAllowed }.Execute(owner);
                    break;
                case SqlQualifiedNameExprBase qualified:
                    if (qualified.GetLeftPart() is { } left)
                        new Searcher { Spec = collectAllowed }.Execute(left);
                    break;
            }
        }

        var found = false;
        var spec = Spec.New<SqlIdent>(ident =>
        {
            if (string.Equals(ident.Text, aliasName, StringComparison.OrdinalIgnoreCase) && !allowed.Contains(ident))
                found = true;
        });

        // The whole select is searched, including subqueries, so a correlated reference from a
        // subquery also blocks the rewrite.
        new Searcher { Spec = spec }.Execute(select);
        return found;
    }
    #endregion
}
