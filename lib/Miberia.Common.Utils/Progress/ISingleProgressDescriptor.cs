namespace Miberia.Common.Utils.Progress;

/// <summary>
/// A progress descriptor that is updated directly by the work it describes.
/// </summary>
public interface ISingleProgressDescriptor : IProgressDescriptor
{
    void UpdateState(ProgressStatus status);

    void UpdateState(string currentAction);

    /// <summary>
    /// Values from 0 to 1 are read as a fraction of the work, larger values as a percentage.
    /// </summary>
    void UpdateState(float progress);

    void UpdateState(float progress, string currentAction);
}
