/*
 * Builds an aggregate workload report from a stream of execution and error events in two phases:
 * Add is called once per event and only updates counters, dictionaries and a bounded set of
 * long-running records, then Build turns that state into ranked tables, percentages and a gap-free
 * daily series. Events with names other than the three completion or error names are dropped
 * before anything is counted. Errors count toward totals, days and the time range, but not toward
 * applications, users, statement types or durations. The instance is stateful and accumulates
 * across calls, so each report needs its own aggregator.
 */
using System.Globalization;
using Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

// Accumulates normalized workload events into a WorkloadInsightsResult. Durations are classified with
// fixed {1s,10s,30s,1min} boundaries, ranked tables are TopN-truncated, and long runners are kept in a
// fixed-size top-K heap.
internal sealed class WorkloadInsightsAggregator
{
    /// <summary>
    /// Event names are matched exactly and case-sensitively by the pattern in Add.
    /// </summary>
    private const string SqlCompleted = "sql_statement_completed";
    private const string RpcCompleted = "rpc_completed";
    private const string ErrorReported = "error_reported";
    private const string MissingApp = "(no app name)";
    private const string MissingUser = "(no user name)";

    // Number of ranked items rendered per dimension.
    public const int TopN = 10;

    /// <summary>
    /// The array length sizes the histogram and must match the five indexes HistogramBucket
    /// returns.
    /// </summary>
    private static readonly string[] HistogramLabels = ["< 1 s", "1 – 10 s", "10 – 30 s", "30 s – 1 min", "> 1 min"];

    // Longer hold time ranks higher, and for ties the most recent ranks higher.
    private static readonly IComparer<LongExecution> LongExecutionRank =
        Comparer<LongExecution>.Create(CompareLongExecution);

    // Compares two long executions by duration, then by recency (more recent first), then by sequence.
    private static int CompareLongExecution(LongExecution a, LongExecution b)
    {
        // Returns positive when a is longer. On equal duration it returns positive when a is
        // more recent, then when a has the higher sequence, so two distinct records never compare equal.
        var byDuration = a.DurationUs.CompareTo(b.DurationUs);
        if (byDuration != 0)
        {
            return byDuration;
        }

        var byRecency = a.Timestamp.CompareTo(b.Timestamp);
        return byRecency != 0 ? byRecency : a.Sequence.CompareTo(b.Sequence);
    }

    /// <summary>
    /// Counts executions only, keyed by classified type; errors never reach it.
    /// </summary>
    private readonly Dictionary<StatementType, long> _statementMix = new();

    // Attribution dimensions are counting tables keyed by exact strings; ranking truncates them to
    // TopN at Build().
    private readonly Dictionary<string, long> _apps = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _users = new(StringComparer.Ordinal);
    /// <summary>
    /// Keyed by the normalized user and app pair, so its counts sum to the execution count, just as
    /// the app and user tables do.
    /// </summary>
    private readonly Dictionary<ConnectionKey, long> _connections = new();
    /// <summary>
    /// Keyed by UTC calendar date; days with only errors still get an entry through GetDay.
    /// </summary>
    private readonly Dictionary<DateOnly, DayAccumulator> _days = new();
    /// <summary>
    /// Holds at most the three accepted event names, because Add filters out everything else first.
    /// </summary>
    private readonly Dictionary<string, long> _eventMix = new(StringComparer.Ordinal);
    private readonly Dictionary<StatementType, long> _longByType = new();
    private readonly HashSet<string> _databases = new(StringComparer.Ordinal);

    private readonly long[] _histogram = new long[HistogramLabels.Length];

    // Only long runners (>5s) are kept as records, bounded by TopN via a rank-bounded top-K heap.
    private readonly WorkloadInsightsTopK<LongExecution> _longest = new(TopN, LongExecutionRank);

    /// <summary>
    /// Total events are executions plus errors; sub-second counts the same cases as histogram
    /// bucket 0.
    /// </summary>
    private long _totalEvents;
    private long _executions;
    private long _errors;
    private long _subSecond;

    /// <summary>
    /// Long-runner counters include only durations strictly above 5 seconds, so the max stays 0
    /// when there are none.
    /// </summary>
    private long _longTotal;
    private long _long5To10;
    private long _long10To30;
    private long _longOver30;
    private long _maxDurationUs;

    /// <summary>
    /// Advances only when a long runner is offered, giving each offered record a distinct value.
    /// </summary>
    private long _sequence;

