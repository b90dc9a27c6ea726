/*
 * Immutable record naming a table, a read-only list of its columns, and a kind string.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedKeyUsage(
    string Table,
    IReadOnlyList<string> Columns,
    string Kind
);
