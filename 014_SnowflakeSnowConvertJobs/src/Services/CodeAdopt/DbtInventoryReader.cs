/*
 * Builds a raw inventory of dbt projects by reading each project's dbt_project.yml, the YAML
 * source declarations under its model paths, and every .sql model file, using regexes to pick out
 * config, ref, source, var and header-comment details. Read walks the given project directories in
 * order and stops at the first failing project. ReadProject merges the project vars with the
 * overrides and loads sources before models, so that each model's source() calls can be mapped to
 * declared relations. Config values come from the first {{ config(...) }} call: BalancedArgs cuts
 * out its arguments, SplitTopLevel splits them, and ParseValue and Resolve turn each value into a
 * literal or a var() lookup.
 */
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdopt;

/// <summary>Raw dbt inventory. Adoption taxonomy is not applied in this reader.</summary>
internal sealed class DbtInventory
{
    /// <summary>
    /// Holds one entry per directory passed to Read, in that order.
    /// </summary>
    public List<DbtProjectInventory> Projects { get; set; } = new();

    /// <summary>
    /// Holds the distinct, sorted, non-empty relations of the declared sources across all projects;
    /// the distinct check is case-sensitive even though source keys are not.
    /// </summary>
    public List<string> Inputs { get; set; } = new();

    /// <summary>
    /// Holds the distinct, sorted, non-empty relations of all models across all projects.
    /// </summary>
    public List<string> Outputs { get; set; } = new();
}

internal sealed class DbtProjectInventory
{
    /// <summary>
    /// Holds the full path with any trailing separator trimmed, so the same directory given as
    /// "proj/" or "proj" is stored the same way.
    /// </summary>
    public string ProjectDir { get; set; } = "";

    public string? Name { get; set; }

    public string? Profile { get; set; }

    /// <summary>
    /// Holds the top-level vars from dbt_project.yml, with any override of the same name
    /// (case-insensitive) replacing the project value.
    /// </summary>
    public Dictionary<string, string> Vars { get; set; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Taken from model-paths, else source-paths, else the single default "models".
    /// </summary>
    public List<string> ModelPaths { get; set; } = new();

    /// <summary>
    /// Keyed "sourceName.tableName" case-insensitively; when the same key is declared again, the
    /// later declaration replaces the earlier one.
    /// </summary>
    public Dictionary<string, DbtSourceRecord> Sources { get; set; } = new(StringComparer.OrdinalIgnoreCase);

    public List<DbtModelRecord> Models { get; set; } = new();
}

internal sealed class DbtModelRecord
{
    /// <summary>
    /// The .sql file name without its extension.
    /// </summary>
    public string Name { get; set; } = "";

    /// <summary>
    /// Relative to the project directory, with backslashes turned into forward slashes.
    /// </summary>
    public string Path { get; set; } = "";

    /// <summary>
    /// Only the name of the immediate containing folder, not a path.
    /// </summary>
    public string ParentDir { get; set; } = "";

    /// <summary>
    /// Holds only the recognised config keys, each resolved through vars; a value that does not
    /// resolve is null, except that query_tag falls back to its raw expression text.
    /// </summary>
    public Dictionary<string, string?> Config { get; set; } = new();

    /// <summary>Resolved <c>db.schema.name</c>, or empty when any part did not resolve.</summary>
    public string Relation { get; set; } = "";

    /// <summary>Unresolved parts (null when that part did not resolve) for diagnostics.</summary>
    public RelationParts RelationParts { get; set; } = new();

    /// <summary>
    /// For ref('pkg', 'm') the second argument is kept, giving "m"; references to the model's own
    /// name are dropped case-insensitively.
    /// </summary>
    public List<string> Refs { get; set; } = new();

    /// <summary>
    /// Each entry is "source.table" exactly as written in the source() call.
    /// </summary>
    public List<string> Sources { get; set; } = new();

    /// <summary>
    /// Matched case-insensitively, so source('Raw', 'Orders') finds a source declared as
    /// raw.orders; undeclared calls add nothing, so this list can be shorter than Sources.
    /// </summary>
    public List<string> SourceRelations { get; set; } = new();

    /// <summary>
    /// Names from every var() call in the file; any defaults are ignored.
    /// </summary>
    public List<string> Vars { get; set; } = new();

    /// <summary>
    /// Keys are the lowercased header kinds workflow, mapping or session; when a kind repeats, the
    /// first occurrence wins.
    /// </summary>
    public Dictionary<string, string> Header { get; set; } = new(StringComparer.OrdinalIgnoreCase);
}

internal sealed class RelationParts
{
    public string? Database { get; set; }

