/*
 * Describes a stage-backed volume, where Name pairs the mount with its volume.
 */
namespace Snowflake.SnowConvert.Databases.Snowflake.Spcs;

public sealed record SpcsStageVolume(string Name, string Stage, string MountPath);
