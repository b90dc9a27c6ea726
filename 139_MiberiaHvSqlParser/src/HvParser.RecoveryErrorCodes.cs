/*
 * Declares six consecutive integer constants, 63 through 68, in a static class nested in the
 * partial parser.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.Hv.Sql.Parser
{
	public partial class HvParser : SqlParser
	{
		public static class RecoveryErrorCodes
		{
			public const int _FORCED_RECOVERY = 63;

			public const int _STATEMENT_RECOVERY = 64;

			public const int _END_EXPECT = 65;

			public const int _SEMICOLON_EXPECT = 66;

			public const int _IF_STATEMENT = 67;

			/// <summary>
			/// Holds 68, one above the highest other code here (67), so a new code inserted before
			/// it collides unless this value rises.
			/// </summary>
			public const int _LAST_ERROR_CODE = 68;
		}
    }
}
