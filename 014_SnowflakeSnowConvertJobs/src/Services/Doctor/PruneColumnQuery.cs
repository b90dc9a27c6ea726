/*
 * Turns a configured source table name into a physical-key catalog query for a database type. It
 * returns null when the name cannot be split into safe identifier parts, or when the type has no
 * catalog. Splitting depends on the dialect: BigQuery parts use the BigQuery catalog's identifier
 * check, SQL Server also accepts a bracketed form, and other types take dot-separated letters,
 * digits and underscores. Two parts are read as schema.table and three as database.schema.table.
 * SameColumn compares column names while ignoring quoting and case.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

public static partial class PruneColumnQuery
{
    /// <summary>
    /// Both conditions must hold. For example, sales.orders on a type with a catalog yields that
    /// catalog's query for schema sales and table orders.
    /// </summary>
    public static string? Build(DbType dbType, string? sourceTable) =>
        TrySplit(dbType, sourceTable, out var database, out var schema, out var table)
            && PhysicalKeyCatalog.For(dbType) is { } catalog
            ? BuildForDatabase(dbType, database, schema, table, catalog)
            : null;

    private static string? BuildForDatabase(
        DbType dbType,
        string? database,
        string? schema,
        string? table,
        PhysicalKeyCatalog catalog)
    {
        if (dbType == DbType.Postgresql)
        {
            // When Postgres has no database part, the schema fills both arguments. For example,
            // public.orders becomes BuildQuery("public", "public", "orders").
            return database is null && schema is null || table is null
                ? null
                : catalog.BuildQuery(database ?? schema, schema ?? string.Empty, table);
        }

        return schema is null || table is null
            ? null
            : catalog.BuildQuery(database, schema, table);
    }

    public static bool SameColumn(string configured, string prune)
    {
        // Trims whitespace, then quotes, brackets and backticks, so "Id" and [id] compare equal.
        static string Normalize(string value) => value.Trim().Trim('"', '[', ']', '`');
        return string.Equals(Normalize(configured), Normalize(prune), StringComparison.OrdinalIgnoreCase);
    }

    internal static bool IsSafeIdentifierPart(string part) =>
        !string.IsNullOrEmpty(part) && IdentifierPartPattern().IsMatch(part);

    private static bool TrySplit(
        DbType dbType,
        string? sourceTable,
        out string? database,
        out string? schema,
        out string? table)
    {
        // Outputs start null so every early false return leaves them unset.
        database = schema = table = null;
        if (string.IsNullOrWhiteSpace(sourceTable))
        {
            return false;
        }

        if (dbType == DbType.BigQuery)
        {
            return TrySplitBigQuery(sourceTable, out database, out schema, out table);
        }

        // The bracketed form is tried only for SQL Server names that begin with '['.
        if (dbType == DbType.SqlServer && sourceTable.StartsWith('['))
        {
            return TrySplitBracketed(sourceTable, out database, out schema, out table);
        }

        if (!SafeNamePattern().IsMatch(sourceTable))
        {
            return false;
        }

        // SafeNamePattern allows dots anywhere, so this per-part check is what rejects empty parts
        // such as those in a..b.
        var parts = sourceTable.Split('.');
        if (parts.Any(part => part.Length == 0 || !IdentifierPartPattern().IsMatch(part)))
        {
            return false;
        }

        switch (parts.Length)
        {
            case 2: schema = parts[0]; table = parts[1]; return true;
            case 3: database = parts[0]; schema = parts[1]; table = parts[2]; return true;
            default: return false;
        }
    }

    private static bool TrySplitBracketed(
        string sourceTable,
        out string? database,
        out string? schema,
        out string? table)
    {
        database = schema = table = null;
        var match = BracketedNamePattern().Match(sourceTable);
        if (!match.Success)
        {
            return false;
        }

        var first = match.Groups["first"];
        var second = match.Groups["second"];
        var third = match.Groups["third"];
        // With two bracketed parts they are schema and table, and the pattern allows dots inside
        // each part.
        if (!third.Success)
        {
            schema = first.Value;
            table = second.Value;
            return true;
        }

        // With three parts, the database part must contain no dots. [db].[dbo].[t] passes, while
        // [a.b].[dbo].[t] does not.
        if (!IdentifierPartPattern().IsMatch(first.Value))
        {
            return false;
        }

        database = first.Value;
        schema = second.Value;
        table = third.Value;
        return true;
    }

    private static bool TrySplitBigQuery(
        string sourceTable,
        out string? database,
        out string? schema,
        out string? table)
    {
        database = schema = table = null;
        var parts = sourceTable.Split('.');
        // Every part must pass the BigQuery identifier check. For example, proj.ds.t gives
        // database proj, schema ds and table t.
        if (parts.Any(part => part.Length == 0
            || !BigQueryPhysicalKeyCatalog.IsSafeIdentifier(part)))
        {
            return false;
        }

        switch (parts.Length)
        {
            case 2: schema = parts[0]; table = parts[1]; return true;
            case 3: database = parts[0]; schema = parts[1]; table = parts[2]; return true;
            default: return false;
        }
    }

    [GeneratedRegex(@"^[A-Za-z0-9_.]+$")]
    private static partial Regex SafeNamePattern();

    [GeneratedRegex(@"^[A-Za-z0-9_]+$")]
    private static partial Regex IdentifierPartPattern();

    /// <summary>
    /// Matches two or three bracketed parts that are joined by dots, with nothing before or after
    /// them.
    /// </summary>
    [GeneratedRegex(@"^\[(?<first>[A-Za-z0-9_.]+)\]\.\[(?<second>[A-Za-z0-9_.]+)\](?:\.\[(?<third>[A-Za-z0-9_.]+)\])?$")]
    private static partial Regex BracketedNamePattern();
}
