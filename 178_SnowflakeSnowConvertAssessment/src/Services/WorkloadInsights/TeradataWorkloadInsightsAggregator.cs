/*
 * Aggregates Teradata DBQL rows one at a time into running counters, per-key dictionaries, per-day
 * accumulators, a bounded list of the longest executions and a log-scale duration histogram, then
 * turns that shared state into a WorkloadInsightsResult. Add is called once per row and skips any
 * query id it has already seen, so the first row for an id is the one counted. Build reads the
 * state when the caller is done, computing percentages, rankings, percentiles and a gap-free daily
 * series from the same counters. Each row costs constant work apart from the dictionary and set
 * lookups.
 */
using System.Globalization;
using Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

/// <summary>
/// Streams DBQL rows into the workload insights result without materializing the export.
/// </summary>
internal sealed class TeradataWorkloadInsightsAggregator
{
    /// <summary>
    /// Cap on rows kept for the app, user, connection and schema-correlation rankings.
    /// </summary>
    private const int TopN = 10;
    /// <summary>
    /// Duration thresholds are in microseconds, matching DurationUs: 300_000_000 µs is 300 s, or 5
    /// minutes.
    /// </summary>
    private const long FiveMinutesUs = 300_000_000L;
    private const long TenMinutesUs = 600_000_000L;
    private const long OneHourUs = 3_600_000_000L;
    private const string MissingApp = "(no app name)";
    private const string MissingUser = "(no user name)";
    private const string MissingDatabase = "(no database)";

    /// <summary>
    /// Labels line up by index with the buckets returned by HistogramBucket, so both must keep six
    /// entries in the same order.
    /// </summary>
    private static readonly string[] HistogramLabels =
    {
        "< 1 s", "1 s – 1 min", "1 – 5 min", "5 – 10 min", "10 min – 1 hr", "> 1 hr"
    };

    /// <summary>
    /// Labels line up by index with DailyBucket and size each DayAccumulator.Buckets array.
    /// </summary>
    private static readonly string[] DailyLabels =
    {
        "< 1 s", "1 s – 1 min", "1 min – 1 hr", "> 1 hr"
    };

    /// <summary>
    /// Orders by duration ascending; on equal durations the arguments are swapped, so the ordinally
    /// smaller QueryId compares as the greater item.
    /// </summary>
    private static readonly IComparer<LongExecution> LongExecutionRank = Comparer<LongExecution>.Create((left, right) =>
    {
        var duration = left.DurationUs.CompareTo(right.DurationUs);
        return duration == 0 ? string.Compare(right.QueryId, left.QueryId, StringComparison.Ordinal) : duration;
    });

    /// <summary>
    /// Holds every accepted query id for deduplication, so it grows with the number of distinct
    /// queries seen.
    /// </summary>
    private readonly HashSet<string> _queryIds = new(StringComparer.Ordinal);
    private readonly HashSet<string> _databases = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _statementMix = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _statementGroups = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _apps = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _users = new(StringComparer.Ordinal);
    /// <summary>
    /// Counted per (user, app) pair; ConnectionKey is a record struct, so equal pairs share one
    /// entry through value equality.
    /// </summary>
    private readonly Dictionary<ConnectionKey, long> _connections = new();
    /// <summary>
    /// Keyed like _connections and incremented on the same rows, so its Executions counts match
    /// _connections, with the distinct databases added on top.
    /// </summary>
    private readonly Dictionary<ConnectionKey, CorrelationAccumulator> _correlations = new();
    private readonly Dictionary<DateOnly, DayAccumulator> _days = new();
    private readonly Dictionary<string, long> _longByType = new(StringComparer.Ordinal);
    private readonly WorkloadInsightsTopK<LongExecution> _longest = new(10, LongExecutionRank);
    /// <summary>
    /// One counter per HistogramLabels entry, indexed by HistogramBucket.
    /// </summary>
    private readonly long[] _histogram = new long[HistogramLabels.Length];
    private readonly StreamingDurationHistogram _percentiles = new();

