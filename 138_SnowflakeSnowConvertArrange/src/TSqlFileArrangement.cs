/*
 * Arranges one T-SQL source file into either a list of extracted elements or a whole-file fallback
 * result. Arrange reads the file and delegates to ArrangeText. ArrangeText parses, rejects text
 * containing NUL characters, tries batch-separator recovery on an unusable parse, and then hands
 * the parse to the element extractor with an initial database context fetched per file. Each
 * failure path goes through Unknown, which keeps the raw text and classifies it by line count. A
 * log list is created per call, passed through every step, and returned on the result.
 */
using Microsoft.Extensions.Logging;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.IO.Abstractions;
using System.Text;

namespace Snowflake.SnowConvert.Arrange;

public sealed class TSqlFileArrangement
{
    public required string Source { get; init; }

    public required string RelativePath { get; init; }

    public required TSqlFileArrangementKind Kind { get; init; }

    /// <summary>
    /// Elements is filled on the Elements path, while Text and LineCount are filled only by the
    /// fallback path.
    /// </summary>
    public IReadOnlyList<ArrangedElement> Elements { get; init; } = Array.Empty<ArrangedElement>();

    public string Text { get; init; } = string.Empty;

    public int LineCount { get; init; }

    public IReadOnlyList<string> ParseErrors { get; init; } = Array.Empty<string>();

    public TSqlFileErrorKind? ErrorKind { get; init; }

    public IReadOnlyList<string> ErrorMessages { get; init; } = Array.Empty<string>();

    public IReadOnlyList<TSqlLogEntry> Log { get; init; } = Array.Empty<TSqlLogEntry>();
}

public sealed class TSqlFileArranger
{
    private const string NoSqlMessage = "No SQL could be identified possibly due to parsing errors";

    private readonly IFileSystem fileSystem;
    private readonly TSqlElementExtractor extractor;
    private readonly TSqlArrangeOptions options;
    private readonly Func<string, TSqlDatabaseContext> getInitialContext;

