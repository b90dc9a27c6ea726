// Replaces part of the Microsoft.SqlServer.XEvent.XELite package (not served by any registry):
// one Extended Events event as the reader hands it out.
namespace Microsoft.SqlServer.XEvent.XELite;

public interface IXEvent
{
    /// <summary>Event name, e.g. sql_statement_completed.</summary>
    string Name { get; }

    DateTimeOffset Timestamp { get; }

    /// <summary>The event's data fields by name.</summary>
    IReadOnlyDictionary<string, object> Fields { get; }

    /// <summary>The actions captured with the event by name.</summary>
    IReadOnlyDictionary<string, object> Actions { get; }
}
