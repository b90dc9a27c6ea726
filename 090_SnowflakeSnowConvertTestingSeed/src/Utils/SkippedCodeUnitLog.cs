/*
 * Logs a warning for a code unit that produced no test YAML. The message includes the unit's name,
 * id and a readable reason, and the same values are attached as structured context.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Utils;

internal static class SkippedCodeUnitLog
{
    internal static void Warn(IScaiLogger logger, SkippedCodeUnitInfo unit)
    {
        logger.Warning(
            $"Skipped code unit '{unit.Name}' ({unit.Id}): {unit.Reason.DescribeReasonCode()}; " +
            "no test YAML was written for it.",
            new Dictionary<string, object>
            {
                ["name"] = unit.Name,
                ["unitId"] = unit.Id,
                ["reason"] = unit.Reason!,
            });
    }
}
