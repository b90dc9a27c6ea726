/*
 * Keeps a file's open scopes as a stack, outermost first; Flush returns all buffered entries in
 * that order and clears them.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.SparkCommon.Contracts.Logging;

namespace Snowflake.SnowConvert.SparkCommon.Logging;

public class LoggerScopesHandler : ILoggerScopesHandler
{
    public List<ILoggerScope> Scopes { get; }

    public LoggerScopesHandler()
    {
        Scopes = new List<ILoggerScope>();
    }

    public void Open()
    {
        // A new scope's level is its depth: the first scope gets 1 and a scope opened inside it
        // gets 2.
        var scopeLevel = Scopes.Count + 1;
        var scope = new LoggerScope(scopeLevel);
        Scopes.Add(scope);
    }

    public void Close()
    {
        var lastScope = Scopes.Count;
        // Drops the innermost scope together with its unflushed entries; this throws when no scope
        // is open.
        Scopes.RemoveAt(lastScope - 1);
    }

    public List<ILoggerMessage> Flush()
    {
        var messages = new List<ILoggerMessage>();
        foreach (var scope in Scopes)
        {
            var scopeMessages = scope.LoggerMessages;

            messages.AddRange(scopeMessages);
            scope.LoggerMessages.Clear();
        }

        return messages;
    }
}
