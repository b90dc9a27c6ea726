using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Produces the catalog query that yields every column of every enforced unique key for
/// the queried tables.
/// </summary>
/// <remarks>
/// <para>
/// <b>Which platforms are listed.</b> Each platform with a catalog query is listed in
/// <see cref="For"/>. Platforms that have no enforced unique constraints are named in
/// <see cref="UnenforcedPlatforms"/>. For any other platform <see cref="For"/> returns
/// <see langword="null"/>.
/// </para>
/// <para>
/// <b>Which objects count as unique keys.</b> Primary keys and unique constraints or unique
/// indexes are listed. Each row reports whether its key is the primary key. Disabled,
/// unvalidated, filtered, partial and expression indexes are excluded.
/// </para>
/// <para>
/// <b>How tables are matched.</b> The predicate matches the queried schema together with
/// the table name. This keeps tables of the same name in different schemas apart. On SQL
/// Server the system catalog is qualified with the tables' database when a scope is given.
/// </para>
/// <para>
/// <b>Enforced keys only.</b> Oracle constraints must be enabled and validated. PostgreSQL
/// indexes must be valid and have neither a predicate nor expressions. SQL Server indexes
/// must be enabled and unfiltered, and their included columns are skipped. Teradata reports
/// every unique index. Its nullability is taken from the index's columns.
/// </para>
/// </remarks>
internal abstract class UniqueKeyCatalog
{
    public const string SchemaAlias = "SCHEMA_NAME";
    public const string TableAlias = "TABLE_NAME";
    public const string KeyAlias = "KEY_NAME";
    public const string ColumnAlias = "COLUMN_NAME";
    public const string PrimaryKeyAlias = "IS_PRIMARY_KEY";
    public const string NullableAlias = "IS_NULLABLE";
    public const string CaseSensitiveAlias = "IS_CASE_SENSITIVE";

    /// <summary>
    /// The scope is the value ScopeOf returned for these tables. Only SQL Server reads it.
    /// </summary>
    public abstract string BuildQuery(
        string scope,
        IReadOnlyList<CatalogTable> tables);

    /// <summary>
    /// A null result means no catalog query exists for the platform. Callers can check
    /// UnenforcedPlatforms to tell a platform without enforced keys apart from one that is not
    /// supported.
    /// </summary>
    public static UniqueKeyCatalog For(DbType dbType)
    {
        return dbType switch
        {
            DbType.SqlServer => SqlServerUniqueKeyCatalog.Instance,
            DbType.Postgresql => PostgresqlUniqueKeyCatalog.Instance,
            DbType.Oracle => OracleUniqueKeyCatalog.Instance,
            DbType.Teradata => TeradataUniqueKeyCatalog.Instance,
            _ => null,
        };
    }

    /// <summary>
    /// The database the catalog query is scoped to for <paramref name="table"/>, or
    /// <see langword="null"/> when the query runs against the connection's own scope.
    /// </summary>
    public virtual string ScopeOf(CatalogTable table)
    {
        return null;
    }

    /// <summary>
    /// How names reported by the catalog are compared. Case-insensitive by default.
    /// Case-folding catalogs compare ordinally.
    /// </summary>
    public virtual StringComparer NameComparer => StringComparer.OrdinalIgnoreCase;

    /// <summary>
    /// The catalog's spelling of <paramref name="identifier"/>: the identifier without its
    /// quoting.
    /// </summary>
    /// <remarks>
    /// Case-folding catalogs also fold an unquoted name the way the server stores it.
    /// </remarks>
    public virtual string Resolve(string identifier)
    {
        return Unquote(identifier).Item1;
    }

    protected static (string, bool) Unquote(string identifier)
    {
        var value = identifier.Trim();
        // The length check keeps a lone quote or bracket from being treated as an empty quoted
        // name.
        if (value.Length >= 2 && value[0] == '"' && value[^1] == '"')
        {
            // A doubled quote inside a quoted identifier stands for one quote character, so "a""b"
            // resolves to a"b. The bool reports that quoting was present, which case-folding
            // catalogs use to skip folding.
            return (value[1..^1].Replace("\"\"", "\"", StringComparison.Ordinal), true);
        }

        if (value.Length >= 2 && value[0] == '[' && value[^1] == ']')
        {
            // Brackets are removed but their contents are left as written. A doubled closing
            // bracket is not collapsed here.
            return (value[1..^1], true);
        }

        return (value, false);
    }

    /// <summary>
    /// The equality a platform applies to a named catalog object. Both sides are compared
    /// uppercased. Catalogs that match names exactly override it.
    /// </summary>
    protected virtual string NameMatch(string column, string name)
    {
        // Uppercasing both sides makes the match case-insensitive whatever the server's collation.
        // The name is escaped after uppercasing, so a quote in the name is still doubled.
        return $"UPPER({column}) = '{Literal(name.ToUpperInvariant())}'";
    }

