using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.SnowConvert.Results;

public class Error
{
    internal const string DetailsKey = "Details";

    // Reserved saying for these key names, they are used as placeholders in the structured log and should not be set on Context
    private const string CodeHole = "Code";

    private const string CategoryHole = "Category";

    private const string MessageHole = "Message";

    [JsonProperty("code")]
    public string Code { get; }

    [JsonProperty("category")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ErrorCategory Category { get; }

    [JsonProperty("message")]
    public string Message { get; }

    [JsonProperty("suggestion")]
    public string? Suggestion { get; }

    [JsonIgnore]
    public string? CliSuggestion { get; }

    [JsonIgnore]
    public string? UiSuggestion { get; }

    [JsonProperty("docsUrl")]
    public string? DocsUrl { get; }

    [JsonProperty("context")]
    public IReadOnlyDictionary<string, object?> Context { get; }

    /// <summary>
    /// Free-form technical details about the error (e.g. stack trace, exception message, or network trace).
    /// </summary>
    [JsonIgnore]
    public string? Details
    {
        get
        {
            // Details lives only in Context under DetailsKey, so it is serialized as part of
            // "context" even though this property is ignored.
            if (!Context.TryGetValue(DetailsKey, out var value))
            {
                return null;
            }
            return value?.ToString();
        }
    }

    internal Error(
        string code,
        ErrorCategory category,
        string message,
        string? suggestion = null,
        string? cliSuggestion = null,
        string? uiSuggestion = null,
        string? docsUrl = null,
        Dictionary<string, object?>? context = null)
    {
        Code = code;
        Category = category;
        Message = message;
        Suggestion = suggestion;
        CliSuggestion = cliSuggestion;
        UiSuggestion = uiSuggestion;
        DocsUrl = docsUrl;
        // A null context becomes an empty dictionary, so Context is never null for callers.
        Context = context ?? new Dictionary<string, object?>();
    }

    public string? GetSuggestion(SuggestionContext suggestionContext = SuggestionContext.Default)
    {
        return suggestionContext switch
        {
            SuggestionContext.Cli => CliSuggestion,
            SuggestionContext.Ui => UiSuggestion,
            _ => Suggestion,
        };
    }

    /// <summary>
    /// Renders the error as a structured log template plus values.
    /// <c>{Code}</c>, <c>{Category}</c> and <c>{Message}</c> are logger placeholders
    /// so the structured fields are searchable; context placeholders are appended with
    /// keys normalized to valid identifier-style hole names (non-word characters removed).
    /// Use as:
    /// <code>
    /// var (template, values) = error.ToStructuredLog();
    /// logger.LogError(template, values);
    /// </code>
    /// </summary>
    public (string Template, object[] Values) ToStructuredLog()
    {
        // Doubled braces in the interpolated string emit literal braces, so the template starts as
        // "Error {Code} ({Category}): {Message}" and the first three values line up with these
        // holes in order.
        var template = $"Error {{{CodeHole}}} ({{{CategoryHole}}}): {{{MessageHole}}}";
        var values = new List<object?> { Code, Category, Message };
        if (Context.Count > 0)
        {
            // Seeded with the three fixed hole names so a context key such as "Code" gets a
            // distinct hole like "Code2" instead of colliding with the header fields.
            var holeNames = new HashSet<string>([CodeHole, CategoryHole, MessageHole], StringComparer.Ordinal);
            var parts = new List<string>(Context.Count);
            foreach (var (key, value) in Context)
            {
                // The key text is escaped because braces in it would otherwise be read as holes by
                // the logger; the hole name itself is sanitized separately.
                parts.Add($"{EscapeTemplateText(key)}={{{HoleName(key, holeNames)}}}");
                // Values are appended in the same order as the parts, keeping each hole aligned
                // with its value.
                values.Add(value);
            }
            template += " - " + string.Join(", ", parts);
        }
        return (template, values.ToArray());
    }

    private static string EscapeTemplateText(string text) =>
        text.Replace("{", "{{", StringComparison.Ordinal)
            .Replace("}", "}}", StringComparison.Ordinal);

    /// <summary>
    /// Builds a hole name unique within one log call, adding the name to the taken set as a side
    /// effect.
    /// </summary>
    private static string HoleName(string key, HashSet<string> taken)
    {
        // Keeps only ASCII letters, digits and underscore, for example "file-path" becomes
        // "filepath".
        var sanitized = new string(key.Where(c => char.IsAsciiLetterOrDigit(c) || c == '_').ToArray());
        // Empty or all-digit names get a "Context" prefix, so "" becomes "Context" and "42"
        // becomes "Context42".
        if (sanitized.Length == 0 || sanitized.All(char.IsAsciiDigit))
        {
            sanitized = "Context" + sanitized;
        }

        var candidate = sanitized;
        var suffix = 2;
        // On a clash a numeric suffix starting at 2 is tried, so a second "filepath" becomes
        // "filepath2" and a third "filepath3".
        while (!taken.Add(candidate))
        {
            candidate = sanitized + suffix;
            suffix++;
        }
        return candidate;
    }

    /// <summary>
    /// Renders the error as a plain single-line message (e.g. for exceptions and CLI log lines);
    /// prefer <see cref="ToStructuredLog"/> for loggers.
    /// </summary>
    public string ToExceptionMessage()
    {
        // Unlike the structured form, keys and values are written raw with no escaping or
        // renaming.
        var message = $"Error {Code} ({Category}): {Message}";
        if (Context.Count > 0)
        {
            var contextParts = string.Join(", ", Context.Select(kvp => $"{kvp.Key}={kvp.Value}"));
            message += " - " + contextParts;
        }
        return message;
    }
}
