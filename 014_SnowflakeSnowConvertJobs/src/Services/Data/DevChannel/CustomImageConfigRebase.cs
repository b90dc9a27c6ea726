using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Rebases a custom image's OCI config (its <c>rootfs.json</c>) onto a newer base
/// app image by replaying the user's modifications, three-way style, against the
/// old base: <c>merged = newBase + (user − oldBase)</c>.
///
/// Pure JSON-in/JSON-out logic, kept separate from <see cref="CustomImageRebaser"/>
/// (registry, tar and manifest plumbing) so it stays easy to unit-test: add more
/// modification types and tests without touching that machinery.
///
/// Handled: the image layer arrays (rootfs.diff_ids and history), the merged
/// <c>config</c> object and the platform fields. Any other top-level field keeps
/// the user's value; the old base is only used to tell the user's edits apart
/// from noise.
/// </summary>
internal static class CustomImageConfigRebase
{
    private static readonly string[] PlatformKeys =
        ["architecture", "os", "os.version", "os.features", "variant"];

    private const string RootfsKey = "rootfs";
    private const string RootfsTypeKey = "type";
    private const string DiffIdsKey = "diff_ids";
    private const string HistoryKey = "history";
    private const string EnvKey = "Env";
    private const string LabelsKey = "Labels";

    /// <summary>
    /// Compose the rebased config. The user modifications are layered on top of the
    /// new base, so:
    ///
    /// <code>
    ///   merged = newBase + (user − oldBase)
    /// </code>
    ///
    /// In other words: take the new base, then re-apply only what the user changed
    /// relative to the image they started from. New base defaults win for anything
    /// the user did not touch, which is what injects newly added env and labels.
    /// </summary>
    public static JsonObject Compose(JsonObject oldBase, JsonObject newBase, JsonObject user)
    {
        // Start from the user's config so any field we do not explicitly handle is
        // preserved, then overwrite the parts we reason about below.
        JsonObject merged = (JsonObject)user.DeepClone();

        // Platform is not user-tunable: you only pick an image, not a CPU. So it
        // always comes from the new base, just like the rest of the defaults; a
        // field the new base lacks is removed.
        foreach (string key in PlatformKeys)
        {
            // A null here removes any platform field the user config carried over from the old
            // base.
            Set(merged, key, newBase[key]);
        }

        // Config fields are merged three-way against the old base. Env and Labels
        // are merged per entry; every other key keeps the user's value unless the
        // user left it as it was in the old base, in which case the new base wins.
        Set(
            merged,
            "config",
            MergeObject(
                oldBase["config"] as JsonObject,
                newBase["config"] as JsonObject,
                user["config"] as JsonObject));

        // Layer diff_ids rebase: the new base's layers first, followed by the layers
        // the user added on top of the old base.
        int baseDiffIdCount = DiffIds(oldBase).Count;
        // The user's extra layers are taken as whatever follows the old base's layer count.
        // Example: old base 3 ids, user 5, new base 4 gives 4 + 2 = 6 ids. StartsWithDiffIds tells
        // whether those first 3 user ids really are the old base's.
        merged[RootfsKey] = new JsonObject
        {
            [RootfsTypeKey] = "layers",
            [DiffIdsKey] = new JsonArray(DiffIds(newBase)
                .Concat(DiffIds(user).Skip(baseDiffIdCount))
                .Select(Clone)
                .ToArray())
        };

        // History rebasing, we will use similar recipes like diff_ids.
        int baseHistoryCount = History(oldBase).Count;
        // History uses the same count-based split as diff_ids. Empty-layer history entries count
        // here too, so the split point is the old base's history length, not its layer count.
        merged[HistoryKey] = new JsonArray(History(newBase)
            .Concat(History(user).Skip(baseHistoryCount))
            .Select(Clone)
            .ToArray());

        return merged;
    }

    /// <summary>
    /// Does the user config still carry every diff id of <paramref name="baseConfig"/>,
    /// in order? Then the user's layers were built on it and appending the new ones
    /// is a rebase instead of a conflict.
    /// </summary>
    public static bool StartsWithDiffIds(JsonObject user, JsonObject baseConfig)
    {
        IReadOnlyList<JsonNode> baseIds = DiffIds(baseConfig);
        IReadOnlyList<JsonNode> userIds = DiffIds(user);
        // An old base with no diff ids never counts as a prefix, so an empty or missing rootfs
        // gives false rather than a trivial match. The count check runs first so that userIds[i]
        // stays in range.
        return baseIds.Count > 0
            && userIds.Count >= baseIds.Count
            && baseIds.Select((id, i) => JsonNode.DeepEquals(id, userIds[i])).All(same => same);
    }

    /// <summary>
    /// Merge the non-platform part of the config over the keys of the new base and
    /// the user. Env and Labels are merged per entry; any other key (User,
    /// WorkingDir, ExposedPorts, ...) goes through the scalar three-way merge.
    /// </summary>
    private static JsonObject? MergeObject(JsonObject? oldBase, JsonObject? newBase, JsonObject? user)
    {
        if (user == null)
        {
            // Without a user config there is nothing to replay, so the new base's config is copied
            // whole.
            return (newBase?.DeepClone()) as JsonObject;
        }

        JsonObject merged = [];
        // New base keys come first, followed by keys only the user has. A key present in the old
        // base but in neither of the others is dropped.
        foreach (string key in (newBase?.Select(p => p.Key) ?? [])
                 .Concat(user.Select(p => p.Key))
                 .Distinct(StringComparer.Ordinal)
                 .ToList())
        {
            // For Env and Labels we can not compare whole values, we need to compare per key.
            JsonNode? value = key switch
            {
                EnvKey => MergeEnv(
                    oldBase?[key] as JsonArray,
                    newBase?[key] as JsonArray,
                    user[key] as JsonArray),

                LabelsKey => MergeMap(
                    oldBase?[key] as JsonObject,
                    newBase?[key] as JsonObject,
                    user[key] as JsonObject),

                _ => Pick(oldBase?[key], newBase?[key], user[key])
            };
            // A null result, such as a user-only key removed, leaves the key out instead of
            // writing a JSON null.
            Set(merged, key, value);
        }

        return merged;
    }

