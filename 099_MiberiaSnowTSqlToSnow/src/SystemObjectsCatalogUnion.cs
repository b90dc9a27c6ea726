using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Supplies the <c>INFORMATION_SCHEMA</c> union that replaces SQL Server's
/// <c>SYS.OBJECTS</c> and <c>SYS.ALL_OBJECTS</c> catalog tables.
/// </summary>
/// <remarks>
/// <para>
/// Each branch reads one catalog view and projects its identifier columns as
/// <c>OBJECT_CATALOG</c>, <c>OBJECT_SCHEMA</c>, <c>OBJECT_NAME</c> and
/// <c>OBJECT_TYPE</c>, together with <c>CREATED</c> and <c>LAST_ALTERED</c>.
/// The branches are combined with <c>UNION ALL</c>.
/// </para>
/// <para>
/// <c>OBJECT_NAME</c> is wrapped in a case-insensitive <c>COLLATE</c>, matching
/// T-SQL's default case-insensitive <c>NAME</c> comparison. The table branch is
/// restricted to <c>TABLE_TYPE = 'BASE TABLE'</c>. When requested, every branch
/// also excludes the rows owned by <c>INFORMATION_SCHEMA</c>, which is done for
/// <see cref="ObjectsSource"/> only.
/// </para>
/// </remarks>
public static class SystemObjectsCatalogUnion
{
    /// <summary>
    /// Catalog schema queried for every branch.
    /// </summary>
    private const string CatalogSchema = "INFORMATION_SCHEMA";

    /// <summary>
    /// Discriminator column of <c>INFORMATION_SCHEMA.TABLES</c>.
    /// </summary>
    private const string TableTypeColumn = "TABLE_TYPE";

    /// <summary>
    /// Collation restoring T-SQL's case-insensitive <c>NAME</c> comparison.
    /// </summary>
    private const string CaseInsensitiveCollation = "en-ci";

    /// <summary>
    /// Discriminator value of user tables.
    /// </summary>
    private const string BaseTableType = "BASE TABLE";

    /// <summary>
    /// Name of the narrow T-SQL source.
    /// </summary>
    private const string ObjectsSource = "SYS.OBJECTS";

    /// <summary>
    /// Name of the broad T-SQL source.
    /// </summary>
    private const string AllObjectsSource = "SYS.ALL_OBJECTS";

    /// <summary>
    /// Shared emitter used for every node this class builds.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// T-SQL catalog sources the union stands in for.
    /// </summary>
    public static IReadOnlyList<string> Sources { get; } = [ObjectsSource, AllObjectsSource];

