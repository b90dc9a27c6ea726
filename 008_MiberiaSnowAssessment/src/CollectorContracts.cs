/*
 * Holds a shared contract-name constant for the function collector.
 */
namespace Miberia.Snow.Assessment;

public static class CollectorContracts
{
    public const string FunctionCollector = "FunctionCollectorContract";
}