    private long _total;
    private long _errors;
    private long _aborts;
    /// <summary>
    /// Rows that are both Abort statements and have a non-zero ErrorCode; Build uses this to avoid
    /// counting them twice in the outcome mix.
    /// </summary>
    private long _abortErrors;
    private long _subSecond;
    /// <summary>
    /// Long-running means strictly over five minutes; the three band counters below always sum to
    /// this total.
    /// </summary>
    private long _longTotal;
    private long _long5To10;
    private long _long10To60;
    private long _longOver60;
    private long _durationTotalUs;
    private long _maxDurationUs;
    private long _maxLongDurationUs;
    /// <summary>
    /// Earliest and latest LogDate seen; both stay null until the first row and bound the daily
    /// series.
    /// </summary>
    private DateOnly? _firstDay;
    private DateOnly? _lastDay;

    public void Add(TeradataWorkloadInsightsRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // HashSet.Add returns false for a repeated QueryId, so duplicates leave every counter
        // untouched.
        if (!_queryIds.Add(row.QueryId))
        {
            return;
        }

        _total++;
        // checked makes an overflowing duration sum throw OverflowException rather than wrap to a
        // negative total.
        _durationTotalUs = checked(_durationTotalUs + row.DurationUs);
        _maxDurationUs = Math.Max(_maxDurationUs, row.DurationUs);
        _percentiles.Add(row.DurationUs);
        // The null check seeds both bounds from the first row; after that only earlier or later
        // dates replace them.
        _firstDay = _firstDay is null || row.LogDate < _firstDay.Value ? row.LogDate : _firstDay;
        _lastDay = _lastDay is null || row.LogDate > _lastDay.Value ? row.LogDate : _lastDay;

        // Null, empty or whitespace-only values become placeholders so every dictionary key is
        // non-null; other values are kept exactly, including case and surrounding spaces.
        var statementType = Normalize(row.StatementType, "(unknown)");
        var app = Normalize(row.App, MissingApp);
        var user = Normalize(row.User, MissingUser);
        var database = Normalize(row.Database, MissingDatabase);

        _databases.Add(database);
        Increment(_statementMix, statementType);
        // The group is derived from the normalized type, so for example "Exec" and "Call" both add
        // to the "Call" group count.
        Increment(_statementGroups, StatementGroup(statementType));
        Increment(_apps, app);
        Increment(_users, user);

        var connection = new ConnectionKey(user, app);
        Increment(_connections, connection);
        if (!_correlations.TryGetValue(connection, out var correlation))
        {
            correlation = new CorrelationAccumulator();
            _correlations.Add(connection, correlation);
        }

        correlation.Executions++;
        correlation.Databases.Add(database);

        // Example: 300_000_000 µs, exactly five minutes, lands in bucket 2 ("1 – 5 min") because
        // that arm uses <=.
        var bucket = HistogramBucket(row.DurationUs);
        _histogram[bucket]++;

        var day = GetDay(row.LogDate);
        day.Executions++;
        // The day accumulator is created on first use, so only days that have rows get an entry in
        // _days.
        day.Buckets[DailyBucket(row.DurationUs)]++;

        if (row.DurationUs < 1_000_000)
        {
            _subSecond++;
        }

        // The match ignores case but is exact otherwise, unlike StatementGroup, which trims first.
        var isAbort = statementType.Equals("Abort", StringComparison.OrdinalIgnoreCase);
        // Any non-zero ErrorCode counts as an error, for the total and for that day.
        if (row.ErrorCode != 0)
        {
            _errors++;
            day.Errors++;
            if (isAbort)
            {
                _abortErrors++;
            }
        }

        if (isAbort)
        {
            _aborts++;
        }

        // Strictly greater than five minutes, so a duration of exactly 300_000_000 µs is not
        // tracked as long-running.
        if (row.DurationUs > FiveMinutesUs)
        {
            TrackLongRunner(row, statementType, user, database);
        }
    }

