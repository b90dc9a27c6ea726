/*
 * Recognises M queries whose source step uses the ODBC query connector and turns them into an
 * embedded-query unit; the reader is exported through MEF as a PbiPatternReader and tagged
 * Teradata.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PowerBIRepointing.PatternReaders;

namespace Miberia.Snow.PowerBIRepointing
{
	[Export(typeof(PbiPatternReader))]
	public class MLanguageOdbcPatternReader : PbiPatternReader, IPbiEmbeddedQueryPatternReader
	{
		public MLanguageOdbcPatternReader() : base(SourceLanguage.Teradata) { }


		public override MQueryUnit? ParseQuery(string mQuery)
		{

			if (!TryParseConnectionBindings(mQuery, out int bindingAssignmentIndex, out int startOfBindings, out (string?, string?, List<object>?) bindingPatternResults, out PbiSourceConnectorType sourceConnectorType)) { return null; }

			// the schema will be the first binding in the list, the context query the second.
			var isOdbcConnStringConnector = sourceConnectorType == PbiSourceConnectorType.OdbcQueryConnector;
			// Only an exact two-string argument list with the ODBC connector type qualifies; any
			// other shape returns null without trying an entity fallback.
			if (bindingPatternResults.Item3 is [string schema, string contextQuery] && isOdbcConnStringConnector)
			{
				return ParseEmbeddedQueryModel(mQuery, schema, contextQuery, bindingPatternResults, startOfBindings, bindingAssignmentIndex);
			}

			return null;
		}
	}
}
