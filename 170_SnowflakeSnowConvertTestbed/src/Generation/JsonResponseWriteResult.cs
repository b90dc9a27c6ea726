/*
 * Carries two read-only lists together: manifest entries and warning strings.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Emit;

internal sealed record JsonResponseWriteResult(IReadOnlyList<ManifestEntry> Entries, IReadOnlyList<string> Warnings);
