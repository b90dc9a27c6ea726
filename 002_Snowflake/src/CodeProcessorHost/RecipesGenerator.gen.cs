/*
 * Resolves Snowflake database and schema names for a workspace by checking, in order, a primary
 * environment variable, an alias variable, a key from a workspace configuration file and a
 * built-in default. ConfigFileLoader finds the workspace by walking from a start directory up
 * through its parents to the first directory holding any of three marker files. It then reads the
 * YAML plugin file, and reads the JSON session file only when the plugin load returns null. Parsed
 * files are kept in a process-wide cache keyed by path and rechecked by last write time and
 * length, so a file is reread only after it changes. NamingDefaults and ConfigValues locate the
 * workspace again on every lookup; the remaining classes are plain holders with required
 * properties and getter/setter pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CodeProcessorHost
{
    /// <summary>
    /// Label, Description and Title are required, so an object initializer must set them; weight,
    /// timestamp and Node may stay at their defaults (0, DateTime.MinValue, null).
    /// </summary>
    public class AssessmentRecord
    {
        private double weight;
        private DateTime timestamp;

        public required string Label { get; set; }

        public required string Description { get; set; }

        public double GetWeight() => weight;

        public void SetWeight(double value) { weight = value; }

        public required string Title { get; set; }

        public DateTime GetTimestamp() => timestamp;

        public void SetTimestamp(DateTime value) { timestamp = value; }

        public NodeHolder? Node { get; set; }
    }

    /// <summary>
    /// Tree node whose children list starts empty; GetChildren returns that same list, so adding to
    /// the result changes this node, while SetChildren replaces the list outright.
    /// </summary>
    public class ObjectNode
    {
        private double score;
        private NodeKind kind;
        private List<ObjectNode> children = new List<ObjectNode>();

        public required string Name { get; set; }

        public double GetScore() => score;

        public void SetScore(double value) { score = value; }

        public NodeKind GetKind() => kind;

        public void SetKind(NodeKind value) { kind = value; }

        public required string Identifier { get; set; }

        public List<ObjectNode> GetChildren() => children;

        public void SetChildren(List<ObjectNode> value) { children = value; }
    }

    /// <summary>
    /// Holds an optional ObjectNode reference, which stays null until SetTarget is called.
    /// </summary>
    public class NodeHolder
    {
        private ObjectNode? target;

        public ObjectNode? GetTarget() => target;

        public void SetTarget(ObjectNode? value) { target = value; }
    }

    /// <summary>
    /// Code, Region and Endpoint must be set in the object initializer; Options may be left null.
    /// </summary>
    public class ExtractionOptions
    {

        public required string Code { get; set; }

        public required string Region { get; set; }

        public required string Endpoint { get; set; }

        public Dictionary<string, string>? Options { get; set; }
    }

    /// <summary>
    /// Only IsEnabled is required; the attempt count, label and hint are nullable and stay null
    /// until set.
    /// </summary>
    public class RetryPolicy
    {
        private int? maxAttempts;
        private string? label;
        private string? hint;

        public required bool IsEnabled { get; set; }

        public int? GetMaxAttempts() => maxAttempts;

        public void SetMaxAttempts(int? value) { maxAttempts = value; }

        public string? GetLabel() => label;

        public void SetLabel(string? value) { label = value; }

        public string? GetHint() => hint;

        public void SetHint(string? value) { hint = value; }
    }

    public static class ConfigValues
    {
        /// <summary>
        /// Returns the trimmed value, or null when no workspace is found, the key is missing or its
        /// value is blank.
        /// </summary>
        public static string? LookupSetting(string startDirectory, string key) =>
        ConfigFileLoader.Locate(startDirectory).GetValue(key);
    }

    /// <summary>
    /// helpers for the plugin configuration file (<c>.scai/config/plugin.yml</c>) and for the
    /// SnowConvert AI session configuration file (<c>.scai/.session-config.json</c>).
    /// </summary>
    internal sealed class ConfigFileLoader
    {
        /// <summary>Workspace-relative path of the plugin configuration file.</summary>
        internal const string PluginConfigPath = ".scai/config/plugin.yml";
        /// <summary>Workspace-relative path of the SnowConvert AI session configuration file.</summary>
        internal const string SessionConfigPath = ".scai/.session-config.json";
        /// <summary>Workspace-relative path of the project configuration file.</summary>
        internal const string ProjectConfigPath = ".scai/config/project.yml";
        /// <summary>
        /// Entries from a single parsed file; the constructor is private, so instances come only
        /// from the two parsers or from the shared Empty.
        /// </summary>
        private readonly IReadOnlyDictionary<string, string> values;
        private ConfigFileLoader(IReadOnlyDictionary<string, string> entries) { values = entries; }
        /// <summary>
        /// Returns the value recorded for <paramref name="key"/>, or <see langword="null"
        /// /> when the key is absent or its value is empty.
        /// </summary>
        public string? GetValue(string key)
        {
            string? value;
            // Values are trimmed before they are returned, so "  MYDB " yields "MYDB" and a
            // whitespace-only value counts as absent.
            return values.TryGetValue(key, out value) && value.Trim() is { Length: > 0 } trimmed ? trimmed : null;
        }
        // returns:  the configuration for the workspace that contains
        // or is contained in the specified directory, or an empty configuration when none exists.
        public static ConfigFileLoader Locate(string startDirectory)
        {
            // Walks upward from the start directory and stops at the first directory holding any
            // marker file, even when nothing useful loads there; directories above it are not
            // consulted.
            for (
                var directory = TryGetDirectory(startDirectory);
                directory is not null;
                directory = directory.Parent)
            {
                var pluginPath = Path.Combine(directory.FullName, PluginConfigPath);
                var sessionPath = Path.Combine(directory.FullName, SessionConfigPath);

                // A directory with only project.yml still ends the search; both loaders then
                // return null for their missing files, which gives Empty.
                if (File.Exists(pluginPath) || File.Exists(sessionPath) || File.Exists(Path.Combine(directory.FullName, ProjectConfigPath)))
                {
                    // The plugin file takes precedence; the session file is read only when the
                    // plugin load returns null (file absent or blank, no document, or a null
                    // root). A malformed or non-mapping plugin file gives Empty, which also ends
                    // the chain.
                    return LoadPluginConfig(pluginPath) ?? LoadSessionConfig(sessionPath) ?? Empty;
                }
            }

            return Empty;
        }
        /// <summary>
        /// Shared empty configuration returned for the not-found, non-mapping and failure cases.
        /// </summary>
        private static readonly ConfigFileLoader Empty = new ConfigFileLoader(new Dictionary<string, string>());

        private static DirectoryInfo? TryGetDirectory(string path)
        {
            // Blank input gives null, so Locate returns Empty without touching the file system.
            if (string.IsNullOrWhiteSpace(path)) { return null; }
            // Relative paths resolve against the process current directory, and the directory need
            // not exist because the loop still walks its parents; a malformed or inaccessible path
            // gives null instead of throwing.
            try { return new DirectoryInfo(Path.GetFullPath(path)); } catch (Exception error) when (error is ArgumentException or IOException or NotSupportedException or System.Security.SecurityException) { return null; }
        }

        private static ConfigFileLoader? LoadPluginConfig(string path) => Load(path, ParseYamlConfig);

        private static ConfigFileLoader? LoadSessionConfig(string path) => Load(path, ParseJsonConfig);

        /// <summary>
        /// Only unquoted scalars count, so a quoted 'null' or "" stays a real string value.
        /// </summary>
        private static bool IsNullScalar(YamlDotNet.RepresentationModel.YamlScalarNode node) =>
        node.Style is YamlDotNet.Core.ScalarStyle.Plain
        && node.Value is null or "" or "~" or "null" or "Null" or "NULL";// synonyms for null.

        /// <summary>
        /// Shared across threads and calls, keyed by full path with ordinal comparison; it also
        /// stores null results, so a blank file is not reread until it changes.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, (FileStamp, ConfigFileLoader?)> Cache = new(StringComparer.Ordinal);

        private static ConfigFileLoader? Load(string path, Func<string, ConfigFileLoader?> parse)
        {
            try
            {
                var file = new FileInfo(path);
                if (!file.Exists)
                {
                    return null;
                }

                // Write time plus length show that a file changed without reading its contents.
                var stamp = new FileStamp(file.LastWriteTimeUtc, file.Length);

                // A hit returns the earlier result unchanged, including a null result or the Empty
                // stored for a parse error.
                if (Cache.TryGetValue(path, out var cached) && cached.Item1 == stamp)
                {
                    return cached.Item2;
                }

                ConfigFileLoader? loaded;
                try
                {
                    loaded = parse(File.ReadAllText(path));
                }
                catch (Exception parseError) when (parseError is YamlDotNet.Core.YamlException or System.Text.Json.JsonException)
                {
                    // Malformed text is cached as Empty, so parsing is not retried until the
                    // file's stamp changes.
                    loaded = Empty;
                }

                Cache[path] = (stamp, loaded);
                return loaded;
            }
            catch (Exception ioError) when (ioError is IOException or UnauthorizedAccessException or System.Security.SecurityException)
            {
                // File-system failures give Empty without caching it, so the next call tries the
                // read again; Empty also stops Locate from falling back to the session file.
                return Empty;
            }
        }

        // returns: the configuration, or an Empty configuration when the file holds no mapping;
        // throws: yamlexception when the text is not valid yaml, including invalid
        // characters, malformed scalars and duplicate keys.
        private static ConfigFileLoader? ParseYamlConfig(string text)
        {
            // Blank text yields null rather than Empty, which lets Locate fall back to the session
            // file.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var stream = new YamlDotNet.RepresentationModel.YamlStream();
            stream.Load(new StringReader(text));
            // An empty stream, or a root that is a plain null scalar such as a file holding only
            // '~', is handled like a blank file.
            if (stream.Documents.Count == 0 || stream.Documents[0].RootNode is YamlDotNet.RepresentationModel.YamlScalarNode rootScalar && IsNullScalar(rootScalar))
            {
                return null;
            }
            var entries = new Dictionary<string, string>(StringComparer.Ordinal);

            // Any other root, such as a sequence or a non-null scalar, yields Empty, which stops
            // the fallback to the session file.
            if (stream.Documents[0].RootNode is not YamlDotNet.RepresentationModel.YamlMappingNode mapping) { return Empty; }

            // Only top-level scalar keys with non-null scalar values are kept; nested mappings and
            // sequences are skipped, so 'a: {b: 1}' adds nothing.
            foreach (var (keyNode, valueNode) in mapping.Children)
            {
                if (keyNode is YamlDotNet.RepresentationModel.YamlScalarNode keyScalar
                    && keyScalar.Value is { } key
                    && valueNode is YamlDotNet.RepresentationModel.YamlScalarNode valueScalar
                    && !IsNullScalar(valueScalar))// store only when not null.
                {
                    // A quoted empty value is stored as an empty string, which GetValue then
                    // reports as absent.
                    entries[key] = valueScalar.Value ?? string.Empty;
                }
            }

            return new ConfigFileLoader(entries);
        }

        // returns:  the configuration, or an Empty configuration when the file holds no object;
        // throws: jsonexception when the text is not valid json.
        private static ConfigFileLoader? ParseJsonConfig(string text)
        {
            // Parse errors propagate to Load, which caches Empty for the file.
            using var document = System.Text.Json.JsonDocument.Parse(text);

            // A top-level array or scalar yields Empty.
            if (document.RootElement.ValueKind is not System.Text.Json.JsonValueKind.Object)
            {
                return Empty;
            }

            var entries = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var property in document.RootElement.EnumerateObject())
            {
                // Strings are stored unquoted, and numbers and booleans as their raw JSON text (42
                // becomes "42", true becomes "true"); null, objects and arrays are skipped, and a
                // repeated property name overwrites the earlier value.
                switch (property.Value.ValueKind)
                {
                    case System.Text.Json.JsonValueKind.String:
                        entries[property.Name] = property.Value.GetString() ?? string.Empty;
                        break;
                    case System.Text.Json.JsonValueKind.Number:
                    case System.Text.Json.JsonValueKind.True:
                    case System.Text.Json.JsonValueKind.False:
                        entries[property.Name] = property.Value.GetRawText();
                        break;
                    default:
                        break;
                }
            }

            return new ConfigFileLoader(entries);
        }

        /// <summary>
        /// Two stamps are equal only when both the UTC write time and the byte length match.
        /// </summary>
        private struct FileStamp : IEquatable<FileStamp>
        {
            private DateTime writeTime;
            private long length;
            public FileStamp(DateTime writeTime, long length) { this.writeTime = writeTime; this.length = length; }
            public DateTime GetWriteTime() => writeTime;
            public void SetWriteTime(DateTime value) { writeTime = value; }
            public long GetLength() => length;
            public void SetLength(long value) { length = value; }
            /// <summary>
            /// Produces text of the form FileStamp{LastWriteTimeUtc = ..., Length = ... }, with a
            /// space before the closing brace because AppendMembers returns true.
            /// </summary>
            public override string ToString() { var builder = new StringBuilder(); builder.Append(nameof(FileStamp)); builder.Append("{"); if (AppendMembers(builder)) { builder.Append(' '); } builder.Append("}"); return builder.ToString(); }
            private bool AppendMembers(StringBuilder builder) { builder.Append("LastWriteTimeUtc = "); builder.Append(GetWriteTime().ToString()); builder.Append(", Length = "); builder.Append(GetLength().ToString()); return true; }
            public static bool operator !=(FileStamp left, FileStamp right) => !(left == right);
            public static bool operator ==(FileStamp left, FileStamp right) => left.Equals(right);
            public override int GetHashCode()
            {
                int hash = 0;
                hash = EqualityComparer<DateTime>.Default.GetHashCode(writeTime);
                // Integer arithmetic wraps on overflow in the default unchecked context; because
                // both fields feed the hash, equal stamps get equal hashes.
                hash = hash * -1521134295 + EqualityComparer<long>.Default.GetHashCode(length);
                return hash;
            }
            public override bool Equals(object? obj) => obj is FileStamp other && Equals(other);
            public bool Equals(FileStamp other) => EqualityComparer<DateTime>.Default.Equals(writeTime, other.writeTime) && EqualityComparer<long>.Default.Equals(length, other.length);
            public void Decompose(out DateTime writeTime, out long length) { writeTime = GetWriteTime(); length = GetLength(); }
        }
    }

    /// <summary>
    /// the names of the keys of <c>plugin.yml</c>, the environment variables used to
    /// override them, and their default values.
    /// </summary>
    public static class NamingDefaults
    {
        /// <summary>
        /// The unprefixed values (SNOWCONVERT_AI, DATA_MIGRATION, DATA_VALIDATION, COMMON, TEMP)
        /// serve as defaults; the CUSTOM_SNOWCONVERT_* names are the primary environment variables,
        /// and the matching CUSTOM_SNOWFLAKE_* names are their aliases.
        /// </summary>
        public const string CustomDatabaseVariable = "CUSTOM_SNOWCONVERT_DATABASE";
        public const string SnowConvertAiVariable = "SNOWCONVERT_AI";
        public const string DataMigrationVariable = "DATA_MIGRATION";
        public const string DataValidationVariable = "DATA_VALIDATION";
        public const string CommonVariable = "COMMON";
        public const string TempVariable = "TEMP";
        public const string SchemaMigrationFramework = "SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK";
        public const string SchemaMigrationFrameworkIceberg = "SCHEMA_MIGRATION_DATA_MIGRATION_VALIDATION_FRAMEWORK_ICEBERG";
        public const string CustomMetadataDatabase = "CUSTOM_SNOWFLAKE_DATABASE_FOR_METADATA";
        public const string CustomDataMigrationSchema = "CUSTOM_SNOWCONVERT_DATA_MIGRATION_SCHEMA";
        public const string CustomDataValidationSchema = "CUSTOM_SNOWCONVERT_DATA_VALIDATION_SCHEMA";
        public const string CustomCommonSchema = "CUSTOM_SNOWCONVERT_COMMON_SCHEMA";
        public const string CustomTempSchema = "CUSTOM_SNOWCONVERT_TEMP_SCHEMA";
        public const string CustomDataMigrationMetadataSchema = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_DATA_MIGRATION_METADATA";
        public const string CustomDataValidationMetadataSchema = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_DATA_VALIDATION_METADATA";
        public const string CustomCommonMetadataSchema = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_COMMON_METADATA";
        public const string CustomTempMetadataSchema = "CUSTOM_SNOWFLAKE_SCHEMA_FOR_TEMP_METADATA";
        /// <summary>
        /// Keys read from the workspace configuration file; database_prefix is used only when
        /// metadata_database is absent.
        /// </summary>
        public const string MetadataDatabaseKey = "metadata_database";
        public const string MetadataMigrationSchemaKey = "metadata_migration_schema";
        public const string MetadataValidationSchemaKey = "metadata_validation_schema";
        public const string MetadataCommonSchemaKey = "metadata_common_schema";
        public const string MetadataTempSchemaKey = "metadata_temp_schema";
        public const string DatabasePrefixKey = "database_prefix";
        private const int MaxIdentifierLength = 64;
        /// <summary>
        /// NormalizeIdentifier caps a prefix at 64 characters, so within ResolveFromDirectory
        /// ApplyPrefix always has at least 191 characters left for the name.
        /// </summary>
        private const int MaxPrefixedLength = 255;
        public static string ResolveDefaultRoot() => ResolveFromDirectory(Environment.CurrentDirectory);

        /// <summary>
        /// Resolves the data-migration schema setting: CUSTOM_SNOWCONVERT_DATA_MIGRATION_SCHEMA,
        /// then its alias, then the metadata_migration_schema key, then DATA_MIGRATION.
        /// </summary>
        public static string ResolveDatabaseName() =>
        ResolveSetting(CustomDataMigrationSchema, CustomDataMigrationMetadataSchema, MetadataMigrationSchemaKey, DataMigrationVariable, Environment.CurrentDirectory);

        /// <summary>
        /// Resolves the data-validation schema setting, falling back to DATA_VALIDATION.
        /// </summary>
        public static string ResolveSchemaName() =>
        ResolveSetting(CustomDataValidationSchema, CustomDataValidationMetadataSchema, MetadataValidationSchemaKey, DataValidationVariable, Environment.CurrentDirectory);

        /// <summary>
        /// Resolves the common schema setting, falling back to COMMON.
        /// </summary>
        public static string ResolveMigrationSchema() =>
        ResolveSetting(CustomCommonSchema, CustomCommonMetadataSchema, MetadataCommonSchemaKey, CommonVariable, Environment.CurrentDirectory);

        /// <summary>
        /// Resolves the temp schema setting, falling back to TEMP.
        /// </summary>
        public static string ResolveValidationSchema() =>
        ResolveSetting(CustomTempSchema, CustomTempMetadataSchema, MetadataTempSchemaKey, TempVariable, Environment.CurrentDirectory);

        /// <summary>
        /// Builds a new dictionary on each call, reading the environment again and locating the
        /// workspace again for every entry; its keys are the CUSTOM_SNOWFLAKE_* alias names.
        /// </summary>
        public static IReadOnlyDictionary<string, string> GetDefaultSettings() => new Dictionary<string, string>
        {
            [CustomMetadataDatabase] = ResolveDefaultRoot(),
            [CustomDataMigrationMetadataSchema] = ResolveDatabaseName(),
            [CustomDataValidationMetadataSchema] = ResolveSchemaName(),
            [CustomCommonMetadataSchema] = ResolveMigrationSchema(),
            [CustomTempMetadataSchema] = ResolveValidationSchema(),
        };

        /// <summary>
        /// Checks CUSTOM_SNOWCONVERT_DATABASE, then its alias, then metadata_database from the
        /// config file, and only then builds a prefixed default. Example: a database_prefix of '
        /// dev_ ' normalizes to DEV_ and gives DEV_SNOWCONVERT_AI, while an invalid prefix such as
        /// 'my-db' gives plain SNOWCONVERT_AI.
        /// </summary>
        internal static string ResolveFromDirectory(string startDirectory)
        {
            if (ReadEnvironment(CustomDatabaseVariable, CustomMetadataDatabase) is { } fromEnvironment) { return fromEnvironment; }

            var config = ConfigFileLoader.Locate(startDirectory);

            if (config.GetValue(MetadataDatabaseKey) is { } fromConfig) { return fromConfig; }

            // The literal key has the same text as DatabasePrefixKey.
            return ApplyPrefix(NormalizeIdentifier(config.GetValue("database_prefix")), SnowConvertAiVariable);

        }

        /// <summary>
        /// Config values come back trimmed, but environment values and the default come back
        /// unchanged; a blank config value falls through to the default.
        /// </summary>
        internal static string ResolveSetting(string variable, string aliasVariable, string key, string defaultValue, string startDirectory) =>
        ReadEnvironment(variable, aliasVariable) ?? ConfigFileLoader.Locate(startDirectory).GetValue(key) ?? defaultValue;

        /// <summary>
        /// Only the length is checked, so a value of a single space counts as set and is returned
        /// untrimmed.
        /// </summary>
        private static string? ReadEnvironment(string variable, string aliasVariable) =>
        // FIRST: environment variable can be the empty string, so it is taken only when non-empty;
        Environment.GetEnvironmentVariable(variable) is { Length: > 0 } value ? value
        :
        // then the alias, by the same rule.
        Environment.GetEnvironmentVariable(aliasVariable) is { Length: > 0 } aliasValue ? aliasValue
        :
        null;
        // a valid identifier: letters, digits and underscores; non-empty and no longer than 64 characters.
        internal static string? NormalizeIdentifier(string? text)
        {
            // Null becomes an empty string and fails the check; input is trimmed and upper-cased
            // first, so ' _abc1 ' becomes _ABC1, while '1abc' or 'a-b' gives null.
            var candidate = (text ?? string.Empty).Trim().ToUpperInvariant();

            // IsAsciiLetter and IsAsciiLetterOrDigit reject non-ASCII letters, such as accented
            // ones.
            bool isValid = candidate.Length is > 0 and <= MaxIdentifierLength && (char.IsAsciiLetter(candidate[0]) || candidate[0] is '_') && candidate.All(c => char.IsAsciiLetterOrDigit(c) || c is '_');

            return isValid ? candidate : null;
        }

        // the resulting string is at most 255 characters; the original string is trimmed and capped accordingly.
        internal static string ApplyPrefix(string? prefix, string name)
        {
            name = name.Trim();
            // With no prefix, or with a name that already starts with the prefix in any case, the
            // trimmed name is returned as is, so prefix DEV_ and name dev_x give dev_x rather than
            // DEV_dev_x.
            if (string.IsNullOrEmpty(prefix) || name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                return name;
            }
            // With a 10-character prefix and a 300-character name, 245 characters of the name are
            // kept, for 255 in total; Math.Max keeps the slice length from going negative.
            var available = Math.Max(0, MaxPrefixedLength - prefix.Length);
            return prefix + (name.Length > available ? name[..available] : name);
        }
    }
}
