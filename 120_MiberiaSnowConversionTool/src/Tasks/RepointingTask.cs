/*
 * Repoints TblSource items one at a time through SeldavexRepointerOrchestrator, writing under
 * outputPath, and passes every item on to the base update. After processing, it acts only when the
 * DbtPreprocessing flag is set and a repointing calculator exists. In that case it records
 * unsupported dbt model EWIs and fills the repointing report from the converted .sql files, the
 * dbt model paths and the unsupported paths. Both path sets come from the DbtModelRegistry, use
 * forward slashes and match case-insensitively.
 */
namespace Miberia.Snow.ConversionTool.Tasks;

using Zenletia.Common.AST;

using global::Miberia.Common.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Tasks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using global::Snowflake.SnowConvert.Seldavex.AST;
using global::Snowflake.SnowConvert.SeldavexRepointing;
using global::Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Miberia.Snow.Common.Dbt;
using Miberia.Snow.Issues;

public class RepointingTask : WorkspaceTask
{
    [TaskParam(Required = true)]
    private string outputPath;

    protected override int Priority => 1;

    protected override Task<Zenletia.Common.Store.RepositoryItemBuilder> UpdateItemAsync(
        ContainerTask.Row itemRow,
        IAstSource item)
    {
        // Only TblSource items are repointed; every other item goes straight to the base update.
        if (item is TblSource tblSource)
        {
            Container.GetExportedValue<SeldavexRepointerOrchestrator>().DoRepoint(tblSource, outputPath);
        }

        return base.UpdateItemAsync(itemRow, item);
    }

    protected override Task<bool> AfterProcessingAsync()
    {
        bool dbtRepointingSupported = Container.GetExportedValueOrDefault<bool>("DbtPreprocessing");
        if (dbtRepointingSupported)
        {
            var repointingCalculator = Container.GetExportedValueOrDefault<Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.IEtlAndBiRepointingCalculator>();
            if (repointingCalculator != null)
            {
                var ewiProcessor = Container.GetExportedValueOrDefault<Miberia.Snow.Assessment.IEwiProcessor>();
                var logger = Container.GetExportedValueOrDefault<Microsoft.Extensions.Logging.ILogger>();

                // EWIs are registered before the report is populated. This is skipped quietly when
                // the EWI processor or the registry is missing.
                RegisterDbtEwis(ewiProcessor);

                // If the output folder does not exist, the report gets an empty file list instead
                // of an exception.
                var convertedSqlFiles = Directory.Exists(outputPath)
                    ? Directory.GetFiles(outputPath, "*.sql", SearchOption.AllDirectories)
                    : Array.Empty<string>();

                var dbtModelPaths = BuildDbtModelRelativePaths();
                var dbtUnsupportedPaths = BuildDbtUnsupportedPaths();

                DbtRepointingPopulator.PopulateRepointingReport(
                    repointingCalculator,
                    ewiProcessor,
                    outputPath,
                    dbtModelPaths,
                    dbtUnsupportedPaths,
                    convertedSqlFiles,
                    logger);
            }
        }

        return base.AfterProcessingAsync();
    }

    private void RegisterDbtEwis(Miberia.Snow.Assessment.IEwiProcessor ewiProcessor)
    {
        if (ewiProcessor == null)
        {
            return;
        }

        var registry = Container.GetExportedValueOrDefault<DbtModelRegistry>();
        if (registry == null)
        {
            return;
        }

        // Each unsupported model is recorded as an UnsupportedDbtModel issue at its own file, line
        // and column.
        foreach (var ewi in registry.UnsupportedEwis)
        {
            ewiProcessor.ProcessEWI(
                IssueName.UnsupportedDbtModel,
                ewi.ParentFile,
                ewi.Line,
                ewi.Column,
                ewi.Description);
        }
    }

    /// <summary>
    /// Builds the normalized (forward-slash) relative paths of all dbt model SQL files registered,
    /// matching how the ETL repointing calculator records converted SQL output files.
    /// </summary>
    private HashSet<string> BuildDbtModelRelativePaths()
    {
        var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var registry = Container.GetExportedValueOrDefault<DbtModelRegistry>();
        var inputPath = Container.GetExportedValueOrDefault<string>("InputPath");
        if (registry == null || string.IsNullOrEmpty(inputPath))
        {
            return paths;
        }

        foreach (var registeredPath in registry.RegisteredPaths)
        {
            // Example: with an InputPath of C:\in, the registered path C:\in\models\a.sql becomes
            // models/a.sql. On Unix the separator is already '/', so the replace changes nothing.
            var relative = Path.GetRelativePath(inputPath, registeredPath).Replace(Path.DirectorySeparatorChar, '/');
            paths.Add(relative);
        }

        return paths;
    }

    private HashSet<string> BuildDbtUnsupportedPaths()
    {
        var paths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var registry = Container.GetExportedValueOrDefault<DbtModelRegistry>();
        if (registry == null)
        {
            return paths;
        }

        foreach (var ewi in registry.UnsupportedEwis)
        {
            // ParentFile is not made relative to the input path; only its separators are
            // normalized.
            paths.Add(ewi.ParentFile.Replace(Path.DirectorySeparatorChar, '/'));
        }

        return paths;
    }
}
