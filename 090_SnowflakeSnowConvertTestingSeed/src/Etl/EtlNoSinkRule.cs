namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// The one published rule of the no-sink ETL validation shape: derive a check
/// only from outcome evidence the case's own managed task completed on.
/// </summary>
internal static class EtlNoSinkRule
{
    private const string ExternalCommandType = "external_command";

    private const string SnowflakeTaskType = "snowflake_task";

    // Discriminators tolerated on the converter's type-less target shapes.
    private const string LauncherDiscriminator = "timeout_seconds";

    private const string DbtDiscriminator = "project_dir";

    private static readonly string[] TaskDiscriminators =
        ["task_name", "timeout_seconds", "poll_interval_seconds"];

    /// <summary>
    /// Null when a check may be derived; the reason otherwise.
    /// </summary>
    public static string? RefusalReason(Dictionary<object, object>? branches)
    {
        foreach (var side in new[] { "source", "target" })
        {
            var branch = Branch(branches, side);
            // Type matching is exact-case after trimming, unlike the object-type checks elsewhere.
            if (branch?.GetValueOrDefault("type") is string kind
                && string.Equals(kind.Trim(), ExternalCommandType, StringComparison.Ordinal)
                && !(side == "source" && branch.ContainsKey(LauncherDiscriminator)))
            {
                return $"the {side} is an external_command, which reports success whatever the command did";
            }
        }

        var target = Branch(branches, "target");
        // External commands are refused before this, so an external_command target never reaches
        // the task check.
        if (target == null || !IsTaskTarget(target))
        {
            return "the target is not a snowflake_task, so it validates only by comparing tables";
        }

        return null;
    }

    private static bool IsTaskTarget(Dictionary<object, object> target)
        => target.GetValueOrDefault("type") is string kind
            ? string.Equals(kind.Trim(), SnowflakeTaskType, StringComparison.Ordinal)
            : !target.ContainsKey(DbtDiscriminator) && TaskDiscriminators.Any(target.ContainsKey);

    private static Dictionary<object, object>? Branch(Dictionary<object, object>? branches, string side)
        => branches?.GetValueOrDefault(side) as Dictionary<object, object>;
}
