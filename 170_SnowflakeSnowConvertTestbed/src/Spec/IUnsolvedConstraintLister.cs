/*
 * Lists unsolved constraints for a workspace, either as a flat list or a snapshot for one object
 * request, or as a batch of snapshots for several requests. All three methods share the same two
 * flags, includeNonCoverable and fillableOnly, both off by default, plus an optional cancellation
 * token, and each wraps its answer in a Result.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec;

public interface IUnsolvedConstraintLister
{
    Task<Result<IReadOnlyList<UnsolvedConstraint>>> ListAsync(string workspace, string objectRequest, bool includeNonCoverable = false, bool fillableOnly = false, CancellationToken cancellationToken = default);

    Task<Result<UnsolvedViewSnapshot>> ListSnapshotAsync(string workspace, string objectRequest, bool includeNonCoverable = false, bool fillableOnly = false, CancellationToken cancellationToken = default);

    Task<Result<UnsolvedViewBatch>> ListSnapshotsAsync(string workspace, IReadOnlyCollection<string> objectRequests, bool includeNonCoverable = false, bool fillableOnly = false, CancellationToken cancellationToken = default);
}
