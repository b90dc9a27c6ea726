using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Models.Reports;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Assessment.Core.Extensions;

/// <summary>
/// Extensions for converting a <see cref="TopLevelCodeUnitRecord"/> (produced from pipeline
/// CSVs at assessment time) into the assessment <see cref="DatabaseObject"/> shape.
/// </summary>
public static class TopLevelCodeUnitRowExtensions
{
    /// <summary>
    /// Converts a top-level code unit CSV row into a <see cref="DatabaseObject"/>.
    /// </summary>
    public static DatabaseObject ToDatabaseObject(this TopLevelCodeUnitRecord record)
    {
        var objectType = ParseObjectType(record.Category);
        var (database, schema, name) = ParseCodeUnitId(record.CodeUnitId);

        // "dbo.t" gives "dbo.t" and "t" gives "t". A database is only present when the id had
        // three or more parts.
        var fullName = string.IsNullOrEmpty(database)
            ? (string.IsNullOrEmpty(schema) ? name : $"{schema}.{name}")
            : $"{database}.{schema}.{name}";

        // Id is left unset here, unlike the registry-based conversion.
        return new DatabaseObject
        {
            Name = name,
            FullName = fullName,
            Schema = schema,
            Database = database,
            Type = objectType,
            SourceFile = record.FileName,
        };
    }

    /// <summary>
    /// Matching ignores case; any other category, including empty, maps to Unknown.
    /// </summary>
    internal static TopLevelObjectType ParseObjectType(string category)
        => category.ToUpperInvariant() switch
        {
            "TABLE" => TopLevelObjectType.Table,
            "VIEW" => TopLevelObjectType.View,
            "PROCEDURE" => TopLevelObjectType.Procedure,
            "FUNCTION" => TopLevelObjectType.Function,
            "PACKAGE" => TopLevelObjectType.Package,
            _ => TopLevelObjectType.Unknown,
        };

    internal static (string Database, string Schema, string Name) ParseCodeUnitId(string codeUnitId)
    {
        var cleaned = SqlServerIdentifiers.RemoveBrackets(codeUnitId);
        // Runs before the split so text inside the parameter list never becomes a name segment.
        cleaned = StripParameterSignature(cleaned);

        var parts = cleaned.Split('.');
        // Parts beyond the third stay in the name: "a.b.c.d" gives database "a", schema "b" and
        // name "c.d". Split always returns at least one part, so the last arm is not reached.
        return parts.Length switch
        {
            >= 3 => (parts[0], parts[1], string.Join(".", parts[2..])),
            2 => (string.Empty, parts[0], parts[1]),
            1 => (string.Empty, string.Empty, parts[0]),
            _ => (string.Empty, string.Empty, cleaned),
        };
    }

    /// <summary>
    /// Strips a routine's parameter signature, e.g. "db.dbo.f(id INT, name NVARCHAR(50))"
    /// becomes "db.dbo.f". SQL Server always parenthesizes routine parameter lists,
    /// so everything from the first '(' onward is the signature, never part of the name.
    /// </summary>
    internal static string StripParameterSignature(string name)
    {
        var parenIndex = name.IndexOf('(');
        return parenIndex < 0 ? name : name[..parenIndex];
    }
}
