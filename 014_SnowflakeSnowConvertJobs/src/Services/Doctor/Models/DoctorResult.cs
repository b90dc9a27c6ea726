using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models
{
    /// <summary>
    /// Complete result of doctor check run.
    /// </summary>
    public sealed record DoctorResult
    {
        /// <summary>
        /// Gets all doctor checks.
        /// </summary>
        public IReadOnlyList<DoctorCheck> Checks { get; init; } = [];

        /// <summary>
        /// Gets recommendations based on failed/warning checks.
        /// </summary>
        public required DoctorRecommendations Recommendations { get; init; }

        /// <summary>
        /// Gets system information (optional).
        /// </summary>
        public DoctorSystemInfo? SystemInfo { get; init; }

        /// <summary>
        /// Gets a value indicating whether any checks failed.
        /// </summary>
        public bool HasFailures => Checks.Any(c => c.Status == DoctorCheckStatus.Fail);

        /// <summary>
        /// Gets a value indicating whether any checks have warnings.
        /// </summary>
        public bool HasWarnings => Checks.Any(c => c.Status == DoctorCheckStatus.Warning);
    }
}
