namespace Miberia.Snow.PowerBIRepointing;

public class RepointResult
{
    private readonly string repointedPartition;
    public RepointResult(string repointedPartition)
    {
        // Rejects null, empty or whitespace-only partitions, so ToString never returns blank text.
        ArgumentException.ThrowIfNullOrWhiteSpace(repointedPartition);
        this.repointedPartition = repointedPartition;
    }

    /// <summary>
    /// When converted to a string returns the repointed partition.
    /// </summary>
    /// <returns>Returns the repointed partition.</returns>
    public override string ToString()
    {
        return repointedPartition;
    }
}
