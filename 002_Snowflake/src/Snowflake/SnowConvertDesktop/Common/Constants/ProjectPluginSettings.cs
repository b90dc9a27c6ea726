using System.Collections.Concurrent;
using System.Text.Json;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;

namespace Snowflake.SnowConvertDesktop.Common.Constants;

/// <summary>
/// Immutable read-only view of the source project's <c>.scai/config/plugin.yml</c>. It is found by walking up
/// from a start directory, and the legacy session config is used as a read-only fallback. Parsed files are
/// cached by their last write time and length.
/// </summary>
internal sealed class ProjectPluginSettings
{
    internal const string PluginConfigFile = ".scai/config/plugin.yml";
    internal const string LegacyConfigFile = ".scai/.session-config.json";
    internal const string ProjectMarkerFile = ".scai/config/project.yml";

    /// <summary>
    /// Shared result for "no settings"; every Get on it returns null, so callers fall through to
    /// their next source.
    /// </summary>
    private static readonly ProjectPluginSettings Empty =
        new ProjectPluginSettings(new Dictionary<string, string>());

    /// <summary>
    /// Keyed by full file path with ordinal comparison; an entry is reused only while the file's
    /// write time and length both match.
    /// </summary>
    private static readonly ConcurrentDictionary<string, (FileStamp Stamp, ProjectPluginSettings Settings)> Cache =
        new ConcurrentDictionary<string, (FileStamp Stamp, ProjectPluginSettings Settings)>(StringComparer.Ordinal);

    private readonly IReadOnlyDictionary<string, string> _values;

    private ProjectPluginSettings(IReadOnlyDictionary<string, string> values)
    {
        _values = values;
    }

    public string Get(string key)
    {
        // Whitespace-only values count as absent, so a blank entry never overrides a default.
        return _values.TryGetValue(key, out string value) && value.Trim() is { Length: > 0 } trimmed
            ? trimmed
            : null;
    }

    public static ProjectPluginSettings Find(string startDirectory)
    {
        // Walks from the start directory up to the root; the first directory holding any .scai
        // marker stops the search, even if its files yield nothing.
        for (DirectoryInfo directory = SafeDirectory(startDirectory);
            directory != null;
            directory = directory.Parent)
        {
            string plugin = Path.Combine(directory.FullName, PluginConfigFile);
            string legacy = Path.Combine(directory.FullName, LegacyConfigFile);
            // The project marker alone is enough to stop the walk, which keeps an outer project's
            // settings from leaking into a nested one.
            if (!File.Exists(plugin) && !File.Exists(legacy)
                && !File.Exists(Path.Combine(directory.FullName, ProjectMarkerFile)))
            {
                continue;
            }

            // plugin.yml wins whenever it parses to non-null; the legacy file is read only when
            // plugin.yml is missing, empty or a null document.
            return ReadPluginYml(plugin)
                ?? ReadLegacy(legacy)
                ?? Empty;
        }

        return Empty;
    }

    private static DirectoryInfo SafeDirectory(string path)
    {
        // A null or blank start directory means no search at all, so Find returns Empty.
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        try
        {
            return new DirectoryInfo(Path.GetFullPath(path));
        }
        catch (Exception exception) when (
            exception is ArgumentException or IOException
                or NotSupportedException or System.Security.SecurityException)
        {
            return null;
        }
    }

