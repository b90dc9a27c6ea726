// Added: Miberia.Pg.Script.Parser.PgsParser, the parser of PostgreSQL scripts (211's PgLoaderProvider makes
// it as the IRepoLoader of the PostgreSQL language: new PgsParser(errorMessageCustomizer, false)), is used by
// the first commit but not held by it; written from that caller on the pattern of its twins, the Hive script
// parser (159 HvsParser, whose scripts also hold command lines) and the Ansi script parser (124 AnsisParser).
// A script is a sequence of psql meta-commands (a PSQLCOMMAND token: PgsCommandOption), statements handed to
// the nested PostgreSQL parser (192 PgParser) with an optional ';' (PgsStatWithTermination) and lone ';'
// (PgsEmtpyStat); a statement the nested parser refuses is skipped up to the next ';' and kept as an error
// node.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.Parser;
using Miberia.Common.Collections;
using Miberia.Pg.Script.Ast;
using Miberia.Pg.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Pg.Script.Parser;

/// <summary>
/// Parses a PostgreSQL script as a series of psql command lines, SQL statements and empty
/// statements, building a PgsSource around a PgsUnit. ParseSource runs every token through the
/// comments filter into Unit. Unit calls SemiColonStatement repeatedly, which tries CommandOption,
/// then Statement with an optional semicolon, then a lone semicolon. Statement hands tokens to a
/// PgParser created once and cached in a field, and falls back to semicolon-bounded recovery when
/// the nested parse fails. Custom error texts from an optional customizer get the last matched and
/// failed tokens filled in.
/// </summary>
public class PgsParser : BaseParser<PgsSource>, IScriptParser
{
    /// <summary>
    /// _STATEMENT_RECOVERY is the code StatRecovery reports.
    /// </summary>
    public static class RecoveryErrorCodes
    {
        public const int _FORCED_RECOVERY = 63;
        public const int _STATEMENT_RECOVERY = 64;
        public const int _LAST_ERROR_CODE = 65;
    }

    protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    protected readonly bool isDynamicSqlContext;
    /// <summary>
    /// Characters removed from a customized message starting at "FAILED TOKEN" when no failed token
    /// can be shown.
    /// </summary>
    private const int FailedTokenClauseLength = 51;
    /// <summary>
    /// Characters removed starting at "LAST MATCHING"; the two lengths are summed when neither
    /// token can be shown.
    /// </summary>
    private const int LastMatchedTokenClauseLength = 58;
    /// <summary>
    /// Left null until ParseName or SqlStat first needs it, then shared by both.
    /// </summary>
    private PgParser nested;

    /// <summary>
    /// These three statics are set once in the static constructor.
    /// </summary>
    private static FollowSet SemiColonFollow;

    protected static NestingPairs StandardNesting;

    protected static RecoverySetup StatRecovery;

