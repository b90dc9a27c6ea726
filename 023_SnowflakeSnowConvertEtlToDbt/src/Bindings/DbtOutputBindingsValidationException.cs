/*
 * Error raised for invalid bindings files. It optionally carries the path being processed, which
 * the resolver copies into its ValidationError and AttemptedFilePath.
 */
using System;

namespace Snowflake.SnowConvert.EtlToDbt.Bindings;

public class DbtOutputBindingsValidationException : Exception
{
    public DbtOutputBindingsValidationException(string message, string? attemptedPath = null)
        : base(message)
    {
        AttemptedPath = attemptedPath;
    }

    public DbtOutputBindingsValidationException(string message, Exception innerException, string? attemptedPath = null)
        : base(message, innerException)
    {
        AttemptedPath = attemptedPath;
    }

    public string? AttemptedPath { get; }
}
