using System.Linq;
using Spectre.Console;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Orchestrator
{
    /// <summary>
    /// Affinity resolution for the local orchestrator, used by `orchestrator stop --local`
    /// through <see cref="Resolve"/>.
    /// </summary>
    public static class LocalOrchestratorAffinity
    {
        /// <summary>
        /// Resolution order: explicit --affinity, then dew.toml, then the project default.
        /// </summary>
        public static string? Resolve(
            string? explicitAffinity, DewConfigContext? dewConfig, ProjectMetadata? project)
        {
            // Blank or whitespace-only values are skipped, so an empty --affinity falls through to
            // dew.toml and then to the project. The result is trimmed, and it is null when all
            // three are blank.
            return FirstNonBlank(explicitAffinity, dewConfig?.Affinity, project?.EffectiveDefaultAffinity);
        }

        /// <summary>
        /// --affinity means nothing without --local, so it is rejected there.
        /// </summary>
        public static ValidationResult ValidateOption(bool local, string? affinity)
        {
            // Blank affinity is treated as not given, so it passes even without --local.
            if (local || string.IsNullOrWhiteSpace(affinity))
            {
                return ValidationResult.Success();
            }

            return ValidationResult.Error("--affinity only applies to a local orchestrator; add --local.");
        }

        private static string? FirstNonBlank(params string?[] candidates)
        {
            // Trimming happens before the emptiness check: with candidates " ", "a " the result is
            // "a".
            return candidates
                .Select(c => c?.Trim())
                .FirstOrDefault(c => !string.IsNullOrEmpty(c));
        }
    }
}
