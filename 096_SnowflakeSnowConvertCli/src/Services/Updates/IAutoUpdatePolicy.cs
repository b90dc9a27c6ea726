namespace Snowflake.SnowConvert.Cli.Services.Updates;

/// <summary>
/// Resolves whether SnowConvert should keep its own built-in update gate enabled for
/// the current command invocation.
/// </summary>
public interface IAutoUpdatePolicy
{
    /// <summary>
    /// Returns true when any of <c>SCAI_AUTO_UPDATE=false</c>, the persisted
    /// settings file's <c>autoUpdate=false</c>, or the per-invocation
    /// <c>--no-auto-update</c> switch say to keep SnowConvert on its own gate.
    /// </summary>
    bool IsDisabled();
}
