namespace Miberia.Common.Utils.Progress;

/// <summary>
/// Read side of a progress report: a title, a percentage from 0 to 100, a status, the action in
/// course and, for compound progress, the parts it is made of. Every change raises
/// <see cref="ProgressChanged"/>.
/// </summary>
public interface IProgressDescriptor
{
    string Title { get; }

    float Percentage { get; }

    ProgressStatus Status { get; }

    string CurrentAction { get; }

    IEnumerable<IProgressDescriptor> SubProgressDescriptors { get; }

    event ProgressChangedEventHandler? ProgressChanged;
}

public delegate void ProgressChangedEventHandler(object sender, ProgressChangedEventArgs args);

public class ProgressChangedEventArgs : EventArgs
{
    public ProgressChangedEventArgs(IProgressDescriptor progress)
    {
        Progress = progress;
    }

    /// <summary>
    /// The descriptor that changed (for compound progress, the compound itself).
    /// </summary>
    public IProgressDescriptor Progress { get; }
}
