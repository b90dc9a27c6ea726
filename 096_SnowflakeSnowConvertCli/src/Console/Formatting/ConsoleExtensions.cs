using Miberia.Common.Contracts.Licensing;
using Miberia.Common.Controller.Model;
using Spectre.Console;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.Channels;
using Snowflake.SnowConvert.Cli.Services.Settings;
using Snowflake.SnowConvert.Jobs.Controller.Utils;
using Snowflake.SnowConvert.Jobs.Services.Project;
using ProjectLocalMetadata =
    Snowflake.SnowConvert.Jobs.Services.Project.Models.ProjectLocalMetadata;
using Snowflake.SnowConvert.Core;
using Error = Snowflake.SnowConvert.Results.Error;
using ErrorCategory = Snowflake.SnowConvert.Results.ErrorCategory;
using Result = Snowflake.SnowConvert.Results.Result;
using Snowflake.SnowConvert.Cli.Services.TermsConditions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Console.Formatting;

/// <summary>
/// Extension methods for Spectre.Console that provide consistent formatting across the CLI.
/// </summary>
/// <remarks>
/// These extensions handle:
/// - Interactive terminal detection (TTY check)
/// - Consistent colors and styling
/// - Standardized message formats (errors, success, warnings)
/// Use these instead of writing raw console output for consistency.
/// </remarks>
public static class ConsoleExtensions
{
    /// <summary>
    /// Checks if the console is running in an interactive terminal (TTY).
    /// </summary>
    /// <param name="console">The Spectre.Console instance.</param>
    /// <returns>True if the terminal supports interactive features and ANSI codes.</returns>
    public static bool IsInteractiveTerminal(this IAnsiConsole console)
    {
        return console.Profile.Capabilities.Interactive && console.Profile.Capabilities.Ansi;
    }

    /// <summary>
    /// Ensures the console profile has usable width and height.
    /// Spectre.Console can report width=0 or height=0 in non-interactive environments (CI, pipes),
    /// which causes exceptions in Layout/Split rendering.
    /// </summary>
    public static void EnsureUsableDimensions(this IAnsiConsole console)
    {
        const int FallbackConsoleWidth = 80;
        const int FallbackConsoleHeight = 24;

        // Any value below 1 is replaced, covering both the zero that Spectre.Console reports when
        // output is piped and any negative value. The 80x24 fallback is the classic terminal size.
        if (console.Profile.Width < 1)
        {
            console.Profile.Width = FallbackConsoleWidth;
        }

        if (console.Profile.Height < 1)
        {
            console.Profile.Height = FallbackConsoleHeight;
        }
    }

    /// <summary>
    /// Displays application version, core versions, and channel in a formatted table.
    /// </summary>
    public static void ShowVersionPanel(this IAnsiConsole console, AppVersionInfo versionInfo, PythonLibVersionInfo pythonLibs, ResolvedChannel resolved)
    {
        // A resolved value that is missing is shown as Alpha. The source in parentheses still
        // reports where the setting came from.
        string channelDisplay = $"{resolved.Value.GetValueOrDefault(Channel.Dev).ToCanonicalString()} ({resolved.Source.ToCanonicalString()})";

        Table table = ConsoleFormatters.CreateTable();
        table.Title("SnowConvert AI CLI Information");
        table.AddColumns("Component", "Version");
        ConsoleFormatters.AddSafeRow(table, "Application", versionInfo.AppVersion);
        ConsoleFormatters.AddSafeRow(table, "SQL Conversion Core", versionInfo.SqlConversionCoreVersion);
        ConsoleFormatters.AddSafeRow(table, "snowflake-code-unit-registry", pythonLibs.SnowflakeCodeUnitRegistry);
        ConsoleFormatters.AddSafeRow(table, "snowflake-data-migration-orchestrator", pythonLibs.DataMigrationOrchestrator.Display);
        ConsoleFormatters.AddSafeRow(table, "snowflake-data-exchange-agent", pythonLibs.DataExchangeAgent.Display);
        ConsoleFormatters.AddSafeRow(table, "Channel", channelDisplay);
        ConsoleFormatters.AddSafeRow(table, "Support", "support@vendor.example");
        console.Write(table);
    }

