/*
 * Records one invalid file by its absolute and relative path, plus the reason text.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

public sealed record EtlInvalidFile(string AbsolutePath, string RelativePath, string Reason);
