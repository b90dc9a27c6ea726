/*
 * Rewrites a T-SQL WITH that wraps a MERGE into a MERGE with no WITH, along one of two paths. If
 * the MERGE target names a CTE whose body is a plain single-table SELECT or an inner join that
 * passes analysis, the MERGE targets that CTE's base table, and the CTE's WHERE and join
 * conditions are folded into the ON condition. Otherwise the USING source becomes a subquery built
 * from the CTEs. The IsApplicable overloads and IsNonUpdatableMergeTargetCte use the same
 * TryGetRewritableTargetCte test that CreateNewMergeStatement uses to pick its path.
 * BeginMergeTargetCteQualify and EndMergeTargetCteQualify set and clear four context fields as a
 * pair around work on the target CTE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery;

[Export(typeof(WithMergeReplacer))]
public class WithMergeReplacer
{
    private readonly IEwiProcessor ewiProcessor;
    /// <summary>
    /// Shared emitter singletons; tsql builds the final MERGE and sql builds the subqueries,
    /// predicates and clauses.
    /// </summary>
    private readonly TSqlEmit tsql = TSqlEmit.Instance;
    private readonly SqlEmit sql = SqlEmit.Instance;

    [ImportingConstructor]
    public WithMergeReplacer(IEwiProcessor ewiProcessor)
    {
        this.ewiProcessor = ewiProcessor;
    }

    /// <summary>
    /// Passes a null context, so a target CTE whose body is a join is never rewritable here,
    /// because the join path needs a context. Such a MERGE makes this overload return false, while
    /// a WITH with no target CTE returns true.
    /// </summary>
    public bool IsApplicable(SqlWithCte node)
    {
        return node.Statement is TSqlMergeStatement
            && !IsNonUpdatableMergeTargetCte(node, null);
    }

    /// <summary>
    /// True when the MERGE target is not a CTE, or when it is a CTE that TryGetRewritableTargetCte
    /// accepts using the WITH taken from ctx.OriginalNode.
    /// </summary>
    public bool IsApplicable(SqlWithCte node, TSqlToSnowContext ctx)
    {
        if (node.Statement is not TSqlMergeStatement mergeStatement)
        {
            return false;
        }

        var sourceWith = SourceWith(ctx, node);
        var targetCte = MergeTargetCteJoinAnalyzer.FindCteByMergeTarget(node, mergeStatement);
        return targetCte is null
            || TryGetRewritableTargetCte(node, mergeStatement, targetCte, sourceWith, ctx, out _);
    }

    /// <summary>
    /// The CTE counts only if it is the one the MERGE target names in the nearest enclosing WITH
    /// and its body passes the rewrite test. That WITH is used both as the tree being rewritten and
    /// as the source WITH.
    /// </summary>
    public bool IsMergeTargetUpdatableCte(SqlCommonTableExpression cte, TSqlToSnowContext ctx)
    {
        var withQuery = ctx.GetParents().FirstOfType<SqlWithCte>(ctx);
        if (withQuery?.Statement is not TSqlMergeStatement mergeStatement)
        {
            return false;
        }

        return MergeTargetCteJoinAnalyzer.FindCteByMergeTarget(withQuery, mergeStatement) == cte
            && TryGetRewritableTargetCte(withQuery, mergeStatement, cte, withQuery, ctx, out _);
    }

    /// <summary>
    /// Sets the four MergeTarget fields on ctx only when the CTE's body passes the rewrite test;
    /// otherwise ctx is left unchanged. EndMergeTargetCteQualify must follow, or the values remain
    /// in effect for later nodes.
    /// </summary>
    public void BeginMergeTargetCteQualify(SqlCommonTableExpression cte, TSqlToSnowContext ctx)
    {
        var withQuery = ctx.GetParents().FirstOfType<SqlWithCte>(ctx);
        if (withQuery?.Statement is not TSqlMergeStatement mergeStatement
            || !TryGetRewritableTargetCte(withQuery, mergeStatement, cte, withQuery, ctx, out var body))
        {
            return;
        }

        ctx.MergeTargetQualifyAlias = MergeTargetCteJoinAnalyzer.GetTargetAliasName(mergeStatement, cte);
        ctx.MergeTargetCteName = cte.QueryName.GetName(NameFormat.Logical);
        ctx.MergeTargetFromAlias = body.FromAlias;
        ctx.MergeTargetCteScope = body.Scope;
    }

    /// <summary>
    /// Resets all four fields set by BeginMergeTargetCteQualify, even if Begin returned early
    /// without setting them.
    /// </summary>
    public void EndMergeTargetCteQualify(TSqlToSnowContext ctx)
    {
        ctx.MergeTargetQualifyAlias = null;
        ctx.MergeTargetCteName = null;
        ctx.MergeTargetFromAlias = null;
        ctx.MergeTargetCteScope = null;
    }

    /// <summary>
    /// True only when the MERGE target names a CTE and that CTE cannot be rewritten. With a null
    /// ctx, join-bodied target CTEs always count as non-updatable.
    /// </summary>
    public bool IsNonUpdatableMergeTargetCte(SqlWithCte node, TSqlToSnowContext? ctx)
    {
        if (node.Statement is not TSqlMergeStatement mergeStatement)
        {
            return false;
        }

        var cte = MergeTargetCteJoinAnalyzer.FindCteByMergeTarget(node, mergeStatement);
        return cte is not null
            && !TryGetRewritableTargetCte(node, mergeStatement, cte, node, ctx, out _);
    }

    /// <summary>
    /// Takes the target-CTE path when the target CTE passes the rewrite test. Otherwise it keeps
    /// the original target and ON condition and replaces only USING with a subquery built from the
    /// CTEs.
    /// </summary>
    public SqlMergeStatement CreateNewMergeStatement(SqlWithCte withQuery, TSqlToSnowContext ctx)
    {
        if (withQuery.Statement is not TSqlMergeStatement mergeStatement)
        {
            throw new ArgumentException("WITH statement must wrap a MERGE.", nameof(withQuery));
        }

        var sourceWith = SourceWith(ctx, withQuery);
        var targetCte = MergeTargetCteJoinAnalyzer.FindCteByMergeTarget(withQuery, mergeStatement);
        if (targetCte is not null && TryGetRewritableTargetCte(withQuery, mergeStatement, targetCte, sourceWith, ctx, out var targetBody))
        {
            return CreateMergeFromTargetCte(withQuery, mergeStatement, targetCte, targetBody, ctx);
        }

        var asName = GetAsName(mergeStatement);
        var mergeUsing = CreateNewMergeUsing(withQuery, asName, mergeStatement.MergeUsing, ctx);
        return tsql.MergeStatement(
            mergeStatement.Target,
            mergeUsing,
            mergeStatement.SearchCondition,
            mergeOperation: mergeStatement.MergeOperation,
            asCorrelationName: mergeStatement.AsCorrelationName.Value);
    }

    /// <summary>
    /// The new target is a fresh name for the CTE's base table. When the MERGE has no alias, the
    /// CTE name becomes the alias, so ON and the WHEN clauses that qualify columns with the CTE
    /// name still resolve.
    /// </summary>
    private SqlMergeStatement CreateMergeFromTargetCte(
        SqlWithCte withQuery,
        TSqlMergeStatement mergeStatement,
        SqlCommonTableExpression targetCte,
        TargetCteBody body,
        TSqlToSnowContext ctx)
    {
        var target = TSqlNameProvider.ForContext(ctx)
            .GetNewName(body.BaseFactor.TableOrQuery);
        var correlationName = mergeStatement.AsCorrelationName.HasValue
            ? mergeStatement.AsCorrelationName.Value
            : sql.AsCorrelationName(true, targetCte.QueryName);

        // With a join body, the ON condition gains an EXISTS over the joined tables. With a single
        // table, the CTE's WHERE is ANDed directly into ON.
        SqlExpr searchCondition;
        if (body.Scope.IsJoin)
        {
            searchCondition = FoldJoinsIntoOn(mergeStatement.SearchCondition, body);
        }
        else
        {
            searchCondition = FoldWhereIntoOn(mergeStatement.SearchCondition, body.Where);
        }

        var mergeUsing = CreateUsingForTargetCtePath(withQuery, mergeStatement, targetCte, ctx);

        return tsql.MergeStatement(
            sql.MergeTargetName(target),
            mergeUsing,
            searchCondition,
            mergeOperation: mergeStatement.MergeOperation,
            asCorrelationName: correlationName);
    }

    /// <summary>
    /// Inlines USING only when it names a different CTE in the same WITH. If USING is not a simple
    /// name, or names the target CTE itself, the original USING is returned unchanged.
    /// </summary>
    private SqlMergeUsing CreateUsingForTargetCtePath(
        SqlWithCte withQuery,
        TSqlMergeStatement mergeStatement,
        SqlCommonTableExpression targetCte,
        TSqlToSnowContext ctx)
    {
        var usingCte = FindCteByUsingReference(withQuery, mergeStatement.MergeUsing, targetCte);
        if (usingCte is null)
        {
            return mergeStatement.MergeUsing;
        }

        var asName = GetAsName(mergeStatement);
        var usingToDelete = mergeStatement.MergeUsing;
        // Comments on the removed USING node are cut here and reattached to the new USING, so they
        // are not lost.
        var comments = CommentUtils.CutNodeComments(ref usingToDelete, EmbeddedCommentsBehavior.All);
        var inner = usingCte.Query;
        // When CTEs other than the USING and target CTEs exist, the source becomes WITH <all but
        // target> SELECT * FROM <using CTE>, so the sibling CTEs stay visible. The target CTE is
        // dropped because the MERGE no longer reads it. The result is marked with an EWI.
        if (withQuery.CTEs.Count > 1 && HasSiblingCtes(usingCte, withQuery, targetCte))
        {
            var newCtes = GetCtesExcept(withQuery, targetCte);
            inner = sql.WithCte(
                CreateNewSelect(usingCte.QueryName),
                cTEs: newCtes);
            ewiProcessor.AddEwiDecoration(inner, ctx, IssueName.MarkerUsageUnsupportedReplacerIssue);
        }

        if (inner is not ISqlQuery innerQuery)
        {
            throw new InvalidOperationException("CTE body for MERGE USING must be a query.");
        }

        return SfEmit.Instance.MergeUsing(sql.SubQuery(innerQuery, true, true), asName ?? sql.AsCorrelationName(true, usingCte.QueryName))
            .AddOriginalComments(comments);
    }

    /// <summary>
    /// Treats the last CTE as the USING source. With one CTE, its query is used directly. With
    /// more, every CTE is kept under a new WITH that selects * from the last one, and that WITH is
    /// marked with an EWI.
    /// </summary>
    private SqlMergeUsing CreateNewMergeUsing(
        SqlWithCte withQuery,
        SqlAsCorrelationName correlationName,
        SqlMergeUsing originalUsing,
        TSqlToSnowContext ctx)
    {
        var usingCte = (SqlCommonTableExpression)withQuery.CTEs.Last;
        var usingToDelete = originalUsing;
        var comments = CommentUtils.CutNodeComments(ref usingToDelete, EmbeddedCommentsBehavior.All);
        ISqlDml target;
        if (withQuery.CTEs.Count > 1)
        {
            target = sql.WithCte(
                CreateNewSelect(usingCte.QueryName),
                cTEs: withQuery.CTEs);
            ewiProcessor.AddEwiDecoration(target, ctx, IssueName.MarkerUsageUnsupportedReplacerIssue);
        }
        else
        {
            target = usingCte.Query;
        }

        if (target is not ISqlQuery targetQuery)
        {
            throw new InvalidOperationException("CTE body for MERGE USING must be a query.");
        }

        // A USING that names the CTE without an alias keeps the CTE's name as the alias, which ON and the clauses read.
        return SfEmit.Instance.MergeUsing(sql.SubQuery(targetQuery, true, true), correlationName ?? sql.AsCorrelationName(true, usingCte.QueryName))
            .AddOriginalComments(comments);
    }

    /// <summary>
    /// Builds SELECT * FROM &lt;simpleName&gt;, the body of the wrapping WITH that re-reads the
    /// source CTE.
    /// </summary>
    private SqlSelect CreateNewSelect(SqlName simpleName)
    {
        List<SqlExpr> selectElements =
        [
            tsql.SingleNameExpr("*")
        ];

        List<SqlSelectBodyClause> selectClauses =
        [
            sql.FromClause(
                true,
                new List<SqlFromElement> { sql.TableOrQueryFactor(simpleName) })
        ];

        var selectBody = sql.SelectBody(
            null,
            selectElements,
            selectClauses);

        return sql.Select(selectBody);
    }

    /// <summary>
    /// Returns the alias of a Snowflake-style USING, or the AS option of a plain table USING. Any
    /// other USING form yields null, and callers then fall back to the CTE name.
    /// </summary>
    private SqlAsCorrelationName? GetAsName(TSqlMergeStatement mergeStatement)
    {
        if (mergeStatement.MergeUsing is SfMergeUsing sfMergeUsing)
        {
            return sfMergeUsing.AsName.Value;
        }

        return (mergeStatement.MergeUsing as SqlMergeUsingTableReference)
            is { TableReference: SqlTableOrQueryFactor factor }
                ? factor.GetOption<SqlAsCorrelationName>()
                : null;
    }

    /// <summary>
    /// Null means USING is not inlined: either it is not a simple name, or it names the target CTE,
    /// or no CTE with that name exists.
    /// </summary>
    private SqlCommonTableExpression? FindCteByUsingReference(
        SqlWithCte withQuery,
        SqlMergeUsing mergeUsing,
        SqlCommonTableExpression targetCte)
    {
        var usingName = GetUsingSimpleName(mergeUsing);
        if (usingName is null)
        {
            return null;
        }

        if (MergeTargetCteJoinAnalyzer.NamesEqual(usingName, targetCte.QueryName.GetName(NameFormat.Logical)))
        {
            return null;
        }

        return MergeTargetCteJoinAnalyzer.FindCteByName(withQuery, usingName);
    }

    /// <summary>
    /// Only a table-or-query factor or a Snowflake USING whose expression is a name gives a simple
    /// name; subqueries and other forms give null.
    /// </summary>
    private string? GetUsingSimpleName(SqlMergeUsing mergeUsing)
    {
        if (mergeUsing is SqlMergeUsingTableReference { TableReference: SqlTableOrQueryFactor factor })
        {
            return factor.TableOrQuery.GetName(NameFormat.Logical);
        }

        if (mergeUsing is SfMergeUsing { Expression: ISqlName name })
        {
            return name.GetName(NameFormat.Logical);
        }

        return null;
    }

    /// <summary>
    /// Accepts only a SELECT with no GROUP BY, HAVING, WINDOW, OFFSET, FETCH FIRST, DISTINCT or
    /// TOP, and exactly one FROM element. Each of these would change which rows the CTE exposes, so
    /// it could not be replaced by its base table.
    /// </summary>
    private static bool TryGetRewritableTargetCte(
        SqlWithCte withQuery,
        TSqlMergeStatement merge,
        SqlCommonTableExpression cte,
        SqlWithCte sourceWith,
        TSqlToSnowContext? ctx,
        [NotNullWhen(true)] out TargetCteBody? body)
    {
        body = null;
        if (cte.Query is not SqlSelect instance ||
            instance.SelectBody is not { } selectBody ||
            selectBody.GroupByClause is not null ||
            selectBody.HavingClause is not null ||
            selectBody.WindowsClause is not null ||
            selectBody.ResultOffsetClause is not null ||
            selectBody.FecthFirstClause is not null ||
            selectBody.StartOptions.Any(option => option is SqlSetQuantifierDistinct or TSqlTopClause) ||
            selectBody.FromClause is not { Tables.Count: 1 } fromClause)
        {
            return false;
        }

        if (fromClause.Tables.First is SqlTableOrQueryFactor factor)
        {
            return TryGetSingleTableBody(withQuery, factor, selectBody.WhereClause, ctx, out body);
        }

        // The join form needs a context for symbol resolution and the per-item cache; with a null
        // ctx it is rejected.
        if (ctx is not null &&
            fromClause.Tables.First is SqlJoinedTable joinedTable)
        {
            return TryGetInnerJoinBody(
                withQuery,
                merge,
                cte,
                selectBody,
                joinedTable,
                sourceWith,
                ctx,
                out body);
        }

        return false;
    }

    /// <summary>
    /// Rejects a FROM that names another CTE of the same WITH, since a CTE cannot be a MERGE target
    /// table. The qualifier is the FROM alias when present, otherwise the analyzer's qualifier for
    /// the factor.
    /// </summary>
    private static bool TryGetSingleTableBody(
        SqlWithCte withQuery,
        SqlTableOrQueryFactor factor,
        SqlWhereClause? whereClause,
        TSqlToSnowContext? ctx,
        [NotNullWhen(true)] out TargetCteBody? body)
    {
        body = null;
        if (MergeTargetCteJoinAnalyzer.FindCteByName(
                withQuery,
                factor.TableOrQuery.GetName(NameFormat.Logical)) is not null)
        {
            return false;
        }

        string? fromAlias = null;
        if (factor.GetOption<SqlAsCorrelationName>() is { CorrelationName: { HasValue: true } correlation })
        {
            fromAlias = correlation.Value.GetName(NameFormat.Logical);
        }

        var resolvedTable = MergeTargetCteJoinAnalyzer.ResolveTable(factor, ctx?.SymbolResolver);
        var baseTable = new MergeTargetCteTable(
            factor,
            fromAlias ?? MergeTargetCteJoinAnalyzer.GetQualifier(factor, NameFormat.Logical),
            resolvedTable);
        // A single-table body has no join conditions, an empty joined-table list and an empty flag
        // list, which FoldWhereIntoOn never reads.
        body = new TargetCteBody(
            factor,
            fromAlias,
            whereClause,
            [],
            new MergeTargetCteScope(baseTable, []),
            []);
        return true;
    }

    /// <summary>
    /// Succeeds only when the analyzer yields a join scope and the WHERE filter can be proven for
    /// the source WITH. It also requires one flag per WHERE conjunct, because FoldJoinsIntoOn
    /// indexes the flags by conjunct position.
    /// </summary>
    private static bool TryGetInnerJoinBody(
        SqlWithCte withQuery,
        TSqlMergeStatement merge,
        SqlCommonTableExpression cte,
        SqlSelectBody selectBody,
        SqlJoinedTable joinedTable,
        SqlWithCte sourceWith,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out TargetCteBody? body)
    {
        body = null;
        if (!MergeTargetCteJoinAnalyzer.TryGetJoinScope(
                withQuery,
                merge,
                cte,
                selectBody,
                joinedTable,
                ctx.SymbolResolver,
                out var scope,
                out var joinConditions))
        {
            return false;
        }

        if (!IsJoinFilterProvable(sourceWith, ctx, out var whereReadsJoinedTable))
        {
            return false;
        }

        var whereConjunctCount = 0;
        if (selectBody.WhereClause?.Condition is { } whereCondition)
        {
            whereConjunctCount = MergeTargetCteJoinAnalyzer.SplitConjuncts(whereCondition).Count();
        }

        // Example: WHERE a AND b AND c splits into 3 conjuncts, so the flag list must have 3
        // entries, or the flags would not line up with the conjuncts.
        if (whereConjunctCount != whereReadsJoinedTable.Count)
        {
            return false;
        }

        body = new TargetCteBody(
            scope.BaseTable.Factor,
            scope.BaseTable.Qualifier,
            selectBody.WhereClause,
            joinConditions,
            scope,
            whereReadsJoinedTable);
        return true;
    }

    /// <summary>
    /// The proof runs on the target CTE of the source WITH, not of the node passed in. Its result
    /// is cached on that CTE per ctx.ItemInstance, so repeated checks from the IsApplicable,
    /// IsMergeTargetUpdatableCte and CreateNewMergeStatement calls do not repeat the analysis.
    /// </summary>
    private static bool IsJoinFilterProvable(
        SqlWithCte sourceWith,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out List<bool>? whereReadsJoinedTable)
    {
        whereReadsJoinedTable = null;
        if (sourceWith.Statement is not TSqlMergeStatement sourceMerge ||
            MergeTargetCteJoinAnalyzer.FindCteByMergeTarget(sourceWith, sourceMerge) is not { } sourceTargetCte)
        {
            return false;
        }

        if (TSqlCommonTableExpressionDecorations.TryGetMergeTargetJoinFilterProvable(
                sourceTargetCte,
                ctx.ItemInstance,
                out var cachedProvable,
                out whereReadsJoinedTable))
        {
            // A cached entry counts as provable only when it also carries the flag list.
            return cachedProvable && whereReadsJoinedTable is not null;
        }

        var provable = MergeTargetCteJoinAnalyzer.ProvesJoinFilter(
            sourceWith,
            sourceTargetCte,
            ctx.SymbolResolver,
            out whereReadsJoinedTable);
        TSqlCommonTableExpressionDecorations.SetMergeTargetJoinFilterProvable(
            sourceTargetCte,
            ctx.ItemInstance,
            provable,
            whereReadsJoinedTable);
        return provable;
    }

    /// <summary>
    /// WHERE conjuncts flagged as reading a joined table join the CTE's join conditions inside
    /// EXISTS (SELECT 1 FROM &lt;joined tables&gt; WHERE ...). The other conjuncts are ANDed onto
    /// ON. Example: ON s.id = t.id with WHERE p AND q and flags [true, false] gives (s.id = t.id)
    /// AND EXISTS(SELECT 1 FROM ... WHERE &lt;join conds&gt; AND p) AND q.
    /// </summary>
    private SqlExpr FoldJoinsIntoOn(SqlExpr searchCondition, TargetCteBody body)
    {
        var targetJoinConditions = new List<SqlExpr>(body.JoinConditions);
        var sourceJoinConditions = new List<SqlExpr>();
        var whereCondition = body.Where?.Condition;
        if (whereCondition is not null)
        {
            var index = 0;
            foreach (var conjunct in MergeTargetCteJoinAnalyzer.SplitConjuncts(whereCondition))
            {
                if (body.WhereReadsJoinedTable[index])
                {
                    targetJoinConditions.Add(conjunct);
                }
                else
                {
                    sourceJoinConditions.Add(conjunct);
                }

                index++;
            }
        }

        var innerTables = body.Scope.JoinedTables.Select(table => (SqlFromElement)table.Factor).ToList();
        List<SqlExpr> existsElements =
        [
            sql.LiteralExpr(sql.Literal("1", LiteralKind.Integer))
        ];
        List<SqlSelectBodyClause> existsClauses =
        [
            sql.FromClause(true, innerTables),
            sql.WhereClause(AndAll(targetJoinConditions))
        ];
        var exists = sql.ExistsPredicate(
            sql.SubQuery(
                sql.Select(sql.SelectBody(null, existsElements, existsClauses)),
                true,
                true));
        var result = sql.And(ParenthesizedOr(searchCondition), exists);
        foreach (var condition in sourceJoinConditions)
        {
            result = sql.And(result, ParenthesizedOr(condition));
        }

        return result;
    }

    /// <summary>
    /// ANDs the list left to right, parenthesizing any OR. The list must not be empty, since
    /// conditions[0] is read first.
    /// </summary>
    private SqlExpr AndAll(IReadOnlyList<SqlExpr> conditions)
    {
        var result = ParenthesizedOr(conditions[0]);
        for (var index = 1; index < conditions.Count; index++)
        {
            result = sql.And(result, ParenthesizedOr(conditions[index]));
        }

        return result;
    }

    /// <summary>
    /// Parentheses keep AND from binding into an OR: without them, a OR b followed by AND c would
    /// read as a OR (b AND c).
    /// </summary>
    private SqlExpr ParenthesizedOr(SqlExpr condition)
    {
        return condition is SqlOr ? sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(condition)) : condition;
    }

    /// <summary>
    /// Without a WHERE, the ON condition is returned unchanged; otherwise the result is (ON) AND
    /// (WHERE), with each side parenthesized if it is an OR.
    /// </summary>
    private SqlExpr FoldWhereIntoOn(SqlExpr searchCondition, SqlWhereClause? whereClause)
    {
        return whereClause?.Condition is null
            ? searchCondition
            : sql.And(ParenthesizedOr(searchCondition), ParenthesizedOr(whereClause.Condition));
    }

    /// <summary>
    /// Compares by reference and keeps the original CTE order, so later CTEs can still refer to
    /// earlier ones.
    /// </summary>
    private Sequence<SqlWithElement, SqlComma> GetCtesExcept(
        SqlWithCte withQuery,
        SqlCommonTableExpression excluded)
    {
        List<SqlWithElement> ctes = [];
        foreach (var item in withQuery.CTEs)
        {
            if (!ReferenceEquals(item, excluded))
            {
                ctes.Add(item);
            }
        }

        return Sequence.Create<SqlWithElement, SqlComma>(ctes);
    }

    /// <summary>
    /// True if any CTE other than the USING and target CTEs exists.
    /// </summary>
    private bool HasSiblingCtes(
        SqlCommonTableExpression usingCte,
        SqlWithCte withQuery,
        SqlCommonTableExpression targetCte)
    {
        foreach (var item in withQuery.CTEs)
        {
            if (item is SqlCommonTableExpression cte &&
                !ReferenceEquals(cte, usingCte) &&
                !ReferenceEquals(cte, targetCte))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Prefers the WITH in ctx.OriginalNode, either directly or inside a TSqlsStat, over the node
    /// passed in. This keeps analysis and the cache key on that WITH.
    /// </summary>
    internal static SqlWithCte SourceWith(TSqlToSnowContext ctx, SqlWithCte fallback)
    {
        return ctx.OriginalNode switch
        {
            SqlWithCte own => own,
            TSqlsStat { Statement: SqlWithCte parsed } => parsed,
            _ => fallback
        };
    }

    /// <summary>
    /// Holds what the target-CTE path needs: the base table to target, its FROM alias, the CTE's
    /// WHERE, the join conditions, the join scope, and one flag per WHERE conjunct telling whether
    /// that conjunct reads a joined table.
    /// </summary>
    private sealed class TargetCteBody
    {
        public TargetCteBody(
            SqlTableOrQueryFactor baseFactor,
            string? fromAlias,
            SqlWhereClause? where,
            IReadOnlyList<SqlExpr> joinConditions,
            MergeTargetCteScope scope,
            IReadOnlyList<bool> whereReadsJoinedTable)
        {
            BaseFactor = baseFactor;
            FromAlias = fromAlias;
            Where = where;
            JoinConditions = joinConditions;
            Scope = scope;
            WhereReadsJoinedTable = whereReadsJoinedTable;
        }

        public SqlTableOrQueryFactor BaseFactor { get; }

        public string? FromAlias { get; }

        public SqlWhereClause? Where { get; }

        public IReadOnlyList<SqlExpr> JoinConditions { get; }

        public MergeTargetCteScope Scope { get; }

        public IReadOnlyList<bool> WhereReadsJoinedTable { get; }
    }
}
