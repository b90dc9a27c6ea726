/*
 * Turns a folder of SQL Server projects into a map from each .sql file to the database context it
 * should be compiled under. Project files outside bin and obj are loaded in a stable order, and
 * each project's item globs are matched against the .sql files found. Every file records the
 * indices of the projects that claim it. Publish profiles are then assigned to projects to choose
 * each project's database. Read relies on the claim indices and the context list sharing one
 * order, so both must follow the sorted project list.
 */
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Builds the compilation context from SQL Server projects: every <c>.sqlproj</c> member file bound to
/// the database the project's publish profiles pin it to.
/// </summary>
/// <remarks>
/// <para>
/// A publish profile carries the per-environment settings of a project, among them its
/// <c>TargetDatabaseName</c>. A profile belongs to the project whose directory most closely contains it.
/// When all profiles of a project agree on one database, its members bind to that database; otherwise
/// the project gets a synthetic placeholder database.
/// </para>
/// <para>
/// Build output directories (<c>bin</c>, <c>obj</c>) are excluded before any project or profile is read,
/// so copies restored there are not counted again.
/// </para>
/// </remarks>
public sealed class SqlProjectScanner
{
    public SqlProjectScanner(IFileSystem fileSystem, TSqlArrangeLog log)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(log);
        this.fileSystem = fileSystem;
        this.log = log;
    }

    public SqlProjectReader Read(string inputFolder)
    {
        ArgumentNullException.ThrowIfNull(inputFolder);

        // An absolute root lets the relative-path checks and the glob regexes, which are both
        // built from full paths, compare like with like.
        var root = fileSystem.Path.GetFullPath(inputFolder);
        // The directory is enumerated once, and this list serves projects, .sql files and publish
        // profiles alike.
        var files = fileSystem.Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).ToList();
        var projects = new List<(string Path, XDocument Document)>();

        // Sorting by relative path case-insensitively fixes each project's index, and that index
        // decides claim order, context order and the numbering of clashing placeholder names.
        foreach (var path in files
            .Where(path => HasExtension(path, ProjectExtension) && !IsBuildOutput(root, path))
            .OrderBy(path => fileSystem.Path.GetRelativePath(root, path), StringComparer.OrdinalIgnoreCase))
        {
            // A project that cannot be read has already been logged by Load and is left out, so it
            // claims no files.
            var document = Load(path);

            if (document != null)
            {
                projects.Add((path, document));
            }
        }

        var databases = new Dictionary<string, TSqlDatabaseContext>(StringComparer.OrdinalIgnoreCase);

        // With no readable project, no file gets a binding and the reader starts with an empty
        // map.
        if (projects.Count == 0)
        {
            return new SqlProjectReader(fileSystem, databases);
        }

        var sqlFiles = files.Where(path => HasExtension(path, ".sql")).ToList();
        // Each list holds project indices. Members yields a file at most once per project, so a
        // count above one means that many distinct projects claim the file.
        var claims = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);

        for (var index = 0; index < projects.Count; index++)
        {
            foreach (var member in Members(projects[index].Path, projects[index].Document, sqlFiles))
            {
                if (!claims.TryGetValue(member, out var claimants))
                {
                    claimants = [];
                    claims[member] = claimants;
                }

                claimants.Add(index);
            }
        }

        // The returned list is indexed like projects, which is why a claim's index can be used in
        // it directly.
        var contexts = ProjectDatabases(root, files, projects.Select(project => project.Path).ToList());

        // Only files with exactly one claimant are bound. A file claimed by several projects stays
        // out of the map.
        foreach (var claim in claims.Where(claim => claim.Value.Count == 1))
        {
            databases[claim.Key] = contexts[claim.Value[0]];
        }

        // The shared files are sorted so the warnings come out in the same order on every run.
        foreach (var claim in claims
            .Where(claim => claim.Value.Count > 1)
            .OrderBy(claim => claim.Key, StringComparer.OrdinalIgnoreCase))
        {
            log.Log(
                LogLevel.Warning,
                $"'{fileSystem.Path.GetRelativePath(root, claim.Key)}' is built by {claim.Value.Count} projects; its database-less objects keep 'defaultdb'.");
        }

        return new SqlProjectReader(fileSystem, databases);
    }

    /// <summary>
    /// The length check rejects a path that is only the extension: "a.sql" passes but ".sql" does
    /// not.
    /// </summary>
    private static bool HasExtension(string path, string extension)
    {
        return path.EndsWith(extension, StringComparison.OrdinalIgnoreCase) && path.Length > extension.Length;
    }

    /// <summary>
    /// A non-blank Sdk attribute on the root counts, and so does an Sdk element at any depth.
    /// </summary>
    private static bool IsSdkStyle(XDocument project)
    {
        return !string.IsNullOrWhiteSpace(project.Root?.Attribute("Sdk")?.Value)
            || project.Descendants().Any(element => element.Name.LocalName == "Sdk");
    }

    private static IEnumerable<string> Items(XDocument project, string[] itemTypes, string attribute)
    {
        return project.Descendants()
            .Where(element => itemTypes.Contains(element.Name.LocalName))
            .Select(element => element.Attribute(attribute)?.Value ?? string.Empty)
            .Where(value => !string.IsNullOrWhiteSpace(value))
            .SelectMany(value => value.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
    }

    /// <summary>
    /// Plain identifiers stay bare. Others are bracketed with ']' doubled, so "Sales DB" becomes
    /// "[Sales DB]" and "a]b" becomes "[a]]b]".
    /// </summary>
    private static string Quote(string name)
    {
        if (BareIdentifier.IsMatch(name))
        {
            return name;
        }

        return "[" + name.Replace("]", "]]", StringComparison.Ordinal) + "]";
    }

    private static TSqlDatabaseContext ToDatabaseContext(string name, bool synthetic)
    {
        if (synthetic)
        {
            // Placeholder names go into the USE statement as they are, without quoting.
            return new TSqlDatabaseContext(name, "USE " + name, true);
        }

        return new TSqlDatabaseContext(name, "USE " + Quote(name), false);
    }

    private XDocument? Load(string path)
    {
        // Only XML, I/O and access errors become a warning and a null result. Any other exception
        // propagates to the caller.
        try
        {
            using var stream = fileSystem.File.OpenRead(path);
            return XDocument.Load(stream);
        }
        catch (Exception exception) when (exception is XmlException or IOException or UnauthorizedAccessException)
        {
            log.Log(LogLevel.Warning, exception, $"Could not read SQL Server project '{path}': {exception.Message}");
            return null;
        }
    }

    /// <summary>
    /// A file is a member when at least one include glob matches it and no remove glob does.
    /// Includes come from Build, PreDeploy and PostDeploy items, but removes come only from Build
    /// items.
    /// </summary>
    private IEnumerable<string> Members(string projectPath, XDocument project, IReadOnlyList<string> sqlFiles)
    {
        var projectDirectory = fileSystem.Path.GetDirectoryName(projectPath) ?? string.Empty;
        var includes = Items(project, MemberItems, "Include").ToList();
        var removes = Items(project, ["Build"], "Remove").ToList();

        // SDK-style projects also take in every .sql file below the project directory, minus its
        // own bin and obj folders.
        if (IsSdkStyle(project))
        {
            includes.AddRange(SdkDefaultIncludes);
            removes.AddRange(SdkDefaultRemoves);
        }

        var included = includes.Select(pattern => Glob(projectDirectory, pattern)).ToList();
        var removed = removes.Select(pattern => Glob(projectDirectory, pattern)).ToList();

        return sqlFiles.Where(file =>
        {
            // Glob regexes use forward slashes, so candidate paths are converted the same way
            // before matching.
            var normalized = file.Replace('\\', '/');
            return included.Any(glob => glob.IsMatch(normalized)) && !removed.Any(glob => glob.IsMatch(normalized));
        });
    }

    private Regex Glob(string projectDirectory, string pattern)
    {
        var full = fileSystem.Path
            .GetFullPath(fileSystem.Path.Combine(projectDirectory, pattern.Replace('\\', '/')))
            .Replace('\\', '/');
        var builder = new StringBuilder("^");

        for (var index = 0; index < full.Length; index++)
        {
            var character = full[index];

            if (character == '*' && index + 1 < full.Length && full[index + 1] == '*')
            {
                if (index + 2 < full.Length && full[index + 2] == '/')
                {
                    builder.Append("(?:.*/)?");
                    index += 2;
                }
                else
                {
                    builder.Append(".*");
                    index++;
                }
            }
            else
            {
                builder.Append(character switch
                {
                    '*' => "[^/]*",
                    '?' => "[^/]",
                    _ => Regex.Escape(character.ToString()),
                });
            }
        }

        return new Regex(builder.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
    }

    /// <summary>
    /// Each profile is given to its nearest containing project, and profiles with no such project
    /// or no TargetDatabaseName are dropped. A project is pinned when it has at least one target
    /// and all of its targets agree.
    /// </summary>
    private List<TSqlDatabaseContext> ProjectDatabases(string root, IReadOnlyList<string> allFiles, IReadOnlyList<string> projects)
    {
        var directories = projects.Select(project => fileSystem.Path.GetDirectoryName(project) ?? string.Empty).ToList();
        var targetsByDirectory = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        foreach (var profile in allFiles
            .Where(profile => profile.EndsWith(PublishProfileSuffix, StringComparison.OrdinalIgnoreCase) && !IsBuildOutput(root, profile))
            .OrderBy(profile => fileSystem.Path.GetRelativePath(root, profile), StringComparer.OrdinalIgnoreCase))
        {
            var directory = NearestProjectDirectory(profile, directories);
            var target = TargetDatabaseName(profile);

            if (directory != null && target != null)
            {
                if (!targetsByDirectory.TryGetValue(directory, out var targets))
                {
                    targets = [];
                    targetsByDirectory[directory] = targets;
                }

                targets.Add(target);
            }
        }

        var names = projects.Select((project, index) =>
        {
            var targets = targetsByDirectory.GetValueOrDefault(directories[index]) ?? [];
            // For example, ["Sales", "sales"] is pinned and binds to "Sales", the first spelling
            // seen. ["Sales", "Hr"] is not pinned, so it is logged and falls back to a
            // placeholder.
            var pinned = targets.Count > 0 && targets.Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1;

            if (targets.Count > 0 && !pinned)
            {
                log.Log(
                    LogLevel.Warning,
                    $"The publish profiles of '{fileSystem.Path.GetRelativePath(root, project)}' name different databases ({string.Join(", ", targets.Distinct(StringComparer.OrdinalIgnoreCase))}); its database-less objects get a placeholder to bind.");
            }

            if (pinned)
            {
                return (Name: targets[0], Synthetic: false);
            }

            return (Name: SqlProjectReader.SyntheticDatabaseName(fileSystem.Path.GetFileNameWithoutExtension(project)), Synthetic: true);
        }).ToList();

        // Placeholders come from the project file name, so two Core.sqlproj files in different
        // folders would collide. They are renumbered _1, _2 and so on in project order. Pinned
        // names are left unchanged even when they are shared.
        foreach (var group in names
            .Select((name, index) => (Database: name, Index: index))
            .Where(entry => entry.Database.Synthetic)
            .GroupBy(entry => entry.Database.Name, StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() > 1))
        {
            var suffix = 1;

            foreach (var (database, index) in group)
            {
                names[index] = ($"{database.Name}_{suffix++}", true);
            }
        }

        return names.Select(name => ToDatabaseContext(name.Name, name.Synthetic)).ToList();
    }

    /// <summary>
    /// The longest containing directory wins. A profile in /r/a/b belongs to the project in /r/a/b
    /// rather than the one in /r/a.
    /// </summary>
    private string? NearestProjectDirectory(string profile, IReadOnlyList<string> directories)
    {
        return directories
            .Where(directory => IsUnder(directory, profile))
            .OrderByDescending(directory => directory.Length)
            .FirstOrDefault();
    }

    /// <summary>
    /// The first TargetDatabaseName element at any depth is used after trimming. An unreadable
    /// profile or a blank value gives null.
    /// </summary>
    private string? TargetDatabaseName(string profile)
    {
        var document = Load(profile);
        var name = document?.Descendants()
            .FirstOrDefault(element => element.Name.LocalName == "TargetDatabaseName")
            ?.Value.Trim();

        return string.IsNullOrEmpty(name) ? null : name;
    }

    private bool IsUnder(string directory, string path)
    {
        var relative = fileSystem.Path.GetRelativePath(directory, path);
        // A rooted result happens when the two paths have no common root, for example different
        // drives, and it counts as not under.
        return !relative.StartsWith("..", StringComparison.Ordinal) && !fileSystem.Path.IsPathRooted(relative);
    }

    /// <summary>
    /// The path is flagged when any segment relative to the root is named bin or obj, whatever its
    /// case.
    /// </summary>
    private bool IsBuildOutput(string root, string path)
    {
        var relative = fileSystem.Path.GetRelativePath(root, path);
        return relative
            .Split(fileSystem.Path.DirectorySeparatorChar, fileSystem.Path.AltDirectorySeparatorChar)
            .Any(segment => segment.Equals("bin", StringComparison.OrdinalIgnoreCase)
                || segment.Equals("obj", StringComparison.OrdinalIgnoreCase));
    }

    private const string ProjectExtension = ".sqlproj";
    private const string PublishProfileSuffix = ".publish.xml";

    private static readonly string[] MemberItems = ["Build", "PreDeploy", "PostDeploy"];
    private static readonly string[] SdkDefaultIncludes = ["**/*.sql"];
    private static readonly string[] SdkDefaultRemoves = ["bin/**", "obj/**"];
    /// <summary>
    /// This matches names that can appear in USE without brackets: a letter or underscore followed
    /// by letters, digits or underscores.
    /// </summary>
    private static readonly Regex BareIdentifier = new("^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled);

    private readonly IFileSystem fileSystem;
    private readonly TSqlArrangeLog log;
}
