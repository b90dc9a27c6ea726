/*
 * Where a column reference resolves: not rerouted, here, or elsewhere.
 */
namespace Miberia.Snow.TSqlToSnow;

public enum RerouteScope
{
    NoReroute,
    ResolvesHere,
    NotThisColumnsSource,
    OtherSource
}
