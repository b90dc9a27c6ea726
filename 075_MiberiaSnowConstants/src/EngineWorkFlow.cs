/*
 * Lists workflow kinds; with no explicit values, the members number from 0 in order.
 */
namespace Miberia.Snow.Constants;

public enum EngineWorkFlow
{
    ParseAndAssess,
    OverrideConversion,
    Resync,
    RegularConversion,
    MidwayResync,
    MidwayMapping
}
