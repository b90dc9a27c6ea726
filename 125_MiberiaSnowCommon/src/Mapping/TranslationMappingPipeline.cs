using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Gated wiring of the per-span translation-mapping feature to one file's
/// conversion. It pairs the file-start capture with the post-visit
/// artifact emission, and owns the inputs to the pairing—the conversion
/// context, the identifier comparer and the artifact paths.
///
/// This class is registered in the MEF catalogue and resolved by contract;
/// MEF supplies the dependencies by import and
/// <see cref="IsApplicable(string, FileExtensions)"/> gates every hook call
/// (supported ids: <see cref="TranslationMappingDialects.Supported"/>).
/// </summary>
[Export(typeof(ITranslationMappingPipeline))]
internal sealed class TranslationMappingPipeline : ITranslationMappingPipeline
{
    private readonly IConversionMappingRecorder recorder;
    private readonly IConversionMappingEmitter emitter;
    private readonly IMigrationDataService? migrationDataService;
    private readonly Lazy<IdentifierNameComparer> identifierComparer;
    private readonly ILogger<TranslationMappingPipeline>? Logger;

    /// <param name="migrationDataService">
    /// Supplies the <c>Artifacts</c> output directory, the session timestamp
    /// and the version. Optional; when absent no artifact is written.
    /// </param>
    /// <param name="symbolTableProvider">
    /// Read lazily when the first artifact is written, never at
    /// construction.
    /// </param>
    /// <param name="logger">Optional logger for emission failures.</param>
    [ImportingConstructor]
    public TranslationMappingPipeline(
        IConversionMappingRecorder recorder,
        IConversionMappingEmitter emitter,
        [Import(AllowDefault = true)] IMigrationDataService? migrationDataService,
        [Import(AllowDefault = true)] ISymbolTableProvider? symbolTableProvider,
        [Import(AllowDefault = true)] ILogger<TranslationMappingPipeline>? logger)
    {
        this.recorder = recorder;
        this.emitter = emitter;
        this.migrationDataService = migrationDataService;
        // The comparer is built on first use, so a file that never writes an artifact never
        // touches the symbol table provider, and an absent migration service gives a null source
        // language.
        this.identifierComparer = new Lazy<IdentifierNameComparer>(
            () => IdentifierNameComparerFactory.Create(migrationDataService?.SourceLanguage, symbolTableProvider));
        this.Logger = logger;
    }

    /// <summary>
    /// Every supported contract applies except the T12 one, which applies only to files that are
    /// not scripts.
    /// </summary>
    public bool IsApplicable(string contract, FileExtensions fileExtension)
        => TranslationMappingDialects.Supported.Contains(contract)
           && (contract != "T12->SqlSnow" || !fileExtension.IsScript());

    public void OnFileBegin(string fileName, IAst sourceRoot)
        => this.recorder.RegisterSourceRoot(fileName, sourceRoot);

    public void OnFileEnd(
        string fileName, string inputPath, AstLocatorToken locator, IDecorable? itemInstance,
        IAst? liveRoot, TransformationVisitors? transformationVisitors)
    {
        // Draining also clears the per-file bucket; a null result means nothing was recorded, so
        // no artifact is written.
        RecorderBucket? drained = this.recorder.DrainBucket(fileName);

        if (drained == null)
        {
            return;
        }

        string? artifacts = this.migrationDataService?.ArtifactsPath;
        string? stamp = this.migrationDataService?.SessionTimestamp;
        string? version = this.migrationDataService?.AppVersion;

        // All three values feed the artifact path or its content; without any one of them the file
        // gets no mapping and conversion carries on.
        if (string.IsNullOrEmpty(artifacts) || string.IsNullOrEmpty(stamp) || string.IsNullOrEmpty(version))
        {
            return;
        }

        // Path resolution, the source read and emission all sit inside this try, so any failure is
        // only logged.
        try
        {
            (string artifactPath, string sourceFileKey) = ResolveMappingPaths(fileName, artifacts, inputPath, stamp);
            // A null here still lets the artifact be written, only without the source text.
            string? sourceText = this.ReadSourceText(fileName);

            // The same key is passed twice, as the source file and the mapping key, so both name
            // the input-relative path.
            this.emitter.Emit(new MappingEmitRequest(
                drained, sourceFileKey, sourceFileKey, artifactPath, version,
                locator, sourceText, itemInstance, liveRoot, transformationVisitors, this.identifierComparer.Value));
        }
        catch (Exception exc)
        {
            // A mapping failure never propagates into conversion.
            this.Logger?.LogWarning(
                "Failed to emit translation mapping artifact for {0}: {1}", fileName, exc.Message);
        }
    }

    private string? ReadSourceText(string fileName)
    {
        try
        {
            // Reads the file as named, not through inputPath, so a relative name resolves against
            // the current directory.
            return File.ReadAllText(fileName);
        }
        catch (Exception exc)
        {
            this.Logger?.LogWarning("Could not read {FilePath} for coverage nodes: {Error}", fileName, exc.Message);
            return null;
        }
    }

    /// <summary>
    /// Dropping the bucket on error keeps partial records from a failed file out of any later
    /// artifact for the same name.
    /// </summary>
    public void OnFileError(string fileName)
        => this.recorder.DrainBucket(fileName);

    /// <summary>
    /// Derives the mapping artifact path and the input-relative
    /// source key from the converted file's location, using the layout
    /// <c>Artifacts/&lt;relativeDir&gt;/&lt;nameNoExt&gt;/mapping/&lt;stamp&gt;/&lt;file&gt;.mapping.json</c>.
    /// </summary>
    private static (string ArtifactPath, string SourceFileKey) ResolveMappingPaths(
        string sourceFileName, string artifactsPath, string inputPath, string sessionTimestamp)
    {
        // The input path may name one file or a directory; for a file its containing directory is
        // the root.
        string inputDir = Path.GetFullPath(File.Exists(inputPath)
            ? Path.GetDirectoryName(Path.GetFullPath(inputPath))!
            : inputPath);

        string fullSource = Path.GetFullPath(sourceFileName);
        // Only a root path has no directory name, in which case the file counts as sitting at the
        // input root.
        string sourceDir = Path.GetDirectoryName(fullSource) ?? inputDir;
        string relativeDir = Path.GetRelativePath(inputDir, sourceDir);

        // GetRelativePath returns "." only when sourceDir and inputDir are the
        // same physical directory; it would otherwise insert a stray "."
        // segment into the artifact path.
        if (relativeDir == ".")
        {
            relativeDir = string.Empty;
        }

        string nameNoExt = Path.GetFileNameWithoutExtension(sourceFileName);
        string fileName = Path.GetFileName(sourceFileName);

        // Example: input /in, source /in/a/b/x.sql, stamp S gives
        // Artifacts/a/b/x/mapping/S/x.sql.mapping.json.
        string artifactPath = Path.Combine(
            [artifactsPath, relativeDir, nameNoExt, "mapping", sessionTimestamp, fileName + ".mapping.json"]);

        // Both separator kinds are turned into '/', so the key is the same on every platform, e.g.
        // a/b/x.sql.
        string sourceFileKey = Path.GetRelativePath(inputDir, fullSource)
            .Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar)
            .Replace(Path.DirectorySeparatorChar, '/');

        return (artifactPath, sourceFileKey);
    }
}
