/*
 * Makes sure the Snowflake server link, warehouse, per-database and role parameters exist both in
 * the DataModelSchema's model.expressions and in the UnappliedChanges JSON under temp_data. The
 * unapplied-changes side is handled first: an existing file only gains missing parameters, while a
 * new file also receives copies of the model's M queries. Both sides add parameters in the same
 * order: server link, warehouse, one per database from the resolver, then role. Names are matched
 * case-insensitively, and each side takes its parameter casing from names already present on the
 * other side. The resolver is shared state and is reset by the single-argument entry point.
 */
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// This class is used to generate the unapplied changes file
    /// </summary>
    public class UnappliedChangesFileGenerator
    {
        /// <summary>
        /// Singleton instance of the UnappliedChangesFileGenerator
        /// </summary>
        /// <remarks>
        /// This instance is thread-safe and lazy-initialized.
        /// </remarks>
        public static UnappliedChangesFileGenerator Instance => LazyInstance.Value;

        /// <summary>
        /// Shared singleton that supplies the JSON templates for parameters written into the data
        /// model.
        /// </summary>
        private readonly PbiDataModelSchemaParameterTemplateGenerator dataModelParamTemplate = PbiDataModelSchemaParameterTemplateGenerator.Instance;

        /// <summary>
        /// Shared singleton that supplies the JSON templates for parameters written into the
        /// UnappliedChanges file.
        /// </summary>
        private readonly PbiUnappliedChangesParameterTemplateGenerator unappliedChangesTemplate = PbiUnappliedChangesParameterTemplateGenerator.Instance;

        /// <summary>
        /// Lazy initialization for the instance
        /// </summary>
        private static readonly Lazy<UnappliedChangesFileGenerator> LazyInstance = new(() =>
        {
            // Built on first access through Instance and reused afterwards.
            return new UnappliedChangesFileGenerator();
        });

        /// <summary>
        /// Generate the parameter templates for UnappliedChanges and DataModelSchema
        /// </summary>
        public void GenerateUnappliedChangesAndDataModelSchemaParams(PbitElementInfo parsedDataModelSchema, string symbolTableLanguage)
        {
            // The resolver is a process-wide singleton, so it is cleared before use. That way
            // databases collected by an earlier call do not leak into this run's parameters.
            var databaseParameterResolver = PbiDatabaseParameterResolver.Instance;
            databaseParameterResolver.Reset();
            // No database names are supplied here, so the resolver alone decides which database
            // parameters GetAllDatabaseParameters reports.
            databaseParameterResolver.CollectDatabases(Array.Empty<string>());

            GenerateUnappliedChangesAndDataModelSchemaParams(parsedDataModelSchema, symbolTableLanguage, databaseParameterResolver);
        }

        /// <summary>
        /// Generate the parameter templates for UnappliedChanges and DataModelSchema with a pre-built resolver
        /// </summary>
        public void GenerateUnappliedChangesAndDataModelSchemaParams(
            PbitElementInfo parsedDataModelSchema,
            string symbolTableLanguage,
            PbiDatabaseParameterResolver databaseParameterResolver)
        {
            // An empty expressions array is created when it is absent, so the parameter additions
            // below have a list to append to.
            if (parsedDataModelSchema.ParsedDocument["model"]?["expressions"] == null)
            {
                parsedDataModelSchema.ParsedDocument["model"]["expressions"] = new JsonArray();
            }

            var dataModelExpressions = parsedDataModelSchema.ParsedDocument["model"]?["expressions"]?.AsArray();

            // The UnappliedChanges path is built under temp_data, the same folder the PBIT
            // contents are extracted into.
            var fullOutputPath = parsedDataModelSchema.TemporaryPath;
            var unappliedChangesFilepath = PbiFileHandler.PathCombine(fullOutputPath, "temp_data", "UnappliedChanges");

            // These names are read before the UnappliedChanges file is built, so that file's
            // parameters can adopt the data model's existing casing. The set is then extended by
            // each data model addition below.
            var dataModelNames = GetExistingNames(dataModelExpressions);
            // The returned set holds every name in the unapplied changes list after its additions
            // and copies. It serves as the canonical casing for the data model parameters.
            var canonicalParameterNames = GenerateUnappliedChangesFile(
                parsedDataModelSchema,
                fullOutputPath,
                unappliedChangesFilepath,
                symbolTableLanguage,
                databaseParameterResolver,
                dataModelNames);

            // Example: if UnappliedChanges holds "sf_server_link", the data model entry is added
            // as "sf_server_link". If the model already has any casing of that name, nothing is
            // added.
            AddParameterIfMissing(
                dataModelExpressions,
                dataModelNames,
                dataModelParamTemplate.GenerateParameterForDataModelSchemaServerLink(),
                canonicalParameterNames);
            AddParameterIfMissing(
                dataModelExpressions,
                dataModelNames,
                dataModelParamTemplate.GenerateParameterForDataModelSchemaWarehouseName(),
                canonicalParameterNames);

            // Database parameters are added in the order the resolver returns them, matching the
            // order used in the UnappliedChanges file.
            foreach (var (sourceDbName, parameterName) in databaseParameterResolver.GetAllDatabaseParameters())
            {
                AddParameterIfMissing(
                    dataModelExpressions,
                    dataModelNames,
                    dataModelParamTemplate.GenerateParameterForDataModelSchemaDBName(parameterName, sourceDbName),
                    canonicalParameterNames);
            }

            AddParameterIfMissing(
                dataModelExpressions,
                dataModelNames,
                dataModelParamTemplate.GenerateParameterForDataModelSchemaRole(),
                canonicalParameterNames);
        }

        // ---------------------------------------------------------------
        // UnappliedChanges generation
        // ---------------------------------------------------------------

        private HashSet<string> GenerateUnappliedChangesFile(
            PbitElementInfo parsedDataModelSchema,
            string fullOutputPath,
            string unappliedChangesFilepath,
            string symbolTableLanguage,
            PbiDatabaseParameterResolver databaseParameterResolver,
            ISet<string> existingDataModelNames)
        {
            // With a pre-existing file, only missing parameters are added. Its queries are left
            // untouched and nothing is copied from the data model.
            if (PbiFileHandler.DoesFileExist(unappliedChangesFilepath))
            {
                var unappliedChangesFileJson = JsonNode.Parse(PbiFileHandler.ReadAllTextFromFileWithUnicode(unappliedChangesFilepath));
                // If the file has no "queries" array, the list is null, each AddParameterIfMissing
                // call returns early, and the parsed file is written back unchanged.
                var unappliedChangesList = unappliedChangesFileJson?["queries"]?.AsArray();
                var unappliedChangesNames = GetExistingNames(unappliedChangesList);

                AddParameterIfMissing(
                    unappliedChangesList,
                    unappliedChangesNames,
                    unappliedChangesTemplate.GenerateParameterForUnappliedChangesServerLink(),
                    existingDataModelNames);
                AddParameterIfMissing(
                    unappliedChangesList,
                    unappliedChangesNames,
                    unappliedChangesTemplate.GenerateParameterForUnappliedChangesWarehouseName(),
                    existingDataModelNames);
                // One database parameter per resolver entry, each carrying its source database
                // name in the template's description and lineage tag.
                foreach (var (sourceDbName, parameterName) in databaseParameterResolver.GetAllDatabaseParameters())
                {
                    AddParameterIfMissing(
                        unappliedChangesList,
                        unappliedChangesNames,
                        unappliedChangesTemplate.GenerateParameterForUnappliedChangesDbName(parameterName, sourceDbName),
                        existingDataModelNames);
                }
                AddParameterIfMissing(
                    unappliedChangesList,
                    unappliedChangesNames,
                    unappliedChangesTemplate.GenerateParameterForUnappliedChangesRole(),
                    existingDataModelNames);

                // The whole parsed document is written back, so any other content of the existing
                // file is kept alongside the added parameters.
                PbiFileHandler.WritePreExistingUnappliedChangesFile(fullOutputPath, unappliedChangesFileJson!, "temp_data", "UnappliedChanges");

                return unappliedChangesNames;
            }

            // No pre-existing file — build a new UnappliedChangesFile
            var unappliedChangesFileJsonNew = new JsonObject
            {
                { "version", JsonValue.Create("1.0") },
                { "conceptualSchemaSettings", new JsonObject() },
                { "queries", new JsonArray() },
            };

            // Starts from an empty queries array, so the name set begins empty and every parameter
            // below is added.
            var unappliedChangesListNew = unappliedChangesFileJsonNew["queries"]?.AsArray();
            var unappliedChangesNamesNew = GetExistingNames(unappliedChangesListNew);

            AddParameterIfMissing(
                unappliedChangesListNew,
                unappliedChangesNamesNew,
                unappliedChangesTemplate.GenerateParameterForUnappliedChangesServerLink(),
                existingDataModelNames);
            AddParameterIfMissing(
                unappliedChangesListNew,
                unappliedChangesNamesNew,
                unappliedChangesTemplate.GenerateParameterForUnappliedChangesWarehouseName(),
                existingDataModelNames);
            foreach (var (sourceDbName, parameterName) in databaseParameterResolver.GetAllDatabaseParameters())
            {
                AddParameterIfMissing(
                    unappliedChangesListNew,
                    unappliedChangesNamesNew,
                    unappliedChangesTemplate.GenerateParameterForUnappliedChangesDbName(parameterName, sourceDbName),
                    existingDataModelNames);
            }
            AddParameterIfMissing(
                unappliedChangesListNew,
                unappliedChangesNamesNew,
                unappliedChangesTemplate.GenerateParameterForUnappliedChangesRole(),
                existingDataModelNames);

            // Queries are copied after the parameters are added, so a model query whose name
            // matches a parameter (ignoring case) is skipped by AddUnappliedQuery.
            CopyRewrittenQueriesFromDataModel(parsedDataModelSchema.ParsedDocument, unappliedChangesListNew, unappliedChangesNamesNew);
            PbiFileHandler.WriteNewFileUnappliedChangesFileName(fullOutputPath, unappliedChangesFileJsonNew, "temp_data", "UnappliedChanges");

            return unappliedChangesNamesNew;
        }

        private void CopyRewrittenQueriesFromDataModel(
            JsonNode dataModel,
            JsonArray? unappliedChangesList,
            ISet<string> existingUnappliedNames)
        {
            // Without a target list there is nowhere to copy to, so nothing happens.
            if (unappliedChangesList == null)
            {
                return;
            }

            var model = dataModel["model"];

            // Queries are stored in model.expressions and inside each
            // model.tables[].partitions[].source.expression.
            CopyExpressionQueries(model?["expressions"]?.AsArray(), unappliedChangesList, existingUnappliedNames);
            // Shared expressions are copied before table queries, so a table whose name matches an
            // expression name is not added a second time.
            CopyTableQueries(model?["tables"]?.AsArray(), unappliedChangesList, existingUnappliedNames);
        }

        private void CopyExpressionQueries(
            JsonArray? expressions,
            JsonArray unappliedChangesList,
            ISet<string> existingUnappliedNames)
        {
            if (expressions == null)
            {
                return;
            }

            foreach (var expression in expressions)
            {
                var queryName = expression?["name"]?.ToString();
                // The M text may be stored as a single string or as an array of lines; arrays are
                // joined with "\n" before checking and re-splitting.
                var mText = TblSafeMQueryReader.GetMQueryText(expression?["expression"], "\n");

                if (queryName == null || ShouldSkipCopiedQuery(queryName, mText, isHidden: false))
                {
                    continue;
                }

                AddUnappliedQuery(unappliedChangesList, existingUnappliedNames, queryName, mText);
            }
        }

        private void CopyTableQueries(
            JsonArray? tables,
            JsonArray unappliedChangesList,
            ISet<string> existingUnappliedNames)
        {
            if (tables == null)
            {
                return;
            }

            foreach (var table in tables)
            {
                var tableName = table?["name"]?.ToString();
                // A table without an isHidden flag is treated as visible.
                var isHidden = table?["isHidden"]?.GetValue<bool>() ?? false;

                var partitions = table?["partitions"]?.AsArray();
                var mQuery = string.Empty;

                if (partitions != null && partitions.Count > 0)
                {
                    // Only the first partition's source expression is taken as the table's query;
                    // any further partitions are ignored.
                    mQuery = TblSafeMQueryReader.GetMQueryText(partitions[0]?["source"]?["expression"], "\n");
                }

                // A table is skipped if it has no name, or if ShouldSkipCopiedQuery rejects it.
                if (tableName == null || ShouldSkipCopiedQuery(tableName, mQuery, isHidden))
                {
                    continue;
                }

                AddUnappliedQuery(unappliedChangesList, existingUnappliedNames, tableName, mQuery);
            }
        }

        private static bool ShouldSkipCopiedQuery(string name, string mText, bool isHidden)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(mText))
            {
                return true;
            }

            if (isHidden ||
                name.StartsWith("DateTableTemplate_", StringComparison.OrdinalIgnoreCase) ||
                name.StartsWith("LocalDateTable_", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // M parameters are already relocated by the parameter template steps.
            return mText.Contains("IsParameterQuery=true", StringComparison.Ordinal);
        }

        private static void AddUnappliedQuery(
            JsonArray unappliedChangesList,
            ISet<string> existingUnappliedNames,
            string name,
            string mText)
        {
            // The name set is case-insensitive, so "Sales" is not added when "SALES" is already
            // present. The first entry of a name wins.
            if (!existingUnappliedNames.Add(name))
            {
                // A pre-existing unapplied change of the same name takes precedence.
                return;
            }

            var textArray = new JsonArray();
            // Each line becomes one JSON string. For example, "a\r\nb\n" becomes ["a", "b", ""],
            // where the trailing newline yields a final empty element.
            foreach (var line in mText.Split(["\r\n", "\n"], StringSplitOptions.None))
            {
                textArray.Add(JsonValue.Create(line));
            }

            // Copied queries carry only a name and text lines, unlike the fuller parameter
            // templates.
            unappliedChangesList.Add(new JsonObject
            {
                ["name"] = name,
                ["text"] = textArray
            });
        }

        // ---------------------------------------------------------------
        // Shared helpers
        // ---------------------------------------------------------------

        private static HashSet<string> GetExistingNames(JsonArray? entries)
        {
            if (entries != null)
            {
                // Entries without a name, or with an empty one, are left out, and duplicates
                // collapse because the comparison ignores case.
                return new HashSet<string>(
                    entries
                        .Select(entry => entry?["name"]?.ToString())
                        .Where(name => !string.IsNullOrEmpty(name)),
                    StringComparer.OrdinalIgnoreCase);
            }

            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        private static void AddParameterIfMissing(
            JsonArray? entries,
            ISet<string> existingNames,
            string parameterTemplate,
            IEnumerable<string>? canonicalNames = null)
        {
            if (entries == null)
            {
                return;
            }

            // The template is parsed into a fresh node for each call, so the node added to the
            // list is never shared with another entry.
            var parameter = JsonNode.Parse(parameterTemplate);
            var parameterName = parameter?["name"]?.ToString();
            // If a name from the other file matches ignoring case, that spelling replaces the
            // template name. For example, template "SF_ROLE" with canonical "Sf_Role" is written
            // as "Sf_Role".
            var canonicalName = canonicalNames?.FirstOrDefault(name =>
                name.Equals(parameterName, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(canonicalName))
            {
                parameter!["name"] = canonicalName;
                parameterName = canonicalName;
            }

            // Adding to existingNames both tests for and records the name, so repeated calls with
            // the same template add it only once.
            if (string.IsNullOrEmpty(parameterName) || !existingNames.Add(parameterName))
            {
                return;
            }

            entries.Add(parameter);
        }
    }
}
