/*
 * None is 0 and the default; Unknown is the last member, at 10.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Enums
{
    public enum SqlCategory
    {
        None,
        DDL,
        DML,
        DQL,
        DCL,
        TCL,
        Query,
        TransactionControl,
        Security,
        Utility,
        Unknown,
    }
}