    public string? Schema { get; set; }

    /// <summary>
    /// ReadProject falls back to the file name here, so Name is never null for a model record.
    /// </summary>
    public string? Name { get; set; }
}

internal sealed class DbtSourceRecord
{
    public string? Source { get; set; }

    public string? Table { get; set; }

    public string? Database { get; set; }

    /// <summary>
    /// Falls back to the source's own name when no schema is given or its var() does not resolve.
    /// </summary>
    public string? Schema { get; set; }

    /// <summary>
    /// The table's identifier when it has one, else the table name.
    /// </summary>
    public string? Name { get; set; }

    public string? Description { get; set; }

    public string Relation { get; set; } = "";
}

/// <summary>
/// Deserialization target for dbt_project.yml; any other keys in that file are ignored by the
/// shared deserializer.
/// </summary>
internal sealed class DbtProjectYaml
{
    public string? Name { get; set; }

    public string? Profile { get; set; }

    /// <summary>
    /// Typed as object because vars can hold any YAML shape; StringVars keeps only the top-level
    /// entries, converting each value with ToString.
    /// </summary>
    public object? Vars { get; set; }

    /// <summary>
    /// Needs an explicit alias because the underscored naming convention cannot produce the
    /// hyphenated key.
    /// </summary>
    [YamlMember(Alias = "model-paths")]
    public List<string>? ModelPaths { get; set; }

    [YamlMember(Alias = "source-paths")]
    public List<string>? SourcePaths { get; set; }
}

/// <summary>
/// Any .yml file under a model path is read with this shape; files without a sources key simply
/// yield a null list.
/// </summary>
internal sealed class SourcesYaml
{
    public List<SourceYaml>? Sources { get; set; }
}

internal sealed class SourceYaml
{
    public string? Name { get; set; }

    public string? Database { get; set; }

    public string? Schema { get; set; }

    public string? Description { get; set; }

    public List<SourceTableYaml>? Tables { get; set; }
}

internal sealed class SourceTableYaml
{
    public string? Name { get; set; }

    /// <summary>
    /// When present, this replaces Name in the relation, while the lookup key still uses Name.
    /// </summary>
    public string? Identifier { get; set; }
}

internal static partial class DbtInventoryReader
{
    /// <summary>
    /// The underscored convention maps properties such as ModelPaths to snake_case keys; ignoring
    /// unmatched properties lets schema files that also describe models or tests still deserialize.
    /// </summary>
    private static readonly IDeserializer Yaml = new DeserializerBuilder()
        .WithNamingConvention(UnderscoredNamingConvention.Instance)
        .IgnoreUnmatchedProperties()
        .Build();

    /// <summary>
    /// Matches only the opening "{{ config(" text; the arguments are taken by BalancedArgs from the
    /// end of this match.
    /// </summary>
    [GeneratedRegex(@"\{\{\s*config\s*\(", RegexOptions.Singleline)]
    private static partial Regex ConfigCall();

    /// <summary>
    /// Accepts one or two quoted arguments; group 2 is set only in the two-argument form.
    /// </summary>
    [GeneratedRegex(@"\bref\(\s*['""]([^'""]+)['""](?:\s*,\s*['""]([^'""]+)['""])?\s*\)")]
    private static partial Regex RefCall();

    /// <summary>
    /// Requires exactly two quoted arguments, the source name and the table name.
    /// </summary>
    [GeneratedRegex(@"\bsource\(\s*['""]([^'""]+)['""]\s*,\s*['""]([^'""]+)['""]\s*\)")]
    private static partial Regex SourceCall();

    /// <summary>
    /// Captures only the variable name, so var('x', 'd') yields "x".
    /// </summary>
    [GeneratedRegex(@"\bvar\(\s*['""]([^'""]+)['""]")]
    private static partial Regex VarCall();

    /// <summary>
    /// Matches a value that is nothing but one var() call, with or without braces and with an
    /// optional default; "{{ var('schema', 'prod') }}" captures "schema".
    /// </summary>
    [GeneratedRegex(@"^\s*(?:\{\{\s*)?var\(\s*['""]([^'""]+)['""]\s*(?:,[^)]*)?\)\s*(?:\}\})?\s*$")]
    private static partial Regex JinjaVarOnly();