    /// <summary>
    /// Both stay null until the first accepted event, which Build uses to return no daily rows.
    /// </summary>
    private DateTimeOffset? _firstSeen;
    private DateTimeOffset? _lastSeen;

    // Counts one normalized event. SqlCompleted/RpcCompleted count as executions and ErrorReported as
    // an error; anything else is ignored.
    public void Add(WorkloadInsightsEvent item)
    {
        ArgumentNullException.ThrowIfNull(item);

        // Filtering happens before any counter or range update, so ignored events leave no trace
        // at all.
        if (item.EventName is not (SqlCompleted or RpcCompleted or ErrorReported))
        {
            return;
        }

        _totalEvents++;
        Increment(_eventMix, item.EventName);
        // Runs before the error branch, so errors also widen the time range and add databases.
        TrackSharedContext(item);

        var day = DateOnly.FromDateTime(item.Timestamp.UtcDateTime);
        var dayAccumulator = GetDay(day);

        if (item.EventName == ErrorReported)
        {
            _errors++;
            dayAccumulator.Errors++;
            return;
        }

        // RPC completions are always treated as calls, whatever their statement text holds.
        var statementType = item.EventName == RpcCompleted ? StatementType.Call : Classify(item.Statement);

        _executions++;
        Increment(_statementMix, statementType);

        // A blank app or user becomes its placeholder, so all unnamed rows merge into one row.
        Increment(_apps, Normalize(item.App, MissingApp));
        Increment(_users, Normalize(item.User, MissingUser));
        Increment(_connections, new ConnectionKey(Normalize(item.User, MissingUser), Normalize(item.App, MissingApp)));

        var bucket = HistogramBucket(item.DurationUs);
        _histogram[bucket]++;
        TrackDailyBucket(dayAccumulator, bucket);

        // Uses the same 1-second bound as histogram bucket 0, so the KPI and the histogram agree.
        if (item.DurationUs < 1_000_000)
        {
            _subSecond++;
        }

        TrackLongRunner(item, statementType);
    }

    public WorkloadInsightsResult Build()
    {
        // Daily rows depend only on the time range and day table, so they can be built first.
        var daily = BuildDaily();

        // Ties between statement types are ordered by their output token, for example Call before
        // DELETE under ordinal order.
        var statementMix = RankCounts(_statementMix, StatementToken)
            .Select(row => new StatementMixRow
            {
                StatementType = StatementToken(row.Item1),
                Executions = row.Item2,
                Pct = Percent(row.Item2, _executions)
            }).ToList();

        // Source and dialect are fixed strings and do not depend on the events.
        return new WorkloadInsightsResult
        {
            Source = "extended_events",
            SourceDialect = "sqlserver",
            Summary = new WorkloadInsightsSummary
            {
                Databases = _databases.Order(StringComparer.Ordinal).ToList(),
                FirstSeen = FormatIso(_firstSeen),
                LastSeen = FormatIso(_lastSeen),
            },
            Kpis =
            [
                Kpi("total_events", "Total events", _totalEvents, "int"),
                Kpi("user_executions", "User executions", _executions, "int"),
                // Sub-second is over all executions and error rate over all events.
                Kpi("sub_second_pct", "Sub-second", Percent(_subSecond, _executions), "pct"),
                Kpi("executions_over_5s", "> 5 seconds", _longTotal, "int"),
                Kpi("error_rate_pct", "Error rate", Percent(_errors, _totalEvents), "pct"),
            ],
            DurationHistogram = HistogramLabels.Select((label, i) => new DurationHistogramRow
            {
                Bucket = label,
                Executions = _histogram[i],
                Pct = Percent(_histogram[i], _executions)
            }).ToList(),
            // No percentile rows are published.
            Percentiles = new WorkloadInsightsPercentiles
            {
                Method = "interpolated-histogram-v1",
                Rows = []
            },
            Daily = daily,
            StatementMix = statementMix,
            StatementGroups = BuildStatementGroups(),
            // Ranked tables are TopN-truncated here; each kept row's pct uses the total execution
            // count as its denominator.
            Apps = RankCounts(_apps, static value => value)
                .Take(TopN)
                .Select(row => new ApplicationRow { App = row.Item1, Executions = row.Item2, Pct = Percent(row.Item2, _executions) })
                .ToList(),
            Users = RankCounts(_users, static value => value)
                .Take(TopN)
                .Select(row => new UserRow { User = row.Item1, Executions = row.Item2, Pct = Percent(row.Item2, _executions) })
                .ToList(),
            ConnectionContext = _connections
                .Select(entry => (entry.Key, Count: entry.Value))
                .OrderByDescending(row => row.Count)
                .ThenBy(row => row.Key.User, StringComparer.Ordinal)
                .ThenBy(row => row.Key.App, StringComparer.Ordinal)
                .Take(TopN)
                .Select(row => new ConnectionContextRow
                {
                    User = row.Key.User,
                    App = row.Key.App,
                    Executions = row.Count,
                    Pct = Percent(row.Count, _executions)
                })
                .ToList(),
            SchemaCorrelation = [],
            LongRunning = BuildLongRunning(),
            Errors = new WorkloadErrorSummary
            {
                Count = _errors,
                PctOfExecutions = Percent(_errors, _totalEvents),
                // Abort metrics are not extracted.
                AbortCount = 0,
                AbortPctOfErrors = decimal.Zero,
                OutcomeMix = new[] { SqlCompleted, RpcCompleted, ErrorReported }
                    .Where(_eventMix.ContainsKey)
                    .Select(eventName => new OutcomeMixRow { Outcome = eventName, Count = _eventMix[eventName] })
                    .ToList()
            },
        };
    }

