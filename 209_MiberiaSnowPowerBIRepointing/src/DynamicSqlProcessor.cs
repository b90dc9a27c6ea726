using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Stateless apart from the compiled regex, so one exported instance can serve every report; each
/// call builds its own mapping.
/// </summary>
[Export(typeof(IDynamicSqlProcessor))]
public class DynamicSqlProcessor : IDynamicSqlProcessor
{
    private const string PrefixForId = "__SC_ID";
    private const string ConcatPrefixForId = "__SC_CONCAT";
    private const string SuffixForId = "__";
    private const char DoubleQuoteSymbol = '"';
    private const char AmpersandSymbol = '&';
    private const string ConcatenationReinsertionPattern = "\" & {0} & \"";
    /// <summary>
    /// Matches a parameter spliced into a quoted SQL literal, e.g. '"&amp;Region&amp;"', capturing
    /// only the letters between the ampersands (here Region).
    /// </summary>
    private const string RegexPatternPowerBiParams = @"'\""&([A-Za-z]+)&\""'";
    // This regex should match everything inside the SQL that needs to be migrated
    private readonly Regex compiledParametersRegex = new(RegexPatternPowerBiParams, RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// Returns parameter name to placeholder id; the same name seen twice reuses its first id, so
    /// the dictionary holds one entry per distinct parameter.
    /// </summary>
    public Dictionary<string, string> ReplaceParams(string code, out string changedParamsCode)
    {
        //mapping from the ids that were added to the original parameter values
        var parametersDictionary = new Dictionary<string, string>();

        //here I will use a counter in case it is needed to change the pattern of these ids later on
        var counterKey = 0;

        //we need to replace all parameter expressions in the m code, with new specific ids
        string ReplacePattern(Match match)
        {
            if (!parametersDictionary.TryGetValue(match.Groups[1].Value, out var value))
            {
                // Ids are numbered in order of first appearance, e.g. Region then Year give
                // __SC_ID0__ and __SC_ID1__.
                value = $"{PrefixForId}{counterKey++}{SuffixForId}";
                parametersDictionary.Add(match.Groups[1].Value, value);
            }
            return value;
        }

        // The local function closes over parametersDictionary and counterKey, so both must be
        // declared before this call runs.
        changedParamsCode = compiledParametersRegex.Replace(code, ReplacePattern);

        // I need to return a dictionary with the replaced ids and the respective values.
        return parametersDictionary;
    }

    /// <summary>
    /// Inverse of ReplaceParams: each placeholder id is swapped back for its '"&amp;Name&amp;"'
    /// form; the dictionary keys are the parameter names.
    /// </summary>
    public string ReinsertParamsInCode(string code, Dictionary<string, string> paramsMapping)
    {
        try
        {
            // Plain string replacement: __SC_ID1__ also occurs inside __SC_ID10__, so with ten or
            // more ids an earlier replacement can rewrite part of a later one.
            var result = paramsMapping.Aggregate(code, (current, keyValuePair) => current.Replace(keyValuePair.Value,
                    "'" + DoubleQuoteSymbol + AmpersandSymbol + keyValuePair.Key + AmpersandSymbol + DoubleQuoteSymbol + "'"));
            return result;
        }
        catch
        {
            // On any failure the text comes back unchanged, with placeholders still in it.
            return code;
        }
    }

    /// <summary>
    /// Extracts SQL from concatenation expression and builds bindings mapping.
    /// </summary>
    /// <param name="concatenationExpression">Original concatenation expression, e.g.: "SELECT " &amp; Var1 &amp; " FROM MyTable...".</param>
    /// <param name="extractedSql">SQL concatenation without variables,e.g.: "SELECT placeholder1 FROM MyTable...".</param>
    /// <returns>Mapping of original expression to placeholder, e.g.: { "Var1": "placeholder1" }.</returns>
    public Dictionary<string, string> ExtractSqlFromConcatenation(string concatenationExpression, out string extractedSql)
    {
        var mapping = new Dictionary<string, string>();
        var sqlBuilder = new StringBuilder();
        var counter = 0;
        var index = 0;

        while (index < concatenationExpression.Length)
        {
            SkipWhitespace(concatenationExpression, ref index);

            if (index >= concatenationExpression.Length)
            {
                break;
            }

            if (concatenationExpression[index] == DoubleQuoteSymbol)
            {
                AppendStringLiteralContent(concatenationExpression, ref index, sqlBuilder);
                continue;
            }

            if (concatenationExpression[index] == AmpersandSymbol)
            {
                index++;
                continue;
            }

            // An operand runs up to the next top-level ampersand; repeated operands share one
            // __SC_CONCATn__ placeholder.
            AppendOperandPlaceholder(concatenationExpression, ref index, sqlBuilder, mapping, ref counter);
        }

        extractedSql = sqlBuilder.ToString();
        return mapping;
    }

    /// <summary>
    /// Reinserts concatenation variables into wrapped SQL code using bindings mapping.
    /// </summary>
    /// <param name="wrappedSql">SQL code with placeholders, e.g.: "SELECT placeholder1 FROM MyTable...".</param>
    /// <param name="concatMapping">Mapping of original expression to placeholder, e.g.: { "Var1": "placeholder1" }.</param>
    /// <returns>SQL code with concatenation variables reinserted, e.g.: "SELECT " &amp; Var1 &amp; " FROM MyTable...".</returns>
    public string ReinsertConcatenationVarsInCode(string wrappedSql, Dictionary<string, string> concatMapping)
    {
        try
        {
            // A placeholder followed by a quote sits at the end of a literal, so it becomes '" &
            // Var' with no trailing '& "'; this pass must run before the general one, which would
            // otherwise consume it.
            var result = concatMapping.Aggregate(wrappedSql, (current, kvp) =>
                current.Replace(kvp.Value + DoubleQuoteSymbol, DoubleQuoteSymbol + " " + AmpersandSymbol + " " + kvp.Key)
                       .Replace(kvp.Value, string.Format(ConcatenationReinsertionPattern, kvp.Key)));
            return result;
        }
        catch
        {
            // Any exception leaves the SQL with its placeholders unreplaced.
            return wrappedSql;
        }
    }

    private static void SkipWhitespace(string text, ref int index)
    {
        while (index < text.Length && char.IsWhiteSpace(text[index]))
        {
            index++;
        }
    }

    /// <summary>
    /// Expects index on the opening quote; on return index is just past the closing quote, or at
    /// the end of text if the literal is unterminated.
    /// </summary>
    private static void AppendStringLiteralContent(string text, ref int index, StringBuilder sqlBuilder)
    {
        index++; // skip opening quote

        while (index < text.Length)
        {
            var ch = text[index];

            if (ch == DoubleQuoteSymbol)
            {
                // In M a doubled quote inside a literal stands for one quote character, so "a""b"
                // yields a"b.
                if (index + 1 < text.Length && text[index + 1] == DoubleQuoteSymbol)
                {
                    // Escaped double quote inside M string literal.
                    sqlBuilder.Append(DoubleQuoteSymbol);
                    index += 2;
                    continue;
                }

                index++; // skip closing quote
                break;
            }

            sqlBuilder.Append(ch);
            index++;
        }
    }

    private static void AppendOperandPlaceholder(string text, ref int index, StringBuilder sqlBuilder, Dictionary<string, string> mapping, ref int counter)
    {
        var operand = ReadOperand(text, ref index);

        // Guards against a lone stray character such as a closing bracket: an empty operand would
        // otherwise leave index unmoved and loop forever.
        if (string.IsNullOrEmpty(operand))
        {
            index++;
            return;
        }

        if (!mapping.TryGetValue(operand, out var placeholder))
        {
            placeholder = $"{ConcatPrefixForId}{counter++}{SuffixForId}";
            mapping[operand] = placeholder;
        }

        sqlBuilder.Append(placeholder);
    }

    /// <summary>
    /// Stops only at an ampersand outside quotes and brackets, so Text.From(a &amp; b) stays one
    /// operand.
    /// </summary>
    private static string ReadOperand(string text, ref int index)
    {
        var start = index;
        var depth = 0;
        var inString = false;

        while (index < text.Length)
        {
            var ch = text[index];

            if (ch == DoubleQuoteSymbol)
            {
                // A doubled quote inside a quoted operand is skipped whole so it doesn't toggle
                // inString.
                if (inString && index + 1 < text.Length && text[index + 1] == DoubleQuoteSymbol)
                {
                    index += 2;
                    continue;
                }

                inString = !inString;
                index++;
                continue;
            }

            if (!inString && ch is '(' or '[' or '{')
            {
                depth++;
            }
            else if (!inString && ch is ')' or ']' or '}')
            {
                depth--;
            }

            if (!inString && depth == 0 && ch == AmpersandSymbol)
            {
                break;
            }

            index++;
        }

        // The range excludes the stopping ampersand, and Trim drops surrounding spaces so "Var1 "
        // and "Var1" map to the same key.
        return text[start..index].Trim();
    }
}
