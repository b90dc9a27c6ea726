namespace Miberia.Common.TelemetryMonitor.TelemetryProcessor;

/// <summary>What happened to one item of an upload.</summary>
public sealed class TelemetryUploadResult
{
    public TelemetryUploadResult(long id, bool isSuccess, string? error = null)
    {
        Id = id;
        IsSuccess = isSuccess;
        Error = error;
    }

    /// <summary>Store id of the item (<see cref="TelemetryDataItem{T}.Id"/>).</summary>
    public long Id { get; }

    public bool IsSuccess { get; }

    public string? Error { get; }

    public static List<TelemetryUploadResult> ForAll<T>(IEnumerable<TelemetryDataItem<T>> items, bool isSuccess, string? error = null)
        => items.Select(i => new TelemetryUploadResult(i.Id, isSuccess, error)).ToList();
}
