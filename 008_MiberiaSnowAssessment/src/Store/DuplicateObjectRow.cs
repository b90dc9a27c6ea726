namespace Miberia.Snow.Assessment.Store;

/// <summary>
/// Lightweight row returned by <see cref="IAssessmentStore.GetDuplicateObjects"/>.
/// </summary>
public sealed class DuplicateObjectRow
{
    public string SqlObjectType { get; init; } = string.Empty;
    public string SqlObjectId { get; init; } = string.Empty;
    public string FilePath { get; init; } = string.Empty;
    public string SourceDatabase { get; init; } = string.Empty;
}