    public static void ShowTerms(this IAnsiConsole console)
    {
        Panel responsiblePanel = new Panel(
            new Markup(TermsConditionsContent.GetText()))
            {
                Header = new PanelHeader(" Terms and conditions [dim](v3.0.0)[/] ", Justify.Left),
                Border = BoxBorder.Rounded,
                BorderStyle = new Style(Color.Teal),
                Expand = true,
                Padding = new Padding(2, 1, 2, 1),
            };
        console.Write(responsiblePanel);
    }

    /// <summary>
    /// Writes a highlighted status/progress message.
    /// </summary>
    public static void Status(this IAnsiConsole console, string message)
    {
        console.MarkupLine(ConsoleFormatters.Highlight(message, AnsiColor.Teal));
    }

    /// <summary>
    /// Writes a dimmed/informational line.
    /// </summary>
    public static void DimLine(this IAnsiConsole console, string message)
    {
        console.MarkupLine(ConsoleFormatters.Dim(message));
    }

    /// <summary>
    /// Writes a success message with checkmark.
    /// </summary>
    public static void Success(this IAnsiConsole console, string message)
    {
        // Caller text is escaped before it goes inside the markup tags, so brackets in messages
        // cannot open or close styles. The same holds for the other message helpers.
        console.MarkupLine($"[bold green]{ConsoleFormatters.Checkmark} {message.EscapeMarkup()}[/]");
    }

    /// <summary>
    /// Writes a warning message with warning sign.
    /// </summary>
    public static void Warning(this IAnsiConsole console, string message)
    {
        console.MarkupLine($"[yellow]{ConsoleFormatters.WarningSign} {message.EscapeMarkup()}[/]");
    }

    /// <summary>
    /// Writes an error message with cross mark.
    /// </summary>
    public static void Error(this IAnsiConsole console, string message)
    {
        console.MarkupLine($"[red]{ConsoleFormatters.Cross} {message.EscapeMarkup()}[/]");
    }

    /// <summary>
    /// Writes a key-value pair with highlighted label.
    /// </summary>
    public static void InfoLine(this IAnsiConsole console, string label, string value)
    {
        console.MarkupLine($"[bold]{label.EscapeMarkup()}:[/] {value.EscapeMarkup()}");
    }

    /// <summary>
    /// Writes a section header with a rule.
    /// </summary>
    public static void Header(this IAnsiConsole console, string title)
    {
        var rule = new Rule($"[bold teal]{title.EscapeMarkup()}[/]")
        {
            Style = Style.Parse("teal"),
            Justification = Justify.Left,
        };
        console.Write(rule);
        console.WriteLine();
    }

    public static void CliHeader(this IAnsiConsole console, string title)
    {
        console.Header($"Snowflake SnowConvertAI CLI - {title}");
    }

    /// <summary>
    /// Writes a blank line for spacing.
    /// </summary>
    public static void Spacing(this IAnsiConsole console, int count = 1)
    {
        // A count of zero or less writes nothing.
        for (int i = 0; i < count; i++)
        {
            console.WriteLine();
        }
    }

    /// <summary>
    /// Writes a horizontal separator line.
    /// </summary>
    public static void Separator(this IAnsiConsole console)
    {
        // The separator spans the full reported profile width, so it relies on
        // EnsureUsableDimensions having been called when output is redirected.
        string line = new('─', console.Profile.Width);
        console.Write(new Text(line, new(decoration: Decoration.Dim)));
        console.WriteLine();
    }

    public static bool ConfirmRequired(this IAnsiConsole console, string prompt)
    {
        // The prompt has no default value, so an answer is required before it returns.
        var promptText = new TextPrompt<bool>(prompt.Bold())
            .AddChoice(true)
            .AddChoice(false)
            .ChoicesStyle(new Style(Color.Silver))
            //This changes the way that true and false are shown by replacing them with "y" and "n"
            .WithConverter(choice => choice ? "y" : "n");

        return console.Prompt(promptText);
    }

    /// <summary>
    /// Writes a warning with suggestion in a panel.
    /// </summary>
    public static void WarningPanel(this IAnsiConsole console, string message, string? suggestion)
    {
        string content = $"[yellow]{ConsoleFormatters.WarningSign} {message.EscapeMarkup()}[/]" +
                        (suggestion != null ? $"\n\n[dim]Suggestion:[/] {suggestion.EscapeMarkup()}" : "");

        var panel = ConsoleFormatters.CreatePanel("Warning", content, Color.Yellow);
        console.Write(panel);
        console.WriteLine();
    }

