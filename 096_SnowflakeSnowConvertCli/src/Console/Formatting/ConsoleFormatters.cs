#nullable disable
#pragma warning disable

using System;
using System.Linq;
using System.IO;
using Spectre.Console;
using Spectre.Console.Rendering;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Console.Formatting;

/// <summary>
/// Centralized console formatting utilities using Spectre.Console
/// </summary>
public static class ConsoleFormatters
{
    /// <summary>
    /// Standard label for deprecation warnings.
    /// All deprecation warnings should use this prefix for consistency.
    /// </summary>
    public const string DeprecationWarningLabel = "warning:";

    /// <summary>
    /// This must stay declared above the symbol properties at the bottom of the class, because
    /// static initializers run in textual order and those properties read this flag when they are
    /// initialized.
    /// </summary>
    private static readonly bool UnicodeSupported = DetectUnicodeSupport();

    private static bool DetectUnicodeSupport()
    {
        try
        {
            // Unicode is only available when console is using UTF-8 encoding (code page 65001)
            // On Windows, the default encoding is often cp1252 which doesn't support Unicode symbols
            return System.Console.OutputEncoding.CodePage == 65001
                   || System.Console.OutputEncoding is System.Text.UTF8Encoding;
        }
        catch
        {
            // Default to ASCII on Windows if we can't determine encoding,
            // Unix/macOS/Linux typically support UTF-8 by default
            return !OperatingSystem.IsWindows();
        }
    }

    public static Table CreateTable()
    {
        return new Table()
            .Border(TableBorder.Rounded)
            .BorderColor(Color.Default);
    }

    public static Table CreateConfigTable(int labelWidth = 20)
    {
        return CreateTable()
            .AddColumn(new TableColumn(Bold("Configuration")).Width(labelWidth))
            .AddColumn(new TableColumn(Bold("Value")));
    }

    public static Grid CreateGrid()
    {
        var grid = new Grid();
        // NoWrap keeps each grid cell on a single line, so long values are cut off rather than
        // wrapped.
        grid.AddColumn(new GridColumn().NoWrap());
        return grid;
    }

    public static Panel CreatePanel(string header, string content, Color? color = null)
    {
        // Without a color the border is dimmed, not left at the default style.
        var borderStyle = color == null ? new Style(decoration: Decoration.Dim) : new Style(color);
        return new Panel(new Markup(content))
        {
            Header = new PanelHeader($"[] {header.EscapeMarkup()} [/]", Justify.Left),
            Border = BoxBorder.Rounded,
            BorderStyle = borderStyle,
            Expand = true,
        };
    }

    public static string FormatPath(string path)
    {
        try
        {
            // GetFullPath throws on malformed input, so the raw path is shown in that case.
            return System.IO.Path.GetFullPath(path).EscapeMarkup();
        }
        catch
        {
            return path.EscapeMarkup();
        }
    }

    public static string GetPathInfo(string path, string filePattern = "*.sql")
    {
        try
        {
            var fullPath = System.IO.Path.GetFullPath(path);
            if (System.IO.Directory.Exists(fullPath))
            {
                // This counts files recursively through every subdirectory, so a large tree makes
                // the call slow.
                var fileCount = new DirectoryInfo(fullPath).GetFiles(filePattern, System.IO.SearchOption.AllDirectories).Length;
                // The pattern "*.sql" becomes the label "SQL"; a pattern without "*." is only
                // upper-cased.
                var fileType = filePattern.Replace("*.", "").ToUpper();
                return Dim($"Directory ({fileCount} {fileType} files)");
            }
            else if (System.IO.File.Exists(fullPath))
            {
                // 2048 bytes gives "2.0 KB"; files of any size stay in KB here, unlike
                // FormatFileSize.
                var size = new FileInfo(fullPath).Length / 1024.0;
                return Dim($"File ({size:N1} KB)");
            }
            else
            {
                // A path that is neither a directory nor a file is taken to be an output location.
                return WarningColor("Will be created");
            }
        }
        catch
        {
            return Dim("Unknown");
        }
    }

