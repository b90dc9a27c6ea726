/*
 * Asynchronously writes one procedure inventory to the given output path, and can be cancelled
 * through the token.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface IInventorySerializer
{
    Task WriteAsync(ProcedureInventory inventory, string outputPath, CancellationToken ct);
}
