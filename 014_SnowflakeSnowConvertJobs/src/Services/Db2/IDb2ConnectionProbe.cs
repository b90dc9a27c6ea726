/*
 * Probes a Db2 connection string, reporting failure through MaybeError, with a required
 * cancellation token.
 */
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.Db2
{
    public interface IDb2ConnectionProbe
    {
        Task<MaybeError<string>> ProbeAsync(string connectionString, CancellationToken cancellationToken);
    }
}
