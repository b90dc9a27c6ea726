/*
 * Declares the error-recovery configuration for Db2Parser: a block of numeric recovery codes,
 * keyword and token-id sets, start and follow sets, and setup objects that pair each code with a
 * label and token sets. Later fields are built from earlier ones. ParameterDeclarationFollow
 * extends SemicolonFollow, and each RecoverySetup or ExpectedTokenSetup refers to a code and to
 * sets declared here.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System.Collections.Generic;
using System.Collections.Immutable;
using static Miberia.DB2.Sql.Parser.Tokens;
using static Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.DB2.Sql.Parser {
    public partial class Db2Parser : SqlParser {
        /// <summary>
        /// The codes in use run consecutively from 63 to 69, and _LAST_ERROR_CODE is 70, one above
        /// the highest one, so a new code goes at 70 and _LAST_ERROR_CODE moves up.
        /// </summary>
        public static class RecoveryErrorCodes {
            public const int _FORCED_RECOVERY = 63;
            public const int _STATEMENT_RECOVERY = 64;
            public const int _PARAMETER_DECLARATION = 65;
            public const int _END_EXPECT = 66;
            public const int _RIGHT_PARENTHESIS_EXPECT = 67;
            public const int _SEMICOLON_EXPECT = 68;
            public const int _IF_STATEMENT = 69;
            public const int _LAST_ERROR_CODE = 70;
        }
        /// <summary>
        /// Matched with OrdinalIgnoreCase, so "values" and "VALUES" both hit. The punctuation "("
        /// sits alongside the keywords.
        /// </summary>
        protected static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase) {
            "EXPLAIN",
            "FREE",
            "GET",
            "GRANT",
            "HOLD",
            "INCLUDE",
            "LOCK",
            "REFRESH",
            "SAVEPOINT",
            "SIGNAL",
            "VALUES",
            "WHENEVER",
            "("
        };
        private static HashSet<int> NamesValidation = new HashSet<int>() {
            _AS,
            _FROM_,
            _LEFT,
            _LIMIT,
            _MINUSSET,
            _NOWAIT,
            _RIGHT,
            _SET,
            _WAIT
        };
        private static HashSet<int> PartitionValidation = new HashSet<int>() {
            _PART,
            _PARTITION
        };
        private static HashSet<int> IndexElementNameInvalid = new HashSet<int>() {
            _BUSINESS_TIME
        };
        private static HashSet<int> TokenEnd = new HashSet<int>() {
            _END_
        };
        private static Db2KeywordMapper mapper =
            Db2KeywordMapper.Instance;
        /// <summary>
        /// Adds comma and right parenthesis, both marked Soft, to SemicolonFollow, giving the
        /// tokens that can follow one parameter in a list.
        /// </summary>
        static FollowSet ParameterDeclarationFollow =
            SemicolonFollow
            + new FollowSet.Builder() {
                { _COMMA, FollowKind.Soft },
                { _RPAR, FollowKind.Soft }
            };
        static StartSet StatementStart = new StartSet.Builder() {
            _ALLOCATE,
            _ALTER,
            _BEGIN,
            _CALL,
            _CASE,
            _CLOSE,
            _COLLECT,
            _COMMA,
            _COMMENT,
            _CREATE,
            _DEALLOCATE,
            _DECLARE,
            _DELETE,
            _DROP,
            _EXEC,
            _EXECUTE,
            _FETCH,
            _FOR,
            _FROM_,
            _IDENT,
            _IF_,
            _INSERT,
            _LOOP,
            _MERGE,
            _OPEN,
            _POSITION,
            _PREPARE,
            _REPEAT,
            _ROLLBACK,
            _SELECT,
            _SET,
            _SIGNAL,
            _UPDATE,
            _VALUES,
            _WHILE
        };

        /// <summary>
        /// Passes default where IfStatRecovery passes a start set, and false where it passes true.
        /// ParameterDeclarationFollow must stay declared above this field, because static
        /// initializers in one file run in textual order and a field declared below would still be
        /// null here.
        /// </summary>
        static RecoverySetup ParameterDeclarationRecovery =
            new RecoverySetup(RecoveryErrorCodes._PARAMETER_DECLARATION,
                "Parameter element",
                default,
                ParameterDeclarationFollow,
                StandardNesting,
                false);

        /// <summary>
        /// Each expected-token setup pairs its code with a label, the token id, the token's literal
        /// text and an empty immutable set.
        /// </summary>
        static readonly ExpectedTokenSetup EndExpect =
            new ExpectedTokenSetup(RecoveryErrorCodes._END_EXPECT,
                "End",
                _END_,
                "END",
                ImmutableHashSet<int>.Empty);

        static readonly ExpectedTokenSetup RParExpect =
            new ExpectedTokenSetup(RecoveryErrorCodes._RIGHT_PARENTHESIS_EXPECT,
                ")",
                _RPAR,
                ")",
                ImmutableHashSet<int>.Empty);

        static readonly ExpectedTokenSetup SemicolonExpect =
            new ExpectedTokenSetup(RecoveryErrorCodes._SEMICOLON_EXPECT,
                "Semicolon",
                _SCOLON,
                ";",
                ImmutableHashSet<int>.Empty);

        static StartSet IfStart = new StartSet.Builder() {
            _IF_,
        };

        /// <summary>
        /// Combines IfStart, EndIfUnNestedFollow and IfStatNesting. IfStart must stay above this
        /// field for the same textual-order reason.
        /// </summary>
        static RecoverySetup IfStatRecovery =
            new RecoverySetup(RecoveryErrorCodes._IF_STATEMENT,
                "IF Statement",
                IfStart,
                EndIfUnNestedFollow,
                IfStatNesting,
                true);
    }
}
