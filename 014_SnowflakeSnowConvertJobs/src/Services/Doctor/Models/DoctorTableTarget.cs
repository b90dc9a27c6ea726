using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models
{
    /// <summary>
    /// A single entry of doctor --table: the full name plus an optional column map.
    /// </summary>
    public sealed record DoctorTableTarget
    {
        /// <summary>
        /// Gets the database qualifier (e.g. Impala source format: database.schema.table), or null.
        /// </summary>
        public string? Database { get; init; }

        /// <summary>
        /// Gets the schema part of the full name.
        /// </summary>
        public required string Schema { get; init; }

        /// <summary>
        /// Gets the table part of the full name.
        /// </summary>
        public required string Table { get; init; }

        /// <summary>
        /// Gets the source column names declared in the column map.
        /// </summary>
        public IReadOnlyList<string> MappedColumnNames { get; init; } = [];

        /// <summary>
        /// Gets the fully-qualified name in standard form: [database.]schema.table.
        /// </summary>
        public string FullName => string.IsNullOrWhiteSpace(Database)
            ? $"{Schema}.{Table}"
            : $"{Database}.{Schema}.{Table}";
    }
}
