/*
 * Immutable record of kind, key and type-name strings; any omitted argument stays null.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactJsonRoot(
    string Kind = null,
    string Key = null,
    string ClrType = null
);
