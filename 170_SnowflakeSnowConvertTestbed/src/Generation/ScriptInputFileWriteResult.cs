/*
 * Bundles a read-only list of manifest entries with a read-only list of warning strings.
 */
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed record ScriptInputFileWriteResult(
    IReadOnlyList<ManifestEntry> Entries,
    IReadOnlyList<string> Warnings);
