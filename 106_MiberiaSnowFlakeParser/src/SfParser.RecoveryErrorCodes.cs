/*
 * Groups, inside the partial SfParser class, a run of integer constants under RecoveryErrorCodes,
 * numbered 63 through 70.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        public static class RecoveryErrorCodes
        {
            /// <summary>
            /// The run starts at 63, and each later constant adds one, so no two values repeat.
            /// </summary>
            public const int _FORCED_RECOVERY = 63;
            public const int _STATEMENT_RECOVERY = 64;
            public const int _QUERY = 65;
            public const int _END_EXPECT = 66;
            public const int _SEMICOLON_EXPECT = 67;
            public const int _DOLLARDOLLAR_EXPECT = 68;
            public const int _IF_STATEMENT = 69;
            /// <summary>
            /// Holds 70, one above every other code here, closing the run.
            /// </summary>
            public const int _LAST_ERROR_CODE = 70;
        }
    }
}
