using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

/// <summary>
/// Presents an exception together with its inner-exception chain, so that a failure wrapped in
/// other exceptions is reported with its causes instead of only the outermost message.
/// </summary>
internal static class ExceptionChain
{
    private const string ContextKey = "exceptionChain";
    private const string LinkSeparator = " ---> ";
    private const int MaxCauses = 5;

    public static string Describe(Exception exception)
    {
        if (exception.InnerException is null)
        {
            return exception.Message;
        }
        // Aggregated failures may repeat the same root cause once per child task;
        // report each distinct cause once.
        var causes = Causes(exception).Distinct(StringComparer.Ordinal)
            .Order(StringComparer.Ordinal)
            .ToList();
        var described = string.Join("; ", causes.Take(MaxCauses));
        return causes.Count > MaxCauses
            ? $"{described}; and {causes.Count - MaxCauses} more"
            : described;
    }

    /// <summary>
    /// The exception's type and message, followed by the full text of each exception directly
    /// beneath it, one per line, as a log context entry.
    /// </summary>
    public static IReadOnlyDictionary<string, object> LogContext(Exception exception) =>
        new Dictionary<string, object>
        {
            [ContextKey] = Link(exception) +
                string.Concat(InnerExceptions(exception)
                    .Select(inner => $"{Environment.NewLine}{LinkSeparator.TrimStart()}{inner}"))
        };

    /// <summary>
    /// The exceptions directly beneath <paramref name="exception"/>: the children of an
    /// aggregate, or the single wrapped inner exception.
    /// </summary>
    private static IReadOnlyCollection<Exception> InnerExceptions(Exception? exception) =>
        exception is AggregateException aggregateException
            ? aggregateException.InnerExceptions
            : exception?.InnerException is { } inner
                ? [inner]
                : [];

    private static IEnumerable<string> Causes(Exception exception)
    {
        if (exception is AggregateException aggregation &&
            aggregation.InnerExceptions is { Count: > 0 })
        {
            return aggregation.InnerExceptions.SelectMany(Causes);
        }
        if (exception is TypeInitializationException && exception.InnerException is { } loadCause)
        {
            return Causes(loadCause);
        }
        return exception.InnerException is { } inner
            ? Causes(inner).Select(cause => Link(exception) + LinkSeparator + cause)
            : [Link(exception)];
    }

    private static string Link(Exception exception) => $"{exception.GetType().FullName}: {exception.Message}";
}
