namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

/// <summary>
/// Result of an SPCS service reconcile (contract doc §6.2) — an EXECUTE SERVICE UPGRADE.
/// Contract choice: "upgrade" shapes (SPEC_CHANGED/FROM_SAME_SPEC_FILE) re-arm the
/// suspendAfter window, which is acceptable — it covers the reload/restart after the upgrade.
/// <see cref="OldVersion"/> carries the version tag before, for the worker renderer.
/// </summary>
public sealed class SpcsUpgradeResult
{
    /// <summary>
    /// The private constructor means a result can only come from the three factories. That keeps
    /// Ok, WasUpgraded and the version or error fields consistent with each other.
    /// </summary>
    private SpcsUpgradeResult() { }

    public bool Ok { get; private init; }
    public bool WasUpgraded { get; private init; }
    public string? OldVersion { get; private init; }
    public string? CurrentVersion { get; private init; }
    public string? ErrorMessage { get; private init; }

    public static SpcsUpgradeResult UpToDate(string currentVersion) =>
        new() { Ok = true, WasUpgraded = false, CurrentVersion = currentVersion };

    /// <summary>
    /// OldVersion may be null when the version before the upgrade was unknown. CurrentVersion is
    /// always set on a success.
    /// </summary>
    public static SpcsUpgradeResult Upgraded(string? oldVersion, string currentVersion) =>
        new() { Ok = true, WasUpgraded = true, OldVersion = oldVersion, CurrentVersion = currentVersion };

    /// <summary>
    /// A failure leaves both versions null and WasUpgraded false. The error text itself may also be
    /// null.
    /// </summary>
    public static SpcsUpgradeResult Failed(string? error) =>
        new() { Ok = false, ErrorMessage = error };
}
