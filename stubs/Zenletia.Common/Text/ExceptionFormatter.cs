// Replaces Zenletia.Common.Text.ExceptionFormatter of the maker's framework (not in the first commit): the
// task engine (015 EFTask, EFProcess, LoggerExt) logs exceptions with `logger.Log(level, id, state,
// exception, formatter.Formatter)`; the formatter writes the message followed by the exception's type,
// message, data entries (the repository puts the item name and operation there), stack trace and inner
// exceptions.
using System.Collections;
using System.Text;

namespace Zenletia.Common.Text;

public class ExceptionFormatter
{
    private static ExceptionFormatter defaultFormatter;

    public ExceptionFormatter()
    {
        Formatter = Format;
    }

    /// <summary>The shared formatter.</summary>
    public static ExceptionFormatter Default
    {
        get
        {
            if (defaultFormatter == null)
                Interlocked.CompareExchange(ref defaultFormatter, new ExceptionFormatter(), null);
            return defaultFormatter;
        }
    }

    /// <summary>The formatter to pass to ILogger.Log.</summary>
    public Func<object, Exception, string> Formatter { get; }

    /// <summary>Whether stack traces are written.</summary>
    public bool IncludeStackTrace { get; set; } = true;

    /// <summary>The message (<paramref name="state"/>) and the description of <paramref name="exception"/>.</summary>
    protected virtual string Format(object state, Exception exception)
    {
        var sb = new StringBuilder();
        if (state != null)
            sb.Append(state);
        for (int depth = 0; exception != null; depth++, exception = exception.InnerException)
        {
            if (sb.Length > 0)
                sb.AppendLine();
            if (depth > 0)
                sb.Append("---> ");
            sb.Append(exception.GetType().FullName).Append(": ").Append(exception.Message);
            foreach (DictionaryEntry entry in exception.Data)
                sb.AppendLine().Append("    ").Append(entry.Key).Append(" = ").Append(entry.Value);
            if (IncludeStackTrace && exception.StackTrace != null)
                sb.AppendLine().Append(exception.StackTrace);
            if (exception is AggregateException aggregate && aggregate.InnerExceptions.Count > 1)
            {
                foreach (var inner in aggregate.InnerExceptions.Skip(1))
                    sb.AppendLine().Append("---> (").Append(inner.GetType().FullName).Append(": ").Append(inner.Message).Append(')');
            }
        }
        return sb.ToString();
    }
}
