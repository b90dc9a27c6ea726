using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Helper class for reflecting over Settings types to extract option documentation.
/// </summary>
public static class HelpReflector
{
    /// <summary>
    /// Extracts formatted options from a Settings type using CommandOption and Description attributes.
    /// </summary>
    /// <param name="settingsType">The Settings class type to reflect over.</param>
    /// <param name="excludeProperties">Property names to exclude (e.g., "ShowHelp").</param>
    /// <returns>Formatted options content with option signatures and descriptions.</returns>
    public static string BuildOptionsFromSettings(Type settingsType, params string[] excludeProperties)
    {
        // Exclusions compare by property name and ignore case. Duplicate names in the list
        // collapse into one entry.
        var excludeSet = new HashSet<string>(excludeProperties, StringComparer.OrdinalIgnoreCase);

        var result = new List<string>();

        // Properties come back in reflection order, which is the order the options are listed in.
        // Only public properties are returned, including inherited ones.
        foreach (var prop in settingsType.GetProperties())
        {
            // Skip if this property is explicitly excluded
            if (excludeSet.Contains(prop.Name))
            {
                continue;
            }

            var commandOption = prop.GetCustomAttribute<CommandOptionAttribute>();
            // Properties without a CommandOption attribute, and options marked hidden, are left
            // out of help.
            if (commandOption is null || commandOption.IsHidden)
            {
                continue;
            }

            // Build the option signature from CommandOptionAttribute
            var optionSignature = BuildOptionSignature(commandOption);
            result.Add(optionSignature.Highlight(AnsiColor.Teal));

            // Get description from DescriptionAttribute
            var description = prop.GetCustomAttribute<DescriptionAttribute>()?.Description;
            if (!string.IsNullOrEmpty(description))
            {
                // The description is escaped so that brackets in attribute text are shown
                // literally and not parsed as Spectre markup.
                result.Add($"    [default]{Markup.Escape(description)}[/]");
            }

            // Check for DefaultValueAttribute
            var defaultAttr = prop.GetCustomAttribute<DefaultValueAttribute>();
            // A null default produces no "Default:" line. Any other value is shown through
            // ToString.
            if (defaultAttr?.Value is not null)
            {
                var defaultValue = defaultAttr.Value.ToString() ?? string.Empty;
                result.Add($"    {"Default:".Dim()} [default]{Markup.Escape(defaultValue)}[/]");
            }

            // A blank line separates one option block from the next. The trailing blank line is
            // removed after the loop.
            result.Add(string.Empty);
        }

        // Remove trailing empty line
        if (result.Count > 0 && string.IsNullOrEmpty(result[^1]))
        {
            result.RemoveAt(result.Count - 1);
        }

        return string.Join("\n", result);
    }

    private static string BuildOptionSignature(CommandOptionAttribute commandOption)
    {
        var parts = new List<string>();

        // Short names (e.g., -n)
        if (commandOption.ShortNames is not null && commandOption.ShortNames.Any())
        {
            // Only the first short name and the first long name are shown. Aliases beyond those
            // never appear in help.
            parts.Add($"-{commandOption.ShortNames.First()}");
        }

        // Long names (e.g., --name)
        if (commandOption.LongNames is not null && commandOption.LongNames.Any())
        {
            var longName = commandOption.LongNames.First();
            parts.Add($"--{longName}");
        }

        // Example: short name "n", long name "name" and ValueName "NAME" give "-n, --name <NAME>".
        // With neither name set, the signature holds only the placeholder.
        var signature = string.Join(", ", parts);

        // Add value placeholder when the option declares a value name
        if (!string.IsNullOrEmpty(commandOption.ValueName))
        {
            signature += $" <{commandOption.ValueName}>";
        }

        return signature;
    }

    /// <summary>
    /// Formats examples from an array into a display string.
    /// </summary>
    /// <param name="examples">Array of (Description, Command) tuples.</param>
    /// <returns>Formatted examples content.</returns>
    public static string FormatExamples(IEnumerable<(string Description, string Command)> examples)
    {
        // The sequence is enumerated twice, once here and once by Select, so a lazy source runs
        // twice.
        if (!examples.Any())
        {
            return string.Empty;
        }

        // Each example shows a dimmed description line and then a "$"-prefixed command line.
        // Examples are separated by a blank line.
        var formatted = examples.Select(ex => $"{ex.Description.Dim()}\n{"$".Dim()} {ex.Command.Highlight(AnsiColor.Teal)}");
        return string.Join("\n\n", formatted);
    }
}
