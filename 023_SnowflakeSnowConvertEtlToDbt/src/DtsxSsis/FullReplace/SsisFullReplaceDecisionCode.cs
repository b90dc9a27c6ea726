/*
 * Full-replace decision codes: R01 through R14, then FoldedToSnowflakeScript and Promoted.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

public enum SsisFullReplaceDecisionCode
{
    R01,
    R02,
    R03,
    R04,
    R05,
    R06,
    R07,
    R08,
    R09,
    R10,
    R11,
    R12,
    R13,
    R14,
    FoldedToSnowflakeScript,
    Promoted,
}