    protected static string Literal(string name)
    {
        return name.Replace("'", "''", StringComparison.Ordinal);
    }

    protected string TablePredicate(
        string schemaColumn,
        string tableColumn,
        IReadOnlyList<CatalogTable> tables)
    {
        return "(" + string.Join(
            " OR ",
            tables.Select(
                table =>
                    $"({NameMatch(schemaColumn, Resolve(table.QueriedSchema))} AND {NameMatch(tableColumn, Resolve(table.Name))})")) + ")";
    }

    /// <summary>
    /// Platforms whose catalogs expose no enforced unique constraints.
    /// </summary>
    public static IReadOnlySet<DbType> UnenforcedPlatforms { get; } =
        new HashSet<DbType>
        {
            DbType.Snowflake,
            DbType.BigQuery,
            DbType.Redshift,
            DbType.AzureSynapse,
        };
}

internal abstract class CaseFoldingUniqueKeyCatalog : UniqueKeyCatalog
{
    protected abstract string Fold(string unquoted);

    public override StringComparer NameComparer => StringComparer.Ordinal;

    public override string Resolve(string identifier)
    {
        var (name, quoted) = Unquote(identifier);
        // A quoted name keeps its exact case. An unquoted name is folded the way the server stores
        // it, so the later ordinal comparison and exact NameMatch can find it.
        return quoted ? name : Fold(name);
    }

    protected override string NameMatch(string column, string name)
    {
        // There is no UPPER here, because Resolve has already produced the stored spelling.
        // Wrapping the column would stop mixed-case quoted names from matching.
        return column + " = '" + Literal(name) + "'";
    }
}

internal sealed class SqlServerUniqueKeyCatalog : UniqueKeyCatalog
{
    private SqlServerUniqueKeyCatalog()
    {
    }

    public override string ScopeOf(CatalogTable table)
    {
        return table.Database;
    }

    protected override string NameMatch(string column, string name)
    {
        // The N prefix keeps the literal in Unicode, so names outside the server's code page still
        // compare correctly.
        return column + " = N'" + Literal(name) + "'";
    }

    private static string QuoteDatabase(string database)
    {
        if (database == null)
        {
            return database;
        }

        // A closing bracket is doubled so that a name containing "]" cannot end the bracketed
        // identifier early. For example, a]b becomes [a]]b].
        return "[" + Unquote(database).Item1.Replace("]", "]]", StringComparison.Ordinal) + "]";
    }

    public override string BuildQuery(
        string scope,
        IReadOnlyList<CatalogTable> tables)
    {
        // Unqualified when no scope is given; otherwise qualified with the tables' database.
        var catalog = scope == null ? "sys" : $"{QuoteDatabase(tables[0].Database)}.sys";
        // Each table contributes one parenthesized pair in an OR list, and an empty list yields
        // "()". The SQL Server database is taken from the first table only, so every table in one
        // call is expected to share that database.
        return
            "SELECT s.name AS " + SchemaAlias + ", t.name AS " + TableAlias + ", i.name AS " + KeyAlias +
            ", c.name AS " + ColumnAlias + ", CAST(i.is_primary_key AS INT) AS " + PrimaryKeyAlias +
            ", CAST(c.is_nullable AS INT) AS " + NullableAlias + ", CASE WHEN UPPER(s.name + t.name + " +
            "c.name) = LOWER(s.name + t.name + c.name) THEN 0 ELSE 1 END AS " + CaseSensitiveAlias +
            " FROM " + catalog + ".tables AS t INNER JOIN " + catalog + ".schemas AS s ON s.schema_id = t.schema_id" +
            " INNER JOIN " + catalog + ".indexes AS i ON i.object_id = t.object_id" +
            " INNER JOIN " + catalog + ".index_columns AS ic ON ic.object_id = i.object_id" +
            " AND ic.index_id = i.index_id INNER JOIN " + catalog + ".columns AS c ON c.object_id = " +
            "ic.object_id AND c.column_id = ic.column_id WHERE i.is_unique = 1 AND i.is_disabled = 0" +
            " AND i.has_filter = 0 AND ic.is_included_column = 0 AND " +
            TablePredicate("s.name", "t.name", tables);
    }

    /// <summary>
    /// This is a stateless singleton. The private constructor keeps For's instances as the only
    /// ones.
    /// </summary>
    public static SqlServerUniqueKeyCatalog Instance { get; } = new();
}

internal sealed class PostgresqlUniqueKeyCatalog : CaseFoldingUniqueKeyCatalog
{
    protected override string Fold(string unquoted)
    {
        return unquoted.ToLowerInvariant();
    }

