/*
 * Exposes the SQL usages by file type table as a settable list of rows.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Reports
{
    public interface ISqlUsagesByFileTypeCalculator
    {
        List<SqlUsagesByFileTypeRow> SqlUsagesByFileTypeTable { get; set; }
    }
}