    public TSqlFileArranger(
        IFileSystem fileSystem,
        TSqlElementExtractor extractor,
        TSqlArrangeOptions options,
        Func<string, TSqlDatabaseContext> getInitialContext)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(extractor);
        ArgumentNullException.ThrowIfNull(options);
        ArgumentNullException.ThrowIfNull(getInitialContext);
        this.fileSystem = fileSystem;
        this.extractor = extractor;
        this.options = options;
        this.getInitialContext = getInitialContext;
    }

    public TSqlFileArrangement Arrange(string file, string inputDirectory, string outputDirectory)
    {
        var log = new List<TSqlLogEntry>();
        string relative = fileSystem.Path.GetRelativePath(inputDirectory, file);
        string name = fileSystem.Path.GetFileName(file);

        log.Add(new TSqlLogEntry(LogLevel.Information, $"Preprocessing file {name}"));
        // Reading happens before the try block, so an unreadable file propagates to the caller
        // instead of becoming an ArrangeFailed result.
        string code = ReadAllText(file);

        try
        {
            return ArrangeText(file, relative, code, outputDirectory, log);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            log.Add(new TSqlLogEntry(LogLevel.Error, $"{name} could not be arranged: {exception.Message}"));
            return Unknown(
                file,
                relative,
                code,
                Array.Empty<ParseError>(),
                TSqlFileErrorKind.ArrangeFailed,
                new[] { exception.Message },
                log);
        }
    }

    private TSqlFileArrangement ArrangeText(
        string file,
        string relative,
        string code,
        string outputDirectory,
        List<TSqlLogEntry> log)
    {
        // Parsing runs before the NUL check, so even a rejected file reports its parse errors in
        // the result.
        TSqlSource source = TSqlSourceParser.Parse(code, options.ParserVersion);

        // NUL characters in the decoded text are taken as a sign of a wrong encoding, and the file
        // is rejected without extraction.
        if (code.Contains('\0'))
        {
            string message = $"{file} could not be arranged possibly due to its encoding";
            log.Add(new TSqlLogEntry(LogLevel.Error, message));
            return Unknown(
                file,
                relative,
                code,
                source.Errors,
                TSqlFileErrorKind.EncodingSuspected,
                new[] { message },
                log);
        }

        if (TSqlBatchRecovery.IsUnusableParse(source))
        {
            string recovered = TSqlBatchRecovery.InsertBatchSeparators(code);
            // A reparse happens only when recovery returned a different string instance. Its
            // result replaces the first parse only when IsBetterParse prefers it; otherwise the
            // first parse is kept with its errors.
            if (!ReferenceEquals(recovered, code))
            {
                TSqlSource retry = TSqlSourceParser.Parse(recovered, options.ParserVersion);
                if (TSqlBatchRecovery.IsBetterParse(retry, source))
                {
                    log.Add(new TSqlLogEntry(
                        LogLevel.Information,
                        $"Recovered '{fileSystem.Path.GetFileName(file)}' by inserting GO batch separators before object markers and module definitions."));
                    source = retry;
                }
            }
        }

        // A missing tree or a tree with no batches yields NoSqlIdentified, with the fixed message
        // first and each parse error message after it.
        if (source.Root is null || source.Root.Batches.Count == 0)
        {
            log.Add(new TSqlLogEntry(LogLevel.Error, NoSqlMessage));
            AddParseErrors(source, log);
            var messages = new List<string> { NoSqlMessage };
            messages.AddRange(source.Errors.Select(error => error.Message));
            return Unknown(
                file,
                relative,
                code,
                source.Errors,
                TSqlFileErrorKind.NoSqlIdentified,
                messages.ToArray(),
                log);
        }

        // getInitialContext is called once per file, and its context is only the starting point,
        // because USE statements in the file override it during extraction.
        IReadOnlyList<ArrangedElement> elements = extractor.Extract(file, outputDirectory, source, getInitialContext(file));
        // A parse that has batches but still produced no elements is reported with the same
        // encoding kind as the NUL case.
        if (elements.Count == 0)
        {
            string message = $"{file} could not be arranged possibly due to its encoding";
            log.Add(new TSqlLogEntry(LogLevel.Error, message));
            return Unknown(
                file,
                relative,
                code,
                source.Errors,
                TSqlFileErrorKind.EncodingSuspected,
                new[] { message },
                log);
        }

        AddParseErrors(source, log);
        TSqlFileErrorKind? errorKind = null;
        // A successful extraction still carries ParseErrors as its error kind when the parser
        // reported any errors, and the element list is kept anyway.
        if (source.Errors.Count > 0)
        {
            errorKind = TSqlFileErrorKind.ParseErrors;
        }

        return new TSqlFileArrangement
        {
            Source = file,
            RelativePath = relative,
            Kind = TSqlFileArrangementKind.Elements,
            Elements = elements,
            ParseErrors = source.Errors.Select(error => error.Message).ToList(),
            ErrorKind = errorKind,
            ErrorMessages = source.Errors.Select(error => error.Message).ToList(),
            Log = log,
        };
    }

    private static void AddParseErrors(TSqlSource source, List<TSqlLogEntry> log)
    {
        if (source.Errors?.Count > 0)
        {
            log.Add(new TSqlLogEntry(LogLevel.Information, "There were parsing errors"));
            foreach (ParseError error in source.Errors)
            {
                log.Add(new TSqlLogEntry(LogLevel.Error, $"{error.Message} at Line: {error.Line} Column: {error.Column}"));
            }
        }
    }

    private static int CountLines(string text)
    {
        // The count starts at one and adds one per newline, so an empty string is one line and
        // text with two newline characters is three lines.
        int lines = 1;
        foreach (char character in text)
        {
            if (character == '\n')
            {
                lines++;
            }
        }
        return lines;
    }

    private string ReadAllText(string file)
    {
        using var stream = fileSystem.File.OpenRead(file);
        // Decodes as UTF-8 unless a byte order mark names another encoding.
        using var reader = new StreamReader(stream, Encoding.UTF8, detectEncodingFromByteOrderMarks: true);
        return reader.ReadToEnd();
    }

    private TSqlFileArrangement Unknown(
        string file,
        string relative,
        string code,
        IEnumerable<ParseError> errors,
        TSqlFileErrorKind kind,
        IReadOnlyList<string> messages,
        List<TSqlLogEntry> log)
    {
        int lineCount = CountLines(code);
        TSqlFileArrangementKind arrangementKind = TSqlFileArrangementKind.Unknown;
        // Files longer than MaxUnknownFileLines become Problematic instead of Unknown, e.g. with a
        // limit of 500, a 501-line file is Problematic and a 500-line file stays Unknown.
        if (lineCount > options.MaxUnknownFileLines)
        {
            arrangementKind = TSqlFileArrangementKind.Problematic;
        }

        return new TSqlFileArrangement
        {
            Source = file,
            RelativePath = relative,
            Kind = arrangementKind,
            Text = code,
            LineCount = lineCount,
            ParseErrors = errors.Select(error => error.Message).ToList(),
            ErrorKind = kind,
            ErrorMessages = messages,
            Log = log,
        };
    }
}
