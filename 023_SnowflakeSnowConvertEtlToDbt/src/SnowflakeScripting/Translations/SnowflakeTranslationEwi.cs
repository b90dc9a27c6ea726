/*
 * Pairs a translation message with the name of its component.
 */
namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

public record SnowflakeTranslationEwi(
    string ComponentName,
    string Message);