    /// <summary>
    /// Writes a success message in a panel.
    /// </summary>
    public static void SuccessPanel(this IAnsiConsole console, string message, string? detail = null)
    {
        string content = $"[bold green]{ConsoleFormatters.Checkmark} {message.EscapeMarkup()}[/]" +
                        (detail != null ? $"\n\n[dim]{detail.EscapeMarkup()}[/]" : "");

        var panel = ConsoleFormatters.CreatePanel("Success", content, Color.Green);
        console.Write(panel);
        console.WriteLine();
    }

    /// <summary>
    /// Writes an error message in a panel.
    /// </summary>
    public static void ErrorPanel(this IAnsiConsole console, string errorMessage, string? title = null)
    {
        // A null, empty or whitespace title gives the plain "Error" header, not "Error: ".
        var headerTitle = "Error" + (!string.IsNullOrWhiteSpace(title) ? ": " + title : string.Empty);
        string content = $"[red]{ConsoleFormatters.Cross} {errorMessage.EscapeMarkup()}[/]";

        WriteErrorPanel(console, content, headerTitle);
    }

    /// <summary>
    /// Writes an error message in a panel.
    /// </summary>
    public static void ErrorPanel(this IAnsiConsole console, Error error, string? title = null, string? context = null)
    {
        var headerTitle = "Error" + (!string.IsNullOrWhiteSpace(title) ? ": " + title : string.Empty);
        // The local-context suggestion takes priority, and the default one is used only when the
        // local one is null.
        string? suggestion = error.GetSuggestion(SuggestionContext.Cli) ?? error.GetSuggestion(SuggestionContext.Default);
        // Only internal errors get a support contact, since other categories are expected to be
        // fixed by the user.
        string helpCTA = error.Category == ErrorCategory.Internal ? $"\n\n{"Need help? Contact:".Dim()} support@vendor.example" : "";

        var details = new List<string>();
        if (!string.IsNullOrWhiteSpace(error.Code))
        {
            details.Add($"  [dim]Error Code:[/] [default]{error.Code.EscapeMarkup()}[/]");
        }
        // Sequence values are shown one item per indented line under their key, and everything
        // else is shown on a single line. A string is IEnumerable<char> rather than
        // IEnumerable<object>, so it takes the single-line branch.
        foreach (var kvp in error.Context)
        {
            if (kvp.Value is IEnumerable<object> enumerable)
            {
                details.Add($"  [dim]{kvp.Key.EscapeMarkup()}:[/]");
                // A null item gives an empty line instead of throwing.
                details.AddRange(enumerable.Select(item => $"    [default]{item?.ToString()?.EscapeMarkup()}[/]"));
            }
            else
            {
                details.Add($"  [dim]{kvp.Key.EscapeMarkup()}:[/] [default]{kvp.Value?.ToString()?.EscapeMarkup() ?? ""}[/]");
            }
        }

        // The sections are joined in this fixed order: message, context, suggestion, details,
        // help. Each optional section is left out entirely when it is empty, along with its
        // blank-line separator.
        string content = ConsoleFormatters.ErrorColor($"{ConsoleFormatters.Cross} {error.Message}") +
                    (!string.IsNullOrEmpty(context) ? $"\n\n{context}" : "") +
                    (suggestion != null ? $"\n\n{ConsoleFormatters.Highlight("Suggestion:", AnsiColor.Teal)} {suggestion.EscapeMarkup()}" : "") +
                    (details.Count > 0 ? $"\n\n{"Details:".Dim()}\n{string.Join("\n", details)}" : "") +
                    helpCTA;

        WriteErrorPanel(console, content, headerTitle);
    }

    private static void WriteErrorPanel(IAnsiConsole console, string content, string headerTitle)
    {
        var panel = ConsoleFormatters.CreatePanel(headerTitle, content, Color.Red);
        console.Write(panel);
        console.WriteLine();
    }

    private static string FormatErrorContext(IReadOnlyDictionary<string, object> context)
    {
        return string.Join("\n", context.Select(kvp => $"  [dim]{kvp.Key.EscapeMarkup()}:[/] [default]{kvp.Value?.ToString()?.EscapeMarkup() ?? ""}[/]"));
    }

