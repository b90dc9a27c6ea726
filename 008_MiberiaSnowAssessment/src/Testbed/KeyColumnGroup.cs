namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One branch's pair of parallel key column lists.
/// </summary>
public sealed record KeyColumnGroup(IReadOnlyList<string> First, IReadOnlyList<string> Second);
