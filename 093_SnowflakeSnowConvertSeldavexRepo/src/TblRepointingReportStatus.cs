/*
 * Carries one connection's repointing status, pending-work text, SQL flag and connector name.
 */
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Snowflake.SnowConvert.SeldavexRepointing;

public record TblRepointingReportStatus(
    EtlAndBiRepointStatus status,
    string pendingWork,
    bool containsSql,
    string currentConnectorName);
