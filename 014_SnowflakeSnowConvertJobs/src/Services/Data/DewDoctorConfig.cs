/*
 * Pairs a path to validate with the read-only list of doctor checks for it.
 */
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

public record DewDoctorConfig(string PathToValidate, IReadOnlyList<DoctorCheck> Checks);
