using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Snowflake.SnowConvert.Results;

public class Result
{
    private static IStringLocalizer? _localizer;

    /// <summary>
    /// Registration of the error definitions is triggered here so lookups in GetLocalizedError find
    /// them.
    /// </summary>
    static Result()
    {
        ScErrors.EnsureInitialized();
    }

    [JsonProperty("ok")]
    public bool Ok { get; }

    [JsonProperty("error")]
    public Error? Error { get; }

    protected Result(bool ok, Error? error)
    {
        Ok = ok;
        Error = error;
    }

    /// <summary>
    /// Configures the localization for error messages.
    /// Should be called once during application startup.
    /// </summary>
    public static void ConfigureLocalization(IStringLocalizer localizer)
    {
        // Stored in a static field, so the last call wins for every Result in the process.
        _localizer = localizer;
    }

    /// <summary>
    /// Gets the configured string localizer for errors.
    /// Returns null if not configured.
    /// </summary>
    public static IStringLocalizer? GetLocalizer()
    {
        return _localizer;
    }

    public static Result Success() => new(true, null);

    /// <summary>
    /// Creates a failure result with a localized error message.
    /// </summary>
    /// <param name="errorCode">The error code</param>
    /// <param name="context">Context values used to populate error details. Any additional templated context is automatically added to the error details</param>
    public static Result Failure(string errorCode, params (string Key, object Value)[] context)
    {
        var error = GetLocalizedError(errorCode, context);
        return new Result(false, error);
    }

    /// <summary>
    /// Fails with an additional "Details" context, where all freeform text conversion details are stored.
    /// </summary>
    /// <param name="errorCode">The error code</param>
    /// <param name="details">Details are logged, but never shown to the user. Use this for technical details that are relevant for debugging, but should not be presented to the user</param>
    /// <param name="context">Context values used to populate error details. Any additional templated context is automatically added to the error details</param>
    public static Result Failure(string errorCode, string details, params (string Key, object Value)[] context)
    {
        // Details is prepended, so it becomes the first context entry and is substituted into
        // templates like any other key.
        var detailsContext = context.Prepend((Error.DetailsKey, (object)details)).ToArray();
        return Failure(errorCode, detailsContext);
    }

    /// <summary>
    /// Creates a failure result with a pre-defined <see cref="Error"/> object without localization.
    /// </summary>
    public static Result Failure(Error error)
    {
        return new Result(false, error);
    }

    /// <summary>
    /// Create (but not return) an error object for the given error and context.
    /// Useful for logging before failing when using a return value.
    /// </summary>
    public static Error CreateError(string errorCode, params (string Key, object Value)[] context)
    {
        return GetLocalizedError(errorCode, context);
    }

    /// <summary>
    /// Fails with an additional "Details" context, where all freeform text conversion details are stored.
    /// </summary>
    /// <param name="errorCode">Error code to build error log</param>
    /// <param name="details">Details are logged, but never shown to the user. Use this for technical details that are relevant for debugging, but should not be presented to the user</param>
    /// <param name="context">Context values used to populate error details. Any additional templated context is automatically added to the error details</param>
    public static Error CreateError(string errorCode, string details, params (string Key, object Value)[] context)
    {
        var detailsContext = context.Prepend((Error.DetailsKey, (object)details)).ToArray();
        return GetLocalizedError(errorCode, detailsContext);
    }

    internal static Error GetLocalizedError(string errorCode, params (string Key, object? Value)[] context)
    {
        // An unregistered code throws rather than producing a failure result.
        var errorDefinition = ErrorRegistry.GetDefinition(errorCode)
            ?? throw new InvalidOperationException($"Error code '{errorCode}' is not registered.");

        // Localize the base template; non-context localization returns the default used for fallbacks
        var messageTemplate = Localize(errorDefinition.MessageTemplate, errorDefinition.MessageKey);
        var suggestion = Localize(errorDefinition.Suggestion, errorDefinition.SuggestionKey);
        // The already-localized base suggestion is the fallback, so a missing CLI key yields the
        // base suggestion, and that in turn the definition default.
        var cliSuggestion = Localize(suggestion, errorDefinition.CliSuggestionKey);
        var uiSuggestion = Localize(suggestion, errorDefinition.UiSuggestionKey);

        // Substitute {Key} placeholders with context values
        messageTemplate = SubstitutePlaceholders(messageTemplate, context);
        // Substitution runs after localization so localized texts may use the same {Key}
        // placeholders.
        suggestion = SubstitutePlaceholders(suggestion, context);
        cliSuggestion = SubstitutePlaceholders(cliSuggestion, context);
        uiSuggestion = SubstitutePlaceholders(uiSuggestion, context);

        // ToDictionary throws on duplicate keys, so passing a key twice, or "Details" alongside
        // the details overload, fails here.
        var contextDictionary = context.ToDictionary(x => x.Key, x => x.Value);

        return new Error(
            errorDefinition.Code,
            errorDefinition.Category,
            messageTemplate,
            suggestion,
            cliSuggestion,
            uiSuggestion,
            errorDefinition.DocsUrl,
            contextDictionary);
    }

