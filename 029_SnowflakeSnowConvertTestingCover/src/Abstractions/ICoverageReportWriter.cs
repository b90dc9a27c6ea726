/*
 * Asynchronously writes a collected coverage result, using the given report options, and can be
 * cancelled through the token.
 */
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Runtime;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

public interface ICoverageReportWriter
{
    Task WriteAsync(CollectResult result, CoverageReportOptions options, CancellationToken ct);
}
