using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public static class DbtMacroDeduplicator
{
    /// <summary>
    /// Collapses macros that share the same dbt project file path (subfolder + macro name).
    /// </summary>
    /// <param name="macros">Pairs of (owner label, macro) where owner is a project or data flow name.</param>
    /// <param name="logger">Logs when a second definition with different content is skipped.</param>
    /// <returns>Unique macros in first-wins order.</returns>
    public static IEnumerable<DbtMacro> Deduplicate(
        IEnumerable<(string Owner, DbtMacro Macro)> macros,
        ILogger logger)
    {
        // Key is subfolder plus name, so equal names in different subfolders both survive.
        var unique = new Dictionary<(string Subfolder, string Name), DbtMacro>();
        foreach (var (owner, macro) in macros)
        {
            var key = (macro.Subfolder, macro.Name);
            // First definition wins; a later identical one is dropped silently, a differing one
            // only logs a warning.
            if (!unique.TryGetValue(key, out var kept))
            {
                unique[key] = macro;
            }
            else if (!string.Equals(kept.GetContent(), macro.GetContent(), StringComparison.Ordinal))
            {
                logger.LogWarning(
                    "'{Owner}' defines macro '{MacroName}' with different content than an earlier definition in the same dbt project; keeping the first definition",
                    owner,
                    macro.Name);
            }
        }

        // Dictionary order follows first insertion here because entries are never removed, which
        // gives the first-wins order.
        return unique.Values;
    }
}
