/*
 * SQL Server versions as numbers; Sql2008R2 is 105, so it sorts after Sql2022 by value.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.VersionHandling;

public enum SqlServerVersion
{
    Unknown = 0,
    Sql2005 = 9,
    Sql2008 = 10,
    Sql2008R2 = 105,
    Sql2012 = 11,
    Sql2014 = 12,
    Sql2016 = 13,
    Sql2017 = 14,
    Sql2019 = 15,
    Sql2022 = 16,
}
