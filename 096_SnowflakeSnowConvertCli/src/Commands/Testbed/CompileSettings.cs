/*
 * A settings type with no options or arguments, so its command takes none.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class CompileSettings : CommandSettings;
