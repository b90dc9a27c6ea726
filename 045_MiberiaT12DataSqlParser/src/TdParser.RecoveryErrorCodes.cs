/*
 * Declares, inside the partial TdParser class, a nested static class of integer recovery error
 * codes numbered in sequence from 63 to 89.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using SyntaxTree=Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using T12=Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
public partial class TdParser : SqlParser
{
    #region ErrorCode Definitions
    /// <summary>
    /// Every member is a public const, so its value is copied into any code that reads it, and
    /// renumbering a code means rebuilding that code too.
    /// </summary>
    public static class RecoveryErrorCodes {
        /// <summary>
        /// Each code is one above the code before it, in the order they are declared.
        /// </summary>
        public const int _FORCED_RECOVERY = 63;
        public const int _STATEMENT_RECOVERY = 64;
        public const int _STATEMENT_RECOVERY_UNTIL_SEMICOLON = 65;
        public const int _CREATE_TABLE = 66;
        public const int _CREATE_PROCEDURE = 67;
        public const int _CREATE_MACRO = 68;
        public const int _CREATE_FUNCTION = 69;
        public const int _CREATE_JOIN_INDEX = 70;
        public const int _CREATE_TABLE_OPTIONS = 71;
        public const int _CREATE_TIME_INDEX_OPTIONS = 72;
        public const int _INSERT = 73;
        public const int _SELECT = 74;
        public const int _ASSIGNMENT = 75;
        public const int _IF_STATEMENT = 76;
        public const int _WHILE_STATEMENT = 77;
        public const int _LOOP_STATEMENT = 78;
        public const int _FOR_STATEMENT = 79;
        public const int _REPEAT_STATEMENT = 80;
        public const int _CASE_STATEMENT = 81;
        public const int _CALL = 82;
        public const int _MERGE = 83;
        public const int _DELETE = 84;
        public const int _UPDATE = 85;
        public const int _QUERY = 86;
        public const int _ROUTINE_BODY = 87;
        public const int _PARAMETER_DECLARATION = 88;
        /// <summary>
        /// At 89, this is one above _PARAMETER_DECLARATION, the highest of the other codes.
        /// </summary>
        public const int _LAST_ERROR_CODE = 89;
    }
    #endregion
}
}
