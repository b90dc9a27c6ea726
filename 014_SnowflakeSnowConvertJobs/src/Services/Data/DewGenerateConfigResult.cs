/*
 * Pairs a config file path with a flag for whether it has placeholders.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data;

public record DewGenerateConfigResult(string ConfigPath, bool HasPlaceholders);
