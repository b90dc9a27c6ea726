/*
 * Parses SSIS property expressions built from quoted string literals and @[...] variable tokens
 * joined by '+' into an ordered list of parts, optionally reading a (DT_STR/DT_WSTR, length) cast
 * in front of each operand. TryParse is the base the other methods build on.
 * TryBuildRuntimeLandPath turns an expression holding at least one variable into a landing-stage
 * path plus deduplicated dbt constant references. Concatenate resolves parts into one string
 * through a caller-supplied variable lookup and TryApplyCast. SubstituteVariableTokens replaces
 * each variable token in a path with a numbered placeholder and returns the mapping; the class
 * keeps no state beyond its static regexes.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Value holds the whole token, including "@[" and "]", for a variable, or the unescaped text for a
/// literal. CastLength is set only when TryParse ran with allowStringCasts and a cast preceded the
/// operand. CastLengthCountsBytes is true for DT_STR.
/// </summary>
public readonly record struct SsisPathExpressionPart(
    bool IsVariable,
    string Value,
    int? CastLength = null,
    bool CastLengthCountsBytes = false);

internal static class SsisPathExpressionUtils
{
    internal const string ConnectionStringProperty = "ConnectionString";

    /// <summary>
    /// Matches from "@[" to the first "]"; only SubstituteVariableTokens uses it, and
    /// TryReadOperand applies the same bracket rule by hand.
    /// </summary>
    private static readonly Regex SsisVariableTokenRegex = new("@\\[[^\\]]+\\]", RegexOptions.Compiled);

    /// <summary>
    /// \G anchors the match at the index passed to Match, so a cast is recognised only at the
    /// operand position and never later in the text. An optional third number, the DT_STR code
    /// page, is accepted and ignored. Example: "(DT_WSTR, 50) @[User::Dir]" gives type WSTR and
    /// length 50.
    /// </summary>
    private static readonly Regex StringCastRegex = new(
        @"\G\(\s*DT_(?<type>STR|WSTR)\s*,\s*(?<length>\d+)\s*(?:,\s*\d+\s*)?\)",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

    internal static bool IsConnectionStringProperty(string name)
        => string.Equals(name, ConnectionStringProperty, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Returns the first entry whose name equals "ConnectionString" ignoring case, in the
    /// dictionary's enumeration order, or null when there is none.
    /// </summary>
    internal static string? GetConnectionStringExpression(IReadOnlyDictionary<string, string> propertyExpressions)
    {
        foreach ((string name, string expression) in propertyExpressions)
        {
            if (IsConnectionStringProperty(name))
            {
                return expression;
            }
        }

        return null;
    }

    /// <summary>
    /// Accepts only a parseable expression with at least one variable. The raw part values are
    /// joined with variables left as @[...] tokens, normalized by LandStageNaming with "@[" passed
    /// as the token marker, and a blank result is rejected. For a normalized template T and
    /// boundPrefix "sales/", stagePathName becomes "public.landing_stage/sales/T".
    /// </summary>
    internal static bool TryBuildRuntimeLandPath(
        string expression,
        string boundPrefix,
        out string relativeTemplate,
        out string stagePathName,
        out IReadOnlyList<string> parameters)
    {
        // Outputs start empty so the early returns leave them empty, except relativeTemplate,
        // which keeps whatever the normalizer wrote before failing.
        relativeTemplate = string.Empty;
        stagePathName = string.Empty;
        parameters = Array.Empty<string>();

        if (!TryParse(expression, out IReadOnlyList<SsisPathExpressionPart> parts) ||
            !parts.Any(part => part.IsVariable))
        {
            return false;
        }

        if (!LandStageNaming.TryNormalizeFilesystemPathExpression(
                string.Concat(parts.Select(part => part.Value)),
                "@[",
                out relativeTemplate))
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(relativeTemplate))
        {
            return false;
        }

        // TrimEnd makes "sales/" and "sales" give the same path. IsRuntimeLandPath passes an empty
        // prefix because it needs only the boolean.
        string suffix = boundPrefix.TrimEnd('/');
        stagePathName = $"public.landing_stage/{suffix}/{relativeTemplate}";
        // Repeated variables collapse ignoring case, and the first-seen order is kept.
        parameters = parts
            .Where(part => part.IsVariable)
            .Select(part => SsisVariableReferenceUtils.ConvertToDbtConstantReference(part.Value))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        return parameters.Count > 0;
    }

    internal static bool IsRuntimeLandPath(string expression) =>
        TryBuildRuntimeLandPath(expression, string.Empty, out _, out _, out _);

    internal static (string Expression, IReadOnlyList<(string Original, string DbtConstant)> VariableTokens) SubstituteVariableTokens(
        string stagePathName)
    {
        List<(string Original, string DbtConstant)> variableTokens = new();
        // Each match takes the current count as its index before being added, so placeholders are
        // numbered 0, 1, 2 in order of appearance and a repeated token gets its own entry.
        // Example: "a/@[User::X]/@[User::X]" becomes "a/SCPLACEHOLDER0VAR/SCPLACEHOLDER1VAR" with
        // two tuples.
        string expression = SsisVariableTokenRegex.Replace(
            stagePathName,
            match =>
            {
                int index = variableTokens.Count;
                variableTokens.Add((match.Value, SsisVariableReferenceUtils.ConvertToDbtConstantReference(match.Value)));
                return $"SCPLACEHOLDER{index}VAR";
            });

        return (expression, variableTokens);
    }

    internal static bool TryParse(string expression, out IReadOnlyList<SsisPathExpressionPart> parts) =>
        TryParse(expression, allowStringCasts: false, out parts);

    /// <summary>
    /// Accepts operand ('+' operand)*, where an operand is @[...] or a double-quoted literal,
    /// optionally cast first. expectsOperand alternates between the two states, and any other
    /// character fails with parts left empty. Example: SSIS text "C:\\in\\" + @[User::F] yields the
    /// literal C:\in\ followed by the variable part.
    /// </summary>
    internal static bool TryParse(string expression, bool allowStringCasts, out IReadOnlyList<SsisPathExpressionPart> parts)
    {
        parts = Array.Empty<SsisPathExpressionPart>();
        if (string.IsNullOrWhiteSpace(expression))
        {
            return false;
        }

        List<SsisPathExpressionPart> result = new();
        int index = 0;
        bool expectsOperand = true;

        while (index < expression.Length)
        {
            SkipWhitespace(expression, ref index);
            if (index >= expression.Length)
            {
                break;
            }

            if (expectsOperand)
            {
                int? castLength = null;
                bool castCountsBytes = false;
                if (allowStringCasts)
                {
                    Match cast = StringCastRegex.Match(expression, index);
                    if (cast.Success)
                    {
                        // The regex admits only digits, so this fails only when the length
                        // overflows int, and that rejects the whole expression.
                        if (!int.TryParse(cast.Groups["length"].ValueSpan, NumberStyles.None, CultureInfo.InvariantCulture, out int length))
                        {
                            return false;
                        }
                        castLength = length;
                        castCountsBytes = string.Equals(cast.Groups["type"].Value, "STR", StringComparison.OrdinalIgnoreCase);
                        index += cast.Length;
                        SkipWhitespace(expression, ref index);
                    }
                }

                if (!TryReadOperand(expression, ref index, out SsisPathExpressionPart part))
                {
                    return false;
                }

                // Without a cast, castLength and castCountsBytes keep their defaults, so an uncast
                // operand carries no cast.
                result.Add(part with { CastLength = castLength, CastLengthCountsBytes = castCountsBytes });
                expectsOperand = false;
                continue;
            }

            // After an operand only '+' may follow, so functions, other operators or two adjacent
            // operands make the parse fail.
            if (expression[index] != '+')
            {
                return false;
            }

            index++;
            expectsOperand = true;
        }

        // Rejects a trailing '+', such as "\"a\" +", which leaves an operand expected.
        if (expectsOperand || result.Count == 0)
        {
            return false;
        }

        parts = result;
        return true;
    }

    /// <summary>
    /// With no cast the value passes through unchanged. For DT_STR the value must be all ASCII,
    /// where one character is one byte, so a truncation by character count matches the byte length;
    /// a non-ASCII value returns false. Example: CastLength 3 turns "abcdef" into "abc".
    /// </summary>
    internal static bool TryApplyCast(SsisPathExpressionPart part, string value, out string text)
    {
        text = value;
        if (!part.CastLength.HasValue)
        {
            return true;
        }

        int maxLength = part.CastLength.Value;

        if (part.CastLengthCountsBytes && !Ascii.IsValid(value.AsSpan()))
        {
            return false;
        }

        if (value.Length > maxLength)
        {
            text = value[..maxLength];
        }

        return true;
    }

    /// <summary>
    /// Keeps looping after a failure and returns null if any variable lookup gave null or any cast
    /// failed, literal parts included; otherwise it returns the joined text.
    /// </summary>
    internal static string? Concatenate(
        IReadOnlyList<SsisPathExpressionPart> parts,
        Func<SsisPathExpressionPart, string?> variableValue)
    {
        bool resolvedAll = true;
        StringBuilder resolved = new();
        foreach (SsisPathExpressionPart part in parts)
        {
            string? partValue = part.Value;
            if (part.IsVariable)
            {
                partValue = variableValue(part);
            }

            if (partValue is null || !TryApplyCast(part, partValue, out string casted))
            {
                resolvedAll = false;
                continue;
            }

            resolved.Append(casted);
        }

        return resolvedAll ? resolved.ToString() : null;
    }

    private static bool TryReadOperand(string expression, ref int index, out SsisPathExpressionPart part)
    {
        part = default;
        // An "@[" with no later "]" fails. The stored Value keeps "@" and both brackets, so
        // ConvertToDbtConstantReference receives the full token.
        if (index + 1 < expression.Length && expression[index] == '@' && expression[index + 1] == '[')
        {
            int close = expression.IndexOf(']', index + 2);
            if (close < 0)
            {
                return false;
            }

            part = new SsisPathExpressionPart(IsVariable: true, Value: expression[index..(close + 1)]);
            index = close + 1;
            return true;
        }

        if (expression[index] == '"')
        {
            if (!TryReadQuotedLiteral(expression, ref index, out string literal))
            {
                return false;
            }

            part = new SsisPathExpressionPart(IsVariable: false, Value: literal);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Enters with index on the opening quote and leaves it just past the closing quote. A missing
    /// closing quote returns false.
    /// </summary>
    private static bool TryReadQuotedLiteral(string expression, ref int index, out string literal)
    {
        //SSIS long string literals use a doubled quote ("") as the escape for a quote character.
        literal = string.Empty;
        StringBuilder inner = new();
        index++;
        while (index < expression.Length)
        {
            char c = expression[index];
            if (c == '"')
            {
                if (index + 1 < expression.Length && expression[index + 1] == '"')
                {
                    inner.Append('"');
                    index += 2;
                    continue;
                }

                index++;
                literal = UnescapeSsisString(inner.ToString());
                return true;
            }

            inner.Append(c);
            index++;
        }

        return false;
    }

    /// <summary>
    /// Collapses only doubled backslashes; other backslash sequences such as \n stay as two
    /// characters.
    /// </summary>
    private static string UnescapeSsisString(string value) => value.Replace(@"\\", @"\", StringComparison.Ordinal);

    private static void SkipWhitespace(string expression, ref int index)
    {
        while (index < expression.Length && char.IsWhiteSpace(expression[index]))
        {
            index++;
        }
    }
}
