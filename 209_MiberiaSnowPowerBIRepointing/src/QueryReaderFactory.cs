using System.ComponentModel.Composition;
using System.Text.Json.Nodes;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
    /// <summary>
    /// This class generates a factory responsible for instantiating all readers (concrete implementations of PbiPatternReader) of a greater Object, e.g. of the Object Pbi queries.
    /// </summary>
    [Export(typeof(QueryReaderFactory))]
    public class QueryReaderFactory
    {
        private readonly IDynamicSqlProcessor dynamicSqlProcessor;

        /// <summary>
        /// This annoted method uses the attribute ImportingConstructor that instruct the factory to create an instance of its class
        /// </summary>
        [ImportingConstructor]
        public QueryReaderFactory([ImportMany] IEnumerable<PbiPatternReader> repointingConnectorReaders, IDynamicSqlProcessor dynamicSqlProcessor)
        {
            RepointingConnectorReaders = repointingConnectorReaders ?? throw new ArgumentNullException(nameof(repointingConnectorReaders));
            this.dynamicSqlProcessor = dynamicSqlProcessor
                ?? throw new ArgumentNullException(nameof(dynamicSqlProcessor));
        }

        /// <summary>
        /// Gets the repointing connector readers imported via MEF.
        /// </summary>
        private IEnumerable<PbiPatternReader> RepointingConnectorReaders { get; }

        /// <summary>
        /// The method responsible for generating the reader, receives the source language, e.g. Synapse and the m-query text as parameters.
        /// </summary>
        public MQueryUnit GetConnectorReader(string sourceLanguage, string mQuery)
        {
            foreach (PbiPatternReader connectorReader in RepointingConnectorReaders)
            {
                // The source language is compared case-sensitively with the reader's language
                // name.
                var sourceLanguageCondition = string.Equals(sourceLanguage, connectorReader.ConnectorReaderLanguage.ToString(), StringComparison.InvariantCulture);
                // Every reader parses the query before its language is checked, so each reader's
                // parse runs until one matches.
                var mQueryUnit = connectorReader.ParseQuery(mQuery);

                // An "AzureSynapse" source is also served by the "Transact" reader.
                var isAzureSynapseTransact = sourceLanguage.Equals("AzureSynapse") && connectorReader.ConnectorReaderLanguage.ToString().Equals("Transact");

                // The first reader that both parses the query and matches the language wins, so
                // the order in which readers are imported matters. If none match, null is
                // returned.
                if (mQueryUnit != null && (sourceLanguageCondition | isAzureSynapseTransact))
                {
                    return mQueryUnit;
                }
            }
            return null;
        }

        public List<(string queryName, string query)> ReadConnectorPatterns(
            List<(string queryName, JsonArray queryText)> queryInfoResult,
            PbiRepointingContext pbiRepointingContext,
            string relativePbitPath)
        {
            List<(string queryName, string query)> result = new();

            foreach (var (queryName, queryText) in queryInfoResult)
            {
                var text = string.Join(Environment.NewLine, queryText?.Select(x => x?.ToString()) ?? Array.Empty<string>());

                // Queries that connect to more than one database are left out of the result
                // entirely.
                if (!PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(text))
                {
                    // The first reader that parses the query and yields a query model adds an entry.
                    // Later readers are not tried for that query, so its bindings come from that
                    // first reader.
                    foreach (var pbiRepointingConnectorReader in RepointingConnectorReaders)
                    {
                        var mQueryUnit = pbiRepointingConnectorReader.ParseQuery(text);
                        if (mQueryUnit != null)
                        {
                            // Make the abstract into a concrete
                            var pbiQueryRepointingModel = mQueryUnit.GetRepointingModel() as PbiQueryRepointingModel;
                            if (pbiQueryRepointingModel != null)
                            {
                                // Queries with no name are stored as "_NO_NAME_"; several such
                                // queries in one file share one bindings key.
                                var displayName = queryName ?? "_NO_NAME_";
                                var bindingsKey = PbiRepointingContext.BuildBindingsKey(
                                    relativePbitPath, displayName);

                                var sqlToScan = ResolveSqlFromQueryModel(pbiQueryRepointingModel, bindingsKey, pbiRepointingContext);

                                string queryScenarioFormatted = FormatExtractedSqlQueryToMigrate(sqlToScan);
                                var scenariosFromDynamicQuery = dynamicSqlProcessor.ReplaceParams(queryScenarioFormatted, out string updatedExpressionStr);

                                pbiRepointingContext.DynamicSqlBindings[bindingsKey] = scenariosFromDynamicQuery;
                                result.Add((displayName, updatedExpressionStr));
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the SQL text to scan from the query model. For concatenation queries, extracts
        /// the SQL pieces and builds a placeholder expression; for all other queries, returns the
        /// raw query text directly.
        /// </summary>
        private string ResolveSqlFromQueryModel(
            PbiQueryRepointingModel queryModel,
            string bindingsKey,
            PbiRepointingContext pbiRepointingContext)
        {
            if (!queryModel.IsConcatenationQuery)
            {
                return queryModel.QueryText;
            }

            var bindings = dynamicSqlProcessor.ExtractSqlFromConcatenation(queryModel.QueryText, out var placeholderExpressionStr);
            // The concatenation pieces are stored under the same key as the dynamic SQL bindings,
            // so the two can be paired later.
            pbiRepointingContext.ConcatenationBindings[bindingsKey] = bindings;

            return placeholderExpressionStr;
        }

        private string FormatExtractedSqlQueryToMigrate(string queryScenario)
        {
            // Turns M's "#(lf)" and "#(tab)" escapes back into a real newline and tab before the
            // SQL is scanned.
            return queryScenario.Replace("#(lf)", "\n").Replace("#(tab)", "\t");
        }
    }
}
