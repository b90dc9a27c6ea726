/*
 * Maps the literal M connector function names to connector types and source languages, and counts
 * how often those calls appear in a query. Counting walks each name with ordinal searches and a
 * trailing-boundary check, while the language test uses plain substring checks.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.PowerBIRepointing;

public class SourceConnectorMapper
{
	private const string SqlServerConnectionCall = "Sql.Database";
	private const string SqlServerConnectionCallPlural = "Sql.Databases";
	private const string OracleConnectionCall = "Oracle.Database";
	private const string OdbcTeradataConnectionCall = "Odbc.Query";
	private const string TeradataConnectionCall = "Teradata.Database";
	private const string PostgresConnectionCall = "PostgreSQL.Database";
	private const string RedshiftConnectionCall = "AmazonRedshift.Database";

        /// <summary>
        /// Sums the counts for all seven connector names; the boundary check keeps a Sql.Databases
        /// call from also counting as Sql.Database, so each call counts once.
        /// </summary>
        internal static int CountDatabaseConnectionCalls(string mQuery)
        {
                return 0
                        + CountConnectorCallOccurrences(mQuery, SqlServerConnectionCall)
                        + CountConnectorCallOccurrences(mQuery, SqlServerConnectionCallPlural)
                        + CountConnectorCallOccurrences(mQuery, OracleConnectionCall)
                        + CountConnectorCallOccurrences(mQuery, OdbcTeradataConnectionCall)
                        + CountConnectorCallOccurrences(mQuery, TeradataConnectionCall)
                        + CountConnectorCallOccurrences(mQuery, PostgresConnectionCall)
                        + CountConnectorCallOccurrences(mQuery, RedshiftConnectionCall);
        }

        private static int CountConnectorCallOccurrences(string source, string connectorCallName)
        {
                var count = 0;
                var searchStartIndex = 0;
                int matchCallIndex;

                while ((matchCallIndex = source.IndexOf(connectorCallName, searchStartIndex,
                           StringComparison.Ordinal)) != -1)
                {
                        int charAfterCallIndex = matchCallIndex + connectorCallName.Length;

                        // Only the character after the match is checked. For Sql.Database inside
                        // "Sql.Databases(" the next char is 's', so it is skipped, while
                        // "Sql.Database(" or a match at the very end of the string counts.
                        if (charAfterCallIndex >= source.Length || !char.IsLetterOrDigit(source[charAfterCallIndex]))
                        {
                                count++;
                        }

                        // Resuming past the whole name gives non-overlapping matches and
                        // guarantees the loop ends.
                        searchStartIndex = matchCallIndex + connectorCallName.Length;
                }

                return count;
        }

	/// <summary>
	/// Requires an exact, case-sensitive match of the whole call name; both Sql forms map to
	/// TransactConnector and anything else maps to UndefinedConnector.
	/// </summary>
	public static PbiSourceConnectorType GetSourceConnectorType(string methodRef)
	{
			return methodRef switch {
			SqlServerConnectionCall => PbiSourceConnectorType.TransactConnector,
			SqlServerConnectionCallPlural => PbiSourceConnectorType.TransactConnector,
			OracleConnectionCall => PbiSourceConnectorType.OracleConnector,
			OdbcTeradataConnectionCall => PbiSourceConnectorType.OdbcQueryConnector,
			TeradataConnectionCall => PbiSourceConnectorType.TeradataConnector,
			RedshiftConnectionCall => PbiSourceConnectorType.RedShiftConnector,
			PostgresConnectionCall => PbiSourceConnectorType.PostgresConnector,
			_ => PbiSourceConnectorType.UndefinedConnector
		};

	}

	/// <summary>
	/// Uses substring tests without the boundary check, so Sql.Databases also satisfies the
	/// singular test. MLanguage checks the same Sql names as Transact, and unlisted languages
	/// return false.
	/// </summary>
	internal static bool ContainsSqlDatabaseCalls(string str, SourceLanguage sourceLanguage)
	{
		return sourceLanguage switch
		{
			SourceLanguage.Transact => (str.Contains(SqlServerConnectionCall) || str.Contains(SqlServerConnectionCallPlural)),
			SourceLanguage.Oracle => str.Contains(OracleConnectionCall),
			SourceLanguage.Teradata => (str.Contains(OdbcTeradataConnectionCall) || str.Contains(TeradataConnectionCall)),
			SourceLanguage.MLanguage => (str.Contains(SqlServerConnectionCall) || str.Contains(SqlServerConnectionCallPlural)),
			SourceLanguage.PostgreSQL => str.Contains(PostgresConnectionCall),
			SourceLanguage.RedShift => str.Contains(RedshiftConnectionCall),
			_ => false
		};
	}
}
