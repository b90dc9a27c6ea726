using MessagePack;
using System.Collections.Immutable;
using System.Text;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// The layout of a flat-file connection, the records written around its data, and where
/// its staged file sits.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record FlatFileLayoutState
{
    internal const string DelimitedFormat = "Delimited";

    internal const string RaggedRightFormat = "RaggedRight";

    /// <summary>The row delimiter used when none is set: CR/LF.</summary>
    internal const string DefaultRowDelimiter = "\r\n";

    /// <summary>The text qualifier value that means no qualifier.</summary>
    internal const string NoQualifier = "<none>";

    internal const string RowCountPlaceholder = "{row_count}";

    internal const string FileNamePlaceholder = "{file_name}";

    internal const string OverrideVariable = "variable";

    internal const string OverrideConnectionManager = "connection_manager";

    /// <summary>Windows-1252, used when no code page is set.</summary>
    private const int AnsiDefaultCodePage = 1252;

    /// <summary>Carriage return and line feed, each a structural token of its own.</summary>
    internal static readonly IReadOnlyList<string> LineBreaks = ["\r", "\n"];

    [Key(0)]
    public string Format { get; init; }

    [Key(1)]
    public IReadOnlyList<FlatFileColumnState> Columns { get; init; }

     = [];

    [Key(2)]
    public bool HeaderRow { get; init; }

    [Key(3)]
    public int HeaderRowsToSkip { get; init; }

    [Key(4)]
    public int DataRowsToSkip { get; init; }

    [Key(5)]
    public string HeaderRowDelimiter { get; init; }

    /// <summary>
    /// The row-terminating delimiter; when null the CR/LF default applies.
    /// </summary>
    [Key(6)]
    public string RowDelimiter { get; init; }

    [Key(7)]
    public string TextQualifier { get; init; }

    [Key(8)]
    public int? CodePage { get; init; }

    [Key(9)]
    public bool Unicode { get; init; }

    [Key(10)]
    public string PackagePath { get; init; }

    [Key(11)]
    public string ConnectionManagerName { get; init; }

    [Key(12)]
    public bool IsProjectLevel { get; init; }

    [Key(13)]
    public string SourcePath { get; init; }

    [Key(14)]
    public string FileName { get; init; }

    [Key(15)]
    public string StagePath { get; init; }

    [Key(16)]
    public string OverrideKind { get; init; }

    [Key(17)]
    public string OverrideName { get; init; }

    [Key(18)]
    public string HeaderRecord { get; init; }

    [Key(19)]
    public string TrailerRecord { get; init; }

    /// <remarks>
    /// A layout with columns that is delimited, or ragged-right with a single column.
    /// </remarks>
    [IgnoreMember]
    internal bool IsServable =>
        Columns.Count > 0 &&
        (HasFormat(DelimitedFormat) ||
         (HasFormat(RaggedRightFormat) && Columns.Count == 1));

    [IgnoreMember]
    internal string EffectiveQualifier =>
        string.IsNullOrEmpty(TextQualifier) ||
        string.Equals(TextQualifier, NoQualifier, StringComparison.OrdinalIgnoreCase)
            ? null
            : TextQualifier;

    /// <summary>
    /// The layout's structural tokens — its delimiters, qualifier and line breaks — with their
    /// roles. Empty tokens are left out, each token appears once, and the longest come first.
    /// </summary>
    internal IReadOnlyList<(string Token, string Role)> StructuralTokens() =>
        [
            .. Columns.Select((_, index) =>
                (Token: DelimiterAfter(index),
                    Role: index == Columns.Count - 1 ? "row delimiter" : "column delimiter"))
            .Append((Token: RowDelimiter ?? DefaultRowDelimiter, Role: "row delimiter"))
            .Append((Token: HeaderRowDelimiter ?? string.Empty, Role: "header row delimiter"))
            .Append((Token: EffectiveQualifier ?? string.Empty, Role: "text qualifier"))
            .Concat(LineBreaks.Select(lineBreak => (Token: lineBreak, Role: "line break")))
            .Where(entry => entry.Token.Length > 0)
            .DistinctBy(entry => entry.Token, StringComparer.Ordinal)
            .OrderByDescending(entry => entry.Token.Length),
        ];

    /// <summary>
    /// The delimiter terminating column <paramref name="index"/>: its own, else a comma
    /// between mid-row columns and the row delimiter after the last.
    /// </summary>
    internal string DelimiterAfter(int index)
    {
        var delimiter = Columns[index].Delimiter;
        if (!string.IsNullOrEmpty(delimiter))
        {
            return delimiter;
        }
        return index == Columns.Count - 1 ? RowDelimiter ?? DefaultRowDelimiter : ",";
    }

    /// <summary>
    /// String table columns take the narrowest declared width of the layout columns that
    /// load them, when they have no precision or a wider one.
    /// </summary>
    internal IReadOnlyList<ColumnState> ClampTableColumns(
        IReadOnlyList<ColumnState> columns)
    {
        var widthByColumn = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in Columns)
        {
            if (column.EffectiveWidth is > 0 and var width)
            {
                widthByColumn[column.TableColumn] = widthByColumn.TryGetValue(column.TableColumn, out var existing)
                    ? Math.Min(existing, width)
                    : width;
            }
        }
        return
        [
            .. columns.Select(column =>
                column.IsString &&
                    widthByColumn.TryGetValue(column.Name, out var width) &&
                    (column.Precision is not { } precision || precision > width)
                        ? column with { Precision = width }
                        : column),
        ];
    }

    /// <summary>
    /// The text encoding: UTF-16 under `Unicode`, otherwise the connection's `CodePage`,
    /// falling back to Windows-1252.
    /// </summary>
    internal Encoding ResolveEncoding(EncoderFallback fallback = null)
    {
        fallback ??= EncoderFallback.ReplacementFallback;
        if (Unicode)
        {
            return Encoding.GetEncoding(1200, fallback, DecoderFallback.ReplacementFallback);
        }
        var codePage = CodePage ?? AnsiDefaultCodePage;
        // Code pages outside the runtime's built-ins exist only through the code-pages provider,
        // so it is asked first.
        if (System.Text.CodePagesEncodingProvider.Instance.GetEncoding(
            codePage,
            fallback,
            DecoderFallback.ReplacementFallback)
            is { } registered)
        {
            return registered;
        }
        try
        {
            return Encoding.GetEncoding(
                codePage,
                fallback,
                DecoderFallback.ReplacementFallback);
        }
        catch (Exception exception) when (exception is ArgumentException or NotSupportedException)
        {
            return System.Text.CodePagesEncodingProvider.Instance.GetEncoding(AnsiDefaultCodePage, fallback, DecoderFallback.ReplacementFallback)
                ?? throw new InvalidOperationException("Code page 1252 is not registered.");
        }
    }

    private bool HasFormat(string format) =>
        string.Equals(Format, format, StringComparison.OrdinalIgnoreCase);
}
