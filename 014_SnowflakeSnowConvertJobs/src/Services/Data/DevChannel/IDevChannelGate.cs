/*
 * Exposes whether the dev channel is active and its resolved name.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

public interface IDevChannelGate
{
    bool IsDevChannel { get; }

    string ResolvedChannelName { get; }
}
