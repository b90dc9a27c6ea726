/*
 * Adds two pieces to the partial parser class: a block of integer error codes tied to recovery,
 * and a private delegate type for functions that build an element from a token fragment.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.Parser;


namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// The constants fill the contiguous range 90 to 99, one value each, with no duplicates.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 90;
            public const int _STATEMENT_RECOVERY = 91;
            public const int _DML_ITEM = 92;
            public const int _STEP_ITEM = 93;
            public const int _SCHEMA_ELEMENT = 94;
            public const int _SCHEMA_ELEMENT_FORCED_RECOVERY = 95;
            public const int _TPT_ATTRIBUTE_DECLARATION_TYPE = 96;
            public const int _DML_EXPRESSION = 97;
            public const int _REPEAT_PREVIOUS = 98;
            /// <summary>
            /// Holds 99, the highest value in the block.
            /// </summary>
            public const int _LAST_ERROR_CODE = 99;
        }

        /// <summary>
        /// The fragment is passed as a read-only reference, and the class constraint keeps T a
        /// reference type.
        /// </summary>
        private delegate T SequenceElementDelegate<T>(in Fragment<Token> s) where T : class;
    }
}
