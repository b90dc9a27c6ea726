/*
 * Where a source is handled: in process, routed to Dea, or unsupported.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;

public enum CSnakesSourceRoute
{
    InProcess = 0,
    RouteToDea = 1,
    Unsupported = 2,
}
