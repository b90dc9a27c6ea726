using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
	/// <summary>
	/// Exported MEF reader for Teradata.Database queries. It also handles queries that only
	/// reference a base connection defined in another query.
	/// </summary>
	[Export(typeof(PbiPatternReader))]
	public class MLanguageTdPatternReader : PbiPatternReader, IPbiEmbeddedQueryPatternReader, IPbiEntityPatternReader
	{
		public MLanguageTdPatternReader() : base(SourceLanguage.Teradata) { }


		public override MQueryUnit? ParseQuery(string mQuery)
		{
			if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType))
			{
				// The fallback applies only when the connection parse failed but a binding name
				// was read. Reading Item2 and Item3 with null-forgiving operators assumes the
				// helper fills them whenever Item1 is non-null.
				int referenceIdx = startOfBindings;
				if (bindingPatternResults.Item1 != null &&
				        (bindingPatternResults.Item1.Length == 0 ||
				        bindingPatternResults.Item2!.Length == 0 ||
				        bindingPatternResults.Item3!.Count == 0) &&
				        ConnectorReaderHelper.VerifyIsBareReferencePattern(mQuery, ref referenceIdx, out string baseConnectionToken, out string baseConnectionExpr)
				   )
				{
					// A query with no connector call of its own that navigates from another
					// query's connection becomes a dependent entity unit.
					return ParseDependentEntityModel(mQuery, baseConnectionToken, baseConnectionExpr, referenceIdx, startOfBindings);
				}
				return null;
			}

			// the schema will be the first binding in the list, the query text string the second (non empty)
			if (bindingPatternResults.Item3 is [string schema, Dictionary<string, string> naviProp]
			    && ConnectorReaderHelper.IsValidQueryExpressionStringPattern(naviProp)
			    && ConnectorReaderHelper.ContainsEmbeddedSqlInConnector(naviProp, out string outQuery)
			    && sourceConnectorType == PbiSourceConnectorType.TeradataConnector)
			{
				return ParseEmbeddedQueryModel(mQuery, schema, outQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
			}

			// A Teradata query with a single variable binding holds only the connection. Its unit
			// covers everything from the bindings start to the end of the query.
			if (sourceConnectorType == PbiSourceConnectorType.TeradataConnector && ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery) == 1)
			{
				return ParseBaseConnectionModel(mQuery, bindingPatternResults, startOfBindings);
			}

			return ParseEntityModel(mQuery, bindingPatternResults, bindingAssignmentIndex, sourceConnectorType, startOfBindings);
		}


		private MQueryUnit? ParseBaseConnectionModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int startOfBindings)
		{
			// The first connector argument is taken as the server. It is null when there are no
			// arguments.
			string? serverName = bindingPatternResults.Item3?.FirstOrDefault()?.ToString();
			return new MQueryUnit(
				new PbiBaseConnectionRepointingModel(serverName, bindingPatternResults.Item1),
				mQuery, startOfBindings, mQuery.Length);
		}


		/// <summary>
		///   Method matches MLanguage PowerBI query parsing pattern for simple connection/entity sets. Will create a new <c>MQueryUnit</c> from
		///   a valid M-Language query string that corresponds to the MLanguageTeradata connector which are of the <c>ObtainEntitySchema</c> type;
		///   <para>
		///   It will recognize known M-Language connector specific method
		///   calls (e.g <c>Teradata.Database</c>) in order to pick out the specific connection data needed to formulate the repointing API json request.
		///   </para>
		///   <para>
		///   This will serve to generate a ModelQuery whose contents will include the RepointingModel and an enclosing M-Language method result (essentially without the trailing step "in ...")
		///   </para>
		///   <param name="mQuery">A PowerBI M-Language Query String that this <c>IPbiPatternReader</c> instance is expecting</param>
		///   <returns>A valid MQueryUnit based on the given M-Language query pattern strings when the M-Language query is of the Obtain Entity Schema type.</returns>
		///   
	public MQueryUnit? ParseEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings)
	{
		return ParseSchemaNavigationEntityModel(mQuery, bindingPatternResults, tmpIdx, sourceConnectorType, startOfBindings, PbiSourceConnectorType.TeradataConnector);
	}


		private MQueryUnit? ParseDependentEntityModel(string mQuery, string firstBinding, string baseConnectionExpressionName, int tmpIdx, int startOfBindings)
	{
		// Expects a schema navigation step followed by an entity navigation step. The name of the
		// entity step's variable becomes the entity.
		if (TryParseSchemaEntityChain(mQuery, ref tmpIdx, out var schemaAccessProperties, out string? schema, out string? entityName))
		{
			// Removes one trailing digit from the step name. Example: Customer1 gives Customer.
			// The unchanged name is still passed as the binding.
			string entity = PbiPatternReader.RemoveLastCharIfDigit(entityName);
			int varBindingCountInQuery = ConnectorReaderHelper.CountVariableBindingsInMQuery(mQuery);
			return new MQueryUnit(new PbiDependentEntityRepointingModel(schema, entity, firstBinding, entityName, varBindingCountInQuery, baseConnectionExpressionName), mQuery, startOfBindings, tmpIdx);
		}
		return null;
	}


		/// <summary>
		/// Only the Schema key of the first step is read. The properties of the second step are
		/// parsed but never used.
		/// </summary>
		private bool TryParseSchemaEntityChain(string mQuery, ref int tmpIdx, out Dictionary<string, string> schemaAccessProperties, out string schema, out string entityName)
	{
		schemaAccessProperties = null!;
		schema = null!;
		entityName = null!;

		if (ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out _, ConnectorReaderHelper.commaExpressionChar)
		    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out _, out schemaAccessProperties, ConnectorReaderHelper.equalExpressionChar)

		    && ConnectorReaderHelper.TryGetBindingAfterSymbolPattern(mQuery, ref tmpIdx, out entityName, ConnectorReaderHelper.commaExpressionChar)
		    && ConnectorReaderHelper.TryGetDataAccessExpressionPattern(mQuery, ref tmpIdx, out _, out var entityAccessProperties2, ConnectorReaderHelper.equalExpressionChar))
		{
			schemaAccessProperties.TryGetValue(ConnectorReaderHelper.schemaExpressionString, out schema);
			return schema != null && entityName != null;
		}
		return false;
	}


}
}