    public WorkloadInsightsResult Build()
    {
        // These two percentiles feed the KPI tiles; BuildPercentiles asks the same histogram
        // again, so the values agree.
        var p50 = _percentiles.Percentile(0.5);
        var p95 = _percentiles.Percentile(0.95);
        return new WorkloadInsightsResult
        {
            Source = "dbql",
            SourceDialect = "teradata",
            Summary = new WorkloadInsightsSummary
            {
                Databases = _databases.Order(StringComparer.Ordinal).ToList(),
                FirstSeen = FormatDay(_firstDay),
                LastSeen = FormatDay(_lastDay),
                CaptureFilters = _firstDay is null
                    ? "DBQL metrics"
                    : $"DBQL metrics · LogDate {FormatDay(_firstDay)} – {FormatDay(_lastDay)}"
            },
            Kpis =
            [
                Kpi("total_requests", "Total requests", _total, "int"),
                Kpi("sub_second_pct", "% sub-second", Percent(_subSecond, _total), "pct"),
                Kpi("p50_duration_ms", "P50", p50, "duration_ms"),
                Kpi("p95_duration_ms", "P95", p95, "duration_ms"),
                Kpi("requests_over_5m", "> 5 minutes", _longTotal, "int"),
                Kpi("requests_over_1h", "> 1 hour", _longOver60, "int"),
                Kpi("error_rate_pct", "Error rate", Percent(_errors, _total), "pct")
            ],
            DurationHistogram = HistogramLabels.Select((label, index) => new DurationHistogramRow
            {
                Bucket = label,
                Executions = _histogram[index],
                Pct = Percent(_histogram[index], _total)
            }).ToList(),
            Percentiles = BuildPercentiles(),
            Daily = BuildDaily(),
            StatementMix = Rank(_statementMix).Select(row => new StatementMixRow
            {
                StatementType = row.Name,
                Executions = row.Executions,
                Pct = Percent(row.Executions, _total)
            }).ToList(),
            StatementGroups = Rank(_statementGroups).Select(row => new StatementGroupRow
            {
                Group = row.Name,
                Executions = row.Executions
            }).ToList(),
            Apps = Rank(_apps).Take(TopN).Select(row => new ApplicationRow
            {
                App = row.Name,
                Executions = row.Executions,
                Pct = Percent(row.Executions, _total)
            }).ToList(),
            Users = Rank(_users).Take(TopN).Select(row => new UserRow
            {
                User = row.Name,
                Executions = row.Executions,
                Pct = Percent(row.Executions, _total)
            }).ToList(),
            ConnectionContext = _connections
                .Select(entry => (entry.Key, entry.Value))
                .OrderByDescending(row => row.Value)
                .ThenBy(row => row.Key.User, StringComparer.Ordinal)
                .ThenBy(row => row.Key.App, StringComparer.Ordinal)
                .Take(TopN)
                .Select(row => new ConnectionContextRow
                {
                    User = row.Key.User,
                    App = row.Key.App,
                    Executions = row.Value,
                    Pct = Percent(row.Value, _total)
                }).ToList(),
            SchemaCorrelation = _correlations
                .Select(entry => (entry.Key, entry.Value))
                .OrderByDescending(row => row.Value.Executions)
                .ThenBy(row => row.Key.User, StringComparer.Ordinal)
                .ThenBy(row => row.Key.App, StringComparer.Ordinal)
                .Take(TopN)
                .Select(row => new SchemaCorrelationRow
                {
                    User = row.Key.User,
                    App = row.Key.App,
                    Executions = row.Value.Executions,
                    Pct = Percent(row.Value.Executions, _total),
                    Databases = row.Value.Databases.Order(StringComparer.Ordinal).ToList()
                }).ToList(),
            LongRunning = BuildLongRunning(),
            Errors = new WorkloadErrorSummary
            {
                Count = _errors,
                PctOfExecutions = Percent(_errors, _total),
                AbortCount = _aborts,
                AbortPctOfErrors = Percent(_abortErrors, _errors),
                OutcomeMix =
                [
                    new OutcomeMixRow { Outcome = "Completed", Count = _total - _errors - (_aborts - _abortErrors) },
                    new OutcomeMixRow { Outcome = "Abort records", Count = _aborts },
                    new OutcomeMixRow { Outcome = "Other non-zero ErrorCode", Count = _errors - _abortErrors }
                ]
            }
        };
    }

