/*
 * Takes one optional positional object, given by qualified name or code_unit_id. Leaving it null
 * widens the inspection to the whole workload.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class InspectBranchesSettings : CommandSettings
{
    [CommandArgument(0, "[object]")]
    [Description("Optional object whose branches to inspect (fully-qualified name or code_unit_id). Omit to inspect the whole workload.")]
    public string? Object { get; set; }
}
