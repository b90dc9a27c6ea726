/*
 * Splits an ordered list of deployment objects into database groups and works out the database
 * each group deploys to. ResolveAsync reads every object's file first. For a non-Source target
 * with no bindings it returns one default group. Otherwise it keys each entry with ResolveGroupKey
 * and maps each key with ResolveTarget. Every binding lookup goes through Bound, which matches
 * keys case-insensitively and treats blank values as unbound.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using static Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models.CodeDeploymentOptions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// The single authority for which <c>DatabaseContext</c> group a deployment entry runs in.
/// A file's own database declaration wins: Snowflake <c>&lt;% database_name %&gt;</c> or source
/// <c>${...}</c>. Otherwise a database object groups under its own name, and a manifest database
/// is canonicalized through the target database bindings.
/// </summary>
public static class DatabaseGroupResolver
{
    /// <summary>
    /// Entries keep their input order. Content is null when the file did not exist at read time.
    /// </summary>
    public sealed record Group(
        string GroupKey,
        string ResolvedTarget,
        IReadOnlyList<(CodeDeploymentOptions.CodeDeploymentObject Object, string? Content)> Entries);

    /// <summary>"" — the unresolved default group: it takes the pipeline default database.</summary>
    public const string DefaultGroupKey = "";

    public const string AimDatabaseToken = "AIM_DB";

    /// <summary>
    /// Captures the text inside the first ${...} of a file, e.g. "${SALES_DB}" gives "SALES_DB";
    /// later matches are ignored.
    /// </summary>
    static readonly Regex SourceTokenPattern = new(@"\$\{([^}]+)\}", RegexOptions.Compiled);
    static readonly Regex SnowflakeTokenPattern = new(@"<%([^%>]+)%>", RegexOptions.Compiled);

    public static async Task<IReadOnlyList<Group>> ResolveAsync(
        IReadOnlyList<CodeDeploymentObject> orderedObjects,
        DeployTarget target,
        IReadOnlyDictionary<string, string>? bindings,
        string defaultDatabase,
        string? aimDefaultDatabase = null)
    {
        // Files are read one after another, so entries stay in orderedObjects order.
        var entries = new List<(CodeDeploymentObject Object, string? Content)>(orderedObjects.Count);
        foreach (var obj in orderedObjects)
        {
            // A missing file yields null content, so ResolveGroupKey skips token matching for that
            // object.
            var content = File.Exists(obj.FilePath)
                ? await File.ReadAllTextAsync(obj.FilePath)
                : null;
            entries.Add((obj, content));
        }

        var usesProjectBindings = bindings is { Count: > 0 };
        // Without bindings, a non-Source target skips per-file grouping, and every entry runs
        // against defaultDatabase.
        if (target != DeployTarget.Source && !usesProjectBindings)
        {
            return
            [
                new Group(DefaultGroupKey, defaultDatabase, entries)
            ];
        }

        // Example: a Source target with file contents "${A}", "${B}", "${A}" yields group "A" with
        // two entries and then group "B", because GroupBy keeps first-seen order.
        return entries
            .Select(e => (e.Object, e.Content, GroupKey: ResolveGroupKey(e.Object, e.Content, target, defaultDatabase)))
            .GroupBy(x => x.GroupKey)
            .Select(g => new Group(
                g.Key,
                ResolveTarget(g.Key, target, bindings, defaultDatabase, aimDefaultDatabase ?? defaultDatabase),
                g.Select(x => (x.Object, x.Content)).ToList()))
            .ToList();
    }

    static string ResolveGroupKey(
        CodeDeploymentObject obj,
        string? content,
        DeployTarget target,
        string defaultDatabase)
    {
        // Source files declare their database as ${...}; any other target looks for <%...%>.
        var pattern = target == DeployTarget.Source ? SourceTokenPattern : SnowflakeTokenPattern;
        var match = content == null ? null : pattern.Match(content);
        if (match is { Success: true })
        {
            return match.Groups[1].Value;
        }

        // Precedence: the file's token first, then a database object's own name, then the object's
        // Database property.
        if (obj.Type == TopLevelObjectType.Database)
        {
            return obj.Name;
        }

        // With a Source target and a non-blank default, untokenized objects join the default group
        // even when obj.Database is set.
        if (string.IsNullOrWhiteSpace(obj.Database)
            || target == DeployTarget.Source && !string.IsNullOrWhiteSpace(defaultDatabase))
        {
            return DefaultGroupKey;
        }

        // Aliases of one database become one canonical key; names without a canonical form are
        // used as given.
        return TargetDatabaseBindingResolver.TryGetCanonical(obj.Database!, out var canonical)
            ? canonical!
            : obj.Database!;
    }

    public static string? ResolveAimDatabase(
        DeployTarget target,
        IReadOnlyDictionary<string, string>? bindings,
        string defaultDatabase)
    {
        // An empty but non-null bindings dictionary still goes on to AimDatabase.
        if (target != DeployTarget.Snowflake || bindings == null)
        {
            return null;
        }

        return AimDatabase(bindings, defaultDatabase);
    }

    /// <summary>
    /// Order: an explicit AIM_DB binding, then the selected database, then the package catalog if
    /// exactly one exists. Example: {X: "DB1", Y: "db1"} with no selection returns "DB1"; {X:
    /// "DB1", Y: "DB2"} returns null.
    /// </summary>
    public static string? AimDatabase(IReadOnlyDictionary<string, string> bindings, string? selectedDatabase)
    {
        var explicitAim = Bound(bindings, AimDatabaseToken);
        if (explicitAim != null)
        {
            return explicitAim;
        }

        var selected = SelectedCatalog(bindings, selectedDatabase);
        if (selected != null)
        {
            return selected;
        }

        var catalogs = PackageCatalogs(bindings);
        return catalogs.Count == 1 ? catalogs[0] : null;
    }

    public static string? SelectedCatalog(
        IReadOnlyDictionary<string, string> bindings,
        string? selectedDatabase)
    {
        if (string.IsNullOrWhiteSpace(selectedDatabase))
        {
            return null;
        }

        var selected = selectedDatabase.Trim();
        // An unbound selection is returned trimmed, so any non-blank selection yields a value.
        return Bound(bindings, selected) ?? selected;
    }

    public static IReadOnlyList<string> PackageCatalogs(IReadOnlyDictionary<string, string>? bindings)
    {
        if (bindings is not { Count: > 0 })
        {
            return [];
        }

        // Deduplication ignores case and keeps the first spelling seen.
        return bindings
            .Where(pair => !string.Equals(pair.Key, AimDatabaseToken, StringComparison.OrdinalIgnoreCase))
            .Select(pair => pair.Value)
            .Where(value => !string.IsNullOrWhiteSpace(value))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public static string? Bound(IReadOnlyDictionary<string, string>? bindings, string key)
    {
        if (bindings == null || string.IsNullOrWhiteSpace(key))
        {
            return null;
        }

        // A linear scan makes matching case-insensitive whatever comparer the dictionary uses; the
        // first matching key wins.
        foreach (var (boundKey, boundValue) in bindings)
        {
            if (string.Equals(boundKey, key, StringComparison.OrdinalIgnoreCase))
            {
                return string.IsNullOrWhiteSpace(boundValue) ? null : boundValue;
            }
        }

        return null;
    }

    static string ResolveTarget(
        string groupKey,
        DeployTarget target,
        IReadOnlyDictionary<string, string>? bindings,
        string defaultDatabase,
        string aimDefaultDatabase)
    {
        if (groupKey == DefaultGroupKey)
        {
            return ResolveDefaultTarget(bindings, defaultDatabase);
        }

        // When no AIM database resolves, an AIM_DB group falls through to the ordinary binding
        // lookup.
        if (string.Equals(groupKey, AimDatabaseToken, StringComparison.OrdinalIgnoreCase)
            && ResolveAimDatabase(target, bindings, aimDefaultDatabase) is { } aim)
        {
            return aim;
        }

        return Bound(bindings, groupKey) ?? groupKey;
    }

    static string ResolveDefaultTarget(
        IReadOnlyDictionary<string, string>? bindings,
        string defaultDatabase)
    {
        // Example: bindings {SRC: "TGT"} with default "SRC" gives "TGT". Default "OTHER" with
        // "TGT" as the only distinct target also gives "TGT", and with two distinct targets it
        // gives "OTHER".
        var mapped = Bound(bindings, defaultDatabase);
        if (mapped != null)
        {
            return mapped;
        }

        var distinctTargets = PackageCatalogs(bindings);
        return distinctTargets.Count == 1 ? distinctTargets[0] : defaultDatabase;
    }
}