    public PgsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(Tokens._IDENT)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public PgsParser(int identKind, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
        : base(identKind)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public virtual AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
    {
        return Parse(filename, new StringBuffer(code), cancellationToken);
    }

    /// <summary>The nested PgParser is made once and kept, so names and statements reuse it.</summary>
    public ICompound ParseName(string code, CancellationToken cancellationToken = default)
    {
        nested ??= new PgParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
        return nested.ParseName(new StringBuffer(code), cancellationToken);
    }

    public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
    {
        // A null source or root yields a root holding only comments, so callers always get a
        // compound.
        Compound compound = Parse(null, new StringBuffer(code), cancellationToken)?.Root;
        return compound ?? CreateCommentedRoot();
    }

    protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
    {
        // Either a missing customizer or a null message from it falls through to the base message.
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
        // All six placeholders are filled only when both tokens exist, differ and the matched one
        // is not past the failed one; e.g. matched "SELECT" at 1:1 and failed "FROM" at 1:8 fill
        // {0} to {5}.
        if (lastTestedToken != null && lastMatchedToken != null && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
        {
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
        }
        else if (lastMatchedToken != null)
        {
            // Only the matched token is known or usable, so the failed-token clause is cut and {0}
            // to {2} are filled.
            customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
        }
        else
        {
            // With no matched token both clauses are cut and the text is returned without
            // formatting.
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

    protected override PgsSource ParseSource()
    {
        // Every token goes through the comments filter before matching, so Unit only sees
        // non-trivia tokens.
        return CreateSource(Unit(CommentsFilter.ScanAll()));
    }

    /// <summary>A script that does not match still yields a source, with a root that holds only comments.</summary>
    protected virtual PgsSource CreateSource(PgsUnit unit)
    {
        return unit == null
            ? new PgsSource(CreateSourceMetadata(null), CreateCommentedRoot())
            : new PgsSource(CreateSourceMetadata(unit), unit);
    }

    /// <summary>
    /// Every token is accepted as an identifier at this level; the nested PgParser makes the real decision.
    /// </summary>
    protected override bool IsIdent(Token tk)
    {
        return true;
    }

    /// <summary>
    /// Returns whether tokens.GetCount(1) is positive, which is the setup result SqlStat gives
    /// Nest.
    /// </summary>
    protected static bool InitializeNestedParser(in Fragment<Token> tokens) =>
        tokens.GetCount(1) > 0;

    protected virtual IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            // The setup callback reuses the cached PgParser; any result that is not an
            // IScriptTopLevelElement becomes null through the as cast.
            return Nest(ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, PgsParser host, out PgParser nested) =>
                {
                    host.nested ??= new PgParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
                    nested = host.nested;
                    return InitializeNestedParser(in tokens);
                },
                static (nested, in tokens, version) =>
                    nested.Parse(in tokens, default)) as
                IScriptTopLevelElement;
        }
        catch (Exception)
        {
            // Any exception from the nested parse is reported as null, not passed on.
            return null;
        }
    }

    protected virtual PgsUnit CreateUnit(IList<IScriptStat> stats)
    {
        return new PgsUnit(stats.ToSeq());
    }

    protected virtual PgsStat CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator)
    {
        // A null terminator gives a null punctuator, which is the statement-without-semicolon
        // case.
        return new PgsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.Semicolon));
    }

    protected virtual PgsStat CreateEmptyStat(Token terminator)
    {
        return new PgsEmtpyStat(ToPunctuator(terminator, Punctuator.Semicolon));
    }

    private PgsPunctuator ToPunctuator(Token tk, Punctuator kind)
    {
        return tk == null ? null : new PgsPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
    }

    protected virtual PgsCommandOption CreateCommandOption(Token tk)
    {
        return new PgsCommandOption(ToCommandLiteral(tk, LiteralKind.PgsqlCommandOption));
    }

    protected virtual PgsLiteral ToCommandLiteral(Token tk, LiteralKind kind)
    {
        return tk == null ? null : new PgsLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
    }

    protected virtual PgsUnit Unit(IEnumerable<Token> s)
    {
        CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
        uint flags = 0u;
        int root = 0;
        IList<IScriptStat> stats = null;
        int statsLength = 0;
        // Every iteration works on a saved cursor state, and a failed match rolls back to it so no
        // tokens are consumed.
        if (AllocOps.MλAlloc(s, ref cursor))
        {
            root = cursor.c.RootIndex;
            // Bit 1 of flags records whether at least one statement matched.
            flags &= ~1u;
            statsLength = stats == null ? 0 : stats.Count;
            while (true)
            {
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                IPgsScriptStatement match = SemiColonStatement(in fragment);
                if (FailTestOps.MλIsFail(match))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                IScriptStat stat = match;
                // A null match from SemiColonStatement means no alternative fitted, which also
                // ends the loop.
                if (stat == null)
                {
                    break;
                }
                MatcherOps.AddBinding<IScriptStat, IScriptStat>(ref stats, stat);
                flags |= 1u;
                statsLength = stats == null ? 0 : stats.Count;
            }
            // A unit needs at least one statement and no tokens left; an empty script or leftover
            // tokens reset the cursor and return null, and CreateSource then gives a comments-only
            // root.
            if ((flags & 1u) != 0u)
            {
                MatcherOps.SetLength(stats, statsLength);
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateUnit(stats);
                }
            }
        }
        cursor.c.Reset(root);
        return null;
    }

    /// <summary>
    /// A psql command line, else a statement with an optional trailing semicolon, else a lone semicolon
    /// (an empty statement).
    /// </summary>
    protected virtual IPgsScriptStatement SemiColonStatement(in Fragment<Token> s)
    {
        // Each of the three alternatives allocates its own cursor from s and resets to root on
        // failure, so each starts at the same token.
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // Command lines are tried first, so a command token is never passed to the SQL parser.
            PgsCommandOption option = CommandOption(in fragment);
            if (FailTestOps.MλIsFail(option))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return option;
            }
        }
        cursor.c.Reset(root);

        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // Statement either yields the nested parse or a recovered error node.
            IScriptTopLevelElement stat = Statement(in fragment);
            if (FailTestOps.MλIsFail(stat))
            {
                cursor.c.Rollback();
                cursor.c.Reset(root);
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                Token terminator = null;
                // The optional semicolon is tried from a saved point; any other token is restored
                // so the next statement begins with it.
                cursor.c.Save();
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
                return CreateStatWithTermination(stat, terminator);
            }
        }

        // Last alternative: a lone semicolon becomes an empty statement, e.g. the second ';' in
        // "SELECT 1;;".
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
                MλFailed(terminator);
            }
        }
        cursor.c.Reset(root);
        // No alternative matched, which tells Unit to stop.
        return null;
    }

    static PgsParser()
    {
        // Holds only the semicolon, the token recovery stops before.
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
            IScriptTopLevelElement match = SqlStat(ref cursor.c);
            if (!FailTestOps.MλIsFail(match))
            {
                cursor.c.SyncParent();
                return match;
            }
            cursor.c.Reset(root);
        }
        // Recovery starts again from the start of s, not from where the nested parser stopped, and
        // produces a PgsStatWithTermination error node.
        PgsStatWithTermination recovered = TryRecover(in s, StatRecovery, PgsStatWithTermination.Factory);
        if (!FailTestOps.MλIsFail(recovered))
        {
            return recovered;
        }
        return null;
    }

    protected virtual PgsCommandOption CommandOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                Token token = cursor.c.Value;
                // A command line is exactly one PSQLCOMMAND token.
                bool matched = token != null && token.MλMatch<RObjectType>(Tokens._PSQLCOMMAND, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(token);
                    cursor.c.SyncParent();
                    return CreateCommandOption(token);
                }
                MλFailed(token);
            }
            // Resets the cursor so a failed command match consumes nothing and the statement
            // alternative starts at the same token.
            cursor.c.Reset(root);
        }
        return null;
    }
}
