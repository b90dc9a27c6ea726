using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
	/// <summary>
	/// Exported MEF reader for Sql.Database and Sql.Databases. It handles embedded SQL,
	/// single-database navigation and multi-database navigation.
	/// </summary>
	[Export(typeof(PbiPatternReader))]
	public class MLanguageTSqlPatternReader : PbiPatternReader, IPbiEmbeddedQueryPatternReader, IPbiEntityPatternReader
	{
		public MLanguageTSqlPatternReader() : base(SourceLanguage.Transact) { }


		public override MQueryUnit? ParseQuery(string mQuery)
		{
			if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType)) { return null; }

			// the database will be the second binding in the list, the record holding the query text the third
			if (bindingPatternResults.Item3 is [string, string databaseName, Dictionary<string, string> naviProp] &&
			ConnectorReaderHelper.ContainsEmbeddedSqlInConnector(naviProp, out string outQuery) &&
			sourceConnectorType == PbiSourceConnectorType.TransactConnector)
			{
				return ParseEmbeddedQueryModel(mQuery, databaseName, outQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
			}
			else
			{
				return ParseEntityModel(mQuery, bindingPatternResults, bindingAssignmentIndex, sourceConnectorType, startOfBindings);
			}
		}


		/// <summary>
		///   Method matches MLanguage PowerBI query parsing pattern for a TSql datasource connector parsing which are of the <c>ObtainEntitySchema</c> type;
		///   <para>
		///   It will recognize certain known M-Language Sql connector specific method
		///   calls (e.g <c>Sql.Database</c>) in order to pick out the specific connection data needed to formulate the repointing API json request.
		///   <br/>
		///   <br/>
		///   Specifically MLanguageTransact connector will be given a server name and database name. In order to formulate an API request these parameters need to be
		///   retained and then used in later passes to formulate the API request (via lookup). In M-Language there doesn't appear to be a connection string pattern (as in Power BI M-Parameters palette)
		///   thus this method tries to give the best guess as to what might link up a M-Language connector binding variable with the two pertinent pieces of information.
		///   <br />
		///   <br/>
		///   </para>
		///   For full details of the specific M-Language connector parameters supported for TSql, please consult PBI documentation at <br/>
		///   As of this writing; https://learn.microsoft.com/en-us/powerquery-m/sql-database . -
		///   This method will give an best effort attempt to extract the name of a connection binding variable with which to link Navigation schema element lookup expressions to in subsequent processing.
		///   <br/>
		///   <br/>
		///   Specific example of handled MLanguage script is that produced by the following Sql.Database Connector call in a PowerBI M-Language Query Call consumption:
		///   
		///   let
		///      Source = Sql.Databases("<server>"),
		///      #"Database1" = Source{[Name="<database>"]}[Data],
		///      Table1 = #"Database1"{[Schema="dbo",Item="<table>"]}[Data]
		///   in
		///      Table1
		///   
		///   <para>
		///   This will serve to generate a ModelQuery whose contents will include the RepointingModel and an enclosing M-Language method result (essentially without the trailing step "in ...")
		///   </para>
		///   <para>
		///   Note that typically there will need to be another pass after collating multiple source queries from different pbit/source report file,
		///   in order to overcome the targeting of a per database node endpoint by default.
		///   </para>
		///   
		///   <param name="mQuery">A PowerBI M-Language Query String that this <c>TSqlPatternReader</c> instance is expecting</param>
		///   <returns>A valid created MQueryUnit from a given MLanguage TSql connector binding when the M-Language query is of the Obtain Entity Schema type.</returns>
		///   
		public MQueryUnit? ParseEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings)
		{
			// The first navigation step must target the connector binding itself. A record with
			// Schema and Item matches Sql.Database, and any other record is tried as the Name step
			// of Sql.Databases.
			if (ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out string schemaExpr, ConnectorReaderHelper.commaExpressionChar)
			    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out string dbExprVariable, out var schemaNProps, ConnectorReaderHelper.equalExpressionChar)
			    && bindingPatternResults.Item1 == dbExprVariable
			    && sourceConnectorType == PbiSourceConnectorType.TransactConnector)
			{
				schemaNProps.TryGetValue(ConnectorReaderHelper.schemaExpressionString, out string? schemaName);
				schemaNProps.TryGetValue(ConnectorReaderHelper.itemExpressionString, out string? itemName);

				if (schemaName != null && itemName != null)
				{
					// here we extract the server, dbname from the given data member values (from the Source)
					MLanguageConnectorArgumentValidator.TryGetServerAndDbNames(bindingPatternResults.Item3, out string serverName, out string dbName);

					int varBindingCountInQuery = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
					// Unlike the other readers, itemName is passed here without trimming its
					// quotes.
					return new MQueryUnit(new PbiEntityRepointingModel(dbName, schemaName, itemName, bindingPatternResults.Item1!, schemaExpr, varBindingCountInQuery), mQuery, startOfBindings, tmpIdx);
				}
				else
				{
					// tmpIdx is already past the first navigation, so the helper continues from
					// the second step.
					return TryParseDatabasesEntityModel(mQuery, bindingPatternResults, schemaNProps, schemaExpr, tmpIdx, startOfBindings);
				}
			}
			return null;
		}


	/// <summary>
	/// Handles Sql.Databases. The first step selects a database by Name, and the second step has to
	/// navigate from that step's variable by Schema and Item.
	/// </summary>
	private MQueryUnit? TryParseDatabasesEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults,
			Dictionary<string, string> firstNavProperties, string secondBinding, int tmpIdx, int startOfBindings)
	{
		if (firstNavProperties.TryGetValue(ConnectorReaderHelper.nameExpressionString, out string? firstDataValueExprVariable))
		{
			if (!ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out string itemExprVariable, ConnectorReaderHelper.commaExpressionChar))
				return null;

			if (!ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out string schemaBinding, out Dictionary<string, string> schemaProperties, ConnectorReaderHelper.equalExpressionChar))
				return null;

			// just make sure the secondBinding, was the one targeted in the first navigation of the 'Databases'. Don't think there are any scenarios (from what I can see) that show multiple 'Databases;
			// calls to different databases in one source connector call.
			if (schemaBinding != secondBinding)
				return null;

			schemaProperties.TryGetValue(ConnectorReaderHelper.schemaExpressionString, out string? schemaName);
			schemaProperties.TryGetValue(ConnectorReaderHelper.itemExpressionString, out string? entityName);

			if (schemaName == null || entityName == null)
				return null;

			int varBindingCountInQuery = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
			// The database name comes from the Name navigation rather than from the connector
			// arguments, which hold only the server.
			return new MQueryUnit(new PbiEntityRepointingModel(firstDataValueExprVariable, schemaName, entityName, bindingPatternResults.Item1!, itemExprVariable, varBindingCountInQuery), mQuery, startOfBindings, tmpIdx);
		}

		// when we don't have available names, confirm patterns
		return null;
	}
}
}
