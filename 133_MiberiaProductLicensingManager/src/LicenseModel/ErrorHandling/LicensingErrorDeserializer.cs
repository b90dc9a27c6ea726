/*
 * Turns an error body from the licensing service into an IError. It parses the JSON, unwraps a
 * JSON string that itself holds an object, and reads the kind by name or number. From the kind it
 * builds the matching typed error out of its fields, then replaces the built message with the
 * service's message when one is present. Field names match case-insensitively, and a missing field
 * falls back to a default instead of failing.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Contracts.Controller;
using Newtonsoft.Json.Linq;

namespace Miberia.Product.Licensing.LicenseModel.ErrorHandling;

/// <summary>
/// Reads the licensing error the licensing service returns as JSON (kind by name or number,
/// message, and the data of the kind). Text that is not JSON throws a JsonException.
/// </summary>
public static class LicensingErrorDeserializer
{
    public static IError DeserializeLicensingError(string content)
    {
        // Throws when the content is not valid JSON, since the parse is not guarded.
        var token = JToken.Parse(content);
        if (token.Type == JTokenType.String)
        {
            // Some answers wrap the error object in a JSON string.
            var inner = token.Value<string>() ?? string.Empty;
            // Only a string whose first non-blank character is '{' is parsed again, recursively.
            // Any other string becomes the message of an unexpected error.
            return inner.TrimStart().StartsWith('{')
                ? DeserializeLicensingError(inner)
                : LicensingErrorFactory.CreateUnexpectedLicensingError(new Exception(inner));
        }

        // An array or a number, or an object whose Kind is missing or not a known kind, becomes an
        // unexpected error whose message is the whole raw content.
        if (token is not JObject error || !TryReadKind(Get(error, "Kind"), out var kind))
        {
            return LicensingErrorFactory.CreateUnexpectedLicensingError(new Exception(content));
        }

        var message = Get(error, "Message")?.Value<string>();
        // Kinds without fields of their own get the factory's stock message.
        // ExecutionModeNotSupportedError accepts either RequestExecutionMode or
        // RequestedExecutionMode, and the first one that can be read wins.
        IError result = kind switch
        {
            ErrorKind.EarlyLicenseUsageError => new EarlyLicenseUsageError(Date(error, "StartDate"), Date(error, "CurrentDate")),
            ErrorKind.ExecutionModeNotSupportedError => new ExecutionModeNotSupportedError(Mode(error, "RequestExecutionMode", "RequestedExecutionMode"), Mode(error, "SupportedExecutionMode")),
            ErrorKind.ExpiredLicenseError => new ExpiredLicenseError(Date(error, "ExpirationDate")),
            ErrorKind.FeatureNotSupportedError => new FeatureNotSupportedError(Get(error, "FeatureName")?.Value<string>() ?? string.Empty),
            ErrorKind.InconsistentDatesLicensingError => new InconsistentDatesLicensingError(Date(error, "LastTimeUsed"), Date(error, "CurrentDate")),
            ErrorKind.MaxLicenseUnitsExceededError => new MaxLicenseUnitsExceededError(Get(error, "UnitType")?.Value<string>() ?? string.Empty,
                Get(error, "UnitsLeft")?.Value<long>() ?? 0, Get(error, "UnitsRequiredForThisExecution")?.Value<long>() ?? 0),
            ErrorKind.MaxDownloadsReachedError => new MaxDownloadsReachedError(Get(error, "AvailableActivations")?.Value<int>() ?? 0),
            _ => LicensingErrorFactory.CreateLicensingError(kind),
        };
        // A missing or empty Message keeps the text the error built from its own fields.
        if (!string.IsNullOrEmpty(message))
        {
            result.Message = message;
        }

        return result;
    }

    private static JToken? Get(JObject error, string name) =>
        error.GetValue(name, StringComparison.OrdinalIgnoreCase);

    private static bool TryReadKind(JToken? token, out ErrorKind kind)
    {
        kind = default;
        // An integer kind must be a defined ErrorKind value to count, while a string kind is
        // parsed by name ignoring case. Any other token type, or a missing token, gives false.
        return token?.Type switch
        {
            JTokenType.Integer => Enum.IsDefined(typeof(ErrorKind), kind = (ErrorKind)token.Value<int>()),
            JTokenType.String => Enum.TryParse(token.Value<string>(), true, out kind),
            _ => false,
        };
    }

    /// <summary>
    /// A missing date reads as default(DateTime), which is DateTime.MinValue.
    /// </summary>
    private static DateTime Date(JObject error, string name) => Get(error, name)?.Value<DateTime>() ?? default;

    /// <summary>
    /// Integers are cast directly, without the defined-value check that Kind gets. If no name
    /// yields an integer or a parsable string, the result is default(ExecutionMode).
    /// </summary>
    private static ExecutionMode Mode(JObject error, params string[] names)
    {
        foreach (var name in names)
        {
            var token = Get(error, name);
            if (token?.Type == JTokenType.Integer)
            {
                return (ExecutionMode)token.Value<int>();
            }

            if (token?.Type == JTokenType.String && Enum.TryParse<ExecutionMode>(token.Value<string>(), true, out var mode))
            {
                return mode;
            }
        }

        return default;
    }
}
