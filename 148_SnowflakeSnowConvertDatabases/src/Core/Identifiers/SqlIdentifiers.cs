using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Core.Identifiers;

/// <summary>
/// Builds dotted object names from an ObjectSelector, quoting parts only for SQL Server.
/// </summary>
public static class SqlIdentifiers
{
    public static string GetFullyQualifiedName(ObjectSelector selector, DbType dbType)
    {
        var database = selector.ParentDatabase;
        var schema = selector.ParentSchema;
        var objectName = selector.ObjectName;

        // Ensure identifiers are properly quoted if they contain special characters or reserved keywords (SQL Server specific)
        if (dbType == DbType.SqlServer)
        {
            // Empty database or schema is left as it is so it can be dropped when the name is
            // joined.
            database = string.IsNullOrEmpty(database)
                ? database
                : SqlServerIdentifiers.NormalizeIdentifierPart(database);
            schema = string.IsNullOrEmpty(schema)
                ? schema
                : SqlServerIdentifiers.NormalizeIdentifierPart(schema);
            // The object name is always normalized, so for SQL Server it is expected to be
            // non-empty.
            objectName = SqlServerIdentifiers.NormalizeIdentifierPart(objectName);
        }

        // Handle functions and procedures that may include parameters in their names
        if (IsFunctionOrProcedure(selector.ObjectType))
        {
            // Parameters are appended after quoting, so a name like [dbo].[f](int,varchar) keeps
            // its parameter list outside the brackets.
            var paramStr = string.Join(",", selector.Parameters);
            objectName = $"{objectName}({paramStr})";
        }

        // A database name stands alone; a schema is prefixed by its database only; everything else
        // gets database.schema.object.
        return selector.ObjectType switch
        {
            TopLevelObjectType.Database => objectName,
            TopLevelObjectType.Schema => BuildQualifiedName(database, objectName),
            _ => BuildSchemaLevelQualifiedName(database, schema, objectName)
        };
    }

    private static string BuildQualifiedName(params string?[] parts)
    {
        // Build a fully qualified name from multiple parts, filtering out null or empty values to avoid leading/trailing dots
        var validParts = parts.Where(part => !string.IsNullOrEmpty(part));
        // Example: (null, "s", "t") becomes "s.t", with no leading dot.
        return string.Join(".", validParts);
    }

    private static string BuildSchemaLevelQualifiedName(string? database, string? schema, string objectName)
    {
        // For schema-level items, schema is mandatory
        if (string.IsNullOrEmpty(schema))
        {
            // Without a schema the database is dropped too, so a name never takes the form
            // db.object.
            return objectName;
        }

        return BuildQualifiedName(database, schema, objectName);
    }

    /// <summary>
    /// Macro is grouped with functions and procedures so it also gets the parameter list.
    /// </summary>
    private static bool IsFunctionOrProcedure(TopLevelObjectType objectType) =>
        objectType is TopLevelObjectType.Function or TopLevelObjectType.Procedure or TopLevelObjectType.Macro;
}
