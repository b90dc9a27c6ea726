/*
 * Classifies a script column assignment as literal, input copy or untranslated.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public enum SsisScriptColumnAssignmentKind
{
    Literal,
    InputCopy,
    Untranslated
}
