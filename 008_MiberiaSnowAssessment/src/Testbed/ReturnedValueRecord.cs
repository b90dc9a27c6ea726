namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One SELECT column of a table-valued routine's RETURNED relation.
/// </summary>
/// <param name="Rendered">The SELECT item's own rendering.</param>
/// <param name="Names">The column names the SELECT item references.</param>
/// <param name="Unit">The temporal unit, else null.</param>
/// <param name="Reachable">How the value reaches the result.</param>
public sealed record ReturnedValueRecord(
    string Rendered,
    System.Collections.Generic.IReadOnlyList<string> Names,
    string Unit,
    string Reachable);
