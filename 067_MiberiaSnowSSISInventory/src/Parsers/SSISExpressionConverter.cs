using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Converts SSIS expressions to equivalent SQL Server syntax.
/// </summary>
public static class SSISExpressionConverter
{
    #region Regex patterns (compiled once per process)

    // Regex to match SSIS cast expressions with function calls
    private static readonly Regex FunctionCallPattern = new(
        @"\(DT_([^,\)]+)(?:,([^,\)]+))?(?:,([^,\)]+))?\)([a-zA-Z0-9_]+\((?:[^()]|(?<open>\()|(?<-open>\)))*(?(open)(?!))\))",
        RegexOptions.Compiled);

    // Regex to match SSIS cast expressions with parenthesized expressions
    private static readonly Regex ParenthesizedPattern = new(
        @"\(DT_([^,\)]+)(?:,([^,\)]+))?(?:,([^,\)]+))?\)\((?:[^()]|(?<open>\()|(?<-open>\)))*(?(open)(?!))\)",
        RegexOptions.Compiled);

    // Regex to match SSIS cast expressions with string literals
    private static readonly Regex StringPattern = new(
        @"\(DT_([^,\)]+)(?:,([^,\)]+))?(?:,([^,\)]+))?\)(""[^""]*"")",
        RegexOptions.Compiled);

    // Regex to match simple SSIS cast expressions without functions or parentheses
    private static readonly Regex SimplePattern = new(
        @"\(DT_([^,\)]+)(?:,([^,\)]+))?(?:,([^,\)]+))?\)([^(),\s]+)",
        RegexOptions.Compiled);

    // Regex to match NULL(DT_XXX) patterns which are special SSIS type cast syntax
    private static readonly Regex NullTypeCastPattern = new(
        @"NULL\(DT_([^,\)]+)(?:,([^,\)]+))?(?:,([^,\)]+))?\)",
        RegexOptions.Compiled);

    // Cache for dynamically constructed function-name regexes
    private static readonly Dictionary<string, Regex> FunctionRegexCache =
        new(StringComparer.OrdinalIgnoreCase);
    #endregion

    // Function name mappings (SSIS → SQL)
    private static readonly Dictionary<string, string> FunctionMappings = new(StringComparer.OrdinalIgnoreCase)
    {
        // String functions
        {"left", "LEFT"},
        {"right", "RIGHT"},
        {"substring", "SUBSTRING"},
        {"len", "LEN"},
        {"trim", "TRIM"},
        {"ltrim", "LTRIM"},
        {"rtrim", "RTRIM"},
        {"upper", "UPPER"},
        {"lower", "LOWER"},
        {"replace", "REPLACE"},

        // Date functions
        {"dateadd", "DATEADD"},
        {"datediff", "DATEDIFF"},
        {"getdate", "GETDATE"},
        {"isdate", "ISDATE"},

        // Null handling
        {"isnull", "ISNULL"},

        // Math functions
        {"abs", "ABS"},
        {"ceiling", "CEILING"},
        {"floor", "FLOOR"},
        {"round", "ROUND"}
    };

    // DataType mappings (SSIS → SQL)
    private static readonly Dictionary<string, string> DataTypeMap = new(StringComparer.OrdinalIgnoreCase)
    {
        // String types
        {"str", "VARCHAR({0})"},
        {"wstr", "NVARCHAR({0})"},
        
        // Integer types
        {"i1", "TINYINT"},
        {"ui1", "TINYINT"},
        {"i2", "SMALLINT"},
        {"ui2", "SMALLINT"},
        {"i4", "INT"},
        {"ui4", "INT"},
        {"i8", "BIGINT"},
        {"ui8", "BIGINT"},
        
        // Float types
        {"r4", "REAL"},
        {"r8", "FLOAT"},
        {"cy", "MONEY"}, // Currency
        
        // Boolean

        {"bool", "BIT"},
        
        // Date/time types
        {"date", "DATETIME"},
        {"dbdate", "DATE"},
        {"dbtime", "TIME"},
        {"dbtimestamp", "DATETIME2"},
        {"numeric", "NUMERIC({0},{1})"},
        {"decimal", "DECIMAL({0},{1})"},
        
        // Other types
        {"bytes", "VARBINARY(MAX)"},
        {"guid", "UNIQUEIDENTIFIER"}
    };

