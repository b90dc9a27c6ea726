/*
 * Loads the platform manifests lazily and serves every view from one loaded snapshot. The
 * constructor only captures the directory. The first read of All, WithConnection, RunPlatforms or
 * TryGet triggers Load, which scans folders in ordinal order, accepts snake_case or camelCase
 * keys, fills in defaults and records which platforms are runnable. WithConnection and
 * RunPlatforms build a new list from that snapshot on every call.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// The ETL platform manifests shipped with the application: one folder per platform under the
/// platform registry (<c>etl_platforms</c> next to the application by default), named like the
/// platform and holding its <c>manifest.json</c>. A manifest gives <c>name</c>,
/// <c>display_name</c>, <c>unit_noun</c>, <c>source_types</c>, <c>config_key</c>, its connection
/// fields (<c>connection_fields</c>, or <c>connection.fields</c>), each with <c>key</c>,
/// <c>description</c>, <c>required</c>, <c>secret</c> and <c>type</c>, optionally
/// <c>runs_any_platform</c>, and, for platforms a run can dispatch to, <c>exec.run</c>.
/// Manifests are read once; a folder whose name is not a valid registry name, or whose manifest
/// cannot be read, is left out.
/// </summary>
public sealed class EtlPlatformCatalog : IEtlPlatformCatalog
{
    public const string ManifestFileName = "manifest.json";
    public const string DefaultRegistryDirectoryName = "etl_platforms";

    /// <summary>
    /// Lazy&lt;T&gt; built from a factory is thread-safe by default, so concurrent first readers
    /// share a single Load.
    /// </summary>
    private readonly Lazy<Loaded> loaded;

    public EtlPlatformCatalog()
        : this(Path.Combine(AppContext.BaseDirectory, DefaultRegistryDirectoryName))
    {
    }

    public EtlPlatformCatalog(string registryDirectory)
    {
        // Nothing is read here, so a registry created after construction but before first use is
        // still picked up.
        loaded = new Lazy<Loaded>(() => Load(registryDirectory));
    }

    public IReadOnlyList<EtlPlatformManifest> All => loaded.Value.All;

    /// <summary>
    /// A manifest counts only if its schema has at least one field; Fields returns an empty list
    /// otherwise, so such manifests drop out.
    /// </summary>
    public IReadOnlyList<EtlPlatformManifest> WithConnection =>
        loaded.Value.All.Where(manifest => manifest.Connection is { Fields.Count: > 0 }).ToList();

    /// <summary>
    /// Filters All rather than enumerating the set, so folder order is kept. The set ignores case,
    /// so "ssis" matches "SSIS".
    /// </summary>
    public IReadOnlyList<EtlPlatformManifest> RunPlatforms =>
        loaded.Value.All.Where(manifest => loaded.Value.Runnable.Contains(manifest.Name)).ToList();

    public bool TryGet(string name, [NotNullWhen(true)] out EtlPlatformManifest? manifest)
    {
        // The name is trimmed and compared ignoring case, and a blank name returns false. If two
        // manifests share a name, the first in folder order wins.
        manifest = string.IsNullOrWhiteSpace(name)
            ? null
            : loaded.Value.All.FirstOrDefault(candidate => string.Equals(candidate.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
        return manifest is not null;
    }

    private sealed record Loaded(IReadOnlyList<EtlPlatformManifest> All, IReadOnlySet<string> Runnable);

    private static Loaded Load(string registryDirectory)
    {
        var manifests = new List<EtlPlatformManifest>();
        var runnable = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // A missing registry directory gives an empty catalog instead of an error.
        if (!Directory.Exists(registryDirectory))
        {
            return new Loaded(manifests, runnable);
        }

        // Ordinal order keeps the list stable across file systems; for example, "Zeta" sorts
        // before "alpha".
        foreach (var directory in Directory.EnumerateDirectories(registryDirectory).Order(StringComparer.Ordinal))
        {
            var folderName = Path.GetFileName(directory);
            var manifestPath = Path.Combine(directory, ManifestFileName);
            // The folder name is checked before the manifest is opened, so an invalid folder is
            // skipped even if its manifest names a valid platform.
            if (!EtlPlatformManifest.IsValidName(folderName) || !File.Exists(manifestPath))
            {
                continue;
            }

            try
            {
                using var document = JsonDocument.Parse(File.ReadAllText(manifestPath));
                var root = document.RootElement;
                // A manifest's own name overrides the folder name and is validated again, since
                // the two may differ.
                var name = Text(root, "name") ?? folderName;
                if (!EtlPlatformManifest.IsValidName(name))
                {
                    continue;
                }

                // Defaults: the display name falls back to the name, the unit noun to "project",
                // the config key to the upper-cased name ("ssis" becomes "SSIS"), and
                // runs_any_platform to false.
                manifests.Add(new EtlPlatformManifest(
                    name,
                    Text(root, "display_name", "displayName") ?? name,
                    Text(root, "unit_noun", "unitNoun") ?? "project",
                    Strings(root, "source_types", "sourceTypes"),
                    Text(root, "config_key", "configKey") ?? name.ToUpperInvariant(),
                    new EtlConnectionSchema(Fields(root)),
                    Bool(root, "runs_any_platform", "runsAnyPlatform") ?? false));

                // Any run value that is not null counts, so "run": false or an empty string still
                // marks the platform runnable.
                if (root.TryGetProperty("exec", out var exec) && exec.ValueKind == JsonValueKind.Object
                    && exec.TryGetProperty("run", out var run) && run.ValueKind is not (JsonValueKind.Null or JsonValueKind.Undefined))
                {
                    runnable.Add(name);
                }
            }
            catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException or InvalidOperationException)
            {
                // An unreadable manifest leaves its platform out of the catalog.
            }
        }

        return new Loaded(manifests, runnable);
    }

    private static IReadOnlyList<EtlConnectionField> Fields(JsonElement root)
    {
        JsonElement fields;
        // If connection_fields is present it wins even when it is not an array, which then yields
        // no fields. Only when it is absent is connection.fields tried.
        if (!root.TryGetProperty("connection_fields", out fields)
            && !(root.TryGetProperty("connection", out var connection) && connection.ValueKind == JsonValueKind.Object
                 && connection.TryGetProperty("fields", out fields)))
        {
            return Array.Empty<EtlConnectionField>();
        }

        if (fields.ValueKind != JsonValueKind.Array)
        {
            return Array.Empty<EtlConnectionField>();
        }

        // Entries that are not objects or lack a non-blank string key are dropped. required
        // defaults to true and secret to false. type is trimmed and lower-cased, so " INT "
        // becomes Integer and unknown types become String.
        return fields.EnumerateArray()
            .Where(field => field.ValueKind == JsonValueKind.Object && Text(field, "key") is not null)
            .Select(field => new EtlConnectionField(
                Text(field, "key")!,
                Text(field, "description") ?? string.Empty,
                Bool(field, "required") ?? true,
                Bool(field, "secret") ?? false,
                Text(field, "type")?.Trim().ToLowerInvariant() switch
                {
                    "integer" or "int" => EtlConnectionFieldType.Integer,
                    "boolean" or "bool" => EtlConnectionFieldType.Boolean,
                    _ => EtlConnectionFieldType.String,
                }))
            .ToList();
    }

    /// <summary>
    /// Returns the first listed name with a non-blank string value. A display_name of "" with a
    /// displayName of "X" gives "X". The value itself is not trimmed.
    /// </summary>
    private static string? Text(JsonElement element, params string[] names) =>
        names.Select(name => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null)
            .FirstOrDefault(value => !string.IsNullOrWhiteSpace(value));

    private static bool? Bool(JsonElement element, params string[] names)
    {
        foreach (var name in names)
        {
            // Only JSON true or false count; a string "true" or a number is ignored and the next
            // name is tried.
            if (element.TryGetProperty(name, out var value) && value.ValueKind is JsonValueKind.True or JsonValueKind.False)
            {
                return value.GetBoolean();
            }
        }
        return null;
    }

    private static IReadOnlyList<string> Strings(JsonElement element, params string[] names)
    {
        foreach (var name in names)
        {
            // The first name that holds an array wins, even an empty one. Non-string items are
            // skipped, so ["a", 1] gives ["a"].
            if (element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Array)
            {
                return value.EnumerateArray()
                    .Where(item => item.ValueKind == JsonValueKind.String)
                    .Select(item => item.GetString()!)
                    .ToList();
            }
        }
        return Array.Empty<string>();
    }
}
