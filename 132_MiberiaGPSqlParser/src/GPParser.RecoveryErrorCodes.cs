/*
 * Declares two integer recovery error codes on the parser, the last code being one above the
 * forced-recovery code.
 */
using Miberia.Pg.Sql.Parser;

namespace Miberia.GP.Sql.Parser
{
    public partial class GPParser : PgParser
    {
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 63;
            public const int _LAST_ERROR_CODE = 64;
        }
    }
}