    /// <summary>
    /// Converts an SSIS expression to equivalent SQL Server syntax.
    /// </summary>
    /// <param name="ssisExpression">The SSIS expression to convert</param>
    /// <param name="returnQuoted">Whether to return the result as a single-quoted string</param>
    /// <returns>The equivalent SQL Server expression</returns>
    public static string ConvertToSql(string ssisExpression, bool returnQuoted = false)
    {
        // Blank or null input yields an empty string even when returnQuoted is true, so callers
        // never get a pair of empty quotes back.
        if (string.IsNullOrWhiteSpace(ssisExpression))
            return string.Empty;

        // Process type casting expressions first
        var result = ssisExpression;

        // Handle NULL(DT_XXX) patterns first
        result = ConvertNullTypeCasts(result);

        // Handle general type casts
        result = ConvertTypeCasts(result);

        // Convert conditional expressions
        result = ConvertConditionalExpressions(result);

        // Convert standard functions
        result = ConvertFunctions(result);

        // Convert operators
        result = result.Replace("||", "OR").Replace("&&", "AND");

        // Return with quotes if requested
        return returnQuoted ? $"'{result.Replace("'", "''")}'" : result;
    }

    #region Type Casting Functions

    /// <summary>
    /// Processes SSIS type cast expressions and converts them to SQL CONVERT expressions.
    /// Handles various SSIS type cast forms: simple, with functions, with parenthesized expressions,
    /// and with string literals.
    /// </summary>
    private static string ConvertTypeCasts(string expression)
    {
        // The "DT_" check is case-sensitive, so lowercase "dt_" casts skip conversion entirely,
        // even though the type lookup itself ignores case.
        if (string.IsNullOrEmpty(expression) || !expression.Contains("DT_"))
            return expression;

        var result = expression;
        // Starts true only to enter the loop; each pass rewrites at most one cast, so the loop
        // ends once no pattern matches anything.
        var changed = true;

        // Process each type cast form iteratively until no more changes are made
        while (changed)
        {
            // Only one pattern is applied per pass, and the else-if chain fixes priority: a
            // function-call cast is tried before a parenthesized one, which is tried before a
            // string or a bare operand. Reordering changes which span a cast captures, e.g.
            // "(DT_I4)LEN(x)" would otherwise match SimplePattern as just "LEN".
            changed = false;

            // Process each pattern type and track if changes were made
            if (TryConvertFunctionCallTypeCast(ref result))
                changed = true;
            else if (TryConvertParenthesizedTypeCast(ref result))
                changed = true;
            else if (TryConvertStringTypeCast(ref result))
                changed = true;
            else if (TryConvertSimpleTypeCast(ref result))
                changed = true;
        }

        return result;
    }

    /// <summary>
    /// Attempts to convert SSIS type cast expressions with function calls.
    /// </summary>
    private static bool TryConvertFunctionCallTypeCast(ref string expression)
    {
        // Group 4 is the function name plus its balanced argument list, matched with .NET
        // balancing groups, so nested calls such as "(DT_STR,10,1252)LEFT(TRIM(a),3)" are taken
        // whole.
        var match = FunctionCallPattern.Match(expression);
        if (!match.Success)
            return false;

        string dataType = match.Groups[1].Value;
        // For DT_STR the second cast argument is the length and the third is a code page, yet it
        // still lands in "scale"; for string types GetSqlDataType ignores it.
        string length = match.Groups[2].Success ? match.Groups[2].Value : null;
        string scale = match.Groups[3].Success ? match.Groups[3].Value : null;
        string functionCall = match.Groups[4].Value;

        string sqlDataType = GetSqlDataType(dataType, length, scale);
        string replacement = $"CONVERT({sqlDataType}, {functionCall})";

        // The splice drops the "(DT_...)" prefix from the string, so the rewritten span no longer
        // contains that cast and the loop in ConvertTypeCasts cannot match the same cast again.
        expression = expression.Substring(0, match.Index) +
                    replacement +
                    expression.Substring(match.Index + match.Length);
        return true;
    }

