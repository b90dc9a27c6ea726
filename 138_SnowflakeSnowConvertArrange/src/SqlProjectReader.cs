/*
 * Maps SQL files to their database context and builds fallback database names from project names.
 * The map is supplied at construction, and each lookup first normalizes the given path through the
 * injected file system.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Arrange;

public sealed class SqlProjectReader
{
    private readonly IFileSystem fileSystem;
    private readonly IReadOnlyDictionary<string, TSqlDatabaseContext> databaseByFile;

    public SqlProjectReader(
        IFileSystem fileSystem,
        IReadOnlyDictionary<string, TSqlDatabaseContext> databaseByFile)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(databaseByFile);

        this.fileSystem = fileSystem;
        this.databaseByFile = databaseByFile;
    }

    public int FileCount => databaseByFile.Count;

    public static string SyntheticDatabaseName(string projectName)
    {
        ArgumentNullException.ThrowIfNull(projectName);

        // The name is lowercased first because the pattern admits only lowercase letters; for
        // example, "My-Proj" becomes "my_proj", giving "defaultdb_my_proj".
        var normalized = NonIdentifierCharacters.Replace(
            projectName.ToLowerInvariant(),
            "_");

        return $"defaultdb_{normalized}";
    }

    public bool TryGetDatabase(
        string sqlFile,
        [NotNullWhen(true)] out TSqlDatabaseContext database)
    {
        ArgumentNullException.ThrowIfNull(sqlFile);

        // Relative input is resolved with GetFullPath, so dictionary keys must be full paths; the
        // dictionary's own comparer decides case sensitivity.
        return databaseByFile.TryGetValue(
            fileSystem.Path.GetFullPath(sqlFile),
            out database);
    }

    /// <summary>
    /// Matches any single character outside lowercase ASCII letters, digits and underscore; each
    /// match becomes one underscore.
    /// </summary>
    private static readonly Regex NonIdentifierCharacters =
        new("[^a-z0-9_]", RegexOptions.Compiled);
}
