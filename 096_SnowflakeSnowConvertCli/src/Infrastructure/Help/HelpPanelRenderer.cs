using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Display;
using Snowflake.SnowConvert.Databases.Abstractions;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Handles intercepted help requests and renders documentation using Spectre.Console panels.
/// </summary>
public static class HelpPanelRenderer
{
    /// <summary>
    /// Appended after a command's brief description, dimmed, when IsNotAvailable reports that the
    /// project's dialect is outside the command's supported set.
    /// </summary>
    private const string NotAvailableLabel = "(Not Available)";

    /// <summary>
    /// Rebuilt on every access because it is an expression-bodied property. The rows are padded to
    /// the longest option key so that every description starts in the same column.
    /// </summary>
    private static string GlobalOptionsContent => FormatAlignedOptionRows(
        ("-h, --help", "Show this message and exit"),
        ("-v, --version", "Display version information"),
        ("--profile <NAME>", "Use a named profile from .scai/config/profiles.local.yaml for this command. Supplies the connection options supported by the command; do not pass those flags together with --profile. Recognized anywhere on the command line."),
        ("--no-auto-update", "Disable auto-update for this invocation — the scai binary self-update, the local orchestrator/worker Python environment rebuild, and the SPCS service image upgrade. Can also be set via SCAI_AUTO_UPDATE=false env var."),
        ("--log-debug", "Global flag to enable debug-level logging for any command. Can also be set via SCAI_LOG_LEVEL env var (accepts: verbose, debug, information, warning, error, fatal)."),
        ("--json", "Emit a JSON envelope to stdout (success, warnings, errors, and command-specific result) for automation, CI/CD, and agent-driven workflows that need structured machine context. Recognized anywhere on the command line."));

    /// <summary>
    /// This is the same list as the global options minus --version and --no-auto-update. Keep the
    /// shared descriptions in step with GlobalOptionsContent so the two panels don't drift apart.
    /// </summary>
    private static string BranchOptionsContent => FormatAlignedOptionRows(
        ("-h, --help", "Show this message and exit"),
        ("--profile <NAME>", "Use a named profile from .scai/config/profiles.local.yaml for this command. Supplies the connection options supported by the command; do not pass those flags together with --profile. Recognized anywhere on the command line."),
        ("--log-debug", "Global flag to enable debug-level logging for any command. Can also be set via SCAI_LOG_LEVEL env var (accepts: verbose, debug, information, warning, error, fatal)."),
        ("--json", "Emit a JSON envelope to stdout (success, warnings, errors, and command-specific result) for automation, CI/CD, and agent-driven workflows that need structured machine context. Recognized anywhere on the command line."));

    /// <summary>
    /// Checks command line arguments for help flags (-h or --help) and renders
    /// the appropriate help content if detected.
    /// </summary>
    /// <param name="args">The raw command-line arguments.</param>
    /// <returns>True if help was displayed, false otherwise.</returns>
    public static bool TryShowHelp(string[] args)
    {
        // commandPath is only dereferenced for the Branch and Command levels, so the detector must
        // return a non-null path for those levels. The null-forgiving operators below rely on
        // that.
        var (shouldShow, level, commandPath) = HelpDetector.Detect(args);

        if (!shouldShow)
        {
            return false;
        }

        // Detect project dialect only when we will actually render help.
        var projectDialect = ProjectContextDetector.DetectDialect();

        // Any level not listed here renders nothing, yet the method still returns true, so the
        // caller treats help as handled.
        switch (level)
        {
            case HelpLevel.Global:
                ShowGlobalHelp(projectDialect);
                break;

            case HelpLevel.Branch:
                ShowBranchHelp(commandPath!, projectDialect);
                break;

            case HelpLevel.Command:
                // Command-level help takes no dialect. Only the global and branch listings show
                // the Not Available tag.
                ShowCommandHelp(commandPath!);
                break;
        }

        return true;
    }

