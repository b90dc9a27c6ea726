/*
 * Turns script text into a syntax tree of SQL statements, SQL*Plus-style commands and wrapped
 * bodies. Tokens come from the Scanner through a CommentsFilter into the Unit production, and the
 * resulting unit is wrapped in an OrasSource; a null unit becomes a commented root. SQL
 * statements, expressions and names are handed to an OraParser that is created on first need, kept
 * in `nested`, and then reused. The remaining methods are factories that turn tokens into atoms
 * and nodes, mapping keyword tokens to enum values through the shared mapper. Error messages may
 * come from an optional customizer and are then filled with the last matched and last tested
 * tokens.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Parser;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser.KeywordMapping;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using Zenletia.Matchine.Runtime.Collections;
using Keyword = Miberia.Ora.Script.Ast.Keyword;
using Punctuator = Miberia.Ora.Script.Ast.Punctuator;
namespace Miberia.Ora.Script.Parser
{
    using Zenletia.Matchine.Runtime;

    public partial class ScriptParser : BaseParser<OrasSource>, IScriptParser
    {
        /// <summary>
        /// Format string with a single placeholder, {0}, for the detail inserted into the message.
        /// </summary>
        public const string EncodingCrashErrorFormat = "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";

        /// <summary>
        /// May be null. It is consulted first by GetErrorMessage and is forwarded to every
        /// OraParser this class creates.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
        /// <summary>
        /// Forwarded unchanged to the OraParser constructor each time `nested` is created.
        /// </summary>
        private readonly bool isDynamicSqlContext;
        /// <summary>
        /// Stays null until ParseName or one of the nested parsing methods first needs it. After
        /// that, all of them share this one instance.
        /// </summary>
        private OraParser nested = null;
        /// <summary>
        /// Static singleton shared by every instance; the Create…Keyword and Create…Kind factories
        /// use it to map a token to an enum value.
        /// </summary>
        private static OrasKeywordMapper mapper = OrasKeywordMapper.Instance;
        private static FollowSet StatFollow;
        private static NestingPairs StandardNesting;
        private static RecoverySetup StatRecovery;

        public ScriptParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
            : base(Tokens._IDENT)
        {
            this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
            this.isDynamicSqlContext = isDynamicSqlContext;
        }

        /// <summary>
        /// Wraps the text in a StringBuffer and passes it to the buffer-based Parse overload with
        /// the same file name and cancellation token.
        /// </summary>
        public AstSource Parse(string filename, string code, CancellationToken cancellationToken = default) =>
            Parse(filename, new StringBuffer(code), cancellationToken);

        public ICompound ParseName(string code, CancellationToken cancellationToken = default)
        {
            // Reuses the OraParser already held in `nested`, so name parsing and nested statement
            // parsing share one instance.
            nested ??= new OraParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
            return nested.ParseName(new StringBuffer(code), cancellationToken);
        }

        /// <summary>
        /// Retorna el root del resultado si no es nulo, en caso contrario retorna un compound de tipo comment
        /// </summary>
        public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default) =>
            Parse(null, new Zenletia.Parsers.Coco.Buffers.StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();

        /// <summary>
        /// Number of characters removed, starting at "FAILED TOKEN", when the template has to drop
        /// the failed-token clause.
        /// </summary>
        private const int FailedTokenClauseLength = 51;
        /// <summary>
        /// Added to FailedTokenClauseLength when both clauses are removed. For example, 51 + 58 =
        /// 109 characters are cut, starting at "LAST MATCHING".
        /// </summary>
        private const int LastMatchedTokenClauseLength = 58;

        protected override System.Collections.Immutable.ImmutableArray<String> GetErrorMessage(int code, String exprKind, int line, int col, Token start)
        {
            // Asks the customizer first. A null customizer, or a null result from it, falls
            // through to the base message.
            var customizedErrorMessage = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);

            // A customized message is completed with the token data and returned as a one-element
            // array.
            if (customizedErrorMessage != null)
                return ImmutableArray.Create(FillTokenMatchData(customizedErrorMessage));

            return base.GetErrorMessage(code, exprKind, line, col, start);
        }

        private string FillTokenMatchData(string customizedErrormessage)
        {
            string errorMessage;
            // Uses the full template only when both tokens exist, differ, and the matched token
            // does not sit after the tested one. Arguments {0}–{5} are the matched token's value,
            // line and column, then the tested token's value, line and column.
            if (lastTestedToken is not null && lastMatchedToken is not null && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
                errorMessage = String.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
            else if (lastMatchedToken is not null)
            {
                // Only the matched token is known, so the failed-token clause is cut and three
                // arguments are formatted. The template must contain "FAILED TOKEN"; otherwise
                // IndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
                customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
                errorMessage = String.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
            }
            else
                errorMessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal), FailedTokenClauseLength + LastMatchedTokenClauseLength);

            return errorMessage;
        }

        /// <summary>
        /// Scans every token through the comments filter, runs the Unit production on them, and
        /// wraps the result.
        /// </summary>
        protected override OrasSource ParseSource() => CreateSource(Unit(CommentsFilter.ScanAll()));

        protected virtual OrasSource CreateSource(OrasUnit unit)
        {
            // A null unit still yields a source: its metadata is built without the unit and its
            // root is a commented placeholder.
            if (unit == null)
                return new OrasSource(CreateSourceMetadata(), CreateCommentedRoot());

            return new OrasSource(CreateSourceMetadata(unit), unit);
        }

        /// <summary>
        /// The filter is built from this parser; the given scanner argument is not passed to it.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner) => new CommentsFilter(this);

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) => new Scanner(buffer);

        /// <summary>
        /// Returns false for every token, so this check treats no token as an identifier.
        /// </summary>
        protected override bool IsIdent(Token tk) => false;

        #region  Nested Parsing


        /// <summary>
        /// Requires at least one token in the fragment. When validateStart is true, the nested
        /// parser must also accept the first token as the start of a SQL sentence.
        /// </summary>
        private static bool InitializeNestedParser(in Fragment<Token> s2, OraParser nested, bool validateStart = false) =>
            s2.GetCount(1) >= 1 && (!validateStart || nested.IsSqlSentenceStart(s2[0]));

        /// <summary>
        /// Delegates the token stream at the cursor to the OraParser, which creates `nested` if
        /// needed and requires a valid SQL start. A result that is not an IScriptTopLevelElement
        /// becomes null through the `as` cast.
        /// </summary>
        private IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
        {
            try
            {
                return BaseParser.Nest<ScriptParser, OraParser, string, Compound>(ref cursor, this, "", (in Fragment<Token> s, ScriptParser host, out OraParser target) => InitializeNestedParser(in s, target = host.nested ??= new OraParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext), true),
                           (OraParser p, in Fragment<Token> c, string e) => p.Parse(in c, default)) as IScriptTopLevelElement;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Works like SqlStat, but parses only the wrappable statement part. The same start check
        /// applies, and any exception gives null.
        /// </summary>
        private OraCreateWrappedElement WrappableStatement(ref Cursor<Token> cursor)
        {
            try
            {
                return BaseParser.Nest<ScriptParser, OraParser, string, OraCreateWrappedElement>(ref cursor, this, "", (in Fragment<Token> s, ScriptParser host, out OraParser target) => InitializeNestedParser(in s, target = host.nested ??= new OraParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext), true),
                           (OraParser p, in Fragment<Token> c, string e) => p.ParseWrappableStatementPart(in c, default));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Passes validateStart as false, so any non-empty fragment is attempted as an expression;
        /// failures and exceptions give null.
        /// </summary>
        private SqlExpr SqlExpression(ref Cursor<Token> cursor)
        {
            try
            {
                return BaseParser.Nest<ScriptParser, OraParser, string, SqlExpr>(ref cursor, this, "", (in Fragment<Token> s, ScriptParser host, out OraParser target) => InitializeNestedParser(in s, target = host.nested ??= new OraParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext)),
                           (OraParser p, in Fragment<Token> c, string e) => p.ParseSqlExpr(in c, default));
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Utils

        /// <summary>
        /// Creates a statement with an optional termination, covering a single terminator
        /// </summary>
        protected OrasStatWithTermination CreateStatementWithTermination(IScriptTopLevelElement stat, Token sc)
        {
            // A null terminator gives an empty option. Semicolon and slash tokens get their own
            // termination kinds, and any other token kind gives null instead of a statement.
            if (sc == null)
                return new OrasStatWithTermination(stat, Option.Empty);

            if (sc.kind == Tokens._SEMICOLON)
                return new OrasStatWithTermination(stat, CreateStatementTermination(StatementTerminationEnum.Semicolon, sc));

            if (sc.kind == Tokens._SLASH)
                return new OrasStatWithTermination(stat, CreateStatementTermination(StatementTerminationEnum.SlashLine, sc));

            return null;
        }

        /// <summary>
        /// Creates a statement with an optional termination, covering Slash with two extra tokens.
        /// </summary>
        protected OrasStatWithTermination CreateStatementWithTermination(IScriptTopLevelElement stat, Token nl1, Token sh, Token nl2)
        {
            OrasStatementTermination statementTermination = null;
            // A slash token wins and is used as the SlashLine referent. Otherwise the termination
            // is a BlankLine whose metadata comes from nl2.
            if (sh != null)
                statementTermination = CreateStatementTermination(StatementTerminationEnum.SlashLine, sh);
            else
                statementTermination = CreateStatementTermination(StatementTerminationEnum.BlankLine, nl2);

            return new OrasStatWithTermination(stat, statementTermination);
        }

        /// <summary>
        /// Copies the collected statements into an immutable sequence for the unit.
        /// </summary>
        private OrasUnit CreateUnit(IList<IScriptStat> stats) => new OrasUnit(stats.ToSeq());

        /// <summary>
        /// The termination's position metadata comes from the referent token: the semicolon, slash
        /// or newline.
        /// </summary>
        protected OrasStatementTermination CreateStatementTermination(StatementTerminationEnum kind, Token referent) =>
             new OrasStatementTermination(kind, ref base.CreateAtomMetadata(referent));

        #endregion

        #region CreateWrappedElement Sentence

        protected virtual OrasStat CreateCreateWrappedElementStat(OrasCreateWrappedElement wrappedElement, Token slash)
        {
            // Without a slash, the wrapped element is returned itself, with no termination node.
            if (slash != null)
                return new OrasStatWithTermination(wrappedElement, CreateStatementTermination(StatementTerminationEnum.SlashLine, slash));
            else
                return wrappedElement;
        }

        protected virtual OrasCreateWrappedElement CreateCreateWrappedElement(OraCreateWrappedElement definitionQuery, OrasWrappedBody wrappedBody) =>
            new OrasCreateWrappedElement(definitionQuery, wrappedBody);

        protected virtual OrasWrappedBody CreateWrappedBody(Token tkWrapped, IList<Token> tkLines, Token tkWrappedBodyEnd)
        {
            // Mutates the caller's list by appending the end token, so the end token becomes the
            // final body line. Tokens whose value is null or empty are dropped. For example,
            // values "a", "" and "b" plus end "c" give three lines: a, b, c.
            tkLines.Add(tkWrappedBodyEnd);
            var wLines = Zenletia.Common.AST.Sequence.Create(tkLines.Where(x => !String.IsNullOrEmpty(x.val)).Select(x => CreateWrappedLineCompound(NewWrappedLine(x))).ToList());
            return new OrasWrappedBody(ToAtom(tkWrapped, Keyword.Wrapped), wLines);
        }

        protected virtual OrasKeyword ToAtom(Token tk, Keyword kind)
        {
            // Every ToAtom overload and NewWrappedLine maps a null token to null, so optional
            // grammar parts can be passed through directly.
            if (tk == null) return null;

            return new OrasKeyword(tk.val, kind, ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasIdent ToAtom(Token tk)
        {
            if (tk == null) return null;

            return new OrasIdent(tk.val, ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasWrappedLine NewWrappedLine(Token tk)
        {
            if (tk == null) return null;

            return new OrasWrappedLine(tk.val, ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasWrappedLineCompound CreateWrappedLineCompound(OrasWrappedLine wrappedLine) =>
            new OrasWrappedLineCompound(wrappedLine);

        #endregion

        /// <summary>
        /// Punctuator atoms keep only their kind and position; the token text is not stored.
        /// </summary>
        private OrasPunctuator ToAtom(Token tk, Punctuator kind)
        {
            if (tk != null)
                return new OrasPunctuator(kind, ref base.CreateAtomMetadata(tk));
            return null;
        }

        /// <summary>
        /// sc must not be null, because its kind is read directly. Tokens other than a semicolon or
        /// slash give null.
        /// </summary>
        protected virtual OrasEmptyStat CreateEmptyStat(Token sc)
        {
            if (sc.kind == Tokens._SEMICOLON)
                return new OrasEmptyStat(CreateStatementTermination(StatementTerminationEnum.Semicolon, sc));

            if (sc.kind == Tokens._SLASH)
                return new OrasEmptyStat(CreateStatementTermination(StatementTerminationEnum.SlashLine, sc));

            return null;
        }

        protected static T Nop<T>(T x) => x;
        /// <summary>
        /// Treats a null list as empty, so it returns 0 rather than throwing.
        /// </summary>
        protected static int Count<T>(IList<T> list) => list != null ? list.Count : 0;

        #region SqlPlus

        private OrasTextArgument ToTextArgument(Token tk)
        {
            if (tk != null)
                return new OrasTextArgument(tk.val, ref base.CreateAtomMetadata(tk));

            return null;
        }

        protected virtual IOrasScriptTopLevelCommand CreateStart(Token startToken, IList<Token> arguments)
        {
            // Every argument token becomes a text argument in the same order.
            var args = arguments.Select(x => ToTextArgument(x)).ToList();
            Choice<OrasKeyword, OrasPunctuator> fileKeyword;
            // START becomes a keyword, while AT and DOUBLEAT become punctuators. Any other token
            // kind throws ArgumentException.
            switch (startToken.kind)
            {
                case Tokens.START: fileKeyword = ToAtom(startToken, Keyword.Start); break;
                case Tokens.AT: fileKeyword = ToAtom(startToken, Punctuator.At); break;
                case Tokens.DOUBLEAT: fileKeyword = ToAtom(startToken, Punctuator.DoubleAt); break;
                default: throw new ArgumentException("Must be Start, At or DoubleAt", nameof(startToken));
            }

            return new OrasStart(fileKeyword, Zenletia.Common.AST.Sequence.Create(args));
        }

        protected virtual IOrasScriptTopLevelCommand CreatePrompt(Token promptTk, Token arguments)
        {
            return new OrasPrompt(ToAtom(promptTk, Keyword.Prompt), ToTextArgument(arguments));
        }

        protected virtual OrasWheneverError CreateWheneverError(Token wheneverTk, Token errorKindTk, OrasExitClause exitClause, OrasContinueClause continueClause)
        {
            // The exit clause takes precedence when both are given. Otherwise the continue clause
            // is used, which may itself be null.
            Choice<OrasExitClause, OrasContinueClause> whenErrorClause = exitClause != null ? exitClause : continueClause;

            return new OrasWheneverError(ToAtom(wheneverTk, Keyword.Whenever), CreateWheneverErrorKind(errorKindTk), whenErrorClause);
        }

        protected virtual OrasWheneverErrorKind CreateWheneverErrorKind(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(WheneverErrorKindEnum);
            // The mapper receives both the token and the enum's name and returns the matching enum
            // member. The same pattern is used in each Create…Keyword and Create…Kind factory
            // below.
            return new OrasWheneverErrorKind(tk.val, mapper.GetKeyword<WheneverErrorKindEnum>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasSuccessFailureWarning CreateSuccessFailureWarning(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(SuccessFailureWarningEnum);
            return new OrasSuccessFailureWarning(tk.val, mapper.GetKeyword<SuccessFailureWarningEnum>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasCommitRollbackNone CreateCommitRollbackNone(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(CommitRollbackNoneEnum);
            return new OrasCommitRollbackNone(tk.val, mapper.GetKeyword<CommitRollbackNoneEnum>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasExitClause CreateExitClause(Token exitTk, OrasExitClauseArgument argument, Token commitRollbackTk) =>
            new OrasExitClause(CreateExitQuitKeyword(exitTk), argument, CreateCommitRollbackNone(commitRollbackTk));

        protected virtual OrasContinueClause CreateContinueClause(Token continueTk, Token continueArgumentTk) =>
            new OrasContinueClause(ToAtom(continueTk, Keyword.Continue), CreateCommitRollbackNone(continueArgumentTk));

        protected virtual OrasExitClauseArgument CreateExitClauseArgument(Token successFailureWarningToken, SqlExpr sqlExpr)
        {
            Choice<OrasSuccessFailureWarning, SqlExpr> optionalElse;
            // A SQL expression takes precedence over a success, failure or warning keyword. The
            // keyword is used only when the expression is null.
            if (sqlExpr != null)
                optionalElse = sqlExpr;
            else
                optionalElse = CreateSuccessFailureWarning(successFailureWarningToken);

            return new OrasExitClauseArgument(optionalElse);
        }

        protected virtual OrasLiteralExpr CreateLiteralExpr(Token ident)
        {
            return new OrasLiteralExpr(ToAtom(ident));
        }

        protected virtual OrasOnOffKeyword CreateOnOffKeyword(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(OnOffEnum);
            return new OrasOnOffKeyword(tk.val, mapper.GetKeyword<OnOffEnum>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasExitQuitKeyword CreateExitQuitKeyword(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(ExitQuitEnum);
            return new OrasExitQuitKeyword(tk.val, mapper.GetKeyword<ExitQuitEnum>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual OrasPositionKeyword CreatePositionKeyword(Token tk)
        {
            if (tk == null) return null;

            var enumName = nameof(Position);
            return new OrasPositionKeyword(tk.val, mapper.GetKeyword<Position>(tk, enumName), ref base.CreateAtomMetadata(tk));
        }

        protected virtual IOrasScriptTopLevelCommand CreateAppend(Token appendTk, Token argument)
        {
            return new OrasAppend(ToAtom(appendTk, Keyword.Append), ToTextArgument(argument));
        }

        protected virtual IOrasScriptTopLevelCommand CreateArchiveLog(Token archvieTk, Token logTk, Token listTk)
        {
            // Each of the three tokens becomes its own keyword atom. A null token gives a null
            // part through ToAtom.
            return new OrasArchiveLog(ToAtom(archvieTk, Keyword.Archive), ToAtom(logTk, Keyword.Log), ToAtom(listTk, Keyword.List));
        }

        /// <summary>
        /// The text is an already built literal expression; only the FORMAT token is converted
        /// here.
        /// </summary>
        protected virtual OrasFormatClause CreateFormatClause(Token formatTk, OrasLiteralExpr text) =>
            new OrasFormatClause(ToAtom(formatTk, Keyword.Format), text);

        #endregion
    }
}
