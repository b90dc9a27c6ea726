namespace Miberia.Common.Controller.TrialMode;

/// <summary>One object of the trial-mode index that can be shown, without its code.</summary>
public class TrialModeObjectHeader
{
    public string Id { get; set; } = string.Empty;

    public string SourceFile { get; set; } = string.Empty;

    public string TargetFile { get; set; } = string.Empty;
}
