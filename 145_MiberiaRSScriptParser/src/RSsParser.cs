// Added: Miberia.RS.Script.Parser.RSsParser, the parser of Redshift scripts (204's RSLoaderProvider makes it
// as the IRepoLoader of the Redshift language: new RSsParser(errorMessageCustomizer, false)), is used by the
// first commit but not held by it; written from that caller on the pattern of its twin, the PostgreSQL script
// parser (078 PgsParser, itself after 159 HvsParser and 124 AnsisParser). A script is a sequence of
// statements handed to the nested Redshift parser (197 RSParser) with an optional ';' (RSsStatWithTermination)
// and lone ';' (RSsEmtpyStat); a statement the nested parser refuses is skipped up to the next ';' and kept as
// an error node.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.Parser;
using Miberia.Common.Collections;
using Miberia.RS.Script.Ast;
using Miberia.RS.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.RS.Script.Parser;

/// <summary>
/// Turns a script into a list of statements. The text of each statement is parsed by the nested
/// RSParser, and comments are filtered out of the token stream first.
/// </summary>
public class RSsParser : BaseParser<RSsSource>, IScriptParser
{
    public static class RecoveryErrorCodes
    {
        public const int _FORCED_RECOVERY = 63;
        /// <summary>
        /// The error code reported by StatRecovery when a statement is skipped up to the next
        /// semicolon.
        /// </summary>
        public const int _STATEMENT_RECOVERY = 64;
        public const int _LAST_ERROR_CODE = 65;
    }

    protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    protected readonly bool isDynamicSqlContext;
    /// <summary>
    /// Character counts that FillTokenMatchData cuts out of a customized message. They must match
    /// the exact length of the failed-token clause and the last-matching clause of that text.
    /// </summary>
    private const int FailedTokenClauseLength = 51;
    private const int LastMatchedTokenClauseLength = 58;
    /// <summary>
    /// Created on first use by ParseName or SqlStat, then shared by both. It inherits the
    /// customizer and dynamic-SQL flag of this instance.
    /// </summary>
    private RSParser nested;

    private static FollowSet SemiColonFollow;

    /// <summary>
    /// Set once in the static constructor and shared by every instance.
    /// </summary>
    protected static NestingPairs StandardNesting;

    protected static RecoverySetup StatRecovery;

    public RSsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(Tokens._IDENT)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    /// <summary>
    /// Same as the other constructor, except the identifier token kind is chosen by the caller
    /// instead of Tokens._IDENT.
    /// </summary>
    public RSsParser(int identKind, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(identKind)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public virtual AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
    {
        return Parse(filename, new StringBuffer(code), cancellationToken);
    }

    /// <summary>The nested RSParser is made once and kept, so names and statements reuse it.</summary>
    public ICompound ParseName(string code, CancellationToken cancellationToken = default)
    {
        nested ??= new RSParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
        return nested.ParseName(new StringBuffer(code), cancellationToken);
    }

    public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
    {
        // Parse can return null. In that case, and when the root is null, a root holding only
        // comments is returned, so the caller always gets a compound.
        Compound compound = Parse(null, new StringBuffer(code), cancellationToken)?.Root;
        return compound ?? CreateCommentedRoot();
    }

    protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
    {
        // A message from the customizer takes precedence. The base message is used when there is
        // no customizer or it returns null.
        var parsingErrorMessage = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
        if (parsingErrorMessage != null)
        {
            return [FillTokenMatchData(parsingErrorMessage)];
        }
        return base.GetErrorMessage(code, exprKind, line, col, start);
    }

    // %0 - last matched token
    // %1 - last matched token line
    // %2 - last matched token column
    // %3 - failed token
    // %4 - failed token line
    // %5 - failed token column
    private string FillTokenMatchData(string customizedErrormessage)
    {
        string newMessage = customizedErrormessage;
        // All six placeholders are filled only when both tokens exist, differ, and the matched
        // token does not come after the tested one.
        if (lastTestedToken != null && lastMatchedToken != null && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
        {
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
        }
        else if (lastMatchedToken != null)
        {
            // Only the last matched token is known. The failed-token clause is removed first so
            // that only placeholders 0 to 2 remain to be formatted.
            customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
        }
        else
        {
            // No token matched. Both clauses, 58 + 51 = 109 characters starting at "LAST
            // MATCHING", are cut out and the message is returned without formatting.
            newMessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal), LastMatchedTokenClauseLength + FailedTokenClauseLength);
        }
        return newMessage;
    }

    protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        return new CommentsFilter(this);
    }

    protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
    {
        return new Scanner(buffer);
    }

    protected override RSsSource ParseSource()
    {
        // CommentsFilter.ScanAll supplies the token stream with trivia already taken out. A null
        // unit still yields a source through CreateSource.
        return CreateSource(Unit(CommentsFilter.ScanAll()));
    }

    /// <summary>A script that does not match still yields a source, with a root that holds only comments.</summary>
    protected virtual RSsSource CreateSource(RSsUnit unit)
    {
        return unit == null
            ? new RSsSource(CreateSourceMetadata(null), CreateCommentedRoot())
            : new RSsSource(CreateSourceMetadata(unit), unit);
    }

    /// <summary>
    /// Every token is accepted as an identifier at this level; the nested RSParser makes the real decision.
    /// </summary>
    protected override bool IsIdent(Token tk)
    {
        return true;
    }

    /// <summary>
    /// Nest receives this result through the initializer lambda in SqlStat. It is true when
    /// tokens.GetCount(1) is positive.
    /// </summary>
    protected static bool InitializeNestedParser(in Fragment<Token> tokens) =>
        tokens.GetCount(1) > 0;

    protected virtual IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            // The lambdas are static, so the parser is passed in as host. The nested RSParser is
            // stored back on host so later statements reuse it.
            return Nest(ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, RSsParser host, out RSParser nested) =>
                {
                    host.nested ??= new RSParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
                    nested = host.nested;
                    return InitializeNestedParser(in tokens);
                },
                static (nested, in tokens, version) =>
                    nested.Parse(in tokens, default)) as
                IScriptTopLevelElement;
        }
        catch (Exception)
        {
            // An exception from the nested parse is swallowed and turned into a null result for
            // Statement to judge.
            return null;
        }
    }

    protected virtual RSsUnit CreateUnit(IList<IScriptStat> stats)
    {
        return new RSsUnit(stats.ToSeq());
    }

    protected virtual RSsStat CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator)
    {
        return new RSsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.Semicolon));
    }

    protected virtual RSsStat CreateEmptyStat(Token terminator)
    {
        return new RSsEmtpyStat(ToPunctuator(terminator, Punctuator.Semicolon));
    }

    /// <summary>
    /// A null token gives a null punctuator. This is how a statement without a trailing ';' ends up
    /// with no terminator.
    /// </summary>
    private RSsPunctuator ToPunctuator(Token tk, Punctuator kind)
    {
        return tk == null ? null : new RSsPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
    }

    /// <summary>
    /// Matches one or more SemiColonStatement items and succeeds only if they consume every token.
    /// If the nested parser accepts both statements, "SELECT 1; SELECT 2" gives two statements: the
    /// first with a ';' terminator and the second with none.
    /// </summary>
    protected virtual RSsUnit Unit(IEnumerable<Token> s)
    {
        CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
        uint flags = 0u;
        int root = 0;
        IList<IScriptStat> stats = null;
        int statsLength = 0;
        if (AllocOps.MλAlloc(s, ref cursor))
        {
            root = cursor.c.RootIndex;
            // Bit 0 of flags records whether at least one statement has been bound. It starts
            // cleared, so an empty match falls through to the reset below.
            flags &= ~1u;
            statsLength = stats == null ? 0 : stats.Count;
            while (true)
            {
                // Each attempt is saved first so that a failed attempt can be rolled back without
                // moving the cursor.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                IRSsScriptStatement match = SemiColonStatement(in fragment);
                if (FailTestOps.MλIsFail(match))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                IScriptStat stat = match;
                // A null statement also ends the loop, even when it was not reported as a fail.
                if (stat == null)
                {
                    break;
                }
                MatcherOps.AddBinding<IScriptStat, IScriptStat>(ref stats, stat);
                flags |= 1u;
                statsLength = stats == null ? 0 : stats.Count;
            }
            if ((flags & 1u) != 0u)
            {
                // Trims the list to the count recorded after the last successful binding.
                MatcherOps.SetLength(stats, statsLength);
                // Tokens left over mean the script was not fully consumed. The unit is then
                // dropped and null is returned.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateUnit(stats);
                }
            }
        }
        // Returns the cursor to where this rule started, so the caller sees no consumed tokens.
        cursor.c.Reset(root);
        return null;
    }

    /// <summary>
    /// A statement with an optional trailing semicolon, else a lone semicolon (an empty statement).
    /// </summary>
    protected virtual IRSsScriptStatement SemiColonStatement(in Fragment<Token> s)
    {
        // Two alternatives are tried in order. The first is a statement followed by an optional
        // ';'. The second is a lone ';', which becomes an empty statement.
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            IScriptTopLevelElement stat = Statement(in fragment);
            if (FailTestOps.MλIsFail(stat))
            {
                // The statement alternative failed. Rolling back and resetting to root lets the
                // second alternative start from the same token.
                cursor.c.Rollback();
                cursor.c.Reset(root);
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                Token terminator = null;
                cursor.c.Save();
                // Looks ahead one token for a terminator. Restore puts back a non-';' token, or
                // the end of input, so the next round reads it.
                if (cursor.c.MoveNext())
                {
                    Token candidate = cursor.c.Value;
                    bool matched = candidate != null && candidate.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType));
                    if (matched)
                    {
                        MλMatched(candidate);
                        terminator = candidate;
                    }
                    else
                    {
                        MλFailed(candidate);
                        cursor.c.Restore();
                    }
                }
                else
                {
                    cursor.c.Restore();
                }
                cursor.c.SyncParent();
                // The terminator is null when no ';' followed. ToPunctuator then yields no
                // punctuator for it.
                return CreateStatWithTermination(stat, terminator);
            }
        }

        // Reached only after the statement alternative failed. The cursor is allocated again over
        // the same fragment.
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                Token terminator = cursor.c.Value;
                bool matched = terminator != null && terminator.MλMatch<RObjectType>(Tokens._SEMICOLON, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(terminator);
                    cursor.c.SyncParent();
                    return CreateEmptyStat(terminator);
                }
                // The token was not ';', so neither alternative matched.
                MλFailed(terminator);
            }
        }
        // Nothing is consumed on failure, and null tells Unit to stop.
        cursor.c.Reset(root);
        return null;
    }

    static RSsParser()
    {
        SemiColonFollow = new FollowSet.Builder
        {
            { Tokens._SEMICOLON }
        };
        StandardNesting = new NestingPairs.Builder
        {
            { Tokens._LPAR, Tokens._RPAR },
        };
        // Recovery skips ahead to the next semicolon, treating parentheses as nested pairs so a semicolon
        // inside them does not end the statement; the semicolon is not eaten and still serves as the
        // terminator.
        StatRecovery = new RecoverySetup(RecoveryErrorCodes._STATEMENT_RECOVERY, "STATEMENT", default(StartSet), SemiColonFollow, StandardNesting, false);
    }

    protected virtual IScriptTopLevelElement Statement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            // SqlStat advances the shared cursor itself, through Nest.
            IScriptTopLevelElement match = SqlStat(ref cursor.c);
            if (!FailTestOps.MλIsFail(match))
            {
                cursor.c.SyncParent();
                return match;
            }
            cursor.c.Reset(root);
        }
        // When the nested parser refuses the statement, recovery skips up to the next ';' at
        // parenthesis depth zero. The skipped tokens become an RSsStatWithTermination error node.
        RSsStatWithTermination recovered = TryRecover(in s, StatRecovery, RSsStatWithTermination.Factory);
        if (!FailTestOps.MλIsFail(recovered))
        {
            return recovered;
        }
        return null;
    }
}
