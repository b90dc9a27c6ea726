/*
 * Pairs one occurrence with the code unit it belongs to.
 */
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;

public sealed record SqlDynamicOccurrenceView(
    DynamicSqlOccurrence Occurrence,
    DynamicSqlCodeUnit CodeUnit);
