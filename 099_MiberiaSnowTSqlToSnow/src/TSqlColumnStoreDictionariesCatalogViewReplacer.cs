using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces SQL Server's sys.column_store_dictionaries DMV with an empty equivalent of
/// the same shape. Snowflake has no column-store dictionary structures. Queries
/// selecting from this DMV resolve to zero rows rather
/// than a dangling dbo.column_store_dictionaries reference.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlColumnStoreDictionariesCatalogViewReplacer
    : TSqlSysCatalogViewRelationReplacer
{
    /// <summary>
    /// The mapper is passed to the base replacer, which works with ViewName, Issue and
    /// IssueArguments. BuildQuery supplies the nine-column empty subquery from
    /// ColumnStoreDictionariesProjection.
    /// </summary>
    [ImportingConstructor]
    public TSqlColumnStoreDictionariesCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper) { }

    /// <summary>
    /// The SQL Server column_store_dictionaries name checked against parsed table/view tokens.
    /// </summary>
    protected override string ViewName => "column_store_dictionaries";

    /// <summary>
    /// Reports sys.column_store_dictionaries references without converted equivalents.
    /// </summary>
    protected override IssueName Issue => IssueName.SystemColumnStoreCatalogReplacedWithEmptyResultSet;

    /// <summary>
    /// Names the fixed sys.column_store_dictionaries compatibility issue instead of an echoed reference.
    /// </summary>
    protected override string[]? IssueArguments => ["sys.column_store_dictionaries"];

    /// <summary>
    /// Shape of the SQL Server sys.column_store_dictionaries DMV (column-store
    /// dictionaries under compression). Snowflake has no dictionary structures,
    /// so the relation is empty.
    /// </summary>
    private static readonly ImmutableArray<(string Name, Func<SqlDataType> Type)> ColumnStoreDictionariesProjection =
    [
        (Name: "partition_id", Type: TSqlEmptyRelation.BigInt()),
        (Name: "hobt_id", Type: TSqlEmptyRelation.BigInt()),
        (Name: "column_id", Type: TSqlEmptyRelation.Integer()),
        (Name: "dictionary_id", Type: TSqlEmptyRelation.Integer()),
        (Name: "version", Type: TSqlEmptyRelation.Integer()),
        (Name: "type", Type: TSqlEmptyRelation.Integer()),
        (Name: "last_id", Type: TSqlEmptyRelation.Integer()),
        (Name: "entry_count", Type: TSqlEmptyRelation.BigInt()),
        (Name: "on_disk_size", Type: TSqlEmptyRelation.BigInt()),
    ];

    /// <summary>
    /// Builds an empty subquery for this SQL Server catalog view.
    /// </summary>
    protected override SqlSubQuery BuildQuery() => TSqlEmptyRelation.BuildQuery(ColumnStoreDictionariesProjection);
}
