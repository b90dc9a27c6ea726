/*
 * CodeUnitLineageInfo gives a code unit an identity made from its name, compared by ordinal rules
 * ignoring case, and its IsMissing flag plays no part in equality or hashing.
 * CodeUnitTopologicalInfo holds a level and a missing-dependency flag and prints them, for example
 * as "3*", or as "N/A" for level -1.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Assessment;

public readonly struct CodeUnitLineageInfo
{
    public CodeUnitLineageInfo(string name, bool isMissing = false)
    {
        Name = name;
        IsMissing = isMissing;
    }

    public string Name { get; }
    public bool IsMissing { get; }

    public override bool Equals([NotNullWhen(true)] object? obj)
    {
        if (obj is CodeUnitLineageInfo other)
        {
            // IsMissing is ignored, so "a.b" equals "A.B" whether or not either one is marked
            // missing.
            return Name.Equals(other.Name, StringComparison.OrdinalIgnoreCase);
        }
        return false;
    }

    public override int GetHashCode()
    {
        // A null Name hashes like an empty string, so this hash stays consistent with Equals.
        return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty);
    }
}

public readonly struct CodeUnitTopologicalInfo
{
    public CodeUnitTopologicalInfo(int topologicalLevel, bool hasMissingDependencies)
    {
        TopologicalLevel = topologicalLevel;
        HasMissingDependencies = hasMissingDependencies;
    }
    public int TopologicalLevel { get; }
    public bool HasMissingDependencies { get; }

    public override string ToString()
    {
        if (TopologicalLevel == -1)
        {
            return "N/A";
        }
        var hasMissingInfo = HasMissingDependencies ? "*" : string.Empty;
        return $"{TopologicalLevel}{hasMissingInfo}";
    }
}