    /// <summary>
    /// Attempts to convert SSIS type cast expressions with parenthesized expressions.
    /// </summary>
    private static bool TryConvertParenthesizedTypeCast(ref string expression)
    {
        var match = ParenthesizedPattern.Match(expression);
        if (!match.Success)
            return false;

        string dataType = match.Groups[1].Value;
        string length = match.Groups[2].Success ? match.Groups[2].Value : null;
        string scale = match.Groups[3].Success ? match.Groups[3].Value : null;
        string matchValue = match.Value;
        // The operand begins just after the first ')' following "DT_", which is the close of the
        // cast header, because the header pattern forbids ')' inside it. For "(DT_I4)(a+b)" this
        // yields "(a+b)", with its parentheses kept.
        string paranthesizedExpression = matchValue.Substring(matchValue.IndexOf(')', matchValue.IndexOf("DT_")) + 1);

        string sqlDataType = GetSqlDataType(dataType, length, scale);
        string replacement = $"CONVERT({sqlDataType}, {paranthesizedExpression})";

        expression = expression.Substring(0, match.Index) +
                    replacement +
                    expression.Substring(match.Index + match.Length);
        return true;
    }

    /// <summary>
    /// Attempts to convert SSIS type cast expressions with string literals.
    /// </summary>
    private static bool TryConvertStringTypeCast(ref string expression)
    {
        var match = StringPattern.Match(expression);
        if (!match.Success)
            return false;

        string dataType = match.Groups[1].Value;
        string length = match.Groups[2].Success ? match.Groups[2].Value : null;
        string scale = match.Groups[3].Success ? match.Groups[3].Value : null;
        // The literal keeps its double quotes, so the CONVERT argument stays in package syntax,
        // e.g. "(DT_WSTR,5)\"abc\"" becomes CONVERT(NVARCHAR(5), "abc").
        string stringLiteral = match.Groups[4].Value;

        string sqlDataType = GetSqlDataType(dataType, length, scale);
        string replacement = $"CONVERT({sqlDataType}, {stringLiteral})";

        expression = expression.Substring(0, match.Index) +
                    replacement +
                    expression.Substring(match.Index + match.Length);
        return true;
    }

    /// <summary>
    /// Attempts to convert simple SSIS type cast expressions without functions or parentheses.
    /// </summary>
    private static bool TryConvertSimpleTypeCast(ref string expression)
    {
        var match = SimplePattern.Match(expression);
        if (!match.Success)
            return false;

        string dataType = match.Groups[1].Value;
        string length = match.Groups[2].Success ? match.Groups[2].Value : null;
        string scale = match.Groups[3].Success ? match.Groups[3].Value : null;
        // Group 4 is the run of characters up to the next parenthesis, comma or whitespace. In
        // "(DT_I4)@[User::X] + 1" it is "@[User::X]", and in "(DT_I4)a+b" it is "a+b".
        string paranthesizedExpression = match.Groups[4].Value;

        string sqlDataType = GetSqlDataType(dataType, length, scale);
        string replacement = $"CONVERT({sqlDataType}, {paranthesizedExpression})";

        expression = expression.Substring(0, match.Index) +
                    replacement +
                    expression.Substring(match.Index + match.Length);
        return true;
    }

    /// <summary>
    /// Processes NULL(DT_XXX) patterns and converts them to SQL CAST(NULL AS ...) expressions.
    /// Returns the original expression if no NULL DT_ patterns are found.
    /// </summary>
    private static string ConvertNullTypeCasts(string expression)
    {
        var result = expression;
        // This runs before ConvertTypeCasts so that "NULL(DT_I4)" is not read as a cast whose
        // operand is the next token. After replacement, no "DT_" is left for the later patterns to
        // find.
        var matches = NullTypeCastPattern.Matches(expression);

        // Process matches from end to start to avoid index shifting when replacing
        for (int i = matches.Count - 1; i >= 0; i--)
        {
            var match = matches[i];
            string dataType = match.Groups[1].Value;
            string length = match.Groups[2].Success ? match.Groups[2].Value : null;
            string scale = match.Groups[3].Success ? match.Groups[3].Value : null;

            string sqlDataType = GetSqlDataType(dataType, length, scale);
            string replacement = $"CAST(NULL AS {sqlDataType})";

            // Replace the matched section with the SQL equivalent
            result = result.Substring(0, match.Index) + replacement +
                    result.Substring(match.Index + match.Length);
        }

        return result;
    }

