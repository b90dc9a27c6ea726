using System;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment;

/// <summary>
/// Bash wrapper stripping for variable names recorded by <see cref="TdVariableAssessmentVisitor"/>.
///
/// Supported forms:
/// <code>
///   ${NAME}   <-- brace form, what tdsConvert emits
///   @NAME@    <-- Snowflake CLI form (already converted output)
///   $NAME     <-- bare sigil form, e.g. inside a SET RHS where tdsConvert does not wrap
/// </code>
///
/// Unknown shapes are returned unchanged so upstream failures surface instead of being masked.
/// </summary>
public static class BashVariable
{
    /// <summary>
    /// Matching uses the trimmed text, but the original untrimmed text is returned when no form
    /// matches. Null and empty are returned as is.
    /// </summary>
    public static string StripWrapper(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        string t = text.Trim();

        // "${X}" gives "X", and "${}" gives an empty string.
        if (t.Length >= 3 && t[0] == '$' && t[1] == '{' && t[^1] == '}')
        {
            return t.Substring(2, t.Length - 3);
        }

        // "@X@" gives "X". "@@" is too short to match, and "@@@" gives "@".
        if (t.Length >= 3 && t[0] == '@' && t[^1] == '@')
        {
            return t.Substring(1, t.Length - 2);
        }

        // Checked after the brace form, so an unclosed "${X" becomes "{X". A lone "$" is returned
        // unchanged.
        if (t.Length >= 2 && t[0] == '$')
        {
            return t.Substring(1);
        }

        return text;
    }
}
