/*
 * Folds Redshift query-history rows one at a time into running counters, then turns those counters
 * into one workload insights result. Callers feed rows through Add, which skips repeated query ids
 * and swaps blank user, database and statement type values for placeholders. It then updates
 * totals, duration buckets, per-day tallies, per-user database sets and a capped list of the
 * longest runs. Build reads that state once every row has been added. Percentiles come from a
 * fixed-size logarithmic histogram instead of stored durations, so the memory they use does not
 * grow with the number of rows.
 */
using System.Globalization;
using Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

namespace Snowflake.SnowConvert.Assessment.Services.WorkloadInsights;

// Aggregates one dialect then discards the row.
internal sealed class RedshiftWorkloadInsightsAggregator
{
    /// <summary>
    /// Caps apps, users, schema correlation rows and the longest-executions list; statement mix and
    /// statement groups are not capped.
    /// </summary>
    private const int TopN = 10;
    /// <summary>
    /// Durations are in microseconds; this is 300,000,000 µs, the long-running threshold and the
    /// inclusive upper edge of the "1 – 5 min" bucket.
    /// </summary>
    private const long FiveMinutesUs = 5L * 60 * 1_000_000;
    private const long TenMinutesUs = 10L * 60 * 1_000_000;
    private const long OneHourUs = 60L * 60 * 1_000_000;
    private const string MissingUser = "(no user name)";
    private const string MissingDatabase = "(no database)";
    /// <summary>
    /// Indexed by HistogramBucket's return value, so order and count must match its switch arms;
    /// _histogram is sized from this array.
    /// </summary>
    private static readonly string[] HistogramLabels =
    [
        "< 1 s",
        "1 s – 1 min",
        "1 – 5 min",
        "5 – 10 min",
        "10 min – 1 hr",
        "> 1 hr",
    ];

    /// <summary>
    /// Paired the same way with DailyBucket and DayAccumulator.Buckets; here one minute up to one
    /// hour is a single bucket.
    /// </summary>
    private static readonly string[] DailyLabels =
    [
        "< 1 s",
        "1 s – 1 min",
        "1 min – 1 hr",
        "> 1 hr",
    ];

    /// <summary>
    /// Treats longer durations as greater; on equal durations the id comparison takes its arguments
    /// in reverse, so the ordinally smaller QueryId counts as greater and ties get a fixed order.
    /// </summary>
    private static readonly IComparer<LongExecution> LongExecutionRank = Comparer<LongExecution>.Create((left, right) =>
    {
        var durationOrder = left.DurationUs.CompareTo(right.DurationUs);
        return durationOrder != 0
            ? durationOrder
            : string.Compare(right.QueryId, left.QueryId, StringComparison.Ordinal);
    });

    /// <summary>
    /// Holds every distinct query id seen, so duplicates are caught across the whole stream; it
    /// grows with the number of distinct ids.
    /// </summary>
    private readonly HashSet<string> _queryIds = new(StringComparer.Ordinal);
    private readonly HashSet<string> _databases = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _statementMix = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _statementGroups = new(StringComparer.Ordinal);
    /// <summary>
    /// Keyed by normalized database name, which serves as the application dimension in the output.
    /// </summary>
    private readonly Dictionary<string, long> _apps = new(StringComparer.Ordinal);
    private readonly Dictionary<string, long> _users = new(StringComparer.Ordinal);
    /// <summary>
    /// Per user, an execution count plus the set of distinct databases that user's rows named.
    /// </summary>
    private readonly Dictionary<string, CorrelationAccumulator> _correlations = new(StringComparer.Ordinal);
    /// <summary>
    /// Gets an entry only for days that had rows; BuildDaily fills in the gaps.
    /// </summary>
    private readonly Dictionary<DateOnly, DayAccumulator> _days = new();
    private readonly Dictionary<string, long> _longByType = new(StringComparer.Ordinal);
    private readonly long[] _histogram = new long[HistogramLabels.Length];
    private readonly StreamingDurationHistogram _percentiles = new();
    private readonly WorkloadInsightsTopK<LongExecution> _longest = new(TopN, LongExecutionRank);
    private long _total;
    private long _errors;
    private long _successes;
    private long _subSecond;
    /// <summary>
    /// Equals _long5To10 + _long10To60 + _longOver60, since TrackLongRunner raises exactly one band
    /// per call.
    /// </summary>
    private long _longTotal;
    private long _long5To10;
    private long _long10To60;
    private long _longOver60;
    private long _durationTotalUs;
    private long _maxDurationUs;
    private long _maxLongDurationUs;
    /// <summary>
    /// Null until the first row; Add sets both together, so they are both null or both set.
    /// </summary>
    private DateOnly? _firstDay;
    private DateOnly? _lastDay;

    public void Add(RedshiftWorkloadInsightsRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // The first row for a query id wins; a later row with the same id returns here before
        // touching any counter.
        if (!_queryIds.Add(row.QueryId))
        {
            return;
        }

        // Takes only the date part of StartTime as given, with no time-zone conversion.
        var day = DateOnly.FromDateTime(row.StartTime);

        _total++;
        // checked makes an overflowing duration sum throw OverflowException instead of wrapping.
        _durationTotalUs = checked(_durationTotalUs + row.DurationUs);
        _maxDurationUs = Math.Max(_maxDurationUs, row.DurationUs);
        _percentiles.Add(row.DurationUs);
        // Keeps the earlier of the stored day and this row's day; on the first row the pattern
        // fails and day is taken.
        _firstDay = _firstDay is { } first && first < day ? first : day;
        _lastDay = _lastDay is { } last && last > day ? last : day;

        // Normalizing before counting makes null, empty and whitespace-only values share one
        // placeholder key and merges values that differ only by surrounding spaces.
        var statementType = Normalize(row.StatementType, "(unknown)");
        var user = Normalize(row.User, MissingUser);
        var database = Normalize(row.Database, MissingDatabase);

        _databases.Add(database);
        Increment(_statementMix, statementType);
        Increment(_statementGroups, StatementGroup(statementType));
        Increment(_apps, database);
        Increment(_users, user);
        // Creates the accumulator the first time a user is seen.
        if (!_correlations.TryGetValue(user, out var correlation))
        {
            correlation = new CorrelationAccumulator();
            _correlations.Add(user, correlation);
        }

        correlation.Executions++;
        correlation.Databases.Add(database);

        _histogram[HistogramBucket(row.DurationUs)]++;

        var dayAccumulator = GetDay(day);
        dayAccumulator.Executions++;
        dayAccumulator.Buckets[DailyBucket(row.DurationUs)]++;

        // The same one-second cut as bucket 0 of both histograms.
        if (row.DurationUs < 1_000_000)
        {
            _subSecond++;
        }

        // Status comparison ignores case; any other status counts toward _total but toward neither
        // errors nor successes, so the outcome mix can sum to less than the total.
        if (row.Status.Equals("failed", StringComparison.OrdinalIgnoreCase))
        {
            _errors++;
            dayAccumulator.Errors++;
        }
        else if (row.Status.Equals("success", StringComparison.OrdinalIgnoreCase))
        {
            _successes++;
        }

        // Strictly greater: a run of exactly five minutes is not long-running, matching
        // HistogramBucket, which puts it in "1 – 5 min".
        if (row.DurationUs > FiveMinutesUs)
        {
            TrackLongRunner(row, statementType, user, database);
        }
    }