    /// <summary>
    /// Matches lines like "-- Workflow: wf_load" anywhere in the file and captures the kind and the
    /// first non-blank token after the colon.
    /// </summary>
    [GeneratedRegex(@"^\s*--\s*(Workflow|Mapping|Session)\s*:\s*(\S+)", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex HeaderComment();

    /// <summary>
    /// Fails fast: the first project that fails ends the whole read with that project's error, and
    /// earlier projects are discarded.
    /// </summary>
    public static Result<DbtInventory> Read(IFileSystemService files, IReadOnlyList<string> projectDirs, IReadOnlyDictionary<string, string> overrides)
    {
        var projects = new List<DbtProjectInventory>();
        foreach (var projectDir in projectDirs)
        {
            if (!ReadProject(files, projectDir, overrides).TryRead(out var project, out var error))
            {
                return Result<DbtInventory>.Failure(error);
            }

            projects.Add(project);
        }
        return Result<DbtInventory>.Success(new DbtInventory
        {
            Projects = projects,
            Inputs = projects.SelectMany(project => project.Sources.Values).Select(source => source.Relation).Where(relation => relation.Length > 0).Distinct().Order().ToList(),
            Outputs = projects.SelectMany(project => project.Models).Select(model => model.Relation).Where(relation => relation.Length > 0).Distinct().Order().ToList(),
        });
    }

    public static Result<DbtProjectInventory> ReadProject(IFileSystemService files, string projectDir, IReadOnlyDictionary<string, string> overrides)
    {
        var projectFile = Path.Combine(projectDir, "dbt_project.yml");
        // Both the directory and its dbt_project.yml must exist, otherwise the failure ADO0006
        // carries the path.
        if (!files.DirectoryExists(projectDir) || !files.FileExists(projectFile))
        {
            return Result<DbtProjectInventory>.Failure("ADO0006", ("Path", projectDir));
        }

        // The deserializer can return null, for example for an empty file, so a default object
        // keeps the steps below simple.
        var project = Yaml.Deserialize<DbtProjectYaml>(ReadText(files, projectFile)) ?? new DbtProjectYaml();
        var vars = StringVars(project.Vars);
        foreach (var (key, value) in overrides)
        {
            vars[key] = value;
        }

        var modelPaths = project.ModelPaths ?? project.SourcePaths ?? new List<string> { "models" };
        // Sources are loaded first because each model record looks up its source() calls in this
        // dictionary.
        var sources = LoadSources(files, projectDir, modelPaths, vars);

        var models = new List<DbtModelRecord>();
        foreach (var modelPath in modelPaths)
        {
            var absolutePath = Path.Combine(projectDir, modelPath);
            // Model paths that do not exist are skipped without any error.
            if (!files.DirectoryExists(absolutePath))
            {
                continue;
            }

            // Sorting the file list keeps the model order the same from run to run.
            foreach (var file in files.GetFiles(absolutePath, "*.sql", SearchOption.AllDirectories).Order())
            {
                var sql = ReadText(files, file);
                var relativePath = Path.GetRelativePath(projectDir, file).Replace('\\', '/');
                var config = ParseConfig(sql);
                var name = Path.GetFileNameWithoutExtension(file);
                // The alias takes the place of the file name only when it resolves; database and
                // schema stay null when they are missing or unresolved.
                var identifier = Resolve(config.GetValueOrDefault("alias"), vars) ?? name;
                var database = Resolve(config.GetValueOrDefault("database"), vars);
                var schema = Resolve(config.GetValueOrDefault("schema"), vars);
                var refs = RefCall().Matches(sql).Select(match => match.Groups[2].Success ? match.Groups[2].Value : match.Groups[1].Value)
                    .Where(reference => !reference.Equals(name, StringComparison.OrdinalIgnoreCase)).Distinct(StringComparer.Ordinal).Order().ToList();
                // Each entry has the form "source.table", which is the key shape LoadSources uses.
                var sourceCalls = SourceCall().Matches(sql).Select(match => $"{match.Groups[1].Value}.{match.Groups[2].Value}").Distinct().Order().ToList();
                models.Add(new DbtModelRecord
                {
                    Name = name,
                    Path = relativePath,
                    ParentDir = Path.GetFileName(Path.GetDirectoryName(file) ?? ""),
                    Config = config.ToDictionary(pair => pair.Key, pair => pair.Key == "query_tag" ? Resolve(pair.Value, vars) ?? pair.Value.Expression : Resolve(pair.Value, vars)),
                    Relation = AdoptNames.JoinFqn(database, schema, identifier),
                    RelationParts = new RelationParts
                    {
                        Database = database,
                        Schema = schema,
                        Name = identifier,
                    },
                    Refs = refs,
                    Sources = sourceCalls,
                    // Resolved only when the target source is declared.
                    SourceRelations = sourceCalls.Where(sources.ContainsKey).Select(key => sources[key].Relation).ToList(),
                    Vars = VarCall().Matches(sql).Select(match => match.Groups[1].Value).Distinct().Order().ToList(),
                    // Structured lineage travels in a comment header.
                    Header = HeaderComment().Matches(sql)
                        .GroupBy(match => match.Groups[1].Value, StringComparer.OrdinalIgnoreCase)
                        .ToDictionary(group => group.Key.ToLowerInvariant(), group => group.First().Groups[2].Value, StringComparer.OrdinalIgnoreCase),
                });
            }
        }

        return Result<DbtProjectInventory>.Success(new DbtProjectInventory
        {
            ProjectDir = Path.TrimEndingDirectorySeparator(Path.GetFullPath(projectDir)),
            Name = project.Name,
            Profile = project.Profile,
            Vars = vars,
            ModelPaths = modelPaths,
            Sources = sources,
            Models = models,
        });
    }

    /// <summary>
    /// Reads every .yml and .yaml file under each existing model path and records each declared
    /// table under the key "source.table".
    /// </summary>
    private static Dictionary<string, DbtSourceRecord> LoadSources(IFileSystemService files, string projectDir, IReadOnlyList<string> modelPaths, Dictionary<string, string> vars)
    {
        var sources = new Dictionary<string, DbtSourceRecord>(StringComparer.OrdinalIgnoreCase);
        foreach (var modelPath in modelPaths)
        {
            var absolutePath = Path.Combine(projectDir, modelPath);
            if (!files.DirectoryExists(absolutePath))
            {
                continue;
            }

            // The file list is not sorted, so when two files declare the same key, the one
            // enumerated last is kept.
            foreach (var file in files.GetFiles(absolutePath, "*.yml", SearchOption.AllDirectories).Concat(files.GetFiles(absolutePath, "*.yaml", SearchOption.AllDirectories)))
            {
                SourcesYaml? document;
                try
                {
                    document = Yaml.Deserialize<SourcesYaml>(ReadText(files, file));
                }
                catch (YamlException)
                {
                    // A file that throws a YamlException while being deserialized is skipped, and
                    // the remaining files are still read.
                    continue;
                }
                foreach (var source in document?.Sources ?? new List<SourceYaml>())
                {
                    var database = ResolveText(source.Database, vars);
                    // Both values may be a lone var() call, which resolves through vars or becomes
                    // null when the var is missing.
                    var schema = ResolveText(source.Schema, vars) ?? source.Name;
                    foreach (var table in source.Tables ?? new List<SourceTableYaml>())
                    {
                        var identifier = table.Identifier ?? table.Name;
                        sources[$"{source.Name}.{table.Name}"] = new DbtSourceRecord
                        {
                            Source = source.Name,
                            Table = table.Name,
                            Database = database,
                            Schema = schema,
                            Name = identifier,
                            Description = source.Description,
                            Relation = AdoptNames.JoinFqn(database, schema, identifier),
                        };
                    }
                }
            }
        }
        return sources;
    }

    /// <summary>
    /// ParseValue sets exactly one of the three: a quoted literal, a variable name, or the raw
    /// expression text.
    /// </summary>
    private sealed class ConfigValue(string? value, string? variable, string? expression)
    {
        public string? Value { get; } = value;

        public string? Variable { get; } = variable;

        public string? Expression { get; } = expression;
    }

    /// <summary>Splits the balanced argument list of the first <c>{{ config(...) }}</c> call by
    /// braces, brackets and quotes. <c>var('schema', 'prod')</c> must not split at its comma.</summary>
    private static Dictionary<string, ConfigValue> ParseConfig(string sql)
    {
        var match = ConfigCall().Match(sql);
        if (!match.Success)
        {
            return new Dictionary<string, ConfigValue>();
        }

        var result = new Dictionary<string, ConfigValue>();
        // The arguments start right after the matched opening parenthesis.
        foreach (var argument in SplitTopLevel(BalancedArgs(sql, match.Index + match.Length)))
        {
            // Splits at the first '=' only, so query_tag='a=b' gives the key query_tag and the
            // value 'a=b'.
            var pair = argument.Split('=', 2);
            if (pair.Length != 2)
            {
                continue;
            }

            var key = pair[0].Trim();
            // Only these keys are kept; when a key repeats, the later value replaces the earlier
            // one.
            if (key is "materialized" or "database" or "schema" or "alias" or "query_tag" or "tags" or "unique_key")
            {
                result[key] = ParseValue(pair[1]);
            }
        }
        return result;
    }

    /// <summary>
    /// For example, 'table' becomes the literal table, var('s') becomes the variable s, and
    /// ['a','b'] is kept as an expression.
    /// </summary>
    private static ConfigValue ParseValue(string raw)
    {
        raw = raw.Trim();
        var varOnly = JinjaVarOnly().Match(raw);
        if (varOnly.Success)
        {
            return new ConfigValue(null, varOnly.Groups[1].Value, null);
        }
        // Requires the same quote character at both ends before it strips them.
        if (raw.Length >= 2 && raw[0] == raw[^1] && raw[0] is '"' or '\'')
        {
            return new ConfigValue(raw[1..^1], null, null);
        }
        return new ConfigValue(null, null, raw);
    }

    /// <summary>
    /// Expressions never resolve here, and a var that is not defined gives null rather than its
    /// default.
    /// </summary>
    private static string? Resolve(ConfigValue? value, IReadOnlyDictionary<string, string> vars)
    {
        if (value == null)
        {
            return null;
        }
        if (value.Value != null)
        {
            return value.Value;
        }
        if (value.Variable != null)
        {
            return vars.TryGetValue(value.Variable, out var variableValue) ? variableValue : null;
        }
        return null;
    }

    private static string? ResolveText(string? text, IReadOnlyDictionary<string, string> vars)
    {
        if (text == null)
        {
            return null;
        }
        // Text that is not a lone var() call is returned unchanged, including other Jinja
        // expressions.
        var varOnly = JinjaVarOnly().Match(text);
        if (!varOnly.Success)
        {
            return text;
        }
        return vars.TryGetValue(varOnly.Groups[1].Value, out var variableValue) ? variableValue : null;
    }

    /// <summary>Takes everything up to the config call's matching close paren, honouring nested
    /// brackets and quotes so <c>{{ config(materialized = 'table') }}</c> yields its full args.</summary>
    private static string BalancedArgs(string text, int start)
    {
        // Starts at depth 1 because the config call's opening parenthesis has already been
        // consumed.
        var depth = 1;
        char? quote = null;
        var index = start;
        for (; index < text.Length && depth > 0; index++)
        {
            var character = text[index];
            if (quote != null)
            {
                // Skips the character after a backslash so that an escaped quote does not end the
                // quoted string.
                if (character == '\\')
                {
                    index++;
                }
                else if (character == quote)
                {
                    quote = null;
                }
                continue;
            }
            switch (character)
            {
                case '"':
                case '\'':
                    quote = character;
                    break;
                case '(':
                case '[':
                case '{':
                    depth++;
                    break;
                case ')':
                case ']':
                case '}':
                    depth--;
                    break;
            }
        }
        // For "materialized='table') }}" the loop stops one past the ')', so index - 1 leaves the
        // parenthesis out and the result is "materialized='table'".
        return text[start..Math.Max(start, index - 1)];
    }

    private static List<string> SplitTopLevel(string args)
    {
        var result = new List<string>();
        var pending = new System.Text.StringBuilder();
        // Commas split the text only at depth 0; for "schema=var('s','prod'), alias='x'" the comma
        // inside var() stays, giving two pieces.
        var depth = 0;
        char? quote = null;
        for (var index = 0; index < args.Length; index++)
        {
            var character = args[index];
            if (quote != null)
            {
                pending.Append(character);
                // Escaped characters are copied along with their backslash so that the values keep
                // their original text.
                if (character == '\\' && index + 1 < args.Length)
                {
                    pending.Append(args[++index]);
                }
                else if (character == quote)
                {
                    quote = null;
                }
                continue;
            }
            switch (character)
            {
                case '"':
                case '\'':
                    quote = character;
                    pending.Append(character);
                    break;
                case '(':
                case '[':
                case '{':
                    depth++;
                    pending.Append(character);
                    break;
                case ')':
                case ']':
                case '}':
                    depth--;
                    pending.Append(character);
                    break;
                case ',' when depth == 0:
                    result.Add(pending.ToString());
                    pending.Clear();
                    break;
                default:
                    pending.Append(character);
                    break;
            }
        }
        // Drops trailing text that is only whitespace, for example after a final comma.
        if (pending.ToString().Trim().Length > 0)
        {
            result.Add(pending.ToString());
        }
        return result;
    }

    private static Dictionary<string, string> StringVars(object? vars)
    {
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Returns an empty dictionary when vars is missing or is not a mapping.
        if (vars is not System.Collections.IDictionary dictionary)
        {
            return result;
        }
        foreach (System.Collections.DictionaryEntry entry in dictionary)
        {
            result[entry.Key.ToString() ?? ""] = entry.Value?.ToString();
        }
        return result;
    }

    /// <summary>Reads through the file system service, joining lines with <c>\n</c>.</summary>
    private static string ReadText(IFileSystemService files, string path)
        => string.Join('\n', files.ReadAllLines(path));
}
