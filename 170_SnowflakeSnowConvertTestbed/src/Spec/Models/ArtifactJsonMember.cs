/*
 * Immutable, value-compared record holding a path and a type name, each defaulting to null.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactJsonMember(
    string Path = null,
    string ClrType = null
);
