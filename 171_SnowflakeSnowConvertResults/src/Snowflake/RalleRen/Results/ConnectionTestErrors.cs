/*
 * Builds connection-test errors for a source database through Result.CreateError, each carrying
 * database type, connection name and error message as context: code CNX0025 for a failed test,
 * CNX0044 for a timeout.
 */
using System;
using System.Linq;

namespace Snowflake.SnowConvert.Results;

public static class ConnectionTestErrors
{
    private const string DatabaseTypeKey = "Database Type";
    private const string ConnectionNameKey = "Connection Name";
    private const string ErrorMessageKey = "Error Message";

    public static Error CreateSourceTestFailure(
        string databaseType,
        string connectionName,
        string errorMessage,
        string? additionalCliSuggestion = null)
    {
        var baseError = Result.CreateError("CNX0025",
            (DatabaseTypeKey, databaseType),
            (ConnectionNameKey, connectionName),
            (ErrorMessageKey, errorMessage));

        // A null or blank extra suggestion returns the base error unchanged.
        if (string.IsNullOrWhiteSpace(additionalCliSuggestion))
        {
            return baseError;
        }

        // Base CLI suggestion (or its plain suggestion when null) and the trimmed extra are
        // newline-joined, skipping blank parts: "Check host" plus " Retry " gives "Check
        // host\nRetry".
        var cliSuggestion = string.Join(
            "\n",
            new[] { baseError.CliSuggestion ?? baseError.Suggestion, additionalCliSuggestion.Trim() }
                .Where(s => !string.IsNullOrWhiteSpace(s)));

        return new Error(
            baseError.Code,
            baseError.Category,
            baseError.Message,
            baseError.Suggestion,
            cliSuggestion,
            baseError.UiSuggestion ?? cliSuggestion,
            baseError.DocsUrl,
            baseError.Context.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
    }

    public static Error CreateSourceTimeout(string databaseType, string connectionName, string errorMessage)
    {
        return Result.CreateError("CNX0044",
            (DatabaseTypeKey, databaseType),
            (ConnectionNameKey, connectionName),
            (ErrorMessageKey, errorMessage));
    }
}
