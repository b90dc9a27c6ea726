using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
	/// <summary>
	/// Exported MEF reader for AmazonRedshift.Database queries. It handles embedded SQL and
	/// two-step Name navigation.
	/// </summary>
	[Export(typeof(PbiPatternReader))]
	public class MLanguageRsPatternReader : PbiPatternReader, IPbiEntityPatternReader, IPbiEmbeddedQueryPatternReader
	{
		public MLanguageRsPatternReader() : base(SourceLanguage.RedShift) { }


		public override MQueryUnit? ParseQuery(string mQuery)
		{
			if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType))
			{
				return null;
			}

			// the database will be the second binding in the list, the record holding the query text the third
			if (bindingPatternResults.Item3 is [string, string databaseName, Dictionary<string, string> naviProp] && ConnectorReaderHelper.ContainsEmbeddedSqlInConnector(naviProp, out string outQuery) && sourceConnectorType == PbiSourceConnectorType.RedShiftConnector)
			{
				return ParseEmbeddedQueryModel(mQuery, databaseName, outQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
			}

			if (bindingPatternResults.Item3 is [string, string, string] && sourceConnectorType == PbiSourceConnectorType.RedShiftConnector)
			{
				// Always true after the three-string match. The database argument is passed as the
				// schema and the third argument as the query text.
				if (bindingPatternResults.Item3[1] is string schemaName)
				{
					var schema = bindingPatternResults.Item3[2] as String;
					if (schema != null)
						return ParseEmbeddedQueryModel(mQuery, schemaName, schema, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
				}
			}

			return ParseEntityModel(mQuery, bindingPatternResults, bindingAssignmentIndex, sourceConnectorType, startOfBindings);
		}


		/// <summary>
		///   Method matches MLanguage PowerBI query parsing pattern for a RedShift query of the form:
		///   
		///   let
		///       Source = AmazonRedshift.Database("<server>:5439", "main"),
		///       public_accounts = Source{[Name="public_accounts"]}[Data]
		///   in
		///       public_accounts
		///   
		///   and produces an MQueryUnit whose contents will correspond to the RepointingModel encapsulating an internal M-Language object schema node access expression.
		///   Also includes text for the full pre and post context query string minus the portions that are included in the generated MQueryUnit.
		///   
		///   <param name="mQuery">A PowerBI M-Language Query String that this <c>PbiPatternReader</c> reader expecting a get schema entity pattern</param>
		///   <returns>A newly created MQueryUnit for given M-Language query pattern strings when the M-Language query is of the Get Schema Entity type.</returns>
		///   
	public MQueryUnit? ParseEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings)
	{
		// Needs two navigation steps in a row, each keyed by Name. The first step's Name becomes
		// the schema and the second step's Name becomes the table. Only the first step is checked
		// against the connector binding variable.
		if (MLanguageConnectorArgumentValidator.AreOnlyServerAndDbNamesPresent(bindingPatternResults.Item3)
		    && ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out string naviAssignExprVariable, ConnectorReaderHelper.commaExpressionChar)
		    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out string connectorExpresionAssignment, out var naviProp, ConnectorReaderHelper.equalExpressionChar)
		    && naviProp.TryGetValue(ConnectorReaderHelper.nameExpressionString, out string? seconddSymbolName1)
		    && seconddSymbolName1 != null
		    && bindingPatternResults.Item1 == connectorExpresionAssignment
		    && ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out string tblBindingAssignExprVariable, ConnectorReaderHelper.commaExpressionChar)
		    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out _, out Dictionary<string, string> tbBindingAssignCondition, ConnectorReaderHelper.equalExpressionChar)
		    && tbBindingAssignCondition.TryGetValue(ConnectorReaderHelper.nameExpressionString, out string? tableName)
		    && tableName != null

		    && sourceConnectorType == PbiSourceConnectorType.RedShiftConnector
		)
		{
			// here we extract the server, dbname from the given data member values (from the Source)
			MLanguageConnectorArgumentValidator.TryGetServerAndDbNames(bindingPatternResults.Item3, out string serverName, out string dbName);
			// Only the table name has its quotes trimmed. The schema name from the first step is
			// passed as read.
			string unqttableName = tableName.Trim('"');

			int varBindingCountInQuery = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
			return new MQueryUnit(new PbiEntityRepointingModel(dbName, seconddSymbolName1, unqttableName, connectorExpresionAssignment!, tblBindingAssignExprVariable, varBindingCountInQuery), mQuery, startOfBindings, tmpIdx);
		}

		return null;
	}

}
}
