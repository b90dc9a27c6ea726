using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Models;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common.PreProcess;

public abstract class BaseSubqueryTypePreProcess<TContext> : BaseSearchAstDelegate<SqlSelect, TContext>
    where TContext : PreProcessContext
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// True when a safe correlated EXISTS subquery should be decorated as such.
    /// </summary>
    protected virtual bool SuppressNorvevexForSafeCorrelatedExists => false;

    /// <summary>
    /// True when a safe correlated scalar aggregate is supported and should not also receive an NORVEVEX.
    /// </summary>
    protected virtual bool SuppressNorvevexForSafeCorrelatedScalarAggregate(PreProcessContext context) => false;

    /// <summary>
    /// True when measured correlated scalar aggregate shapes are admitted.
    /// </summary>
    protected virtual bool AdmitsMeasuredCorrelatedScalarAggregateShapes(PreProcessContext context) => false;

    /// <summary>
    /// True when the safe correlated scalar aggregate decoration must be withheld for the current subquery.
    /// </summary>
    protected virtual bool WithholdsSafeCorrelatedScalarAggregate(
        SqlSelect node,
        SqlSubQuery parentSubQuery,
        PreProcessContext context,
        List<SqlExprName> outerColumns,
        SubqueryColumnScope scope) => false;

    /// <summary>
    /// Returns the measured correlated derived-relation name when the current relation may rely on it.
    /// </summary>
    protected virtual string GetMeasuredCorrelatedScalarAggregateRelationName(
        SqlFromElement fromElement,
        PreProcessContext context) => null;

    /// <summary>
    /// Returns the current LATERAL source list when the consumer's policy admits lateral correlation.
    /// </summary>
    protected virtual SqlFromClause GetLateralCorrelationFromClause(PreProcessContext context) => null;

    /// <summary>
    /// True when a select body with several columns still yields a single value.
    /// </summary>
    protected virtual bool YieldsSingleValue(SqlSelectBody body, PreProcessContext context) => false;

    /// <summary>
    /// True when the select body is converted to an aggregate that yields one row.
    /// </summary>
    protected virtual bool IsConvertedToOneRowAggregate(SqlSelectBody body, PreProcessContext context) => false;

    protected override void BeforeChildren(SqlSelect node, TContext ctx)
    {
        ctx.SubqueryColumnScopes.Push(new());
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlSelect node, TContext ctx)
    {
        base.AfterChildren(node, ctx);
        // The scope pushed in BeforeChildren is popped here; an empty stack yields a fresh scope
        // so an unbalanced traversal classifies with no collected columns rather than throwing.
        var scope = ctx.SubqueryColumnScopes.Count > 0 ? ctx.SubqueryColumnScopes.Pop() : new();
        // Classification runs after the children so every column reference inside this select,
        // including nested ones, is already in the scope.
        DecorateSelectParentIfIsCorrelatedSubquery(node, ctx, scope);
    }

    protected SqlSubQuery GetSubqueryParentIfIsDefinedInsideSelectBody(
        PreProcessContext ctx,
        out bool hasSubqueryOperatorParent,
        out bool hasExistsPredicateParent)
    {
        SqlSubQuery potentialParent = null;
        hasSubqueryOperatorParent = false;
        hasExistsPredicateParent = false;
        // Parents are walked from the nearest outward; the first enclosing select body ends the
        // walk, and the subquery seen before it is the one being classified.
        foreach (var parent in ctx.GetParents())
        {
            switch (parent)
            {
                case SqlSubQuery subQueryParent:
                    potentialParent = subQueryParent;
                    break;
                case SqlExistsPredicate:
                    hasSubqueryOperatorParent = true;
                    hasExistsPredicateParent = true;
                    break;
                case SqlInPredicate:
                // Only comparisons carrying a quantifier alias count as subquery operators; a
                // plain comparison leaves the subquery scalar.
                case SqlComparisonOperation { Alias.HasValue: true }:
                    hasSubqueryOperatorParent = true;
                    break;
                case SqlSelectBody selectBody:
                    // The outer table names are collected from the enclosing select body so later
                    // checks can tell outer qualifiers from local ones.
                    AddTableElements(ExtractFromTableElements(selectBody.FromClause, ctx), ctx.OuterQueryTableNames);
                    return potentialParent;
                // A select reached through a derived table is a FROM source, not an expression
                // subquery, so it is never classified.
                case SqlDerivedTableFactor:
                    return null;
                default:
                    continue;
            }
        }

        return null;
    }

    private static bool IsOuterQueryTableReference(string fullyQualifiedColumnName, PreProcessContext context)
    {
        // Only the first segment is taken as the qualifier, so "t.c" and "t.c.x" both yield "t".
        var qualifier = fullyQualifiedColumnName.Split('.')[0];
        // A name present in both sets is treated as local, since the subquery's own table shadows
        // the outer one.
        return !context.SubqueryTableNames.Contains(qualifier) && context.OuterQueryTableNames.Contains(qualifier);
    }

    private static void AddTableElements(List<SqlFromElement> fromElements, HashSet<string> fromElementSet)
    {
        if (fromElements is null)
        {
            return;
        }

        foreach (var sqlFromElement in fromElements)
        {
            switch (sqlFromElement)
            {
                case ISqlTableReference sqlTableReference:
                {
                    var tableName = sqlTableReference.GetName()?.GetName(NameFormat.Fullname);
                    var tableAlias = sqlTableReference.GetTableAlias()?.GetName(NameFormat.Fullname);
                    if (!string.IsNullOrEmpty(tableName))
                    {
                        // The alias wins over the table name because qualified references in the
                        // query use the alias when one exists.
                        fromElementSet.Add(string.IsNullOrEmpty(tableAlias) ? tableName : tableAlias);
                    }

                    break;
                }
            }
        }
    }

    private bool IsCorrelatedSubquery(
        PreProcessContext ctx,
        ISelectColumnReferencesResolver localScope,
        SubqueryColumnScope scope,
        out List<SqlExprName> outerColumns)
    {
        var (columnsDefinedOutside, hasQualifiedRef) = GetColumnsDefinedOutsideTheLocalScope(scope, localScope, ctx);
        outerColumns = columnsDefinedOutside;
        // Unqualified outer columns only count when the resolver is functional; a qualified
        // reference to an outer table marks correlation either way.
        return (localScope.IsFunctionalResolver && columnsDefinedOutside.Count > 0) || hasQualifiedRef;
    }

    protected virtual ISelectColumnReferencesResolver GetSelectLocalScopeSolver(
        IEnumerable<SqlExpr> columnList,
        List<SqlFromElement> fromElementList,
        PreProcessContext ctx)
        => new SelectColumnReferencesResolver(columnList, fromElementList, ctx.SymbolResolver);

    private void DecorateSelectParentIfIsCorrelatedSubquery(SqlSelect node, TContext ctx, SubqueryColumnScope scope)
    {
        // Both name sets are rebuilt for each select so names from a previously classified
        // subquery never leak into this one.
        ctx.OuterQueryTableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        ctx.SubqueryTableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var parentSubQuery = GetSubqueryParentIfIsDefinedInsideSelectBody(ctx, out var hasSubqueryOperatorParent, out var hasExistsPredicateParent);
        if (parentSubQuery is null)
        {
            return;
        }

        var subqueryType = GetSubqueryType(node, ctx, parentSubQuery, hasSubqueryOperatorParent, hasExistsPredicateParent, scope);

        // Decorate the subquery node with the subquery type.
        Decorations.SetDecorationSubqueryType(parentSubQuery, subqueryType, ctx.ItemInstance);
    }

    private (List<SqlExprName> residual, bool hasQualifiedRef) GetColumnsDefinedOutsideTheLocalScope(
        SubqueryColumnScope scope,
        ISelectColumnReferencesResolver localScope,
        PreProcessContext ctx)
    {
        var outerColumns = new List<SqlExprName>();
        var hasQualifiedRef = false;

        foreach (var col in scope.Columns)
        {
            var colName = col.GetName(NameFormat.Fullname);
            // Columns the local resolver binds are skipped first, so a local column with the same
            // name as an outer one is never treated as outer.
            if (localScope.IsLocalColumnReference(col))
            {
                continue;
            }

            if (colName.Contains('.') && IsOuterQueryTableReference(colName, ctx))
            {
                hasQualifiedRef = true;
            }

            // An unqualified reference is an outer column only when the symbol table knows it as a
            // column.
            if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(colName) is not null)
            {
                outerColumns.Add(col);
            }
        }

        return (outerColumns, hasQualifiedRef);
    }

    private ISelectColumnReferencesResolver GetSelectLocalScopeSolver(SqlSelect node, PreProcessContext ctx)
    {
        var nodeFromElements = ExtractFromTableElements(node.SelectBody.FromClause, ctx);
        AddTableElements(nodeFromElements, ctx.SubqueryTableNames);
        return GetSelectLocalScopeSolver(node.SelectBody.Columns, nodeFromElements, ctx);
    }

    private List<SqlFromElement> ExtractFromTableElements(SqlFromClause node, PreProcessContext ctx)
    {
        var fromElementList = new List<SqlFromElement>();
        GenericQueryCompoundCollectorContext<SqlFromElement> collectorContext = new(ctx.ExceptionHandler)
        {
            CollectDelegate = fromElement =>
            {
                fromElementList.Add(fromElement);
                return true;
            },
            SkipCollectedCompoundChildren = false
        };
        ctx.TransformationVisitors?
            .GetCollector<GenericQueryCompoundCollectorContext<SqlFromElement>>(
                "QueryChildCompoundCollectorContract",
                Traversal.PreOrder)?.Execute(node, collectorContext);

        return fromElementList;
    }

    private SubQueryTypes GetSubqueryType(
        SqlSelect node,
        PreProcessContext context,
        SqlSubQuery parentSubQuery,
        bool hasSubqueryOperatorParent,
        bool hasExistsPredicateParent,
        SubqueryColumnScope scope)
    {
        var localScope = GetSelectLocalScopeSolver(node, context);
        
        // An unresolved local scope is recorded so consumers know the correlation verdict rests
        // only on qualified references.
        if (!localScope.IsFunctionalResolver)
        {
            Decorations.SetDecorationSubqueryScopeUnresolved(parentSubQuery, context.ItemInstance);
        }

        var isCorrelatedSubquery = IsCorrelatedSubquery(context, localScope, scope, out var outerColumns);
        var columns = node.SelectBody;
        // The EXISTS decoration needs all five conditions; the cheaper flags are checked before
        // the tree walks.
        if (SuppressNorvevexForSafeCorrelatedExists
            && isCorrelatedSubquery
            && hasExistsPredicateParent
            && IsExistsInWhereWithoutOuterOr(context)
            && IsSafeCorrelatedExistsSubquery(node, parentSubQuery, context, outerColumns, scope))
        {
            Decorations.SetDecorationIsSafeCorrelatedExistsSubquery(parentSubQuery, context.ItemInstance);
        }

        // Handle the '*'  cases
        if (columns.Columns.First is SqlExprName { } exprName && exprName.GetName(NameFormat.Fullname).Equals("*"))
        {
            // A star under EXISTS, IN or a quantified comparison yields a row set, hence
            // non-scalar.
            if (hasSubqueryOperatorParent)
            {
                return isCorrelatedSubquery ? SubQueryTypes.CorrelatedNonScalar : SubQueryTypes.UncorrelatedNonScalar;
            }

            if (isCorrelatedSubquery)
            {
                // A correlated star used as a scalar needs an aggregate to reduce it to one value.
                Decorations.SetDecorationCorrelatedSubqueryRequiresAggregateFunction(parentSubQuery, context.ItemInstance);
                return SubQueryTypes.CorrelatedScalar;
            }

            return SubQueryTypes.UncorrelatedScalar;
        }

        // Non star columns
        if (columns.Columns.Count > 1)
        {
            if (!isCorrelatedSubquery && YieldsSingleValue(columns, context))
            {
                return SubQueryTypes.UncorrelatedScalar;
            }

            return isCorrelatedSubquery ? SubQueryTypes.CorrelatedNonScalar : SubQueryTypes.UncorrelatedNonScalar;
        }

        if (isCorrelatedSubquery)
        {
            var projection = GetProjectedExpression(columns.Columns.First);
            var isAggregateProjection = IsAggregateProjection(projection, context);
            var rowLimitRewrite = CorrelatedScalarRowLimitRewrite.None;
            // Row-limit rewrites are classified only for plain scalar uses; under an operator the
            // verdict stays None and nothing is recorded.
            if (!hasSubqueryOperatorParent)
            {
                rowLimitRewrite = ClassifyCorrelatedScalarRowLimit(node, parentSubQuery, projection, isAggregateProjection, context);
                // The classifier's verdict is rechecked against the enclosing shape, so a provable
                // verdict on an unsafe shape turns into NotProvable and later marks the subquery
                // invalid.
                rowLimitRewrite = WithdrawRowLimitRewriteUnlessShapeIsSafe(node, projection, parentSubQuery, context, outerColumns, scope, rowLimitRewrite);
            }

            // Only a function projection listed in the aggregate inventory takes this path; an
            // aliased aggregate is unwrapped first.
            if (isAggregateProjection && projection is SqlFunctionExpr)
            {
                // Measured shapes are only admitted when the subquery has no subquery operator parent.
                var admitMeasuredShapes = !hasSubqueryOperatorParent
                                && AdmitsMeasuredCorrelatedScalarAggregateShapes(context);
                if (IsSafeCorrelatedScalarShape(node, projection, parentSubQuery, context, outerColumns, scope, rowLimitRewrite, admitMeasuredShapes)
                    && !WithholdsSafeCorrelatedScalarAggregate(node, parentSubQuery, context, outerColumns, scope))
                {
                    Decorations.SetDecorationIsSafeCorrelatedScalarAggregate(parentSubQuery, context.ItemInstance);
                    // The NORVEVEX is suppressed only for plain scalar uses, even when the aggregate
                    // shape is marked safe under an operator.
                    if (!hasSubqueryOperatorParent && SuppressNorvevexForSafeCorrelatedScalarAggregate(context))
                    {
                        Decorations.SetDecorationSuppressCorrelatedSubqueryNorvevex(parentSubQuery, context.ItemInstance);
                    }
                }
            }
            else if (!hasSubqueryOperatorParent && IsConvertedToOneRowAggregate(columns, context))
            {
                // The body is aggregated to one row by conversion, so its ORDER BY does not break
                // the shape and measured relations are not admitted.
                if (IsSafeCorrelatedScalarShape(node, projection, parentSubQuery, context, outerColumns, scope, rowLimitRewrite, admitsMeasuredShapes: false, rowOrderIsAggregated: true)
                    && !WithholdsSafeCorrelatedScalarAggregate(node, parentSubQuery, context, outerColumns, scope))
                {
                    Decorations.SetDecorationIsSafeCorrelatedScalarAggregate(parentSubQuery, context.ItemInstance);
                }
            }
            else if (!hasSubqueryOperatorParent)
            {
                Decorations.SetDecorationCorrelatedSubqueryRequiresAggregateFunction(parentSubQuery, context.ItemInstance);
            }

            // Recorded on every correlated scalar path, so a NotProvable verdict invalidates the
            // subquery whichever branch ran.
            RecordRowLimitRewrite(parentSubQuery, rowLimitRewrite, context);
            return SubQueryTypes.CorrelatedScalar;
        }

        return SubQueryTypes.UncorrelatedScalar;
    }

    /// <summary>
    /// Returns the expression a select item projects, unwrapping a single alias.
    /// </summary>
    private static SqlExpr GetProjectedExpression(SqlExpr column) =>
        column is SqlExprAliasBase alias ? alias.Expr : column;

    /// <summary>
    /// True when the projection reduces every row to one value through a known aggregate function.
    /// </summary>
    private static bool IsAggregateProjection(SqlExpr projection, PreProcessContext context) =>
        projection is SqlFunctionExpr function &&
        context.AggregateFunctionsInventory.Contains(
            FunctionArgumentUtils.GetFunctionName(function));

    /// <summary>
    /// Classifies the row limit of a correlated scalar subquery. The base implementation makes no classification.
    /// </summary>
    protected virtual CorrelatedScalarRowLimitRewrite ClassifyCorrelatedScalarRowLimit(
        SqlSelect node,
        SqlSubQuery parentSubQuery,
        SqlExpr projection,
        bool isAggregateProjection,
        PreProcessContext context)
        => CorrelatedScalarRowLimitRewrite.None;

    /// <summary>
    /// Only concrete verdicts such as EmptyResult or SingleCorrelatedGroup count as proof.
    /// </summary>
    private static bool IsRowLimitProvablyRedundant(CorrelatedScalarRowLimitRewrite rewrite) =>
        rewrite is not CorrelatedScalarRowLimitRewrite.None and not CorrelatedScalarRowLimitRewrite.NotProvable;

    /// <summary>
    /// Keeps a provable row-limit verdict only when the enclosing shape allows it:
    /// empty-result limits must span the whole subquery; other limits require a safe shape.
    /// </summary>
    private CorrelatedScalarRowLimitRewrite WithdrawRowLimitRewriteUnlessShapeIsSafe(
        SqlSelect node,
        SqlExpr projection,
        SqlSubQuery parentSubQuery,
        PreProcessContext context,
        List<SqlExprName> outerColumns,
        SubqueryColumnScope scope,
        CorrelatedScalarRowLimitRewrite rewrite)
    {
        if (rewrite is CorrelatedScalarRowLimitRewrite.None or CorrelatedScalarRowLimitRewrite.NotProvable)
        {
            return rewrite;
        }

        if (rewrite is CorrelatedScalarRowLimitRewrite.EmptyResult)
        {
            // An empty-result limit is kept only when this select is the whole subquery, including
            // an Oracle nested wrapper, not a set-operation branch.
            return IsRowLimitedSelectTheWholeSubquery(node, parentSubQuery)
                ? rewrite
                : CorrelatedScalarRowLimitRewrite.NotProvable;
        }

        return IsSafeCorrelatedScalarShape(node, projection, parentSubQuery, context, outerColumns, scope, rewrite, admitsMeasuredShapes: false)
            ? rewrite
            : CorrelatedScalarRowLimitRewrite.NotProvable;
    }

    /// <summary>
    /// True when the limited query is the entire subquery body. Set-operation branches are rejected
    /// because the subquery limit may apply over the combined set.
    /// </summary>
    private static bool IsRowLimitedSelectTheWholeSubquery(SqlSelect node, SqlSubQuery parentSubQuery) =>
        parentSubQuery.QueryExpression is SqlSelect && ReferenceEquals(parentSubQuery.QueryExpression, node)
        || parentSubQuery.QueryExpression is OraNestedQuery { Select: SqlSelect } oraNested
           && ReferenceEquals(oraNested.Select, node);

    /// <summary>
    /// Records the row-limit rewrite: a non-provable verdict marks the subquery invalid, a provable one is recorded as is.
    /// </summary>
    private static void RecordRowLimitRewrite(SqlSubQuery parentSubQuery, CorrelatedScalarRowLimitRewrite rewrite, PreProcessContext context)
    {
        if (rewrite is CorrelatedScalarRowLimitRewrite.None)
        {
            return;
        }

        if (rewrite is CorrelatedScalarRowLimitRewrite.NotProvable)
        {
            Decorations.SetDecorationInvalidSubquery(parentSubQuery, context.ItemInstance);
            return;
        }

        Decorations.SetDecorationCorrelatedScalarRowLimitRewrite(parentSubQuery, rewrite, context.ItemInstance);
    }

    /// <summary>
    /// Accepts a correlated EXISTS subquery without grouping, row limits or DISTINCT whose qualified references
    /// name exactly one outer relation besides local relations, whose condition is a conjunction of simple
    /// equalities, and whose FROM holds base tables only.
    /// </summary>
    private bool IsSafeCorrelatedExistsSubquery(
        SqlSelect node,
        SqlSubQuery parentSubQuery,
        PreProcessContext context,
        List<SqlExprName> outerColumns,
        SubqueryColumnScope scope)
    {
        // A nested or set-operation body is rejected outright, unlike the scalar check that also
        // accepts an Oracle nested select.
        if (parentSubQuery.QueryExpression is not SqlSelect)
        {
            return false;
        }

        var body = node.SelectBody;
        if (body.GroupByClause is not null
            || body.HavingClause is not null
            || HasRowLimitingClause(node, body)
            || body.StartOptions.Any(startOption => startOption is SqlSetQuantifierDistinct))
        {
            return false;
        }

        if (body.WhereClause is not { } where
            || !IsSafeExistsCondition(where.Condition))
        {
            return false;
        }

        var outerRelationNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var col in scope.Columns)
        {
            var colName = col.GetName(NameFormat.Fullname);
            if (!colName.Contains('.'))
            {
                continue;
            }

            var columnQualifier = colName.Split('.')[0];
            if (context.SubqueryTableNames.Contains(columnQualifier))
            {
                continue;
            }

            if (!context.OuterQueryTableNames.Contains(columnQualifier))
            {
                // A qualifier naming neither a local nor an outer table cannot be resolved, so the
                // subquery is rejected.
                return false;
            }

            outerRelationNames.Add(columnQualifier);
        }

        foreach (var column in outerColumns)
        {
            var columnName = column.GetName(NameFormat.Fullname);
            if (columnName.Contains('.')
                && !context.OuterQueryTableNames.Contains(columnName.Split('.')[0]))
            {
                return false;
            }
        }

        // Exactly one outer relation: zero means no qualified correlation, several would correlate
        // across relations.
        return outerRelationNames.Count == 1
               && FromContainsOnlyBaseTables(body.FromClause, context, admitsMeasuredRelations: false);
    }

    /// <summary>
    /// True when the EXISTS predicate reaches the WHERE clause only through NOT, AND and parenthesized
    /// expressions; any other enclosing expression rejects it.
    /// </summary>
    private static bool IsExistsInWhereWithoutOuterOr(PreProcessContext context)
    {
        var insideExists = false;
        foreach (var parent in context.GetParents())
        {
            if (!insideExists)
            {
                if (parent is SqlExistsPredicate)
                {
                    insideExists = true;
                }

                continue;
            }

            switch (parent)
            {
                case SqlWhereClause:
                    // Reaching the WHERE through only NOT, AND and parentheses means no OR or
                    // other expression sits between it and the EXISTS.
                    return true;
                case SqlNot or SqlAnd or SqlParenthesizedExpr:
                    continue;
                default:
                    return false;
            }
        }

        // An EXISTS never inside a WHERE, such as in a select list, falls through to false.
        return false;
    }

    /// <summary>
    /// True when a predicate is made of unquantified equality comparisons without subqueries, combined by any
    /// number of ANDs. Every other predicate form is rejected.
    /// </summary>
    private static bool IsSafeExistsCondition(SqlExpr condition)
    {
        switch (condition)
        {
            case SqlAnd and:
                return IsSafeExistsCondition(and.Left) && IsSafeExistsCondition(and.Right);
            // A quantified equality compares against a subquery, so only unquantified equalities
            // are accepted.
            case SqlEql { Alias.HasValue: false } eql:
                return IsSafeComparisonOperand(eql.Left) && IsSafeComparisonOperand(eql.Right);
            default:
                return false;
        }
    }

    /// <summary>
    /// True when a comparison operand carries no nested query.
    /// </summary>
    private static bool IsSafeComparisonOperand(SqlExpr operand)
    {
        if (operand is SqlSubQuery)
        {
            return false;
        }
        foreach (var descendant in operand.DescendentCompounds())
        {
            if (descendant is SqlSubQuery)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when a correlated scalar subquery has a safe shape: a plain select over base tables (or admitted
    /// measured relations), without unprovable row limits, window functions or projected outer references.
    /// </summary>
    private bool IsSafeCorrelatedScalarShape(
        SqlSelect node,
        SqlExpr projection,
        SqlSubQuery parentSubQuery,
        PreProcessContext context,
        List<SqlExprName> outerColumns,
        SubqueryColumnScope scope,
        CorrelatedScalarRowLimitRewrite rowLimitRewrite,
        bool admitsMeasuredShapes,
        bool rowOrderIsAggregated = false)
    {
        if (parentSubQuery.QueryExpression is not SqlSelect
            && parentSubQuery.QueryExpression is not OraNestedQuery { Select: SqlSelect })
        {
            return false;
        }

        var body = node.SelectBody;
        // Grouping is allowed only when the row-limit verdict proves a single correlated group,
        // such as GROUP BY on the correlating key.
        if (body.GroupByClause is not null
            && rowLimitRewrite != CorrelatedScalarRowLimitRewrite.SingleCorrelatedGroup)
        {
            return false;
        }

        if (admitsMeasuredShapes)
        {
            // References belonging to a measured correlated derived relation are not counted as outer references.
            outerColumns = ExcludeMeasuredRelationColumns(body.FromClause, context, outerColumns, scope);
        }

        if (body.HavingClause is not null)
        {
            // A HAVING is only accepted for measured shapes with a null-over-empty-input aggregate projection
            // and a HAVING free of outer references.
            if (!admitsMeasuredShapes
                || !IsNullOverEmptyInputAggregate(projection)
                || !IsHavingFreeOfOuterReferences(body.HavingClause, context, outerColumns))
            {
                return false;
            }
        }

        // TOP / ORDER BY / LIMIT / OFFSET on the correlated scalar subquery would split or shift the
        // single dependent-producing row.
        if (!IsRowLimitProvablyRedundant(rowLimitRewrite)
            && HasRowLimitingClause(node, body, rowOrderIsAggregated))
        {
            return false;
        }

        if (HasOverWindowClause(projection))
        {
            return false;
        }

        HashSet<string> lateralCorrelationTables = null;
        foreach (var outerColumn in outerColumns)
        {
            var columnName = outerColumn.GetName(NameFormat.Fullname);
            // Unqualified references and those qualified by a known outer table pass; only unknown
            // qualifiers need the measured-shape exceptions below.
            if (!columnName.Contains('.')
                || context.OuterQueryTableNames.Contains(columnName.Split('.')[0]))
            {
                continue;
            }

            if (admitsMeasuredShapes && IsQualifiedByUnaliasedOuterTable(columnName, context))
            {
                continue;
            }

            // A reference qualified by a table of the current LATERAL source list is accepted.
            if (admitsMeasuredShapes)
            {
                // The LATERAL names are collected once, on the first reference that needs them.
                lateralCorrelationTables ??= CollectLateralCorrelationTableNames(context);
                if (lateralCorrelationTables.Contains(columnName.Split('.')[0]))
                {
                    continue;
                }
            }

            return false;
        }

        // The projection must not read outer columns, and every FROM source must be a base table,
        // join or admitted relation.
        return !ProjectionReferencesOuterColumn(scope, context, outerColumns)
               && FromContainsOnlyBaseTables(body.FromClause, context, admitsMeasuredRelations: admitsMeasuredShapes);
    }

    private HashSet<string> CollectLateralCorrelationTableNames(PreProcessContext context)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var lateralSources = GetLateralCorrelationFromClause(context);
        if (lateralSources is not null)
        {
            AddTableElements(ExtractFromTableElements(lateralSources, context), names);
        }

        return names;
    }

    /// <summary>
    /// Drops the outer references that belong to a measured correlated derived relation on this level, including
    /// those whose enclosing column belongs to such a relation.
    /// </summary>
    private List<SqlExprName> ExcludeMeasuredRelationColumns(
        SqlFromClause fromClause,
        PreProcessContext context,
        List<SqlExprName> outerColumns,
        SubqueryColumnScope scope)
    {
        if (fromClause is null)
        {
            return outerColumns;
        }

        var measuredRelationNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var sqlFromElement in ExtractFromTableElements(fromClause, context))
        {
            var relationName = GetMeasuredCorrelatedScalarAggregateRelationName(sqlFromElement, context);
            if (relationName is not null)
            {
                measuredRelationNames.Add(relationName);
            }
        }

        if (measuredRelationNames.Count is 0)
        {
            return outerColumns;
        }

        var relationColumns = new HashSet<ICompound>();
        // Scope columns are included so a reference counts when it or its enclosing column belongs
        // to a measured relation.
        foreach (var column in scope.Columns.Concat(outerColumns))
        {
            var columnName = column.GetName(NameFormat.Fullname);
            if (columnName.Contains('.') && measuredRelationNames.Contains(columnName.Split('.')[0]))
            {
                relationColumns.Add(column);
            }
        }

        // A reference is dropped both when it is itself a measured-relation column and when its
        // enclosing column is one.
        return outerColumns.Where(outerColumn =>
            !relationColumns.Contains(outerColumn)
            && (!scope.EnclosingColumns.TryGetValue(outerColumn, out var rootColumn)
                || !relationColumns.Contains(rootColumn))).ToList();
    }

    /// <summary>
    /// True when a reference's qualifier matches an outer table name that is itself qualified, either fully
    /// or as its trailing part.
    /// </summary>
    private static bool IsQualifiedByUnaliasedOuterTable(string columnName, PreProcessContext context)
    {
        // The qualifier is everything before the last dot, so "s.t.c" yields "s.t", which matches
        // an outer table "db.s.t" by suffix.
        var qualifier = columnName[..columnName.LastIndexOf('.')];
        return context.OuterQueryTableNames.Any(outerTable =>
            outerTable.Contains('.')
            && (outerTable.Equals(qualifier, StringComparison.OrdinalIgnoreCase)
                || outerTable.EndsWith('.' + qualifier, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// The aggregates whose empty-input result is NULL.
    /// </summary>
    private static readonly HashSet<string> NullOverEmptyInputAggregates =
        new(StringComparer.OrdinalIgnoreCase) { "MIN", "MAX", "SUM" };

    /// <summary>
    /// True when the projection is an aggregate whose empty-input result is NULL.
    /// </summary>
    private static bool IsNullOverEmptyInputAggregate(SqlExpr projection) =>
        projection is SqlFunctionExpr function &&
        NullOverEmptyInputAggregates.Contains(FunctionArgumentUtils.GetFunctionName(function));

    /// <summary>
    /// True when the HAVING clause contains no subqueries, no outer columns and no references qualified by
    /// a table outside the subquery.
    /// </summary>
    private static bool IsHavingFreeOfOuterReferences(
        SqlHavingClause havingClause,
        PreProcessContext context,
        List<SqlExprName> outerColumns)
    {
        // Any outer column appearing in the HAVING rejects it, since the filter would then depend
        // on the outer row.
        var groupColumnSet = new HashSet<SqlExprName>(outerColumns);
        foreach (var descendant in havingClause.DescendentCompounds())
        {
            if (descendant is SqlSubQuery)
            {
                return false;
            }

            if (descendant is not SqlExprName columnName)
            {
                continue;
            }

            if (groupColumnSet.Contains(columnName))
            {
                return false;
            }

            var name = columnName.GetName(NameFormat.Fullname);
            // A qualified name whose qualifier is not a subquery table points outside and rejects
            // the HAVING.
            if (name.Contains('.') && !context.SubqueryTableNames.Contains(name.Split('.')[0]))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when a FROM element is a derived table without grouping, row limits, nested subqueries or window
    /// functions, reading base tables only.
    /// </summary>
    private bool IsSimpleDerivedTable(SqlFromElement fromElement, PreProcessContext context)
    {
        if (fromElement is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery { QueryExpression: SqlSelect derivedQuery } }
            || derivedQuery.SelectBody is not { } derivedBody
            || derivedBody.GroupByClause is not null
            || derivedBody.HavingClause is not null
            || HasRowLimitingClause(derivedQuery, derivedBody)
            || derivedQuery.DescendentCompounds().Any(descendant =>
                descendant is SqlSubQuery || descendant is SqlCompositeFunction { } function && HasOverWindowClause(function)))
        {
            return false;
        }

        return FromContainsOnlyBaseTables(derivedBody.FromClause, context, admitsMeasuredRelations: false);
    }

    private static bool HasOverWindowClause(SqlExpr projection) =>
        projection is SqlCompositeFunction { } function
        && FunctionArgumentUtils.GetFirstPostFunctionOfType<ISqlOverWindowClause>(function) is not null;

    private bool ProjectionReferencesOuterColumn(
        SubqueryColumnScope scope,
        PreProcessContext context,
        List<SqlExprName> outerColumns)
    {
        var outerColumnSet = new HashSet<SqlExprName>(outerColumns);
        return scope.ProjectionColumns.Any(column =>
        {
            var columnName = column.GetName(NameFormat.Fullname);
            return outerColumnSet.Contains(column)
                   || columnName.Contains('.') && IsOuterQueryTableReference(columnName, context);
        });
    }

    private static bool HasRowLimitingClause(
        SqlSelect node,
        SqlSelectBody body,
        bool bodyOrderIsAggregated = false)
    {
        // A body ORDER BY is excused when it only orders an aggregated result.
        return node.ResultOffset.HasValue
               || node.FetchFirstClause.HasValue
               || node.OrderBy.HasValue
               || body.LimitClause is not null
               || body.FecthFirstClause is not null
               || body.ResultOffsetClause is not null
               || body.OrderByClause is not null && !bodyOrderIsAggregated
               || body.StartOptions.Any(startOption => startOption is not SqlSetQuantifier);
    }

    private bool FromContainsOnlyBaseTables(
        SqlFromClause fromClause,
        PreProcessContext context,
        bool admitsMeasuredRelations)
    {
        if (fromClause is null)
        {
            // A select with no FROM is never a base-table shape.
            return false;
        }

        var fromElements = ExtractFromTableElements(fromClause, context);
        // An empty element list, for example when no collector is available, is rejected rather
        // than passing vacuously.
        return fromElements.Count > 0
               && fromElements.All(fromElement => fromElement is SqlTableOrQueryFactor or OraNameObjectReference or SqlJoinedTable
                   || admitsMeasuredRelations
                       && (IsSimpleDerivedTable(fromElement, context)
                           || GetMeasuredCorrelatedScalarAggregateRelationName(fromElement, context) is not null));
    }
}
