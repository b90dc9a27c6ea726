/*
 * Adapts the shared subquery-type preprocessing to T-SQL by answering the base class's hooks, and
 * most hooks give a neutral answer (false, null, None or empty) unless the migration's source
 * language is Transact. For correlated scalar aggregates, it finds a grouped CTE query that
 * directly encloses the subquery. It records decorations when the outer references are that
 * query's group keys or when the safe shape must be withheld. Other hooks find a CROSS APPLY
 * derived table whose outer FROM clause can take a lateral correlation, and classify row-limited
 * correlated scalars. They also mark enclosing table value constructors and build a column
 * resolver that knows table-valued parameter and constant-filled table variable columns.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.PreProcess;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Json;
using Miberia.Snow.TSqlToSnow.Models;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Models;
using System.Collections.Generic;


namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Exported under the PreProcessContract name as an IExtensibleAstDelegate, so MEF composition
/// supplies it, together with its imported constructor argument, to the preprocessing stage.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSubqueryTypePreProcess : BaseSubqueryTypePreProcess<TSqlPreProcessContext>
{
    /// <summary>
    /// A routine key with exactly three parts (database, schema, name) is the only shape from which
    /// GetRoutineDatabase takes a database name.
    /// </summary>
    private const int DatabaseSchemaAndNameKeyCount = 3;
    /// <summary>
    /// Only a two-part schema.table name is retried under the enclosing routine's database in
    /// ResolvesAsDeclaredTable.
    /// </summary>
    private const int SchemaAndTableNameCount = 2;

    /// <summary>
    /// Supplies SourceLanguage, which IsTransact reads again on every access rather than caching.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    [ImportingConstructor]
    public TSqlSubqueryTypePreProcess(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Returns true whatever the source language, unlike the scalar-aggregate hooks below, which
    /// all depend on IsTransact.
    /// </summary>
    protected override bool SuppressNorvevexForSafeCorrelatedExists => true;

    /// <summary>
    /// The comparison ignores case, so "transact" and "TRANSACT" also count as Transact.
    /// </summary>
    private bool IsTransact => string.Equals(migrationDataService.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase);

    protected override bool SuppressNorvevexForSafeCorrelatedScalarAggregate(PreProcessContext context)
        => IsTransact;

    protected override bool AdmitsMeasuredCorrelatedScalarAggregateShapes(PreProcessContext context)
        => IsTransact;

    /// <summary>
    /// The group-key decoration is recorded before any return decision, so it is kept even when the
    /// method then returns true because the FOR XML body writes named columns. Otherwise it returns
    /// true only when an enclosing grouped CTE query exists and ReadsCte holds for this subquery,
    /// and it marks the subquery as withheld first.
    /// </summary>
    protected override bool WithholdsSafeCorrelatedScalarAggregate(SqlSelect node, SqlSubQuery parentSubQuery, PreProcessContext context, List<SqlExprName> outerColumns,
        SubqueryColumnScope scope)
    {
        if (!IsTransact)
            return false;

        // Null unless the subquery sits directly in the projection, HAVING or ORDER BY of a
        // grouped CTE query.
        var enclosingGroupedCteQuery = GetEnclosingGroupedCteQuery(parentSubQuery, context);
        if (enclosingGroupedCteQuery != null &&
            AreOuterReferencesGroupKeys(node, enclosingGroupedCteQuery, context, outerColumns, scope))
        {
            TSqlGroupedCteSubqueryDecorations.SetOuterReferencesAreGroupKeys(parentSubQuery, context.ItemInstance);
        }

        if (node.SelectBody is TSqlSelectBody body
            && TSqlForXmlEmptyPathAggregate.WritesNamedColumns(body, context.ItemInstance))
        {
            return true;
        }

        // Without an enclosing grouped CTE query, or when ReadsCte is false for this subquery, the
        // safe shape is not withheld.
        if (enclosingGroupedCteQuery is null || !enclosingGroupedCteQuery.ReadsCte(parentSubQuery))
            return false;

        TSqlGroupedCteSubqueryDecorations.SetSafeShapeWithheld(parentSubQuery, context.ItemInstance);
        return true;
    }

    /// <summary>
    /// Yields the lowercased alias of the relation a measured aggregate reads. This is either a
    /// table that does not resolve to a declared table, or an argument-less table variable that is
    /// not a table-valued parameter. Anything else gives null.
    /// </summary>
    protected override string? GetMeasuredCorrelatedScalarAggregateRelationName(SqlFromElement fromElement, PreProcessContext context)
    {
        if (fromElement is SqlTableOrQueryFactor table)
            return GetUnresolvedTableCorrelationName(table, context);

        // This branch does not check IsTransact; it needs only a T-SQL context and a variable that
        // is a table variable but not a table-valued parameter.
        if (fromElement is TSqlVariableFactor { ArgumentList.HasValue: false } variableFactor
            && context is TSqlPreProcessContext tSqlContext
            && tSqlContext.IsTableVariableReference(variableFactor.Variable)
            && !tSqlContext.IsTableValuedParameterReference(variableFactor.Variable))
        {
            return GetCorrelationName(variableFactor);
        }

        return null;
    }

    /// <summary>
    /// Gives a name only for Transact sources and only when the table's name fails to resolve as a
    /// declared scope symbol; a table without a name also gives null.
    /// </summary>
    private string? GetUnresolvedTableCorrelationName(SqlTableOrQueryFactor table, PreProcessContext context)
    {
        if (IsTransact && table is ISqlTableReference tableReference
            && tableReference.GetName()?.GetName(NameFormat.ProperCasing) is { } tableName
            && !ResolvesAsDeclaredTable(tableName, GetRoutineDatabase(context), context.SymbolResolver))
        {
            return GetCorrelationName(table);
        }

        return null;
    }

    /// <summary>
    /// The bare name is tried first. A two-part name is then retried with the routine database
    /// prefixed: inside a routine of database Sales, "dbo.Orders" is looked up again as
    /// "Sales.dbo.Orders". A one-part or three-part name gets no retry, and neither does a name
    /// when the routine database is empty.
    /// </summary>
    private static bool ResolvesAsDeclaredTable(string name, string routineDatabase, IAnsiSymbolResolver symbolResolver)
    {
        if (symbolResolver.GetSymbol<IScopeSymbol>(name) != null)
            return true;
        // A schema-qualified name may also resolve under the database of the enclosing routine.
        if (!string.IsNullOrEmpty(routineDatabase)
            && TSqlSymbolKeyFactory.Instance.CreateKey(name) is IQualifiedSymbolKey qualifiedKey
            && qualifiedKey.KeyCount == SchemaAndTableNameCount
            && symbolResolver.GetSymbol<IScopeSymbol>(routineDatabase + "." + name) != null)
            return true;
        return false;
    }

    /// <summary>
    /// Only an explicit AS alias on a SqlTableFactor counts, so an unaliased table yields null.
    /// </summary>
    private static string? GetCorrelationName(SqlFromElement fromElement)
    {
        if (fromElement is SqlTableFactor tableFactor
            && tableFactor.GetOption<SqlAsCorrelationName>() is { CorrelationName: { HasValue: true } } correlationName)
        {
            return correlationName.CorrelationName.Value.GetName(NameFormat.LowerCasing);
        }
        return null;
    }

    /// <summary>
    /// Climbs the ancestors in a fixed order: the scalar subquery, then a FROM-less select body and
    /// its select. It continues through the derived subquery, its derived table factor and a CROSS
    /// APPLY with that factor on its right, reaching the outer select body. Each step must own the
    /// one before, and any mismatch gives null. On success the outer FROM clause is returned.
    /// </summary>
    protected override SqlFromClause? GetLateralCorrelationFromClause(PreProcessContext context)
    {
        if (!IsTransact)
            return null;

        var ancestors = context.GetParents();
        // The same index is passed by reference to every search, so each search resumes above the
        // ancestor the previous one found.
        int index = -1;
        var scalarSubquery = AncestorSearch.FindNextAncestor<SqlSubQuery>(ancestors, ref index);
        if (scalarSubquery == null)
            return null;

        var innerBody = AncestorSearch.FindNextAncestor<SqlSelectBody>(ancestors, ref index);
        // An inner body that has its own FROM clause cannot be correlated this way.
        if (innerBody?.FromClause != null)
            return null;
        var innerSelect = AncestorSearch.FindNextAncestor<SqlSelect>(ancestors, ref index);
        if (innerSelect?.SelectBody != innerBody)
            return null;
        var derivedSubQuery = AncestorSearch.FindNextAncestor<SqlSubQuery>(ancestors, ref index);
        if (derivedSubQuery?.QueryExpression != innerSelect)
            return null;
        var derivedTableFactor = AncestorSearch.FindNextAncestor<SqlDerivedTableFactor>(ancestors, ref index);
        if (derivedTableFactor?.DerivedTable != derivedSubQuery)
            return null;
        // The derived table must be the apply's right-hand reference by identity, and only CROSS
        // qualifies; OUTER APPLY returns null.
        if (AncestorSearch.FindNextAncestor<Transact.Sql.Ast.TSqlCrossOuterApplyClause>(ancestors, ref index) is not { } applyClause
            || applyClause.TableReference2 is not { HasValue: true } applyTableReference
            || !ReferenceEquals(applyTableReference.Value, derivedTableFactor)
            || !string.Equals("Cross", applyClause.CrossOuter.Text, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var outerBody = AncestorSearch.FindNextAncestor<SqlSelectBody>(ancestors, ref index);
        if (outerBody == null)
            return null;

        if (!ApplyLateralSafetyHelper.OuterQueryAdmitsInlining(outerBody, derivedTableFactor, innerBody))
            return null;
        // Unless the derived table yields one row that projects the scalar subquery, the inner
        // filter has to move to the outer query, which must be a batch-level select.
        if (!(ApplyLateralSafetyHelper.YieldsOneRow(derivedTableFactor, out var derivedBody)
                && derivedBody.Columns.Any(column => column is SqlExprAliasBase alias && ReferenceEquals(alias.Expr, scalarSubquery)))
            && (!ApplyLateralSafetyHelper.CanMoveFilterToOuterQuery(innerBody)
                || !BatchLevelSelectHelper.IsBatchLevelSelectBody(outerBody, context)))
        {
            return null;
        }
        if (!ApplyLateralSafetyHelper.IsSafeForLateral(derivedTableFactor))
            return null;

        return outerBody.FromClause;
    }

    /// <summary>
    /// Non-Transact sources are never rewritten. Otherwise the choice comes from
    /// TSqlCorrelatedScalarRowLimitAnalysis, which also reports the result type used for the
    /// empty-set case.
    /// </summary>
    protected override CorrelatedScalarRowLimitRewrite ClassifyCorrelatedScalarRowLimit(SqlSelect node, SqlSubQuery parentSubQuery, SqlExpr? projection,
        bool isAggregateProjection, PreProcessContext context)
    {
        if (!IsTransact)
            return CorrelatedScalarRowLimitRewrite.None;

        var rowLimit = TSqlCorrelatedScalarRowLimitAnalysis.Classify(
            node, projection, isAggregateProjection, context, out var emptyResultType);

        // Only the empty-set rewrite records its result type on the enclosing subquery.
        if (rowLimit == CorrelatedScalarRowLimitRewrite.EmptyResult)
            TSqlDecorations.SetCorrelatedScalarEmptyResultType(parentSubQuery, emptyResultType, context.ItemInstance);

        return rowLimit;
    }

    protected override void AfterChildren(SqlSelect node, TSqlPreProcessContext ctx)
    {
        // The base handling runs first, for every source language, before the Transact-only
        // marking.
        base.AfterChildren(node, ctx);

        if (!IsTransact)
            return;

        // Every enclosing table value constructor is marked as holding a subquery.
        foreach (var tableValueConstructor in ctx.GetParents().OfType<TSqlTableValueConstructor>())
        {
            TSqlDecorations.SetTableValueConstructorHoldsSubquery(tableValueConstructor, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Outside Transact this hook never reports a single value.
    /// </summary>
    protected override bool YieldsSingleValue(SqlSelectBody body, PreProcessContext context)
    {
        // A FOR XML PATH element document or a bare FOR JSON AUTO clause aggregates the
        // projected rows into one value.
        if (IsTransact && body is TSqlSelectBody tSqlBody
            && (!string.IsNullOrEmpty(TSqlDecorations.GetForXmlPathElementDocument(tSqlBody, context.ItemInstance))
                || TSqlForJsonClauseReader.IsBareJsonAuto(tSqlBody.ForClause)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only for Transact sources whose T-SQL body TSqlForXmlEmptyPathAggregate reports as a
    /// one-row aggregate.
    /// </summary>
    protected override bool IsConvertedToOneRowAggregate(SqlSelectBody body, PreProcessContext context)
        => IsTransact && body is TSqlSelectBody tSqlBody
            && TSqlForXmlEmptyPathAggregate.IsOneRowAggregate(tSqlBody, context.ItemInstance);

    protected override ISelectColumnReferencesResolver GetSelectLocalScopeSolver(IEnumerable<SqlExpr> columnList,
        List<SqlFromElement> fromElementList, PreProcessContext ctx)
    {
        // Case-insensitive, so "Qty" and "qty" count as one column; the set stays empty when the
        // context is not a T-SQL context.
        var tableValuedParameterRowColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (ctx is TSqlPreProcessContext tSqlContext)
        {
            tableValuedParameterRowColumns =
                TSqlTableValuedParameterRowColumns.CollectColumnNames(fromElementList, tSqlContext);

            // The declared columns of a table variable filled with constants inside the
            // enclosing function are added as well.
            tableValuedParameterRowColumns.UnionWith(ConstantFillColumnNames(fromElementList, tSqlContext));
        }

        return new TSqlSelectColumnReferencesResolver(columnList, fromElementList, ctx.SymbolResolver,
            tableValuedParameterRowColumns);
    }

    /// <summary>
    /// Returns the fill's declared columns only when some argument-less table variable among the
    /// FROM elements matches the fill's variable name after NormalizeDeclaration. It returns
    /// nothing when there are no table variables, no enclosing CREATE FUNCTION or no recorded
    /// constant fill.
    /// </summary>
    private static IEnumerable<string> ConstantFillColumnNames(List<SqlFromElement> fromElementList,
        TSqlPreProcessContext ctx)
    {
        var tableVariableFactors = fromElementList.OfType<TSqlVariableFactor>();
        if (!tableVariableFactors.Any()
            || ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx) is not { } tableValuedFunction
            || ctx.GetTableVariableConstantFill(tableValuedFunction) is not { } fill)
        {
            return [];
        }

        return tableVariableFactors
            .Any(factor => factor.ArgumentList is { HasValue: false }
                && TSqlParameterNameUtils.NormalizeDeclaration(factor.Variable) == fill.VariableName)
            ? fill.DeclaredColumnNames
            : [];
    }

    /// <summary>
    /// Uses the nearest enclosing procedure or function; an empty result disables the
    /// database-qualified retry in ResolvesAsDeclaredTable.
    /// </summary>
    private string GetRoutineDatabase(PreProcessContext ctx)
    {
        if (!IsTransact)
            return string.Empty;

        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is SqlCreateProcedure or SqlCreateFunction)
            {
                return ancestor.GetScopeKey(ctx.ItemInstance) is IQualifiedSymbolKey objectKey &&
                    objectKey.KeyCount == DatabaseSchemaAndNameKeyCount
                        ? objectKey.ParentKey.Key
                        : string.Empty;
            }
        }

        return string.Empty;
    }

    // Finds the grouped CTE query whose select body directly holds the subquery outside a
    // WHERE-like body clause (in its projection, HAVING or ORDER BY).
    private static TSqlGroupedCteQuery? GetEnclosingGroupedCteQuery(SqlSubQuery parentSubQuery, PreProcessContext context)
    {
        var ancestors = TSqlGroupedCteQuery.GetAncestors(context);
        // A subquery missing from the grouped-CTE ancestor list cannot be enclosed by such a
        // query.
        int parentIndex = ancestors.FindIndex(ancestor => ancestor == parentSubQuery);
        if (parentIndex < 0)
            return null;

        // child tracks the node just below the current ancestor, so that when a select body is
        // reached it tells which part of the body held the subquery.
        Compound child = parentSubQuery;
        for (int i = parentIndex + 1; i < ancestors.Count; i++)
        {
            var ancestor = ancestors[i];

            // Crossing another query boundary first means the subquery is not held directly by the
            // grouped body.
            if (ancestor is SqlSubQuery or SqlDerivedTableFactor or SqlSelect)
                return null;

            if (ancestor is not SqlSelectBody enclosingBody)
            {
                child = ancestor;
                continue;
            }

            // The child must be a projection item (not a body clause), a HAVING or an ORDER BY,
            // and the next ancestor must be the select owning this body. A subquery under WHERE or
            // FROM therefore gives null.
            if (!(child is not SqlSelectBodyClause or SqlHavingClause or SqlOrderBy)
                || i + 1 >= ancestors.Count
                || ancestors[i + 1] is not SqlSelect enclosingSelect
                || enclosingSelect.SelectBody != enclosingBody)
            {
                return null;
            }

            // The ancestors above the enclosing select are handed to TryRead.
            return TSqlGroupedCteQuery.TryRead(enclosingSelect, ancestors.Skip(i + 2));
        }

        return null;
    }

    // The subquery's WHERE holds no aggregate, and every outer reference in its scope names a
    // grouped column of the enclosing CTE query by its underlying source column.
    private static bool AreOuterReferencesGroupKeys(SqlSelect node, TSqlGroupedCteQuery enclosing,
        PreProcessContext context, List<SqlExprName> outerColumns, SubqueryColumnScope scope)
    {
        // Aggregate names are compared lowercased against the context's inventory; one aggregate
        // anywhere in the WHERE rejects the shape.
        if (node.SelectBody.WhereClause is { } whereClause
            && whereClause.Descendants(false).OfType<SqlFunctionExpr>().Any(function =>
                context.AggregateFunctionsInventory.Contains(function.GetFunctionName(NameFormat.LowerCasing))))
        {
            return false;
        }

        var outerReferenceScope = new HashSet<SqlExprName>(outerColumns);
        foreach (var column in scope.Columns)
        {
            var names = column.Names?.ToList() ?? [];
            // A qualified reference whose qualifier is one of the subquery's table names is
            // local to the subquery and is not checked.
            var isCteAliasQualifiedReference = names.Count > 1
                                               && context.SubqueryTableNames.Contains(names[0]);
            if (isCteAliasQualifiedReference)
                continue;
            // A column is outer when the base listed it or when its qualifier names the enclosing
            // CTE correlation. For example, with correlation c, "c.Region" maps to its source
            // column and must be a group key.
            bool isOuterReference = outerReferenceScope.Contains(column)
                || (names.Count > 1 && TSqlGroupedCteQuery.IsSameName(names[0], enclosing.CorrelationName));
            if (isOuterReference)
            {
                var underlyingName = enclosing.GetCorrelatedColumn(column);
                if (underlyingName == null || !enclosing.IsGroupKey(underlyingName))
                    return false;
            }
            else if (names.Count > 1)
            {
                // A qualified column that is neither local nor outer fails the check; unqualified
                // local columns such as "Amount" pass.
                return false;
            }
        }
        return true;
    }
}