    private LongRunningSummary BuildLongRunning()
    {
        // The counter is captured by the Select below and incremented per row, numbering the
        // best-first snapshot 1, 2, 3; ToList enumerates it once.
        var rank = 0;
        return new LongRunningSummary
        {
            ThresholdLabel = "> 5 seconds",
            Total = _longTotal,
            PctOfExecutions = Percent(_longTotal, _executions),
            Bands =
            [
                new LongRunningBandRow { Bucket = "5 – 10 s", Executions = _long5To10 },
                new LongRunningBandRow { Bucket = "10 – 30 s", Executions = _long10To30 },
                new LongRunningBandRow { Bucket = "> 30 s", Executions = _longOver30 },
            ],
            MaxDurationMs = ToMs(_maxDurationUs),
            ByType = RankCounts(_longByType, StatementToken)
                .Select(row => new LongRunningTypeRow { StatementType = StatementToken(row.Item1), Executions = row.Item2 })
                .ToList(),
            Top = _longest.SnapshotBestFirst()
                .Select(item => new LongRunningExecutionRow
                {
                    Rank = ++rank,
                    DurationMs = ToMs(item.DurationUs),
                    CpuMs = ToMs(item.CpuUs),
                    CpuShare = item.DurationUs <= 0 ? decimal.Zero : decimal.Round((decimal)item.CpuUs / item.DurationUs, 4),
                    Reads = item.Reads,
                    Writes = item.Writes,
                    Rows = item.Rows,
                    StatementType = StatementToken(item.StatementType)
                })
                .ToList(),
        };
    }

    /// <summary>
    /// Rolls the per-type counts into coarser groups, so each group total is the sum of its member
    /// types and Other takes every unlisted type.
    /// </summary>
    private List<StatementGroupRow> BuildStatementGroups()
    {
        var grouped = new Dictionary<string, long>(StringComparer.Ordinal);
        foreach (var entry in _statementMix)
        {
            var group = entry.Key switch
            {
                StatementType.Select => "DQL (Selects)",
                StatementType.Call => "Call",
                StatementType.Insert or StatementType.Update or StatementType.Delete or StatementType.Merge => "DML",
                _ => "Other",
            };
            Increment(grouped, group, entry.Value);
        }

        return RankCounts(grouped, static value => value)
            .Select(row => new StatementGroupRow { Group = row.Item1, Executions = row.Item2 })
            .ToList();
    }

    private List<DailyWorkloadRow> BuildDaily()
    {
        // With no accepted events there is no range, and an empty list is returned.
        if (_firstSeen is null || _lastSeen is null)
        {
            return [];
        }

        var firstDay = DateOnly.FromDateTime(_firstSeen.Value.UtcDateTime);
        var lastDay = DateOnly.FromDateTime(_lastSeen.Value.UtcDateTime);
        // The capacity is the inclusive day count; for example, first and last events three days
        // apart give four rows.
        var days = new List<DailyWorkloadRow>(lastDay.DayNumber - firstDay.DayNumber + 1);
        for (var day = firstDay; day <= lastDay; day = day.AddDays(1))
        {
            // A day inside the range with no events leaves the accumulator null, and the row is
            // filled with zeros.
            _days.TryGetValue(day, out var accumulator);
            days.Add(new DailyWorkloadRow
            {
                Day = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                Executions = accumulator?.Executions ?? 0,
                Errors = accumulator?.Errors ?? 0,
                Buckets =
                [
                    new DailyBucketRow { Bucket = "< 1 s", Executions = accumulator?.Lt1 ?? 0 },
                    new DailyBucketRow { Bucket = "1 – 10 s", Executions = accumulator?.S1To10 ?? 0 },
                    new DailyBucketRow { Bucket = "10 – 30 s", Executions = accumulator?.S10To30 ?? 0 },
                    new DailyBucketRow { Bucket = "> 30 s", Executions = accumulator?.Gt30 ?? 0 },
                ]
            });
        }

        return days;
    }

