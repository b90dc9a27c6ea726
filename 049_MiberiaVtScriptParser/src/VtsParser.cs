/*
 * Parses a script into a unit of semicolon-terminated statements and hands the tokens of each
 * statement to a nested VtParser for the SQL itself. ParseSource scans all tokens through the
 * comments filter, and Unit loops SemiColonStatement until no further statement matches. Each
 * Statement first tries SqlStat, then falls back to error recovery configured to stop at
 * semicolons. One VtParser is created on first need, then shared by ParseName and SqlStat. Error
 * messages can go through an optional customizer, whose placeholders FillTokenMatchData fills from
 * the last matched and last tested tokens.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Script.Ast;
using Miberia.Vt.Sql.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Vt.Script.Parser;

public partial class VtsParser : BaseParser<VtsSource>, IScriptParser
{
    public const string EncodingCrashErrorFormat =
        "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";

    /// <summary>
    /// Character counts cut from a customized message by FillTokenMatchData: 51 from its FAILED
    /// TOKEN marker, or 51 + 58 = 109 from its LAST MATCHING marker.
    /// </summary>
    private const int FailedTokenClauseLength = 51;
    private const int LastMatchedTokenClauseLength = 58;

    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    private readonly bool isDynamicSqlContext;
    /// <summary>
    /// Created lazily by ParseName or SqlStat, then reused by every later call on this instance.
    /// </summary>
    private VtParser nested;

    /// <summary>
    /// These three are filled once by the static constructor and only read afterwards.
    /// </summary>
    private static FollowSet SemiColonFollow;
    private static NestingPairs StandardNesting;
    private static RecoverySetup StatRecovery;

    /// <summary>
    /// The base constructor is given the _IDENT kind, and both options are passed on unchanged to
    /// the nested VtParser.
    /// </summary>
    public VtsParser(
        ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null,
        bool isDynamicSqlContext = false)
        : base(Tokens._IDENT)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
    {
        return Parse(filename, new StringBuffer(code), cancellationToken);
    }

    public ICompound ParseName(string code, CancellationToken cancellationToken = default)
    {
        if (nested == null)
        {
            nested = new VtParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
        }

        return nested.ParseName(new StringBuffer(code), cancellationToken);
    }

    public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
    {
        // Parses without a file name; a null result or a null Root falls back to an empty
        // commented root.
        return Parse(null, new StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();
    }

    /// <summary>
    /// When a customizer exists and returns a message, that message replaces the base one entirely
    /// and comes back as a one-element array; otherwise the base builds the message.
    /// </summary>
    protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
    {
        var errorMessage = parsingErrorMessageCustomizer
            ?.GetErrorMessage(code, exprKind, line, col, start);

        if (errorMessage != null)
        {
            return ImmutableArray.Create(FillTokenMatchData(errorMessage));
        }
        else
        {
            return base.GetErrorMessage(code, exprKind, line, col, start);
        }
    }

    /// <summary>
    /// Picks one of three cases, depending on which of the last matched and last tested tokens are
    /// known.
    /// </summary>
    private string FillTokenMatchData(string customizedErrormessage)
    {
        // Both tokens are known and distinct, and the matched one is not after the tested one, so
        // placeholders {0} to {5} get the matched value, line and column, then the tested ones.
        // E.g. matched ")" at 3:10 and tested "FROM" at 3:12 fill all six.
        if (lastTestedToken != null && lastMatchedToken != null
            && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
        {
            return string.Format(
                customizedErrormessage,
                lastMatchedToken.val,
                lastMatchedToken.line,
                lastMatchedToken.col,
                lastTestedToken.val,
                lastTestedToken.line,
                lastTestedToken.col);
        }

        // Only the matched token is usable here, so 51 characters are cut starting at FAILED TOKEN
        // and {0} to {2} get the matched token. The message must contain that marker with at least
        // 51 characters from it on, or Remove throws.
        if (lastMatchedToken != null)
        {
            customizedErrormessage = customizedErrormessage.Remove(
                customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
            return string.Format(
                customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
        }

        // With no matched token, 109 characters starting at LAST MATCHING are cut and the rest is
        // returned without string.Format.
        return customizedErrormessage.Remove(
            customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal),
            FailedTokenClauseLength + LastMatchedTokenClauseLength);
    }

    protected override CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        return new CommentsFilter(this);
    }

    protected override Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
    {
        return new Scanner(buffer);
    }

    #region INITIATOR

    protected override VtsSource ParseSource()
    {
        // A null unit, from no match or from tokens left over, becomes a source with an empty
        // commented root in CreateSource.
        return CreateSource(Unit(CommentsFilter.ScanAll()));
    }

    protected virtual VtsSource CreateSource(VtsUnit unit)
    {

        return unit is null
            ? new VtsSource(CreateSourceMetadata(null), CreateCommentedRoot())
            : new VtsSource(CreateSourceMetadata(unit), unit);
    }

    #endregion

    #region ATOMIC

    /// <summary>
    /// Reports no token as an identifier, whatever its kind.
    /// </summary>
    protected override bool IsIdent(Token tk)
    {
        return false;
    }

    #endregion

    #region COMMON

    /// <summary>
    /// True only for a non-empty fragment; when validateStart is set, the nested parser must also
    /// accept the first token as the start of SQL.
    /// </summary>
    private static bool InitializeNestedParser(in Fragment<Token> s2, VtParser nested, bool validateStart = false)
    {
        return s2.GetCount() > 0 && (!validateStart || nested.IsSqlStart(s2[0]));
    }

    #endregion

    #region EXPRESSIONS

    /// <summary>
    /// Runs the nested SQL parser over the statement's tokens through Nest, and the init step turns
    /// down a fragment that is empty or does not start like SQL. A result that is not an
    /// IScriptTopLevelElement becomes null through the as cast, and any exception also yields null
    /// instead of propagating.
    /// </summary>
    private IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            return Nest(
                ref cursor,
                this,
                string.Empty,
                (in Fragment<Token> tokens, VtsParser host, out VtParser nested) =>
                {
                    // Reuses the instance's nested parser, creating it on first use with the same
                    // customizer and dynamic-SQL flag.
                    nested = host.nested ??=
                        new VtParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
                    return InitializeNestedParser(tokens, nested, validateStart: true);
                },
                (VtParser nested, in Fragment<Token> tokens, string ctx) => nested.Parse(in tokens, default)) as IScriptTopLevelElement;
        }
        catch (Exception)
        {
            return null;
        }
    }

    protected virtual VtsUnit CreateUnit(IList<IScriptStat> stats)
    {
        return new VtsUnit(stats.ToSeq());
    }

    protected virtual VtsStat CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator)
    {
        // A null terminator, when no semicolon followed the statement, gives a null punctuator.
        return new VtsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.SEMICOLON));
    }

    protected virtual IVtsScriptStatement CreateEmptyStat(Token terminator)
    {
        return new VtsEmptyStat(ToPunctuator(terminator, Punctuator.SEMICOLON));
    }

    VtsKeyword ToKeyword(Token tk, Keyword kind)
    {
        return tk == null
            ? null
            : new VtsKeyword(tk.val, kind, CreateAtomMetadata(tk, default));
    }

    /// <summary>
    /// A null token gives null, which keeps optional punctuation absent.
    /// </summary>
    VtsPunctuator ToPunctuator(Token tk, Punctuator kind)
    {
        return tk == null
            ? null
            : new VtsPunctuator(tk.val, kind, CreateAtomMetadata(tk, default));
    }

    #endregion

    #region GRAMMAR IMPLEMENTATION

    #region Unit

    /// <summary>
    /// Matches one or more SemiColonStatement items and succeeds only if they consume the whole
    /// token stream. Empty input, no first statement or leftover tokens reset the cursor and return
    /// null.
    /// </summary>
    private VtsUnit Unit(IEnumerable<Token> s)
    {
        CursorForEnum<Token> c = default;
        var rIdx = 0;
        if (s.MλAlloc(ref c))
        {
            rIdx = c.c.RootIndex;
            var s1Err = false;
            IList<IScriptStat> h1 = null;
            var count = h1 == null ? 0 : h1.Count;
            while (true)
            {
                // Each attempt is saved so a failed one can be rolled back, leaving the cursor
                // after the last good statement.
                c.c.Save();
                var s2 = c.c.CreateFragment();
                var res = SemiColonStatement(s2);
                if (res.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();

                IScriptStat item = res;
                if (item == null)
                {
                    break;
                }

                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref h1, item);
                // s1Err becomes true once at least one statement has been added, and the unit is
                // built only then.
                s1Err = true;
                count = (h1 == null ? 0 : h1.Count);
            }

            if (s1Err)
            {
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(h1, count);
                // Another token after the last statement means input is left unparsed, so the unit
                // fails.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateUnit(h1);
                }
            }
        }

        c.c.Reset(rIdx);
        return null;
    }

    /// <summary>
    /// Tries two alternatives in order: a statement with an optional trailing semicolon, then a
    /// lone semicolon as an empty statement. E.g. "SELECT 1;" gives the first with a terminator,
    /// "SELECT 1" the first with a null terminator, and ";" alone the second.
    /// </summary>
    protected IVtsScriptStatement SemiColonStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        var rIdx = 0;
        if (s.MλAlloc(out c))
        {
            rIdx = c.c.RootIndex;
            c.c.Save();
            var s2 = c.c.CreateFragment();
            var h1 = Statement(s2);
            if (h1.MλIsFail())
            {
                c.c.Rollback();
                c.c.Reset(rIdx);
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                Token h2 = null;
                c.c.Save();
                if (c.c.MoveNext())
                {
                    // A token other than a semicolon is recorded as failed and restored, so it is
                    // left for the next statement instead of ending this one.
                    if (c.c.Value != null
                        && c.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                    {
                        this.MλMatched(c.c.Value);
                        h2 = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                    }
                }

                c.c.SyncParent();
                return CreateStatWithTermination(h1, h2);
            }
        }

        // A fresh cursor over the same fragment, after the first alternative was rolled back.
        if (s.MλAlloc(out c))
        {
            rIdx = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value != null
                    && c.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                {
                    this.MλMatched(c.c.Value);
                    var h3 = c.c.Value;
                    c.c.SyncParent();
                    return CreateEmptyStat(h3);
                }

                this.MλFailed(c.c.Value);
            }
        }

        // Neither alternative matched, so the cursor returns to its root index.
        c.c.Reset(rIdx);
        return null;
    }

    /// <summary>
    /// Tries the SQL parse first; on failure the cursor is reset and TryRecover, given
    /// StatRecovery, builds a VtsStatWithTermination through its Factory.
    /// </summary>
    protected IScriptTopLevelElement Statement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c;
        var rIdx = 0;
        if (s.MλAlloc(out c))
        {
            rIdx = c.c.RootIndex;
            var res1 = SqlStat(ref c.c);
            if (!res1.MλIsFail())
            {
                c.c.SyncParent();
                return res1;
            }
        }

        c.c.Reset(rIdx);
        var res2 = TryRecover<VtsStatWithTermination>(s, StatRecovery, VtsStatWithTermination.Factory);
        if (!res2.MλIsFail())
        {
            return res2;
        }

        return null;
    }

    /// <summary>
    /// Builds the recovery setup once: error code 70 labelled STATEMENT, a default start set, the
    /// semicolon as the only follow token and parentheses as the nesting pair.
    /// </summary>
    static VtsParser()
    {
        FollowSet.Builder followBuilder1;
        NestingPairs.Builder nestingBuilder1;
        followBuilder1 = new FollowSet.Builder();
        followBuilder1.Add(Tokens._SEMICOLON);
        SemiColonFollow = followBuilder1;
        nestingBuilder1 = new NestingPairs.Builder();
        nestingBuilder1.Add(Tokens._LPAR, Tokens._RPAR);
        StandardNesting = nestingBuilder1;
        StatRecovery =
            new RecoverySetup(RecoveryErrorCodes._STATEMENT_RECOVERY, "STATEMENT", default(StartSet), SemiColonFollow,
                StandardNesting);
    }

    /// <summary>
    /// _STATEMENT_RECOVERY feeds StatRecovery, and _LAST_ERROR_CODE is the highest of the three
    /// codes.
    /// </summary>
    public static class RecoveryErrorCodes {
        public const int _FORCED_RECOVERY = 69;

        public const int _STATEMENT_RECOVERY = 70;

        public const int _LAST_ERROR_CODE = 71;
    }

    #endregion

    #endregion
}
