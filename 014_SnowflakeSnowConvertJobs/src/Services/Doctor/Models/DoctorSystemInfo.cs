namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models
{
    /// <summary>
    /// System information gathered during doctor checks.
    /// </summary>
    public sealed record DoctorSystemInfo
    {
        /// <summary>
        /// Gets RAM in GB.
        /// </summary>
        public double RamGb { get; init; }

        /// <summary>
        /// Gets CPU core count.
        /// </summary>
        public int CpuCores { get; init; }

        /// <summary>
        /// Gets free disk space in GB.
        /// </summary>
        public double DiskFreeGb { get; init; }

        /// <summary>
        /// Gets I/O write throughput in MB/s.
        /// </summary>
        public double? IoWriteMbps { get; init; }

        /// <summary>
        /// Gets I/O read throughput in MB/s.
        /// </summary>
        public double? IoReadMbps { get; init; }
    }
}