    public WorkloadInsightsResult Build()
    {
        // Both values are milliseconds from the histogram, and 0 when no rows were added.
        var p50 = _percentiles.Percentile(0.50);
        var p95 = _percentiles.Percentile(0.95);
        // Sorted ordinally so the output does not depend on insertion order.
        var databases = _databases.Order(StringComparer.Ordinal).ToList();

        // Every ratio goes through Percent against _total, so an empty aggregator yields zeros
        // rather than dividing by zero. Apps and users are cut to the top ten by count, with ties
        // broken by ordinal key. Schema correlation rows list each user's databases in ordinal
        // order and leave App empty.
        return new WorkloadInsightsResult
        {
            Source = "sys_query_history",
            SourceDialect = "redshift",
            Summary = new WorkloadInsightsSummary
            {
                Databases = databases,
                FirstSeen = FormatDay(_firstDay),
                LastSeen = FormatDay(_lastDay),
                CaptureFilters = "SYS_QUERY_HISTORY · user_id > 1",
            },
            Kpis =
            [
                Kpi("total_requests", "Total requests", _total, "int"),
                Kpi("sub_second_pct", "% sub-second", Percent(_subSecond, _total), "pct"),
                Kpi("p50_duration_ms", "P50", p50, "duration_ms"),
                Kpi("p95_duration_ms", "P95", p95, "duration_ms"),
                Kpi("requests_over_5m", "> 5 minutes", _longTotal, "int"),
                Kpi("requests_over_1h", "> 1 hour", _longOver60, "int"),
                Kpi("error_rate_pct", "Error rate", Percent(_errors, _total), "pct"),
            ],
            DurationHistogram = HistogramLabels.Select((label, index) => new DurationHistogramRow
            {
                Bucket = label,
                Executions = _histogram[index],
                Pct = Percent(_histogram[index], _total),
            }).ToList(),
            Percentiles = BuildPercentiles(),
            Daily = BuildDaily(),
            StatementMix = Rank(_statementMix).Select(item => new StatementMixRow
            {
                StatementType = item.Key,
                Executions = item.Count,
                Pct = Percent(item.Count, _total),
            }).ToList(),
            StatementGroups = Rank(_statementGroups).Select(item => new StatementGroupRow
            {
                Group = item.Key,
                Executions = item.Count,
            }).ToList(),
            Apps = Rank(_apps).Take(TopN).Select(item => new ApplicationRow
            {
                App = item.Key,
                Executions = item.Count,
                Pct = Percent(item.Count, _total),
            }).ToList(),
            Users = Rank(_users).Take(TopN).Select(item => new UserRow
            {
                User = item.Key,
                Executions = item.Count,
                Pct = Percent(item.Count, _total),
            }).ToList(),
            // Redshift execution history cannot prove a distinct source-application identity.
            ConnectionContext = [],
            SchemaCorrelation = _correlations
                .Select(entry => (User: entry.Key, entry.Value))
                .OrderByDescending(item => item.Value.Executions)
                .ThenBy(item => item.User, StringComparer.Ordinal)
                .Take(TopN)
                .Select(item => new SchemaCorrelationRow
                {
                    User = item.User,
                    App = string.Empty,
                    Executions = item.Value.Executions,
                    Pct = Percent(item.Value.Executions, _total),
                    Databases = item.Value.Databases.Order(StringComparer.Ordinal).ToList(),
                }).ToList(),
            LongRunning = BuildLongRunning(),
            Errors = new WorkloadErrorSummary
            {
                Count = _errors,
                PctOfExecutions = Percent(_errors, _total),
                AbortCount = 0,
                AbortPctOfErrors = 0,
                OutcomeMix =
                [
                    new OutcomeMixRow { Outcome = "success", Count = _successes },
                    new OutcomeMixRow { Outcome = "failed", Count = _errors },
                ],
            },
        };
    }

    /// <summary>
    /// Runs only for rows over five minutes; each band includes its upper edge, e.g. exactly
    /// 600,000,000 µs counts as 5 – 10 min.
    /// </summary>
    private void TrackLongRunner(
        RedshiftWorkloadInsightsRow row,
        string statementType,
        string user,
        string database)
    {
        _longTotal++;
        _maxLongDurationUs = Math.Max(_maxLongDurationUs, row.DurationUs);
        Increment(_longByType, statementType);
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

        // Every long run is offered here; _longest is built with TopN and LongExecutionRank.
        _longest.Offer(new LongExecution(
            row.QueryId,
            row.DurationUs,
            statementType,
            user,
            database,
            row.ReturnedRows));
    }

    /// <summary>
    /// Percent keeps three decimals here, e.g. one long run in 7,000 rows is 0.01428…% and reports
    /// as 0.014.
    /// </summary>
    private LongRunningSummary BuildLongRunning()
    {
        // Incremented inside the projection, so ranks start at 1 and follow the snapshot's
        // enumeration order.
        var rank = 0;
        return new LongRunningSummary
        {
            ThresholdLabel = "> 5 minutes",
            Total = _longTotal,
            PctOfExecutions = Percent(_longTotal, _total, 3),
            Bands =
            [
                new LongRunningBandRow { Bucket = "5 – 10 min", Executions = _long5To10 },
                new LongRunningBandRow { Bucket = "10 min – 1 hr", Executions = _long10To60 },
                new LongRunningBandRow { Bucket = "over 1 hr", Executions = _longOver60 },
            ],
            MaxDurationMs = _maxLongDurationUs / 1000m,
            ByType = Rank(_longByType).Select(item => new LongRunningTypeRow
            {
                StatementType = item.Key,
                Executions = item.Count,
            }).ToList(),
            Top = _longest.SnapshotBestFirst().Select(item => new LongRunningExecutionRow
            {
                Rank = ++rank,
                DurationMs = item.DurationUs / 1000m,
                StatementType = item.StatementType,
                User = item.User,
                Database = item.Database,
                Rows = item.ReturnedRows,
            }).ToList(),
        };
    }

