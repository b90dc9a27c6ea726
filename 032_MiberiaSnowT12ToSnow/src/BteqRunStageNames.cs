/*
 * Holds the run-stage name as a constant, both bare and with a leading @.
 */
namespace Miberia.Snow.T12ToSnow;

internal static class BteqRunStageNames
{
    public const string RunStage = "sc_run_stage";
    public const string AtRunStage = "@sc_run_stage";
}
