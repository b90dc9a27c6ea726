/*
 * Three deployment modes. Unlike the other enums here, this one has no string JSON converter
 * attribute.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models;

public enum SpcsDeploymentMode
{
    FullSpcs,
    Hybrid,
    FullLocal,
}
