/*
 * Builds a one-row SELECT with no FROM clause in which every column is a literal describing a
 * single PRIMARY filegroup. That row is declared once as column/value pairs, and BuildQuery turns
 * each pair into an aliased literal. The result is handed to the base catalog-view replacer
 * through the ViewName, Issue and BuildQuery overrides.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDataSpacesCatalogViewReplacer : TSqlSysCatalogViewRelationReplacer
{
    private const string PrimaryFilegroupName = "PRIMARY";
    private const int PrimaryFilegroupDataSpaceId = 1;
    private const string FilegroupType = "FG";
    private const string RowsFilegroupTypeDescription = "ROWS_FILEGROUP";

    /// <summary>
    /// The order of the entries is the column order of the generated SELECT. Each string or int
    /// value becomes a LiteralValue through an implicit conversion.
    /// </summary>
    private static readonly ImmutableArray<(string Column, LiteralValue Value)> PrimaryFilegroupRow =
    [
        ("name", PrimaryFilegroupName),
        ("data_space_id", PrimaryFilegroupDataSpaceId),
        ("type", FilegroupType),
        ("type_desc", RowsFilegroupTypeDescription),
        ("is_default", LiteralValue.True),
        ("is_system", LiteralValue.False)
    ];

    [ImportingConstructor]
    public TSqlDataSpacesCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
    }

    protected override string ViewName => "data_spaces";

    protected override IssueName Issue => IssueName.CatalogViewDataSpacesRelation;

    protected override SqlSubQuery BuildQuery()
    {
        // Each pair gives one projected column, so ("data_space_id", 1) becomes 1 AS
        // data_space_id.
        var projection = PrimaryFilegroupRow.Select(BuildColumn).ToList();

        // Only a projection is supplied, with no FROM clause, so the query produces exactly one
        // row.
        var body = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(projection));

        return Sql.SubQuery(Sql.Select(body), true, true);
    }

    private static SqlExpr BuildColumn((string Column, LiteralValue Value) column)
    {
        // Wraps the value in a literal expression and aliases it with the column name, so ("name",
        // "PRIMARY") becomes 'PRIMARY' AS name.
        return Sql.ExprAlias(
            Sql.LiteralExpr(Sql.Literal(column.Value)),
            Sql.AsClause(Sql.SimpleName(column.Column), aas: true));
    }
}
