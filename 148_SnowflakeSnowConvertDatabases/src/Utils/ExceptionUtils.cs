using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;

namespace Snowflake.SnowConvert.Databases.Utils;

public static class ExceptionUtils
{
    private const int Win32WaitTimeout = 258;
    private const int SqlClientTimeoutNumber = -2;

    public static global::Snowflake.Data.Client.SnowflakeDbException? GetInnermostSnowflakeDbException(this Exception ex)
    {
        global::Snowflake.Data.Client.SnowflakeDbException? innerMost = null;
        Exception? current = ex;
        while (current != null)
        {
            if (current is global::Snowflake.Data.Client.SnowflakeDbException sfEx)
            {
                innerMost = sfEx;
            }
            current = current.InnerException;
        }
        return innerMost;
    }

    public static string GetInnermostExceptionMessage(this Exception ex)
    {
        ArgumentNullException.ThrowIfNull(ex, nameof(ex));

        Exception current = ex;
        while (current.InnerException is not null)
        {
            current = current.InnerException;
        }

        return current.Message;
    }

    // Walks the whole causal chain, including every inner exception of an aggregate, and joins
    // the messages found; a message equal to the one just added is skipped.
    public static string FlattenException(Exception e)
    {
        var messages = new List<string>();
        AppendCausalMessages(e, messages);

        return messages.Count > 0 ? string.Join(" -> ", messages) : e.ToString();
    }

    // Recognizes a timeout anywhere in the causal chain: a TimeoutException, a Win32Exception
    // carrying the wait-timeout code, or a DbException whose Number reports the SqlClient
    // timeout. An aggregate is checked through all of its inner exceptions.
    public static bool IsConnectTimeout(Exception? ex)
    {
        while (ex is not null)
        {
            if (ex is TimeoutException
                || (ex is Win32Exception w32 && w32.NativeErrorCode == Win32WaitTimeout)
                || (ex is DbException && ReadIntProperty(ex, "Number") == SqlClientTimeoutNumber))
            {
                return true;
            }

            if (ex is AggregateException aggregate
                && aggregate.InnerExceptions.Any(IsConnectTimeout))
            {
                return true;
            }

            ex = ex.InnerException;
        }

        return false;
    }

    private static int? ReadIntProperty(object target, string name)
        => target.GetType().GetProperty(name)?.GetValue(target) as int?;

    private static void AppendCausalMessages(Exception? ex, List<string> messages)
    {
        while (ex is not null)
        {
            var message = ex.Message?.Trim();
            if (!string.IsNullOrEmpty(message)
                && (messages.Count == 0 || messages[^1] != message))
            {
                messages.Add(message);
            }

            if (ex is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions)
                {
                    AppendCausalMessages(inner, messages);
                }
                break;
            }

            ex = ex.InnerException;
        }
    }
}
