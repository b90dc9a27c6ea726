using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Catalog names for sys.columns.is_primary_key reads, plus the builders for the
/// join against the previous result's key rows and the read that derives
/// is_primary_key from that join.
/// </summary>
public static class TSqlPrimaryKeyMembershipCatalog
{
    public const string ColumnsCatalogKey = "sys.columns";

    public const string IndexColumnsCatalogKey = "sys.index_columns";

    public const string IndexesCatalogKey = "sys.indexes";

    public const string ObjectIdColumn = "object_id";

    public const string ColumnIdColumn = "column_id";

    public const string IndexIdColumn = "index_id";

    public const string IsPrimaryKeyColumn = "is_primary_key";

    private const string ColumnNameColumn = "COLUMN_NAME";

    // Each key-row column paired with the INFORMATION_SCHEMA.COLUMNS column it is matched on.
    private static readonly (string Source, string Target)[] KeyColumnMatch =
    [
        ("\"schema_name\"", "TABLE_SCHEMA"),
        ("\"table_name\"", "TABLE_NAME"),
        ("\"column_name\"", ColumnNameColumn),
    ];

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// "$1" refers to the result of the previously run query, read here as the set of key rows.
    /// </summary>
    private const string PreviousResult = "$1";

    /// <summary>
    /// LEFT OUTER JOIN of the previous result's key rows, aliased
    /// <paramref name="indexesAlias"/>, matched on schema, table and column name
    /// against the columns aliased <paramref name="columnsAlias"/>.
    /// </summary>
    public static SqlJoinElement BuildKeyRowsJoin(string columnsAlias, string indexesAlias)
    {
        var previousResultFrom = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(Sql.TableOrQueryFactor(
                Sql.SimpleName(PreviousResult), null)));
        var selectStar = Sql.Select(
            Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
                Sequence.Create<SqlSelectBodyClause>(previousResultFrom)),
            null,
            null,
            null);
        var keyRowsDerivedTable = Sql.DerivedTableFactor(
            Sql.SubQuery(selectStar, true, true),
            TableFactorOptionEmitter.CreateSequence(Sql.AsCorrelationName(false, Sql.SimpleName(indexesAlias))));

        // The first pair seeds the condition and the rest are ANDed on, so KeyColumnMatch must
        // never be empty.
        SqlExpr joinMatch = Sql.Eql(
            QualifiedColumn(indexesAlias, KeyColumnMatch[0].Source),
            QualifiedColumn(columnsAlias, KeyColumnMatch[0].Target),
            null);
        for (int matchIndex = 1; matchIndex < KeyColumnMatch.Length; matchIndex++)
        {
            var (sourceName, targetName) = KeyColumnMatch[matchIndex];
            joinMatch = Sql.And(joinMatch, Sql.Eql(QualifiedColumn(indexesAlias, sourceName), QualifiedColumn(columnsAlias, targetName), null));
        }

        // A LEFT OUTER join keeps every column row; a column with no key row gets NULLs on the
        // joined side.
        return Sql.NaturalQualifiedJoin(
            null,
            null,
            Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), true),
            keyRowsDerivedTable,
            null,
            Sql.OnCondition(joinMatch));
    }

    /// <summary>
    /// IFF over whether the joined key row's column name is present: 0 when it
    /// is, 1 otherwise.
    /// </summary>
    public static SqlExpr BuildMembershipRead(string indexesAlias)
    {
        // The joined column name is non-NULL only when the LEFT join found a key row, so it marks
        // presence.
        var keyRowPresent = Sql.NullPredicate(
            QualifiedColumn(indexesAlias, KeyColumnMatch[KeyColumnMatch.Length - 1].Source),
            Sql.NullPredicateIsNotNull(null));
        List<SqlArgumentBase> arguments =
        [
            Sql.Argument(keyRowPresent),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal("0", LiteralKind.Number))),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal("1", LiteralKind.Number))),
        ];
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Both parts are emitted as written, so an alias or column needing quotes must arrive already
    /// quoted.
    /// </summary>
    private static SqlExpr QualifiedColumn(string alias, string column) =>
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(column));
}
