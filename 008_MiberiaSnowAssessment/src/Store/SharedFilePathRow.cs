namespace Miberia.Snow.Assessment.Store;

/// <summary>
/// Lightweight row returned by <see cref="IAssessmentStore.GetSharedFilePaths"/>.
/// </summary>
public sealed class SharedFilePathRow
{
    public string FilePath { get; init; } = string.Empty;
    public string SqlObjectId { get; init; } = string.Empty;
}
