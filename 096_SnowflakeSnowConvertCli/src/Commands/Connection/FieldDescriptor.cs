/*
 * Positional record holding one connection field's name, flag, required and secret markers,
 * optional default, prompt label and value converter.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Connection;

using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;


[ExcludeFromCodeCoverage]
public record FieldDescriptor(
    string Name,
    bool Required,
    string Flag,
    string? DefaultValue = null,
    bool Secret = false,
    string? PromptLabel = null,
    Func<string, object>? Converter = null);
