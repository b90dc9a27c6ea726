/*
 * Index definition; the name is optional, and unique and clustered default to false.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedIndex(
    IEnumerable<string> Columns,
    string? Name = null,
    bool IsUnique = false,
    bool IsClustered = false);
