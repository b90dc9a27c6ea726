/*
 * Categories a SQL tokenizer assigns to each token it produces.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

internal enum SqlTokenKind
{
    Word,
    QuotedIdentifier,
    String,
    Number,
    Symbol
}
