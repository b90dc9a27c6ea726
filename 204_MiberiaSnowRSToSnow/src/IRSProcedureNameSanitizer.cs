namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Outcome of sanitizing one segment of a procedure name.
/// </summary>
public enum RSProcedureNameSegmentStatus
{
    /// <summary>
    /// No change was needed.
    /// </summary>
    AlreadyValid,

    /// <summary>
    /// A logical value was changed before rendering because the source text was invalid or unsafe.
    /// </summary>
    Sanitized,

    /// <summary>
    /// There is no safe textual representation for this segment (for example, an invalid UTF-16 value).
    /// </summary>
    NotRenderable,
}

public interface IRSProcedureNameSanitizer
{
    /// <summary>
    /// Turns one name segment into a result that carries a status.
    /// </summary>
    RSProcedureNameSegment Sanitize(string segment);
}
