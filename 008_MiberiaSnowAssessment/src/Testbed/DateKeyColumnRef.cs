namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// A column used as a date key.
/// </summary>
public sealed record DateKeyColumnRef(string Table, string Column);
