using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
/// <summary>
/// Exported MEF reader for PostgreSQL.Database queries. It tries the embedded SQL forms first and
/// then database/schema/table navigation.
/// </summary>
[Export(typeof(PbiPatternReader))]
public class MLanguagePgPatternReader : PbiPatternReader, IPbiEmbeddedQueryPatternReader, IPbiEntityPatternReader
{
        public MLanguagePgPatternReader() : base(SourceLanguage.PostgreSQL) { }


        public override MQueryUnit? ParseQuery(string mQuery)
        {
                if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType))
                { return null; }

                // Single‑server repoints produce a 3‑arg connection expression:
                // Pattern 1: Connection[0] = "text", Connection[1] = binding, Connection[2] is a Record with EmbeddedText
                if (bindingPatternResults.Item3 is [string, string databaseName, Dictionary<string, string> naviProp] &&
                    ConnectorReaderHelper.ContainsEmbeddedSqlInConnector(naviProp, out string outQuery) &&
                    sourceConnectorType == PbiSourceConnectorType.PostgresConnector)
                {
                        // The database name from the second argument is passed in the schema
                        // position of the embedded query model.
                        return ParseEmbeddedQueryModel(mQuery, databaseName, outQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
                }

                // Pattern 2: Connection[2] is a binding(string), Connection[3] is a string literal
                if (bindingPatternResults.Item3 is [string, string, string] &&
		     sourceConnectorType == PbiSourceConnectorType.PostgresConnector)
                {
                        // This check is always true once the three-string pattern has matched.
                        // Item3[1] is then passed as the schema and Item3[2] as the query text.
                        if (bindingPatternResults.Item3[1] is string schemaName)
                        {
                                var schema = bindingPatternResults.Item3[2] as String;
                                if (schema != null)
                                        return ParseEmbeddedQueryModel(mQuery, schemaName, schema, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
                        }
                }

                // Falls back to navigation parsing when neither embedded form matched. That needs
                // exactly server and database arguments.
                return ParseEntityModel(mQuery, bindingPatternResults, bindingAssignmentIndex, sourceConnectorType, startOfBindings);
        }


	/// <summary>
	///   Method matches MLanguage PowerBI query parsing pattern for variable based datasource connections with 2 binding expressions (e.g. a schema.table navigation).
	///
	///   Specific example of handled MLanguage script is that produced by the following PostgreSQL Connector call in a PowerBI M-Language Query Call consumption
	///   
	///   let
	///     Source = PostgreSQL.Database("<server>", "pgtestdb"),
	///     demo1 = Source{[Schema="demo",Item="customer1"]}[Data]
	///   in
	///     demo1
	///   
	///   This will serve to generate a ModelQuery whose contents will include the RepointingModel and an enclosing M-Language method result (essentially without the trailing step "in ...")
	///   
	///   <param name="mQuery">A PowerBI M-Language Query String that this <c>PbiPatternReader</c> reader expecting a get schema entity pattern</param>
	///   <returns>A newly created MQueryUnit for given M-Language query pattern strings when the M-Language query is of the Get Schema Entity type.</returns>
	///   
        public MQueryUnit? ParseEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings)
	{
		// Every condition must hold: only the server and db arguments, a following "name =
		// Source{[...]}" step whose source variable is the connector binding, and the Postgres
		// connector. tmpIdx advances past each step that is matched.
		if (MLanguageConnectorArgumentValidator.AreOnlyServerAndDbNamesPresent(bindingPatternResults.Item3)
		    && ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out string entityExprVariable, ConnectorReaderHelper.commaExpressionChar)
		    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out string sourceExprVariable, out var naviProps, ConnectorReaderHelper.equalExpressionChar)
		    && bindingPatternResults.Item1 == sourceExprVariable
		    && sourceConnectorType == PbiSourceConnectorType.PostgresConnector)
		{
			naviProps.TryGetValue(ConnectorReaderHelper.schemaExpressionString, out string? schemaName);
			naviProps.TryGetValue(ConnectorReaderHelper.itemExpressionString, out string? itemName);

			// The navigation record needs both Schema and Item keys. If either is missing the
			// result is null, with no further fallback.
			if (schemaName != null && itemName != null)
			{
				// here we extract the server, dbname from the given data member values (from the Source)
				MLanguageConnectorArgumentValidator.TryGetServerAndDbNames(bindingPatternResults.Item3, out string serverName, out string dbName);
				// The Item value keeps its quotes from the M record text, so they are trimmed
				// here. Example: "\"customer1\"" becomes customer1. Schema is passed without
				// trimming.
				string unquotedItemName = itemName.Trim('"');

				int varBindingCountInQuery = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
				// The unit ends at tmpIdx, just after the navigation step, so any later steps stay
				// outside this unit.
				return new MQueryUnit(new PbiEntityRepointingModel(dbName, schemaName, unquotedItemName, bindingPatternResults.Item1!, entityExprVariable, varBindingCountInQuery), mQuery, startOfBindings, tmpIdx);
			}
		}

		return null;
        }
}

}