    /// <summary>
    /// Called only for rows over five minutes; updates the long-running total, maximum, per-type
    /// counts, bands and the bounded top list.
    /// </summary>
    private void TrackLongRunner(TeradataWorkloadInsightsRow row, string statementType, string user, string database)
    {
        _longTotal++;
        _maxLongDurationUs = Math.Max(_maxLongDurationUs, row.DurationUs);
        Increment(_longByType, statementType);
        // The bands are inclusive at the top, so exactly 10 minutes falls in 5–10 and exactly one
        // hour falls in 10 min–1 hr, the same split HistogramBucket uses.
        if (row.DurationUs <= TenMinutesUs)
        {
            _long5To10++;
        }
        else if (row.DurationUs <= OneHourUs)
        {
            _long10To60++;
        }
        else
        {
            _longOver60++;
        }

        // The top list is ranked by LongExecutionRank, so QueryId only breaks ties between equal
        // durations.
        _longest.Offer(new LongExecution(row.QueryId, row.DurationUs, statementType, user, database, row.AmpCpuMs, row.IoCount));
    }

    /// <summary>
    /// Reports three decimals of the percentage, because long runners are usually a tiny share that
    /// one decimal would round to 0.0.
    /// </summary>
    private LongRunningSummary BuildLongRunning() => new()
    {
        ThresholdLabel = "> 5 minutes",
        Total = _longTotal,
        PctOfExecutions = Percent(_longTotal, _total, 3),
        Bands =
        [
            new LongRunningBandRow { Bucket = "5 – 10 min", Executions = _long5To10 },
            new LongRunningBandRow { Bucket = "10 min – 1 hr", Executions = _long10To60 },
            new LongRunningBandRow { Bucket = "over 1 hr", Executions = _longOver60 }
        ],
        MaxDurationMs = _maxLongDurationUs / 1000m,
        ByType = Rank(_longByType).Select(row => new LongRunningTypeRow
        {
            StatementType = row.Name,
            Executions = row.Executions
        }).ToList(),
        Top = _longest.SnapshotBestFirst().Select((item, index) => new LongRunningExecutionRow
        {
            Rank = index + 1,
            DurationMs = item.DurationUs / 1000m,
            StatementType = item.StatementType,
            User = item.User,
            Database = item.Database,
            AmpCpuMs = item.AmpCpuMs,
            IoCount = item.IoCount
        }).ToList()
    };

    private WorkloadInsightsPercentiles BuildPercentiles()
    {
        var rows = new List<PercentileRow>
        {
            Percentile("p50", "P50 (median)", 0.50),
            Percentile("p75", "P75", 0.75),
            Percentile("p90", "P90", 0.90),
            Percentile("p95", "P95", 0.95),
            Percentile("p99", "P99", 0.99),
            new PercentileRow
            {
                Key = "mean",
                Label = "Mean",
                DurationMs = _total == 0 ? 0m : decimal.Round(_durationTotalUs / (decimal)_total / 1000m, 3)
            },
            new PercentileRow { Key = "max", Label = "Max", DurationMs = _maxDurationUs / 1000m }
        };
        return new WorkloadInsightsPercentiles { Method = "interpolated-histogram-v1", Rows = rows };
    }

