using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>
/// Offline name extraction for the DDL track: source files in, ordered DDL objects out, nothing calls a DBMS.
/// Each statement is matched against one qualified CREATE / REPLACE header, with CT / CV abbreviations as
/// fallback. The file's sc tags name objects only when no header was found, and otherwise cross-check them.
/// </summary>
internal static class DdlNameExtractor
{
    /// <summary>
    /// Only these kinds become objects; every other header kind is listed as an other kind.
    /// </summary>
    private static readonly HashSet<string> ObjectKinds = new(new[] { "table", "view" });
    private static readonly string[] Suffixes = { ".sql", ".ddl" };

    // A quoted identifier (double quotes, brackets or backticks) or a bare word.
    private const string Ident = """(?:"[^"]+"|\[[^\]]+\]|`[^`]+`|[\w$#]+)""";
    /// <summary>
    /// Up to three dot-separated parts, e.g. db.schema.name; a fourth part is left unmatched.
    /// </summary>
    private const string NamePattern = $@"({Ident}(?:\s*\.\s*{Ident}){{0,2}})";

    /// <summary>
    /// Anchored at the statement start after leading whitespace; SplitStatements has already turned
    /// comments into spaces, so a leading comment does not block the match.
    /// </summary>
    private const string HeaderSource =
        @"^\s*(?:CREATE|REPLACE)\s+(?:OR\s+(?:REPLACE|ALTER)\s+)?" +
        @"(?:(?:MULTISET|SET|VOLATILE|GLOBAL|LOCAL|TEMPORARY|TEMP|TRANSIENT|RECURSIVE|SECURE|MATERIALIZED|DYNAMIC|ICEBERG|HYBRID|EXTERNAL|EVENT|NO\s+LOG|FORCE)\s+)*" +
        @"(TABLE|VIEW|PROCEDURE|FUNCTION|MACRO|SCHEMA|DATABASE|INDEX|SEQUENCE|STAGE|STREAM|TASK|FILE\s+FORMAT|JOIN\s+INDEX|HASH\s+INDEX|TRIGGER)" +
        @"\s+(?:IF\s+NOT\s+EXISTS\s+)?" +
        NamePattern;

    /// <summary>
    /// The whole statement must be the switch, so "USE DATABASE x" followed by further text on the
    /// same statement does not change context.
    /// </summary>
    private const string UseSource =
        $@"^\s*(?:USE\s+(DATABASE|SCHEMA)?\s*|DATABASE\s+){NamePattern}\s*$";

    // <sc-table>dbo.A</sc-table> / <sc-view>...</sc-view>: transformer markup, used only when the text has it.
    private static Regex ScTag() =>
        new(@"<sc-(table|view|procedure|function|macro)>\s*([^<]+?)\s*</sc-\1>", RegexOptions.IgnoreCase);

    private static Regex HeaderPattern() => new(HeaderSource, RegexOptions.IgnoreCase);

    // CT name: the abbreviated CREATE TABLE.
    private static Regex CreateTableAbbreviation() =>
        new($@"^\s*CT\s+{NamePattern}", RegexOptions.IgnoreCase);

    // CV name: the abbreviated CREATE VIEW.
    private static Regex CreateViewAbbreviation() =>
        new($@"^\s*CV\s+{NamePattern}", RegexOptions.IgnoreCase);

    // Anywhere in the statement (not anchored) so a dialect comment header does not hide the tag.
    private static Regex DdlHint() => new(@"\b(CREATE|REPLACE|CT|CV)\b", RegexOptions.IgnoreCase);
    private static Regex UsePattern() => new(UseSource, RegexOptions.IgnoreCase);

    public static DdlScan Scan(string root, string dialect, Func<string, string> readText, IEnumerable<string> files)
    {
        var objects = new List<DdlObject>();
        var unresolved = new List<string>();
        var stats = new Dictionary<string, int>(StringComparer.Ordinal);
        var ordered = files.Where(path => Suffixes.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase))
            .Order();
        foreach (var path in ordered)
        {
            var file = ExtractFile(path, root, dialect, readText(path));
            // A file counts as unresolved only when it yielded neither a table or view nor any
            // other kind yet still contains a CREATE, REPLACE, CT or CV word; a file of only USE
            // statements or plain queries is not reported.
            if (file.Objects.Count == 0 && file.OtherKinds.Count == 0 && file.LooksLikeDdl)
            {
                unresolved.Add(path);
                AdoptNames.Bump(stats, "unresolved");
            }

            // The first path segment is the top directory; a file directly under root has no '/'
            // and gets an empty hint rather than its own file name.
            var directory = file.Relative.Split('/')[0];
            foreach (var found in file.Objects)
            {
                found.File = path;
                found.DirHint = file.Relative.Contains('/') ? AdoptNames.Norm(directory) : "";
                AdoptNames.Bump(stats, found.Method);
                if (found.TagMismatch)
                {
                    AdoptNames.Bump(stats, "tag_mismatch");
                }

                objects.Add(found);
            }
        }

