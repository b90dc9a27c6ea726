/*
 * Store of SQL element info: add items, look one up by source name and flavor, or get a default
 * item.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.SqlElementsInfo;

public interface ISqlElementsInfoData
{
    void AddSqlElementsInfoItem(SqlElementsInfoItem item);

    SqlElementsInfoItem GetSqlElementsInfoItem(string sourceFullName, SqlFlavor sqlFlavor);

    SqlElementsInfoItem DefaultValue();
}
