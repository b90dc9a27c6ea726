/*
 * Pairs a name with a type string in an immutable record with value equality.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

public sealed record InfPcMappingTransformationPart(string Name, string PartType);
