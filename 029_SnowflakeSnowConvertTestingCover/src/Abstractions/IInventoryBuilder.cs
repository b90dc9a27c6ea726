/*
 * Asynchronously builds inventories from the given options and returns an outcome object; the
 * token can cancel the build.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

public interface IInventoryBuilder
{
    Task<InventoryBuildOutcome> BuildAsync(InventoryOptions options, CancellationToken ct);
}
