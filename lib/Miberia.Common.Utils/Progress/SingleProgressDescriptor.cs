/*
 * Keeps one task's percentage, status and action behind one lock. The getters and each UpdateState
 * overload take that lock, and every overload raises ProgressChanged only after leaving it, so
 * handlers run without the lock held and read the new values.
 */
namespace Miberia.Common.Utils.Progress;

/// <summary>
/// Progress of one piece of work. Percentage runs from 0 to 100; a finishing status sets it to
/// 100, and progress reported while still initiating moves the status to Running.
/// </summary>
public class SingleProgressDescriptor : ISingleProgressDescriptor
{
    private readonly object lockObject = new();
    private float percentage;
    private ProgressStatus status = ProgressStatus.Initiating;
    private string currentAction = string.Empty;

    public SingleProgressDescriptor(string name)
    {
        Title = name ?? string.Empty;
    }

    public string Title { get; }

    public float Percentage
    {
        get
        {
            lock (lockObject)
            {
                return percentage;
            }
        }
    }

    public ProgressStatus Status
    {
        get
        {
            lock (lockObject)
            {
                return status;
            }
        }
    }

    public string CurrentAction
    {
        get
        {
            lock (lockObject)
            {
                return currentAction;
            }
        }
    }

    public IEnumerable<IProgressDescriptor> SubProgressDescriptors => [];

    public event ProgressChangedEventHandler? ProgressChanged;

    public void UpdateState(ProgressStatus newStatus)
    {
        lock (lockObject)
        {
            status = newStatus;
            // Error and Canceled leave the percentage where it was.
            if (newStatus.IsFinished())
            {
                percentage = 100;
            }
        }

        OnProgressChanged();
    }

    public void UpdateState(string newCurrentAction)
    {
        lock (lockObject)
        {
            currentAction = newCurrentAction ?? string.Empty;
            MarkRunningIfInitiating();
        }

        OnProgressChanged();
    }

    public void UpdateState(float progress)
    {
        lock (lockObject)
        {
            SetPercentage(progress);
        }

        OnProgressChanged();
    }

    public void UpdateState(float progress, string newCurrentAction)
    {
        lock (lockObject)
        {
            SetPercentage(progress);
            // After a NaN progress the action still changes, while the status may stay Initiating.
            currentAction = newCurrentAction ?? string.Empty;
        }

        OnProgressChanged();
    }

    private void SetPercentage(float progress)
    {
        // NaN is dropped: nothing changes and the status does not move to Running, yet the caller
        // still raises ProgressChanged.
        if (float.IsNaN(progress))
        {
            return;
        }

        // Example: 0.25 gives 25 and 1 gives 100, so exactly one percent cannot be reported; 42
        // stays 42, 250 clamps to 100, and -3 becomes -300, then 0.
        var asPercentage = progress <= 1 ? progress * 100 : progress;
        percentage = Math.Clamp(asPercentage, 0, 100);
        MarkRunningIfInitiating();
    }

    private void MarkRunningIfInitiating()
    {
        // Later progress never overwrites a finished, Error or Canceled status.
        if (status == ProgressStatus.Initiating)
        {
            status = ProgressStatus.Running;
        }
    }

    private void OnProgressChanged() => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this));
}
