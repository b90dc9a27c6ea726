/*
 * Validation failure that can carry the examined file path or paths; the parser leaves it null and
 * the resolver supplies it.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public class DatabaseIngestionConfigurationValidationException : Exception
{
    public DatabaseIngestionConfigurationValidationException(
        string message,
        Exception innerException = null,
        string attemptedPath = null) : base(message, innerException)
    {
        AttemptedPath = attemptedPath;
    }

    public string AttemptedPath { get; }
}
