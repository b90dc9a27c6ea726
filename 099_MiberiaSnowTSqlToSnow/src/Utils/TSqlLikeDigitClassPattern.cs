namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Text;

/// <summary>
/// Translates LIKE patterns made of literal characters and digit classes to a regular expression.
/// </summary>
/// <remarks>
/// The pattern must end with <c>%</c>, contain at least one character class, and every class must hold
/// only ASCII digits and digit ranges, optionally negated. Literal characters must be printable ASCII
/// characters other than letters. Classes are copied as written; other characters are escaped where
/// they are regular-expression metacharacters.
/// </remarks>
public static class TSqlLikeDigitClassPattern
{
    private const char AnyString = '%';
    private const char AnyCharacter = '_';
    private const char ClassStart = '[';
    private const char ClassEnd = ']';
    private const char ClassNegation = '^';
    private const char RangeSeparator = '-';

    /// <summary>
    /// Characters escaped with a backslash when they appear as literals; % and _ are handled before
    /// this check.
    /// </summary>
    private const string RegexMetacharacters = @"\.^$|?*+()[]{}";

    /// <summary>
    /// Translates a LIKE pattern to its regular-expression form.
    /// </summary>
    /// <param name="likePattern">The LIKE pattern.</param>
    /// <param name="regex">The equivalent regular expression, when the pattern qualifies.</param>
    /// <returns>True when the pattern is a translatable digit-class pattern.</returns>
    public static bool TryTranslate(string likePattern, out string regex)
    {
        regex = string.Empty;
        // A pattern that does not end with % is rejected, so the regex always ends in .* and the
        // trailing text is open.
        if (likePattern.Length == 0 || likePattern[^1] != AnyString)
        {
            return false;
        }

        // Twice the input length covers the worst case, where every literal character gains a
        // backslash.
        var builder = new StringBuilder(likePattern.Length * 2);
        var anyClass = false;
        var index = 0;
        while (index < likePattern.Length)
        {
            var current = likePattern[index];
            if (current is ClassStart)
            {
                if (!TryReadDigitClass(likePattern, index, out var classText, out var classEnd))
                {
                    return false;
                }

                // The class is appended verbatim, so [0-9] and [^0-9] keep the same meaning in the
                // regex.
                builder.Append(classText);
                anyClass = true;
                index = classEnd + 1;
                continue;
            }

            // Letters are rejected, which keeps case sensitivity out of the translated pattern;
            // non-ASCII and control characters are rejected as well.
            if (!char.IsAscii(current) || char.IsControl(current) || char.IsAsciiLetter(current))
            {
                return false;
            }

            AppendLiteralCharacter(builder, current);
            index++;
        }

        // A pattern with no class, such as '12%', gives false so it is handled without a regex.
        if (!anyClass)
        {
            return false;
        }

        regex = builder.ToString();
        return true;
    }

    private static void AppendLiteralCharacter(StringBuilder builder, char current)
    {
        switch (current)
        {
            case AnyString:
                builder.Append(".*");
                return;
            case AnyCharacter:
                builder.Append('.');
                return;
        }

        if (RegexMetacharacters.Contains(current))
        {
            builder.Append('\\');
        }

        builder.Append(current);
    }

    private static bool TryReadDigitClass(string likePattern, int start, out string classText, out int classEnd)
    {
        classText = string.Empty;
        // The first ] after [ closes the class, so a nested [ inside it fails the digit check.
        classEnd = likePattern.IndexOf(ClassEnd, start + 1);
        if (classEnd < 0)
        {
            return false;
        }

        var body = likePattern.AsSpan(start + 1, classEnd - start - 1);
        // Only a leading ^ negates; after it is stripped the body must still hold at least one
        // digit, so [^] is rejected.
        if (body.Length > 0 && body[0] is ClassNegation)
        {
            body = body[1..];
        }

        if (body.Length == 0)
        {
            return false;
        }

        var position = 0;
        while (position < body.Length)
        {
            if (!char.IsAsciiDigit(body[position]))
            {
                return false;
            }

            // A range needs a digit on both sides of the dash; '9-0' fails because the end is
            // below the start.
            var isRange = position + 2 < body.Length && body[position + 1] is RangeSeparator;
            if (isRange)
            {
                if (!char.IsAsciiDigit(body[position + 2]) || body[position + 2] < body[position])
                {
                    return false;
                }

                position += 3;
            }
            else
            {
                // A dash that cannot start a complete range, such as a trailing one in [1-],
                // rejects the class.
                if (position + 1 < body.Length && body[position + 1] is RangeSeparator)
                {
                    return false;
                }

                position++;
            }
        }

        classText = likePattern[start..(classEnd + 1)];
        return true;
    }
}
