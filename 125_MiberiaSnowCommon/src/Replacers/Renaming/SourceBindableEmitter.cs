/*
 * Writes a copy of a parsed source file in which database names are swapped for bindable tokens.
 * RenderBindableSource runs the replacers exported as SourceBindable over a builder of the source
 * and pretty-prints the resulting tree. Emit then picks the output folder and mirrors the file's
 * place under the input folder inside it. Nothing is written when the source-bindable flag is off,
 * the tree is empty, or no output folder can be resolved.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Abstractions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common.Replacers.Renaming;

[Export(typeof(ISourceBindableEmitter))]
public class SourceBindableEmitter : ISourceBindableEmitter
{
    public const string DefaultFolderName = "source-bindable";

    private readonly IMigrationDataService migrationDataService;
    private readonly TransformationVisitors transformationVisitors;
    private readonly IFileSystem fileSystem;

    [ImportingConstructor]
    public SourceBindableEmitter(
        IMigrationDataService migrationDataService,
        TransformationVisitors transformationVisitors,
        IFileSystem fileSystem)
    {
        this.migrationDataService = migrationDataService;
        this.transformationVisitors = transformationVisitors;
        this.fileSystem = fileSystem;
    }

    public void Emit(AstSource source)
    {
        var text = RenderBindableSource(source);
        if (text is null)
        {
            return;
        }

        var basePath = ResolveBasePath();
        if (string.IsNullOrEmpty(basePath))
        {
            return;
        }

        // The item name serves both as the source file path and, through GetFileName, as the
        // output file name.
        WriteBindableFile(basePath, source.GetItemName(), text);
    }

    // Returns the rewritten source text, or null when the feature flag is
    // off or the root is null.
    public string? RenderBindableSource(AstSource source)
    {
        if (!migrationDataService.GenerateSourceBindableFormat || source.Root == null)
        {
            return null;
        }

        var sourceBuilder = source.ToBuilder();
        // Parent tracking is turned on so the replacers can inspect each node's parents through
        // the context.
        var context = new SourceBindableContext(sourceBuilder) { SourceName = source.GetItemName() };
        context.EnableParentTracking();

        // The rebuilt root is only taken when the walker reports a change.
        var changed = transformationVisitors
            .GetReplacer<SourceBindableContext>("SourceBindable")
            .Execute(sourceBuilder, context);
        // After a change the rewritten root is read from the context's current item builder,
        // falling back to the original builder's root when that is null.
        var root = changed
            ? context.CurrentItem.SourceBuilder?.Root ?? sourceBuilder.Root
            : sourceBuilder.Root;

        return Render(root!);
    }

    // Spaced printing keeps line structure and comments.
    private static string Render(ICompound root)
    {
        using var writer = new StringWriter();
        var options = PrettyPrinterOptions.Spaced();
        root.Services.PrettyPrinter.Print(root, writer, options);
        return writer.ToString();
    }

    private string? ResolveBasePath()
    {
        // The configured path wins; otherwise a folder under the artifacts
        // path, or nothing when that is unset too.
        if (!string.IsNullOrEmpty(migrationDataService.SourceBindablePath))
        {
            return migrationDataService.SourceBindablePath;
        }

        if (string.IsNullOrEmpty(migrationDataService.ArtifactsPath))
        {
            return null;
        }

        return fileSystem.Path.Combine(migrationDataService.ArtifactsPath, DefaultFolderName);
    }

    private void WriteBindableFile(string basePath, string sourceName, string text)
    {
        // Keep the file's path relative to the input folder, mapped into
        // the bindable folder.
        var inputPath = migrationDataService.InputPath;
        // InputPath may name a single file or a folder; for a file, its directory becomes the
        // root, so input /in/a.sql gives the root /in.
        var sourceRoot = fileSystem.File.Exists(inputPath)
            ? fileSystem.Path.GetDirectoryName(inputPath)!
            : inputPath;
        var sourceRootFullPath = fileSystem.Path.GetFullPath(sourceRoot);
        var sourceFilePath = fileSystem.Path.GetFullPath(sourceName);
        var sourceFileDir = fileSystem.Path.GetDirectoryName(sourceFilePath) ?? sourceRootFullPath;
        // E.g. root /in and source /in/sub/x.sql give relativeDir sub and destination
        // basePath/sub/x.sql; a file directly in /in gives "." here, which is blanked so Combine
        // adds no segment.
        var relativeDir = fileSystem.Path.GetRelativePath(sourceRootFullPath, sourceFileDir);
        if (relativeDir == ".")
        {
            relativeDir = string.Empty;
        }
        var fileName = fileSystem.Path.GetFileName(sourceName);
        var destination = fileSystem.Path.GetFullPath(fileSystem.Path.Combine(basePath, relativeDir, fileName));

        // Never overwrite the source file itself.
        if (string.Equals(destination, sourceFilePath, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Creates any missing folders of the mirrored path before the file is written.
        fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(destination)!);
        fileSystem.File.WriteAllText(destination, text);
    }
}
