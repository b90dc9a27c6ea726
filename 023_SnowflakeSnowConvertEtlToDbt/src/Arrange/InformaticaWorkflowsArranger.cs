using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Splits PowerCenter XML into per-workflow files and reports the result in the legacy result
/// shape.
/// </summary>
public sealed class InformaticaWorkflowsArranger
{
    private readonly ILogger logger;
    private readonly IFileSystemService fileSystem;

    // Makes sure the legacy code pages are registered before any input is read.
    static InformaticaWorkflowsArranger() => XmlDeclaredEncoding.EnsureCodePagesRegistered();

    public InformaticaWorkflowsArranger(
        ILogger logger,
        IFileSystemService fileSystem)
    {
        // Only the file system is checked; a null logger is passed as is to the splitter and
        // rewriter.
        if (fileSystem is null) throw new ArgumentNullException(nameof(fileSystem));

        this.logger = logger;
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// Splits a combined Informatica PowerCenter XML input into split files
    /// in <paramref name="processedPath"/>.
    /// </summary>
    /// <param name="inputPath">Existing directory containing the input PowerCenter XML files.</param>
    /// <param name="processedPath">Output directory.</param>
    /// <param name="parameterBinding">
    /// Optional parameter values (<c>$PARAM</c>/<c>$$PARAM</c>) bound at arrange time.
    /// When supplied, the written split files are rewritten with those values.
    /// <see langword="null"/>/empty is a no-op.
    /// </param>
    /// <returns>Aggregate counts and skipped files.</returns>
    public InfPcArrangeResult PrepareForMigration(
        string inputPath,
        string processedPath,
        InfPcParameterBinding? parameterBinding = null)
    {
        ArgumentException.ThrowIfNullOrEmpty(inputPath);
        ArgumentException.ThrowIfNullOrEmpty(processedPath);
        // Checked before anything is read or written, so overlapping input and output directories
        // fail with no files produced.
        PathContainmentGuard.EnsureNoOverlap(inputPath, processedPath, "Informatica PowerCenter Arrange");

        InformaticaXmlSplitter splitter = new(logger, fileSystem);
        InfPcSplitResult splitResult = splitter.Split(inputPath, processedPath);

        // A binding with no values skips the rewrite, so the split files stay as the splitter
        // wrote them.
        if (parameterBinding is not null && parameterBinding.Values.Count > 0)
        {
            InfPcArrangeParameterRewriter parameterRewriter =
                new(logger, fileSystem);
            // Only files the splitter wrote are rewritten; unresolved files are not touched.
            parameterRewriter.Rewrite(splitResult.WrittenFiles, parameterBinding.Values);
        }

        // Each unresolved or deliberately skipped split file is reported as a skip, with its reason
        // translated onto the legacy reasons.
        List<InfPcArrangeSkip> legacySkipped = splitResult.UnresolvedFiles
            .Concat(splitResult.SkippedFiles)
            .Select(u => new InfPcArrangeSkip(
                u.SourceFile,
                ToLegacyReason(u.Reason),
                WorkflowCount: 0,
                ElementCounts: new Dictionary<string, int>()))
            .ToList();

        // The second count is the number of written split files, not workflows; skips always
        // report zero workflows and an empty session map.
        return new InfPcArrangeResult(
            splitResult.SourceFilesProcessed,
            splitResult.WrittenFiles.Count,
            legacySkipped);
    }

    /// <summary>
    /// Maps the extended <see cref="InfPcSkipReason"/> reasons (Deduplicated,
    /// MissingFolderName, MissingElementName, EmptyRepository, ParseFailure)
    /// onto <see cref="InfPcSkipReason.NoWorkflow"/>; other reasons pass through.
    /// </summary>
    private static InfPcSkipReason ToLegacyReason(InfPcSkipReason reason) => reason switch
    {
        InfPcSkipReason.Deduplicated => InfPcSkipReason.NoWorkflow,
        InfPcSkipReason.MissingFolderName => InfPcSkipReason.NoWorkflow,
        InfPcSkipReason.MissingElementName => InfPcSkipReason.NoWorkflow,
        InfPcSkipReason.EmptyRepository => InfPcSkipReason.NoWorkflow,
        InfPcSkipReason.ParseFailure => InfPcSkipReason.NoWorkflow,
        _ => reason
    };
}
