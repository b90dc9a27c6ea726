using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.SqlServer.XEvent.XELite;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Reads SQL Server Extended Events capture files (.xel) with XELite and projects them into Workload Insights events, so the SQL
/// Server profile can be assessed from the same capture objects the T-SQL reader produces - no SSMS trace export required.
/// </summary>
internal sealed class XelWorkloadInsightsEventReader : IWorkloadInsightsEventReader
{
    // Actions the profile logic requires on every event; their absence means the capture does not match the Appendix A capture.
    private static readonly string[] RequiredActions =
    [
        "database_name",
        "username",
        "client_app_name",
    ];

    /// <summary>
    /// Takes the file path and a per-event callback, and completes when the whole file has been
    /// streamed.
    /// </summary>
    private readonly Func<string, Func<XelEventData, Task>, Task> _readStream;

    public XelWorkloadInsightsEventReader()
        : this(ReadProductionStream) { }

    /// <summary>
    /// Test seam: feeds already-parsed event data through the same projection and validation as the production XELite reader.
    /// </summary>
    internal XelWorkloadInsightsEventReader(Func<string, Func<XelEventData, Task>, Task> readStream)
    {
        // Null is rejected here so that Read never runs against a missing stream source.
        ArgumentNullException.ThrowIfNull(readStream);
        _readStream = readStream;
    }

    public void Read(string path, Action<WorkloadInsightsEvent> visit)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        ArgumentNullException.ThrowIfNull(visit);

        // Flags are set from inside the callback. Their values are only trusted after GetResult
        // returns, because the whole stream has finished by then.
        var sawAnyEvent = false;
        var sawWorkloadInsightsEvent = false;

        // XELite's streaming API is async-only; the caller is synchronous, so block here.
        Task
            .Run(() =>
                _readStream(
                    path,
                    xevent =>
                    {
                        // Any event counts here, including ones the profile ignores. This lets a
                        // capture of unrelated events be told apart from an empty file.
                        sawAnyEvent = true;
                        if (
                            xevent.Name
                            is "sql_statement_completed"
                                or "rpc_completed"
                                or "error_reported"
                        )
                        {
                            sawWorkloadInsightsEvent = true;
                            // Validation runs before projection, so a capture missing required
                            // actions fails with a precise message. A half-filled event never
                            // reaches visit.
                            ValidateRequiredKeys(xevent);
                            visit(
                                ProjectEvent(
                                    xevent.Name,
                                    xevent.Timestamp,
                                    xevent.Fields,
                                    xevent.Actions
                                )
                            );
                        }

                        // Returns synchronously; the callback does no awaiting of its own.
                        return Task.CompletedTask;
                    }
                )
            )
            .GetAwaiter()
            .GetResult();

        // An XEL file that contains events but none the profile logic uses points at the wrong capture template - call it out
        // rather than presenting an all-zero dataset as a valid assessment.
        if (sawAnyEvent && !sawWorkloadInsightsEvent)
        {
            // An empty file, or one with no events at all, skips this throw and yields nothing to
            // visit.
            throw new InvalidDataException(
                "The XEL file contains events, but none are supported by Workload Insights. Use the capture from Appendix A with sql_statement_completed, rpc_completed, and error_reported events."
            );
        }
    }

    private static void ValidateRequiredKeys(XelEventData xevent)
    {
        foreach (var action in RequiredActions)
        {
            if (!xevent.Actions.ContainsKey(action))
            {
                // The first missing action aborts the whole read, including events that were
                // already visited.
                throw MissingKey(xevent.Name, $"ACTION '{action}'");
            }
        }

        // Completed statement and RPC events must carry 'duration'; fail with this precise message rather than with a
        // generic KeyNotFoundException.
        if (
            xevent.Name is ("sql_statement_completed" or "rpc_completed")
            && !xevent.Fields.ContainsKey("duration")
        )
        {
            throw MissingKey(xevent.Name, "field 'duration'");
        }
    }

    private static InvalidDataException MissingKey(string eventName, string key) =>
        new(
            $"The '{eventName}' event is missing required {key}. "
                + "Create the Extended Events capture using the Workload Insights Appendix A script."
        );

    /// <summary>
    /// Projects one XE event into the Workload Insights asset shape. Numeric data fields the capture does not
    /// include default to 0.
    /// </summary>
    internal static WorkloadInsightsEvent ProjectEvent(
        string eventName,
        DateTimeOffset timestamp,
        IReadOnlyDictionary<string, object> fields,
        IReadOnlyDictionary<string, object> actions
    ) =>
        new(
            eventName,
            timestamp,
            Number(fields, "duration"),
            Number(fields, "cpu_time"),
            Number(fields, "logical_reads"),
            Number(fields, "writes"),
            Number(fields, "row_count"),
            Text(actions, "database_name"),
            Text(actions, "username"),
            Text(actions, "client_app_name"),
            Text(fields, "statement") ?? Text(fields, "sql_text") ?? Text(actions, "sql_text")
        );

    /// <summary>
    /// A key that is absent or holds null becomes 0. Any other value goes through Convert.ToInt64,
    /// so a non-numeric value throws instead of defaulting.
    /// </summary>
    private static long Number(IReadOnlyDictionary<string, object> values, string name) =>
        values.TryGetValue(name, out var value) && value is not null
            ? Convert.ToInt64(value, CultureInfo.InvariantCulture)
            : 0;

    /// <summary>
    /// A key that is present but holds null yields null, so the statement text can fall through to
    /// the next candidate.
    /// </summary>
    private static string? Text(IReadOnlyDictionary<string, object> values, string name) =>
        values.TryGetValue(name, out var value) ? value?.ToString() : null;

    /// <summary>
    /// Production bridge between the XELite event stream and the data-only <see cref="XelEventData" /> seam.
    /// </summary>
    private static Task ReadProductionStream(string path, Func<XelEventData, Task> publish) =>
        new XEFileEventStreamer(path, false).ReadEventStream(
            () => Task.CompletedTask,
            xevent =>
                publish(
                    new XelEventData(
                        xevent.Name,
                        xevent.Timestamp,
                        xevent.Fields,
                        xevent.Actions
                    )
                ),
            CancellationToken.None
        );
}