        // ordered is a deferred query, so this re-enumerates the input and re-sorts it; the count
        // covers every matching suffix, including files that yielded nothing.
        stats["files"] = ordered.Count();
        stats["objects"] = objects.Count;
        return new DdlScan(dialect, root, stats, objects, unresolved);
    }

    /// <summary>
    /// One file: each statement updates the USE / DATABASE context or yields a header. Table and view headers
    /// become objects, other kinds are listed. When nothing was found the file's table and view tags are
    /// recorded for review; tags cross-check the objects either way.
    /// </summary>
    public static ExtractedFile ExtractFile(string path, string root, string dialect, string text)
    {
        var relative = Path.GetRelativePath(root, path).Replace('\\', '/');
        var scTags = ScTag().Matches(text)
            .Select(match => (Kind: match.Groups[1].Value.ToLowerInvariant(),
                Parts: AdoptNames.SplitFqn(match.Groups[2].Value)))
            .ToList();
        var context = new SqlContext();
        var objects = new List<DdlObject>();
        var other = new List<string>();
        var statements = SplitStatements(text);
        for (var index = 0; index < statements.Count; index++)
        {
            var code = statements[index].Trim();
            // A statement matching the USE pattern only updates context and is never also read as
            // a header.
            if (code.Length == 0 || UpdateContext(code, context, dialect))
            {
                continue;
            }

            var header = Header(code);
            if (header == null)
            {
                continue;
            }

            if (!ObjectKinds.Contains(header.Value.Kind))
            {
                other.Add(header.Value.Kind);
                continue;
            }

            // index counts every split statement, including empty and USE ones, so it matches the
            // position in SplitStatements output.
            objects.Add(Record(header.Value.Kind, AdoptNames.SplitFqn(header.Value.Raw), "regex", context, index));
        }

        // Tags name objects only when no header of any kind was found, so a file holding just a
        // procedure header adds no tagged tables or views.
        if (objects.Count == 0 && other.Count == 0)
        {
            foreach (var tag in scTags.Where(tag => ObjectKinds.Contains(tag.Kind)))
            {
                var item = Record(tag.Kind, tag.Item2, "sc_tag", context, null);
                item.NeedsReview = true;
                objects.Add(item);
            }
        }

        // This runs after tag-derived objects are added; those carry method "sc_tag" and are never
        // flagged as mismatches against their own tags.
        CrossCheck(objects, scTags);
        return new ExtractedFile(relative, objects, other.Distinct(StringComparer.Ordinal).Order().ToList(),
            statements.Any(statement => DdlHint().IsMatch(statement)));
    }

    /// <summary>
    /// Looks up the tags carrying each object's name: the first tag's name is recorded, and an object found by
    /// another method whose name no such tag carries is marked as a mismatch for review.
    /// </summary>
    private static void CrossCheck(List<DdlObject> objects,
        List<(string Kind, (string Database, string Schema, string Name) Parts)> tags)
    {
        var byName = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        foreach (var tag in tags)
        {
            if (!byName.TryGetValue(tag.Parts.Name, out var bucket))
            {
                byName[tag.Parts.Name] = bucket = new List<string>();
            }

            bucket.Add(AdoptNames.JoinFqn(tag.Parts.Database, tag.Parts.Schema, tag.Parts.Name));
        }

        foreach (var found in objects)
        {
            // Tags are bucketed by bare name with ordinal case, so "orders" in a header and
            // "ORDERS" in a tag never pair up.
            if (!byName.TryGetValue(found.Name, out var fqns) || fqns.Count == 0)
            {
                continue;
            }

            // With several tags sharing a name, the first in text order is recorded, but a
            // mismatch needs the object's full name to be absent from all of them.
            found.TagFqn = fqns[0];
            if (found.Method != "sc_tag" && !fqns.Contains(found.Fqn))
            {
                found.TagMismatch = true;
                found.NeedsReview = true;
            }
        }
    }

    private static DdlObject Record(string kind, (string Database, string Schema, string Name) parts, string method,
        SqlContext context, int? statement)
    {
        var (database, schema, name) = parts;
        var inferred = false;
        if (schema.Length == 0 && context.Schema.Length > 0)
        {
            schema = context.Schema;
            inferred = true;
        }

        // A context database is applied only when a schema exists, taken from the statement or the
        // context, so a bare name never becomes "db..name".
        if (database.Length == 0 && context.Database.Length > 0 && schema.Length > 0)
        {
            database = context.Database; // only alongside a schema, never as a name without one
            inferred = true;
        }

        return new DdlObject
        {
            Type = kind,
            Database = database,
            Schema = schema,
            Name = name,
            Fqn = AdoptNames.JoinFqn(database, schema, name),
            Method = method,
            Statement = statement,
            QualifiedFromContext = inferred,
        };
    }

    /// <summary>Tracks Teradata DATABASE and USE DATABASE/SCHEMA for qualifying unqualified names.</summary>
    private static bool UpdateContext(string code, SqlContext context, string dialect)
    {
        var use = UsePattern().Match(code);
        if (!use.Success)
        {
            return false;
        }

        var modifier = use.Groups[1].Value.ToUpperInvariant();
        // For "USE SCHEMA db.s" the split gives database "db" and name "s"; only the last two
        // parts are kept, so a three-part name drops its first.
        var (_, database, name) = AdoptNames.SplitFqn(use.Groups[2].Value);
        // Under Teradata, and for a bare DATABASE statement in any dialect, the switched name is
        // treated as the schema, since a Teradata database plays the schema role.
        if (dialect.Equals("teradata", StringComparison.OrdinalIgnoreCase) ||
            code.TrimStart().StartsWith("DATABASE", StringComparison.OrdinalIgnoreCase))
        {
            context.Schema = name;
        }
        else if (modifier == "DATABASE")
        {
            context.Database = name;
            context.Schema = "";
        }
        else
        {
            context.Schema = name;
            // A schema switch without a database keeps the database already in context.
            if (database.Length > 0)
            {
                context.Database = database;
            }
        }

        return true;
    }

    private static (string Kind, string Raw)? Header(string code)
    {
        var header = HeaderPattern().Match(code);
        if (header.Success)
        {
            // Inner whitespace is collapsed so "FILE    FORMAT" and "JOIN\nINDEX" become the
            // single-space kinds "file format" and "join index".
            return (Regex.Replace(header.Groups[1].Value, @"\s+", " ").ToLowerInvariant(), header.Groups[2].Value);
        }

        // The abbreviations are tried only after the full header fails, so "CREATE TABLE" always
        // wins over CT.
        var table = CreateTableAbbreviation().Match(code);
        if (table.Success)
        {
            return ("table", table.Groups[1].Value);
        }

        var view = CreateViewAbbreviation().Match(code);
        return view.Success ? ("view", view.Groups[1].Value) : null;
    }

    /// <summary>
    /// Splits the text on ';' outside quoted text. Quoted text (with doubled quotes as escapes) is kept whole;
    /// line and block comments are replaced by a single space.
    /// </summary>
    internal static List<string> SplitStatements(string text)
    {
        // A leading byte-order mark would otherwise stay in the first statement and stop the
        // anchored patterns from matching.
        text = text.TrimStart('\uFEFF');
        var statements = new List<string>();
        var current = new System.Text.StringBuilder();
        var index = 0;
        while (index < text.Length)
        {
            var character = text[index];
            if (character is '\'' or '"' or '`')
            {
                var end = index + 1;
                while (end < text.Length)
                {
                    if (text[end] == character)
                    {
                        // A doubled quote character is an escape inside quoted text, so 'it''s'
                        // stays one literal.
                        if (end + 1 < text.Length && text[end + 1] == character)
                        {
                            end += 2;
                            continue;
                        }

                        break;
                    }

                    end++;
                }

                // An unterminated quote runs to the end of the text and is kept whole, so no later
                // ';' splits it.
                current.Append(text.AsSpan(index, Math.Min(end + 1, text.Length) - index));
                index = Math.Min(end + 1, text.Length);
            }
            else if (text.AsSpan(index).StartsWith("--"))
            {
                // The newline itself is left in place so the following line stays separated from
                // preceding text.
                var newline = text.IndexOf('\n', index);
                index = newline < 0 ? text.Length : newline;
                current.Append(' ');
            }
            else if (text.AsSpan(index).StartsWith("/*"))
            {
                var close = text.IndexOf("*/", index + 2, StringComparison.Ordinal);
                // An unclosed block comment swallows the rest of the text.
                index = close < 0 ? text.Length : close + 2;
                current.Append(' ');
            }
            else if (character == ';')
            {
                statements.Add(current.ToString());
                current.Clear();
                index++;
            }
            else
            {
                current.Append(character);
                index++;
            }
        }

        // Trailing text after the last ';' is kept as a statement; whitespace-only pieces are kept
        // here and skipped by the caller after trimming.
        if (current.Length > 0)
        {
            statements.Add(current.ToString());
        }

        return statements;
    }

    private sealed class SqlContext
    {
        public string Database { get; set; } = "";
        public string Schema { get; set; } = "";
    }
}

/// <summary>
/// The extraction result for one root: the scan statistics, the DDL objects found in file then statement
/// order, and the files that looked like DDL but yielded no name.
/// </summary>
internal sealed record DdlScan(string Dialect, string Root, IReadOnlyDictionary<string, int> Stats,
    IReadOnlyList<DdlObject> Objects, IReadOnlyList<string> Unresolved);

/// <summary>One DDL object, stamped with the method that found it.</summary>
internal sealed class DdlObject
{
    public string Type { get; set; } = "";
    public string Database { get; set; } = "";
    public string Schema { get; set; } = "";
    public string Name { get; set; } = "";
    public string Fqn { get; set; } = "";
    public string Method { get; set; } = "";
    public int? Statement { get; set; }
    public string File { get; set; } = "";
    public string DirHint { get; set; } = "";
    public bool QualifiedFromContext { get; set; }
    public bool NeedsReview { get; set; }
    public bool TagMismatch { get; set; }
    public string? TagFqn { get; set; }
}
