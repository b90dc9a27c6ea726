using System;
using System.IO.Abstractions;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Computes where an element is written. Every path segment is [sanitized](xref:Snowflake.SnowConvert.Arrange.TSqlPathSegment.Sanitize(System.String))
/// and the file stem [bounded](xref:Snowflake.SnowConvert.Arrange.TSqlPathSegment.BoundStem(System.String,System.String)).
/// </summary>
public sealed class TSqlOutputLayout
{
    private readonly IPath path;

    /// <summary>
    /// Initializes a new instance of the <see cref="TSqlOutputLayout"/> class.
    /// </summary>
    /// <param name="path">The path helper of the file system used for the conversion.</param>
    public TSqlOutputLayout(IPath path)
    {
        ArgumentNullException.ThrowIfNull(path);
        this.path = path;
    }

    /// <summary>
    /// Computes the directory and the file in which an element is written.
    /// </summary>
    /// <param name="first">The first element written in the file.</param>
    /// <returns>The directory and the file.</returns>
    /// <exception cref="ArgumentNullException">When <paramref name="first"/> is null.</exception>
    public (string Directory, string File) GetTarget(ArrangedElement first)
    {
        ArgumentNullException.ThrowIfNull(first);

        // Database and schema are lowercased before sanitizing, so names that differ only in case
        // share a folder on case-sensitive file systems too.
        var database = TSqlPathSegment.Sanitize(first.Database.ToLowerInvariant());
        var schema = TSqlPathSegment.Sanitize(first.Schema.ToLowerInvariant());
        var name = first.ObjectName.ToLowerInvariant();
        // The hash in BoundStem is built from the lowercased name before sanitizing, so two names
        // that sanitize to the same long stem still get distinct hashes.
        var stem = TSqlPathSegment.BoundStem(TSqlPathSegment.Sanitize(name), name);
        var folder = TSqlPathSegment.Sanitize(first.ObjectFolder);

        // Schemas and databases are written inside a folder named after their own stem, while
        // users and roles skip the schema level because they belong to a database, not a schema.
        var directory = first.ObjectType switch
        {
            "schema" => path.Combine(first.Destination, database, stem),
            "database" => path.Combine(first.Destination, stem),
            "user" or "role" => path.Combine(first.Destination, database, folder),
            _ => path.Combine(first.Destination, database, schema, folder)
        };

        // The file is named after the first element only, so every element stored under the same
        // key lands in this one file.
        return (directory, path.Combine(directory, stem + ".sql"));
    }
}
