/*
 * Parses a Power BI DataModelSchema JSON file, registers it on the shared repointing context, and
 * pulls M query expressions out of the tables that context currently holds.
 * SaveAllParsedDataModelSchema adds the parsed document to ParsedDataModelSchemas, together with
 * its relative pbit path and output folders. The two Extract methods then read CurrentTables and
 * CurrentTablesInExpressions, which must already be filled on the context, and pair each table or
 * expression name with its expression array. A failure on one table is logged, and the loop moves
 * on to the next table.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.PowerBIRepointing
{
    public class EmbeddedQueryExtractor : IEmbeddedQueryExtractor
    {
        /// <summary>
        /// Lazy creates the single shared instance on the first read of Instance, and reuses it
        /// afterwards.
        /// </summary>
        private static readonly System.Lazy<EmbeddedQueryExtractor> LazyInstance = new (() => new EmbeddedQueryExtractor());

        public static EmbeddedQueryExtractor Instance => LazyInstance.Value;

        public JsonNode SaveAllParsedDataModelSchema(string relativePbitPath, string dataModelSchemaPath, string powerBiRepointingFolderInOutput, PbiRepointingContext pbiRepointingContext)
        {
            // Invalid JSON makes JsonNode.Parse throw rather than return null; null comes back
            // only when the file content is the JSON literal null, which is the case the else
            // branch logs.
            var dataModel = JsonNode.Parse(PbiFileHandler.ReadAllTextFromFileWithUnicode(dataModelSchemaPath));
            if (dataModel is not null)
            {
                var baseOutputPath = pbiRepointingContext.PbiReportPathConf.GetBaseOutputPathForEtlAndBiFiles();
                // The ETL folder mirrors the pbit's relative path under the base output path, e.g.
                // base "out" and "reports/a.pbit" give "out/reports/a.pbit".
                var etlFolderPath = System.IO.Path.Combine(baseOutputPath, relativePbitPath);
                var pbiFileInfo = new PbitElementInfo(
                    relativePbitPath,
                    powerBiRepointingFolderInOutput,
                    etlFolderPath,
                    dataModel);
                pbiRepointingContext.ParsedDataModelSchemas.Add(pbiFileInfo);
                return dataModel;
            }
            else
            {
                pbiRepointingContext.logger.LogInformation("Error processing the DataModelSchema from " + dataModelSchemaPath);
                return null;
            }
        }

        public List<(string TableName, JsonArray Expression)> ExtractDataModelSchemaSqlQueries(PbiRepointingContext pbiRepointingContext)
        {
            var list = new List<(string TableName, JsonArray Expression)>();
            foreach (var table in pbiRepointingContext.CurrentTables)
            {
                try
                {
                    // A table with no "partitions" array makes the foreach below throw; the catch
                    // logs it and the loop continues with the next table.
                    var partitions = table?["partitions"]?.AsArray();
                    foreach (var partition in partitions!)
                    {
                        // Only array-valued expressions are kept; a partition whose source
                        // expression is a plain string is skipped.
                        if (partition?["source"]?["expression"] is JsonArray queryArray)
                        {
                            // A table without a "name" property throws here, so that table's
                            // remaining partitions are not collected.
                            list.Add((table["name"].ToString(), queryArray));
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    pbiRepointingContext.logger.LogError(ex, "Error while identifying partitions or expression in the DataModelSchema file.");
                }
            }

            return list;
        }

        public List<(string ExpressionName, JsonArray Expression)> ExtractDataModelSchemaExpressionsSqlQueries(PbiRepointingContext pbiRepointingContext)
        {
            var list = new List<(string ExpressionName, JsonArray Expression)>();
            foreach (var table in pbiRepointingContext.CurrentTablesInExpressions)
            {
                try
                {
                    // The "as" cast gives null for a missing or string-valued expression, so such
                    // entries are left out without any log.
                    var queryArray = table?["expression"] as JsonArray;
                    if (queryArray is not null)
                    {
                        list.Add((table["name"].ToString(), queryArray));
                    }
                }
                catch (System.Exception ex)
                {
                    pbiRepointingContext.logger.LogError(ex, "Error while identifying partitions or expression in the DataModelSchema file.");
                }
            }

            return list;
        }
    }
    
}
