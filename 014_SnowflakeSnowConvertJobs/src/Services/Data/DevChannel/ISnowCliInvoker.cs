namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Invokes the Snowflake CLI binary with an arbitrary argument vector and indirect
/// secret placement. Credentials are NEVER passed via <c>--password</c> on the
/// command line; the invoker provides secrets by scrubbing ambient auth env vars,
/// using Snowflake's native config-file <c>password</c> slot, and (for private-key
/// auth) by writing the PEM to a 0600 temp file outside the source tree.
/// (design.md D19, refined.)
/// </summary>
public interface ISnowCliInvoker
{
    /// <summary>
    /// Passes args verbatim, with no password added. Secrets travel only through the channels the
    /// type summary describes.
    /// </summary>
    Task<SnowCliResult> InvokeAsync(
        IReadOnlyList<string> args,
        CancellationToken cancellationToken = default);
}
