using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataMigration;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// A catalog table identity in the form doctor works with.
/// </summary>
internal sealed record CatalogTable(
    string? Database,
    string? Schema,
    string Name)
{
    /// <summary>
    /// Schema for query purposes. A missing schema fails fast
    /// instead of silently turning into an unqualified catalog query.
    /// </summary>
    public string QueriedSchema => Schema
        ?? throw new System.InvalidOperationException(
            $"Catalog table '{Name}' has no schema, so doctor cannot query its keys.");

    /// <summary>
    /// Parses a qualified name of up to three parts (<c>[db.][schema.]name</c>);
    /// longer names keep their last three parts. A bare name has no schema or database.
    /// </summary>
    public static CatalogTable? TryParseQualifiedName(string? qualifiedName)
    {
        if (string.IsNullOrWhiteSpace(qualifiedName))
        {
            return null;
        }

        // Empty segments are dropped, so "db..t" or ".t" parse as two and one parts; surrounding
        // spaces are trimmed from each part.
        var parts = qualifiedName.Split('.', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
        // A name made only of dots and spaces leaves zero parts and yields null. For "a.b.c.d",
        // the result is database "b", schema "c", name "d".
        return parts.Length switch
        {
            >= 3 => new CatalogTable(parts[^3], parts[^2], parts[^1]),
            2 => new CatalogTable(null, parts[0], parts[1]),
            1 => new CatalogTable(null, null, parts[0]),
            _ => null,
        };
    }

    /// <summary>
    /// Converts the migration's table identifier. Only a present table name
    /// can identify a validation target.
    /// </summary>
    public static CatalogTable? TryFromIdentifier(TableIdentifierDto? source)
    {
        // Whitespace-only names are rejected too; database and schema pass through as given, nulls
        // included.
        if (string.IsNullOrWhiteSpace(source?.TableName))
        {
            return null;
        }

        return new CatalogTable(source.DatabaseName, source.SchemaName, source.TableName);
    }
}