    /// <summary>
    /// Writes next steps with numbered bullets.
    /// </summary>
    public static void NextSteps(this IAnsiConsole console, params string[] steps)
    {
        console.WriteLine();
        console.MarkupLine("[bold teal]Next Steps:[/]");
        // Steps are numbered from 1 in the order given. An empty list still prints the heading.
        for (int i = 0; i < steps.Length; i++)
        {
            console.MarkupLine($"  {ConsoleFormatters.Highlight($"{i + 1}.", AnsiColor.Teal)} {steps[i].EscapeMarkup()}");
        }
    }

    public static void DisplayLicenseInformation(this IAnsiConsole console, ILicenseModel licenseModel)
    {
        var grid = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn(string.Empty))
            .AddColumn(new TableColumn(string.Empty).RightAligned());

        grid.ShowHeaders = false;
        grid.ShowRowSeparators = false;
        grid.NoBorder();

        ConsoleFormatters.AddSafeRow(grid, "Created by:", licenseModel.CreatedBy ?? "N/A");
        ConsoleFormatters.AddSafeRow(grid, "Issued at:", licenseModel.DateIssued.ToString("M/d/yyyy h:mm:ss tt") ?? "N/A");
        ConsoleFormatters.AddSafeRow(grid, "Expires at:", licenseModel.EndDate.ToString("M/d/yyyy h:mm:ss tt") ?? "N/A");

        var panel = new Panel(grid)
            .Header(ConsoleFormatters.Bold("License information"))
            .RoundedBorder();

