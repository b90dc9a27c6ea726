namespace Miberia.Pg.Sql.Parser
{
    using Miberia.AnsiSql.Parser;

    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Codes that record which statement or clause the parser was inside when it recovered from
        /// a syntax error. Values run from 63 to 100 so later stages can tell them apart from other
        /// error codes.
        /// </summary>
        public static class RecoveryErrorCodes
        {
            public const int _FORCED_RECOVERY = 63;

            public const int _STATEMENT_RECOVERY = 64;

            public const int _CREATE_FUNCTION = 65;

            public const int _CREATE_DATABASE = 66;

            public const int _CREATE_PROCEDURE = 67;

            public const int _CREATE_MATERIALIZED_VIEW = 68;

            public const int _ASSIGN_STATEMENT = 69;

            public const int _CREATE_INDEX = 70;

            public const int _CREATE_AGGREGATE = 71;

            public const int _DROP_FUNCTION_STATEMENT = 72;

            public const int _DROP_PROCEDURE_STATEMENT = 73;

            public const int _UPDATE_STATEMENT = 74;

            public const int _INSERT_INTO_STATEMENT = 75;

            public const int _CREATE_USER = 76;

            public const int _CREATE_GROUP = 77;

            public const int _ALTER_TABLE = 78;

            /// <summary>
            /// 79 to 83 mark clauses inside CREATE AGGREGATE, not whole statements.
            /// </summary>
            public const int _AGGREGATE_KEYWORD_TYPE = 79;

            public const int _AGGREGATE_KEYWORD_NAMES = 80;

            public const int _AGGREGATE_KEYWORD_PARALLEL = 81;

            public const int _AGGREGATE_KEYWORD_FINAL_FUN = 82;

            public const int _AGGREGATE_KEYWORD_OPERATORS_AND_NUMBERS = 83;

            public const int _UPDATE_OPTION = 84;

            public const int _ROLE_OPTION = 85;

            public const int _CREATE_DATABASE_OPTION = 86;

            /// <summary>
            /// 87 to 94 each mark one CREATE SEQUENCE option.
            /// </summary>
            public const int _CREATE_SEQUENCE_AS = 87;

            public const int _CREATE_SEQUENCE_CACHE = 88;

            public const int _CREATE_SEQUENCE_INCREMENT = 89;

            public const int _CREATE_SEQUENCE_MINVALUE = 90;

            public const int _CREATE_SEQUENCE_MAXVALUE = 91;

            public const int _CREATE_SEQUENCE_START = 92;

            public const int _CREATE_SEQUENCE_OWNED_BY = 93;

            public const int _CREATE_SEQUENCE_NO = 94;

            public const int _REFRESH_MATERIALIZED_VIEW = 95;

            public const int _ANALYZE_STATEMENT = 96;

            public const int _ROUTINE_BODY = 100;

            /// <summary>
            /// 97 and 98 record an expected END or semicolon, not a statement kind.
            /// </summary>
            public const int _END_EXPECT = 97;

            public const int _SEMICOLON_EXPECT = 98;

            public const int _IF_STATEMENT = 99;

            /// <summary>
            /// One past the highest code in use (100), so a check like code &lt; _LAST_ERROR_CODE
            /// covers this whole set. A new code would take 101 and move this marker up.
            /// </summary>
            public const int _LAST_ERROR_CODE = 101;
        }
    }
}
