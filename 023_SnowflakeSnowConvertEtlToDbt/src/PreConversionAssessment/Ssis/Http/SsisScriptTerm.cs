namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Where one step of the composition being recovered was found in the task's own source: as a
/// string literal that is simply appended; as a variable the script reads, which is what the task
/// substitutes at run time; as a direct system call such as a timestamp; or not found at all, in
/// which case the caller falls back to the task's own value.
/// </summary>
public sealed record SsisScriptTerm(SsisScriptTermKind Kind, string Text)
{
    /// <summary>
    /// Literal text is appended as written; the other factories record what the task substitutes or
    /// what the caller must fill in.
    /// </summary>
    public static SsisScriptTerm Literal(string value)
    {
        return new SsisScriptTerm(SsisScriptTermKind.Literal, value);
    }

    public static SsisScriptTerm Variable(string name)
    {
        return new SsisScriptTerm(SsisScriptTermKind.Variable, name);
    }

    public static SsisScriptTerm Timestamp(string text)
    {
        return new SsisScriptTerm(SsisScriptTermKind.Timestamp, text);
    }

    /// <summary>
    /// Unresolved keeps the script's own text so the caller can report it while using the task's
    /// value instead.
    /// </summary>
    public static SsisScriptTerm Unresolved(string text)
    {
        return new SsisScriptTerm(SsisScriptTermKind.Unresolved, text);
    }
}
