namespace Miberia.Snow.Assessment.Idempotent;

/// <summary>
/// Reason a converted file was skipped.
/// </summary>
public enum SkipReason
{
    /// <summary>
    /// Why a converted file was left untouched instead of being rewritten.
    /// </summary>
    ManualEdit,
    ResyncTouch,
    ConverterVersionMatch,
}