    /// <summary>
    /// Parses <c>.scai/config/plugin.yml</c>. Top-level scalar text is kept as-is (for example
    /// <c>update x set a = '100%done'</c> and <c>2025-09-05-04-00-00</c>); booleans and numbers are never
    /// converted and nested mappings are skipped. Only explicit YAML null tokens collapse; empty strings and
    /// quoted "null" remain values, and callers fall back with <c>??</c>. An empty file or a null document
    /// yields <c>null</c>.
    /// </summary>
    private static ProjectPluginSettings ReadPluginYml(string path)
    {
        return Cached(path, text =>
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            YamlStream stream = new YamlStream();
            // A YamlException here is caught by Cached and turns into Empty.
            stream.Load(new StringReader(text));
            if (stream.Documents.Count == 0
                || stream.Documents[0].RootNode is YamlScalarNode scalarRoot && IsNull(scalarRoot))
            {
                return null;
            }

            // A non-mapping root such as a list or a plain scalar gives Empty rather than null, so
            // it still blocks the legacy fallback.
            if (stream.Documents[0].RootNode is not YamlMappingNode root)
            {
                return Empty;
            }

            Dictionary<string, string> values = new Dictionary<string, string>(
                StringComparer.Ordinal);
            foreach ((YamlNode key, YamlNode value) in root.Children)
            {
                // Non-scalar keys, nested mappings, sequences and plain null tokens are skipped; a
                // later duplicate key overwrites an earlier one.
                if (key is not YamlScalarNode { Value: { } name }
                    || value is not YamlScalarNode scalar || IsNull(scalar))
                {
                    continue;
                }

                values[name] = scalar.Value ?? string.Empty;
            }

            return new ProjectPluginSettings(values);
        });
    }

    /// <summary>
    /// Read-only compatibility fallback for projects that have not yet been rewritten by the new
    /// wizard. It is not used when plugin.yml exists and must never be written by the application.
    /// </summary>
    private static ProjectPluginSettings ReadLegacy(string path)
    {
        return Cached(path, text =>
        {
            using JsonDocument document = JsonDocument.Parse(text);
            // A JSON array or scalar root yields Empty; a malformed file surfaces as JsonException
            // and also becomes Empty.
            if (document.RootElement.ValueKind != JsonValueKind.Object)
            {
                return Empty;
            }

            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (JsonProperty property in document.RootElement.EnumerateObject())
            {
                switch (property.Value.ValueKind)
                {
                    case JsonValueKind.String:
                        values[property.Name] = property.Value.GetString() ?? string.Empty;
                        break;
                    // Numbers and booleans keep their raw JSON text, e.g. true stays "true" and
                    // 1.50 stays "1.50"; null, objects and arrays are dropped.
                    case JsonValueKind.Number
                        or JsonValueKind.True or JsonValueKind.False:
                        values[property.Name] = property.Value.GetRawText();
                        break;
                }
            }

            return new ProjectPluginSettings(values);
        });
    }

    /// <summary>
    /// Applies YAML null semantics: only <c>Style.Plain</c> nodes qualify, and their literal text must be a
    /// null token. A quoted empty string is therefore not treated as null.
    /// </summary>
    private static bool IsNull(YamlScalarNode node)
    {
        // Quoted "null" or '' has a non-plain style and stays a real value.
        return node.Style == ScalarStyle.Plain
               && node.Value is null or "" or "~" or "null" or "Null" or "NULL";
    }

    private readonly record struct FileStamp(DateTime LastWriteUtc, long Length);

    private static ProjectPluginSettings Cached(string path, Func<string, ProjectPluginSettings> parse)
    {
        try
        {
            FileInfo file = new FileInfo(path);
            if (!file.Exists)
            {
                return null;
            }

            FileStamp stamp = new FileStamp(file.LastWriteTimeUtc, file.Length);
            // Checked and stored without locking; two threads may both parse the same file, and
            // the last write wins.
            if (Cache.TryGetValue(path, out (FileStamp Stamp, ProjectPluginSettings Settings) cached)
                && cached.Stamp == stamp)
            {
                return cached.Settings;
            }

            ProjectPluginSettings parsed;
            try
            {
                parsed = parse(File.ReadAllText(path));
            }
            catch (Exception exception) when (
                exception is YamlException or JsonException)
            {
                // Parse errors are cached too, so a broken file is not re-parsed until its stamp
                // changes.
                parsed = Empty;
            }

            Cache[path] = (stamp, parsed);
            return parsed;
        }
        catch (Exception exception) when (exception is IOException
            or UnauthorizedAccessException or System.Security.SecurityException)
        {
            // IO and permission errors are not cached, so the next call tries the file again.
            return Empty;
        }
    }
}
