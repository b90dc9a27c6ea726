/*
 * Reasons passed to WriteAutoUpdateDeferred when an auto-update is put off.
 */
namespace Snowflake.SnowConvert.Cli.Services.Updates;

public enum AutoUpdateDeferralCause
{
    CommandRunning = 0,
    UpdateInProgress = 1,
    UpdateLockUnavailable = 2,
    RegistryUnreadable = 3
}
