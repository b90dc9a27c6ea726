/*
 * Logging extension helpers. Errors are logged together with debug entries that carry exception
 * messages and stack traces, messages can be framed between separator lines, and a tool banner can
 * be printed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common;

[ExcludeFromCodeCoverage]
public static class LogUtils
{
    public static void LogErrorAndDebug(this ILogger logger, Exception ex, string message, params object[] args)
    {
        logger?.LogError(ex, message, args);
        // Handle visits each direct inner exception, and the lambda returns true for all of them,
        // so nothing is rethrown and each one gets its own debug entry.
        if (ex is AggregateException aggregationException)
            aggregationException.Handle(innnerEx =>
                {
                    logger?.LogDebug(innnerEx, "Aggregated exception for previous error: {0}\n{1}", innnerEx.Message, innnerEx.StackTrace);
                    return true;
                });
        else
            logger?.LogDebug(ex, "Exception for previous error: {0}\n{1}", ex.Message, ex.StackTrace);
    }

    public static void LogHighlight(this ILogger logger, string message, params object[] args)
    {
        // The framed text is still passed as the message template, so args fill its placeholders.
        var formattedMessage = "\n==============================================================================\n" +
        message +
        "\n==============================================================================\n";
        logger?.LogInformation(formattedMessage, args);
    }

    public static void LogLicenseInformation(this ILogger logger)
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("SnowConvert Tool.");
        sb.AppendLine();
        // The end year comes from the local clock at run time.
        sb.Append($"Copyright © 2023-{DateTime.Now.Year} Example Corp. All rights reserved.");
        logger.LogHighlight(sb.ToString());
    }
}