    private PostgresqlUniqueKeyCatalog()
    {
    }

    public override string BuildQuery(
        string scope,
        IReadOnlyList<CatalogTable> tables)
    {
        return
            "SELECT n.nspname AS " + SchemaAlias + ", t.relname AS " + TableAlias + ", ic.relname AS " +
            KeyAlias + ", a.attname AS " + ColumnAlias + ", CASE WHEN ix.indisprimary THEN 1 ELSE 0 END" +
            " AS " + PrimaryKeyAlias + ", CASE WHEN a.attnotnull THEN 0 ELSE 1 END AS " + NullableAlias +
            " FROM pg_index AS ix INNER JOIN pg_class AS t ON t.oid = ix.indrelid INNER JOIN pg_namespace AS n" +
            " ON n.oid = t.relnamespace INNER JOIN pg_class AS ic ON ic.oid = ix.indexrelid" +
            " INNER JOIN LATERAL unnest(ix.indkey) WITH ORDINALITY AS k(attnum, ord) ON k.ord <= ix.indnkeyatts" +
            " INNER JOIN pg_attribute AS a ON a.attrelid = t.oid" +
            " AND a.attnum = k.attnum WHERE ix.indisunique AND ix.indisvalid AND ix.indpred IS NULL" +
            " AND ix.indexprs IS NULL AND " + TablePredicate("n.nspname", "t.relname", tables);
    }

    public static PostgresqlUniqueKeyCatalog Instance { get; } = new();
}

internal sealed class OracleUniqueKeyCatalog : CaseFoldingUniqueKeyCatalog
{
    protected override string Fold(string unquoted)
    {
        return unquoted.ToUpperInvariant();
    }

    private OracleUniqueKeyCatalog()
    {
    }

    public override string BuildQuery(
        string scope,
        IReadOnlyList<CatalogTable> tables)
    {
        return
            "SELECT ac.OWNER AS " + SchemaAlias + ", ac.TABLE_NAME AS " + TableAlias + ", ac.CONSTRAINT_NAME " +
            "AS " + KeyAlias + ", acc.COLUMN_NAME AS " + ColumnAlias + ", CASE WHEN ac.CONSTRAINT_TYPE " +
            "= 'P' THEN 1 ELSE 0 END AS " + PrimaryKeyAlias + ", CASE WHEN atc.NULLABLE = 'N' THEN 0 ELSE " +
            "1 END AS " + NullableAlias + " FROM ALL_CONSTRAINTS ac INNER JOIN ALL_CONS_COLUMNS acc ON" +
            " acc.OWNER = ac.OWNER AND acc.CONSTRAINT_NAME = ac.CONSTRAINT_NAME AND acc.TABLE_NAME = " +
            "ac.TABLE_NAME INNER JOIN ALL_TAB_COLUMNS atc ON atc.OWNER = ac.OWNER AND atc.TABLE_NAME =" +
            " ac.TABLE_NAME AND atc.COLUMN_NAME = acc.COLUMN_NAME WHERE ac.CONSTRAINT_TYPE IN ('P', 'U')" +
            " AND ac.STATUS = 'ENABLED' AND ac.VALIDATED = 'VALIDATED' AND " +
            TablePredicate("ac.OWNER", "ac.TABLE_NAME", tables);
    }

    public static OracleUniqueKeyCatalog Instance { get; } = new();
}

internal sealed class TeradataUniqueKeyCatalog : UniqueKeyCatalog
{
    private TeradataUniqueKeyCatalog()
    {
    }

    public override string BuildQuery(
        string scope,
        IReadOnlyList<CatalogTable> tables)
    {
        return
            "SELECT TRIM(i.DatabaseName) AS " + SchemaAlias + ", TRIM(i.TableName) AS " + TableAlias + ", " +
            "TRIM(CAST(i.IndexNumber AS VARCHAR(10))) AS " + KeyAlias + ", TRIM(i.ColumnName) AS " +
            ColumnAlias + ", CASE WHEN i.IndexType = 'K' THEN 1 ELSE 0 END AS " + PrimaryKeyAlias +
            ", CASE WHEN c.Nullable = 'N' THEN 0 ELSE 1 END AS " + NullableAlias + " FROM " +
            "DBC.IndicesV AS i INNER JOIN DBC.ColumnsV AS c ON c.DatabaseName = i.DatabaseName AND " +
            "c.TableName = i.TableName AND c.ColumnName = i.ColumnName WHERE i.UniqueFlag = 'Y' AND " +
            TablePredicate("TRIM(i.DatabaseName)", "TRIM(i.TableName)", tables);
    }

    public static TeradataUniqueKeyCatalog Instance { get; } = new();
}
