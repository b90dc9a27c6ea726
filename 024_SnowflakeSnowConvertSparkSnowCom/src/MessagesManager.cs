using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.SparkSnowCommon.Utils;

public static class MessagesManager
{
    public const string InvalidSqlLanguageMessage = "Sql language {0} is not valid. Only Databricks, HiveSQL and SparkSQL are supported.";

    /// <summary>
    /// Given a messageTemplate and a list of parameters, returns the messageTemplate with the parameters replaced.
    /// </summary>
    /// <param name="messageTemplate">The template to be used. Example: "This is a template with {0} and {1}".</param>
    /// <param name="parameters">The parameters to be used in the template.</param>
    /// <returns> A message with the parameters replaced. Example: "This is a template with param1 and param2".</returns>
    /// <exception cref="ArgumentException">If the given parameter list size does not match the count of placeholders found in the template.</exception>
    public static string ConstructMessage(string messageTemplate, params object[] parameters)
    {
        if (string.IsNullOrEmpty(messageTemplate))
        {
            return string.Empty;
        }

        // Counts occurrences, not distinct indexes, so "{0} and {0}" needs two parameters. "{0:N}"
        // is not counted, and an escaped "{{0}}" is.
        var placeholdersCount = Regex.Matches(messageTemplate, @"\{\d+\}").Count;
        if (placeholdersCount != parameters.Length)
        {
            throw new ArgumentException(
                $"The number of placeholders ({placeholdersCount}) does not match the number of parameters ({parameters.Length}).");
        }
        return string.Format(messageTemplate, parameters);
    }
}
