namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

/// <summary>
/// Tracks local variables that are referenced inside lookup expressions
/// and analyzes dependencies between local variables.
///
/// This metadata triggers automatic splitting into strict dependency tiers:
/// - Tier 0 (upstream): Variables WITHOUT lookups AND their dependencies
/// - Main model (tier 1): Variables referenced by lookups AND their dependencies
/// - Tier 2 (downstream): Output ports that re-reference main-tier locals
/// </summary>
public class LocalLookupMetadata
{
    /// <summary>
    /// Add a local variable that is referenced in a lookup expression.
    /// </summary>
    public void AddLookupLocalReference(string localName)
    {
        // Duplicates and case variants collapse because the set ignores case.
        LocalsReferencedInLookups.Add(localName);
    }

    /// <summary>
    /// Add a dependency: sourceLocal uses targetLocal in its expression.
    /// </summary>
    public void AddDependency(string sourceLocal, string targetLocal)
    {
        // The inner set is created on first use; it also ignores case, so repeated dependencies
        // are stored once.
        if (!LocalDependencies.ContainsKey(sourceLocal))
        {
            LocalDependencies[sourceLocal] = new (
                StringComparer.OrdinalIgnoreCase);
        }
        LocalDependencies[sourceLocal].Add(targetLocal);
    }

    /// <summary>
    /// Returns true if splitting is needed (variables are used in lookups).
    /// </summary>
    public bool NeedsSplitting => LocalsReferencedInLookups.Count > 0;

    /// <summary>
    /// Local variables referenced inside lookup expressions.
    /// These force tier separation so lookups resolve against previous-tier data.
    /// </summary>
    public HashSet<string> LocalsReferencedInLookups { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Dependency graph: Maps each local variable to the locals it depends on.
    /// Used to compute transitive dependency closures for tier assignment.
    /// </summary>
    public Dictionary<string, HashSet<string>> LocalDependencies { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// All local variable names in the transformation.
    /// Used to check if a column expression belongs to a local variable.
    /// </summary>
    public HashSet<string> AllLocalNames { get; } = new(StringComparer.OrdinalIgnoreCase);
}
