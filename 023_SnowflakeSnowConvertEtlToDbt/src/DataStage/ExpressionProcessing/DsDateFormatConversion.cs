/*
 * Holds a converted Snowflake date format and the fractional-seconds scale found in it, if any.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

public sealed record DsDateFormatConversion(string SnowflakeFormat, int? FractionalScale);
