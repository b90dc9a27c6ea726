/*
 * Runs the two-phase Power BI repointing that this class exports through MEF under
 * IPowerBiRepointingOrchestrator. The constructor builds a single PbiRepointingContext from the
 * injected paths, source language and multi-database flag. That context is kept in a field and
 * shared by both phases. PreprocessRepointing is meant to run first: it collects the project .pbit
 * files, prepares a working output folder and hands the context to PowerBiPreprocessService.
 * RepointPowerBiConnection then attaches the conversion logger and symbol table, runs
 * PowerBiRepointingService with the calculator and renaming data, and finally copies any
 * "repointing_output" folder into a timestamped artifacts location.
 */
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers.Renaming;
using System;
using System.ComponentModel.Composition;
using System.IO;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// This is the entry point for the Power BI repointing.
    /// This is also the class that is being exported to the SnowConvertCore.
    /// </summary>


    [Export(typeof(IPowerBiRepointingOrchestrator))]
    public class PbiRepointingOrchestrator : IPowerBiRepointingOrchestrator
    {

        /// <summary>
        /// Not used in this class; it is only passed to the repointing service during the repoint
        /// phase.
        /// </summary>
        private readonly IEtlAndBiRepointingCalculator repointingCalculator;
       
        private readonly PowerBiRepointingService repointingService;
        private readonly PowerBiPreprocessService preprocessRepointingService;

        private readonly PbiRepointingContext pbiRepointingContext;

        /// <summary>
        /// Kept so the promotion step can read ArtifactsPath and SessionTimestamp after
        /// construction.
        /// </summary>
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public PbiRepointingOrchestrator(ILogger logger, IEtlAndBiRepointingCalculator biRepointingCalculator, [Import("InputRepointing", AllowDefault = true)] string inputPathOfRepointing, PowerBiRepointingService repointingService, PowerBiPreprocessService preprocessRepointingService, SourceLanguage sourceLanguage, IMigrationDataService migrationDataService)
        {
            // The nested initializer has no `new`, so it sets properties on the PbiReportPathConf
            // object the context already holds. InputPathOfRepointing may be null, because its
            // import allows a default.
            pbiRepointingContext = new PbiRepointingContext
            {
                PbiReportPathConf = {
                    InputPathOfRepointing = inputPathOfRepointing,
                    InputPath = migrationDataService.InputPath,
                    OutputPath = migrationDataService.OutputPath
                },
                logger = logger,
            };
            repointingCalculator = biRepointingCalculator;
            this.repointingService = repointingService;
            this.preprocessRepointingService = preprocessRepointingService;
            pbiRepointingContext.SourceLanguage = sourceLanguage;
            pbiRepointingContext.PbiMultiDbEnabled = migrationDataService.PbiMultiDb;
            this.migrationDataService = migrationDataService;
        }

        public void PreprocessRepointing()
        {
            // This check fails fast: the message is logged at information level and then thrown,
            // so no context state is changed.
            if (!Directory.Exists(pbiRepointingContext.PbiReportPathConf.InputPath))
            {
                string directoryError = $"Power BI repointing: Directory not found: {pbiRepointingContext.PbiReportPathConf.InputPath}";
                pbiRepointingContext.logger.LogInformation(directoryError);
                throw new DirectoryNotFoundException(directoryError);
            }

            // .pbit files are searched under InputPathOfRepointing, not InputPath. When none are
            // found the method returns silently, leaving ProjectPbitFiles and the output path
            // unset and creating no folder.
            var projectFiles = PbiFileHandler.GetProjectPbitFiles(pbiRepointingContext.PbiReportPathConf.InputPathOfRepointing);
            if (projectFiles.Length == 0)
            {
                return;
            }
            pbiRepointingContext.logger.LogInformation("POWER BI: Starting pre-processing repointing.");

            pbiRepointingContext.ProjectPbitFiles = projectFiles;
            // A configured TemporaryOutputFolder takes precedence. Without one, the folder is
            // InputPath joined with "power_bi_repointing" by PbiFileHandler.PathCombine.
            pbiRepointingContext.PowerBiRepointingOutputPath = pbiRepointingContext.PbiReportPathConf.TemporaryOutputFolder ?? PbiFileHandler.PathCombine(pbiRepointingContext.PbiReportPathConf.InputPath, "power_bi_repointing");
            pbiRepointingContext.PbiReportPathConf = pbiRepointingContext.PbiReportPathConf;
            // The folder is prepared before the preprocess service receives the context, so
            // unpacking has a target.
            PbiFileHandler.DeleteOrCreateDirectory(pbiRepointingContext.PowerBiRepointingOutputPath);

            pbiRepointingContext.logger.LogInformation("POWER BI input directory: " + pbiRepointingContext.PbiReportPathConf.InputPath);
            pbiRepointingContext.logger.LogInformation("POWER BI Output directory: " + pbiRepointingContext.PowerBiRepointingOutputPath);
            // Start preprocessing Power Bi repointing
            preprocessRepointingService.PreprocessRepointing(pbiRepointingContext);

            pbiRepointingContext.logger.LogInformation("POWER BI: Finishing pre-processing repointing.");
        }

        public void RepointPowerBiConnection(string outputPath, ISqlSymbolTable symbolTable, ILogger logger, RenamingDataObject renamingData)
        {
            // Both values are stored before validation, so they stay on the context even if a
            // check below throws.
            pbiRepointingContext.ConversionLogger = logger;
            pbiRepointingContext.CurrentSymbolTable = symbolTable;
            // These exceptions name context fields, not parameters of this method; the outputPath
            // parameter is not what gets checked.
            if (pbiRepointingContext.PbiReportPathConf == null)
            {
                throw new ArgumentNullException(nameof(pbiRepointingContext.PbiReportPathConf), "Path configuration cannot be null.");
            }

            if (string.IsNullOrEmpty(pbiRepointingContext.PbiReportPathConf.OutputPath))
            {
                throw new ArgumentNullException(nameof(pbiRepointingContext.PbiReportPathConf.OutputPath),
                    "OutputPath cannot be null or empty.");
            }

            pbiRepointingContext.ConversionLogger.LogInformation("POWER BI: Starting repointing.");
            
            // Call the main service for repointing
            repointingService.RepointPowerBiConnection(pbiRepointingContext, repointingCalculator, renamingData);    
            
            pbiRepointingContext.ConversionLogger.LogInformation("POWER BI: Finishing repointing.");

            // A failure while promoting is logged rather than rethrown, so a completed repointing
            // is not reported as failed.
            try
            {
                PromotePowerBiOutputIfRequired(pbiRepointingContext.PbiReportPathConf.OutputPath);
            }
            catch (Exception e)
            {
                pbiRepointingContext.ConversionLogger.LogError(e, "Error promoting Power BI output to artifacts.");
            }
        }


        /// <summary>
        /// Copies SnowConvert's "repointing_output" folder into the artifacts area. It returns
        /// without copying when there is no artifacts path, no source folder, no usable
        /// destination, or a destination that overlaps the source.
        /// </summary>
        private void PromotePowerBiOutputIfRequired(string snowConvertOutputPath)
        {
            // If migrationDataService is null, artifactsPath is null and the method returns early.
            // That is why the later unguarded use of migrationDataService cannot be reached with
            // null.
            var artifactsPath = migrationDataService?.ArtifactsPath;
            var repointingOutputFolder = Path.Combine(snowConvertOutputPath, "repointing_output");

            if (string.IsNullOrEmpty(artifactsPath) || !Directory.Exists(repointingOutputFolder))
                return;

            // An empty result is treated as a missing session timestamp, as the warning below
            // states.
            var destinationRoot = GetArtifactsPromotionPath(artifactsPath, migrationDataService.SessionTimestamp);
            if (string.IsNullOrEmpty(destinationRoot))
            {
                pbiRepointingContext.ConversionLogger?.LogWarning(
                    "Skipping Power BI artifacts promotion: session timestamp unavailable.");
                return;
            }

            if (!CommonUtils.IsValidPromotionDestination(repointingOutputFolder, destinationRoot))
            {
                pbiRepointingContext.ConversionLogger?.LogWarning(
                    "Skipping Power BI artifacts promotion: destination overlaps source.");
                return;
            }

            CommonUtils.CopyDirectoryTree(repointingOutputFolder, destinationRoot);
        }

        /// <summary>
        /// A thin wrapper that fixes the folder name to "repointing_output", matching the source
        /// folder name used in PromotePowerBiOutputIfRequired.
        /// </summary>
        internal static string GetArtifactsPromotionPath(string artifactsPath, string sessionTimestamp)
        {
            return CommonUtils.GetArtifactsPromotionPath(artifactsPath, "repointing_output", sessionTimestamp);
        }
    }
}