    [return: NotNullIfNotNull(nameof(template))]
    private static string? SubstitutePlaceholders(string? template, (string Key, object? Value)[] context)
    {
        if (template is null)
        {
            return null;
        }

        foreach (var (key, value) in context)
        {
            // Exact, case-sensitive match on "{key}"; a null value becomes an empty string and
            // placeholders with no context entry stay as written.
            template = template.Replace($"{{{key}}}", value?.ToString() ?? string.Empty);
        }
        return template;
    }

    /// <remarks> Same return value semantics as localizer, <br/> - null if default is null; <br/> - default if no localization is configured or key is null; <br/> - localized value if key exists in localization, otherwise default </remarks>
    [return: NotNullIfNotNull(nameof(defaultValue))]
    private static string? Localize(string? defaultValue, string? key)
    {
        if (_localizer is null || key is null)
        {
            return defaultValue;
        }
        var localized = _localizer[key];
        // A missing key falls back to the default instead of the key name the localizer returns.
        return localized.ResourceNotFound ? defaultValue : localized.Value;
    }
}

public class Result<T> : Result
{
    /// <summary>
    /// Repeated here because the generic type has its own static constructor and may be used before
    /// the base one runs.
    /// </summary>
    static Result()
    {
        ScErrors.EnsureInitialized();
    }

    [JsonProperty("data")]
    public T? Data { get; }

    private Result(bool ok, T? data, Error? error)
        : base(ok, error)
    {
        Data = data;
    }

    public static Result<T> Success(T value) => new(true, value, null);

    /// <summary>Creates a failure result with a localized error message.</summary>
    public new static Result<T> Failure(string errorCode, params (string Key, object Value)[] context)
    {
        var error = Result.GetLocalizedError(errorCode, context);
        return new Result<T>(false, default, error);
    }

    /// <summary>
    /// Fails with an additional "Details" context, where all freeform text conversion details are stored.
    /// </summary>
    /// <param name="errorCode">The error code</param>
    /// <param name="details">Details are logged, but never shown to the user. Use this for technical details that are relevant for debugging, but should not be presented to the user</param>
    /// <param name="context">Context values used to populate error details. Any additional templated context is automatically added to the error details</param>
    public static new Result<T> Failure(string errorCode, string details, params (string Key, object Value)[] context)
    {
        var detailsContext = context.Prepend((Error.DetailsKey, (object)details)).ToArray();
        return Result<T>.Failure(errorCode, detailsContext);
    }

    /// <remarks>Creates a failure result with a pre-defined <see cref="Error"/> object without localization.</remarks>
    public new static Result<T> Failure(Error error)
    {
        return new Result<T>(false, default, error);
    }

    /// <summary>
    /// Returns true on success and populates <paramref name="data"/>.
    /// On failure returns false, populates <paramref name="error"/>, and <paramref name="data"/> is default.
    /// Avoids separate checks on Ok and Data being non-null.
    /// </summary>
    public bool TryRead([MaybeNullWhen(false)] out T data, [NotNullWhen(false)] out Error? error)
    {
        if (Ok)
        {
            // An Ok result holding a null Data throws, so Success(null) can be built but not read
            // with TryRead.
            data = Data ?? throw new InvalidOperationException($"Result<{typeof(T).Name}> is Ok but Data is null.");
            error = null;
            return true;
        }
        data = default;
        error = Error;
        return false;
    }
}
