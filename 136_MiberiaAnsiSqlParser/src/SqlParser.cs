/*
 * Holds the shared base of an ANSI SQL parser: the scanner and comment-filter factories, the
 * public entry points, error-message formatting, identifier classification by token kind, and
 * helpers that turn tokens into AST atoms. Each entry point (ParseExpr, ParseStat, ParseName)
 * first calls Init with the buffer and cancellation token, then has the comments filter scan every
 * token into a fragment, and then hands that fragment to a grammar rule such as Expression,
 * Statement or Name. ParseSource follows the same path through CompilationUnit and wraps the
 * result with CreateSource. The start, follow, nesting and recovery sets are static, so every
 * parser object and dialect subclass shares them. LoopIsIdent and the recursion counters are per
 * instance, so they belong to a single parse.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Miberia.AnsiSql.Parser
{
    #region Header

    using System;
    using System.Collections;
    using System.Collections.Immutable;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    using System.Diagnostics.CodeAnalysis;

    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Number of characters removed from a customized message, starting at its "FAILED TOKEN"
        /// text, when only the last matched token is known; FillTokenMatchData uses it.
        /// </summary>
        const int FailedTokenClauseLength = 51;
        /// <summary>
        /// Length of the "LAST MATCHING" clause. FillTokenMatchData adds 51 to it and removes 109
        /// characters when neither token is known.
        /// </summary>
        const int LastMatchedTokenClauseLength = 58;
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorCustomizer;
        private static HashSet<int> NamesValidation;
        private static SqlKeywordMapper mapper;
        private static readonly int MaxRecursionDepth;
        /// <summary>
        /// These depth counters are instance fields, so two parser objects running at the same time
        /// keep separate counts.
        /// </summary>
        private int nestedQueryRecursionDepth;
        private int caseExprRecursionDepth;
        private int parenthesizedValueExprRecursionDepth;
        private int argumentRecursionDepth;
        private const string NoImplementationMessage = "There is no implementation for the current method. It must be implemented by the specific parser.";
        /// <summary>
        /// The start, follow and nesting sets and the recovery setups below are static. Those not
        /// marked readonly can be reassigned, and any new value then applies to every instance of
        /// this class and its subclasses.
        /// </summary>
        protected static readonly FollowSet EndFollow;
        protected static readonly FollowSet EndBlockFollow;
        protected static readonly FollowSet SemicolonFollow;
        protected static readonly FollowSet EndIfFollow;
        protected static readonly FollowSet EndWhileFollow;
        protected static readonly FollowSet EndLoopFollow;
        protected static readonly FollowSet IfBodyFollow;
        protected static readonly FollowSet RoutineFollow;
        protected static FollowSet CreateSequenceFollowSets;
        private static FollowSet DDLFollows;
        private static FollowSet SemicolonAndDDLFollow;
        protected static StartSet CreateSequenceAsStart;
        protected static StartSet CreateSequenceCacheStart;
        protected static StartSet CreateSequenceIncrementStart;
        protected static StartSet CreateSequenceMinValueStart;
        protected static StartSet CreateSequenceMaxValueStart;
        protected static StartSet CreateSequenceStartStart;
        protected static StartSet CreateSequenceNoStart;
        private static StartSet StatementStart;
        protected static FollowSet SemicolonSet;
        private static readonly FollowSet TypeBodyFollow;
        private static StartSet FromStart;
        private static StartSet CreateStart;
        private static FollowSet FromFollow;
        private static StartSet LimitStart;
        private static FollowSet LimitFollow;
        private static StartSet IntoStart;
        private static FollowSet IntoFollow;
        private static StartSet WhereStart;
        private static FollowSet WhereFollow;
        private static StartSet ForUpdateStart;
        private static FollowSet ForUpdateFollow;
        private static StartSet DeleteStart;
        private static StartSet InsertStart;
        private static FollowSet StatementFollow;
        private static FollowSet StatementFollow2;
        private static FollowSet DeleteFollow;
        private static StartSet SelectStart;
        private static FollowSet SelectFollow;
        private static FollowSet ElseStatFollow;
        private static StartSet TableElementStart;
        private static FollowSet ElementsSequenceFollow;
        private static StartSet ColumnConstraintStart;
        private static FollowSet ColumnConstraintFollow;
        private static FollowSet SelectListFollow;
        private static FollowSet ArgumentListFollow;
        private static readonly StartSet TypeBodySubtypeStart;
        private static readonly FollowSet TypeBodySubtypeFollow;
        private static readonly StartSet TypeBodyDefinitionStart;
        protected static NestingPairs StandardNesting;
        protected static NestingPairs IfStatNesting;
        protected static NestingPairs WhileStatNesting;
        protected static NestingPairs LoopStatNesting;
        protected static NestingPairs ForStatNesting;
        protected static NestingPairs RepeatStatNesting;
        protected static NestingPairs CaseStatNesting;
        protected static readonly FollowSet EndIfUnNestedFollow;
        protected static readonly FollowSet EndWhileUnNestedFollow;
        protected static readonly FollowSet EndLoopUnNestedFollow;
        protected static readonly FollowSet EndForUnNestedFollow;
        protected static readonly FollowSet EndRepeatUnNestedFollow;
        protected static readonly FollowSet EndCaseUnNestedFollow;
        protected static RecoverySetup CreateTableRecovery;
        private static RecoverySetup CreateViewRecovery;
        private static RecoverySetup CreateMaterializedViewRecovery;
        private static RecoverySetup CreateFunctionRecovery;
        private static RecoverySetup CreateProcedureRecovery;
        private static RecoverySetup CreateSequenceRecovery;
        private static RecoverySetup CreateIndexRecovery;
        protected static RecoverySetup CreateExternalTableRecovery;
        private static RecoverySetup CreateSchemaRecovery;
        private static RecoverySetup TypeBodySubtypeRecovery;
        private static RecoverySetup TypeBodyDefinitionRecovery;
        protected static RecoverySetup ColumnDefinitionRecovery;
        protected static RecoverySetup UpdateSetExprRecovery;
        protected static RecoverySetup OrderBySortExpressionsRecovery;
        protected static RecoverySetup TablesNamesRecovery;
        protected static RecoverySetup ViewNamesRecovery;
        protected static RecoverySetup ProcedureArgumentsRecovery;
        protected static RecoverySetup FunctionArgumentsRecovery;
        protected static RecoverySetup CommonTableExpresionRecovery;
        protected static RecoverySetup ColumnsValuesRecovery;
        protected static RecoverySetup RoleDefinitionRecovery;
        protected static RecoverySetup CreateTypeElementRecovery;
        private static RecoverySetup ColumnConstraintRecovery;
        protected static RecoverySetup DeleteRecovery;
        private static RecoverySetup InsertRecovery;
        private static RecoverySetup IntoRecovery;
        private static RecoverySetup ForUpdateRecovery;
        private static RecoverySetup QueryRecovery;
        private static RecoverySetup QueryRecovery2;
        private static RecoverySetup DropSynonymRecovery;
        private static RecoverySetup RevokeRecovery;
        private static RecoverySetup DmlWithQueryRecovery;
        private static readonly RecoverySetup CreateSequenceAsRecovery;
        private static readonly RecoverySetup CreateSequenceCacheRecovery;
        private static readonly RecoverySetup CreateSequenceIncrementRecovery;
        private static readonly RecoverySetup CreateSequenceMinValueRecovery;
        private static readonly RecoverySetup CreateSequenceMaxValueRecovery;
        private static readonly RecoverySetup CreateSequenceStartRecovery;
        private static readonly RecoverySetup CreateSequenceNoRecovery;
        protected static RecoverySetup ArgumentRecovery;
        private static RecoverySetup FromRecovery;
        private static RecoverySetup SelectRecovery;
        protected static RecoverySetup SelectListRecovery;
        private static RecoverySetup WhereClauseRecovery;
        private static RecoverySetup LimitClauseRecovery;
        private static RecoverySetup BeforeDropBehavior;
        private static RecoverySetup DropTableRecovery;
        private static RecoverySetup DropViewRecovery;
        protected static RecoverySetup TruncateTableStatementRecovery;
        private static readonly ExpectedTokenSetup RParExpect;
        /// <summary>
        /// Matched case-insensitively through StringComparer.OrdinalIgnoreCase, so "Select",
        /// "SELECT" and "select" all count. IsSqlStart reads this set. It is a protected instance
        /// set, so a subclass can add or remove words per parser.
        /// </summary>
        protected readonly HashSet<string> SqlStartTokens = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "alter",
            "begin",
            "call",
            "close",
            "comment",
            "commit",
            "connect",
            "create",
            "declare",
            "delete",
            "describe",
            "disconnect",
            "drop",
            "exec",
            "execute",
            "fetch",
            "grant",
            "insert",
            "merge",
            "open",
            "prepare",
            "revoke",
            "rollback",
            "select",
            "start",
            "truncate",
            "update",
            "with"
        };
        /// <summary>
        /// Defaults to true. A subclass can override it to relax the rule.
        /// </summary>
        protected virtual bool EnforceExternalTableColumns { get; set; } = true;
        /// <summary>
        /// Token kinds listed here make IsIdent return true before its switch is reached, so a kind
        /// counts as an identifier even if the switch leaves it out. Several of these kinds also
        /// appear in the switch. Replacing this set in a subclass changes identifier handling for
        /// those kinds only.
        /// </summary>
        protected virtual HashSet<int> ReservedFunctionNames { get; set; } = new HashSet<int>
        {
            117, //CONVERT
            125, //CUBE
            209, //FIRST_VALUE
            282, //LAG
            288, //LAST_VALUE
            289, //LEAD
            296, //LISTAGG
            306, //LOWER
            371, //OCTET_LENGTH
            415, //PERCENTILE_CONT
            416, //PERCENTILE_DISC
            414, //PERCENT_RANK
            418, //PERIOD
            411, //POSITION
            472, //ROLLUP
            531, //STDDEV_POP
            532, //STDDEV_SAMP
            529, //SUBSTRING
            537, //SYSTEM_TIME
            567, //TRANSLATE
            570, //TREAT
            575, //TRIM
            588, //UNNEST
            604, //VAR_POP
            603, //VAR_SAMP
        };
        /// <summary>
        /// Holds the same names as text. The set is built without a comparer, so lookups use the
        /// default case-sensitive string equality: "LOWER" matches and "lower" does not.
        /// </summary>
        protected virtual HashSet<string> ReservedFunctionNamesValues { get; set; } = new HashSet<string>
        {
            "CONVERT",
            "CUBE",
            "FIRST_VALUE",
            "LAG",
            "LAST_VALUE",
            "LEAD",
            "LISTAGG",
            "LOWER",
            "OCTET_LENGTH",
            "PERCENTILE_CONT",
            "PERCENTILE_DISC",
            "PERCENT_RANK",
            "PERIOD",
            "POSITION",
            "ROLLUP",
            "STDDEV_POP",
            "STDDEV_SAMP",
            "SUBSTRING",
            "SYSTEM_TIME",
            "TRANSLATE",
            "TREAT",
            "TRIM",
            "UNNEST",
            "VAR_POP",
            "VAR_SAMP",
        };


        /// <summary>
        /// The enum values are stored in a static field that a dialect parser's table replaces. A
        /// parser with no table of its own (null: the ANSI words, which every dialect's table holds)
        /// leaves it as it is, so a parser built during another dialect's conversion keeps that
        /// dialect's keywords.
        /// </summary>
        public SqlParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, Miberia.AnsiSql.AST.Enums.EnumValuesUtils enumValues = null, bool isDynamicSqlContext = false)
            : base(Tokens._IDENT)
        {
            // May be null. In that case GetErrorMessage skips customization and always uses the
            // base message.
            this.parsingErrorCustomizer = parsingErrorCustomizer;
            if (enumValues != null) Miberia.AnsiSql.AST.EnumValues.enumValues = enumValues;
            // Get-only afterwards, so the dynamic-SQL setting is fixed for the lifetime of this
            // parser object.
            IsDynamicSqlContext = isDynamicSqlContext;
        }

        /// <summary>
        /// Virtual, so a dialect parser can return its own prefix.
        /// </summary>
        public virtual string SqlPrefix => "Sql";

        /// <summary>
        ///  A special flag used by IsIdent to deal with LOOP expressions
        /// </summary>
        private bool LoopIsIdent { get; set; } = true;

        /// <summary>
        /// The explicit interface implementation only forwards to the base Reset, so callers
        /// holding an ISqlParser get the base reset behavior.
        /// </summary>
        void ISqlParser.Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// The customizer is asked first. A non-null text gets the token values filled in by
        /// FillTokenMatchData and is returned as a single-element array. A null customizer, or a
        /// null message from it, falls through to the base message for the same code, position and
        /// start token.
        /// </summary>
        protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Zenletia.Parsers.Coco.Token start)
        {
            var customizedErrormessage = parsingErrorCustomizer?.GetErrorMessage(code,exprKind,line,col,start);
            if (customizedErrormessage != null)
                return ImmutableArray.Create(FillTokenMatchData(customizedErrormessage));

            return base.GetErrorMessage(code, exprKind, line, col, start);
        }

        /// <summary>
        /// Chooses among three layouts based on which of lastMatchedToken and lastTestedToken are
        /// set. The customized text must contain the placeholders and the "FAILED TOKEN" / "LAST
        /// MATCHING" markers that the chosen branch relies on.
        /// </summary>
        private string FillTokenMatchData(string customizedErrormessage)
        {
            string errorMessage;
            // The full layout is used only when both tokens exist, they are different objects, and
            // the matched token does not come after the tested one (matched pos ≤ tested pos). For
            // example, with matched pos 10 and tested pos 14 this branch runs; with matched pos 14
            // and tested pos 10 it falls to the next branch.
            if (lastTestedToken != null && lastMatchedToken != null && lastTestedToken != lastMatchedToken &&
                lastMatchedToken.pos <= lastTestedToken.pos)
            {
                // Placeholders {0}–{2} receive the matched token's value, line and column, and
                // {3}–{5} receive the tested token's value, line and column.
                errorMessage = string.Format(
                    customizedErrormessage,
                    lastMatchedToken.val,
                    lastMatchedToken.line,
                    lastMatchedToken.col,
                    lastTestedToken.val,
                    lastTestedToken.line,
                    lastTestedToken.col);
            }
            else if (lastMatchedToken != null)
            {
                // Only the matched token is usable here, so the failed-token clause is cut out.
                // That is FailedTokenClauseLength (51) characters starting at the first "FAILED
                // TOKEN". The text must contain that marker and at least 51 characters from it on;
                // otherwise Remove throws.
                customizedErrormessage = customizedErrormessage.Remove(
                    customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal),
                    FailedTokenClauseLength);

                // After the cut, only {0}–{2} are filled, with the matched token's value, line and
                // column.
                errorMessage = string.Format(
                    customizedErrormessage,
                    lastMatchedToken.val,
                    lastMatchedToken.line,
                    lastMatchedToken.col);
            }
            else
            {
                // With no matched token, 58 + 51 = 109 characters are cut starting at "LAST
                // MATCHING". No string.Format runs in this branch, so the remaining text is
                // returned exactly as it stands.
                errorMessage = customizedErrormessage.Remove(
                    customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal),
                    LastMatchedTokenClauseLength + 51);
            }

            return errorMessage;
        }
        /// <summary>
        /// The scanner is created with its Flags set explicitly to Flag.None. FinishingToken later
        /// casts this.Scanner back to this namespace's Scanner type.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer) { Flags = Miberia.AnsiSql.Parser.Scanner.Flag.None };
        }

        /// <summary>
        /// The filter is built from the parser itself rather than from the scanner argument.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }


        /// <summary>
        /// Returns the token itself when the scanner's FinishingFunction accepts its kind, and null
        /// otherwise. The hard cast throws if the parser's scanner is not this namespace's Scanner,
        /// so a subclass that overrides CreateScanner must keep that type.
        /// </summary>
        protected virtual Zenletia.Parsers.Coco.Token FinishingToken(Zenletia.Parsers.Coco.Token t)
        {
            if (!((Scanner)this.Scanner).FinishingFunction(t.kind))
                return null;
            return t;
        }

        /// <summary>
        /// Unlike CreateScanner, this does not assign Flags, so the new scanner keeps whatever
        /// default the Scanner constructor gives it.
        /// </summary>
        protected virtual Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer)
        {
            return new Scanner(buffer);
        }

        /// <summary>
        /// Runs the full pipeline: the comments filter scans all tokens, CompilationUnit parses
        /// them, and CreateSource wraps the result. Init must already have been called by the base
        /// class with the input buffer.
        /// </summary>
        protected override SqlSource ParseSource()
        {
            return this.CreateSource(this.CompilationUnit(this.CommentsFilter.ScanAll()));
        }

        /// <summary>
        /// A null unit still yields a SqlSource. Its metadata is built from null and its root comes
        /// from CreateCommentedRoot, so callers get a source object even when nothing parsed.
        /// </summary>
        protected virtual SqlSource CreateSource(SqlCompilationUnit unit)
        {
            if (unit == null)
                return new SqlSource(this.CreateSourceMetadata(null), this.CreateCommentedRoot());

            return new SqlSource(this.CreateSourceMetadata(unit), unit);
        }

        /// <summary>
        /// Wraps the whole string, from offset 0 to code.Length, in a StringBuffer and defers to
        /// the buffer overload. A null string throws when its Length is read.
        /// </summary>
        public SqlExpr ParseExpr(string code, CancellationToken cancellationToken = default)
        {
            return ParseExpr(new Zenletia.Parsers.Coco.Buffers.StringBuffer(code, 0, code.Length), cancellationToken);
        }

        /// <summary>
        /// Builds one compilation unit whose statement list holds the First statement of each input
        /// source, in input order. Every source must be a SqlSource, because the cast throws for
        /// any other AstSource.
        /// </summary>
        internal AstSource ToAstSource(IEnumerable<AstSource> sources)
        {
            var unit = new SqlCompilationUnit(
                new Zenletia.Common.AST.Sequence<ISqlTopLevelStatement>(
                    sources.Select(astSource =>
                        ((SqlSource)astSource).Unit.Statements.First).ToList()));

            return new SqlSource(CreateSourceMetadata(unit), unit);
        }

        /// <summary>
        /// Re-initializes the parser with the new buffer and token, so one parser object can be
        /// reused for several expressions in sequence but not in parallel.
        /// </summary>
        public virtual SqlExpr ParseExpr(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
        {
            this.Init(null, code, cancellationToken);
            var tokenStream = this.CommentsFilter.ScanAll().ToFragment();
            var res = this.Expression(in tokenStream);

            // After the expression rule returns, the scanner is asked for one more token. If that
            // token's value is not the empty string, the parsed expression is discarded and null
            // is returned.
            if (Scanner.GetNextToken().val != string.Empty)
                return null;

            return res;
        }

        /// <summary>
        /// Follows the same Init–scan–rule order as ParseExpr, but calls Statement with true where
        /// Parse passes false. No check on trailing tokens follows.
        /// </summary>
        public virtual ISqlTopLevelStatement ParseStat(Zenletia.Parsers.Coco.Buffer buffer, CancellationToken cancellationToken, Func<int, bool> finishingFunction = null)
        {
            this.Init(null, buffer, cancellationToken);
            var tokenStream = this.CommentsFilter.ScanAll().ToFragment();
            return Statement(in tokenStream, true);
        }

        /// <summary>
        /// Compares only the token's text against SqlStartTokens, ignoring case. The token kind
        /// plays no part.
        /// </summary>
        public virtual bool IsSqlStart(Zenletia.Parsers.Coco.Token token)
        {
            return SqlStartTokens.Contains(token.val);
        }

        /// <summary>
        /// Any exception thrown while parsing is caught and turned into null. This includes the
        /// InvalidCastException raised when Statement returns something that is not a Compound.
        /// Unlike the other entry points, this method does not call Init, so the parser must
        /// already hold the state this fragment needs.
        /// </summary>
        public virtual Compound Parse(in Fragment<Zenletia.Parsers.Coco.Token> tokens, CancellationToken cancellationToken)
        {
            try
            {
                return (Compound)Statement(in tokens, false);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Every token must have a non-empty value, and either EolFinder.Search must return a
        /// negative result for that value or the token kind must be 8 or 4. Kind 4 is the same kind
        /// that ToAtom turns into SqlIdentMultipleLines. An empty list passes, because All returns
        /// true when there are no elements.
        /// </summary>
        protected virtual bool AreValidNames(IList<Zenletia.Parsers.Coco.Token> names)
        {
            return names.All(nameToken =>
                !string.IsNullOrEmpty(nameToken.val)
                && (SqlLanguageServices.Instance.EolFinder.Search(nameToken.val, out _) < 0 ||
                    nameToken.kind == 8 || nameToken.kind == 4));
        }

        /// <summary>
        /// Every callee that is not a SqlLiteralExpr counts as invocable. A null callee also
        /// passes, because a null reference never matches the type test.
        /// </summary>
        protected virtual bool IsInvocableCallee(SqlExpr callee) => callee is not SqlLiteralExpr;

        /// <summary>
        /// Uses the same Init-then-scan order as the other entry points and returns whatever the
        /// Name rule produces from the whole fragment.
        /// </summary>
        public virtual ICompound ParseName(Zenletia.Parsers.Coco.Buffer code, CancellationToken cancellationToken)
        {
            this.Init(null, code, cancellationToken);
            var tokenStream = this.CommentsFilter.ScanAll().ToFragment();
            return Name(in tokenStream);
        }

        protected bool IsDynamicSqlContext { get; }

        /// <summary>
        /// Classifies a token as an identifier only by its numeric kind, never by its text. Kinds
        /// in ReservedFunctionNames are accepted first. After that, the listed switch cases return
        /// true, kind 305 follows LoopIsIdent, and every other kind returns false.
        /// </summary>
        protected override bool IsIdent(Zenletia.Parsers.Coco.Token token)
        {
            if (ReservedFunctionNames.Contains(token.kind))
                return true;

            switch (token.kind)
            {
                case 1:
                case 3:
                case 4:
                case 12:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 23:
                case 25:
                case 28:
                case 31:
                case 32:
                case 33:
                case 34:
                case 39:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 51:
                case 56:
                case 58:
                case 59:
                case 62:
                case 63:
                case 66:
                case 70:
                case 71:
                case 72:
                case 73:
                case 78:
                case 79:
                case 80:
                case 81:
                case 83:
                case 88:
                case 89:
                case 91:
                case 92:
                case 93:
                case 94:
                case 95:
                case 96:
                case 97:
                case 98:
                case 100:
                case 101:
                case 102:
                case 104:
                case 106:
                case 108:
                case 109:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 119:
                case 121:
                case 124:
                case 126:
                case 128:
                case 129:
                case 130:
                case 131:
                case 132:
                case 133:
                case 134:
                case 135:
                case 136:
                case 137:
                case 138:
                case 139:
                case 140:
                case 141:
                case 142:
                case 143:
                case 144:
                case 145:
                case 152:
                case 153:
                case 154:
                case 155:
                case 156:
                case 159:
                case 160:
                case 161:
                case 163:
                case 166:
                case 167:
                case 169:
                case 171:
                case 172:
                case 174:
                case 176:
                case 177:
                case 178:
                case 182:
                case 185:
                case 188:
                case 189:
                case 190:
                case 191:
                case 193:
                case 194:
                case 195:
                case 200:
                case 201:
                case 207:
                case 208:
                case 210:
                case 212:
                case 213:
                case 214:
                case 216:
                case 218:
                case 219:
                case 220:
                case 224:
                case 225:
                case 226:
                case 227:
                case 228:
                case 232:
                case 233:
                case 235:
                case 237:
                case 238:
                case 240:
                case 241:
                case 242:
                case 243:
                case 244:
                case 246:
                case 247:
                case 248:
                case 249:
                case 250:
                case 252:
                case 253:
                case 254:
                case 256:
                case 258:
                case 260:
                case 261:
                case 263:
                case 264:
                case 265:
                case 268:
                case 271:
                case 272:
                case 274:
                case 277:
                case 279:
                case 280:
                case 281:
                case 287:
                case 293:
                case 294:
                case 295:
                case 296:
                case 298:
                case 299:
                case 300:
                case 301:
                case 302:
                case 303:
                case 307:
                case 309:
                case 310:
                case 312:
                case 313:
                case 314:
                case 315:
                case 316:
                case 318:
                case 319:
                case 320:
                case 322:
                case 323:
                case 324:
                case 325:
                case 326:
                case 328:
                case 329:
                case 330:
                case 331:
                case 335:
                case 336:
                case 339:
                case 340:
                case 341:
                case 346:
                case 347:
                case 349:
                case 350:
                case 351:
                case 352:
                case 353:
                case 355:
                case 356:
                case 357:
                case 358:
                case 361:
                case 363:
                case 365:
                case 366:
                case 368:
                case 369:
                case 372:
                case 381:
                case 382:
                case 384:
                case 385:
                case 387:
                case 388:
                case 390:
                case 393:
                case 396:
                case 397:
                case 399:
                case 400:
                case 401:
                case 402:
                case 403:
                case 404:
                case 405:
                case 407:
                case 408:
                case 409:
                case 410:
                case 411:
                case 412:
                case 413:
                case 418:
                case 421:
                case 422:
                case 424:
                case 426:
                case 427:
                case 429:
                case 430:
                case 433:
                case 435:
                case 436:
                case 438:
                case 440:
                case 443:
                case 448:
                case 449:
                case 453:
                case 455:
                case 456:
                case 457:
                case 458:
                case 459:
                case 460:
                case 461:
                case 462:
                case 463:
                case 464:
                case 469:
                case 470:
                case 473:
                case 474:
                case 475:
                case 476:
                case 477:
                case 479:
                case 481:
                case 482:
                case 483:
                case 484:
                case 485:
                case 488:
                case 489:
                case 490:
                case 491:
                case 492:
                case 494:
                case 495:
                case 496:
                case 497:
                case 498:
                case 499:
                case 500:
                case 502:
                case 503:
                case 504:
                case 505:
                case 506:
                case 509:
                case 510:
                case 511:
                case 514:
                case 516:
                case 517:
                case 518:
                case 519:
                case 521:
                case 524:
                case 525:
                case 526:
                case 527:
                case 529:
                case 530:
                case 533:
                case 537:
                case 538:
                case 540:
                case 543:
                case 544:
                case 545:
                case 546:
                case 547:
                case 548:
                case 550:
                case 551:
                case 552:
                case 553:
                case 554:
                case 555:
                case 556:
                case 557:
                case 558:
                case 562:
                case 563:
                case 564:
                case 565:
                case 566:
                case 567:
                case 570:
                case 571:
                case 572:
                case 573:
                case 574:
                case 575:
                case 578:
                case 579:
                case 581:
                case 582:
                case 583:
                case 584:
                case 585:
                case 588:
                case 591:
                case 593:
                case 594:
                case 595:
                case 597:
                case 599:
                case 605:
                case 608:
                case 609:
                case 610:
                case 611:
                case 614:
                case 619:
                case 620:
                case 621:
                case 622:
                case 626:
                case 627:
                case 628:
                case 639:
                case 667:
                    return true;
                // This is the only kind whose answer can change during a parse. It depends on the
                // flag set through SetLoopIsIdentFlag, which starts out as true.
                case 305:
                    return this.LoopIsIdent;
            }

            return false;
        }

        /// <summary>
        /// Always returns true, so a call can sit inside a boolean condition chain and change the
        /// flag without changing the outcome of that condition.
        /// </summary>
        protected bool SetLoopIsIdentFlag(bool state)
        {
            this.LoopIsIdent = state;
            return true;
        }

        /// <summary>
        /// A null token gives a null keyword. Otherwise the static mapper turns the token into a
        /// PivotUnpivotKeywords value, with the enum's type name passed as a string. The keyword
        /// keeps the token's original text alongside the mapped value.
        /// </summary>
        protected SqlPivotUnpivotKeyword ToPivotUnpivotKeyword(Zenletia.Parsers.Coco.Token pivotunpivot)
        {
            if (pivotunpivot == null)
                return null;

            string enumType = typeof(PivotUnpivotKeywords).Name;
            return new SqlPivotUnpivotKeyword(pivotunpivot.val, mapper.GetKeyword<PivotUnpivotKeywords>(pivotunpivot, enumType), ref CreateAtomMetadata(pivotunpivot));
        }

        /// <summary>
        /// Treats a null list as empty, so callers get 0 instead of an exception. For example,
        /// Count&lt;int&gt;(null) returns 0.
        /// </summary>
        protected static int Count<T>(IList<T> list)
        {
            return list?.Count ?? 0;
        }

        /// <summary>
        /// A null token gives null, so optional grammar parts can be passed through directly.
        /// Tokens of kind 4 go through the virtual ToMultiLineAtom; every other kind becomes a
        /// plain SqlIdent. Both keep the token's text and the atom metadata built from it.
        /// </summary>
        protected virtual SqlIdent ToAtom(Zenletia.Parsers.Coco.Token tk)
        {
            if (tk == null)
                return null;

            var ident = tk.kind switch
            {
                4 => ToMultiLineAtom(tk),
                _ => new SqlIdent(tk.val, ref CreateAtomMetadata(tk))
            };

            return ident;
        }

        /// <summary>
        /// Virtual, so a dialect can produce its own multi-line identifier node while ToAtom keeps
        /// choosing when it is used.
        /// </summary>
        protected virtual SqlIdentMultipleLines ToMultiLineAtom(Zenletia.Parsers.Coco.Token tk)
        {
            return new SqlIdentMultipleLines(tk.val, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// A null token gives null. Otherwise the caller's Keyword kind is stored as given,
        /// together with the token's text, without looking anything up.
        /// </summary>
        protected virtual SqlKeyword ToAtom(Zenletia.Parsers.Coco.Token tk, Keyword kind)
        {
            if (tk == null)
                return null;
            return new SqlKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
        }
    }
    #endregion Header
}