    private static void ShowGlobalHelp(SourceDialect? projectDialect)
    {
        var grid = ConsoleFormatters.CreateGrid();

        AddOverviewPanel(
            grid,
            "scai [[OPTIONS]] COMMAND [[ARGS]]...",
            $"SnowConvert AI: CLI tool for accelerated database migration to Snowflake.\n\n{"Getting started:".Bold()}\n  1. Create a project:  scai init -n <name> -l <language> -c <connection>\n  2. Add source code:   scai code extract (SqlServer/Redshift/Teradata/Oracle/Postgresql)\n                        scai code add -i <path> (other languages)\n  3. Convert:           scai code convert\n\n{"JSON output (--json):".Bold()}\n  One JSON envelope on stdout; preferred for coding agents and automation.\n  The flag may appear anywhere on the command line.\n{GlobalHelpJsonOverview.StructuredEnvelopeCommandsHelpLines}  Foreground data worker start --local (without --detach) is not available with --json; use terminal mode for that path.\n\nRun 'scai <command> -h' for detailed help on any command.");

        grid.AddRow(ConsoleFormatters.CreatePanel("Options", GlobalOptionsContent));

        var entries = HelpRegistry.GetGlobalEntries();
        var commandsContent = FormatGlobalEntries(entries, projectDialect);
        grid.AddRow(ConsoleFormatters.CreatePanel("Commands", commandsContent));

        AnsiConsole.Write(grid);
    }

    private static void ShowBranchHelp(string branchName, SourceDialect? projectDialect)
    {
        var branch = HelpRegistry.GetBranch(branchName);
        if (branch is null)
        {
            // This should never happen because the detector checks for null, but acts as a safeguard.
            AnsiConsole.MarkupLine(ConsoleFormatters.Highlight($"No help available for branch: {branchName}", AnsiColor.Yellow));
            return;
        }

        // Registry paths use '/' between segments. The displayed usage line shows the same path
        // separated by spaces, as the user typed it.
        var displayPath = branchName.Replace('/', ' ');
        var grid = ConsoleFormatters.CreateGrid();
        AddOverviewPanel(grid, $"scai {displayPath} [[OPTIONS]] COMMAND [[ARGS]]...", branch.Description);

        grid.AddRow(ConsoleFormatters.CreatePanel("Options", BranchOptionsContent));

        var commandsContent = BuildBranchCommandsContent(branchName, branch.LocalCommands, projectDialect);
        var branchesContent = BuildBranchContent(branchName, branch.BranchChildren);
        var deprecatedContent = BuildDeprecatedAliasesContent(branch.DeprecatedAliases);

        // An empty section is left out entirely rather than drawn as a blank panel.
        if (!string.IsNullOrEmpty(commandsContent))
        {
            grid.AddRow(ConsoleFormatters.CreatePanel("Commands", commandsContent));
        }

        if (!string.IsNullOrEmpty(branchesContent))
        {
            grid.AddRow(ConsoleFormatters.CreatePanel("Branches", branchesContent));
        }

        if (!string.IsNullOrEmpty(deprecatedContent))
        {
            grid.AddRow(ConsoleFormatters.CreatePanel("Deprecated", deprecatedContent));
        }

        AnsiConsole.Write(grid);
    }

    /// <summary>
    /// Builds the "Commands:" section for a given branch path by resolving each command name
    /// against <see cref="HelpRegistry.GetCommand(string)"/> to get its brief description
    /// and dialect restrictions.
    /// </summary>
    private static string BuildBranchCommandsContent(string branchName, string[] commandNames, SourceDialect? projectDialect)
    {
        if (commandNames.Length == 0)
        {
            return string.Empty;
        }

        var lines = new List<string>();
        // The padding width is taken from every listed name, including names skipped below because
        // they have no registry entry, so columns may be wider than the rows actually shown.
        var maxNameLength = commandNames.Max(name => name.Length);

        foreach (var commandName in commandNames)
        {
            var path = HelpRegistry.BuildCommandPath(branchName, commandName);
            var command = HelpRegistry.GetCommand(path);
            // A name with no registered command is dropped silently rather than failing the whole
            // listing.
            if (command is null)
            {
                continue;
            }

            var paddedName = commandName.PadRight(maxNameLength);
            var notAvailableTag = IsNotAvailable(command.SupportedDialects, projectDialect)
                ? $" {NotAvailableLabel.Dim()}"
                : "";
            lines.Add($"{paddedName.Highlight(AnsiColor.Teal)}  {command.BriefDescription}{notAvailableTag}");
        }

        return string.Join("\n", lines);
    }

