using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models
{
    /// <summary>
    /// Per-table metadata gathered from a live source connection.
    /// </summary>
    public sealed record DoctorTableInfo
    {
        /// <summary>
        /// Gets the fully-qualified table name as requested by the caller.
        /// </summary>
        public required string FullName { get; init; }

        /// <summary>
        /// Gets a value indicating whether the table exists on the source.
        /// </summary>
        public bool Found { get; init; }

        /// <summary>
        /// Gets the exact row count, or null when unavailable.
        /// </summary>
        public long? RowCount { get; init; }

        /// <summary>
        /// Gets the number of columns in the table, or null when unavailable.
        /// </summary>
        public int? ColumnCount { get; init; }

        /// <summary>
        /// Gets the columns suitable for range/hash partitioning (numeric, date, or timestamp).
        /// </summary>
        public IReadOnlyList<string> PartitionColumnCandidates { get; init; } = [];

        /// <summary>
        /// Gets the columns with an explicit column map entry that do not exist on the source.
        /// An empty list means all mapped column names were validated against the source schema.
        /// </summary>
        public IReadOnlyList<string> MissingMappedColumns { get; init; } = [];

        /// <summary>
        /// Gets the time in milliseconds taken to fetch the sample
        /// (used to measure source-read throughput), or null when no sample was taken.
        /// </summary>
        public long? SampleElapsedMs { get; init; }

        /// <summary>
        /// Gets the elapsed time in milliseconds reported by the database for the table's most
        /// recent rows-read query, or null when no query-log data is closely correlated in time.
        /// </summary>
        public long? QueryLogElapsedMs { get; init; }

        /// <summary>
        /// Gets the estimated extraction duration in seconds using the query-log elapsed time,
        /// or null when query-log data is unavailable.
        /// </summary>
        public double? EstimatedExtractionSeconds { get; init; }
    }
}
