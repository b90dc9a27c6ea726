using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

public sealed partial class HeadlessBrowserPdfExporter
{
    private const string PdfFailedCode = "ASM0047";

    /// <inheritdoc />
    public string SkipReason(string htmlPath)
    {
        var browser = ResolveBrowser(_candidates, _fileSystem.FileExists);
        var htmlBytes = _fileSystem.FileExists(htmlPath) ? _fileSystem.GetFileLength(htmlPath) : 0;
        return ExplainSkip(htmlBytes, browser is not null);
    }

    /// <inheritdoc />
    public Result<string> Export(string htmlPath, string pdfPath, TimeSpan timeout)
    {
        var browser = ResolveBrowser(_candidates, _fileSystem.FileExists);
        if (browser is null)
        {
            return Result<string>.Failure(PdfFailedCode, ExplainSkip(0, browserFound: false)!);
        }

        // A PDF left by an earlier run would otherwise pass for this run's output.
        if (_fileSystem.FileExists(pdfPath))
        {
            _fileSystem.DeleteFile(pdfPath);
        }

        // A throwaway profile keeps the headless run apart from a browser the user has open.
        var userDataDir = Path.Combine(Path.GetTempPath(), "scai-report-pdf-" + Guid.NewGuid().ToString("N"));
        _fileSystem.CreateDirectory(userDataDir);
        try
        {
            _logger.LogInformation("Printing {Html} to {Pdf} with {Browser}.", htmlPath, pdfPath, browser);
            var run = _runner.Run(browser, BuildArguments(htmlPath, pdfPath, userDataDir), timeout);

            if (run.TimedOut)
            {
                return Result<string>.Failure(
                    PdfFailedCode,
                    $"The browser did not finish the PDF within {FormatTimeout(timeout)}.");
            }

            if (run.ExitCode is null)
            {
                return Result<string>.Failure(PdfFailedCode, Tail(run.Error) ?? "The browser process did not run.");
            }

            if (run.ExitCode != 0)
            {
                return Result<string>.Failure(
                    PdfFailedCode,
                    LooksLikeRendererCrash(run.Error)
                        ? "The browser's renderer crashed while printing the report."
                        : $"The browser exited with code {run.ExitCode}: {Tail(run.Error)}");
            }

            if (!_fileSystem.FileExists(pdfPath) || _fileSystem.GetFileLength(pdfPath) == 0)
            {
                return Result<string>.Failure(
                    PdfFailedCode,
                    LooksLikeRendererCrash(run.Error)
                        ? "The browser's renderer crashed while printing the report."
                        : $"The browser finished without writing the PDF. {Tail(run.Error)}".TrimEnd());
            }

            return Result<string>.Success(pdfPath);
        }
        finally
        {
            _fileSystem.TryDeleteDirectory(userDataDir, recursive: true);
        }
    }
}