    private static string BuildBranchContent(string parentBranchPath, string[]? branches)
    {
        if (branches == null || branches.Length == 0)
        {
            return string.Empty;
        }

        var lines = new List<string>();
        // As with commands, the width also counts child branches that are skipped below for lack
        // of a registry entry.
        var maxNameLength = branches.Max(b => b.Length);

        foreach (var branch in branches)
        {
            var fullPath = HelpRegistry.BuildCommandPath(parentBranchPath, branch);
            var branchInfo = HelpRegistry.GetBranch(fullPath);
            if (branchInfo is null)
            {
                continue;
            }

            var paddedName = branch.PadRight(maxNameLength);
            lines.Add($"{paddedName.Highlight(AnsiColor.Teal)}  {branchInfo.Description}");
        }

        return string.Join("\n", lines);
    }

    private static string BuildDeprecatedAliasesContent((string Alias, string NewPath, bool IsHidden)[]? aliases)
    {
        // Hidden aliases are filtered out before the width is measured, so only the visible
        // aliases decide the column width.
        var visibleAliases = aliases?.Where(a => !a.IsHidden).ToArray();
        if (visibleAliases is null || visibleAliases.Length == 0)
        {
            return string.Empty;
        }

        var maxNameLength = visibleAliases.Max(a => a.Alias.Length);

        return string.Join("\n", visibleAliases.Select(a => $"{a.Alias.PadRight(maxNameLength).Dim()}  Use '{a.NewPath}' instead"));
    }

    /// <summary>
    /// A deprecation hint is only shown when its target still exists in the help registry.
    /// The root prefix is stripped and spaces become path separators; both the command
    /// and the branch registries are consulted.
    /// </summary>
    private static bool IsDeprecatedTargetAvailable(string displayPath)
    {
        const string rootPrefix = "scai ";
        // Example: "scai code convert" becomes "code/convert". A path without the exact "scai "
        // prefix only has its spaces turned into slashes.
        var relativePath = (displayPath.StartsWith(rootPrefix, System.StringComparison.Ordinal)
            ? displayPath[rootPrefix.Length..]
            : displayPath).Replace(' ', '/');

        return HelpRegistry.ContainsCommand(relativePath) || HelpRegistry.ContainsBranch(relativePath);
    }

    private static void ShowCommandHelp(string commandPath)
    {
        var command = HelpRegistry.GetCommand(commandPath);
        if (command is null)
        {
            // A path can name a branch rather than a leaf command. It is checked here before the
            // deprecated-alias and not-found messages.
            if (HelpRegistry.GetBranch(commandPath) is not null)
            {
                // User asked for command help but the path is a branch.
                // Show the branch panels instead.
                var dialect = ProjectContextDetector.DetectDialect();
                ShowBranchHelp(commandPath, dialect);
                return;
            }

            // Handles a bare 'defaults' path, for which neither a command nor a branch is
            // registered, and points the user to the project-scoped form.
            if (commandPath == "defaults")
            {
                AnsiConsole.MarkupLine(ConsoleFormatters.Highlight("'defaults' is not a root command. Use scai project defaults -h or scai project defaults set -h.", AnsiColor.Yellow));
                return;
            }

            var newPath = HelpRegistry.GetDeprecatedAliasNewPath(commandPath);
            // An alias whose replacement is no longer registered falls through to the generic "no
            // help" message instead of pointing at a dead path.
            if (newPath is not null && IsDeprecatedTargetAvailable(newPath))
            {
                AnsiConsole.MarkupLine(ConsoleFormatters.FormatDeprecationWarning(commandPath.Replace('/', ' '), newPath));
                return;
            }

            AnsiConsole.MarkupLine(ConsoleFormatters.Highlight($"No help available for command: {commandPath}", AnsiColor.Yellow));
            return;
        }

        var grid = ConsoleFormatters.CreateGrid();

        // Overview panel
        AddOverviewPanel(grid, $"scai {command.Usage}", command.Description);

        // Options panel from Settings class
        var optionsContent = HelpReflector.BuildOptionsFromSettings(command.SettingsType, "ShowHelp");
        if (!string.IsNullOrEmpty(optionsContent))
        {
            AddOptionsPanel(grid, optionsContent);
        }

        // Examples panel
        if (command.Examples.Any())
        {
            var examplesContent = HelpReflector.FormatExamples(command.Examples);
            AddExamplesPanel(grid, examplesContent);
        }

        AnsiConsole.Write(grid);
    }

