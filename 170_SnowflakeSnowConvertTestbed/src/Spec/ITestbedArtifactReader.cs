/*
 * Reads testbed artifacts from a directory asynchronously. It returns either the one discovered
 * object artifact or the list of owned table artifacts, each wrapped in a Result, and each call
 * accepts a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.Spec;

public interface ITestbedArtifactReader
{
    Task<Result<TestbedArtifactReader.DiscoveredArtifact>> ReadObjectArtifactAsync(string artifactsDirectory, CancellationToken cancellationToken = default);

    Task<Result<IReadOnlyList<TestbedArtifactReader.OwnedTableArtifact>>> ReadOwnedTableArtifactsAsync(string artifactsDirectory, CancellationToken cancellationToken = default);
}
