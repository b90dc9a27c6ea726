namespace Snowflake.SnowConvert.Arrange
{
    /// <summary>
    /// Immutable result of a <see cref="TSqlFileArranger"/> run, exposing both high-level
    /// totals (file counts, type inventory, placeholders, duplicates) and paths to the
    /// written artifacts for downstream consumers.
    /// </summary>
    public sealed record TSqlArrangeOutcome
    {
        /// <summary>
        /// Gets the SQL dialect that was arranged.
        /// </summary>
        public TSqlFlavor Flavor { get; init; }

        /// <summary>
        /// Gets the number of files read from the input directory.
        /// </summary>
        public int InputFileCount { get; init; }

        /// <summary>
        /// Gets the number of arranged script files written.
        /// </summary>
        public int ScriptFileCount { get; init; }

        /// <summary>
        /// Gets the total number of arranged objects across all files.
        /// </summary>
        public int ObjectCount { get; init; }

        /// <summary>
        /// Gets a dictionary mapping each detected object type to its count.
        /// </summary>
        public IReadOnlyDictionary<string, int> ObjectCountsByType { get; init; } = new Dictionary<string, int>();

        /// <summary>
        /// Gets a dictionary mapping each database that database-less objects were assigned to
        /// to the number of such objects.
        /// </summary>
        public IReadOnlyDictionary<string, int> DatabaseLessObjectCounts { get; init; } = new Dictionary<string, int>();

        /// <summary>
        /// Gets the total count of all database-less objects.
        /// A non-zero value indicates some objects were written as if they belonged to
        /// a default database.
        /// </summary>
        public int DatabaseLessObjectCount => DatabaseLessObjectCounts.Values.Sum();

        /// <summary>
        /// Gets the file names of placeholder scripts that were written to ensure every
        /// referenced database and schema exists.
        /// </summary>
        public IReadOnlyList<string> Placeholders { get; init; } = [];

        /// <summary>
        /// Gets the duplicate objects detected during arrangement. Empty when no duplicates were found.
        /// </summary>
        public IReadOnlyList<TSqlDuplicateObject> Duplicates { get; init; } = [];

        /// <summary>
        /// Gets the input files that could not be arranged and were written as raw bulk dumps
        /// with a <c>.sql.problematic</c> extension.
        /// </summary>
        public IReadOnlyList<TSqlProblematicFile> ProblematicFiles { get; init; } = [];

        /// <summary>
        /// Gets the files that failed during arrangement because of errors.
        /// </summary>
        public IReadOnlyList<TSqlFileError> FileErrors { get; init; } = [];

        /// <summary>
        /// Gets the absolute path to the reports directory where the report and
        /// errors files were written.
        /// </summary>
        public string ReportsDirectory { get; init; } = string.Empty;

        /// <summary>
        /// Gets the absolute path to the arrange report CSV file inside
        /// <see cref="TSqlArrangeOutcome.ReportsDirectory"/>.
        /// </summary>
        public string ArrangeReportFile { get; init; } = string.Empty;

        /// <summary>
        /// Gets the absolute path to the arrange errors file inside
        /// <see cref="TSqlArrangeOutcome.ReportsDirectory"/>.
        /// </summary>
        public string ArrangeErrorsFile { get; init; } = string.Empty;

        /// <summary>
        /// Gets the absolute path to the arrange log file inside
        /// <see cref="TSqlArrangeOutcome.ReportsDirectory"/>.
        /// </summary>
        public string ArrangeLogFile { get; init; } = string.Empty;
    }
}
