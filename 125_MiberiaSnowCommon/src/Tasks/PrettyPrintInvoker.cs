/*
 * Writes converted sources to their output files and is exported through MEF as
 * IPrettyPrintInvoker. For a whole source, Invoke first asks the write guard about the working
 * directory. It then writes either an empty file or pretty-printed code to the produced output
 * path, and finally asks for an output copy. Compound nodes can be printed to a named file or
 * rendered to a string. Both compound paths use fixed options that drop empty lines.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Assessment;
using System.IO;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Tasks.Transformation.Idempotent;

namespace Miberia.Snow.Common.Tasks
{
    [Export(typeof(IPrettyPrintInvoker))]
    public class PrettyPrintInvoker : IPrettyPrintInvoker
    {
        private readonly IEmptyFileGenerator emptyFileGenerator;
        private readonly IFileDefinition fileDefinition;
        private readonly IAssessmentFileCalculator fileCalculator;
        private readonly IOutputFilePathProducer outputFilePathProducer;
        private readonly IConvertedFileWriteGuard writeGuard;
        /// <summary>
        /// Both indentation settings are two spaces and are shared by every print path here.
        /// </summary>
        private const byte IndentSize = 2, TabSize = 2;
        private readonly bool forcePrettying;

        [ImportingConstructor]
        public PrettyPrintInvoker(IEmptyFileGenerator emptyFileGenerator,
            IAssessmentFileCalculator fileCalculator,
            IAssessmentConfigurationProvider configurationProvider,
            IOutputFilePathProducer outputFilePathProducer,
            IConvertedFileWriteGuard writeGuard,
            [Import("ForcePrettyPrint", AllowDefault = true)] bool forcePrettying = false)
        {
            // The FileDefinition is read from the configuration, so a null provider or a null
            // configuration is rejected here.
            if (configurationProvider?.Configuration is null)
                throw new ArgumentNullException(nameof(configurationProvider));
            this.forcePrettying = forcePrettying;
            this.emptyFileGenerator = emptyFileGenerator;
            this.fileCalculator = fileCalculator;
            this.outputFilePathProducer = outputFilePathProducer;
            this.writeGuard = writeGuard;
            fileDefinition = configurationProvider.Configuration.FileDefinition;
        }

        public void Invoke(IAstSource source)
        {
            var workingDir = outputFilePathProducer.GetWorkingDirectoryPath(source.GetItemName());
            // When the guard declines to overwrite, the method returns before anything is written,
            // including the output copy.
            if (!writeGuard.ShouldOverwrite(workingDir))
                return;

            var fileName = outputFilePathProducer.GetOutputPath(source.GetItemName());
            // A missing root or a file the calculator marks as empty gets an empty output file
            // instead of printed code.
            if (source.Root is null || fileCalculator.IsEmptyFile(source.GetItemName()))
            {
                emptyFileGenerator.GenerateEmptyFile(fileName);
            }
            else
            {
                var fileType = fileDefinition.GetFileExtension(source.GetItemName());
                // Empty lines are dropped only for script file types unless forcing is on. For
                // example, a non-script file with forcePrettying false keeps its empty lines.
                var prettyPrintOptions = PrettyPrinterOptions.Spaced(
                    indentSizeTab: IndentSize,
                    tabSize: TabSize,
                    waterMarkMessage: null,
                    eliminateEmptyLines: fileType.IsScript() || forcePrettying);

                Print(source, fileName, prettyPrintOptions);
            }

            // This runs after both the empty-file branch and the printed branch.
            outputFilePathProducer.EnsureOutputCopy(fileName, source.GetItemName());
        }

        public void Invoke(ICompound source, string fileName)
        {
            Print(source, fileName, CompoundOptions());
        }

        public string Render(ICompound source)
        {
            using var writer = new StringWriter();
            // Prints into memory with the same options Invoke(ICompound, string) uses, so the
            // string matches what would be written to a file.
            source.Services.PrettyPrinter.Print(source, writer, CompoundOptions());
            return writer.ToString();
        }

        /// <summary>
        /// Unlike the whole-source path, these options always drop empty lines.
        /// </summary>
        private static PrettyPrinterOptions CompoundOptions() =>
            PrettyPrinterOptions.Spaced(
                indentSizeTab: IndentSize,
                tabSize: TabSize,
                waterMarkMessage: null,
                eliminateEmptyLines: true);

        private static void Print(IAstSource source, string fileName, PrettyPrinterOptions options)
        {
            // A null file name means nothing is written, and no error is raised.
            if (fileName is null)
                return;
            // A source converted to another language (a BTEQ script to Python) prints with its root's printer.
            (source.Root.Services ?? source.Services).PrettyPrinter.Print(source, fileName, options);
        }

        private static void Print(ICompound source, string fileName, PrettyPrinterOptions options)
        {
            if (fileName is null)
                return;
            // Uses only the compound's own services, with no fallback to a root printer.
            source.Services.PrettyPrinter.Print(source, fileName, options);
        }
    }
}