    /// <summary>
    /// Mean and Max use exact running totals, while the percentile rows are approximate. For
    /// example, 3,000,000 µs over 4 rows gives a mean of 750 ms, and a 1,234,567 µs max reports as
    /// 1234.567 ms.
    /// </summary>
    private WorkloadInsightsPercentiles BuildPercentiles() => new()
    {
        Method = "interpolated-histogram-v1",
        Rows =
        [
            Percentile("p50", "P50 (median)", 0.50),
            Percentile("p75", "P75", 0.75),
            Percentile("p90", "P90", 0.90),
            Percentile("p95", "P95", 0.95),
            Percentile("p99", "P99", 0.99),
            new PercentileRow
            {
                Key = "mean",
                Label = "Mean",
                DurationMs = _total == 0 ? 0 : decimal.Round(_durationTotalUs / (decimal)_total / 1000m, 3),
            },
            new PercentileRow
            {
                Key = "max",
                Label = "Max",
                DurationMs = _maxDurationUs / 1000m,
            },
        ],
    };

    private PercentileRow Percentile(string key, string label, double percentile) => new()
    {
        Key = key,
        Label = label,
        DurationMs = _percentiles.Percentile(percentile),
    };

    private List<DailyWorkloadRow> BuildDaily()
    {
        // True when no rows have been added.
        if (_firstDay is null || _lastDay is null)
        {
            return [];
        }

        var rows = new List<DailyWorkloadRow>();
        // Walks every calendar day from first to last inclusive; a day with no rows gets zeros
        // through the null accumulator.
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
                    Executions = accumulator?.Buckets[index] ?? 0,
                }).ToList(),
            });
        }

        return rows;
    }

    /// <summary>
    /// Get-or-create, so Add can increment without checking for the entry first.
    /// </summary>
    private DayAccumulator GetDay(DateOnly day)
    {
        if (!_days.TryGetValue(day, out var value))
        {
            value = new DayAccumulator();
            _days.Add(day, value);
        }

        return value;
    }

    /// <summary>
    /// Exactly 60 s lands in bucket 2, while exactly 5 min, 10 min or 1 h stays in the lower bucket
    /// because those arms use &lt;=.
    /// </summary>
    private static int HistogramBucket(long durationUs)
    {
        return durationUs switch
        {
            < 1_000_000 => 0,
            < 60L * 1_000_000 => 1,
            <= FiveMinutesUs => 2,
            <= TenMinutesUs => 3,
            <= OneHourUs => 4,
            _ => 5,
        };
    }

    /// <summary>
    /// Same lower edges as HistogramBucket; everything from 60 s up to and including one hour
    /// shares index 2.
    /// </summary>
    private static int DailyBucket(long durationUs)
    {
        return durationUs switch
        {
            < 1_000_000 => 0,
            < 60L * 1_000_000 => 1,
            <= OneHourUs => 2,
            _ => 3,
        };
    }

    /// <summary>
    /// Unrecognized types, including the "(unknown)" placeholder, fall to "Other".
    /// </summary>
    private static string StatementGroup(string statementType) => statementType.Trim().ToUpperInvariant() switch
    {
        "SELECT" => "DQL (Selects)",
        "INSERT" or "UPDATE" or "DELETE" or "MERGE" => "DML",
        "DDL" or "CTAS" => "DDL",
        "UNLOAD" or "COPY" => "Data movement",
        "UTILITY" or "COMMAND" => "Session & maintenance",
        _ => "Other",
    };

    /// <summary>
    /// Highest count first, ties by ordinal key, so equal counts always come out in the same order.
    /// </summary>
    private static IEnumerable<(string Key, long Count)> Rank(IReadOnlyDictionary<string, long> counts) => counts
        .Select(entry => (entry.Key, entry.Value))
        .OrderByDescending(item => item.Value)
        .ThenBy(item => item.Key, StringComparer.Ordinal);

    private static WorkloadInsightsKpi Kpi(string key, string label, decimal value, string format) => new()
    {
        Key = key,
        Label = label,
        Value = value,
        Format = format,
    };

    private static string Normalize(string? value, string placeholder) =>
        string.IsNullOrWhiteSpace(value) ? placeholder : value.Trim();

    private static string? FormatDay(DateOnly? day) =>
        day?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// decimal.Round defaults to banker's rounding; e.g. 3 of 7 is 42.857…% and reports as 42.9
    /// with one digit.
    /// </summary>
    private static decimal Percent(long part, long total, int digits = 1) =>
        total == 0 ? 0 : decimal.Round(part / (decimal)total * 100m, digits);

    private static void Increment(Dictionary<string, long> counts, string key)
    {
        // GetValueOrDefault yields 0 for a missing key, so the first sighting stores 1.
        counts[key] = counts.GetValueOrDefault(key) + 1;
    }

    /// <summary>
    /// One per day that had rows; Buckets is indexed by DailyBucket's result.
    /// </summary>
    private sealed class DayAccumulator
    {
        public long Executions { get; set; }
        public long Errors { get; set; }
        public long[] Buckets { get; } = new long[DailyLabels.Length];
    }

    private readonly record struct LongExecution(
        string QueryId,
        long DurationUs,
        string? StatementType,
        string User,
        string Database,
        long? ReturnedRows);

    private sealed class CorrelationAccumulator
    {
        public long Executions { get; set; }
        public HashSet<string> Databases { get; } = new(StringComparer.Ordinal);
    }

    /// <summary>
    /// Approximates quantiles in fixed memory: each duration is counted in a logarithmic bin, and
    /// Percentile interpolates within the bin that holds the target rank.
    /// </summary>
    private sealed class StreamingDurationHistogram
    {
        private const int BinCount = 4096;
        private const double LogBase = 1.01; // bin width ~1% of duration, range 1 µs … beyond 1 h

        private readonly long[] _bins = new long[BinCount];
        private long _count;

        public void Add(long durationUs)
        {
            _bins[Bin(durationUs)]++;
            _count++;
        }

        /// <summary>
        /// The target is the 1-based rank ceil(count × p), at least 1; e.g. 10 values at 0.95 give
        /// rank 10. Bins are summed in order until the running count reaches the target, then the
        /// result is placed between that bin's bounds by the fraction (target − seen) / next. For
        /// example, four values in one bin at p = 0.5 give target 2, fraction 0.5 and the bin's
        /// midpoint, converted from µs to ms with three decimals.
        /// </summary>
        public decimal Percentile(double percentile)
        {
            if (_count == 0)
            {
                return 0;
            }

            var target = Math.Max(1L, (long)Math.Ceiling(_count * percentile));
            long seen = 0;
            for (var bin = 0; bin < _bins.Length; bin++)
            {
                var next = _bins[bin];
                if (seen + next < target)
                {
                    seen += next;
                    continue;
                }

                // Bin b covers (1.01^(b−1), 1.01^b] µs, bin 0 spans 0 to 1 µs, and the last bin
                // has no upper edge, so it reports its lower bound.
                var lower = bin == 0 ? 0 : Math.Pow(LogBase, bin - 1);
                var upper = bin == _bins.Length - 1 ? lower : Math.Pow(LogBase, bin);
                var offset = next == 0 ? 0 : (double)(target - seen) / next;
                return decimal.Round((decimal)(lower + ((upper - lower) * offset)) / 1000m, 3);
            }

            return 0;
        }

        private static int Bin(long durationUs)
        {
            // Keeps zero and negative durations away from Math.Log by sending them to bin 0.
            if (durationUs <= 1)
            {
                return 0;
            }

            // E.g. 1,000,000 µs has a base-1.01 log of about 1388.45, so it goes to bin 1389;
            // anything past the final bin is clamped into it.
            return Math.Min(BinCount - 1, (int)Math.Ceiling(Math.Log(durationUs, LogBase)));
        }
    }
}
