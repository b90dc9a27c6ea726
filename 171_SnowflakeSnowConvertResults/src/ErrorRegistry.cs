/*
 * Keeps a process-wide map from error code to definition. Registering a duplicate code throws,
 * looking up an unknown code returns null, and listing returns the stored definitions.
 */
namespace Snowflake.SnowConvert.Results;

internal static class ErrorRegistry
{
    private static readonly Dictionary<string, ErrorDefinition> Definitions = new();

    /// <summary>
    /// Registers an error definition. Throws if the error code is already registered.
    /// </summary>
    internal static void Register(ErrorDefinition definition)
    {
        // Checking first makes a repeated code fail loudly instead of silently replacing the
        // earlier definition.
        if (Definitions.ContainsKey(definition.Code))
        {
            throw new InvalidOperationException($"Error code '{definition.Code}' is already registered. Each error code must be unique.");
        }
        Definitions[definition.Code] = definition;
    }

    internal static ErrorDefinition? GetDefinition(string code)
    {
        return Definitions.TryGetValue(code, out var definition) ? definition : null;
    }

    internal static IReadOnlyCollection<ErrorDefinition> GetAll()
    {
        return Definitions.Values;
    }
}
