using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.PowerBi
{
    /// <summary>
    /// Settings for applying a Power BI dependency manifest to the registry.
    /// </summary>
    public sealed class PowerBiEnrichSettings : CommandSettings
    {
        /// <summary>
        /// The manifest must lie inside the project; the service enforces this, not the option
        /// parser.
        /// </summary>
        [CommandOption("--manifest <FILE>")]
        [Description("Path to the Power BI dependency manifest (schema v1). Must live inside the project.")]
        public string? ManifestPath { get; set; }
    }
}