    public static string TruncateText(this string text, int maxLength, bool ellipsisAtStart = false)
    {
        // Null and empty text are returned unchanged.
        if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
            return text;

        // At 3 or fewer characters there is no room for any text beside the ellipsis.
        if (maxLength <= 3)
            return "...";

        if (ellipsisAtStart)
        {
            // With "abcdefghij" and a limit of 6 this keeps the tail, giving "...hij"; the other
            // branch gives "abc...". The result is exactly maxLength characters.
            return "..." + text[^(maxLength - 3)..];
        }
        else
        {
            return text[..(maxLength - 3)] + "...";
        }
    }

    public static string FormatElapsedTime(TimeSpan elapsed)
    {
        // Hours are not wrapped at 24, so 25 hours gives "25:00:00" and 90 minutes gives
        // "01:30:00". Anything under a minute is shown as seconds only, so 45 seconds gives "45s".
        return elapsed.TotalMinutes >= 1
            ? $"{(int)elapsed.TotalHours:D2}:{elapsed.Minutes:D2}:{elapsed.Seconds:D2}"
            : $"{elapsed.Seconds}s";
    }

    public static string ToMarkupTag(this AnsiColor color)
    {
        // The lower-cased enum name is used as the markup color tag.
        return "[" + color.ToString().ToLowerInvariant() + "]";
    }

    public static string ToMarkupTag(this Color color)
    {
        return "[" + color.ToString().ToLowerInvariant() + "]";
    }

    public static string Highlight(this string text, AnsiColor color = AnsiColor.Teal)
    {
        return $"{color.ToMarkupTag()}{text.EscapeMarkup()}[/]";
    }

    public static string Highlight(this string text, Color color)
    {
        return $"{color.ToMarkupTag()}{text.EscapeMarkup()}[/]";
    }

    public static string SuccessColor(string text)
    {
        return Highlight(text, AnsiColor.Green);
    }

    public static string WarningColor(this string text)
    {
        return Highlight(text, AnsiColor.Yellow);
    }

    /// <summary>
    /// Format a deprecation warning message for command paths.
    /// Uses the standard deprecation warning label and color.
    /// </summary>
    /// <param name="oldPath">The deprecated command path (relative to scai, e.g., "project add-ext-attr")</param>
    /// <param name="newDisplayPath">The new command path for display (e.g., "scai project parameters add-ext-attr")</param>
    public static string FormatDeprecationWarning(string oldPath, string newDisplayPath)
    {
        return WarningColor(DeprecationWarningLabel) + " " + DeprecationMessage("scai " + Markup.Escape(oldPath), Markup.Escape(newDisplayPath));
    }

    /// <summary>
    /// Format a deprecation warning message using the standard format.
    /// This is the canonical deprecation message that should be displayed
    /// when triggering a deprecated behavior.
    /// </summary>
    /// <param name="oldName">The old (deprecated) name or value</param>
    /// <param name="newName">The new name or value to use instead</param>
    public static string DeprecationMessage(string oldName, string newName)
    {
        return $"'{oldName}' is deprecated and will be removed in a future release. Use '{newName}' instead.";
    }

    public static string ErrorColor(string text)
    {
        return Highlight(text, AnsiColor.Red);
    }

    public static string CheckStatusIcon(string statusName)
    {
        // The match is on the status name string rather than the enum value, and any unknown name
        // gets a dimmed dash.
        return statusName switch
        {
            nameof(DoctorCheckStatus.Pass) => SuccessColor(Checkmark),
            nameof(DoctorCheckStatus.Warning) => WarningColor(WarningSign),
            nameof(DoctorCheckStatus.Fail) => ErrorColor(Cross),
            _ => Dim("-"),
        };
    }

    public static string Dim(this string text)
    {
        return $"[dim]{text.EscapeMarkup()}[/]";
    }

    public static string Bold(this string text, bool noEscape = false)
    {
        return $"[bold]{(noEscape ? text : text.EscapeMarkup())}[/]";
    }

