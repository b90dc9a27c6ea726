namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Outcome of rewriting the replacement string of a regular-expression call.
/// </summary>
public enum RSRegexpReplacementOutcome
{
    /// <summary>
    /// No source replacement backreference was present.
    /// </summary>
    Unchanged,

    /// <summary>
    /// The replacement backreferences were rewritten for Snowflake.
    /// </summary>
    Rewritten,

    /// <summary>
    /// A dollar sign before a digit was escaped.
    /// </summary>
    EscapedDollarBeforeDigit,

    /// <summary>
    /// Malformed, incomplete, or unsupported source escapes are left untouched.
    /// </summary>
    Declined,
}
