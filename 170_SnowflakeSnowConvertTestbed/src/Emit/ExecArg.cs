namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// One <c>@name = value</c> argument of an <c>EXEC</c> statement — the parameter name, its kind, the raw
/// value text as written, and where the <see cref="Source"/> arg candidate was mined from.
/// <see cref="RawValue"/> keeps the value exactly as the source reported it; <see cref="Category"/>
/// classifies how a dialect renderer writes it (a number bare, everything else quoted).
/// </summary>
public sealed record ExecArg(
    string Name,
    ExecArgKind Kind,
    string RawValue,
    ExecArgCategory Category = ExecArgCategory.Quoted,
    ExecCaseCategory CaseCategory = ExecCaseCategory.Typical,
    ExecCandidateSource Source = ExecCandidateSource.Data)
{
    /// <summary>
    /// True when both arguments feed the <b>same value</b>: the same kind and the same raw text. Name
    /// and case are deliberately left out.
    /// </summary>
    public bool PassesSameValueAs(ExecArg other) =>
        Kind == other.Kind && string.Equals(RawValue, other.RawValue, StringComparison.Ordinal);
}
