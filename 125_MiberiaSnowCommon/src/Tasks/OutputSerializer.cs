/*
 * Writes converted sources and the files that go with them to disk. Whole sources go through the
 * pretty printer. Single statements or pre-rendered text become named .sql files next to the
 * source's output path. The parameterless Serialize writes the shared helper, external table,
 * view, deployment and masking policy files. Per-source and per-statement files are then passed
 * through QualifyRenderedOutput, which lets the optional UdfManager rewrite invocations in the
 * rendered text. Write failures are logged rather than thrown, so the caller can go on with the
 * next file.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO.Abstractions;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using SnowFlake.Common.Script.Ast;
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// Exported through MEF as the IOutputSerializer, so the composition container builds it through
/// the importing constructor.
/// </summary>
[Export(typeof(IOutputSerializer))]
public class OutputSerializer : IOutputSerializer
{
    private readonly IOutputFilePathProducer outputFilePathProducer;
    private readonly ExecutionMode executionMode;
    private readonly Issues.IEwiInformationService ewiInformation;
    private readonly ILogger logger;
    private readonly IAssessmentConfigurationProvider configurationProvider;
    private readonly IPrettyPrintInvoker prettyPrintInvoker;
    private readonly IHelperSerializer helperSerializer;
    private readonly IExternalTableManager externalTableManager;
    private readonly ICreateViewManager createViewManager;
    private readonly IFileSystem fileSystem;
    private readonly IDeploymentSetupManager deploymentSetup;
    private readonly IMaskingPoliciesManager maskingPoliciesManager;
    private readonly UdfManager udfManager;

    /// <summary>
    /// The masking policies manager and UdfManager imports accept a missing export and then stay
    /// null, and each use of either checks for null first.
    /// </summary>
    [ImportingConstructor]
    public OutputSerializer(
        IPrettyPrintInvoker prettyPrintInvoker,
        IHelperSerializer helperSerializer,
        Issues.IEwiInformationService ewiInformation,
        IOutputFilePathProducer outputFilePathProducer,
        ExecutionMode executionMode,
        ILogger logger,
        IAssessmentConfigurationProvider configurationProvider,
        IExternalTableManager externalTableManager,
        ICreateViewManager createViewManager,
        IFileSystem fileSystem,
        IDeploymentSetupManager deploymentSetup,
        [Import(AllowDefault = true)] IMaskingPoliciesManager maskingPoliciesManager = null,
        [Import(AllowDefault = true)] UdfManager udfManager = null)
    {
        this.prettyPrintInvoker = prettyPrintInvoker;
        this.helperSerializer = helperSerializer;
        this.ewiInformation = ewiInformation;
        this.outputFilePathProducer = outputFilePathProducer;
        this.executionMode = executionMode;
        this.logger = logger;
        this.configurationProvider = configurationProvider;
        this.externalTableManager = externalTableManager;
        this.createViewManager = createViewManager;
        this.fileSystem = fileSystem;
        this.deploymentSetup = deploymentSetup;
        this.maskingPoliciesManager = maskingPoliciesManager;
        this.udfManager = udfManager;
    }

    /// <summary>
    /// In Convert mode, sources whose root is a script unit with no statements produce no output at
    /// all. A converted script file is written like the others, named and placed by
    /// OutputFilePathProducer (a.bteq becomes BTEQ/a_BTEQ.sql, or .py when the target is Python).
    /// </summary>
    public void Serialize(IAstSource source)
    {
        var sourceName = source.GetItemName();
        var fileExtension = configurationProvider.Configuration.FileDefinition.GetFileExtension(sourceName);

        // Only Conversion mode drops statement-less script units; in any other mode they still go
        // to the pretty printer.
        if (executionMode == ExecutionMode.Conversion && ShouldBeExcluded(source))
        {
            return;
        }

        var outputFileName = outputFilePathProducer.GetOutputFileName(sourceName);

        try
        {
            // The pretty printer writes the file first. Qualification then rereads it from both
            // the output path and the working-directory path, and a path with no file on disk is
            // skipped inside QualifyRenderedOutput.
            prettyPrintInvoker.Invoke(source);
            QualifyRenderedOutput(outputFilePathProducer.GetOutputPath(sourceName));
            QualifyRenderedOutput(outputFilePathProducer.GetWorkingDirectoryPath(sourceName));
            logger.LogInformation("Transformed file {0}", outputFileName);
        }
        catch (Exception ex)
        {
            // Any failure in printing or qualification is logged with the output file name and
            // swallowed.
            LogUtils.LogErrorAndDebug(logger, ex, "ERROR WRITING FILE '{0}'. {1}", outputFileName, ex.Message);
        }
    }

    public void Serialize(string sourceName, ICompound statement, string outputFileName, string extension = "")
    {
        SerializeSingleFile(sourceName, outputFileName, extension, newFileName =>
        {
            prettyPrintInvoker.Invoke(statement, newFileName);
        });
    }

    /// <summary>
    /// Writes the run-wide files. All steps share one try block, so an exception in one step, for
    /// example the helper serializer, skips every step after it and only that first error is
    /// logged.
    /// </summary>
    public void Serialize()
    {
        try
        {
            if (executionMode == ExecutionMode.Conversion)
            {
                // The readme is copied only in Conversion mode; the dependency files below are
                // written in every mode.
                outputFilePathProducer.CopyReadmeToOutput();
            }

            helperSerializer.Serialize();
            externalTableManager.Serialize();
            createViewManager?.Serialize();
            deploymentSetup.Serialize();
            maskingPoliciesManager?.Serialize();
        }
        catch (Exception ex)
        {
            // The "\n" is a regular literal, so the message holds a line break rather
            // than a backslash and an n.
            string error = "Error copying the file dependencies." + "\n" + "Error message: " + ex.Message;
            LogUtils.LogErrorAndDebug(logger, ex, error);
        }
    }

    /// <summary>
    /// Writes text that is already rendered instead of printing a statement; null or empty text
    /// produces no file and no log entry.
    /// </summary>
    public void Serialize(string sourceName, string prerendered, string outputFileName, string extension = "")
    {
        if (string.IsNullOrEmpty(prerendered))
        {
            return;
        }

        SerializeSingleFile(sourceName, outputFileName, extension, newFileName =>
        {
            // The directory is created before writing because the target sits in the directory of
            // the source's output path.
            fileSystem.Directory.CreateDirectory(fileSystem.Path.GetDirectoryName(newFileName));
            fileSystem.File.WriteAllText(newFileName, prerendered);
        });
    }

    /// <summary>
    /// Shared path for the two single-file overloads. It derives the target name, runs the supplied
    /// writer, qualifies the result and, for plain .sql files, asks the path producer for its
    /// output copy.
    /// </summary>
    private void SerializeSingleFile(string sourceName, string outputFileName, string extension, Action<string> write)
    {
        // Sources whose extension passes IsScript get no per-statement files at all.
        if (configurationProvider.Configuration.FileDefinition.GetFileExtension(sourceName).IsScript())
        {
            return;
        }

        // The file goes in the directory of the source's output path. Example: an output path
        // out/db/a.sql, outputFileName proc1 and no extension give out/db/proc1.sql; with
        // extension .json the name becomes out/db/proc1.sql.json.
        var relativeDirPath = outputFilePathProducer.GetOutputPath(sourceName);
        var directory = fileSystem.Path.GetDirectoryName(relativeDirPath);
        relativeDirPath = fileSystem.Path.Combine(directory, $"{outputFileName}.sql{extension}");

        try
        {
            write(relativeDirPath);
            QualifyRenderedOutput(relativeDirPath);

            // EnsureOutputCopy runs only when no extra extension was given, so proc1.sql gets it
            // but proc1.sql.json does not.
            if (string.IsNullOrEmpty(extension))
            {
                outputFilePathProducer.EnsureOutputCopy(relativeDirPath, sourceName);
            }
        }
        catch (Exception ex)
        {
            LogUtils.LogErrorAndDebug(logger, ex, "ERROR WRITING FILE '{0}'. {1}", relativeDirPath, ex.Message);
        }
    }

    /// <summary>
    /// Rewrites a rendered file through UdfManager.QualifyRenderedInvocations. It does nothing when
    /// there is no UdfManager or no file at the path.
    /// </summary>
    private void QualifyRenderedOutput(string path)
    {
        if (udfManager == null || !fileSystem.File.Exists(path))
        {
            return;
        }

        var content = fileSystem.File.ReadAllText(path);
        var qualified = udfManager.QualifyRenderedInvocations(content);

        // Because of the ordinal comparison, the file is rewritten only when qualification changed
        // at least one character; otherwise it is not written again.
        if (!string.Equals(content, qualified, StringComparison.Ordinal))
        {
            fileSystem.File.WriteAllText(path, qualified);
        }
    }

    /// <summary>
    /// True only for a root that is an IScriptUnit with no statements; any other root, including a
    /// null one, is kept.
    /// </summary>
    private static bool ShouldBeExcluded(IAstSource source) =>
        source.Root is IScriptUnit scriptUnit &&
        !scriptUnit.GetStatements().Any();
}
