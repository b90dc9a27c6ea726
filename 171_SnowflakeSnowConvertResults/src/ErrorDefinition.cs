using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Results;

/// <summary>
/// Static description of one error code; Result turns it into an Error by localizing its texts and
/// substituting context values.
/// </summary>
public class ErrorDefinition
{
    public required string Code { get; init; }

    public required ErrorCategory Category { get; init; }

    public required string MessageTemplate { get; init; }

    /// <summary>
    /// Key looked up in the localizer; MessageTemplate is used when no localizer is configured or
    /// the key is not found.
    /// </summary>
    public required string MessageKey { get; init; }

    // Optional suggestion - null means no suggestion
    public string? Suggestion { get; init; }

    /// <summary>
    /// Only consulted when a localizer is configured; Suggestion stays the default text.
    /// </summary>
    public string? SuggestionKey { get; init; }

    // Optional context-specific suggestion keys.
    // Localization lookups fall back from context to base to default.
    public string? CliSuggestionKey { get; init; }

    public string? UiSuggestionKey { get; init; }

    // URL to additional documentation (null if no docs available yet)
    public string? DocsUrl { get; init; }

    [SetsRequiredMembers]
    public ErrorDefinition(
        string code,
        ErrorCategory category,
        string messageTemplate,
        string messageKey,
        string? suggestion = null,
        string? suggestionKey = null,
        string? cliSuggestionKey = null,
        string? uiSuggestionKey = null,
        string? docsUrl = null)
    {
        Code = code;
        Category = category;
        MessageTemplate = messageTemplate;
        MessageKey = messageKey;
        Suggestion = suggestion;
        SuggestionKey = suggestionKey;
        CliSuggestionKey = cliSuggestionKey;
        UiSuggestionKey = uiSuggestionKey;
        DocsUrl = docsUrl;
    }
}
