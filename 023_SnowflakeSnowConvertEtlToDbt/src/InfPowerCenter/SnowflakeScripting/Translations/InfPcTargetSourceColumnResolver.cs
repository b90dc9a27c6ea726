/*
 * Builds a function that maps a target's column names to source names, computed once from the
 * target's incoming entity so later calls are plain dictionary reads.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    public static class InfPcTargetSourceColumnResolver
    {
        /// <summary>
        /// Creates a per-target resolver that maps target input columns to the source column
        /// name the incoming CTE must expose.
        /// </summary>
        public static System.Func<string, string> Create(
            TargetTransformation target,
            Context.IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            var parentEntity = infPcContext.GetIncomingEntity(target);

            // A null incoming entity is not a router, so it takes the dictionary path below.
            if (parentEntity?.Element is RouterTransformation)
            {
                // When the parent is a router, every name maps to itself.
                return column => column;
            }

            // Lookups ignore case. TryAdd keeps the first mapping when input columns differ only
            // by case.
            var sourceNames = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            foreach (var column in target.InputColumns)
            {
                sourceNames.TryAdd(
                    column.Name,
                    EtlSourceDataCteBuilder.ResolveSourceColumnName(
                        infPcContext,
                        target,
                        column,
                        parentEntity));
            }

            // Names with no entry, including non-input columns, fall back to themselves.
            return column => sourceNames.GetValueOrDefault(column, column);
        }
    }
}