        console.Write(panel);
    }

    /// <summary>
    /// Executes an async operation with a spinner.
    /// </summary>
    public static Task<T> RunWithSpinnerAsync<T>(this IAnsiConsole console, string message, Func<Task<T>> operation)
    {
        return console.Status().Spinner(Spectre.Console.Spinner.Known.Default).StartAsync(message, _ => operation());
    }

    /// <inheritdoc cref="RunWithSpinnerAsync{T}(IAnsiConsole,string,Func{Task{T}})"/>
    public static Task<T> RunWithSpinnerAsync<T>(this IAnsiConsole console, string message, Func<StatusContext, Task<T>> operation)
    {
        return console.Status().Spinner(Spectre.Console.Spinner.Known.Default).StartAsync(message, operation);
    }

    public static void UpdateSpinnerMessage(this StatusContext context, string message)
    {
        context.Status(message);
    }

    /// <summary>
    /// Runs an async operation that emits pip stdout/stderr lines while showing a live activity view in interactive terminals.
    /// Falls back to the supplied spinner message when not interactive (CI or redirected output).
    /// </summary>
    public static async Task<T> RunWithInstallActivityAsync<T>(
        this IAnsiConsole console,
        string message,
        Func<Action<string>, Task<T>> operation)
    {
        const int InstallActivityRefreshMs = 120;

        // Without both interactivity and ANSI support, a live redraw would fill redirected output
        // with frames. The output lines are therefore discarded and only the spinner message is
        // used.
        if (!IsInteractiveTerminal(console))
        {
            // This no-op handler keeps the operation's contract, since it may call the handler on
            // every line whatever the terminal type.
            return await console.RunWithSpinnerAsync(message, () => operation(_ => { }));
        }

        var view = new PipSetupActivityView();
        // This holds the result outside the lambda, because LiveDisplayRunner.RunAsync does not
        // return the value. It is assigned only after the awaited operation succeeds.
        T result = default!;

        // The operation runs inside the live display and the loop redraws at least every 120 ms,
        // or sooner once the task finishes, because Task.WhenAny returns as soon as either task
        // completes. For example, a task that ends 40 ms into a wait ends that wait at 40 ms.
        await LiveDisplayRunner.RunAsync(console, message, autoClear: false, swallowCancellation: false, async ctx =>
        {
            int spinnerTick = 0;
            // The operation starts only here, inside the live context, so every line it passes to
            // view.Append is drawn by a later Render call. No line is written straight to the
            // console while the live display owns the terminal.
            var pending = operation(view.Append);
            while (!pending.IsCompleted)
            {
                // spinnerTick grows by one per frame and picks the spinner frame. Width is read
                // again on every frame, so a resized terminal is picked up while the view runs.
                ctx.UpdateTarget(view.Render(message, spinnerTick++, console.Profile.Width));
                await Task.WhenAny(pending, Task.Delay(InstallActivityRefreshMs));
            }

            // Awaiting the finished task rethrows any exception from the operation, so a failure
            // leaves the live display through the callback rather than returning default.
            result = await pending;
            // One last render after completion shows the final lines that arrived after the
            // previous frame. With autoClear false, this frame stays on screen.
            ctx.UpdateTarget(view.Render(message, spinnerTick, console.Profile.Width));
        });

        return result;
    }

    public static void DisplaySnowflakeConnectionInfo(this IAnsiConsole console, ProjectLocalMetadata local)
    {
        console.Spacing();

        console.Separator();
        console.MarkupLine("Snowflake connection info".Bold());

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn("Setting"))
            .AddColumn(new TableColumn("Local project-level"));
        table.AddRow(new Markup("Snowflake connection name".EscapeMarkup()), local.SnowflakeConnection.MarkupForOptionalString("undefined"));
        table.AddRow(new Markup("Warehouse".EscapeMarkup()), local.SnowflakeWarehouse.MarkupForOptionalString("undefined"));
        table.AddRow(new Markup("Database".EscapeMarkup()), local.SnowflakeDatabase.MarkupForOptionalString("undefined"));
        table.AddRow(new Markup("Schema".EscapeMarkup()), local.SnowflakeSchema.MarkupForOptionalString("undefined"));
        table.AddRow(new Markup("Role".EscapeMarkup()), local.SnowflakeRole.MarkupForOptionalString("undefined"));
        console.Write(table);
    }

    public static void DisplaySourceConnectionInfo(this IAnsiConsole console, ProjectLocalMetadata local)
    {
        console.Spacing();

        console.Separator();
        console.MarkupLine("Source connection info".Bold());

        var table = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn("Setting"))
            .AddColumn(new TableColumn("Local project-level"));
        table.AddRow(new Markup("Source connection name".EscapeMarkup()), local.SourceConnection.MarkupForOptionalString("undefined"));
        console.Write(table);
    }

    /// <summary>
    /// Writes the Snowflake and source connection info tables from the project's local metadata,
    /// optionally followed by a footnote on where the workspace-local values are read from.
    /// </summary>
    public static Result WriteProjectConnectionDefaultsSummaryTables(this IAnsiConsole console, IProjectService projectService, string projectRoot, bool showLocalYamlFootnote = true)
    {
        // Loading can fail, for example when no project is found at projectRoot. In that case
        // nothing is written and the failure is returned to the caller.
        if (!projectService.LoadProjectDefaults(projectRoot).TryRead(out var loadedProjectSections, out Error? error))
        {
            // A failed read with a null error breaks the Result contract, so it throws here
            // instead of returning a failure with no details.
            return Result.Failure(error ?? throw new InvalidOperationException("LoadProjectDefaults returned a failed Result with no error details."));
        }
        // Only the second section, the local metadata, feeds these tables.
        var local = loadedProjectSections.Item2;

        console.DisplaySnowflakeConnectionInfo(local);
        console.DisplaySourceConnectionInfo(local);
        if (showLocalYamlFootnote)
        {
            // Whether this footnote appears is up to the caller. Callers that print their own
            // explanation can turn it off.
            console.DimLine($"Workspace-local values are read from {ProjectPaths.ProjectLocalYaml} (this working copy; not committed by default).");
        }

        return Result.Success();
    }

    /// <summary>
    /// Returns the Spectre.Console-based stdout/stderr line handlers used to forward child-process output
    /// to the foreground console. Stderr lines are written in yellow.
    /// </summary>
    public static (Action<string> stdoutHandler, Action<string> stderrHandler) ForegroundStreamHandlers(this IAnsiConsole console)
    {
        // The stdout handler writes through WriteLine rather than MarkupLine, so brackets in
        // child-process output are printed as they stand and not parsed as markup.
        Action<string> stdoutHandler = line => console.WriteLine(line);
        // stderr goes through markup for the colour, so the line is escaped first to keep text
        // like "[error]" literal.
        Action<string> stderrHandler = line => console.MarkupLine($"[yellow]{line.EscapeMarkup()}[/]");
        return (stdoutHandler, stderrHandler);
    }
}
