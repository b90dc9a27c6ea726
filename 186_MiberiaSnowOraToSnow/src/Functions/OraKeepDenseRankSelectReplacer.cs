/*
 * Rewrites select bodies whose select list holds KEEP (DENSE_RANK FIRST|LAST) aggregates so that
 * the rank is computed by a DENSE_RANK window function instead. BeforeChildren and AfterChildren
 * push and pop context stacks around the children. IsApplicable gates through
 * NeedsSelectLevelRewrite, which ends by calling TryCreatePlan; NewNode builds the plan again and
 * hands it to BuildRewrite. Uncorrelated cases become a derived table Q__ that projects the
 * referenced columns plus a DR__ rank column, and correlated scalar subqueries become a CTE plus a
 * lifted expression stored in the context. KeepColumnMap is the state shared by planning and
 * rewriting, recording which inner columns are projected and under which outer names.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Search;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// The MEF Export attribute registers the class under the "Ora-&gt;Snow" contract as an
/// IExtensibleAstDelegate, so a composition container that imports that contract picks it up.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraKeepDenseRankSelectReplacer : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
{
    /// <summary>
    /// Alias of the generated DENSE_RANK column. Rows with DR__ = 1 form the group that KEEP
    /// selects. The name is also placed in outerSelectNames, so a bare DR__ in the select list or
    /// HAVING is not required to be an inner column.
    /// </summary>
    private const string DenseRankAlias = "DR__";
    /// <summary>
    /// Alias of the derived table in the uncorrelated rewrite, and of the rank CTE inside each
    /// lifted lookup subquery, where EQUAL_NULL compares Q__.&lt;column&gt; with the outer key.
    /// </summary>
    private const string SubqueryAlias = "Q__";
    /// <summary>
    /// Prefix and suffix form the KEEP_COL_&lt;n&gt;__ alias given to a projected column whose
    /// column name is already taken. Here n is the number of columns registered so far, so the
    /// third projected column would become KEEP_COL_2__. The suffix also ends rank CTE names such
    /// as QK0__.
    /// </summary>
    private const string ProjectedColumnAliasPrefix = "KEEP_COL_";
    private const string ProjectedColumnAliasSuffix = "__";
    /// <summary>
    /// Joins name parts when lookup keys and comparison texts are built, so "s.emp" and the parts
    /// ["s", "emp"] produce the same string.
    /// </summary>
    private const string NamePartSeparator = ".";

    /// <summary>
    /// The names treated as plain aggregate calls when the code checks whether a select mixes
    /// ordinary aggregates with KEEP. Matching is case-insensitive, so "max" and "MAX" both count.
    /// </summary>
    private static readonly HashSet<string> AggregateFunctionNames =
        new(new[]
        {
                "COUNT", "SUM", "AVG", "MIN", "MAX", "MEDIAN", "STDDEV", "STDDEV_POP", "STDDEV_SAMP",
                "VARIANCE", "VAR_POP", "VAR_SAMP", "LISTAGG", "CORR", "COVAR_POP", "COVAR_SAMP"
        }, StringComparer.OrdinalIgnoreCase);

    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void BeforeChildren(OraSelectBody node, OraToSnowContext ctx)
    {
        // The null-conditional calls push nothing when the stacks are absent. AfterChildren pops
        // in the same order once the children have been visited, so any nested select sees its own
        // entry on top.
        ctx.CurrentSelect?.Push(node);
        ctx.ShouldNlssortBeConverted?.Push(false);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(OraSelectBody node, OraToSnowContext ctx)
    {
        // If there is no CurrentSelect stack, nothing was pushed onto it in BeforeChildren, so the
        // method returns without popping either stack.
        if (ctx.CurrentSelect == null)
        {
            return;
        }

        ctx.CurrentSelect.Pop();
        ctx.ShouldNlssortBeConvertedPop();
    }

    /// <summary>
    /// The whole gate runs here, TryCreatePlan included. The plan itself is thrown away, and
    /// NewNode builds it again.
    /// </summary>
    protected override bool IsApplicable(OraSelectBody node, OraToSnowContext context)
    {
        return NeedsSelectLevelRewrite(node, context);
    }

    /// <summary>
    /// Finds the first OraSelectBody among the context's parents and reports whether that select
    /// would be rewritten. If no enclosing select is found, the result is false.
    /// </summary>
    internal static bool NearestSelectWillRewrite(OraToSnowContext ctx)
    {
        var select = ctx.GetParents().FirstOfType<OraSelectBody>(ctx);
        return select is not null && NeedsSelectLevelRewrite(select, ctx);
    }

    /// <summary>
    /// Unwraps the subquery's query expression, whether it is a nested query or a direct select,
    /// and then calls TryCreatePlan on its body directly rather than going through
    /// NeedsSelectLevelRewrite. The result is true when a plan exists and that plan is a correlated
    /// scalar one.
    /// </summary>
    internal static bool WillLiftCorrelatedSubquery(SqlSubQuery node, OraToSnowContext ctx)
    {
        var queryExpression = node.QueryExpression;
        SqlSelect select = queryExpression switch
        {
            OraNestedQuery { Select: SqlSelect nestedSelect } => nestedSelect,
            SqlSelect directSelect => directSelect,
            _ => null
        };
        if (select?.SelectBody is not OraSelectBody innerNode)
        {
            return false;
        }

        var plan = TryCreatePlan(innerNode, ctx);
        return plan is not null && plan.IsCorrelatedScalar;
    }

    protected override SqlSelectBody NewNode(OraSelectBody node, OraToSnowContext ctx)
    {
        // If either planning or building fails, the original node is returned, and every KEEP
        // aggregate in its select list is decorated with the UnsupportedFunctionKeep issue.
        var plan = TryCreatePlan(node, ctx);
        if (plan is null)
        {
            AddUnsupportedKeepMarkers(node, ctx);
            return node;
        }

        var rewritten = BuildRewrite(node, plan, ctx);
        if (rewritten is null)
        {
            AddUnsupportedKeepMarkers(node, ctx);
            return node;
        }

        // A correlated rewrite returns the node itself. Its real output is the lifted expression
        // and the CTE placed in the context, and the enclosing subquery's aggregate-wrap
        // decoration is cleared.
        if (plan.IsCorrelatedScalar)
        {
            ClearRequiredAggregateWrap(ctx);
        }

        return rewritten;
    }

    /// <summary>
    /// The decoration is placed on the OraKeepDenseRank post-function of each collected KEEP
    /// aggregate, not on the aggregate call itself.
    /// </summary>
    private void AddUnsupportedKeepMarkers(OraSelectBody node, OraToSnowContext ctx)
    {
        foreach (var keepInfo in CollectKeepInfos(node))
        {
            if (keepInfo.SourceNode?.GetFirstPostFunctionOfType<OraKeepDenseRank>() is { } keep)
            {
                EwiProcessor.AddEwiDecoration(keep, ctx, IssueName.UnsupportedFunctionKeep);
            }
        }
    }

    /// <summary>
    /// Example: SELECT d, MAX(s) KEEP (DENSE_RANK FIRST ORDER BY h) m FROM t GROUP BY d becomes
    /// SELECT d, MAX(s) m FROM (SELECT d, s, DENSE_RANK() OVER (PARTITION BY d ORDER BY h ASC NULLS
    /// LAST) AS DR__ FROM t) Q__ WHERE DR__ = 1 GROUP BY d.
    /// </summary>
    private static SqlSelectBody BuildRewrite(OraSelectBody node, RewritePlan plan, OraToSnowContext ctx)
    {
        if (plan.IsCorrelatedScalar)
        {
            return BuildCorrelatedScalarRewrite(node, plan, ctx);
        }

        // ProjectedColumns builds a new list on each call, so adding DR__ here leaves the map
        // unchanged.
        var projectedColumns = plan.Columns.ProjectedColumns();
        // The rank is built from the first KEEP alone. HasMultipleDistinctKeepSpecs in the gate
        // rejects selects whose KEEP specs produce different signatures.
        var denseRankExpr = BuildDenseRankExpr(plan.KeepInfos[0], plan.RankPartition);
        projectedColumns.Add(Sql.ExprAlias(denseRankExpr, Sql.AsClause(Sql.SimpleName(DenseRankAlias), true)));

        // The original WHERE goes inside the derived table, so the rank is computed over the
        // filtered rows. GROUP BY, HAVING and ORDER BY stay in the outer query.
        var derivedInnerChildren = new List<SqlSelectBodyClause>
        {
            node.FromClause
        };
        if (node.WhereClause is not null)
        {
            derivedInnerChildren.Add(node.WhereClause);
        }

        var derivedInnerSelectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(projectedColumns),
            Sequence.Create(derivedInnerChildren));

        // The original clauses are walked in their own order, so the outer select keeps that
        // order, with FROM replaced by the derived table.
        var children = new List<SqlSelectBodyClause>();
        foreach (var clause in node.SelectBodyClauses)
        {
            switch (clause)
            {
                case SqlFromClause:
                    children.Add(BuildDerivedTableFromClause(derivedInnerSelectBody));
                    // In the analytic case no filter is added. Each window aggregate wraps its
                    // argument in CASE WHEN DR__ = 1, which keeps every row while ignoring values
                    // outside the first rank.
                    if (plan.IsAnalytic)
                    {
                        break;
                    }

                    children.Add(Sql.WhereClause(
                        Sql.Eql(
                            Sql.SingleNameExpr(DenseRankAlias),
                            Sql.LiteralExpr(1))));
                    break;
                // The WHERE was already moved into the derived table, so it is dropped here.
                case SqlWhereClause:
                    break;
                // Qualified references such as t.d no longer resolve outside Q__, so they are
                // replaced by the outer column names.
                case SqlGroupBy:
                case SqlHavingClause:
                case SqlOrderBy:
                    children.Add(plan.Columns.RewriteReferences(clause));
                    break;
                // Any other clause, such as INTO or a row-limiting clause, is copied as it is.
                default:
                    children.Add(clause);
                    break;
            }
        }

        // The start options of the original select are kept, and the select list is
        // plan.OuterColumns, which were already rewritten to the outer names.
        return Sql.SelectBody(
            node.StartOptions,
            Sequence.Create<SqlExpr, SqlComma>(plan.OuterColumns),
            Sequence.Create(children));
    }

    /// <summary>
    /// Validates the select and gathers everything the rewrite needs, returning null at the first
    /// shape it cannot handle. The flow is: classify the select as analytic, grouped or plain;
    /// register the partition keys and aggregate arguments; strip KEEP from the select list;
    /// register every referenced column; and, when correlated, align the keys with the parent FROM
    /// clause.
    /// </summary>
    private static RewritePlan TryCreatePlan(OraSelectBody node, OraToSnowContext ctx)
    {
        var keepInfos = CollectKeepInfos(node);
        // With no KEEP or no FROM clause there is nothing to rank over or to derive from.
        if (keepInfos.Count == 0 || node.FromClause is null)
        {
            return null;
        }

        // Every KEEP composite must have exactly one post-function, the KEEP itself. Any further
        // post-function rejects the whole select.
        if (keepInfos.Any(keepInfo => keepInfo.SourceNode?.PostFunctions.Count != 1))
        {
            return null;
        }

        // Whether the rewrite is analytic is decided from the first KEEP alone, by whether it has
        // an OVER (PARTITION BY ...) part.
        var isAnalytic = keepInfos[0].OverPartition is not null;
        // The map is seeded with the correlation names and table names of the FROM clause. These
        // decide which qualifiers count as inner columns.
        var columns = new KeepColumnMap(CollectFromSources(node.FromClause));
        List<SqlExpr> rankPartition = [];
        if (isAnalytic)
        {
            // An analytic KEEP keeps every row, so it cannot be combined with GROUP BY or HAVING
            // here.
            if (node.GroupByClause is not null || node.HavingClause is not null)
            {
                return null;
            }

            // TryRegister results are ignored here. A partition expression that is not a column
            // stays in the rank partition and is evaluated inside the derived table, but it is not
            // projected.
            RegisterSelectedColumns(node, columns);
            rankPartition.AddRange(CollectPartitionExprs(keepInfos[0]));
            foreach (var key in rankPartition)
            {
                columns.TryRegister(key);
            }
        }
        else if (node.GroupByClause is not null)
        {
            // Each grouping element must be a SqlGroupingExpr whose expression TryRegister
            // accepts, which means a bare column or a column qualified by a FROM source. Any other
            // element ends planning.
            foreach (var element in node.GroupByClause.Columns)
            {
                if (element is not SqlGroupingExpr grouping || !columns.TryRegister(grouping.Expr))
                {
                    return null;
                }

                rankPartition.Add(grouping.Expr);
            }
        }

        var lifesCorrelatedOuterColumns = new List<SqlExpr>();
        var isCorrelatedScalar = false;
        // Correlation is looked for only in a plain aggregate that has a WHERE. For FROM emp e
        // WHERE e.dept = d.id, the reference d.id has a qualifier outside the FROM sources, so it
        // is collected and added to the rank partition, and ranking restarts for each outer key.
        if (!isAnalytic && node.GroupByClause is null && node.WhereClause is not null)
        {
            if (!columns.TryCollectOuterColumns(node.WhereClause.Condition, lifesCorrelatedOuterColumns))
            {
                return null;
            }

            isCorrelatedScalar = lifesCorrelatedOuterColumns.Count > 0;
            if (isCorrelatedScalar)
            {
                rankPartition.AddRange(lifesCorrelatedOuterColumns);
            }
        }

        // A correlated scalar select is rejected if any select item, with its alias removed, is a
        // SqlFunctionExpr.
        if (isCorrelatedScalar && node.Columns.Any(column => UnwrapAlias(column) is SqlFunctionExpr))
        {
            return null;
        }

        var isPlainAggregate = !isAnalytic && node.GroupByClause is null;
        foreach (var keepInfo in keepInfos)
        {
            // In a plain aggregate, a KEEP whose first argument is a SqlCompositeArgument is
            // rejected.
            if (isPlainAggregate
                && keepInfo.SourceNode?.ArgumentList?.Arguments.FirstOrDefault() is SqlCompositeArgument)
            {
                return null;
            }

            // The aggregated argument must be a registrable column. MAX(s) passes, while MAX(a +
            // b) makes TryRegister fail and ends planning. COUNT(*) has no AggArgument, so nothing
            // needs to be projected for it.
            if (keepInfo.AggArgument is not null && !columns.TryRegister(keepInfo.AggArgument))
            {
                return null;
            }
        }

        // Aggregate arguments are registered before the other selected columns, so they claim
        // plain names first. If a.x is an aggregate argument and b.x is selected, a.x is exposed
        // as x and b.x as KEEP_COL_1__.
        if (!isAnalytic)
        {
            RegisterSelectedColumns(node, columns);
        }

        var outerColumns = new List<SqlExpr>();
        // For each item, asterisks are rejected, then KEEP is rewritten. The result is rejected if
        // any KEEP remains in a position the rewriters do not visit, if it contains a subquery, or
        // if one of its FROM-qualified columns cannot be registered.
        foreach (var column in node.Columns)
        {
            var keepFree = UnwrapAlias(column);
            if (keepFree is SqlQualifiedAsterisk or SqlSingleNameExpr { HasAsterisk: true })
            {
                return null;
            }

            var rewritten = isAnalytic
                ? RewriteKeepAnalyticExpr(column, keepInfos)
                : StripKeepFromExpr(column, keepInfos, ctx);
            if (ContainsKeep(rewritten) || ContainsSubquery(rewritten) || !columns.RegisterQualifiedReferences(rewritten))
            {
                return null;
            }

            outerColumns.Add(rewritten);
        }

        // HAVING and ORDER BY also read columns from the derived table, so their qualified inner
        // references are registered in the same way.
        foreach (var clause in new SqlSelectBodyClause[] { node.HavingClause, node.OrderByClause })
        {
            if (clause is not null && (ContainsSubquery(clause) || !columns.RegisterQualifiedReferences(clause)))
            {
                return null;
            }
        }

        // Any other bare name must already match a registered column name. The select list and
        // HAVING may also name DR__, and ORDER BY may also name a select-list alias. An unknown
        // bare name such as ORDER BY z ends planning.
        HashSet<string> outerSelectNames = new(StringComparer.OrdinalIgnoreCase) { DenseRankAlias };
        var outerAliases = new HashSet<string>(
            node.Columns.OfType<SqlExprAliasBase>().Select(alias => alias.GetAliasName()),
            StringComparer.OrdinalIgnoreCase);
        if (!outerColumns.All(col => columns.RegisterBareReferences(col, outerSelectNames))
            || (node.HavingClause is not null && !columns.RegisterBareReferences(node.HavingClause, outerSelectNames))
            || (node.OrderByClause is not null && !columns.RegisterBareReferences(node.OrderByClause, outerAliases)))
        {
            return null;
        }

        // For a correlated plan, the keys must line up with the parent's FROM clause. Otherwise no
        // plan is returned.
        List<AlignedCorrelationKey> alignedKeys = null;
        if (isCorrelatedScalar)
        {
            alignedKeys = TryAlignCorrelationKeys(node, columns, lifesCorrelatedOuterColumns, ctx);
            if (alignedKeys is null)
            {
                return null;
            }
        }

        // OuterColumns are mapped to outer names only here, after every reference has been
        // registered, so each qualified reference can be resolved.
        return new RewritePlan
        {
            IsAnalytic = isAnalytic,
            IsCorrelatedScalar = isCorrelatedScalar,
            KeepInfos = keepInfos,
            Columns = columns,
            RankPartition = rankPartition,
            CorrelationKeys = lifesCorrelatedOuterColumns,
            AlignedKeys = alignedKeys,
            OuterColumns = outerColumns.Select(columns.RewriteSelectItem).ToList()
        };
    }

    /// <summary>
    /// Items that are not column references make TryRegister return false. That result is ignored,
    /// so such items are skipped rather than rejected.
    /// </summary>
    private static void RegisterSelectedColumns(OraSelectBody node, KeepColumnMap columns)
    {
        foreach (var column in node.Columns)
        {
            var keepFree = UnwrapAlias(column);
            if (!IsKeepAggregate(keepFree))
            {
                columns.TryRegister(keepFree);
            }
        }
    }

    /// <summary>
    /// Collects the correlation name and table name of every table factor in the FROM
    /// clause: references qualified by the latter are inner columns, not outer ones.
    /// </summary>
    private static HashSet<string> CollectFromSources(SqlFromClause fromClause)
    {
        // An aliased factor contributes only its alias. An unaliased factor contributes both its
        // full dotted name and its last part: s.emp adds "s.emp" and "emp".
        var sources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var factor in fromClause.DescendentCompounds(false).OfType<SqlTableFactor>())
        {
            if (factor.GetOption<SqlAsCorrelationName>() is { CorrelationName.HasValue: true } correlation)
            {
                sources.Add(string.Join(NamePartSeparator, correlation.CorrelationName.Value.Names));
                continue;
            }

            if (factor is ISqlSingleTableReference { } table && table.GetBaseTableName() is { } tableName)
            {
                var parts = tableName.Names.ToList();
                sources.Add(string.Join(NamePartSeparator, parts));
                sources.Add(parts[^1]);
            }
        }

        return sources;
    }

    private static bool ContainsKeep(ICompound expr)
    {
        return expr is Compound compound && compound.DescendentCompounds(false).OfType<OraKeepDenseRank>().Any();
    }

    private static bool ContainsSubquery(ICompound expr)
    {
        return expr is Compound compound && compound.DescendentCompounds(false).OfType<ISqlQuery>().Any();
    }

    /// <summary>
    /// ReferenceEquals serves as the change signal. The alias is rebuilt with its original name
    /// only when the inner expression was replaced, and otherwise the original alias object is
    /// returned.
    /// </summary>
    private static SqlExpr RewriteAliasedExpr(SqlExprAlias alias, Func<SqlExpr, SqlExpr> rewriteInner)
    {
        var rewrittenInner = rewriteInner(alias.Expr);
        if (!ReferenceEquals(rewrittenInner, alias.Expr))
        {
            return Sql.ExprAlias(rewrittenInner, alias.Alias.HasValue ? alias.Alias.Value : null);
        }

        return alias;
    }

    /// <summary>
    /// Used by the non-analytic rewrite. Because the outer query keeps only the rows with DR__ = 1,
    /// MAX(s) KEEP (...) can become a plain MAX(s). The method recurses through aliases, function
    /// arguments, single-item parentheses and binary operations, and returns any other shape
    /// unchanged for ContainsKeep to catch.
    /// </summary>
    private static SqlExpr StripKeepFromExpr(SqlExpr expr, List<KeepInfo> keepInfos, OraToSnowContext ctx)
    {
        if (expr is SqlExprAlias alias)
        {
            return RewriteAliasedExpr(alias, inner => StripKeepFromExpr(inner, keepInfos, ctx));
        }

        if (expr is SqlCompositeFunction composite && composite.GetFirstPostFunctionOfType<OraKeepDenseRank>() is not null)
        {
            // Rebuilding from the name and argument list drops the post-functions. TryCreatePlan
            // has already ensured that the KEEP is the only one.
            return Sql.FunctionExpr(composite.Name, composite.ArgumentList);
        }

        if (expr is SqlFunctionExpr functionExpr)
        {
            return StripKeepFromFunctionArgs(functionExpr, keepInfos, ctx);
        }

        if (expr is SqlParenthesizedExpr { Expr.Count: 1 } paren)
        {
            var inner = StripKeepFromExpr(paren.GetExpr(), keepInfos, ctx);
            if (ReferenceEquals(inner, paren.GetExpr()))
            {
                return expr;
            }

            return paren.Copy(Sequence.Create<SqlExpr, SqlComma>(inner), ctx);
        }

        if (expr is SqlBinaryOperation binary)
        {
            var left = StripKeepFromExpr(binary.Left, keepInfos, ctx);
            var right = StripKeepFromExpr(binary.Right, keepInfos, ctx);
            if (ReferenceEquals(left, binary.Left) && ReferenceEquals(right, binary.Right))
            {
                return expr;
            }

            return binary.Copy(left, right, ctx);
        }

        return expr;
    }

    /// <summary>
    /// Only SqlArgument entries are recursed into, and other argument kinds are kept as they are. A
    /// new call is built only if at least one argument changed.
    /// </summary>
    private static SqlExpr StripKeepFromFunctionArgs(SqlFunctionExpr funcExpr, List<KeepInfo> keepInfos, OraToSnowContext ctx)
    {
        if (funcExpr.ArgumentList is null)
        {
            return funcExpr;
        }

        var changed = false;
        var args = new List<SqlArgumentBase>();
        foreach (var arg in funcExpr.ArgumentList.Arguments)
        {
            if (arg is SqlArgument sqlArg)
            {
                var strippedExpr = StripKeepFromExpr(sqlArg.Expr, keepInfos, ctx);
                if (!ReferenceEquals(strippedExpr, sqlArg.Expr))
                {
                    args.Add(Sql.Argument(strippedExpr));
                    changed = true;
                }
                else
                {
                    args.Add(arg);
                }
            }
            else
            {
                args.Add(arg);
            }
        }

        if (changed)
        {
            var newArgList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(args));
            return Sql.FunctionExpr(funcExpr.Name, newArgList);
        }

        return funcExpr;
    }

    /// <summary>
    /// Example: MAX(s) KEEP (DENSE_RANK FIRST ORDER BY h) OVER (PARTITION BY d) becomes MAX(CASE
    /// WHEN DR__ = 1 THEN s END) OVER (PARTITION BY d). COUNT(*) becomes COUNT(CASE WHEN DR__ = 1
    /// THEN 1 END). The method does not recurse into function arguments or operators, so a KEEP
    /// nested there survives and ContainsKeep rejects it.
    /// </summary>
    private static SqlExpr RewriteKeepAnalyticExpr(SqlExpr expr, List<KeepInfo> keepInfos)
    {
        if (expr is SqlExprAlias alias)
        {
            return RewriteAliasedExpr(alias, inner => RewriteKeepAnalyticExpr(inner, keepInfos));
        }

        if (expr is SqlCompositeFunction composite && composite.GetFirstPostFunctionOfType<OraKeepDenseRank>() is not null)
        {
            // The KeepInfo is found by reference. The infos were collected from this same select
            // list, so the composite is the node that was recorded.
            var keepInfo = keepInfos.FirstOrDefault(k => ReferenceEquals(k.SourceNode, composite));
            if (keepInfo is null)
            {
                return expr;
            }

            var rankRef = Sql.Eql(Sql.SingleNameExpr(DenseRankAlias), Sql.LiteralExpr(1));
            var aggExpr = keepInfo.AggArgument ?? Sql.LiteralExpr(1);
            var caseWhen = Sql.CaseWhen(rankRef, aggExpr);
            var caseExpr = Sql.CaseExpr(null, Sequence.Create(new List<SqlCaseOption> { caseWhen }));
            var argList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase> { Sql.Argument(caseExpr) }));
            var nameExpr = composite.Name;
            // The original partition clause is reused, and the window has no ORDER BY, so the
            // aggregate covers the whole partition rather than a running frame.
            var windowSpec = Sql.WindowSpecification(null, keepInfo.OverPartition, null, null);
            var windowNameOrSpec = Sql.WindowNameOrSpecification(windowSpec);
            var overExpr = Sql.OverExpression(windowNameOrSpec);
            return Sql.CompositeFunction(nameExpr, argList, Sequence.Create(new List<ISqlPostFunction> { overExpr }));
        }

        return expr;
    }

    /// <summary>
    /// Requires the WHERE condition to be copyable by CopyExpr, which the correlated build needs
    /// later. Every key must have a non-empty qualifier, all keys must share that qualifier, and
    /// the qualifier must name a source in the parent's FROM. The key's column name must also be
    /// distinct from every projected column and outer alias, because the rank CTE exposes all of
    /// them side by side.
    /// </summary>
    private static List<AlignedCorrelationKey> TryAlignCorrelationKeys(OraSelectBody node, KeepColumnMap columns, List<SqlExpr> correlationKeys, OraToSnowContext ctx)
    {
        if (node.WhereClause?.Condition is not { } condition
            || CopyExpr(condition, ctx) is null)
        {
            return null;
        }

        // A parent select with a FROM clause is required, because that FROM is copied into the
        // grouped key table.
        var parent = TryGetImmediateParentSelect(node, ctx);
        if (parent?.FromClause is null)
        {
            return null;
        }

        var parentSources = CollectFromSources(parent.FromClause);
        var aligned = new List<AlignedCorrelationKey>();
        string qualifier = null;
        foreach (var key in correlationKeys)
        {
            if (!columns.TryReadQualifier(key, out var keyQualifier, out var columnName) || keyQualifier.Length == 0)
            {
                return null;
            }

            qualifier ??= keyQualifier;
            if (!qualifier.Equals(keyQualifier, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            if (!parentSources.Contains(keyQualifier) || columns.CollidesWithProjectedColumn(columnName))
            {
                return null;
            }

            aligned.Add(new AlignedCorrelationKey(key, keyQualifier, columnName));
        }

        return aligned.Count == 0 ? null : aligned;
    }

    /// <summary>
    /// Returns the first OraSelectBody yielded by ctx.GetParents() that is not the node itself, or
    /// null if there is none.
    /// </summary>
    private static OraSelectBody TryGetImmediateParentSelect(OraSelectBody node, OraToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            if (parent is OraSelectBody parentSelect && !ReferenceEquals(parentSelect, node))
            {
                return parentSelect;
            }
        }

        return null;
    }

    /// <summary>
    /// With keys d.id and one inner table t, this builds the CTE QK0__ AS SELECT d.id,
    /// &lt;projected columns&gt;, DENSE_RANK() OVER (PARTITION BY d.id ORDER BY ...) AS DR__ FROM
    /// (SELECT d.id FROM &lt;parent FROM&gt; GROUP BY d.id) d JOIN t ON &lt;original WHERE&gt;. It
    /// also builds a lifted scalar lookup that reads QK0__ where DR__ = 1 and EQUAL_NULL(Q__.id,
    /// d.id).
    /// </summary>
    private static SqlSelectBody BuildCorrelatedScalarRewrite(OraSelectBody node, RewritePlan plan, OraToSnowContext ctx)
    {
        // The inner FROM must hold exactly one table, because it becomes the single join partner
        // of the key table.
        if (node.WhereClause is null || node.FromClause is null || node.FromClause.Tables.Count != 1)
        {
            return null;
        }

        var alignedKeys = plan.AlignedKeys;
        var parent = TryGetImmediateParentSelect(node, ctx);
        if (alignedKeys is null || alignedKeys.Count == 0 || parent?.FromClause is null)
        {
            return null;
        }

        // TryAlignCorrelationKeys ensured that every key shares this qualifier. The grouped key
        // table is aliased with it, so the copied WHERE condition still resolves d.id.
        var qualifier = alignedKeys[0].Qualifier;
        var parentGroupingElements = new List<SqlGroupingElement>();
        var correlationKeys = new List<SqlExpr>();
        foreach (var alignedKey in alignedKeys)
        {
            // Each key is copied separately for each place it is used, so no node appears twice in
            // the built tree.
            var parentKey = CopyExpr(alignedKey.Key, ctx);
            var innerKey = CopyExpr(alignedKey.Key, ctx);
            if (parentKey is null || innerKey is null)
            {
                return null;
            }

            correlationKeys.Add(parentKey);
            parentGroupingElements.Add(Sql.GroupingExpr(innerKey));
        }

        var innerAggregateSelect = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(correlationKeys),
            Sequence.Create(new List<SqlSelectBodyClause>
            {
                parent.FromClause.Copy(default, null, ctx),
                Sql.GroupBy(Sequence.Create<SqlGroupingElement, SqlComma>(parentGroupingElements))
            }));
        var derivedAlias = Sql.AsCorrelationName(false, Sql.SimpleName(qualifier));
        var derivedTable = Sql.DerivedTableFactor(
            Sql.SubQuery(Sql.Select(innerAggregateSelect), true, true),
            TableFactorOptionEmitter.CreateSequence(derivedAlias));

        // CopyFromElement handles only object references and table factors. Any other element ends
        // the rewrite.
        if (CopyFromElement(node.FromClause.Tables[0], ctx) is not { } innerFrom)
        {
            return null;
        }

        var joinCondition = CopyExpr(node.WhereClause.Condition, ctx);
        if (joinCondition is null)
        {
            return null;
        }

        var joinedTable = Sql.JoinedTable(
            derivedTable,
            Sql.NaturalQualifiedJoin(
                null, null, null, innerFrom, null,
                Sql.OnCondition(joinCondition)));

        var outerCorrelationKeys = new List<SqlExpr>();
        var rankCteCorrelationKeys = new List<SqlExpr>();
        foreach (var alignedKey in alignedKeys)
        {
            var outerCorrelationKey = CopyExpr(alignedKey.Key, ctx);
            var rankCteCorrelationKey = CopyExpr(alignedKey.Key, ctx);
            if (outerCorrelationKey is null || rankCteCorrelationKey is null)
            {
                return null;
            }

            outerCorrelationKeys.Add(outerCorrelationKey);
            rankCteCorrelationKeys.Add(rankCteCorrelationKey);
        }

        // The CTE exposes the keys first, then the projected inner columns, then DR__, which is
        // ranked within each outer key.
        outerCorrelationKeys.AddRange(plan.Columns.ProjectedColumns());
        outerCorrelationKeys.Add(Sql.ExprAlias(BuildDenseRankExpr(plan.KeepInfos[0], rankCteCorrelationKeys),
            Sql.AsClause(Sql.SimpleName(DenseRankAlias), true)));

        var joinedRankCteSelect = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(outerCorrelationKeys),
            Sequence.Create(new List<SqlSelectBodyClause> { Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(joinedTable)) }));
        // The counter lives in the context, so successive rewrites get distinct names such as
        // QK0__ and then QK1__.
        var rankCteAlias = $"QK{ctx.KeepCteCounter}{ProjectedColumnAliasSuffix}";
        ctx.KeepCteCounter++;
        var rankCte = Sql.CommonTableExpression(
            Sql.SimpleName(rankCteAlias),
            Sql.Select(joinedRankCteSelect),
            recursive: false);

        // The lookup condition starts as DR__ = 1, and an EQUAL_NULL(Q__.<key column>, <outer
        // key>) term is ANDed on for each key.
        SqlExpr rankCondition = Sql.Eql(Sql.SingleNameExpr(DenseRankAlias), Sql.LiteralExpr(1));
        foreach (var keyRef in alignedKeys)
        {
            var outerKey = CopyExpr(keyRef.Key, ctx);
            if (outerKey is null)
            {
                return null;
            }

            var equalNull = Sql.SingleNameExpr("EQUAL_NULL");
            var equalNullArgs = new List<SqlArgumentBase>();
            equalNullArgs.Add(Sql.Argument(Sql.MemberAccessExpr(Sql.SingleNameExpr(SubqueryAlias), Sql.SimpleName(keyRef.ColumnName))));
            equalNullArgs.Add(Sql.Argument(outerKey));
            var equalNullFunc = Sql.FunctionExpr(equalNull, Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(equalNullArgs)));
            rankCondition = Sql.And(rankCondition, equalNullFunc);
        }

        // A scalar subquery must yield a single column. The check comes after the CTE is built,
        // and a failure still discards everything.
        if (plan.OuterColumns.Count != 1)
        {
            return null;
        }

        var liftedExpr = LiftOuterExpression(plan.OuterColumns[0], plan.KeepInfos, alignedKeys[0].Qualifier, rankCteAlias, rankCondition, ctx);
        if (liftedExpr is null)
        {
            return null;
        }

        // The lifted expression is stored under the nearest enclosing SqlSubQuery, and the CTE is
        // queued in PendingKeepCtes. Both are recorded only after every earlier step has
        // succeeded.
        if (ctx.GetParents().FirstOfType<SqlSubQuery>(ctx) is not { } parentSubquery)
        {
            return null;
        }

        ctx.KeepLiftedSubqueries[parentSubquery] = liftedExpr;
        ctx.PendingKeepCtes.Add(rankCte);
        return node;
    }

    /// <summary>
    /// Splits an expression between the outer query and the rank CTE. A subtree that does not
    /// reference the outer qualifier is copied, and it is wrapped in a lookup subquery if it holds
    /// a KEEP aggregate. A subtree that does reference the qualifier is recursed into, so its outer
    /// columns stay in place. For example, MAX(s) + d.bonus becomes (SELECT MAX(s) FROM QK0__ Q__
    /// WHERE ...) + d.bonus.
    /// </summary>
    private static SqlExpr LiftOuterExpression(SqlExpr expr, List<KeepInfo> keepInfos, string qualifier, string cteName, SqlExpr lookup, OraToSnowContext ctx)
    {
        if (!ReferencesQualifier(expr, qualifier))
        {
            // CopyExpr returns null for shapes it cannot copy, and that null propagates to the
            // caller as a failure.
            var liftedConstant = CopyExpr(expr, ctx);
            if (!ContainsKeepAggregate(expr, keepInfos))
            {
                return liftedConstant;
            }

            var aggregateLookup = CopyExpr(lookup, ctx);
            if (liftedConstant is null || aggregateLookup is null)
            {
                return null;
            }

            return WrapAggregateSubquery(liftedConstant, cteName, aggregateLookup);
        }

        switch (expr)
        {
            case SqlBinaryOperation binary:
                var left = LiftOuterExpression(binary.Left, keepInfos, qualifier, cteName, lookup, ctx);
                var right = LiftOuterExpression(binary.Right, keepInfos, qualifier, cteName, lookup, ctx);
                if (left is null || right is null)
                {
                    return null;
                }

                return binary.Copy(left, right, ctx);
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                var liftedParenthesized = LiftOuterExpression(parenthesized.GetExpr(), keepInfos, qualifier, cteName, lookup, ctx);
                if (liftedParenthesized is null)
                {
                    return null;
                }

                return parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(liftedParenthesized), ctx);
            case SqlExprAlias alias:
                var liftedInner = LiftOuterExpression(alias.Expr, keepInfos, qualifier, cteName, lookup, ctx);
                if (liftedInner is null)
                {
                    return null;
                }

                return alias.Copy(liftedInner, null, ctx);
            // Function calls that reference the outer qualifier have each argument lifted on its
            // own, so in NVL(MAX(s), d.x) the MAX(s) becomes a lookup while d.x stays.
            case SqlFunctionExpr function:
                return LiftFunctionArguments(function, keepInfos, qualifier, cteName, lookup, ctx);
            default:
                // Other shapes that reference the qualifier are copied whole. An uncopyable shape
                // yields null.
                return CopyExpr(expr, ctx);
        }
    }

    /// <summary>
    /// Fails if the name cannot be copied, if there is no argument list, or if any argument is not
    /// a SqlArgument.
    /// </summary>
    private static SqlExpr LiftFunctionArguments(SqlFunctionExpr function, List<KeepInfo> keepInfos, string qualifier, string cteName, SqlExpr lookup, OraToSnowContext ctx)
    {
        var copiedName = CopyExpr(function.Name, ctx);
        if (copiedName is null || function.ArgumentList is null)
        {
            return null;
        }

        var arguments = new List<SqlArgumentBase>();
        foreach (var argument in function.ArgumentList.Arguments)
        {
            if (argument is not SqlArgument sqlArgument)
            {
                return null;
            }

            var argumentValue = LiftOuterExpression(sqlArgument.Expr, keepInfos, qualifier, cteName, lookup, ctx);
            if (argumentValue is null)
            {
                return null;
            }

            arguments.Add(Sql.Argument(argumentValue));
        }

        return function.Copy(copiedName, Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments)), ctx);
    }

    /// <summary>
    /// True when the expression itself or any SqlFunctionExpr descendant holds a
    /// KEEP aggregate.
    /// </summary>
    private static bool ContainsKeepAggregate(SqlExpr expr, List<KeepInfo> keepInfos)
    {
        // KEEP has already been stripped at this point, so matching goes by function name. MAX(s)
        // counts as a KEEP aggregate whenever any KEEP in the select was a MAX.
        if (expr is SqlFunctionExpr ownFunction && IsKeepAggregate(ownFunction, keepInfos))
        {
            return true;
        }

        return expr is Compound compound
            && compound.DescendentCompounds(false).OfType<SqlFunctionExpr>().Any(function => IsKeepAggregate(function, keepInfos));
    }

    /// <summary>
    /// Matches a function call by name against the KEEP aggregates collected for the select.
    /// </summary>
    private static bool IsKeepAggregate(SqlFunctionExpr function, List<KeepInfo> keepInfos)
    {
        // Only calls whose name is a SqlExprName can match. The dotted name is compared without
        // regard to case.
        if (function.Name is not SqlExprName name)
        {
            return false;
        }

        var functionName = string.Join(NamePartSeparator, name.Names);
        return keepInfos.Any(keepInfo =>
            keepInfo.SourceNode?.Name is SqlExprName keepName
            && functionName.Equals(string.Join(NamePartSeparator, keepName.Names), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// True when the expression, or any name below it, is a qualified name whose first part equals
    /// the qualifier. Single-part names never match.
    /// </summary>
    private static bool ReferencesQualifier(SqlExpr expr, string qualifier)
    {
        if (expr is SqlExprName name && QualifierEquals(name, qualifier))
        {
            return true;
        }

        if (expr is not Compound compound)
        {
            return false;
        }

        foreach (var nestedName in compound.DescendentCompounds(false).OfType<SqlExprName>())
        {
            if (QualifierEquals(nestedName, qualifier))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the first part is compared: d.x matches d, while s.d.x does not.
    /// </summary>
    private static bool QualifierEquals(SqlExprName name, string qualifier)
    {
        var parts = name.Names.ToList();
        if (parts.Count < 2)
        {
            return false;
        }

        return parts[0].Equals(qualifier, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Builds (SELECT &lt;aggregate&gt; FROM &lt;cteName&gt; Q__ WHERE &lt;lookup&gt;), so the
    /// aggregate runs over the CTE rows of rank 1 that belong to the current outer key.
    /// </summary>
    private static SqlSubQuery WrapAggregateSubquery(SqlExpr aggregate, string cteName, SqlExpr lookup)
    {
        var lookupTable = Sql.TableOrQueryFactor(
            Sql.SimpleName(cteName),
            new List<ISqlTableFactorOption>
            {
                Sql.AsCorrelationName(false, Sql.SimpleName(SubqueryAlias))
            });
        var selectBody = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(new SqlExpr[] { aggregate }),
            Sequence.Create(new SqlSelectBodyClause[]
            {
                Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(new SqlFromElement[] { lookupTable })),
                Sql.WhereClause(lookup)
            }));
        return Sql.SubQuery(Sql.Select(selectBody), true, true);
    }

    /// <summary>
    /// Deep-copies only binary operations, parentheses, functions, names and literals. Any other
    /// node type returns null, which callers treat as "cannot rewrite".
    /// </summary>
    private static SqlExpr CopyExpr(SqlExpr expr, OraToSnowContext ctx)
    {
        return expr switch
        {
            SqlBinaryOperation binary => CopyBinary(binary, ctx),
            SqlParenthesizedExpr parenthesized => CopyParenthesized(parenthesized, ctx),
            SqlFunctionExpr function => CopyFunction(function, ctx),
            SqlExprName name => CopyName(name, ctx),
            SqlLiteralExpr literal => literal.Copy(null, ctx),
            _ => null
        };
    }

    private static SqlExpr CopyBinary(SqlBinaryOperation binary, OraToSnowContext ctx)
    {
        var left = CopyExpr(binary.Left, ctx);
        var right = CopyExpr(binary.Right, ctx);
        return left is null || right is null ? null : binary.Copy(left, right, ctx);
    }

    private static SqlExpr CopyParenthesized(SqlParenthesizedExpr parenthesized, OraToSnowContext ctx)
    {
        var children = new List<SqlExpr>();
        foreach (var child in parenthesized.Expr)
        {
            var copy = CopyExpr(child, ctx);
            if (copy is null)
            {
                return null;
            }

            children.Add(copy);
        }

        return parenthesized.Copy(Sequence.Create<SqlExpr, SqlComma>(children), ctx);
    }

    private static SqlExpr CopyFunction(SqlFunctionExpr function, OraToSnowContext ctx)
    {
        var copiedName = CopyExpr(function.Name, ctx);
        if (copiedName is null)
        {
            return null;
        }

        if (function.ArgumentList is null)
        {
            return function.Copy(copiedName, null, ctx);
        }

        var arguments = new List<SqlArgumentBase>();
        foreach (var argument in function.ArgumentList.Arguments)
        {
            if (argument is not SqlArgument sqlArgument)
            {
                return null;
            }

            var argumentValue = CopyExpr(sqlArgument.Expr, ctx);
            if (argumentValue is null)
            {
                return null;
            }

            arguments.Add(Sql.Argument(argumentValue));
        }

        return function.Copy(copiedName, Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments)), ctx);
    }

    /// <summary>
    /// Member access copies its owner recursively, and qualified names copy both sides. Any other
    /// kind of name returns null.
    /// </summary>
    private static SqlExprName CopyName(SqlExprName name, OraToSnowContext ctx)
    {
        switch (name)
        {
            case SqlMemberAccessExpr memberAccess:
                var owner = CopyExpr(memberAccess.Owner, ctx);
                return owner is null
                    ? null
                    : memberAccess.Copy(owner, memberAccess.Member.Copy(null, ctx), ctx);
            case SqlQualifiedNameExpr qualifiedName:
                var leftName = CopyName(qualifiedName.Left, ctx);
                var rightName = CopyName(qualifiedName.Right, ctx);
                return leftName is null || rightName is null
                    ? null
                    : qualifiedName.Copy(leftName, rightName, ctx);
            case SqlSingleNameExpr singleName:
                return singleName.Copy(null, ctx);
        }
        return null;
    }

    /// <summary>
    /// Only OraNameObjectReference and SqlTableOrQueryFactor elements are copied. Anything else
    /// returns null.
    /// </summary>
    private static SqlTableReference CopyFromElement(SqlFromElement element, OraToSnowContext ctx)
    {
        switch (element)
        {
            case OraNameObjectReference objectReference:
                return objectReference.Copy(null, null, ctx);
            case SqlTableOrQueryFactor factor:
                return factor.Copy(null, null, ctx);
        }

        return null;
    }

    /// <summary>
    /// The decoration is cleared on the nearest enclosing SqlSubQuery, if one is found.
    /// </summary>
    private static void ClearRequiredAggregateWrap(OraToSnowContext ctx)
    {
        if (ctx.GetParents().FirstOfType<SqlSubQuery>(ctx) is { } subQuery)
        {
            Decorations.ClearDecorationCorrelatedSubqueryRequiresAggregateFunction(subQuery, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Wraps the inner select as (inner) Q__ and makes it the only element of a new FROM clause.
    /// </summary>
    private static SqlFromClause BuildDerivedTableFromClause(SqlSelectBody innerSelectBody)
    {
        var innerSelect = Sql.Select(innerSelectBody);
        var subQuery = Sql.SubQuery(innerSelect, true, true);
        var correlationName = Sql.AsCorrelationName(false, Sql.SimpleName(SubqueryAlias));
        var derivedTable = Sql.DerivedTableFactor(subQuery, TableFactorOptionEmitter.CreateSequence(correlationName));
        return Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(derivedTable));
    }

    /// <summary>
    /// Builds DENSE_RANK() OVER ([PARTITION BY keys] ORDER BY keep order). With no partition keys,
    /// as in a plain aggregate without GROUP BY, all rows are ranked together.
    /// </summary>
    private static SqlExpr BuildDenseRankExpr(KeepInfo keepInfo, List<SqlExpr> partitionByExprs)
    {
        var functionName = Sql.SingleNameExpr(Sql.Ident("DENSE_RANK"));
        var argList = Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>()));

        var orderByItems = BuildDenseRankOrderBy(keepInfo);

        SqlWindowPartitionClause windowPartition = null;
        if (partitionByExprs.Count > 0)
        {
            var partitionSeq = Sequence.Create<SqlExpr, SqlComma>(partitionByExprs);
            windowPartition = Sql.WindowPartitionClause(null, partitionSeq, null);
        }

        var orderBy = Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(orderByItems));
        var windowSpec = Sql.WindowSpecification(null, windowPartition, orderBy, null);
        var windowNameOrSpec = Sql.WindowNameOrSpecification(windowSpec);
        var overExpr = Sql.OverExpression(windowNameOrSpec);

        return Sql.CompositeFunction(functionName, argList, Sequence.Create(new List<ISqlPostFunction> { overExpr }));
    }

    /// <summary>
    /// LAST becomes FIRST by reversing every order item, so the group wanted sits at rank 1. ORDER
    /// BY h DESC NULLS LAST under LAST becomes h ASC NULLS FIRST.
    /// </summary>
    private static List<SqlOrderByValue> BuildDenseRankOrderBy(KeepInfo keepInfo)
    {
        var result = new List<SqlOrderByValue>();
        var reverse = keepInfo.IsLast;

        foreach (var orderValue in keepInfo.OrderByColumns)
        {
            if (orderValue is SqlOrderDirection orderDirection)
            {
                var isDesc = false;
                if (orderDirection.Direc is { HasValue: true } dir && dir.Value is SqlAscDescDirection asc)
                {
                    isDesc = asc.Direction.Kind == Miberia.AnsiSql.AST.Keyword.Desc;
                }

                var finalDesc = reverse ? !isDesc : isDesc;

                bool nullsFirst;
                if (orderDirection.NullsDirec is { HasValue: true } nullsVal)
                {
                    nullsFirst = nullsVal.Value.NullDirec.Kind == Miberia.AnsiSql.AST.Keyword.First;
                    if (reverse)
                    {
                        nullsFirst = !nullsFirst;
                    }
                }
                else
                {
                    // With no explicit NULLS clause, placement follows the final direction: nulls
                    // go first when descending and last when ascending. A bare h under LAST
                    // becomes h DESC NULLS FIRST.
                    nullsFirst = finalDesc;
                }

                var dirExpr = Sql.AscDescDirection(Sql.DirectionKeyword(finalDesc ? Direction.Desc : Direction.Asc));
                var nullsExpr = Sql.NullsFirstLast(nullsFirst ? NullDirection.First : NullDirection.Last);
                result.Add(Sql.OrderDirection(orderDirection.Expr, dirExpr, nullsExpr));
            }
            else
            {
                // Order items that are not SqlOrderDirection get ASC NULLS LAST, or DESC NULLS
                // FIRST under LAST.
                var expr = orderValue is SqlOrderDirection od ? od.Expr : Sql.SingleNameExpr("?");
                if (reverse)
                {
                    var dirExpr = Sql.AscDescDirection(Sql.DirectionKeyword(Direction.Desc));
                    var nullsExpr = Sql.NullsFirstLast(NullDirection.First);
                    result.Add(Sql.OrderDirection(expr, dirExpr, nullsExpr));
                }
                else
                {
                    var dirExpr = Sql.AscDescDirection(Sql.DirectionKeyword(Direction.Asc));
                    var nullsExpr = Sql.NullsFirstLast(NullDirection.Last);
                    result.Add(Sql.OrderDirection(expr, dirExpr, nullsExpr));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the KEEP's OVER partition expressions in order. For a KEEP without OVER the list is
    /// empty.
    /// </summary>
    private static List<SqlExpr> CollectPartitionExprs(KeepInfo keepInfo)
    {
        var result = new List<SqlExpr>();
        if (keepInfo.OverPartition is null)
        {
            return result;
        }

        foreach (var part in keepInfo.OverPartition.PartitionReference)
        {
            result.Add(part);
        }

        return result;
    }

    private static SqlExpr UnwrapAlias(SqlExpr expr)
    {
        return expr is SqlExprAlias alias ? alias.Expr : expr;
    }

    /// <summary>
    /// Walks each select item through aliases, function arguments, parentheses and binary
    /// operations. The walk stops at a KEEP composite, so nothing inside a KEEP's own arguments is
    /// collected.
    /// </summary>
    private static List<KeepInfo> CollectKeepInfos(OraSelectBody node)
    {
        var result = new List<KeepInfo>();
        foreach (var column in node.Columns)
        {
            CollectKeepInfoFromExpr(column, result);
        }

        return result;
    }

    private static void CollectKeepInfoFromExpr(SqlExpr expr, List<KeepInfo> result)
    {
        if (expr is SqlExprAlias alias)
        {
            CollectKeepInfoFromExpr(alias.Expr, result);
            return;
        }

        if (expr is SqlCompositeFunction composite)
        {
            var keep = composite.GetFirstPostFunctionOfType<OraKeepDenseRank>();
            if (keep is not null)
            {
                result.Add(CreateKeepInfo(composite, keep));
                return;
            }
        }

        if (expr is SqlFunctionExpr { ArgumentList: not null } functionExpr)
        {
            foreach (var arg in functionExpr.ArgumentList.Arguments)
            {
                if (arg is SqlArgument sqlArg)
                {
                    CollectKeepInfoFromExpr(sqlArg.Expr, result);
                }
            }

            return;
        }

        if (expr is SqlParenthesizedExpr parenthesizedExpr)
        {
            foreach (var inner in parenthesizedExpr.Expr)
            {
                CollectKeepInfoFromExpr(inner, result);
            }

            return;
        }

        if (expr is SqlBinaryOperation binary)
        {
            CollectKeepInfoFromExpr(binary.Left, result);
            CollectKeepInfoFromExpr(binary.Right, result);
        }
    }

    /// <summary>
    /// The first argument supplies AggArgument, taken from either a plain argument or a composite
    /// argument. An asterisk argument, as in COUNT(*), leaves it null, so no column has to be
    /// projected for it.
    /// </summary>
    private static KeepInfo CreateKeepInfo(SqlCompositeFunction composite, OraKeepDenseRank keep)
    {
        bool isLast = keep.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.LAST;
        SqlExpr aggArg = null;
        if (composite.ArgumentList?.Arguments is { } args)
        {
            var firstArg = args.FirstOrDefault();
            if (firstArg is SqlArgument sqlArg)
            {
                aggArg = sqlArg.Expr;
            }
            else if (firstArg is SqlCompositeArgument compositeArg)
            {
                aggArg = compositeArg.GetExpression();
            }
        }

        if (aggArg is SqlSingleNameExpr { HasAsterisk: true })
        {
            aggArg = null;
        }

        var orderByColumns = new List<SqlOrderByValue>();
        if (keep.OrderBy?.Columns is { } keepOrderColumns)
        {
            foreach (var orderByValue in keepOrderColumns)
            {
                orderByColumns.Add(orderByValue);
            }
        }

        SqlWindowPartitionClause overPartition = null;
        // Only a present OVER clause sets OverPartition. Its presence is what marks the KEEP as
        // analytic.
        if (keep.OverPartitionClause is { HasValue: true } overClause)
        {
            overPartition = overClause.Value.WindowPartitionClause.Value;
        }

        return new KeepInfo
        {
            SourceNode = composite,
            IsLast = isLast,
            AggArgument = aggArg,
            OrderByColumns = orderByColumns,
            OverPartition = overPartition
        };
    }

    /// <summary>
    /// The checks run in order: at least one KEEP needs a select-level rewrite, only supported
    /// clauses are present, there is a single KEEP signature, and a non-analytic KEEP is not mixed
    /// with plain aggregates. TryCreatePlan is called last.
    /// </summary>
    private static bool NeedsSelectLevelRewrite(OraSelectBody node, OraToSnowContext ctx)
    {
        var hasKeepInColumns = false;
        foreach (var column in node.Columns)
        {
            if (ExprNeedsSelectLevelRewrite(column))
            {
                hasKeepInColumns = true;
                break;
            }
        }

        if (!hasKeepInColumns)
        {
            return false;
        }

        if (!HasOnlyRewritableClauses(node))
        {
            return false;
        }

        if (HasMultipleDistinctKeepSpecs(node))
        {
            return false;
        }

        if (!SelectKeepIsAnalytic(node) && HasNonKeepAggregate(node))
        {
            return false;
        }

        return TryCreatePlan(node, ctx) is not null;
    }

    /// <summary>
    /// Allowed clauses are FROM, WHERE, GROUP BY, HAVING, ORDER BY, INTO and the row-limiting
    /// clause. Any other clause rejects the select.
    /// </summary>
    private static bool HasOnlyRewritableClauses(OraSelectBody node)
    {
        foreach (var clause in node.SelectBodyClauses)
        {
            if (clause is not (SqlFromClause or SqlWhereClause or SqlGroupBy or SqlHavingClause or SqlOrderBy or SqlInto or OraRowLimitingClause))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// A select such as MAX(s) KEEP (...) combined with SUM(x) is rejected, because the outer
    /// filter DR__ = 1 would change the SUM. HAVING and ORDER BY are scanned only when they contain
    /// no KEEP.
    /// </summary>
    private static bool HasNonKeepAggregate(OraSelectBody node)
    {
        foreach (var column in node.Columns)
        {
            var simplified = UnwrapAlias(column);
            if (!IsKeepAggregate(simplified) && ContainsAggregateCall(simplified))
            {
                return true;
            }
        }

        foreach (var clause in new SqlSelectBodyClause[] { node.HavingClause, node.OrderByClause })
        {
            if (clause is not null && !ContainsKeep(clause)
                && clause.DescendentCompounds(false).OfType<SqlExpr>().Any(IsAggregateFunctionCall))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsKeepAggregate(SqlExpr expr)
    {
        return expr is SqlCompositeFunction composite && composite.GetFirstPostFunctionOfType<OraKeepDenseRank>() is not null;
    }

    private static bool SelectKeepIsAnalytic(OraSelectBody node)
    {
        foreach (var keepInfo in CollectKeepInfos(node))
        {
            if (keepInfo.OverPartition is not null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The item itself is not counted if it is a KEEP aggregate, and neither is any KEEP aggregate
    /// below it. Any other call named in AggregateFunctionNames counts.
    /// </summary>
    private static bool ContainsAggregateCall(SqlExpr expr)
    {
        if (IsKeepAggregate(expr))
        {
            return false;
        }

        if (IsAggregateFunctionCall(expr))
        {
            return true;
        }

        foreach (var nested in expr.DescendentCompounds(false).OfType<SqlExpr>())
        {
            if (!IsKeepAggregate(nested) && IsAggregateFunctionCall(nested))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Recognition goes by name text alone. A composite function that carries KEEP is excluded.
    /// </summary>
    private static bool IsAggregateFunctionCall(SqlExpr expr)
    {
        if (expr is SqlFunctionExpr functionExpr)
        {
            return AggregateFunctionNames.Contains(GetExprText(functionExpr.Name));
        }

        return expr is SqlCompositeFunction compositeFunction
            && compositeFunction.GetFirstPostFunctionOfType<OraKeepDenseRank>() is null
            && AggregateFunctionNames.Contains(GetExprText(compositeFunction.Name));
    }

    /// <summary>
    /// With zero or one KEEP there is nothing to compare. Otherwise more than one distinct
    /// signature means more than one rank would be needed, and the select is rejected.
    /// </summary>
    private static bool HasMultipleDistinctKeepSpecs(OraSelectBody node)
    {
        List<KeepInfo> keepInfos = CollectKeepInfos(node);
        if (keepInfos.Count <= 1)
        {
            return false;
        }

        var signature = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var keepInfo in keepInfos)
        {
            signature.Add(GetDenseRankSignature(keepInfo));
        }

        return signature.Count > 1;
    }

    /// <summary>
    /// The signature is FIRST or LAST, then the partition, then the order text, separated by "|",
    /// for example "FIRST||h  ". The aggregate name and its argument are not part of it, so MAX(s)
    /// and MIN(t) with the same KEEP share a single rank.
    /// </summary>
    private static string GetDenseRankSignature(KeepInfo keepInfo)
    {
        var partitionText = keepInfo.OverPartition is null
            ? string.Empty
            : string.Join(",", keepInfo.OverPartition.PartitionReference.Select(GetExprText));
        var orderByText = string.Join(",", keepInfo.OrderByColumns.Select(GetOrderByValueText));
        return $"{(keepInfo.IsLast ? "LAST" : "FIRST")}|{partitionText}|{orderByText}";
    }

    /// <summary>
    /// Joins the expression text, the direction text and the nulls text with spaces. A missing part
    /// leaves an empty slot.
    /// </summary>
    private static string GetOrderByValueText(SqlOrderByValue orderValue)
    {
        if (orderValue is not SqlOrderDirection orderDirection)
        {
            return orderValue?.ToString() ?? string.Empty;
        }

        var expr = GetExprText(orderDirection.Expr);
        var direction = orderDirection.Direc is { HasValue: true } dir
            && dir.Value is SqlAscDescDirection ascDesc
            ? ascDesc.Direction.Text
            : string.Empty;
        var nulls = orderDirection.NullsDirec is { HasValue: true } nullsDirection
            ? nullsDirection.Value.NullDirec.Text
            : string.Empty;
        return $"{expr} {direction} {nulls}";
    }

    /// <summary>
    /// Looks for a KEEP that this replacer should handle. A KEEP with extra post-functions, or one
    /// that CanBeHandledBySimpleReplacer accepts, returns false without its arguments being
    /// examined.
    /// </summary>
    private static bool ExprNeedsSelectLevelRewrite(SqlExpr expr)
    {
        if (expr is SqlExprAlias alias)
        {
            return ExprNeedsSelectLevelRewrite(alias.Expr);
        }

        if (expr is SqlCompositeFunction composite)
        {
            var keep = composite.GetFirstPostFunctionOfType<OraKeepDenseRank>();
            if (keep is not null)
            {
                if (composite.PostFunctions.Count != 1)
                {
                    return false;
                }

                if (CanBeHandledBySimpleReplacer(composite, keep))
                {
                    return false;
                }

                return true;
            }
        }

        if (expr is SqlFunctionExpr { ArgumentList: not null } functionExpr)
        {
            foreach (var arg in functionExpr.ArgumentList.Arguments)
            {
                if (arg is SqlArgument sqlArg && ExprNeedsSelectLevelRewrite(sqlArg.Expr))
                {
                    return true;
                }
            }
        }

        if (expr is SqlParenthesizedExpr parenthesizedExpr)
        {
            foreach (var inner in parenthesizedExpr.Expr)
            {
                if (ExprNeedsSelectLevelRewrite(inner))
                {
                    return true;
                }
            }
        }

        if (expr is SqlBinaryOperation binary)
        {
            return ExprNeedsSelectLevelRewrite(binary.Left) || ExprNeedsSelectLevelRewrite(binary.Right);
        }

        return false;
    }

    /// <summary>
    /// Only an analytic KEEP qualifies: MAX with FIRST (as
    /// OraFirstOrLastFunctionReplacer.IsMaxFunction decides) or MIN with LAST. Those cases are not
    /// rewritten by this class.
    /// </summary>
    private static bool CanBeHandledBySimpleReplacer(SqlCompositeFunction composite, OraKeepDenseRank keep)
    {
        if (!keep.OverPartitionClause.HasValue)
        {
            return false;
        }

        var isMax = OraFirstOrLastFunctionReplacer.IsMaxFunction(composite);
        var isFirstWithMax = keep.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.First && isMax;
        var isMin = GetExprText(composite.Name).Equals("MIN", StringComparison.OrdinalIgnoreCase);
        var isLastWithMin = keep.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.LAST && isMin;

        return isFirstWithMax || isLastWithMin;
    }

    /// <summary>
    /// A single name yields its text and a qualified name its dotted parts. Any other expression
    /// falls back to ToString, and null yields an empty string.
    /// </summary>
    private static string GetExprText(SqlExpr expr)
    {
        if (expr is SqlSingleNameExpr sqlName)
        {
            return sqlName.Name.Text;
        }

        if (expr is SqlExprName qualifiedName and (SqlQualifiedNameExpr or SqlMemberAccessExpr))
        {
            return string.Join(NamePartSeparator, qualifiedName.Names);
        }

        return expr?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// Describes the rewrite: the rank column is computed in a derived table over the
    /// original FROM clause so it stays out of the WHERE clause.
    /// </summary>
    private sealed class RewritePlan
    {
        /// <summary>
        /// True when the first KEEP has an OVER partition. The outer query then keeps every row and
        /// uses CASE inside windows instead of a DR__ = 1 filter.
        /// </summary>
        public bool IsAnalytic { get; init; }

        public bool IsCorrelatedScalar { get; init; }

        /// <summary>
        /// Null unless IsCorrelatedScalar. Otherwise it holds the keys checked against the parent
        /// FROM, all sharing one qualifier.
        /// </summary>
        public List<AlignedCorrelationKey> AlignedKeys { get; init; }

        public List<KeepInfo> KeepInfos { get; init; } = [];

        public KeepColumnMap Columns { get; init; } = new(new HashSet<string>());

        /// <summary>
        /// The PARTITION BY of the generated DENSE_RANK: grouping columns, OVER partition
        /// expressions, or correlated outer keys.
        /// </summary>
        public List<SqlExpr> RankPartition { get; init; } = [];

        public List<SqlExpr> CorrelationKeys { get; init; } = [];

        /// <summary>
        /// The select items with KEEP removed and references mapped to the outer names exposed by
        /// the derived table.
        /// </summary>
        public List<SqlExpr> OuterColumns { get; init; } = [];
    }

    /// <summary>
    /// A KEEP (DENSE_RANK FIRST|LAST) aggregate found in the select list.
    /// AggArgument is null when the aggregate has no argument or takes an asterisk.
    /// </summary>
    private sealed class KeepInfo
    {
        public SqlCompositeFunction SourceNode { get; init; }
        /// <summary>
        /// True for LAST. BuildDenseRankOrderBy then reverses the order so rank 1 is the last
        /// group.
        /// </summary>
        public bool IsLast { get; init; }
        public SqlExpr AggArgument { get; init; }
        public List<SqlOrderByValue> OrderByColumns { get; init; } = [];
        public SqlWindowPartitionClause OverPartition { get; init; }
    }

    /// <summary>
    /// Records the inner column references that the derived table or CTE must project, and the name
    /// each one is exposed under. fromSources holds the qualifiers that count as inner. columns
    /// keeps registration order, which becomes projection order. byReference is keyed by
    /// "qualifier.column", with ".column" for an unqualified name. byColumnName groups the
    /// registrations that share a column name.
    /// </summary>
    private sealed class KeepColumnMap(HashSet<string> fromSources)
    {
        private readonly List<ProjectedColumn> columns = [];
        private readonly Dictionary<string, ProjectedColumn> byReference = new(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<ProjectedColumn>> byColumnName = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Collects the outer column references of a correlated inner predicate,
        /// returning false when anything but them needs to leave the inner query.
        /// </summary>
        public bool TryCollectOuterColumns(SqlExpr node, List<SqlExpr> keys)
        {
            // A nested query in the predicate rules out the rewrite.
            if (node.DescendentCompounds(false).OfType<ISqlQuery>().Any())
            {
                return false;
            }

            // Keys already in the list are noted, so repeated outer references are added only
            // once.
            var keyRefs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlExpr key in keys)
            {
                if (TryReadQualifier(key, out var keyQualifier, out var keyName))
                {
                    keyRefs.Add(GetKey(keyQualifier, keyName));
                }
            }

            foreach (var name in GetOutermostQualifiedNames(node))
            {
                // Names that are unqualified or qualified by a FROM source are inner columns and
                // are skipped.
                if (!TryGetQualifiedParts(name, out var qualifier, out var columnName) || fromSources.Contains(qualifier))
                {
                    continue;
                }

                // An outer reference such as d.* cannot become a key, so the predicate is
                // rejected.
                if (qualifier.Length == 0 || columnName == "*")
                {
                    return false;
                }

                var key = GetKey(qualifier, columnName);
                if (keyRefs.Add(key))
                {
                    keys.Add(name);
                }
            }

            return true;
        }

        public bool TryReadQualifier(SqlExpr expr, out string qualifier, out string columnName)
        {
            return TryGetQualifiedParts(expr, out qualifier, out columnName);
        }

        /// <summary>
        /// Returns false only when the expression is not a column reference. Example: registering x
        /// and then e.x reuses the unqualified entry. Registering a.x and then b.x projects b.x as
        /// KEEP_COL_1__, since columns.Count is 1 at that moment.
        /// </summary>
        public bool TryRegister(SqlExpr expr)
        {
            if (!TryGetColumnReference(expr, out var qualifier, out var columnName))
            {
                return false;
            }

            var key = GetKey(qualifier, columnName);
            // A reference registered earlier is accepted again without any change.
            if (byReference.ContainsKey(key))
            {
                return true;
            }

            if (!byColumnName.TryGetValue(columnName, out var sameNameColumns))
            {
                sameNameColumns = [];
                byColumnName.Add(columnName, sameNameColumns);
            }

            // An unqualified reference also matches a qualified reference to the same
            // column, hence one of the candidates must be unqualified.
            if (sameNameColumns.Count > 0
                && (qualifier.Length == 0
                    || sameNameColumns.All(projected => projected.Qualifier.Length == 0)))
            {
                byReference.Add(key, sameNameColumns[0]);
                return true;
            }

            var aliasName = columnName;
            if (sameNameColumns.Count > 0)
            {
                aliasName = $"{ProjectedColumnAliasPrefix}{columns.Count}{ProjectedColumnAliasSuffix}";
            }

            var projected = new ProjectedColumn(expr, qualifier, columnName, aliasName);
            columns.Add(projected);
            sameNameColumns.Add(projected);
            byReference.Add(key, projected);
            return true;
        }

        public bool RegisterQualifiedReferences(ICompound node)
        {
            // Only names qualified by a FROM source are registered. Outer-qualified names, such as
            // correlation keys, pass through untouched.
            foreach (var name in GetOutermostQualifiedNames(node))
            {
                if (TryGetQualifiedParts(name, out var qualifier, out _) && fromSources.Contains(qualifier) && !TryRegister(name))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A bare name passes if it is in outerNames, or if its column name is already registered
        /// and TryRegister accepts it, which links it to the existing projection.
        /// </summary>
        public bool RegisterBareReferences(ICompound node, ISet<string> outerNames)
        {
            foreach (var name in GetBareNames(node))
            {
                var text = name.Name.Text;
                if (!outerNames.Contains(text) && (!byColumnName.TryGetValue(text, out var candidates) || candidates.Count == 0 || !TryRegister(name)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A column whose outer name equals its column name is emitted as its source expression.
        /// Any other column is aliased, as in b.x AS KEEP_COL_1__.
        /// </summary>
        public List<SqlExpr> ProjectedColumns()
        {
            var result = new List<SqlExpr>();
            foreach (var column in columns)
            {
                if (column.OuterName.Equals(column.ColumnName, StringComparison.OrdinalIgnoreCase))
                {
                    result.Add(column.Source);
                }
                else
                {
                    result.Add(Sql.ExprAlias(column.Source, Sql.AsClause(Sql.SimpleName(column.OuterName), true)));
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the given name, case-insensitively, with both the column name and the outer
        /// name of every projected column.
        /// </summary>
        public bool CollidesWithProjectedColumn(string columnName)
        {
            foreach (var column in columns)
            {
                if (column.ColumnName.Equals(columnName, StringComparison.OrdinalIgnoreCase)
                    || column.OuterName.Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces each registered qualified or member-access name with a bare reference to its
        /// outer name, so e.dept becomes dept and b.x becomes KEEP_COL_1__. Unregistered names are
        /// left as they are. Execute may replace the root, which is why node is passed by
        /// reference.
        /// </summary>
        public T RewriteReferences<T>(T node) where T : class, IAst
        {
            var replacer = new ReplaceSearcher();
            replacer.Spec = RSpec<ReplaceState>.New<SqlMemberAccessExpr, SqlExpr>(name => ResolveOuterName(name))
                            | RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SqlExpr>(ResolveOuterName);
            replacer.Execute(ref node);
            return node;
        }

        /// <summary>
        /// An unaliased column whose outer name differs is aliased back to its original column
        /// name, so b.x becomes KEEP_COL_1__ AS x and the result column keeps its name.
        /// </summary>
        public SqlExpr RewriteSelectItem(SqlExpr item)
        {
            var rewritten = RewriteReferences(item);
            if (item is not SqlExprAlias && TryGetColumnReference(item, out var qualifier, out var columnName) &&
                byReference.TryGetValue(GetKey(qualifier, columnName), out var projected) &&
                !projected.OuterName.Equals(columnName, StringComparison.OrdinalIgnoreCase))
            {
                return Sql.ExprAlias(rewritten, Sql.AsClause(Sql.SimpleName(columnName), true));
            }

            return rewritten;
        }

        private static string GetKey(string qualifier, string columnName)
        {
            // With an empty qualifier the key is ".column", which keeps unqualified references
            // apart from qualified ones.
            return qualifier + NamePartSeparator + columnName;
        }

        /// <summary>
        /// Outermost qualified names: nested qualified prefixes and function callee names
        /// are skipped, so a reference is registered once as a whole.
        /// </summary>
        private static IEnumerable<SqlExprName> GetOutermostQualifiedNames(ICompound node)
        {
            if (node is not Compound root)
            {
                return [];
            }

            // The node itself is added when it is a qualified name. For s.t.c, the owner s.t is
            // then excluded as nested, so only s.t.c is returned.
            var qualified = root.DescendentCompounds(false)
                .OfType<SqlExprName>()
                .Where(name => name is SqlMemberAccessExpr or SqlQualifiedNameExpr)
                .ToList();
            if (node is SqlExprName { } directName and (SqlMemberAccessExpr or SqlQualifiedNameExpr))
            {
                qualified.Add(directName);
            }

            var nested = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            foreach (var name in qualified)
            {
                switch (name)
                {
                    case SqlMemberAccessExpr access:
                        nested.Add(access.Owner);
                        break;
                    case SqlQualifiedNameExpr ordinaryQualified:
                        nested.Add(ordinaryQualified.Left);
                        break;
                }
            }

            foreach (var function in root.DescendentCompounds(false).OfType<SqlFunctionExpr>())
            {
                nested.Add(function.Name);
            }

            return qualified.Where(name => !nested.Contains(name));
        }

        /// <summary>
        /// Unqualified, non-asterisk names that are not part of a qualified name or of a
        /// function name.
        /// </summary>
        private static IEnumerable<SqlSingleNameExpr> GetBareNames(ICompound node)
        {
            if (node is not Compound root)
            {
                return [];
            }

            // Parts of qualified names and of function names are collected first. Every other
            // single name is then returned as bare.
            var compounds = root.DescendentCompounds(false).ToList();
            var nameParts = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            foreach (var compound in compounds)
            {
                switch (compound)
                {
                    case SqlMemberAccessExpr access when access.Owner is SqlExprName owner:
                        AddWithDescendants(nameParts, owner);
                        break;
                    case SqlQualifiedNameExpr qualifiedName:
                        AddWithDescendants(nameParts, qualifiedName.Left);
                        AddWithDescendants(nameParts, qualifiedName.Right);
                        break;
                    case SqlFunctionExpr function:
                        AddWithDescendants(nameParts, function.Name);
                        break;
                }
            }

            return compounds.OfType<SqlSingleNameExpr>()
                .Where(name => !name.HasAsterisk && !nameParts.Contains(name));
        }

        private static void AddWithDescendants(HashSet<ICompound> set, ICompound node)
        {
            if (node is Compound compound)
            {
                set.UnionWith(compound.DescendentCompounds(true));
            }
        }

        private SqlExpr ResolveOuterName(SqlExprName name)
        {
            // A name that cannot be resolved is returned unchanged.
            return TryGetQualifiedParts(name, out var qualifier, out var columnName) &&
                   byReference.TryGetValue(GetKey(qualifier, columnName), out var projected)
                ? Sql.SingleNameExpr(projected.OuterName)
                : name;
        }

        private bool TryGetColumnReference(SqlExpr expr, out string qualifier, out string columnName)
        {
            // An unqualified, non-asterisk name is accepted with an empty qualifier. A qualified
            // name is accepted only when its qualifier is a FROM source and its column is not "*".
            if (expr is SqlSingleNameExpr { HasAsterisk: false } singleName)
            {
                qualifier = string.Empty;
                columnName = singleName.Name.Text;
                return true;
            }

            return TryGetQualifiedParts(expr, out qualifier, out columnName)
                   && columnName != "*" && fromSources.Contains(qualifier);
        }

        private bool TryGetQualifiedParts(SqlExpr expr, out string qualifier, out string columnName)
        {
            qualifier = string.Empty;
            columnName = string.Empty;
            if (expr is not SqlExprName name || expr is not (SqlMemberAccessExpr or SqlQualifiedNameExpr))
            {
                return false;
            }

            var parts = name.Names.ToList();
            if (parts.Count < 2)
            {
                return false;
            }

            // The qualifier is every part except the last, so s.emp.sal gives "s.emp" and "sal".
            // This matches the full dotted names that CollectFromSources adds.
            qualifier = string.Join(NamePartSeparator, parts.Take(parts.Count - 1));
            columnName = parts[^1];
            return true;
        }

        /// <summary>
        /// A projected reference: inner source and column name, plus the name the
        /// column takes once exposed by the derived table.
        /// </summary>
        private sealed record ProjectedColumn(SqlExpr Source, string Qualifier, string ColumnName, string OuterName);
    }

    /// <summary>
    /// A correlation key aligned against the enclosing FROM clause, so the lifted
    /// subquery references columns of the parent rather than of the inner query.
    /// </summary>
    private readonly record struct AlignedCorrelationKey(SqlExpr Key, string Qualifier, string ColumnName);
}