    /// <summary>
    /// Returns the SQL data type based on SSIS data type.
    /// </summary>
    private static string GetSqlDataType(string dataType, string length, string scale = null)
    {
        // Remove DT_ prefix if present
        if (dataType.StartsWith("DT_", StringComparison.OrdinalIgnoreCase))
            dataType = dataType.Substring(3);

        // The lookup ignores case, so "WSTR" and "wstr" both map. Unknown types, including a lone
        // "DT_", fall back to VARCHAR(255).
        if (DataTypeMap.TryGetValue(dataType, out var sqlType))
        {
            // Check "{1}" before "{0}", because both numeric entries contain both placeholders.
            // Defaults: "(DT_NUMERIC)" gives NUMERIC(18,0) and "(DT_WSTR)" gives NVARCHAR(255).
            if (sqlType.Contains("{1}") && scale == null && dataType.Equals("decimal", StringComparison.OrdinalIgnoreCase))
                return string.Format(sqlType, "18", length ?? "0");
            else if (sqlType.Contains("{1}"))
                return string.Format(sqlType, length ?? "18", scale ?? "0");
            else if (sqlType.Contains("{0}"))
                return string.Format(sqlType, length ?? "255");
            else
                return sqlType;
        }

        // Default fallback
        return "VARCHAR(255)";
    }
    #endregion

    #region Conditional Expression Functions

    /// <summary>
    /// Converts SSIS conditional expressions (condition ? true-part : false-part) to SQL CASE WHEN syntax.
    /// </summary>
    private static string ConvertConditionalExpressions(string expression)
    {
        // Any '?' together with a ':' triggers the rewrite, even one inside a quoted literal or a
        // "User::X" variable reference, because the split below does not look at quotes.
        if (!expression.Contains("?") || !expression.Contains(":"))
            return expression;

        try
        {
            // This is a simplistic approach - complex expressions with nested ternaries would need more robust parsing
            var parts = expression.Split(new[] { '?' }, 2);
            var condition = parts[0].Trim();

            var resultParts = new Regex(@"(?<!:):(?!:)").Split(parts[1], 2);
            var truePart = resultParts[0].Trim();
            var falsePart = resultParts[1].Trim();

            // Convert SSIS comparison operators to SQL
            condition = condition.Replace("==", "=");

            return $"CASE WHEN {condition} THEN {truePart} ELSE {falsePart} END";
        }
        catch
        {
            // If parsing fails, return the original expression
            return expression;
        }
    }
    #endregion

    #region Function Conversion Functions

    /// <summary>
    /// Converts SSIS functions to equivalent SQL functions.
    /// </summary>
    private static string ConvertFunctions(string expression)
    {
        var result = expression;

        // This runs after the cast and conditional rewrites, so function names inside the CONVERT
        // and CASE text they produce are uppercased as well.
        foreach (var function in FunctionMappings)
        {
            // Only attempt replacement if the function name appears in the expression
            if (result.Contains(function.Key + "(", StringComparison.OrdinalIgnoreCase))
            {
                // Retrieve or construct the regex for this function name, using a cache
                if (!FunctionRegexCache.TryGetValue(function.Key, out var fnRegex))
                {
                    fnRegex = new Regex(
                        Regex.Escape(function.Key) + @"\(",
                        RegexOptions.IgnoreCase | RegexOptions.Compiled);
                    // The cache is a plain Dictionary in a static class, so concurrent calls can
                    // write to it at the same time.
                    FunctionRegexCache[function.Key] = fnRegex;
                }
                result = fnRegex.Replace(result, function.Value + "(");
            }
        }

        return result;
    }
    #endregion
}
