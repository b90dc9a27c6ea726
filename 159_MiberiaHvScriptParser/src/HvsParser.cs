/*
 * Parses a Hive script into a unit of statements, handling only the script layer and handing each
 * statement's tokens to a nested Hive SQL parser. Parse first rewrites custom statement separators
 * to semicolons. ParseSource then feeds the tokens from the comments filter into Unit, which calls
 * SemiColonStatement repeatedly. SemiColonStatement tries a shell command token, then a statement
 * with an optional semicolon, then a lone semicolon. Statement runs SqlStat and falls back to
 * semicolon-based recovery. One nested parser is created on first use and shared by SqlStat and
 * ParseName.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.Parser;
using Miberia.Common.Collections;
using Miberia.Hv.Script.Ast;
using Miberia.Hv.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Hv.Script.Parser;

public class HvsParser : BaseParser<HvsSource>, IScriptParser
{
    public static class RecoveryErrorCodes
    {
        public const int _FORCED_RECOVERY = 69;
        /// <summary>
        /// Same value as the error code given to StatRecovery in the static constructor.
        /// </summary>
        public const int _STATEMENT_RECOVERY = 70;
        public const int _LAST_ERROR_CODE = 71;
    }

    /// <summary>
    /// When present and returning a message, that message replaces the base parser's error text.
    /// </summary>
    protected readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    protected readonly bool isDynamicSqlContext;
    /// <summary>
    /// Length of the text removed from a customized message, starting at "FAILED TOKEN", when only
    /// a last matched token is known.
    /// </summary>
    private const int FailedTokenClauseLength = 51;
    private const int LastMatchedTokenClauseLength = 58;
    /// <summary>
    /// Created on first use by ParseName or SqlStat and reused afterwards, with this parser's
    /// customizer and dynamic-context flag.
    /// </summary>
    private Miberia.Hv.Sql.Parser.HvParser nested;
    /// <summary>
    /// Each non-empty entry is replaced by ";" before scanning, so it ends statements just as a
    /// semicolon does.
    /// </summary>
    public IList<string> StatementSeparators { get; set; }

    /// <summary>
    /// Built once in the static constructor and combined into StatRecovery.
    /// </summary>
    private static FollowSet SemiColonFollow;

    protected static NestingPairs StandardNesting;

    protected static RecoverySetup StatRecovery;

    /// <summary>
    /// Uses Tokens._IDENT as the identifier token kind.
    /// </summary>
    public HvsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
		: base(Tokens._IDENT)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public HvsParser(int identKind, ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
		:base(identKind)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    public virtual AstSource Parse(string filename, string code, CancellationToken cancellationToken = default)
    {
        return Parse(filename, new StringBuffer(ReplaceCustomSeparators(code)), cancellationToken);
    }

    /// <summary>
    /// Plain substring replacement, applied in list order. For example, separators "GO" and "" turn
    /// "x GO y" into "x ; y", and the empty entry is skipped.
    /// </summary>
    protected string ReplaceCustomSeparators(string code)
    {
        if (code == null || StatementSeparators == null || StatementSeparators.Count == 0)
        {
            return code;
        }

        foreach (string separator in StatementSeparators)
        {
            if (!string.IsNullOrEmpty(separator))
            {
                code = code.Replace(separator, ";");
            }
        }

        return code;
    }
    
    /// <summary>
    /// Goes straight to the nested SQL parser, without separator replacement.
    /// </summary>
    public ICompound ParseName(string code, CancellationToken cancellationToken = default)
    {
        nested ??= new Miberia.Hv.Sql.Parser.HvParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
        return nested.ParseName(new StringBuffer(code), cancellationToken);
    }

    /// <summary>
    /// Never returns null: a failed parse or a missing root gives a commented root instead.
    /// </summary>
    public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
    {
        Compound compound = Parse(null, new StringBuffer(ReplaceCustomSeparators(code)), cancellationToken)?.Root;
        return compound ?? CreateCommentedRoot();
    }

    /// <summary>
    /// A customized message wins and is returned as a one-element array after its placeholders are
    /// filled.
    /// </summary>
    protected override ImmutableArray<string> GetErrorMessage(int code, string exprKind, int line, int col, Token start)
    {
        var parsingErrorMessage = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
        if (parsingErrorMessage!=null)
        {
            return [FillTokenMatchData(parsingErrorMessage)];
        }
        return base.GetErrorMessage(code, exprKind, line, col, start);
    }

    /// <summary>
    /// With distinct last matched and last tested tokens, where the matched one is not after the
    /// tested one, placeholders 0–5 get the matched token's value, line and column and then the
    /// tested token's. With only a usable matched token, the "FAILED TOKEN" clause is cut and
    /// placeholders 0–2 are filled. Otherwise the "LAST MATCHING" clause is cut. The relevant
    /// marker must be present, or IndexOf gives -1 and Remove throws.
    /// </summary>
    private string FillTokenMatchData(string customizedErrormessage)
    {
        string newMessage = customizedErrormessage;
        if (lastTestedToken != null && lastMatchedToken != null && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
        {
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
        }
        else if (lastMatchedToken != null)
        {
            customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
            newMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
        }
        else
        {
            newMessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal), 109);
        }
        return newMessage;
    }

    /// <summary>
    /// Comments are collected by the filter defined in CommentsFilter.cs rather than by the base
    /// one.
    /// </summary>
    protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
    {
        return new CommentsFilter(this);
    }

    protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
    {
        return new Miberia.Hv.Script.Parser.Scanner(buffer);
    }

    /// <summary>
    /// Unit returns null on failure, and CreateSource still turns that into a source.
    /// </summary>
    protected override HvsSource ParseSource()
    {
        return CreateSource(Unit(CommentsFilter.ScanAll()));
    }

    /// <summary>
    /// A failed unit still gives a source, holding a commented root, so callers always get a source
    /// back.
    /// </summary>
    protected virtual HvsSource CreateSource(HvsUnit unit)
    {
        AstSourceMetadata metadata;
		if(unit == null)
			return new HvsSource(CreateSourceMetadata(null), CreateCommentedRoot());
		AstSourceMetadata metadata2;
		return new HvsSource(CreateSourceMetadata(unit), unit);
	}

    /// <summary>
    /// Reports every token as an identifier to the base parser.
    /// </summary>
    protected override bool IsIdent(Token tk)
    {
        return true;
    }

    /// <summary>
    /// Nested parsing goes ahead only when GetCount(1) on the fragment is positive.
    /// </summary>
    protected static bool InitializeNestedParser(in Fragment<Token> tokens) =>
        tokens.GetCount(1) > 0;

    /// <summary>
    /// The static lambdas receive the host as a parameter: the first creates or reuses the shared
    /// nested parser, the second runs it over the tokens. A result that is not an
    /// IScriptTopLevelElement, or any exception, becomes null.
    /// </summary>
    protected virtual IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            return Nest(ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, HvsParser host, out Miberia.Hv.Sql.Parser.HvParser nested) =>
                {
                    host.nested ??= new Miberia.Hv.Sql.Parser.HvParser(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
                    nested = host.nested;
                    return InitializeNestedParser(in tokens);
                },
                static (nested, in tokens, version) =>
                    nested.Parse(in tokens, default)) as
                IScriptTopLevelElement;
        }
        catch (Exception)
        {
            return null;
        }
    }
    protected virtual HvsUnit CreateUnit(IList<IScriptStat> stats)
    {
        return new HvsUnit(stats.ToSeq());
    }
    /// <summary>
    /// The terminator may be null for a statement without a semicolon, and ToPunctuator then yields
    /// null.
    /// </summary>
    protected virtual HvsStat CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator)
    {
        return new HvsStatWithTermination(stat, ToPunctuator(terminator, Punctuator.Semicolon));
    }
    protected virtual HvsStat CreateEmptyStat(Token terminator)
    {
        return new HvsEmtpyStat(ToPunctuator(terminator, Punctuator.Semicolon));
    }

    /// <summary>
    /// A null token gives null, and any other token becomes a keyword with its text and atom
    /// metadata.
    /// </summary>
    private HvsKeyword ToKeyword(Token tk, Keyword kind)
    {
        if (!(tk == null))
        {
            return new HvsKeyword(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
        }
        return null;
    }

    private HvsPunctuator ToPunctuator(Token tk, Punctuator kind)
    {
        if (!(tk == null))
        {
            return new HvsPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
        }
        return null;
    }
    /// <summary>
    /// The shell command token's text is kept as a string literal.
    /// </summary>
    protected virtual HvsCommandOption CreateCommandOption(Token tk)
    {
        return new HvsCommandOption(ToCommandLiteral(tk, LiteralKind.String));
    }
    protected virtual HvsLiteral ToCommandLiteral(Token tk, LiteralKind kind)
    {
        if (!(tk == null))
        {
            return new HvsLiteral(tk.val, kind, ref CreateAtomMetadata(tk, out var metadata));
        }
        return null;
    }
    /// <summary>
    /// Matches statements until one fails or yields null. Success needs at least one statement,
    /// marked by bit 1 of flags, and no tokens left after the last one. Empty input matches no
    /// statement, so Unit returns null and CreateSource supplies a commented root.
    /// </summary>
    protected virtual HvsUnit Unit(IEnumerable<Token> s)
    {
        CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
        uint flags = 0u;
        int root = 0;
        IList<IScriptStat> stats = null;
        int statsLength = 0;
        if (AllocOps.MλAlloc(s, ref cursor))
        {
            root = cursor.c.RootIndex;
            flags &= ~1u;
            statsLength = stats == null ? 0 : stats.Count;
            while (true)
            {
                // Each attempt is saved so that a failed match can be rolled back without
                // consuming tokens.
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                IHvsScriptStatement match = SemiColonStatement(in fragment);
                if (FailTestOps.MλIsFail(match))
                {
                    cursor.c.Rollback();
                    break;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                IScriptStat stat = match;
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
                MatcherOps.SetLength(stats, statsLength);
                // Leftover tokens that no statement could take fail the whole unit.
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
    /// Tries three alternatives in order, each from a fresh allocation of s and reset to root on
    /// failure: a shell command, a statement with an optional semicolon, and a lone semicolon as an
    /// empty statement.
    /// </summary>
    protected virtual IHvsScriptStatement SemiColonStatement(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            HvsCommandOption option = CommandOption(in fragment);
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
                // The position is saved before looking ahead, so a token that is not a semicolon
                // is restored and left for the next statement.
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
                cursor.c.SyncParent();
                return CreateStatWithTermination(stat, terminator);
            }
        }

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
        return null;
    }

    /// <summary>
    /// Recovery uses code 70 and the label "STATEMENT", with an empty start set, a follow set
    /// holding only the semicolon, and parentheses as the nesting pair.
    /// </summary>
    static HvsParser()
    {
        FollowSet.Builder builder = default(FollowSet.Builder);
        builder.Add(Tokens._SEMICOLON);
        SemiColonFollow = builder;
        NestingPairs.Builder builder2 = default(NestingPairs.Builder);
        builder2.Add(Tokens._LPAR, Tokens._RPAR);
        StandardNesting = builder2;
        StatRecovery = new RecoverySetup(70, "STATEMENT", default(StartSet), SemiColonFollow, StandardNesting, false);
    }

    /// <summary>
    /// The cursor is reset before recovery, so TryRecover starts from the beginning of the
    /// fragment. If recovery also fails, the result is null.
    /// </summary>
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
        }
        cursor.c.Reset(root);
        HvsStatWithTermination recovered = TryRecover(in s, StatRecovery, HvsStatWithTermination.Factory);
        if (!FailTestOps.MλIsFail(recovered))
        {
            return recovered;
        }
        return null;
    }

    /// <summary>
    /// Matches exactly one _SHCOMMAND token, and otherwise resets and returns null.
    /// </summary>
    protected virtual HvsCommandOption CommandOption(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
        int root = 0;
        if (s.MλAlloc(ref cursor))
        {
            root = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                Token token = cursor.c.Value;
                bool matched = token != null && token.MλMatch<RObjectType>(Tokens._SHCOMMAND, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(token);
                    cursor.c.SyncParent();
                    return CreateCommandOption(token);
                }
                MλFailed(token);
            }
        }
        cursor.c.Reset(root);
        return null;
    }
}