    private PercentileRow Percentile(string key, string label, double percentile) => new()
    {
        Key = key,
        Label = label,
        DurationMs = _percentiles.Percentile(percentile)
    };

    private List<DailyWorkloadRow> BuildDaily()
    {
        if (_firstDay is null || _lastDay is null)
        {
            return [];
        }

        var rows = new List<DailyWorkloadRow>();
        // Walks every calendar day from first to last inclusive; days without rows get zero
        // counts, so charts have no gaps.
        for (var day = _firstDay.Value; day <= _lastDay.Value; day = day.AddDays(1))
        {
            _days.TryGetValue(day, out var accumulator);
            rows.Add(new DailyWorkloadRow
            {
                Day = FormatDay(day),
                Executions = accumulator?.Executions ?? 0,
                Errors = accumulator?.Errors ?? 0,
                Buckets = DailyLabels.Select((label, index) => new DailyBucketRow
                {
                    Bucket = label,
                    Executions = accumulator?.Buckets[index] ?? 0
                }).ToList()
            });
        }
        return rows;
    }

    private DayAccumulator GetDay(DateOnly day)
    {
        if (!_days.TryGetValue(day, out var accumulator))
        {
            accumulator = new DayAccumulator();
            _days.Add(day, accumulator);
        }
        return accumulator;
    }

    /// <summary>
    /// Arms are tried in order, so each one only needs its upper bound; negative durations fall
    /// into bucket 0.
    /// </summary>
    private static int HistogramBucket(long durationUs) => durationUs switch
    {
        < 1_000_000 => 0,
        < 60_000_000 => 1,
        <= FiveMinutesUs => 2,
        <= TenMinutesUs => 3,
        <= OneHourUs => 4,
        _ => 5
    };

    /// <summary>
    /// Coarser four-bucket split for the per-day breakdown; exactly one hour still counts as "1 min
    /// – 1 hr".
    /// </summary>
    private static int DailyBucket(long durationUs) => durationUs switch
    {
        < 1_000_000 => 0,
        < 60_000_000 => 1,
        <= OneHourUs => 2,
        _ => 3
    };

    private static string StatementGroup(string statementType)
    {
        // Trimming here means " Select " still groups as DQL, although it stays a separate key in
        // the statement mix.
        var normalized = statementType.Trim();
        if (normalized.Equals("Select", StringComparison.OrdinalIgnoreCase)) return "DQL (Selects)";
        if (normalized.Equals("Call", StringComparison.OrdinalIgnoreCase) || normalized.Equals("Exec", StringComparison.OrdinalIgnoreCase)) return "Call";
        if (normalized.Equals("Insert", StringComparison.OrdinalIgnoreCase) ||
            normalized.Equals("Update", StringComparison.OrdinalIgnoreCase) ||
            normalized.Equals("Delete", StringComparison.OrdinalIgnoreCase) ||
            normalized.Equals("Merge Into", StringComparison.OrdinalIgnoreCase)) return "DML";
        if (normalized.Equals("Abort", StringComparison.OrdinalIgnoreCase)) return "Transaction boundary";
        // The "Set " prefix includes the space, so only statement types starting with the word Set
        // followed by a space match here.
        if (normalized.StartsWith("Set ", StringComparison.OrdinalIgnoreCase) ||
            normalized.StartsWith("Collect Statistics", StringComparison.OrdinalIgnoreCase)) return "Session & maintenance";
        return "Other";
    }

    /// <summary>
    /// Sorts by count descending and then by name ordinally, so ties come out in a stable,
    /// culture-independent order.
    /// </summary>
    private static IEnumerable<(string Name, long Executions)> Rank(IReadOnlyDictionary<string, long> counts) =>
        counts.Select(entry => (Name: entry.Key, Executions: entry.Value))
            .OrderByDescending(row => row.Executions)
            .ThenBy(row => row.Name, StringComparer.Ordinal);

