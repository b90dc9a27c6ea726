using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

// === FOREIGN KEYS PROFILE ===
// referenced_object_id enhancer.
// This enhancer rewrites a comparison of the form
//   referenced_object_id = OBJECT_ID('schema.table')
// translating it into an `IN` predicate subquery pulling named key-constraint tuples
// from INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.
// Expected output shape:
//   (CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME)
// IN (
//   SELECT rc.CONSTRAINT_CATALOG, rc.CONSTRAINT_SCHEMA, rc.CONSTRAINT_NAME
//   FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc
//        INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc
//          ON (rc.UNIQUE_CONSTRAINT_NAME = tc.CONSTRAINT_NAME
//          AND rc.UNIQUE_CONSTRAINT_SCHEMA = tc.CONSTRAINT_SCHEMA
//          AND rc.UNIQUE_CONSTRAINT_CATALOG = tc.CONSTRAINT_CATALOG)
//   WHERE ( tc.TABLE_CATALOG = '<database>'
//           AND tc.TABLE_SCHEMA = '<schema>'
//           AND tc.TABLE_NAME = '<table>' )
// )
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyReferencedIdReplacer
    : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// The rc alias qualifies the projection and the left side of each join condition; tc qualifies
    /// the right side and every WHERE filter, so the two must stay distinct.
    /// </summary>
    const string ReferentialConstraintsAlias = "rc";
    const string ReferencedTableAlias = "tc";

    //The composite (catalog, schema, name) tuple used both for the LHS predicand
    // and the inner SELECT's projection.
    static readonly IReadOnlyList<string> ConstraintKeyColumns = new[]
    {
        "CONSTRAINT_CATALOG",
        "CONSTRAINT_SCHEMA",
        "CONSTRAINT_NAME"
    };

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        if (!TSqlDecorations.IsSysTableForeignKeys(node, ctx.ItemInstance))
            return false;
        return TSqlSystemTablesUtilities.IsComparisonOnColumn(node, "referenced_object_id");
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // When the right side is not an OBJECT_ID literal whose name can be split, the comparison
        // is returned unchanged rather than half-rewritten.
        if (!TSqlSystemTablesUtilities.TryGetObjectIdLiteralNameParts(node, out string databaseName, out string schemaName, out string objectSpecificName))
            return node;

        var referencedTablePredicate = BuildReferencedTablePredicate(databaseName, schemaName, objectSpecificName);
        var subQuery = BuildReferencedConstraintLookup(referencedTablePredicate);
        // The outer tuple is left unqualified so it binds to whatever the enclosing query selects
        // from, while the inner projection carries the rc alias.
        return Sql.InPredicate(SystemCatalogCompositeColumn.Build(ConstraintKeyColumns, alias: null), subQuery);
    }

    // Inner SELECT body of the IN-subquery, keyed off the referenced table.
    // Runs:
    //     SELECT rc.CONSTRAINT_CATALOG,
    //            rc.CONSTRAINT_SCHEMA,
    //            rc.CONSTRAINT_NAME
    //       FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc INNER JOIN
    //            INFORMATION_SCHEMA.TABLE_CONSTRAINTS     tc
    //         ON (rc.UNIQUE_CONSTRAINT_NAME    = tc.CONSTRAINT_NAME
    //         AND rc.UNIQUE_CONSTRAINT_SCHEMA  = tc.CONSTRAINT_SCHEMA
    //         AND rc.UNIQUE_CONSTRAINT_CATALOG = tc.CONSTRAINT_CATALOG)
    //      WHERE tc.TABLE_CATALOG = '<db>'
    //        AND tc.TABLE_SCHEMA  = '<schema>'
    //        AND tc.TABLE_NAME    = '<table>'
    static SqlSubQuery BuildReferencedConstraintLookup(SqlExpr referencedTablePredicate)
    {
        // Projects the same three columns, in the same order, as the outer tuple; IN compares
        // positionally, so both lists must come from ConstraintKeyColumns.
        var projectionColumn = SystemCatalogCompositeColumn.Build(ConstraintKeyColumns, alias: ReferentialConstraintsAlias);
        var selectBody = Sql.SelectBody(
            columns: Sequence.Create<SqlExpr, SqlComma>(projectionColumn),
            selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(new List<SqlSelectBodyClause>
            {
                BuildFromClause(),
                Sql.WhereClause(referencedTablePredicate)
            }));
        return Sql.SubQuery(Sql.Select(selectBody), true, true);
    }

    static SqlFromClause BuildFromClause()
    {
        // The referenced table is reached through the unique constraint a foreign key points at,
        // so the join keys on rc.UNIQUE_CONSTRAINT_* rather than rc.CONSTRAINT_*.
        var referentialConstraintsView = AliasedView("INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS", ReferentialConstraintsAlias);
        var tableConstraintsView = AliasedView("INFORMATION_SCHEMA.TABLE_CONSTRAINTS", ReferencedTableAlias);
        // All three parts are needed: matching on name alone could pair constraints of the same
        // name in different schemas or databases.
        var joinPredicate = ApplyJoinBuilder.AndChain(new[]
        {
            ColumnsEqual("UNIQUE_CONSTRAINT_NAME", "CONSTRAINT_NAME"),
            ColumnsEqual("UNIQUE_CONSTRAINT_SCHEMA", "CONSTRAINT_SCHEMA"),
            ColumnsEqual("UNIQUE_CONSTRAINT_CATALOG", "CONSTRAINT_CATALOG")
        });
        // A null join type leaves the join keyword unqualified, which SQL reads as an inner join.
        var joinElement = Sql.NaturalQualifiedJoin(
            partitionBy: null,
            natural: null,
            type: null,
            tableReference2: tableConstraintsView,
            partitionBy2: null,
            specification: Sql.OnCondition(joinPredicate));
        var joinedTable = Sql.JoinedTable(referentialConstraintsView, joinElement);
        return Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(joinedTable));
    }

    // `tc.TABLE_CATALOG = '<db>'` (optional)
    //   AND `tc.TABLE_SCHEMA = '<schema>'`
    //   AND `tc.TABLE_NAME = '<table>'`
    // The catalog clause is omitted when the source omitted the database qualifier
    // (e.g. OBJECT_ID('dbo.Person')); a missing schema defaults to dbo.
    static SqlExpr BuildReferencedTablePredicate(string databaseName, string schemaName, string objectSpecificName)
    {
        var predicates = new List<SqlExpr>();
        // Both null and empty count as absent, so OBJECT_ID('dbo.Person') filters on schema and
        // name only and can match that table in any catalog.
        if (!string.IsNullOrEmpty(databaseName))
            predicates.Add(ColumnEqualsLiteral("TABLE_CATALOG", databaseName));
        // For example OBJECT_ID('Person') yields TABLE_SCHEMA = 'DBO' AND TABLE_NAME = 'PERSON'.
        predicates.Add(ColumnEqualsLiteral("TABLE_SCHEMA", string.IsNullOrEmpty(schemaName) ? "dbo" : schemaName));
        predicates.Add(ColumnEqualsLiteral("TABLE_NAME", objectSpecificName));
        return ApplyJoinBuilder.AndChain(predicates);
    }

    // `<viewName> <alias>` factor, correlated without the AS keyword.
    static SqlTableOrQueryFactor AliasedView(string viewName, string alias)
    {
        var asCorrelationName = Sql.AsCorrelationName(
            aas: false,
            correlationName: Sql.SimpleName(alias));
        return Sql.TableOrQueryFactor(
            tableOrQuery: Sql.SimpleName(viewName),
            options: TableFactorOptionEmitter.CreateSequence(asCorrelationName));
    }

    static SqlExpr ColumnsEqual(string referentialConstraintsColumn, string referencedTableColumn)
        => Sql.Eql(
            QualifiedColumn(ReferentialConstraintsAlias, referentialConstraintsColumn),
            QualifiedColumn(ReferencedTableAlias, referencedTableColumn));

    static SqlExpr ColumnEqualsLiteral(string referencedTableColumn, string value)
        => Sql.Eql(
            QualifiedColumn(ReferencedTableAlias, referencedTableColumn),
            Sql.LiteralExpr(Sql.Literal(value.ToUpperInvariant())));

    static SqlExpr QualifiedColumn(string alias, string columnName)
        => Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(alias),
            Sql.SingleNameExpr(columnName));
}
