/*
 * Takes one optional positional object, by qualified name or code_unit_id. Null selects the
 * whole-workload enrichment view.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class ProposeEnrichmentsSettings : CommandSettings
{
    [CommandArgument(0, "[object]")]
    [Description("Optional object (fully-qualified name or code_unit_id). Omit to persist the whole-workload enrichment view.")]
    public string? Object { get; set; }
}