    private static WorkloadInsightsKpi Kpi(string key, string label, decimal value, string format) => new()
    {
        Key = key,
        Label = label,
        Value = value,
        Format = format
    };

    private static string Normalize(string value, string placeholder) =>
        string.IsNullOrWhiteSpace(value) ? placeholder : value;

    private static string? FormatDay(DateOnly? day) =>
        day?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// Returns 0 for a zero total, so an empty aggregator yields zero percentages rather than
    /// throwing DivideByZeroException.
    /// </summary>
    private static decimal Percent(long part, long total, int digits = 1) => total == 0
        ? 0m
        : decimal.Round(part / (decimal)total * 100m, digits);

    /// <summary>
    /// GetValueOrDefault returns 0 for an unseen key, so the first increment stores 1.
    /// </summary>
    private static void Increment<TKey>(Dictionary<TKey, long> counts, TKey key) where TKey : notnull =>
        counts[key] = counts.GetValueOrDefault(key) + 1;

    private readonly record struct ConnectionKey(string User, string App);

    private readonly record struct LongExecution(
        string QueryId,
        long DurationUs,
        string StatementType,
        string User,
        string Database,
        decimal? AmpCpuMs,
        long? IoCount);

    private sealed class DayAccumulator
    {
        public long Executions { get; set; }
        public long Errors { get; set; }
        public long[] Buckets { get; } = new long[DailyLabels.Length];
    }

    private sealed class CorrelationAccumulator
    {
        public long Executions { get; set; }
        public HashSet<string> Databases { get; } = new(StringComparer.Ordinal);
    }

    /// <summary>
    /// Approximates percentiles in fixed memory: bin i holds durations in (1.01^(i-1), 1.01^i]
    /// microseconds, so each bin spans about 1% of its values.
    /// </summary>
    private sealed class StreamingDurationHistogram
    {
        private const int BinCount = 4096;
        private const double LogBase = 1.01;
        private readonly long[] _bins = new long[BinCount];
        private long _count;

        /// <summary>
        /// Every duration is counted in exactly one bin, so _count always equals the sum of all
        /// bins.
        /// </summary>
        public void Add(long durationUs)
        {
            _bins[Bin(durationUs)]++;
            _count++;
        }

        public decimal Percentile(double percentile)
        {
            if (_count == 0)
            {
                return 0m;
            }
            // Nearest-rank target: with 10 values, P95 gives ceil(9.5) = 10, and Math.Max keeps P0
            // at rank 1.
            var rank = Math.Max(1L, (long)Math.Ceiling(_count * percentile));
            long seen = 0;
            for (var index = 0; index < _bins.Length; index++)
            {
                var count = _bins[index];
                if (seen + count >= rank)
                {
                    // Bin 0 spans 0 to 1 µs; the last bin also holds every clamped duration above
                    // its range, so its high is set equal to low and no interpolation happens
                    // there.
                    var low = index == 0 ? 0 : Math.Pow(LogBase, index - 1);
                    var high = index == _bins.Length - 1 ? low : Math.Pow(LogBase, index);
                    // Interpolates linearly within the bin by how far the rank reaches into it:
                    // with one 1_000_000 µs sample, rank 1 gives offset 1, returning bin 1389's
                    // upper edge, about 1005.7 ms.
                    var offset = count == 0 ? 0 : (rank - seen) / (double)count;
                    return decimal.Round((decimal)(low + ((high - low) * offset)) / 1000m, 3);
                }
                seen += count;
            }
            return 0m;
        }

        /// <summary>
        /// Durations of 1 µs or less, including zero and negatives, go to bin 0 before Math.Log is
        /// applied; larger values use the ceiling of log base 1.01, capped at the last bin.
        /// </summary>
        private static int Bin(long durationUs) =>
            durationUs <= 1 ? 0 : Math.Min(BinCount - 1, (int)Math.Ceiling(Math.Log(durationUs, LogBase)));
    }
}
