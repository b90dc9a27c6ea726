/*
 * Repoints one parsed Seldavex source and saves the rewritten text. DoRepoint copies the source
 * into a builder, runs the replacer registered as "SeldavexRepointing" over it with a fresh
 * context holding the repointing calculator, reads the tree back, pretty-prints it, and writes it
 * to a "seldavexResults" folder under the output directory using the source's file name. Any
 * exception along the way is logged and swallowed, so callers can process many files without one
 * failure stopping the rest.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Snowflake.SnowConvert.Seldavex.AST;
using Snowflake.SnowConvert.Seldavex.Tools.PrettyPrinter;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Snowflake.SnowConvert.SeldavexRepointing;

[Export]
public class SeldavexRepointerOrchestrator
{
    private readonly TransformationVisitors _visitors;
    private readonly ILogger _logger;
    private readonly IFileSystemService _fileSystemService;
    private readonly IEtlAndBiRepointingCalculator _repointingCalculator;

    [ImportingConstructor]
    public SeldavexRepointerOrchestrator(
        TransformationVisitors visitors,
        ILogger logger,
        IFileSystemService fileSystemService,
        IEtlAndBiRepointingCalculator biRepointingCalculator)
    {
        _visitors = visitors;
        _logger = logger;
        // Only this dependency is checked for null when the object is built.
        _fileSystemService = fileSystemService ?? throw new ArgumentNullException(nameof(fileSystemService));
        _repointingCalculator = biRepointingCalculator;
    }

    public void DoRepoint(TblSource source, string outputDirectory)
    {
        try
        {
            _logger.LogInformation("Processing Seldavex repointing for {FileName}", source.GetItemName());

            AstSource ast = source;
            var builder = source.ToBuilder();

            var replacer = _visitors.
                    GetReplacer<SeldavexRepointContext>("SeldavexRepointing", Traversal.PreOrder);

            // A new context per call keeps rewrite state from one source out of the next.
            var ctx = new SeldavexRepointContext(null, _repointingCalculator);
            // Runs the "SeldavexRepointing" replacer pre-order, so a parent is seen before its
            // children and can inform how they are rewritten.
            replacer.Execute(builder, ctx, true);
            ast = builder.ToSource();

            // The cast assumes a TblCompound root; any other root throws and lands in the catch
            // below.
            string seldavexString =
	      TblPrettyPrinter.Instance.PrintToString((TblCompound)ast.Root);

            var folderName = _fileSystemService.PathCombine(
                outputDirectory,
                "seldavexResults");

            // Output always goes under a fixed "seldavexResults" subfolder; only the file name of
            // the source is kept, so inputs with the same name in different folders overwrite each
            // other.
            _fileSystemService.CreateDirectory(folderName);

            var outputPath = _fileSystemService.PathCombine(
                folderName,
                _fileSystemService.GetFileName(source.GetItemName()));

            _fileSystemService.WriteAllText(outputPath, seldavexString);
        }
        catch (Exception ex)
        {
            // Failures are logged, not rethrown, so the caller cannot tell from the return that
            // this file was skipped.
            _logger.LogError(ex, "Error processing Seldavex repointing for {FileName}", source.GetItemName());
        }
    }
}
