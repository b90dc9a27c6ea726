/*
 * Writes the SQL setup scripts for the converted project's configuration area under an output
 * folder, split into tables, functions and procedures. Almost every script is copied unchanged
 * from a resource embedded in the assembly. The control-variables table is the exception: it is
 * assembled in code from EtlVariableTableGenerator output plus a comment header.
 * GenerateConfigurationFiles runs the batch in a fixed order and wraps any failure in one
 * InvalidOperationException, while the Excel source function is written only through its own
 * public method. Each writer builds and creates its own target folder, so none relies on another
 * having run first.
 */
using System.ComponentModel.Composition;
using System.IO;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services
{
    public abstract class EtlConfigurationFilesWriterService : IEtlConfigurationFilesWriterService
    {
        /// <summary>
        /// Names a subfolder inside etl_configuration; the scripts land in
        /// etl_configuration/tables, /functions and /procedures.
        /// </summary>
        protected const string TablesSubdirectoryName = "tables";
        protected const string ConfigurationDirectoryName = "etl_configuration";
        private const string ControlVariablesFileName = "control_variables_table.sql";
        /// <summary>
        /// Every path join, directory creation and file write goes through this service rather than
        /// System.IO directly; only reading the embedded resource bypasses it.
        /// </summary>
        protected readonly FileSystem.IFileSystemService fileSystemService;
        protected const string FunctionsSubdirectoryName = "functions";
        protected const string ProceduresSubdirectoryName = "procedures";
        protected const string ScriptsSubdirectoryName = "scripts";
        /// <summary>
        /// Each resource-backed file name here must exactly match an embedded resource in the
        /// EtlConfigurationAssets folder, because the resource name is built from it.
        /// </summary>
        private const string GetControlVariableUdfFileName = "GetControlVariableUDF.sql";
        private const string BuildDbtVarsJsonUdfFileName = "BuildDbtVarsJsonUDF.sql";
        private const string UpdateControlVariableProcedureFileName = "UpdateControlVariable.sql";
        private const string InsertControlVariableProcedureFileName = "InsertControlVariable.sql";
        private const string ClearVariablesProcedureFileName = "ClearVariables.sql";
        private const string InitVariablesFromConfigProcedureFileName = "InitVariablesFromConfig.sql";
        private const string LoadParameterFileProcedureFileName = "LoadParameterFile.sql";
        private const string ApplyInheritedVariablesProcedureFileName = "ApplyInheritedVariables.sql";
        private const string StageParentVariableHandoffProcedureFileName = "StageParentVariableHandoff.sql";
        private const string ApplyParentVariableHandoffProcedureFileName = "ApplyParentVariableHandoff.sql";
        private const string ResolveVariablePlaceholdersUdfFileName = "ResolveVariablePlaceholders.sql";
        private const string GetRunParameterFileUdfFileName = "GetRunParameterFile.sql";
        private const string GetRunScopePrefixUdfFileName = "GetRunScopePrefix.sql";
        private const string GetRunIdUdfFileName = "GetRunId.sql";
        private const string SetRunContextProcedureFileName = "SetRunContext.sql";
        private const string RunContextTableFileName = "run_context_table.sql";
        private const string ExcelSourceUdfFileName = "EXCEL_SOURCE_UDF.sql";
        private const string AssetFolder = "EtlConfigurationAssets";

        [ImportingConstructor]
        public EtlConfigurationFilesWriterService(FileSystem.IFileSystemService fileSystemService)
        {
            this.fileSystemService = fileSystemService;
        }

        /// <summary>
        /// Virtual, so a derived writer can add or replace scripts. The calls run one after
        /// another, and the first exception stops the rest, leaving files already written on disk.
        /// </summary>
        public virtual void GenerateConfigurationFiles(string outputPath)
        {
            try
            {
                // Both table scripts go to etl_configuration/tables.
                GenerateControlVariablesTableFile(outputPath);
                GenerateRunContextTableFile(outputPath);

                // Function scripts, each written to etl_configuration/functions.
                GenerateGetControlVariableUdfFile(outputPath);
                GenerateBuildDbtVarsJsonUdfFile(outputPath);
                GenerateGetRunScopePrefixUdfFile(outputPath);
                GenerateGetRunIdUdfFile(outputPath);
                GenerateGetRunParameterFileUdfFile(outputPath);

                // Procedure scripts, written to etl_configuration/procedures; the last call in the
                // list writes a function instead.
                GenerateSetRunContextProcedureFile(outputPath);
                GenerateUpdateControlVariableProcedureFile(outputPath);
                GenerateInsertControlVariableProcedureFile(outputPath);
                GenerateClearVariablesProcedureFile(outputPath);
                GenerateInitVariablesFromConfigProcedureFile(outputPath);
                GenerateLoadParameterFileProcedureFile(outputPath);
                GenerateApplyInheritedVariablesProcedureFile(outputPath);
                GenerateStageParentVariableHandoffProcedureFile(outputPath);
                GenerateApplyParentVariableHandoffProcedureFile(outputPath);
                GenerateResolveVariablePlaceholdersUdfFile(outputPath);
            }
            catch (Exception ex)
            {
                // The inner message is copied into the new one and the exception is kept as
                // InnerException. A missing embedded resource also surfaces here, because the
                // StreamReader constructor rejects the null stream.
                throw new InvalidOperationException($"Failed to write ETL configuration files: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Copies one embedded text resource to outPath/fileName. The resource is looked up in the
        /// assembly of the runtime type, so a subclass from another assembly would search that
        /// assembly instead.
        /// </summary>
        protected void GenerateFileFromEmbeddedResource(string fileName, string outPath, string assetFolder)
        {
            // Example: fileName "GetRunId.sql" with folder "EtlConfigurationAssets" gives
            // "Snowflake.SnowConvert.EtlToDbt.Services.EtlConfigurationAssets.GetRunId.sql". The
            // lookup is case-sensitive.
            var assetPath = $"Snowflake.SnowConvert.EtlToDbt.Services.{assetFolder}.{fileName}";

            string path = fileSystemService.PathCombine(outPath, fileName);
            // If no resource has that name, the stream is null and the reader throws before the
            // writer is opened, so this method creates no file in that case.
            using (var stream = GetType().Assembly.GetManifestResourceStream(assetPath))
            using (var reader = new StreamReader(stream))
            using (var writer = fileSystemService.CreateFileWriter(path))
            {
                // The whole resource is read into memory and written in one call, with its text
                // passed through unchanged and no substitution.
                writer.Write(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Shared helper for the function scripts: it makes sure etl_configuration/functions exists
        /// under outputPath, then copies the named resource into it.
        /// </summary>
        private void GenerateFunctionFileFromEmbeddedResource(string outputPath, string fileName)
        {
            string functionsPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, FunctionsSubdirectoryName);
            fileSystemService.CreateDirectory(functionsPath);
            GenerateFileFromEmbeddedResource(fileName, functionsPath, AssetFolder);
        }

        /// <summary>
        /// The file text is built fully in memory and written with WriteAllText, so nothing reaches
        /// disk until the generator has returned its SQL.
        /// </summary>
        private void GenerateControlVariablesTableFile(string outputPath)
        {
            var generator = new EtlVariableTableGenerator();
            string content = generator.GenerateVariablesTableSql();
            // Verbatim interpolated string: doubled quotes become single quotes and line breaks
            // are kept as written. The header lines therefore start with "--", and the generated
            // SQL follows after one blank line.
            string fileContent = $@"-- <copyright file=""{ControlVariablesFileName}"" company=""Example Corp"">
--        Copyright (c) 2019-2025 Example Corp. All rights reserved.
-- </copyright>

-- ==========================================================================
-- DESCRIPTION:
--   Generated for ETL conversion
--   This table stores variable values used by all ETL orchestrations
--   Execute this script once before running any orchestration
-- ==========================================================================

{content}";

            // This is the same folder the run-context table uses, so both table scripts end up
            // side by side.
            string tablesPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, TablesSubdirectoryName);
            fileSystemService.CreateDirectory(tablesPath);

            string filePath = fileSystemService.PathCombine(tablesPath, ControlVariablesFileName);
            fileSystemService.WriteAllText(filePath, fileContent);
        }

        private void GenerateRunContextTableFile(string outputPath)
        {
            string tablesPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, TablesSubdirectoryName);
            fileSystemService.CreateDirectory(tablesPath);
            GenerateFileFromEmbeddedResource(RunContextTableFileName, tablesPath, AssetFolder);
        }

        private void GenerateSetRunContextProcedureFile(string outputPath)
        {
            string proceduresPath = fileSystemService.PathCombine(
                outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(SetRunContextProcedureFileName, proceduresPath, AssetFolder);
        }

        private void GenerateGetControlVariableUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, GetControlVariableUdfFileName);
        }

        private void GenerateBuildDbtVarsJsonUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, BuildDbtVarsJsonUdfFileName);
        }

        private void GenerateGetRunScopePrefixUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, GetRunScopePrefixUdfFileName);
        }

        private void GenerateGetRunIdUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, GetRunIdUdfFileName);
        }

        private void GenerateGetRunParameterFileUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, GetRunParameterFileUdfFileName);
        }

        private void GenerateUpdateControlVariableProcedureFile(string outputPath)
        {
            string proceduresPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(UpdateControlVariableProcedureFileName, proceduresPath, AssetFolder);
        }

        private void GenerateInsertControlVariableProcedureFile(string outputPath)
        {
            string proceduresPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(InsertControlVariableProcedureFileName, proceduresPath, AssetFolder);
        }

        private void GenerateClearVariablesProcedureFile(string outputPath)
        {
            string proceduresPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(ClearVariablesProcedureFileName, proceduresPath, AssetFolder);
        }

        private void GenerateInitVariablesFromConfigProcedureFile(string outputPath)
        {
            string proceduresPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(InitVariablesFromConfigProcedureFileName, proceduresPath, AssetFolder);
        }

        /// <summary>
        /// These four procedure writers delegate to GenerateProcedureFile, which performs the same
        /// three steps the writers above spell out inline.
        /// </summary>
        private void GenerateLoadParameterFileProcedureFile(string outputPath)
        {
            GenerateProcedureFile(outputPath, LoadParameterFileProcedureFileName);
        }

        private void GenerateApplyInheritedVariablesProcedureFile(string outputPath)
        {
            GenerateProcedureFile(outputPath, ApplyInheritedVariablesProcedureFileName);
        }

        private void GenerateStageParentVariableHandoffProcedureFile(string outputPath)
        {
            GenerateProcedureFile(outputPath, StageParentVariableHandoffProcedureFileName);
        }

        private void GenerateApplyParentVariableHandoffProcedureFile(string outputPath)
        {
            GenerateProcedureFile(outputPath, ApplyParentVariableHandoffProcedureFileName);
        }

        /// <summary>
        /// Makes sure etl_configuration/procedures exists under outputPath, then copies the named
        /// resource there.
        /// </summary>
        private void GenerateProcedureFile(string outputPath, string fileName)
        {
            string proceduresPath = fileSystemService.PathCombine(outputPath, EtlConfigurationOutputPaths.ConfigurationDirectoryName, ProceduresSubdirectoryName);
            fileSystemService.CreateDirectory(proceduresPath);
            GenerateFileFromEmbeddedResource(fileName, proceduresPath, AssetFolder);
        }

        /// <summary>
        /// Public and not called by GenerateConfigurationFiles, so the Excel source function is
        /// written only on request. Failures here are also not wrapped in
        /// InvalidOperationException.
        /// </summary>
        public void GenerateExcelSourceUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, ExcelSourceUdfFileName);
        }

        /// <summary>
        /// Although called among the procedures in GenerateConfigurationFiles, this writes its
        /// script to the functions folder.
        /// </summary>
        private void GenerateResolveVariablePlaceholdersUdfFile(string outputPath)
        {
            GenerateFunctionFileFromEmbeddedResource(outputPath, ResolveVariablePlaceholdersUdfFileName);
        }
    }
}
