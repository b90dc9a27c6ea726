using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Builds the rewritten <c>[INNER|OUTER] JOIN (&lt;inner&gt; [WHERE &lt;uncorrelated&gt;]
/// QUALIFY ROW_NUMBER() OVER (PARTITION BY &lt;inner cols&gt; ORDER BY &lt;original order by&gt;)
/// &lt;= N) AS &lt;derived-alias&gt; ON &lt;outer = inner&gt; [AND ...]</c> table reference
/// for OUTER/CROSS APPLY.
/// </summary>
internal static class ApplyJoinBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>Builds the rewritten inner JOIN for OUTER/CROSS APPLY.</summary>
    public static SqlJoinElement Build(
        SqlDerivedTableFactor originalDerivedTable,
        SqlSelectBody originalBody,
        ApplyRowLimit rowLimit,
        IReadOnlyList<ApplyCorrelation> correlations,
        IReadOnlyList<SqlExpr> nonCorrelatedConjuncts,
        bool hasSafeWildcard,
        bool isOuterApply)
    {
        // The qualifier of the first correlated inner column is used as the
        // derived-table alias when the original derived table has none.
        var innerAlias = ResolveInnerQualifier(correlations[0].InnerColExpr) ?? string.Empty;

        // A safe wildcard already projects every inner column, so nothing is appended.
        var selectedColumns = hasSafeWildcard
            ? originalBody.Columns
            : BuildAugmentedProjection(originalBody.Columns, correlations);

        var whereClause = BuildWhereClause(nonCorrelatedConjuncts);
        var qualifyClause = BuildQualifyRowNumber(correlations, originalBody.OrderByClause, rowLimit);
        var newSelectBody = BuildNewSelectBody(originalBody, selectedColumns, whereClause, qualifyClause);
        var rewrittenDerivedTable = WrapAsDerivedTable(originalDerivedTable, newSelectBody);

        var derivedAlias = ResolveDerivedTableAlias(originalDerivedTable, innerAlias);
        var onCondition = BuildOnCondition(derivedAlias, correlations);

        // OUTER APPLY keeps outer rows without a match, so it becomes a
        // LEFT OUTER JOIN; CROSS APPLY becomes an INNER JOIN.
        SqlJoinType joinType = isOuterApply
            ? Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true)
            : Sql.Inner();
        return Sql.NaturalQualifiedJoin(
            type: joinType,
            tableReference2: rewrittenDerivedTable,
            specification: Sql.OnCondition(onCondition));
    }

    /// <summary>
    /// Appends each correlated inner column that is not projected yet, so
    /// the wrapper's PARTITION BY and the outer ON reference projected
    /// columns only.
    /// </summary>
    private static Sequence<SqlExpr, SqlComma> BuildAugmentedProjection(
        Sequence<SqlExpr, SqlComma> originalColumns,
        IReadOnlyList<ApplyCorrelation> correlations)
    {
        var projectedNames = ApplyProjectionAnalyzer.CollectProjectedNames(originalColumns);
        var appended = new List<SqlExpr>(originalColumns);
        var usedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var correlation in correlations)
        {
            // Names are compared undelimited, so [Id] and Id count as the same column and are
            // appended once.
            var columnName = TSqlIdentifierName.Undelimit(correlation.InnerColName);
            // usedNames also skips a column correlated twice, for example with two outer
            // expressions.
            if (projectedNames.Contains(columnName) || usedNames.Contains(columnName))
            {
                continue;
            }

            // The qualified inner expression is appended, so the new projected column keeps the
            // inner column's name.
            appended.Add(correlation.InnerColExpr);
            usedNames.Add(columnName);
        }

        return Sequence.Create<SqlExpr, SqlComma>(appended);
    }

    /// <summary>
    /// Builds a <c>WHERE</c> clause from the non-correlated conjuncts.
    /// Returns null when there are none - the rewritten query then has
    /// <c>FROM &lt;inner&gt;</c> with no WHERE.
    /// </summary>
    private static SqlWhereClause BuildWhereClause(IReadOnlyList<SqlExpr> conjuncts)
    {
        // No conjuncts means no WHERE, which also keeps AndChain from being called with an empty
        // list.
        if (conjuncts.Count == 0)
        {
            return null;
        }

        return Sql.WhereClause(AndChain(conjuncts));
    }

    /// <summary>
    /// The list must not be empty. For [a, b, c] the result is ((a AND b) AND c).
    /// </summary>
    internal static SqlExpr AndChain(IReadOnlyList<SqlExpr> predicates)
    {
        var chain = predicates[0];
        for (var i = 1; i < predicates.Count; i++)
        {
            chain = Sql.And(chain, predicates[i]);
        }

        return chain;
    }

    /// <summary>
    /// Builds the <c>QUALIFY</c> clause that limits the rows of each
    /// correlation group: the window is partitioned by the correlated inner
    /// columns and ordered by the original ORDER BY.
    /// </summary>
    private static SqlQualify BuildQualifyRowNumber(
        IReadOnlyList<ApplyCorrelation> correlations,
        SqlOrderBy originalOrderBy,
        ApplyRowLimit rowLimit)
    {
        // One partition per distinct set of correlated values stands in for one evaluation per
        // outer row. The row number then restarts for each outer match.
        var partitionExprs = correlations.Select(c => c.InnerColExpr).ToList();

        var partitionByClause = Sql.WindowPartitionClause(
            lpar: false,
            partitionReference: Sequence.Create<SqlExpr, SqlComma>(partitionExprs),
            rpar: false);

        // For TOP 3 with no offset, this keeps rows numbered 1 to 3 within each partition.
        return TSqlRowLimitQualifyBuilder.BuildQualify(
            rowLimit.Offset,
            rowLimit.Fetch,
            originalOrderBy,
            partitionByClause);
    }

    /// <summary>
    /// Creates a new SelectBody with the augmented columns, preserving all
    /// select body start options except TOP. The row limit is expressed
    /// through the QUALIFY clause instead.
    /// </summary>
    private static SqlSelectBody BuildNewSelectBody(
        SqlSelectBody originalBody,
        Sequence<SqlExpr, SqlComma> columns,
        SqlWhereClause whereClause,
        SqlQualify qualifyClause)
    {
        var clauses = new List<SqlSelectBodyClause>();
        // The FROM goes before WHERE and QUALIFY; this list fixes the clause order of the output.
        if (originalBody.FromClause != null)
        {
            clauses.Add(originalBody.FromClause);
        }

        if (whereClause != null)
        {
            clauses.Add(whereClause);
        }

        clauses.Add(qualifyClause);
        // TOP is dropped because the QUALIFY now limits rows per partition. Keeping TOP would cap
        // the whole result instead.
        var preservedStartOptions = CommonUtils.RemoveElementsFromSequence<ISqlSelectBodyStartOption, TSqlTopClause>(originalBody.StartOptions, _ => true);
        return Sql.SelectBody(
            startOptions: preservedStartOptions,
            columns: columns,
            selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(clauses));
    }

    /// <summary>
    /// Wraps the new SelectBody in a SqlSubQuery derived table factor preserving the original alias.
    /// </summary>
    private static SqlDerivedTableFactor WrapAsDerivedTable(
        SqlDerivedTableFactor originalDerivedTable,
        SqlSelectBody newSelectBody)
    {
        // ORDER BY, offset and fetch are not carried to the outer SELECT; ordering is used only
        // inside the ROW_NUMBER window.
        var selectQuery = Sql.Select(
            selectBody: newSelectBody,
            orderBy: null,
            resultOffset: null,
            fetchFirstClause: null);

        var subQuery = Sql.SubQuery(selectQuery, lpar: true, rpar: true);

        var alias = originalDerivedTable.GetOption<SqlAsCorrelationName>();

        return Sql.DerivedTableFactor(subQuery,
            TableFactorOptionEmitter.CreateSequence(alias));
    }

    private static string ResolveDerivedTableAlias(
        SqlDerivedTableFactor originalDerivedTable, string fallback)
    {
        var alias = originalDerivedTable.GetOption<SqlAsCorrelationName>();
        // An explicit alias wins over the fallback. The ON condition must use the same name the
        // derived table is emitted with.
        return alias?.CorrelationName.Value?.GetName(NameFormat.Identifier) ?? fallback;
    }

    /// <summary>
    /// Creates <c>ON &lt;derivedAlias&gt;.&lt;innerCol&gt; = &lt;outerCol&gt;
    /// [AND ...]</c> from the correlation list.
    /// </summary>
    private static SqlExpr BuildOnCondition(
        string derivedAlias,
        IReadOnlyList<ApplyCorrelation> correlations)
    {
        var eqExprs = correlations.Select(c =>
        {
            var qualifiedInner = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr((SqlIdent)derivedAlias),
                Sql.SingleNameExpr((SqlIdent)c.InnerColName));
            return Sql.Eql(qualifiedInner, c.OuterExpr);
        }).ToList();

        return AndChain(eqExprs);
    }

    /// <summary>
    /// Returns the qualifier of a qualified column reference, or null if the
    /// expression isn't a qualified column reference.
    /// </summary>
    private static string ResolveInnerQualifier(SqlExpr expression)
    {
        return expression is SqlQualifiedNameExprBase qualified
            ? qualified.GetLeftPart()?.GetName(NameFormat.Identifier)
            : null;
    }
}