    private static string FormatAlignedOptionRows(params (string Option, string Description)[] rows)
    {
        // Guards Max, which throws on an empty sequence.
        if (rows.Length == 0)
        {
            return string.Empty;
        }

        var maxKeyLength = rows.Max(r => r.Option.Length);
        return string.Join("\n", rows.Select(r => $"{r.Option.PadRight(maxKeyLength).Highlight(AnsiColor.Teal)}  {r.Description}"));
    }

    /// <summary>
    /// Adds a panel containing option rows to the given grid.
    /// </summary>
    /// <param name="grid">The grid to add the panel to.</param>
    /// <param name="options">Option pairs of (Key, Description).</param>
    public static void AddOptionsPanel(Grid grid, params (string Option, string Description)[] options)
    {
        // Unlike FormatAlignedOptionRows, this overload does no padding, so descriptions only line
        // up if the option keys are of equal length.
        var lines = options.Select(o => $"{o.Option.Highlight(AnsiColor.Teal)}  {o.Description}");
        grid.AddRow(ConsoleFormatters.CreatePanel("Options", string.Join("\n", lines)));
    }

    /// <summary>
    /// Adds an options panel from pre-built content string.
    /// </summary>
    /// <param name="grid">The grid to add the panel to.</param>
    /// <param name="content">The pre-formatted options content.</param>
    public static void AddOptionsPanel(Grid grid, string content)
    {
        grid.AddRow(ConsoleFormatters.CreatePanel("Options", content));
    }

    /// <summary>
    /// Adds an examples panel to the given grid.
    /// </summary>
    /// <param name="grid">The grid to add the panel to.</param>
    /// <param name="examples">Example pairs of (Description, Command).</param>
    public static void AddExamplesPanel(Grid grid, params (string Description, string Command)[] examples)
    {
        var content = HelpReflector.FormatExamples(examples);
        grid.AddRow(ConsoleFormatters.CreatePanel("Examples", content));
    }

    /// <summary>
    /// Adds an examples panel from pre-built content string.
    /// </summary>
    /// <param name="grid">The grid to add the panel to.</param>
    /// <param name="content">The pre-formatted examples content.</param>
    public static void AddExamplesPanel(Grid grid, string content)
    {
        grid.AddRow(ConsoleFormatters.CreatePanel("Examples", content));
    }

    /// <summary>
    /// Adds an overview panel with usage and description.
    /// </summary>
    /// <param name="grid">The grid to add the panel to.</param>
    /// <param name="usage">The usage pattern.</param>
    /// <param name="description">The command description.</param>
    public static void AddOverviewPanel(Grid grid, string usage, string description)
    {
        // Only the usage line is bolded. The description is placed raw into the panel, so any
        // markup in it is interpreted.
        var content = $"{("Usage:".Highlight(AnsiColor.Olive) + " " + usage).Bold(true)}\n\n{description}";
        grid.AddRow(ConsoleFormatters.CreatePanel("Overview", content));
    }

    private static string FormatGlobalEntries(IReadOnlyList<HelpRegistry.GlobalHelpEntry> entries, SourceDialect? projectDialect)
    {
        // Guards Max, which throws on an empty list.
        if (entries.Count == 0)
        {
            return string.Empty;
        }

        var maxCommandLength = entries.Max(e => e.Name.Length);

        return string.Join("\n", entries.Select(entry =>
        {
            var paddedName = entry.Name.PadRight(maxCommandLength);
            var notAvailableTag = IsNotAvailable(entry.SupportedDialects, projectDialect)
                ? $" {NotAvailableLabel.Dim()}"
                : "";
            return $"{paddedName.Highlight(AnsiColor.Teal)}  {entry.Description}{notAvailableTag}";
        }));
    }

    /// <summary>
    /// Returns true when a project dialect is detected AND the command's supported set
    /// excludes it. Non-project contexts get no suffix because there's nothing to warn against.
    /// </summary>
    internal static bool IsNotAvailable(IReadOnlySet<SourceDialect>? supportedDialects, SourceDialect? projectDialect)
    {
        // Returns false when no project dialect was detected, or when the supported set is null,
        // which means no restriction. An empty, non-null set marks the command unavailable for
        // every dialect.
        if (!projectDialect.HasValue || supportedDialects is null)
        {
            return false;
        }

        return !supportedDialects.Contains(projectDialect.Value);
    }
}