    // Tracks the distinct databases and the exact UTC timestamp range across all counted events.
    private void TrackSharedContext(WorkloadInsightsEvent item)
    {
        if (!string.IsNullOrWhiteSpace(item.Database))
        {
            _databases.Add(item.Database);
        }

        // Converting to UTC lets events with different offsets compare on one timeline.
        var timestamp = item.Timestamp.ToUniversalTime();
        if (_firstSeen is null || timestamp < _firstSeen)
        {
            _firstSeen = timestamp;
        }

        if (_lastSeen is null || timestamp > _lastSeen)
        {
            _lastSeen = timestamp;
        }
    }

    /// <summary>
    /// Creates the accumulator lazily on first use, so only days that saw events are stored.
    /// </summary>
    private WorkloadInsightsAggregator.DayAccumulator GetDay(DateOnly day)
    {
        if (!_days.TryGetValue(day, out var accumulator))
        {
            accumulator = new DayAccumulator();
            _days.Add(day, accumulator);
        }

        return accumulator;
    }

    private static void TrackDailyBucket(WorkloadInsightsAggregator.DayAccumulator day, int histogramBucket)
    {
        // The daily series has four buckets, so histogram buckets 3 and 4 both fall to the default
        // and merge into Gt30.
        switch (histogramBucket)
        {
            case 0: day.Lt1++; break;
            case 1: day.S1To10++; break;
            case 2: day.S10To30++; break;
            default: day.Gt30++; break;
        }

        day.Executions++;
    }

    private void TrackLongRunner(WorkloadInsightsEvent item, StatementType statementType)
    {
        // Exactly 5,000,000 µs is not long; a long runner needs strictly more.
        if (item.DurationUs <= 5_000_000)
        {
            return;
        }

        _longTotal++;
        Increment(_longByType, statementType);
        _maxDurationUs = Math.Max(_maxDurationUs, item.DurationUs);
        // Band bounds are inclusive at the top, so exactly 10 s lands in 5–10 here, while
        // HistogramBucket puts it in 10–30.
        if (item.DurationUs <= 10_000_000)
        {
            _long5To10++;
        }
        else if (item.DurationUs <= 30_000_000)
        {
            _long10To30++;
        }
        else
        {
            _longOver30++;
        }

        // The sequence is a per-instance monotonically increasing tie-break so the kept top-K is
        // deterministic even across a duration tie at the boundary.
        _longest.Offer(new LongExecution(
            item.Timestamp.ToUniversalTime(),
            item.DurationUs,
            item.CpuUs,
            item.Reads,
            item.Writes,
            item.Rows,
            statementType,
            _sequence++));
    }

    // 0 '< 1 s', 1 '1 - 10 s', 2 '10 - 30 s', 3 '30 s - 1 min', 4 '> 1 min'; upper bounds are exclusive.
    private static int HistogramBucket(long durationUs)
    {
        // For example, 999,999 µs gives 0, 10,000,000 µs gives 2 and 60,000,000 µs gives 4.
        return durationUs switch
        {
            < 1_000_000 => 0,
            < 10_000_000 => 1,
            < 30_000_000 => 2,
            < 60_000_000 => 3,
            _ => 4,
        };
    }

    // Orders (key, count) pairs by count descending, tie-broken by the key's name token ascending
    // (ordinal), so equal-frequency rows come out in a stable order.
    private static IEnumerable<(TKey, long)> RankCounts<TKey>(IReadOnlyDictionary<TKey, long> counts, Func<TKey, string> tieBreaker)
        where TKey : notnull
    {
        // Returns a lazy query; callers either take TopN rows or materialize every row.
        return counts
            .Select(entry => (entry.Key, Count: entry.Value))
            .OrderByDescending(row => row.Count)
            .ThenBy(row => tieBreaker(row.Key), StringComparer.Ordinal);
    }