    /// <summary>
    /// Scalar three-way merge: keep the user's value unless they never touched it
    /// (user == old), in which case the new base wins; for example an entrypoint
    /// change ends up here unless the user changed it.
    /// </summary>
    private static JsonNode? Pick(JsonNode? oldBase, JsonNode? newBase, JsonNode? user)
    {
        // DeepEquals treats two nulls as equal. A key absent from both the user and the old base
        // therefore takes the new base's value, or stays absent if the new base lacks it too.
        return JsonNode.DeepEquals(user, oldBase) ? newBase : user;
    }

    /// <summary>
    /// Three-way merge for a key/value object (Labels): per key, keep the user value
    /// unless the user never touched that key, in which case the base value wins.
    /// A user deletion is kept too, because the user value is simply absent.
    /// </summary>
    private static JsonObject? MergeMap(JsonObject? oldBase, JsonObject? newBase, JsonObject? user)
    {
        if (user == null)
        {
            return (newBase?.DeepClone()) as JsonObject;
        }

        JsonObject merged = [];
        foreach (string key in (newBase?.Select(p => p.Key) ?? [])
                 .Concat(user.Select(p => p.Key))
                 .Distinct(StringComparer.Ordinal))
        {
            // The user removed a key the old base had: keep it removed.
            bool inUser = user.ContainsKey(key);
            bool inOld = oldBase?.ContainsKey(key) ?? false;
            // Dropping the key here keeps the user's deletion even if the new base changed its
            // value.
            if (!inUser & inOld)
            {
                continue;
            }

            // A key missing from both the user and the old base is a new base addition. It is
            // taken from the new base.
            Set(merged, key, !inUser ? newBase?[key]: Pick(oldBase?[key], newBase?[key], user[key]));
        }

        return merged;
    }

    /// <summary>
    /// Three-way merge for an Env array (array of "KEY=value" strings, keyed by the
    /// part before the first '=').
    /// </summary>
    private static JsonArray? MergeEnv(JsonArray? oldBase, JsonArray? newBase, JsonArray? user)
    {
        if (user == null)
        {
            return (newBase?.DeepClone()) as JsonArray;
        }

        Dictionary<string, string> oldBaseEnv = EnvVars(oldBase);
        Dictionary<string, string> newBaseEnv = EnvVars(newBase);
        Dictionary<string, string> userEnv = EnvVars(user);

        JsonArray merged = [];
        // Output order is the new base's keys first, then keys only the user has.
        foreach (string key in newBaseEnv.Keys.Concat(userEnv.Keys).Distinct(StringComparer.Ordinal))
        {
            bool inUser = userEnv.TryGetValue(key, out string? u);
            bool inOld = oldBaseEnv.TryGetValue(key, out string? old);
            newBaseEnv.TryGetValue(key, out string? newBaseValue);
            // Example: old A=1, new A=2, user A=1 gives A=2. User A=5 gives A=5. User without A
            // gives nothing. A key only in the new base is taken from it.
            string? value = !inUser
                ? (inOld ? null : newBaseValue)         // user deleted it: honour the deletion
                : (inOld && u == old ? newBaseValue : u); // untouched: take the base; else the user value
            if (value != null)
            {
                merged.Add($"{key}={value}");
            }
        }

        return merged;
    }

    /// <summary>
    /// Read an Env array of "KEY=value" strings into a key/value dictionary (the key
    /// is everything before the first '=').
    /// </summary>
    private static Dictionary<string, string> EnvVars(JsonArray? env)
    {
        Dictionary<string, string> map = new(StringComparer.Ordinal);
        // Null or non-string elements are skipped rather than failing the read. GetValue throws if
        // an element is not a string value.
        foreach (string entry in env?.Select(e => e?.GetValue<string>()).OfType<string>() ?? [])
        {
            int idx = entry.IndexOf('=');
            // An entry without '=' is keyed by the whole string with an empty value and is written
            // back as "KEY=". A repeated key keeps its last value.
            map[idx < 0 ? entry : entry.Substring(0, idx)] = idx < 0 ? string.Empty : entry.Substring(idx + 1);
        }

        return map;
    }

    private static IReadOnlyList<JsonNode> DiffIds(JsonObject config) =>
        (config[RootfsKey]?[DiffIdsKey] as JsonArray)?.ToList() ?? [];

    private static IReadOnlyList<JsonNode> History(JsonObject config) =>
        (config[HistoryKey] as JsonArray)?.ToList() ?? [];

    private static JsonNode? Clone(JsonNode? node) => node?.DeepClone();

    /// <summary>
    /// Assign null to remove the property and clone when the node already belongs to
    /// another JSON tree.
    /// </summary>
    private static void Set(JsonObject target, string key, JsonNode? value)
    {
        if (value == null)
        {
            target.Remove(key);
        }
        else
        {
            // A JsonNode can belong to only one parent, and assigning an attached node throws
            // InvalidOperationException. Nodes read from the inputs are therefore copied, while
            // freshly built ones are used as they are.
            target[key] = value.Parent == null ? value : value.DeepClone();
        }
    }
}
