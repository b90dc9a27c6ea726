using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// Migrated-query reader for the artifacts-mode pipeline. The expected migrated
    /// SQL file path is built from the input path and the
    /// <see cref="IOutputFilePathProducer"/> maps it to the output location;
    /// a single File.Exists check is then done on the resolved path.
    /// If the file isn't there, the lookup misses cleanly.
    /// </summary>
    [Export(typeof(MigratedQueryReaderArtifactsModeService))]
    public class MigratedQueryReaderArtifactsModeService : IMigratedQueryReaderService
    {
        private readonly IDynamicSqlProcessor dynamicSqlProcessor;
        private readonly IOutputFilePathProducer outputFilePathProducer;
        private readonly IMigrationDataService migrationDataService;

        [ImportingConstructor]
        public MigratedQueryReaderArtifactsModeService(
            IDynamicSqlProcessor dynamicSqlProcessor,
            IOutputFilePathProducer outputFilePathProducer,
            IMigrationDataService migrationDataService)
        {
            this.dynamicSqlProcessor = dynamicSqlProcessor ?? throw new ArgumentNullException(nameof(dynamicSqlProcessor));
            this.outputFilePathProducer = outputFilePathProducer ?? throw new ArgumentNullException(nameof(outputFilePathProducer));
            this.migrationDataService = migrationDataService ?? throw new ArgumentNullException(nameof(migrationDataService));
        }

        /// <summary>True when artifacts mode is in effect for this run.</summary>
        public bool IsActive => !string.IsNullOrEmpty(migrationDataService.ArtifactsPath);

        /// <summary>
        /// Returns an empty M string literal when the migrated file is missing or the table has no
        /// recorded parameter bindings.
        /// </summary>
        public string GetMigratedSqlQueries(MigratedQueryRequest request)
        {
            const string default_cs_literal = "\"\"";
            var tableName = request.Table["name"]?.ToString() ?? "_NO_NAME_";
            var pbit = request.ParsedDataModelSchema.InputFileName;

            var migratedFilePath = ResolveSqlFilePath(pbit, tableName);
            var bindingsKey = PbiRepointingContext.BuildBindingsKey(pbit, tableName);

            request.PbiRepointingContext.DynamicSqlBindings.TryGetValue(bindingsKey, out var paramsDict);
            // A table with bindings but no migrated file, or a file with no bindings entry, both
            // fall back to the empty literal.
            if (!File.Exists(migratedFilePath) || paramsDict == null)
            {
                return default_cs_literal;
            }

            // The BOM is removed so it doesn't end up inside the generated M string.
            var migratedClearTextSql = File.ReadAllText(migratedFilePath, Encoding.UTF8).TrimStart('\uFEFF');
            // Trailing newlines, spaces and semicolons are stripped so the statement ends cleanly
            // inside the literal.
            migratedClearTextSql = migratedClearTextSql.TrimEnd('\n', ' ', ';');
            // Double inner quotes: this becomes a literal embedded in the m-expression.
            migratedClearTextSql = "\"" + migratedClearTextSql.Replace("\"", "\"\"") + "\"";
            // Parameters go back in first, then concatenation variables; both work on the already
            // quoted and escaped literal.
            migratedClearTextSql = dynamicSqlProcessor.ReinsertParamsInCode(migratedClearTextSql, paramsDict);
            migratedClearTextSql = ReinsertConcatenationVars(migratedClearTextSql, bindingsKey, request.PbiRepointingContext);
            return migratedClearTextSql;
        }

        /// <summary>
        /// Wraps the per-table expected path through the output-path producer.
        /// </summary>
        private string ResolveSqlFilePath(string relativePbitPath, string queryName)
        {
            // InputPath is assumed set whenever this service is used; the folder name must match
            // the one used when the extracted SQL was written.
            var inputPath = Path.Combine(migrationDataService.InputPath!, "power_bi_sql_queries");
            var extractedFilePath = PbiFileHandler.GetExtractedSqlFileNamePath(relativePbitPath, inputPath, queryName);
            // The extracted-file path under the input folder is mapped to the matching
            // migrated-file location.
            return outputFilePathProducer.GetOutputPath(extractedFilePath);
        }

        private string ReinsertConcatenationVars(string migratedSql, string bindingsKey, PbiRepointingContext context)
        {
            // With no concatenation mapping, or an empty one, the SQL passes through unchanged.
            if (context.ConcatenationBindings.TryGetValue(bindingsKey, out var concatMapping) && concatMapping.Count > 0)
            {
                return dynamicSqlProcessor.ReinsertConcatenationVarsInCode(migratedSql, concatMapping);
            }

            return migratedSql;
        }
    }
}
