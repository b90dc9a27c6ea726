/*
 * Which SQL construct, if any, is still left unclosed at the text's end.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

internal enum SqlOpenAtEnd
{
    None,
    Comment,
    String,
    QuotedIdentifier
}
