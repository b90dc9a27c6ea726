namespace Miberia.Common.Controller.TrialMode;

/// <summary>One shown object of a trial-mode run: its source code and its converted code.</summary>
public class TrialModeObject : TrialModeObjectHeader
{
    public string SourceCode { get; set; } = string.Empty;

    public string TargetCode { get; set; } = string.Empty;
}
