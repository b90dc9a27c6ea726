using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Arrange;

/// <summary>
/// Derives per-script database targets from SQL Server projects when the root does not state
/// one unambiguously, resolving each source file to a database via its build group.
/// </summary>
public sealed class SqlProjectReader
{
    /// <summary>
    /// Only MSBuild SQL Server project files are read; a publish profile or script matching this is
    /// never taken for a project.
    /// </summary>
    private const string ProjectPattern = "*.sqlproj";
    private const string PublishProfilePattern = "*.publish.xml";
    private const string SqlPattern = "*.sql";

    /// <summary>
    /// PreDeploy and PostDeploy scripts count as members, so they resolve to the project's database
    /// just as Build items do.
    /// </summary>
    private static readonly string[] MemberItems = ["Build", "PreDeploy", "PostDeploy"];
    private static readonly string[] SdkDefaultIncludes = ["**/*.sql"];
    private static readonly string[] SdkDefaultRemoves = ["bin/**", "obj/**"];
    /// <summary>
    /// A name passing this check needs no brackets in a USE statement; anything else, such as one
    /// with a hyphen or space, is bracketed.
    /// </summary>
    private static readonly Regex BareIdentifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);
    /// <summary>
    /// Applied after lowering, so only lowercase letters, digits and underscores survive;
    /// "My-Project.Db" becomes "my_project_db".
    /// </summary>
    private static readonly Regex NonIdentifierCharacters = new("[^a-z0-9_]", RegexOptions.Compiled);

    /// <summary>
    /// Each file's build target, keyed by full path. A file built by several projects is
    /// left out rather than mapped to any one of its targets.
    /// </summary>
    private readonly Dictionary<string, DatabaseInfo> databaseByFile;

    private SqlProjectReader(Dictionary<string, DatabaseInfo> databaseByFile)
    {
        this.databaseByFile = databaseByFile;
    }

    public static SqlProjectReader Read(string inputFolder, ILogger? logger = null)
    {
        var root = Path.GetFullPath(inputFolder);

        // Outputs of a prior build are not projects, whatever their extension says.
        var projects = Directory.EnumerateFiles(root, ProjectPattern, SearchOption.AllDirectories)
            .Where(path => !IsBuildOutput(root, path))
            .OrderBy(path => Path.GetRelativePath(root, path), StringComparer.OrdinalIgnoreCase)
            .Select(path => (Path: path, Document: Load(path, logger)))
            .Where(project => project.Document is not null)
            .ToList();
        // With no readable project, every lookup fails and callers fall back to their own default.
        if (projects.Count == 0)
            return new(new Dictionary<string, DatabaseInfo>(StringComparer.OrdinalIgnoreCase));

        // Build outputs are not filtered here, but SDK projects remove bin and obj through the
        // default Remove globs.
        var sqlFiles = Directory.EnumerateFiles(root, SqlPattern, SearchOption.AllDirectories).ToList();

        var claims = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

        // Claims hold project indexes, so they stay parallel to the list ProjectDatabases returns.
        for (var index = 0; index < projects.Count; index++)
            foreach (var file in Members(projects[index].Path, projects[index].Document!, sqlFiles))
            {
                if (!claims.TryGetValue(file, out var members))
                    claims[file] = members = new();
                members.Add(index);
            }

        var databases = ProjectDatabases(root, projects.Select(project => project.Path).ToList(), logger);

        // Only files claimed by exactly one project are mapped; a shared file would otherwise take
        // whichever project came first.
        var byFile = claims.Keys
            .Where(file => claims[file].Count == 1)
            .ToDictionary(file => file, file => databases[claims[file][0]], StringComparer.OrdinalIgnoreCase);

        foreach (var claim in claims.Where(claim => claim.Value.Count > 1))
            logger?.LogWarning(
                "'{File}' is built by {ProjectCount} projects; its database-less objects keep '{Database}'.",
                Path.GetRelativePath(root, claim.Key), claim.Value.Count, "defaultdb");

        return new(byFile);
    }

    /// <summary>
    /// Resolves the file's build target; false when nothing is known about the file.
    /// </summary>
    public bool TryGetDatabase(string sqlFile, out DatabaseInfo database)
    {
        // Keys are full paths compared case-insensitively, so relative or differently cased paths
        // still match.
        return databaseByFile.TryGetValue(Path.GetFullPath(sqlFile), out database!);
    }

    /// <summary>
    /// The database a project ships when its files name none themselves. Built only from
    /// the project name, so generation cannot vary with where the repository lives.
    /// </summary>
    public static string SyntheticDatabaseName(string projectName)
    {
        // Lowering first keeps the name independent of case, so "Sales" and "sales" map to
        // "defaultdb_sales".
        var lowered = NonIdentifierCharacters.Replace(projectName.ToLowerInvariant(), "_");
        return "defaultdb_" + lowered;
    }

    /// <summary>Loads a project or publish profile; null when it cannot be read.</summary>
    private static XDocument? Load(string path, ILogger? logger)
    {
        try
        {
            return XDocument.Load(path);
        }
        catch (Exception exception) when (exception is XmlException or IOException or UnauthorizedAccessException)
        {
            logger?.LogWarning("Could not read SQL Server project '{ProjectPath}': {Message}", path, exception.Message);
            return null;
        }
    }

    /// <summary>Paths of the files the project builds, per SDK defaults and explicit items.</summary>
    private static IEnumerable<string> Members(string projectPath, XDocument project, IReadOnlyList<string> sqlFiles)
    {
        // Include patterns are relative to the project's folder, not to the input root.
        var projectDirectory = Path.GetDirectoryName(projectPath)!;

        // VS2010-era projects enumerate members explicitly, without the SDK globbing.
        var included = new List<string>(Items(project, MemberItems, "Include"));
        // Only Build items carry Remove here; Remove on deploy items is ignored.
        var removed = new List<string>(Items(project, ["Build"], "Remove"));
        if (IsSdkStyle(project))
        {
            included.AddRange(SdkDefaultIncludes);
            removed.AddRange(SdkDefaultRemoves);
        }

        var includedGlobs = included.Select(pattern => Glob(projectDirectory, pattern)).ToList();
        var removedGlobs = removed.Select(pattern => Glob(projectDirectory, pattern)).ToList();

        return sqlFiles.Where(file =>
        {
            // The globs are compiled against forward-slash paths, so files must be compared in the
            // same form.
            var normalized = file.Replace('\\', '/');
            return includedGlobs.Any(glob => glob.IsMatch(normalized))
                && !removedGlobs.Any(glob => glob.IsMatch(normalized));
        });
    }

    /// <summary>
    /// Whether the project globs its files in: a root Sdk attribute (covering
    /// Sdk="Name/Version") or an element Sdk the legacy imports spell as a child.
    /// </summary>
    private static bool IsSdkStyle(XDocument project)
    {
        // Any element named Sdk anywhere in the document counts, not only a direct child of the
        // root.
        return !string.IsNullOrWhiteSpace(project.Root?.Attribute("Sdk")?.Value)
            || project.Descendants().Any(element => element.Name.LocalName == "Sdk");
    }

    /// <summary>Item values of the given element kinds across every ItemGroup, split on ';'.</summary>
    private static IEnumerable<string> Items(XDocument project, string[] itemTypes, string attribute)
    {
        return project.Descendants()
            .Where(element => itemTypes.Contains(element.Name.LocalName))
            .Select(element => element.Attribute(attribute)?.Value)
            .Where(value => !string.IsNullOrWhiteSpace(value))
            .SelectMany(value => value!.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
    }

    /// <summary>Compiles an MSBuild item glob (<c>*</c>, <c>?</c>, <c>**</c>) against a full path.</summary>
    private static Regex Glob(string projectDirectory, string pattern)
    {
        // Relative parts such as "..\Shared\*.sql" are resolved before compiling, so the regex
        // matches absolute paths.
        var full = Path.GetFullPath(Path.Combine(projectDirectory, pattern.Replace('\\', '/')))
            .Replace('\\', '/');

        // <c>**/</c> must match nothing for project-root files, unlike a literal separator.
        var expression = new StringBuilder("^");
        for (int index = 0; index < full.Length; index++)
        {
            char character = full[index];
            if (character == '*' && index + 1 < full.Length && full[index + 1] == '*')
            {
                if (index + 2 < full.Length && full[index + 2] == '/')
                {
                    expression.Append("(?:.*/)?");
                    index += 2;
                }
                else
                {
                    // A "**" not followed by a separator matches any run of characters, separators
                    // included.
                    expression.Append(".*");
                    index++;
                }
            }
            else
            {
                // A single "*" or "?" stays within one path segment.
                expression.Append(character switch
                {
                    '*' => "[^/]*",
                    '?' => "[^/]",
                    _ => Regex.Escape(character.ToString())
                });
            }
        }
        expression.Append('$');

        // Matching ignores case, as Windows paths do.
        return new Regex(expression.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// One database per project: its publish profile's TargetDatabaseName where it states
    /// one, else a synthetic name. Returned parallel to <paramref name="projects"/>.
    /// </summary>
    private static List<DatabaseInfo> ProjectDatabases(string root, IReadOnlyList<string> projects, ILogger? logger)
    {
        var directories = projects.Select(project => Path.GetDirectoryName(project)!).ToList();

        // Profiles are sorted by relative path so the first-named target, and the warning text, do
        // not depend on enumeration order.
        var targetsByDirectory = Directory.EnumerateFiles(root, PublishProfilePattern, SearchOption.AllDirectories)
            .Where(profile => !IsBuildOutput(root, profile))
            .OrderBy(profile => Path.GetRelativePath(root, profile), StringComparer.OrdinalIgnoreCase)
            .Select(profile => (Directory: NearestProjectDirectory(profile, directories), Name: TargetDatabaseName(profile, logger)))
            .Where(profile => profile.Directory is not null && profile.Name is not null)
            .GroupBy(profile => profile.Directory!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.Select(profile => profile.Name!).ToList(),
                StringComparer.OrdinalIgnoreCase);

        var names = projects.Select((project, index) =>
        {
            var targets = targetsByDirectory.GetValueOrDefault(directories[index]) ?? [];
            // Profiles naming the same database in different case still count as one target.
            var uniqueCode = targets.Count > 0 && targets.Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1;

            if (targets.Count > 0 && !uniqueCode)
                logger?.LogWarning(
                    "The publish profiles of '{Project}' name different databases ({Databases}); its database-less objects get a placeholder to bind.",
                    Path.GetRelativePath(root, project),
                    string.Join(", ", targets.Distinct(StringComparer.OrdinalIgnoreCase)));

            // An unambiguous target keeps the profile's spelling; a missing or conflicting one
            // falls back to a synthetic name.
            return uniqueCode
                ? (Path: targets[0], Synthetic: false)
                : (Path: SyntheticDatabaseName(Path.GetFileNameWithoutExtension(project)), Synthetic: true);
        }).ToList();

        // Two projects can reduce to one synthetic name -- differing only in
        // punctuation or case, both matching "my_project" once lowered. Suffix
        // every collider, so no two projects share a synthetic name.
        foreach (var collision in names.Index()
            .Where(entry => entry.Item.Synthetic)
            .GroupBy(entry => entry.Item.Path, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() > 1))
        {
            // Suffixes follow project order, so "defaultdb_x" becomes "defaultdb_x_1" and
            // "defaultdb_x_2" the same way on every run.
            var suffix = 1;
            foreach (var (index, entry) in collision)
                names[index] = ($"{entry.Path}_{suffix++}", Synthetic: true);
        }

        return names.Select(name => ToDatabaseInfo(name.Path, name.Synthetic)).ToList();
    }

    private static DatabaseInfo ToDatabaseInfo(string name, bool synthetic)
    {
        // Synthetic names are built only from lowercase letters, digits and underscores, so they
        // go unbracketed.
        return synthetic
            ? new("USE " + name, name, isSyntheticDefault: true)
            : new("USE " + Quote(name), name, isSyntheticDefault: false);
    }

    /// <summary>
    /// The project a profile builds -- the nearest enclosing .sqlproj, rather than a
    /// neighbour sharing the profile's name: which project builds against which
    /// database is the profile's whole claim.
    /// </summary>
    private static string? NearestProjectDirectory(string profile, IReadOnlyList<string> directories)
    {
        // The longest enclosing directory is the nearest: a profile in "A/B" binds to project
        // "A/B", not "A".
        return directories
            .Where(directory => IsUnder(directory, profile))
            .OrderByDescending(directory => directory.Length)
            .FirstOrDefault();
    }

    /// <summary>The stated target database, absent when the profile names none.</summary>
    private static string? TargetDatabaseName(string profile, ILogger? logger)
    {
        var document = Load(profile, logger);
        var stated = document?.Descendants()
            .FirstOrDefault(element => element.Name.LocalName == "TargetDatabaseName")?.Value.Trim();
        return string.IsNullOrEmpty(stated) ? null : stated;
    }

    /// <summary>Bare where valid, bracketed otherwise; bracket doubling per SQL identifier rules.</summary>
    private static string Quote(string name)
    {
        return BareIdentifier.IsMatch(name)
            ? name
            : "[" + name.Replace("]", "]]") + "]";
    }

    private static bool IsUnder(string directory, string path)
    {
        var relative = Path.GetRelativePath(directory, path);
        // A path on another drive yields a rooted relative path and counts as not under the
        // directory.
        return !relative.StartsWith("..", StringComparison.Ordinal) && !Path.IsPathRooted(relative);
    }

    /// <summary>Whether the file sits in a build-output folder of the project tree.</summary>
    private static bool IsBuildOutput(string root, string path)
    {
        var relative = Path.GetRelativePath(root, path);
        // Any segment named bin or obj excludes the file, at whatever depth.
        return relative.Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar])
            .Any(segment => segment.Equals("bin", StringComparison.OrdinalIgnoreCase)
                || segment.Equals("obj", StringComparison.OrdinalIgnoreCase));
    }
}