    /// <summary>
    /// The tokens serve both as output labels and as ranking tie-breaks, so changing one changes
    /// the row order.
    /// </summary>
    private static string StatementToken(StatementType type) => type switch
    {
        StatementType.Call => "Call",
        StatementType.Select => "SELECT",
        StatementType.Insert => "INSERT",
        StatementType.Update => "UPDATE",
        StatementType.Delete => "DELETE",
        StatementType.Merge => "MERGE",
        _ => "OTHER",
    };

    /// <summary>
    /// Whitespace-only names are treated the same as null or empty ones.
    /// </summary>
    private static string Normalize(string? value, string placeholder) =>
        string.IsNullOrWhiteSpace(value) ? placeholder : value;

    // Seconds with exactly 6 fractional digits, always in UTC with a "Z" suffix.
    private static string? FormatIso(DateTimeOffset? value) =>
        value is null ? null : value.Value.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture);

    /// <summary>
    /// Divides by a decimal literal to keep the fraction, for example 1,234,567 µs becomes 1234.567
    /// ms.
    /// </summary>
    private static decimal ToMs(long microseconds) => microseconds / 1000m;

    /// <summary>
    /// Rounds to one decimal with decimal.Round's default to-even midpoint rule, so 49 of 400 gives
    /// 12.25 and then 12.2; a zero total yields 0 rather than dividing.
    /// </summary>
    private static decimal Percent(long part, long total) =>
        total == 0 ? decimal.Zero : decimal.Round((decimal)part / total * 100m, 1);

    private static WorkloadInsightsKpi Kpi(string key, string label, decimal value, string format) =>
        new() { Key = key, Label = label, Value = value, Format = format };

    /// <summary>
    /// A missing key starts at 0 through GetValueOrDefault, so the first increment stores the
    /// amount.
    /// </summary>
    private static void Increment<TKey>(Dictionary<TKey, long> counts, TKey key, long amount = 1) where TKey : notnull
    {
        counts[key] = counts.GetValueOrDefault(key) + amount;
    }

    private readonly record struct ConnectionKey(string User, string App);

    // Record used to rank long runners without buffering every execution; carries only what the
    // LongRunningExecutionRow output needs. Sequence breaks ties deterministically.
    private readonly record struct LongExecution(
        DateTimeOffset Timestamp,
        long DurationUs,
        long CpuUs,
        long Reads,
        long Writes,
        long Rows,
        StatementType StatementType,
        long Sequence);

    // Statement classification over the first keyword of the statement text; leading line and block
    // comments are skipped before matching.
    private static StatementType Classify(string statement)
    {
        // The loop strips any run of leading whitespace, line comments and block comments, in any
        // order, before the keyword is read.
        var span = statement.AsSpan();
        while (true)
        {
            span = span.TrimStart();
            if (span.StartsWith("--", StringComparison.Ordinal))
            {
                var newline = span.IndexOfAny('\r', '\n');
                // A line comment with no line break takes the rest of the text, leaving an empty
                // span and an Other result.
                span = newline < 0 ? [] : span[(newline + 1)..];
            }
            else if (span.StartsWith("/*", StringComparison.Ordinal))
            {
                var close = span.IndexOf("*/", StringComparison.Ordinal);
                // An unclosed block comment likewise empties the span, which classifies as Other.
                span = close < 0 ? [] : span[(close + 2)..];
            }
            else
            {
                break;
            }
        }

        // The keyword stops at the first non-letter, so "SELECT*" reads as SELECT and "EXEC(" as
        // EXEC.
        var i = 0;
        while (i < span.Length && char.IsLetter(span[i]))
        {
            i++;
        }

        // Upper-casing makes the match case-insensitive, so "select" and "Exec" are recognized
        // too.
        var keyword = span[..i].ToString().ToUpperInvariant();
        return keyword switch
        {
            "SELECT" => StatementType.Select,
            "INSERT" => StatementType.Insert,
            "UPDATE" => StatementType.Update,
            "DELETE" => StatementType.Delete,
            "MERGE" => StatementType.Merge,
            "EXEC" or "EXECUTE" => StatementType.Call,
            _ => StatementType.Other,
        };
    }

    /// <summary>
    /// Holds per-day counts; the four duration fields are filled by TrackDailyBucket and errors are
    /// counted separately by Add.
    /// </summary>
    private sealed class DayAccumulator
    {
        public long Lt1 { get; set; }
        public long S1To10 { get; set; }
        public long S10To30 { get; set; }
        public long Gt30 { get; set; }
        public long Executions { get; set; }
        public long Errors { get; set; }
    }
}
