/*
 * Defines a fixed set of integer codes, nested in the partial SqlParser class, that label parser
 * recovery points by name. The values run without gaps from 0 to 62, so each code is unique and
 * the last one marks the end of the range.
 */
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Public and static, so callers reach the codes as SqlParser.RecoveryErrorCodes without
        /// needing a parser instance.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            /// <summary>
            /// Every member is a const, so its value is copied into any compiled code that reads
            /// it, and renumbering means recompiling that code; two members sharing a value could
            /// not be told apart.
            /// </summary>
            public const int _FORCED_RECOVERY = 0;
            public const int _STATEMENT_RECOVERY = 1;
            public const int _CREATE_TABLE = 2;
            public const int _CREATE_VIEW = 3;
            public const int _CREATE_MATERIALIZED_VIEW = 4;
            public const int _CREATE_FUNCTION = 5;
            public const int _CREATE_PROCEDURE = 6;
            public const int _CREATE_SEQUENCE = 7;
            public const int _CREATE_INDEX = 8;
            public const int _CREATE_EXTERNAL_TABLE = 9;
            public const int _GRANT_STATEMENT = 10;
            public const int _TYPE_SUBTYPE_BODY = 11;
            public const int _TYPE_DEFINITION_BODY = 12;
            public const int _DROP_SYNONYM = 13;
            public const int _REVOKE = 14;
            public const int _ALTER_STATEMENT = 15;
            public const int _COLUMN_DEFINITION = 16;
            public const int _CREATE_TABLE_OPTIONS = 17;
            public const int _UPDATE_SET_EXPR = 18;
            public const int _ORDER_BY_SORT_EXPRESSIONS = 19;
            public const int _TABLE_NAMES = 20;
            public const int _VIEW_NAMES = 21;
            public const int _PROCEDURE_ARGUMENTS = 22;
            public const int _FUNCTION_ARGUMENTS = 23;
            public const int _COMMON_TABLE_EXPRESSION = 24;
            public const int _COLUMNS_VALUES = 25;
            public const int _ROLE_DEFINITION = 26;
            public const int _CREATE_TYPE_ELEMENT = 27;
            public const int _COLUMN_CONSTRAINT = 28;
            public const int _DELETE = 29;
            public const int _INSERT = 30;
            public const int _INTO = 31;
            public const int _FOR_UPDATE = 32;
            public const int _QUERY = 33;
            public const int _QUERY_FORCED_RECOVERY = 34;
            public const int _DML_WITH_QUERY = 35;
            public const int _ROUTINE_CHARACTERISTICS = 36;
            /// <summary>
            /// The six sequence-option codes, 37 to 42, follow the general sequence code 7 at a
            /// distance, so numeric order does not group related codes.
            /// </summary>
            public const int _CREATE_SEQUENCE_AS = 37;
            public const int _CREATE_SEQUENCE_CACHE = 38;
            public const int _CREATE_SEQUENCE_INCREMENT = 39;
            public const int _CREATE_SEQUENCE_MINVALUE = 40;
            public const int _CREATE_SEQUENCE_MAXVALUE = 41;
            public const int _CREATE_SEQUENCE_START = 42;
            public const int _CREATE_SEQUENCE_NO = 43;
            public const int _ARGUMENT_LIST = 44;
            public const int _FROM = 45;
            public const int _SELECT = 46;
            public const int _SELECT_LIST = 47;
            public const int _SELECT_BODY = 48;
            public const int _WHERE_CLAUSE = 49;
            public const int _LIMIT_CLAUSE = 50;
            public const int _BEFORE_DROP_BEHAVIOR = 51;
            public const int _DROP_TABLE = 52;
            public const int _DROP_VIEW = 53;
            public const int _DROP_STATEMENT = 54;
            public const int _CREATE_VIEW_OPTIONS = 55;
            public const int _CREATE_VIEW_SPECIFICATION = 56;
            public const int _DATA_CONTROL_STATEMENT = 57;
            public const int _OPTIONALS_LAST_RECOVERY = 58;
            public const int _RIGHT_PARENTHESIS_EXPECT = 59;
            public const int _CREATE_SCHEMA_RECOVERY = 60;
            public const int _TRUNCATE_STATEMENT = 61;
            /// <summary>
            /// Because numbering starts at 0 with no gaps, this value, 62, equals the count of
            /// codes declared above it; a new code placed before it keeps that true only if this
            /// value rises by one.
            /// </summary>
            public const int _LAST_ERROR_CODE = 62;
        }
    }
}
