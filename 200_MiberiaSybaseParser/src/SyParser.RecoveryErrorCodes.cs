/*
 * Declares recovery error codes 63 through 70 as constants nested in the partial SyParser class.
 */
using Miberia.Transact.Parser;

namespace Miberia.Sybase.Parser
{
    public partial class SyParser : TSqlParser
    {
        public static class RecoveryErrorCodes
        {
            /// <summary>
            /// The values run consecutively, and _LAST_ERROR_CODE holds the highest, one above
            /// _IF_STATEMENT.
            /// </summary>
            public const int
              _FORCED_RECOVERY = 63,
              _STATEMENT_RECOVERY = 64,
              _CREATE_TABLE = 65,
              _CREATE_DB_SCHEMA = 66,
              _END_EXPECT = 67,
              _SEMICOLON_EXPECT = 68,
              _IF_STATEMENT = 69,
              _LAST_ERROR_CODE = 70;
        }
    }
}
