namespace Miberia.Snow.Assessment.Testbed.Models;

/// <summary>
/// Index key size budgets in bytes for clustered and non-clustered keys.
/// </summary>
public sealed record TestbedIndexKeyBudget(int ClusteredBytes, int NonClusteredBytes);
