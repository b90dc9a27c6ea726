using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd
{
    /// <summary>
    /// One ordered database rule: staged files whose project-relative path matches
    /// <paramref name="Path"/> belong to <paramref name="Database"/>.
    /// </summary>
    public sealed record CodeAddDatabaseRule(string Path, string Database);

    /// <summary>
    /// The validated form of <c>--databases</c> / <c>--database-map</c>: an optional default database
    /// plus ordered path rules (first match wins).
    /// </summary>
    public sealed record CodeAddDatabaseSpec(
        string? Database = null,
        IReadOnlyList<CodeAddDatabaseRule>? Rules = null)
    {
        /// <summary>No explicit database assignments — every file lands on the Code Add default.</summary>
        public static readonly CodeAddDatabaseSpec None = new();

        /// <summary>The ordered path rules (empty when none were supplied).</summary>
        public IReadOnlyList<CodeAddDatabaseRule> MapRules => Rules ?? [];

        /// <summary>True when nothing is specified, so files keep the Code Add default database.</summary>
        public bool IsEmpty => Database is null && MapRules.Count == 0;
    }

    /// <summary>
    /// The database assigned to one input file: where it came from (<paramref name="Source"/>),
    /// the matching rule when there is one, and the explicitly assigned database.
    /// </summary>
    public sealed record CodeAddDatabaseAssignment(
        string InputPath,
        string Database,
        string Source,
        string? Rule = null,
        string? AssignedDatabase = null);

    /// <summary>
    /// The effective database for each staged file while inserting: an explicit assignment from
    /// <c>--databases</c>/<c>--database-map</c>, the <c>--database</c> default for files no rule matched,
    /// or nothing (the file keeps its own <c>database:</c> value, else the routed connection's). The
    /// name rules (trimmed, non-empty, bounded, no control characters) are enforced by
    /// <see cref="Resolve"/>.
    /// </summary>
    public sealed class CodeAddDatabaseAssignments
    {
        /// <summary>The real database for each staged file, keyed by its project-relative POSIX path.</summary>
        private readonly IReadOnlyDictionary<string, (string Database, string Source, string? Rule)> _byPath;
        private CodeAddDatabaseAssignments(IReadOnlyDictionary<string, (string, string, string?)> byPath) => _byPath = byPath;

        /// <summary>No explicit database assignments — every file lands on the Code Add default.</summary>
        public static readonly CodeAddDatabaseAssignments Empty =
            new(new Dictionary<string, (string, string, string?)>(StringComparer.Ordinal));

        /// <summary>The envelope property that holds the entries.</summary>
        public const string MapRootProperty = "databases";

        /// <summary>The longest database name accepted from a <c>--databases</c>/<c>--database-map</c> value.</summary>
        public const int MaxDatabaseNameLength = 128;

        /// <summary>True when no per-file database is resolved.</summary>
        public bool IsEmpty => _byPath.Count == 0;

        /// <summary>
        /// The database resolved for a project-relative path, or null when the file keeps its own
        /// resolution. <c>Source</c> is <c>map</c> or <c>option</c>; <c>Rule</c> is the
        /// matching map pattern for <c>map</c>. Matching is ordinal and converts the path to POSIX form first.
        /// </summary>
        public (string Database, string Source, string? Rule)? For(string relativePath) =>
            _byPath.TryGetValue(ProjectPathUtils.ToPosixPath(relativePath), out var resolved)
                ? resolved
                : null;

        /// <summary>
        /// Resolve a <see cref="CodeAddDatabaseSpec"/> against the staged files. Database values are
        /// trimmed and validated; each rule claims the staged files its path matches, a file matched by
        /// no rule falls back to the default, and an unused rule fails (first match wins, repeats are
        /// attributed to the rule that claimed the file).
        /// </summary>
        public static Result<CodeAddDatabaseAssignments> Resolve(
            CodeAddDatabaseSpec spec,
            IReadOnlyList<StagedFile> staged)
        {
            // An empty spec skips validation and the scan over staged files entirely. Empty is
            // shared, so no files are assigned.
            if (spec.IsEmpty)
            {
                return Result<CodeAddDatabaseAssignments>.Success(Empty);
            }

            // Every name is validated before any matching. A bad database fails with ADD0027 even
            // if its rule would also have been unused.
            var validation = Validate(spec);
            if (!validation.Ok)
            {
                return Result<CodeAddDatabaseAssignments>.Failure(validation.Error!);
            }

            var rules = spec.MapRules.Select(rule => (rule, regex: ToRegex(rule.Path))).ToList();
            var used = new HashSet<CodeAddDatabaseRule>();
            var shadowedBy = new Dictionary<CodeAddDatabaseRule, CodeAddDatabaseRule>();
            var byPath = new Dictionary<string, (string Database, string Source, string? Rule)>(StringComparer.Ordinal);
            foreach (var file in staged)
            {
                // Paths are normalised to POSIX form on both sides, here and in For. Without this,
                // backslash paths would neither match the patterns nor be found by lookup.
                var path = ProjectPathUtils.ToPosixPath(file.RelativePath);
                // All matching rules are collected, not just the first, so the later ones can be
                // recorded as shadowed. This is needed to tell an overlapped rule apart from one
                // that matches nothing.
                var matches = rules.Where(m => m.regex.IsMatch(path)).Select(m => m.rule).ToList();
                if (matches.Count > 0)
                {
                    var first = matches[0];
                    used.Add(first);
                    foreach (var shadowed in matches.Skip(1))
                    {
                        // TryAdd keeps the first file's claimant. A rule shadowed by several
                        // earlier rules is reported against the one that claimed it first in
                        // staged order.
                        shadowedBy.TryAdd(shadowed, first);
                    }

                    // Source "map" records the rule's pattern so callers can report which rule
                    // assigned the file. Only the trimmed name is stored. Validation already
                    // rejected names that are empty after trimming.
                    byPath[path] = (first.Database.Trim(), "map", first.Path);
                }
                else if (spec.Database is not null)
                {
                    // The default only applies to files no rule matched. If no default is given,
                    // the file gets no entry and keeps its own resolution.
                    byPath[path] = (spec.Database.Trim(), "option", null);
                }
            }

            // Rules are checked in declared order, so the first unused rule is reported. It gets
            // ADD0033 when an earlier rule took every file it matched, and ADD0026 when it matched
            // no staged file at all.
            var unused = spec.MapRules.FirstOrDefault(rule => !used.Contains(rule));
            if (unused is not null)
            {
                return shadowedBy.TryGetValue(unused, out var earlier)
                    ? Result<CodeAddDatabaseAssignments>.Failure("ADD0033",
                        ("Pattern", unused.Path), ("Database", unused.Database),
                        ("EarlierPattern", earlier.Path))
                    : Result<CodeAddDatabaseAssignments>.Failure("ADD0026",
                        ("Pattern", unused.Path), ("Database", unused.Database));
            }

            return Result<CodeAddDatabaseAssignments>.Success(new CodeAddDatabaseAssignments(byPath));
        }

        /// <summary>Load and validate a database-map file into names-only rules.</summary>
        public static Result<IReadOnlyList<CodeAddDatabaseRule>> LoadMap(
            string path, IFileSystemService fileSystemService)
        {
            DatabaseMapFile? file;
            try
            {
                using var stream = fileSystemService.OpenRead(path);
                file = JsonSerializer.Deserialize<DatabaseMapFile>(stream, MapSerializerOptions);
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
            {
                return MapFailure(path, ex.Message);
            }

            var entries = file?.Databases;
            // This also covers a JSON null document, a missing "databases" property, and an empty
            // list.
            if (entries is not { Count: > 0 })
            {
                return MapFailure(path, $"it must hold a non-empty \"{MapRootProperty}\" list");
            }

            for (var i = 0; i < entries.Count; i++)
            {
                // Path must be non-blank, but Database only needs to be present. Blank or
                // whitespace names are rejected later by Validate with ADD0027, not here. The
                // entry number is 1-based for users.
                if (string.IsNullOrWhiteSpace(entries[i]?.Path) || entries[i]?.Database is null)
                {
                    return MapFailure(path, $"entry {i + 1} needs a \"path\" and a \"database\"");
                }
            }

            IReadOnlyList<CodeAddDatabaseRule> rules = entries
                .Select(r => new CodeAddDatabaseRule(ProjectPathUtils.ToPosixPath(r.Path!), r.Database!))
                .ToList();
            return Result<IReadOnlyList<CodeAddDatabaseRule>>.Success(rules);
        }

        /// <summary>Failure for a malformed database-map file; <paramref name="reason"/> is user-facing.</summary>
        private static Result<IReadOnlyList<CodeAddDatabaseRule>> MapFailure(string path, string reason) =>
            Result<IReadOnlyList<CodeAddDatabaseRule>>.Failure("ADD0025", ("Path", path), ("Reason", reason));

        /// <summary>Validate every database value. Fails on the first invalid value found.</summary>
        private static Result Validate(CodeAddDatabaseSpec spec)
        {
            var values = spec.MapRules.Select(r => r.Database);
            if (spec.Database is not null)
            {
                values = values.Append(spec.Database);
            }

            var invalid = values.FirstOrDefault(name => !IsValidName(name));
            return invalid is null
                ? Result.Success()
                : Result.Failure("ADD0027", ("Database", invalid), ("MaxLength", MaxDatabaseNameLength));
        }

        /// <summary>A usable database name: non-empty when trimmed, bounded, and printable.</summary>
        private static bool IsValidName(string name)
        {
            var trimmed = name.Trim();
            // Length is measured after trimming, so surrounding spaces do not count against the
            // 128 limit.
            return trimmed.Length is > 0 and <= MaxDatabaseNameLength && !trimmed.Any(char.IsControl);
        }

        /// <summary>
        /// Compile a map path pattern into a case-insensitive regex over project-relative POSIX paths:
        /// <c>*</c> matches one path segment, <c>?</c> matches one character, <c>**</c> matches any
        /// number of segments. A pattern matches the path it names and every path under it.
        /// </summary>
        private static Regex ToRegex(string pattern)
        {
            // Leading and trailing slashes are dropped so "/src/" and "src" compile to the same
            // regex. An empty pattern yields one empty segment, and the trailing group then
            // matches paths that begin with '/'.
            var segments = pattern.Trim().Trim('/').Split('/');
            var builder = new StringBuilder("^");
            for (var i = 0; i < segments.Length; i++)
            {
                var last = i == segments.Length - 1;
                if (segments[i] == "**")
                {
                    builder.Append(last ? ".*" : "(?:[^/]+/)*");
                    continue;
                }

                foreach (var ch in segments[i])
                {
                    // '*' and '?' never cross a '/', so they stay within one segment. Every other
                    // character is escaped, so '.' and '+' in paths match literally.
                    builder.Append(ch switch
                    {
                        '*' => "[^/]*",
                        '?' => "[^/]",
                        var c => Regex.Escape(c.ToString()),
                    });
                }

                if (!last)
                {
                    builder.Append('/');
                }
            }

            // The trailing optional group lets a pattern match the named path and anything beneath
            // it. Example: "src/a" matches "src/a" and "src/a/b.sql" but not "src/ab.sql", because
            // the extra part must begin with '/'.
            builder.Append("(?:/.*)?$");
            // Matching ignores case and is culture-invariant. Paths that differ only in case
            // therefore hit the same rule, even though results are keyed ordinally.
            return new Regex(builder.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>Case-insensitive parsing of the database-map file, tolerating comments and trailing commas.</summary>
        private static readonly JsonSerializerOptions MapSerializerOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        private sealed class DatabaseMapFile
        {
            [JsonPropertyName(CodeAddDatabaseAssignments.MapRootProperty)]
            public List<DatabaseMapEntry>? Databases { get; set; }
        }

        private sealed class DatabaseMapEntry
        {
            [JsonPropertyName("path")] public string? Path { get; set; }
            [JsonPropertyName("database")] public string? Database { get; set; }
        }
    }
}
