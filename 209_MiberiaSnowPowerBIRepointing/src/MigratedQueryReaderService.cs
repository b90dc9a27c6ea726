/*
 * Turns one table's migrated SQL file into an M string literal. The file is looked up under the
 * output path's power_bi_sql_queries folder and wrapped in double quotes, with its inner quotes
 * doubled. The DynamicSqlProcessor then puts back the parameter expressions and concatenation
 * operands recorded on the context under the pbit/table bindings key. If the file or the parameter
 * bindings are missing, the result is the empty M literal "".
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;

namespace Miberia.Snow.PowerBIRepointing
{
    [Export(typeof(IMigratedQueryReaderService))]
    public class MigratedQueryReaderService : IMigratedQueryReaderService
    {
        private readonly IDynamicSqlProcessor dynamicSqlProcessor;

        [ImportingConstructor]
        public MigratedQueryReaderService(IDynamicSqlProcessor dynamicSqlProcessor)
        {
            this.dynamicSqlProcessor = dynamicSqlProcessor ?? throw new ArgumentNullException(nameof(dynamicSqlProcessor));
        }

        public string GetMigratedSqlQueries(MigratedQueryRequest request)
        {
            const string default_cs_literal = "\"\"";
            var inputPathForSqlQueries = PbiFileHandler.PathCombine(request.OutputPath, "power_bi_sql_queries");
            var tableName = request.Table["name"]?.ToString() ?? "_NO_NAME_";
            var pbit = request.ParsedDataModelSchema.InputFileName;
            var initialFilePath = PbiFileHandler.GetExtractedSqlFileNamePath(pbit, inputPathForSqlQueries, tableName);
            // This same key selects both the DynamicSqlBindings and the ConcatenationBindings
            // entries for this table.
            var bindingsKey = PbiRepointingContext.BuildBindingsKey(pbit, tableName);

            request.PbiRepointingContext.DynamicSqlBindings.TryGetValue(bindingsKey, out var paramsDict);
            // Both the file and a bindings entry are required; an entry holding an empty
            // dictionary still passes this check.
            if (!PbiFileHandler.DoesFileExist(initialFilePath) || paramsDict == null)
            {
                return default_cs_literal;
            }

            var migratedClearTextSql = ReadExtractedQuery(initialFilePath);
            // Strips any mix of trailing newlines, spaces and semicolons, e.g. "SELECT 1;\n"
            // becomes "SELECT 1"; a carriage return is not trimmed.
            migratedClearTextSql = migratedClearTextSql.TrimEnd('\n', ' ', ';');
            // Double inner quotes: this becomes a literal embedded in the m-expression.
            migratedClearTextSql = "\"" + migratedClearTextSql.Replace("\"", "\"\"") + "\"";
            migratedClearTextSql = dynamicSqlProcessor.ReinsertParamsInCode(migratedClearTextSql, paramsDict);
            migratedClearTextSql = ReinsertConcatenationVars(migratedClearTextSql, bindingsKey, request.PbiRepointingContext);
            return migratedClearTextSql;
        }

        private string ReinsertConcatenationVars(string migratedSql, string bindingsKey, PbiRepointingContext context)
        {
            // A missing or empty concatenation mapping returns the SQL unchanged.
            if (context.ConcatenationBindings.TryGetValue(bindingsKey, out var concatMapping) && concatMapping.Count > 0)
            {
                return dynamicSqlProcessor.ReinsertConcatenationVarsInCode(migratedSql, concatMapping);
            }

            return migratedSql;
        }

        private string ReadExtractedQuery(string filePath)
        {
            // Removes any leading U+FEFF characters left in the text, so the quoted literal does
            // not begin with one.
            return File.ReadAllText(filePath, Encoding.UTF8).TrimStart('\uFEFF');
        }
    }
}