    /// <summary>
    /// Whether the name identifies one of the rewrite sources.
    /// </summary>
    public static bool StandsInFor(string sourceObjectName) =>
        sourceObjectName.Equals(ObjectsSource, StringComparison.OrdinalIgnoreCase)
        || sourceObjectName.Equals(AllObjectsSource, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Whether the rendered source excludes INFORMATION_SCHEMA metadata rows.
    /// The broad source keeps those rows.
    /// </summary>
    public static bool ExcludesCatalogSchemaRows(string sourceObjectName) =>
        sourceObjectName.Equals(ObjectsSource, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Renders a symbol's source name. A symbol that carries no object name
    /// has no rendered name to match.
    /// </summary>
    public static string SourceObjectNameOf(IDdlSymbol? symbol)
    {
        // A null symbol or one without an object name renders as empty, which never equals either
        // source name.
        if (symbol is null || string.IsNullOrEmpty(symbol.ObjectName))
        {
            return string.Empty;
        }

        // A schema is prefixed with a dot only when present, so dbo and OBJECTS give dbo.OBJECTS
        // and no schema gives just OBJECTS.
        return string.IsNullOrEmpty(symbol.SchemaName)
            ? symbol.ObjectName
            : symbol.SchemaName + "." + symbol.ObjectName;
    }

    /// <summary>
    /// One branch per catalog view: tables, views, procedures, functions,
    /// sequences and, last, table constraints.
    /// </summary>
    private static readonly IReadOnlyList<Branch> Branches =
    [
        new(
            View: "TABLES",
            TypeValue: "TABLE",
            CatalogColumn: "TABLE_CATALOG",
            SchemaColumn: "TABLE_SCHEMA",
            NameColumn: "TABLE_NAME",
            TypeIsColumn: false,
            BaseTablesOnly: true),
        new(
            View: "VIEWS",
            TypeValue: "VIEW",
            CatalogColumn: "TABLE_CATALOG",
            SchemaColumn: "TABLE_SCHEMA",
            NameColumn: "TABLE_NAME",
            TypeIsColumn: false,
            BaseTablesOnly: false),
        new(
            View: "PROCEDURES",
            TypeValue: "PROCEDURE",
            CatalogColumn: "PROCEDURE_CATALOG",
            SchemaColumn: "PROCEDURE_SCHEMA",
            NameColumn: "PROCEDURE_NAME",
            TypeIsColumn: false,
            BaseTablesOnly: false),
        new(
            View: "FUNCTIONS",
            TypeValue: "FUNCTION",
            CatalogColumn: "FUNCTION_CATALOG",
            SchemaColumn: "FUNCTION_SCHEMA",
            NameColumn: "FUNCTION_NAME",
            TypeIsColumn: false,
            BaseTablesOnly: false),
        new(
            View: "SEQUENCES",
            TypeValue: "SEQUENCE",
            CatalogColumn: "SEQUENCE_CATALOG",
            SchemaColumn: "SEQUENCE_SCHEMA",
            NameColumn: "SEQUENCE_NAME",
            TypeIsColumn: false,
            BaseTablesOnly: false),
        new(
            View: "TABLE_CONSTRAINTS",
            TypeValue: "CONSTRAINT_TYPE",
            CatalogColumn: "CONSTRAINT_CATALOG",
            SchemaColumn: "CONSTRAINT_SCHEMA",
            NameColumn: "CONSTRAINT_NAME",
            TypeIsColumn: true,
            BaseTablesOnly: false),
    ];

    /// <summary>
    /// Builds the union over <c>&lt;database&gt;.INFORMATION_SCHEMA</c>, or
    /// over the unqualified <c>INFORMATION_SCHEMA</c>.
    /// </summary>
    /// <param name="databaseQualifier">
    /// Snowflake-rendered database name. Empty reads the default database's schema.
    /// </param>
    /// <param name="excludeCatalogSchemaRows">
    /// Whether rows owned by <c>INFORMATION_SCHEMA</c> are removed explicitly.
    /// </param>
    public static SqlSubQuery Build(string databaseQualifier, bool excludeCatalogSchemaRows)
    {
        // Every branch projects the same six columns in the same order, which UNION ALL requires;
        // a new branch must keep that shape. The list always has at least one entry, so selects[0]
        // below exists.
        var selects = Branches
            .Select(branch => BuildBranch(branch, databaseQualifier, excludeCatalogSchemaRows))
            .ToList();
        // The first select heads the set operation and only the rest carry a UNION ALL quantifier,
        // so six branches give five parts.
        var branchQueries = selects
            .Skip(1)
            .Select<SqlSelect, ISqlQuery>(select => Sql.SetOperationPart(
                Sql.Union(Sql.SetQuantifierAll()),
                select))
            .ToArray();

        return Sql.SubQuery(
            Sql.SetOperation(selects[0], branchQueries),
            true,
            true);
    }

    /// <summary>
    /// Builds one <c>SELECT</c> over a branch's own catalog view.
    /// </summary>
    private static SqlSelect BuildBranch(
        Branch branch,
        string databaseQualifier,
        bool excludeCatalogSchemaRows)
    {
        // The order here fixes the result column order of the union; OBJECT_NAME and OBJECT_TYPE
        // always need an explicit alias because they are expressions, not bare columns.
        var projections = new[]
        {
            Projection(branch.CatalogColumn, "OBJECT_CATALOG"),
            Projection(branch.SchemaColumn, "OBJECT_SCHEMA"),
            Aliased(CaseInsensitiveName(branch.NameColumn), "OBJECT_NAME"),
            Aliased(BuildTypeValue(branch), "OBJECT_TYPE"),
            Projection("CREATED", "CREATED"),
            Projection("LAST_ALTERED", "LAST_ALTERED"),
        };
        var clauses = new List<SqlSelectBodyClause>
        {
            Sql.FromClause(
                true,
                new SqlFromElement[]
                {
                    Sql.TableOrQueryFactor(Sql.SimpleName(BuildViewName(branch, databaseQualifier))),
                }),
        };
        // The filter is null for every branch except tables when catalog-schema rows are kept, and
        // a WHERE clause is only added when there is something to filter.
        var filter = BuildFilter(branch, excludeCatalogSchemaRows);
        if (filter is not null)
        {
            clauses.Add(Sql.WhereClause(filter));
        }

        return Sql.Select(Sql.SelectBody(null, projections, clauses.ToArray()));
    }

    /// <summary>
    /// Case-insensitive view of a name column, rendered as
    /// <c>COLLATE(column, 'en-ci')</c>.
    /// </summary>
    private static SqlExpr CaseInsensitiveName(string nameColumn) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("COLLATE"),
            Sql.ArgumentList(
                new SqlArgumentBase[]
                {
                    Sql.Argument(Sql.SingleNameExpr(nameColumn)),
                    Sql.Argument(Sql.LiteralExpr(CaseInsensitiveCollation)),
                }));

    /// <summary>
    /// Snowflake rendering of a branch's <c>OBJECT_TYPE</c> value: the
    /// discriminator column, or a per-branch literal.
    /// </summary>
    private static SqlExpr BuildTypeValue(Branch branch) =>
        branch.TypeIsColumn
            ? Sql.SingleNameExpr(branch.TypeValue)
            : Sql.LiteralExpr(branch.TypeValue);

    /// <summary>
    /// Renders a branch's view name, qualified by the database when one is given.
    /// </summary>
    private static string BuildViewName(Branch branch, string databaseQualifier) =>
        string.IsNullOrEmpty(databaseQualifier)
            ? $"{CatalogSchema}.{branch.View}"
            : $"{databaseQualifier}.{CatalogSchema}.{branch.View}";

    /// <summary>
    /// The branch's own filter. With
    /// <paramref name="excludeCatalogSchemaRows"/>, every branch also excludes
    /// the rows owned by the catalog schema itself.
    /// </summary>
    private static SqlExpr? BuildFilter(Branch branch, bool excludeCatalogSchemaRows)
    {
        // Starts empty so non-table branches contribute only the schema exclusion, if any.
        SqlExpr? combined = null;
        if (branch.BaseTablesOnly)
        {
            combined = Sql.Eql(
                Sql.SingleNameExpr(TableTypeColumn),
                Sql.LiteralExpr(BaseTableType));
        }

        // Without the exclusion, tables yield just TABLE_TYPE = 'BASE TABLE' and other branches
        // yield null.
        if (!excludeCatalogSchemaRows)
        {
            return combined;
        }

        // Compares against the branch's own schema column, for example PROCEDURE_SCHEMA <>
        // 'INFORMATION_SCHEMA' in the procedures branch.
        var notCatalogSchema = Sql.Different(
            Sql.SingleNameExpr(branch.SchemaColumn),
            Sql.LiteralExpr(CatalogSchema));

        // For tables with exclusion both conditions are joined with AND; elsewhere the schema test
        // stands alone.
        return combined is null ? notCatalogSchema : Sql.And(combined, notCatalogSchema);
    }

    /// <summary>
    /// A projection exposing one catalog-view column as its legacy name.
    /// </summary>
    private static SqlExpr Projection(string column, string alias) =>
        column == alias
            ? Sql.SingleNameExpr(column)
            : Aliased(Sql.SingleNameExpr(column), alias);

    /// <summary>
    /// Aliases an expression with an explicit <c>AS</c>.
    /// </summary>
    private static SqlExpr Aliased(SqlExpr value, string alias) =>
        Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(alias), true));

    /// <summary>
    /// One object type's slice of the union.
    /// </summary>
    /// <param name="View">
    /// Catalog view backing the branch.
    /// </param>
    /// <param name="TypeValue">
    /// Column holding the object type, or the literal itself when
    /// <paramref name="TypeIsColumn"/> is unset.
    /// </param>
    /// <param name="CatalogColumn">
    /// Object's database-name column.
    /// </param>
    /// <param name="SchemaColumn">
    /// Object's schema-name column.
    /// </param>
    /// <param name="NameColumn">
    /// Object's name column.
    /// </param>
    /// <param name="TypeIsColumn">
    /// Whether <paramref name="TypeValue"/> names a column that
    /// <c>OBJECT_TYPE</c> projects as-is.
    /// </param>
    /// <param name="BaseTablesOnly">
    /// Whether the rows are restricted to <see cref="BaseTableType"/>.
    /// </param>
    private sealed record Branch(
        string View,
        string TypeValue,
        string CatalogColumn,
        string SchemaColumn,
        string NameColumn,
        bool TypeIsColumn,
        bool BaseTablesOnly);
}
