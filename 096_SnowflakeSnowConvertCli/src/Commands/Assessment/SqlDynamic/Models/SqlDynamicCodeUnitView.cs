/*
 * Pairs one code unit with a flag for whether its code is included.
 */
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;

public sealed record SqlDynamicCodeUnitView(
    DynamicSqlCodeUnit CodeUnit,
    bool IncludeCode);
