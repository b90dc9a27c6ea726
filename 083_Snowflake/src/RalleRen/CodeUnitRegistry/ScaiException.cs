/*
 * Exception carrying a numeric error code and optional ErrorInfo, with or without an inner
 * exception.
 */
using System;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public class ScaiException : Exception
{
    public int ErrorCode { get; }
    public ErrorInfo? Info { get; }

    /// <summary>
    /// With only a message, the code defaults to 0 and Info stays null.
    /// </summary>
    public ScaiException(string message, int errorCode = 0, ErrorInfo? info = null)
        : base(message)
    {
        ErrorCode = errorCode;
        Info = info;
    }

    public ScaiException(string message, int errorCode, ErrorInfo? info, Exception? innerException)
        : base(message, innerException)
    {
        ErrorCode = errorCode;
        Info = info;
    }
}
