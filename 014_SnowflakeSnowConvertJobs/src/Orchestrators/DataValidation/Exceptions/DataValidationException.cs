using System;
using System.Text;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Exceptions;

/// <summary>
/// Exception for data validation specific errors
/// </summary>
public class DataValidationException : ApplicationException
{
    /// <summary>
    /// Message shown to the user; the base Message may instead hold the internal error text.
    /// </summary>
    public string UserFriendlyErrorMessage { get; set; }

    /// <summary>
    /// Structured error preserved from a producing layer.
    /// Populated only by the <see cref="Error"/> constructor; null on the string-message paths.
    /// </summary>
    public Error? StructuredError { get; }

    /// <summary>
    /// When internalError is given it becomes the exception Message while the user-friendly text is
    /// kept separately; otherwise both are the same.
    /// </summary>
    public DataValidationException(string userFriendlyErrorMessage, string? internalError = null)
        : base(internalError ?? userFriendlyErrorMessage)
    {
        UserFriendlyErrorMessage = userFriendlyErrorMessage;
    }
    public DataValidationException(string userFriendlyErrorMessage, Exception innerException)
        : base(userFriendlyErrorMessage, innerException)
    {
        UserFriendlyErrorMessage = userFriendlyErrorMessage;
    }

    /// <summary>
    /// Builds the exception from a structured <see cref="Error"/>: the human message, then the
    /// suggestion, then every diagnostic context pair, each on its own line. The Error is also
    /// retained on <see cref="StructuredError"/>.
    /// </summary>
    public DataValidationException(Error error)
        : this(Format(error), internalError: null)
    {
        StructuredError = error;
    }

    /// <summary>
    /// Example: message "Bad table", suggestion "Check name", context {table: T1} gives "Bad
    /// table\nCheck name\ntable: T1". An empty suggestion adds no blank line.
    /// </summary>
    private static string Format(Error error)
    {
        var builder = new StringBuilder();
        builder.Append(error.Message);
        if (!string.IsNullOrEmpty(error.Suggestion))
        {
            builder.Append('\n');
            builder.Append(error.Suggestion);
        }

        foreach (var (key, value) in error.Context)
        {
            builder.Append('\n');
            builder.Append(key);
            builder.Append(": ");
            builder.Append(value);
        }

        return builder.ToString();
    }
}
