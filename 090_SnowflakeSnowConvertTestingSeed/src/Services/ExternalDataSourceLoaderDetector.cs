// Not in the first commit: written from its interface (IUntestableProcedureClassifier), its
// registration (ServiceCollectionExtensions), the one reason it can give
// (UntestableReason.ExternalDataSourceLoader) and its caller (StepConfigVisitor, which routes an
// untestable procedure to manual validation with the reason and detail).
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Finds procedures that load data from a source outside the database (a file, a bucket, another
/// server): a baseline comparison cannot replay such a load on both platforms, so the procedure is
/// not testable by the seed.
/// </summary>
internal sealed partial class ExternalDataSourceLoaderDetector : IUntestableProcedureClassifier
{
    private readonly IFileSystem fileSystem;

    public ExternalDataSourceLoaderDetector(IFileSystem fileSystem) => this.fileSystem = fileSystem;

    /// <summary>
    /// The bulk loads from an external data source: OPENROWSET, BULK INSERT, an EXTERNAL DATA SOURCE
    /// (source side), or a converted COPY INTO from a stage (target side).
    /// </summary>
    [GeneratedRegex(
        @"\b(?<loader>OPENROWSET|BULK\s+INSERT|EXTERNAL\s+DATA\s+SOURCE|COPY\s+INTO\s+[^\s(]+(?:\s*\([^)]*\))?\s+FROM\s+@)",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex LoaderRegex();

    /// <summary>Writes other than a load: UPDATE, DELETE, MERGE, or an INSERT that reads no OPENROWSET.</summary>
    [GeneratedRegex(
        @"\b(?:UPDATE|DELETE|MERGE)\b|(?<!\bBULK\s+)\bINSERT\s+INTO\b(?![^;]*\bOPENROWSET\b)",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex OtherWriteRegex();

    [GeneratedRegex(@"--[^\n]*|/\*.*?\*/", RegexOptions.Singleline)]
    private static partial Regex CommentRegex();

    /// <summary>
    /// Untestable when the procedure's only effect is such a load: a loader stands in its source or
    /// converted code and no other write does.
    /// </summary>
    public UntestableClassification? Classify(CodeUnitWithSignatureTest unit, string projectRoot)
    {
        foreach (var path in new[] { unit.SourceFilePath, unit.ConvertedFilePath })
        {
            var text = ReadSource(path, projectRoot);
            if (text is null)
            {
                continue;
            }

            var code = CommentRegex().Replace(text, " ");
            var match = LoaderRegex().Match(code);
            if (match.Success && !OtherWriteRegex().IsMatch(code))
            {
                var loader = Regex.Replace(match.Groups["loader"].Value, @"\s+", " ").Trim();
                return UntestableClassification.Untestable(
                    UntestableReason.ExternalDataSourceLoader,
                    $"its only effect is a bulk load from an external data source ({loader})");
            }
        }

        return null;
    }

    private string? ReadSource(string? path, string projectRoot)
    {
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        var fullPath = fileSystem.Path.IsPathRooted(path) ? path : fileSystem.Path.Combine(projectRoot ?? string.Empty, path);
        try
        {
            return fileSystem.File.Exists(fullPath) ? fileSystem.File.ReadAllText(fullPath) : null;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return null;
        }
    }
}
