/*
 * Maps a registry code unit to an assessment DatabaseObject, taking each name part from the target
 * when it is non-blank and otherwise from the source. Each part goes through
 * BindableDatabaseToken.UnwrapOrTrim, and parts flagged as not-applicable segments become empty,
 * so FullName joins only the parts that remain. The type falls back to Unknown, and the source
 * file prefers the converted path over the source path.
 */
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Core.Utils;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Extensions;
using DatabaseObject = Snowflake.SnowConvert.Assessment.Core.Models.DatabaseObject;

namespace Snowflake.SnowConvert.Assessment.Core.Extensions;

/// <summary>
/// Extensions for converting CodeUnitRegistry.CodeUnit to assessment DatabaseObject.
/// </summary>
public static class RegistryCodeUnitExtensions
{
    /// <summary>
    /// Converts a CodeUnitRegistry.CodeUnit to the assessment DatabaseObject format.
    /// </summary>
    /// <param name="codeUnit">The code unit from the app-data registry.</param>
    /// <returns>A DatabaseObject suitable for assessment analysis.</returns>
    public static DatabaseObject ToDatabaseObject(this CodeUnit codeUnit)
    {
        // Throws only when both sides are null, so a unit with only a target or only a source
        // still converts.
        if (codeUnit.Target == null && codeUnit.Source == null)
            throw new InvalidOperationException(
                $"Cannot convert code unit '{codeUnit.Id}' without target or source information.");

        // Coalesce chooses per field, so the name may come from Target while the schema comes from
        // Source.
        var name = BindableDatabaseToken.UnwrapOrTrim(
            Coalesce(codeUnit.Target?.Name, codeUnit.Source?.Name));

        var schema = BindableDatabaseToken.UnwrapOrTrim(
            Coalesce(codeUnit.Target?.Schema, codeUnit.Source?.Schema));

        var database = BindableDatabaseToken.UnwrapOrTrim(
            Coalesce(codeUnit.Target?.Database, codeUnit.Source?.Database));

        var objectType = codeUnit.Target?.ObjectType
                         ?? codeUnit.Source?.ObjectType;

        if (BindableDatabaseToken.IsNotApplicableSegment(database))
            database = string.Empty;

        if (BindableDatabaseToken.IsNotApplicableSegment(schema))
            schema = string.Empty;

        if (BindableDatabaseToken.IsNotApplicableSegment(name))
            name = string.Empty;

        // Example: database empty, schema "dbo" and name "T" give "dbo.T"; if all three are empty
        // the result is "".
        var fullName = string.Join('.',
            new[] { database, schema, name }
                .Where(s => !string.IsNullOrEmpty(s)));

        // An empty database is stored as null, while an empty schema or name stays an empty
        // string.
        return new DatabaseObject
        {
            Id = codeUnit.Id,
            Name = name,
            FullName = fullName,
            Schema = schema,
            Database = string.IsNullOrEmpty(database) ? null : database,
            Type = objectType?.ToTopLevelObjectType() ?? TopLevelObjectType.Unknown,
            SourceFile = codeUnit.Files?.Converted?.Path
                         ?? codeUnit.Files?.Source?.Path
                         ?? string.Empty,
        };
    }

    /// <summary>
    /// A whitespace-only preferred value counts as missing, and the fallback returned may itself be
    /// null.
    /// </summary>
    private static string Coalesce(string? preferred, string? fallback)
        => string.IsNullOrWhiteSpace(preferred) ? fallback : preferred;
}
