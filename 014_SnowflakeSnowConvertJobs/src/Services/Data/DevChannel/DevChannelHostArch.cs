using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Resolves the SPCS image arch used to look up the image inside the Dev
/// channel permalink.
/// </summary>
public static class DevChannelHostArch
{
    /// <summary>
    /// Architecture to look up the SPCS image with. Always returns
    /// <c>"amd64"</c>.
    /// </summary>
    public static Result<string> ResolveForSpcsImageSync()
    {
        // The arch is fixed rather than read from the host, so the lookup is the same on every
        // machine and this never returns a failure.
        return Result<string>.Success(DevChannelConstants.SpcsImageArch);
    }
}
