namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// The return type of a SCALAR routine, rendered verbatim and classified for
/// downstream consumers.
/// </summary>
/// <param name="Rendered">The declared return type spelling, verbatim (e.g. <c>decimal(10,2)</c>).</param>
/// <param name="Low">Lower-cased rendered type.</param>
/// <param name="High">Broad category of the type.</param>
/// <param name="Canonical">The canonical type, if determinable.</param>
public sealed record RoutineReturnTypeRecord(
    string Rendered,
    string Low,
    string High,
    string Canonical = null);