    public static string BoldColored(this string text, AnsiColor color)
    {
        return $"{color.ToMarkupTag()}{Bold(text, noEscape: true)}[/]";
    }

    public static string Colored(this string text, AnsiColor color)
    {
        return $"{color.ToMarkupTag()}{text.EscapeMarkup()}[/]";
    }

    public static string FormatFileSize(long bytes)
    {
        // Each tier divides by its own power of 1024; 1536 bytes gives "1.5 KB" and 1024 exactly
        // moves up to the KB tier.
        return bytes switch
        {
            < 1024 => $"{bytes} B",
            < 1024 * 1024 => $"{bytes / 1024.0:N1} KB",
            < 1024 * 1024 * 1024 => $"{bytes / (1024.0 * 1024):N1} MB",
            _ => $"{bytes / (1024.0 * 1024 * 1024):N1} GB",
        };
    }

    public static string FormatAge(TimeSpan age)
    {
        // Values are truncated, so 90 minutes gives "1 hour(s) ago" and 1440 minutes starts the
        // day tier.
        return age.TotalMinutes switch
        {
            < 1 => "just now",
            < 60 => $"{(int)age.TotalMinutes} minute(s) ago",
            < 1440 => $"{(int)age.TotalHours} hour(s) ago",
            _ => $"{(int)age.TotalDays} day(s) ago",
        };
    }

    public static string Hyperlink(string text, string url, AnsiColor? color = null)
    {
        var t = text.EscapeMarkup();

        if (!color.HasValue)
        {
            return $"[link={url}]{t}[/]";
        }

        var hex = color.Value.ToMarkupTag();
        // The color tag sits inside the link tag, so two closing tags are needed.
        return $"[link={url}]{hex}{t}[/][/]";
    }

    public static Markup MarkupForOptionalString(this string value, string placeholder = "undefined")
    {
        // Whitespace-only values count as missing and show the dimmed placeholder.
        return string.IsNullOrWhiteSpace(value)
            ? new Markup(Dim(placeholder))
            : new Markup(value.EscapeMarkup());
    }

    public static Table AddSafeRow(this Table table, params string[] values)
    {
        // Convert strings to Spectre.Console Text renderables to avoid markup interpretation
        var renderables = values.Select(v => new Text(v ?? string.Empty)).ToArray();
        // Null entries become empty cells instead of failing.
        table.AddRow(renderables);
        return table;
    }

    public static Table AddConfigRow(this Table table, string label, string value)
    {
        table.AddRow(
            Highlight(label, AnsiColor.Teal),
            (value ?? string.Empty).EscapeMarkup()
        );
        return table;
    }

    public static Table AddConfigRow(this Table table, string label, string value, AnsiColor valueColor)
    {
        table.AddRow(
            Highlight(label, AnsiColor.Teal),
            Colored(value ?? string.Empty, valueColor)
        );
        return table;
    }

    // Symbols - ASCII fallbacks for Windows terminals without Unicode support
    public static string Checkmark { get; } = UnicodeSupported ? "✓" : "*";
    public static string WarningSign { get; } = UnicodeSupported ? "⚠" : "!";
    public static string Cross { get; } = UnicodeSupported ? "✗" : "x";
}

/// <summary>
/// A progress column that only renders percentage for determinate tasks.
/// When a task is indeterminate (total = null or 0), the column renders
/// empty space to maintain consistent alignment with other tasks.
/// </summary>
internal sealed class DeterminateOnlyPercentageColumn : ProgressColumn
{
    private readonly PercentageColumn _percentage = new();

    public override IRenderable Render(Spectre.Console.Rendering.RenderOptions options, ProgressTask task, TimeSpan deltaTime)
    {
        // A task with no total, or a total of 0, is indeterminate.
        if (task.IsIndeterminate)
        {
            // Render empty text to maintain column alignment
            IRenderable empty = new Text(string.Empty);
            return empty;
        }

        // Rendering is delegated to the library's column, so determinate tasks look the same as
        // with PercentageColumn.
        return _percentage.Render(options, task, deltaTime);
    }
}
