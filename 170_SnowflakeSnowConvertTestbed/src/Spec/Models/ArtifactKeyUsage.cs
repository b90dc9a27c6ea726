/*
 * Immutable record naming a table, its list of columns and a kind, all null unless supplied.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactKeyUsage(
    string Table = null,
    IReadOnlyList<string> Columns = null,
    string Kind = null
);
