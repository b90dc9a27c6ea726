/*
 * Turns M queries built on the Oracle connector into repointing units and is exported through MEF
 * for Oracle. After the base class reads the connection bindings, ParseQuery tries the
 * embedded-SQL shape first and passes every other shape to the shared schema-navigation entity
 * parser.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
	[Export(typeof(PbiPatternReader))]
	public class MLanguageOraPatternReader : PbiPatternReader, IPbiEntityPatternReader, IPbiEmbeddedQueryPatternReader
	{
		public MLanguageOraPatternReader() : base(SourceLanguage.Oracle) { }

		public override MQueryUnit? ParseQuery(string mQuery)
		{
			if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType)) { return null; }

			// the schema will be the first binding in the list, the query text string the second (non empty)
			if (bindingPatternResults.Item3 is [string schema, Dictionary<string, string> queryArgs]
			&& ConnectorReaderHelper.IsValidQueryExpressionStringPattern(queryArgs)
			&& ConnectorReaderHelper.ContainsEmbeddedSqlInConnector(queryArgs, out string contextQuery)
			&& sourceConnectorType == PbiSourceConnectorType.OracleConnector)
			{
				return ParseEmbeddedQueryModel(mQuery, schema, contextQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
			}
			else
			{
				// Also reached when the arguments match but the record check or the connector type
				// fails, which leaves the entity parser to decide and possibly return null.
				return ParseEntityModel(mQuery, bindingPatternResults, bindingAssignmentIndex, sourceConnectorType, startOfBindings);
			}
		}

		/// <summary>
		/// tmpIdx is the binding assignment index where navigation scanning starts; OracleConnector
		/// is the connector type the shared parser requires.
		/// </summary>
		public MQueryUnit? ParseEntityModel(string mQuery, (string?, string?, List<object>?) bindingPatternResults, int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings)
		{
			return ParseSchemaNavigationEntityModel(mQuery, bindingPatternResults, tmpIdx, sourceConnectorType, startOfBindings, PbiSourceConnectorType.OracleConnector);
		}
	}
}
