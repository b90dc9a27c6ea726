using Microsoft.Extensions.Logging;

namespace Miberia.Snow.ConversionTool.Tasks;

/// <summary>
/// Emits a single non-fatal warning, the first time it is asked while the
/// --ConsolidateAsSingleDbtProject flag is set, that the flag does not apply to the given technology.
/// </summary>
public sealed class ConsolidateAsSingleDbtProjectWarning
{
    private bool logged;

    public void WarnOnce(bool optionEnabled, string technology, ILogger? logger)
    {
        // After the first warning, or while the option is off, calls do nothing; the flag is set
        // even when no logger is given.
        if (logged || !optionEnabled)
        {
            return;
        }

        logged = true;

        if (logger != null)
        {
            logger.LogWarning(
                "--ConsolidateAsSingleDbtProject only applies to SSIS packages and Informatica PowerCenter folders; {Technology} files keep their usual dbt project layout.",
                technology);
        }
    }
}
