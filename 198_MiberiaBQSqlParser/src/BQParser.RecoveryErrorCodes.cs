/*
 * Gives parser recovery error kinds fixed integer codes, nested in the partial BQParser class,
 * numbered one apart from 63 through 72.
 */
using Miberia.AnsiSql.Parser;
namespace Miberia.BQ.Sql.Parser{
    public partial class BQParser : SqlParser{
        public static class RecoveryErrorCodes {
            public const int _FORCED_RECOVERY            = 63;
            public const int _STATEMENT_RECOVERY         = 64;
            public const int _CREATE_TABLE               = 65;
            public const int _CREATE_MATERIALIZED_VIEW   = 66;
            public const int _CREATE_FUNCTION            = 67;
            public const int _CREATE_EXTERNAL_TABLE      = 68;
            public const int _END_EXPECT                 = 69;
            public const int _SEMICOLON_EXPECT           = 70;
            public const int _IF_STATEMENT               = 71;
            /// <summary>
            /// Holds 72, one above the highest recovery kind, _IF_STATEMENT at 71, so the run of
            /// codes ends here.
            /// </summary>
            public const int _LAST_ERROR_CODE            = 72;
        }
    }
}
