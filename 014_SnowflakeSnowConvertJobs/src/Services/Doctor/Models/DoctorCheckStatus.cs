/*
 * Status of one doctor check: pass, warning, fail or skipped.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

public enum DoctorCheckStatus
{
    Pass,
    Warning,
    Fail,
    Skipped,
}
