/*
 * Classifies Oracle hierarchical pseudocolumn names, ignoring case, as LEVEL or as a name with no
 * translation.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow;

public static class OraHierarchicalPseudocolumns
{
    public const string Level = "LEVEL";

    // Hierarchical pseudocolumns without a supported translation.
    private static readonly HashSet<string> UnsupportedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "CONNECT_BY_ISCYCLE",
        "CONNECT_BY_ISLEAF"
    };

    public static bool IsUnsupported(string name) => UnsupportedNames.Contains(name);

    public static bool IsLevel(string name) => string.Equals(name, Level, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// True for LEVEL as well as for the unsupported names, so level and connect_by_isleaf both
    /// match.
    /// </summary>
    public static bool Contains(string name) => IsUnsupported(name) || IsLevel(name);
}
