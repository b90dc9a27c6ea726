namespace Miberia.Common.Utils.Progress;

/// <summary>
/// Progress made of weighted parts. The percentage is the weighted mean of the parts; the status
/// is Error or Canceled as soon as one part is, Completed once every part has finished, Running
/// once any part has started, else Initiating. The current action is that of the first part still
/// under way. Any change in a part raises <see cref="ProgressChanged"/> on the compound.
/// </summary>
public class CompoundProgressDescriptor : IProgressDescriptor
{
    private readonly SubProgressDescriptor[] subProgresses;

    public CompoundProgressDescriptor(string name, IEnumerable<SubProgressDescriptor> subProgresses)
    {
        Title = name ?? string.Empty;
        this.subProgresses = (subProgresses ?? []).ToArray();
        foreach (var subProgress in this.subProgresses)
        {
            subProgress.ProgressDescriptor.ProgressChanged += OnSubProgressChanged;
        }
    }

    public string Title { get; }

    public float Percentage
    {
        get
        {
            var totalWeight = subProgresses.Sum(sub => sub.UnitWeight);
            if (totalWeight <= 0)
            {
                return subProgresses.Length == 0 ? 0 : subProgresses.Average(sub => sub.ProgressDescriptor.Percentage);
            }

            return subProgresses.Sum(sub => sub.UnitWeight * sub.ProgressDescriptor.Percentage) / totalWeight;
        }
    }

    public ProgressStatus Status
    {
        get
        {
            var statuses = subProgresses.Select(sub => sub.ProgressDescriptor.Status).ToArray();
            if (statuses.Contains(ProgressStatus.Error))
            {
                return ProgressStatus.Error;
            }

            if (statuses.Contains(ProgressStatus.Canceled))
            {
                return ProgressStatus.Canceled;
            }

            if (statuses.Length > 0 && statuses.All(status => status.IsFinished()))
            {
                return ProgressStatus.Completed;
            }

            return statuses.Any(status => status != ProgressStatus.Initiating) ? ProgressStatus.Running : ProgressStatus.Initiating;
        }
    }

    public string CurrentAction
    {
        get
        {
            var active = subProgresses.Select(sub => sub.ProgressDescriptor)
                .FirstOrDefault(descriptor => !descriptor.Status.IsFinished() && descriptor.Status != ProgressStatus.Initiating)
                ?? subProgresses.Select(sub => sub.ProgressDescriptor).LastOrDefault(descriptor => descriptor.Status != ProgressStatus.Initiating);
            return active?.CurrentAction ?? string.Empty;
        }
    }

    public IEnumerable<IProgressDescriptor> SubProgressDescriptors => subProgresses.Select(sub => sub.ProgressDescriptor).ToArray();

    public event ProgressChangedEventHandler? ProgressChanged;

    private void OnSubProgressChanged(object sender, ProgressChangedEventArgs args) =>
        ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this));
}
