// Replaces the NuGet package Google.Cloud.BigQuery.V2 (not served): a job as the service last
// reported it. Like the package's type it does not change; polling returns a new instance.
using Google.Apis.Bigquery.v2.Data;

namespace Google.Cloud.BigQuery.V2;

public sealed class BigQueryJob
{
    private static readonly TimeSpan FirstPollDelay = TimeSpan.FromMilliseconds(200);
    private static readonly TimeSpan MaxPollDelay = TimeSpan.FromSeconds(5);

    private readonly BigQueryClient _client;

    internal BigQueryJob(BigQueryClient client, JobReference reference, JobStatus status)
    {
        _client = client;
        Reference = reference;
        Status = status;
    }

    public JobReference Reference { get; }

    public JobStatus Status { get; }

    /// <summary>
    /// Asks the service for the job until its state is DONE, waiting a little longer between
    /// requests each time (up to five seconds), and returns the finished job; a job that failed is
    /// returned too, with <see cref="JobStatus.ErrorResult"/> set.
    /// </summary>
    public async Task<BigQueryJob> PollUntilCompletedAsync(CancellationToken cancellationToken = default)
    {
        var job = this;
        var delay = FirstPollDelay;
        while (!string.Equals(job.Status?.State, "DONE", StringComparison.OrdinalIgnoreCase))
        {
            await Task.Delay(delay, cancellationToken).ConfigureAwait(false);
            delay = TimeSpan.FromTicks(Math.Min(delay.Ticks * 2, MaxPollDelay.Ticks));
            job = await _client.GetJobAsync(Reference, cancellationToken).ConfigureAwait(false);
        }

        return job;
    }

    /// <summary>Asks the service to cancel the job and returns the job as the service then reports it.</summary>
    public Task<BigQueryJob> CancelAsync(CancellationToken cancellationToken = default) =>
        _client.CancelJobAsync(Reference, cancellationToken);
}
