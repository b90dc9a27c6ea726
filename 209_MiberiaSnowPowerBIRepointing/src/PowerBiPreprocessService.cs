/*
 * Extracts embedded SQL from each .pbit file collected by the orchestrator. Each file is unpacked
 * into the repointing output folder. The data model schema is then parsed, and its "tables" and
 * "expressions" arrays are stored on the shared context. The extractor pulls query information
 * from those arrays, the reader factory turns it into connector patterns, and the writer saves the
 * SQL under InputPath/power_bi_sql_queries. Errors are logged per file, so one failing file does
 * not stop the rest.
 */
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.Json.Nodes;
using System;
using System.IO;

namespace Miberia.Snow.PowerBIRepointing

{
    [Export(typeof(PowerBiPreprocessService))]
    public class PowerBiPreprocessService
    {
        /// <summary>
        /// Injected through MEF; it is the only imported dependency, while the other helpers are
        /// singletons.
        /// </summary>
        internal readonly QueryReaderFactory ReaderFactory;
        private EmbeddedQueryExtractor EmbeddedQueryExtractorService = EmbeddedQueryExtractor.Instance;
        private PbiFileDecompressor DecompressFileService = PbiFileDecompressor.Instance;
        /// <summary>
        /// An expression-bodied property, so Instance is read again on every access instead of
        /// being cached.
        /// </summary>
        private EmbeddedQueryWriter EmbeddedQueryWriter => EmbeddedQueryWriter.Instance;

        [ImportingConstructor]
        public PowerBiPreprocessService([Import(typeof(QueryReaderFactory))] QueryReaderFactory readerFactory)
        {
            ReaderFactory = readerFactory;
        }

        public void PreprocessRepointing(PbiRepointingContext pbiRepointingContext)
        {
            // ProjectPbitFiles is set by the orchestrator before this call. Files are processed in
            // array order.
            foreach (var currentPbitFilePath in pbiRepointingContext.ProjectPbitFiles)
            {
                // The try sits inside the loop, so an exception skips only the current file.
                try
                {
                    PreProcessEachSinglePbitFile(currentPbitFilePath, pbiRepointingContext);
                }
                catch (Exception ex)
                {
                    pbiRepointingContext.logger.LogError(
                        ex, $"Error preprocessing pbit file {currentPbitFilePath}: {ex.Message}");
                }
            }
        }

        private void PreProcessEachSinglePbitFile(string currentPbitFilePath, PbiRepointingContext pbiRepointingContext)
        {
            // Besides the internal path, this call returns the schema file path through an out
            // parameter, which the existence check below depends on.
            var internalPath = DecompressFileService.DecompressInternalFilesFromPbitFile(
                currentPbitFilePath, 
                pbiRepointingContext.PowerBiRepointingOutputPath, 
                out var dataModelSchemaPath);
            // The queries folder is created before the schema check, so it exists even for files
            // that have no schema.
            var pbiQueriesOutputDirectory = PbiFileHandler.PathCombine(pbiRepointingContext.PbiReportPathConf.InputPath, "power_bi_sql_queries");
            PbiFileHandler.CreateDirectoryIfItDoesNotExist(pbiQueriesOutputDirectory);
            // A .pbit without a data model schema is skipped silently, with nothing logged.
            if (!File.Exists(dataModelSchemaPath))
                return;

            try
            {
                // read the contents of the Data Model Schema json file
                var relativePbitPath = PbiFileHandler.GetRelativePathFromFile(pbiRepointingContext.PbiReportPathConf.InputPathOfRepointing, currentPbitFilePath);
                // The path stays relative to InputPathOfRepointing, which keys both the saved
                // schema and the written SQL to the same file.
                var dataModelSchemaContentParsed =
                            EmbeddedQueryExtractorService.SaveAllParsedDataModelSchema(relativePbitPath, dataModelSchemaPath, internalPath, pbiRepointingContext);
                // The null-conditional chain gives null when "model" or "tables" is missing.
                // AsArray still throws if the node is not a JSON array, and that is logged by the
                // catch below.
                var tablesAsJsonArray = dataModelSchemaContentParsed?["model"]?["tables"]?.AsArray();
                var tableExpressionsAsJsonArray = dataModelSchemaContentParsed?["model"]?["expressions"]?.AsArray();
                // These fields are overwritten for each file, so after the loop they hold only the
                // last file's arrays.
                pbiRepointingContext.CurrentTables = tablesAsJsonArray;
                pbiRepointingContext.CurrentTablesInExpressions = tableExpressionsAsJsonArray;
                // Pre processes Tables objects
                PreProcessTablesInReport(relativePbitPath, pbiRepointingContext, tablesAsJsonArray
                    , pbiQueriesOutputDirectory);

                // Pre process expressions objects that are found
                PreProcessTableExpressionsInReport(relativePbitPath, pbiRepointingContext, tableExpressionsAsJsonArray
                    , pbiQueriesOutputDirectory);
            }
            catch (Exception ex)
            {
                pbiRepointingContext.logger.LogError(ex, "Error while processing the data objects or \"tables\" in the DataModelSchema. Error message: " + ex.Message);
            }
        }

        /// <summary>
        /// The extractor receives only the context, so it depends on CurrentTablesInExpressions
        /// having been set for this file beforehand; the array argument is used only for the null
        /// check.
        /// </summary>
        private void PreProcessTableExpressionsInReport(string relativePbitPath,
            PbiRepointingContext pbiRepointingContext,
            JsonArray tablesInExpressions,
            string inputPathForSqlQueries)
        {
            if (tablesInExpressions != null)
            {
                var queryInfoResult = EmbeddedQueryExtractorService.ExtractDataModelSchemaExpressionsSqlQueries(pbiRepointingContext);
                SaveEmbeddedSql(relativePbitPath, queryInfoResult, inputPathForSqlQueries, pbiRepointingContext);
            }
            else
            {
                pbiRepointingContext.logger.LogInformation("No data object entities expressions found while preprocessing the object: expressions.");
            }
        }

        /// <summary>
        /// Mirrors the expressions path: the array only decides whether extraction runs, while the
        /// extractor itself reads the context.
        /// </summary>
        private void PreProcessTablesInReport(string relativePbitPath,
            PbiRepointingContext pbiRepointingContext,
            JsonArray tables,
            string inputPathForSqlQueries)
        {
           
            if (tables != null)
            {
                var queryInfoResult =
                    EmbeddedQueryExtractorService.ExtractDataModelSchemaSqlQueries(pbiRepointingContext);
                SaveEmbeddedSql(relativePbitPath, queryInfoResult, inputPathForSqlQueries, pbiRepointingContext);
            }
            else
            {
                pbiRepointingContext.logger.LogInformation("No data object entities found while preprocessing the object: tables.");
            }
        }
        /// <summary>
        /// Each tuple pairs a string with a JsonArray from the extractor. These are converted into
        /// connector patterns, and their SQL is written into the shared queries folder under the
        /// file's relative path.
        /// </summary>
        private void SaveEmbeddedSql(string relativePbitPath, List<(string, JsonArray)> queryInfoResult, string inputPathForSqlQueries,
            PbiRepointingContext pbiRepointingContext)
        {
            var connectorPatterns = ReaderFactory.ReadConnectorPatterns(queryInfoResult, pbiRepointingContext, relativePbitPath);
            this.EmbeddedQueryWriter.WriteExtractedSqlOnInputFolder(relativePbitPath, inputPathForSqlQueries, connectorPatterns);
        }
    }
}
