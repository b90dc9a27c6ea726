using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Shared;

/// <summary>
/// A thin deprecated CLI alias command: it records a telemetry event, writes the
/// deprecation notice via
/// <see cref="ConsoleFormatters.FormatDeprecationWarning(string, string)"/>, and then runs
/// the new command's logic. The new command path is looked up in
/// <see cref="DeprecationRegistry"/> under this alias type and shown as
/// <c>"scai " + path</c>.
/// </summary>
/// <typeparam name="TCommand">The new command, resolved from the service provider.</typeparam>
/// <typeparam name="TSettings">The new command's settings type.</typeparam>
public sealed class DeprecatedAliasCommand<TCommand, TSettings>(
    IServiceProvider serviceProvider,
    IAnsiConsole console,
    ITelemetryService telemetryService)
    : AsyncCommand<TSettings>
    where TCommand : AsyncCommand<TSettings>
    where TSettings : CommandSettings
{
    public override Task<int> ExecuteAsync(CommandContext context, TSettings settings, CancellationToken cancellationToken)
    {
        // Throws InvalidOperationException when this closed generic type was never registered,
        // before any telemetry or output happens.
        var commandName = DeprecationRegistry.GetNewPath(typeof(DeprecatedAliasCommand<TCommand, TSettings>));
        // When the parser supplies no command name, the new command's type name is reported
        // instead.
        var usedCommand = string.IsNullOrEmpty(context.Name) ? typeof(TCommand).Name : context.Name;
        telemetryService.TrackEvent("Cli deprecated command used", new { old_command = usedCommand, new_command = commandName });
        console.MarkupLine(ConsoleFormatters.FormatDeprecationWarning(usedCommand, "scai " + commandName));

        // The alias forwards its own context and parsed settings unchanged, so both commands must
        // share the settings type.
        return serviceProvider.GetRequiredService<TCommand>().ExecuteAsync(context, settings, cancellationToken);
    }
}

/// <summary>
/// Registry mapping each deprecated alias type to its new command path.
/// </summary>
public static class DeprecationRegistry
{
    /// <summary>
    /// Keys are closed generic alias types; registering the same type again replaces its path.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, string> Map = new();

    /// <summary>Record the new command path for a deprecated alias type.</summary>
    public static void Register(Type aliasType, string newPath) => Map[aliasType] = newPath;

    /// <summary>Resolve the new command path for a deprecated alias type.</summary>
    public static string GetNewPath(Type aliasType) =>
        Map.TryGetValue(aliasType, out var newPath)
            ? newPath
            : throw new InvalidOperationException(
                $"No deprecation target registered for '{aliasType.FullName}'. " +
                $"Call {nameof(DeprecationRegistry)}.{nameof(Register)} during command registration " +
                "(see ConfiguratorExtensions.AddDeprecatedAliasCommand).");
}
