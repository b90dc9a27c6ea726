/*
 * Parses TDScript source into a TdsSource tree. The public Parse overloads wrap a stream or string
 * in a buffer, and the scanner first swaps every U+FFFD character for a warning comment.
 * CreateUnit then picks the top-level grammar rule from the file extension. Embedded SQL
 * statements, data types and names go to one nested SQL parser, which is created lazily and
 * reused. Error text can come from a customizer and is filled with the last matched and last
 * tested tokens. Recovery after errors in BTEQ-style commands narrows the follow set, and the
 * remaining helpers turn tokens into AST nodes, using empty options for absent tokens.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser;
using static Tokens;
using Buffer = Zenletia.Parsers.Coco.Buffer;

/// <summary>
/// Represents a parser for TDScript.
/// </summary>
public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    /// <summary>
    /// Message template with a single placeholder that receives the description of the unexpected
    /// encoding.
    /// </summary>
    public const string EncodingCrashErrorFormat =
        "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";

    /// <summary>
    /// FillTokenMatchData removes this many characters, starting at the text "FAILED TOKEN", when
    /// there is no failed token to report, so custom templates must keep that clause exactly this
    /// long.
    /// </summary>
    private const int FailedTokenClauseLength = 51;
    /// <summary>
    /// Length of the "LAST MATCHING" clause; the default branch of FillTokenMatchData removes 58
    /// plus FailedTokenClauseLength characters, which covers both clauses.
    /// </summary>
    private const int LastMatchedTokenClauseLength = 58;

    private readonly ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer;
    private readonly bool isDynamicSqlContext;
    /// <summary>
    /// Created on first use by ParseName, SqlStat or DataType and reused afterwards; while it is
    /// null, ValidateNextToken cannot report an SQL sentence start.
    /// </summary>
    private Sql.Parser.TdParser nested;


    /// <summary>
    /// Indicates if the current Token is starting the first token of a valid path
    /// </summary>
    private bool IsPathFirstToken { get; set; } = true;
    /// <summary>
    /// A fragment whose first token's first character is in this set gets custom error recovery in
    /// ModifyRecoverySettings.
    /// </summary>
    private HashSet<Char> BteqCommandIdentifiers = new HashSet<Char>( new[] { '$', '#', '*' } );

    /// <summary>
    /// Both arguments are kept only so they can be passed to the nested SQL parser when it is
    /// created.
    /// </summary>
    public TdsParser(ISqlParsingErrorMessageCustomizer parsingErrorMessageCustomizer = null,
        bool isDynamicSqlContext = false)
        : base(_IDENT)
    {
        this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
        this.isDynamicSqlContext = isDynamicSqlContext;
    }

    /// <summary>
    /// The stream buffer is disposed as soon as the inner Parse returns or throws; a null encoding
    /// is passed to StreamBuffer.Create as it is.
    /// </summary>
    public TdsSource Parse(
        string name,
        Stream        input,
        Encoding      encoding                                     = null,
        Func<Encoding> getDefaultEncoding = null,
        System.Threading.CancellationToken cancellationToken = default)
    {
        using (var buffer = StreamBuffer.Create(input, encoding, 1024))
        {
            return Parse(name, buffer, cancellationToken);
        }
    }

    public Zenletia.Common.AST.AstSource Parse(
        string filename,
        string code, System.Threading.CancellationToken cancellationToken = default)
    {
        return Parse(filename, new StringBuffer(code), cancellationToken);
    }

    /// <summary>
    /// Creates the shared nested SQL parser if needed, so a name can be parsed before any script
    /// has been parsed.
    /// </summary>
    public ICompound ParseName(string code, System.Threading.CancellationToken cancellationToken = default)
    {
        if (nested == null)
        {
            nested = new Sql.Parser.TdParser(parsingErrorMessageCustomizer, isDynamicSqlContext);
        }

        return nested.ParseName(new StringBuffer(code), cancellationToken);
    }

    /// <summary>
    /// If Parse returns null, or the result has no Root, a commented root is returned in its place.
    /// </summary>
    public ICompound ParseEmbedded(string code, System.Threading.CancellationToken cancellationToken = default)
    {
        // The semantic of ParseEmbedded is to parse sql/code that will be
        // "embedded" somewhere else rather than a determined place or "body".
        return Parse(null, new StringBuffer(code), cancellationToken)?.Root ?? CreateCommentedRoot();
    }

    private static Buffer StripReplacementChars(Buffer buffer)
    {
        var sb = new StringBuilder();
        bool found = false;
        while (buffer.Read() is int ch and not (char.MaxValue + 1))
        {
            if (ch == '\uFFFD')
            {
                found = true;
                sb.Append(
                    "/*** SSC-NORVEVEX-0054 - ENCODING ARTIFACT (U+FFFD) WAS DETECTED IN THE SOURCE AND TREATED AS WHITESPACE. THE ORIGINAL CHARACTER COULD NOT BE RECOVERED. VERIFY IDENTIFIERS AND STRING LITERALS NEAR THIS LOCATION IN THE CONVERTED OUTPUT. ***/");
            }
            else
            {
                sb.Append((char)ch);
            }
        }

        // Every character has already been read at this point, so the position must be reset to 0
        // or the scanner would start at the end.
        if (!found) 
            return ResetBuffer(buffer);
        
        return new StringBuffer(sb.ToString());
    }

    private static Buffer ResetBuffer(Buffer buffer)
    {
        buffer.Pos = 0;
        return buffer;
    }

    /// <summary>
    /// A null result from the customizer, or a missing customizer, falls back to the base message;
    /// otherwise the custom template is completed by FillTokenMatchData.
    /// </summary>
    protected override ImmutableArray<string> GetErrorMessage(
        int    code, string exprKind, 
        int    line,
        int    col,
        Token start)
    {
        var customizedErrormessage = this.parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);
        return customizedErrormessage == null 
            ? base.GetErrorMessage(code, exprKind, line, col, start) 
            : ImmutableArray.Create(this.FillTokenMatchData(customizedErrormessage));
    }

    /// <summary>
    /// Chooses how to fill the template from the two tracked tokens. When both exist, differ, and
    /// the matched one is not after the tested one, placeholders 0–2 take the matched token's
    /// value, line and column and 3–5 take the tested token's. When only the matched token is
    /// usable, the failed-token clause is cut out and 0–2 are filled. With no matched token, both
    /// clauses are cut from "LAST MATCHING" onward and nothing is formatted. The template must
    /// contain the searched text, or IndexOf returns -1 and Remove throws.
    /// </summary>
    private string FillTokenMatchData(string customizedErrormessage)
    {
        string errorMessage;

        switch (this.lastTestedToken, this.lastMatchedToken)
        {
            case ({ } lastTestedToken, { } lastMatchedToken) when lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos:
                errorMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
                break;
            case (_, { } lastMatchedToken):
                customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", StringComparison.Ordinal), FailedTokenClauseLength);
                errorMessage = string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
                break;
            default:
                errorMessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", StringComparison.Ordinal), 58 + FailedTokenClauseLength);
                break;
        }

        return errorMessage;
    }

    /// <summary>
    /// The scanner reads the stripped buffer, so its token positions refer to the rewritten text
    /// whenever a U+FFFD was replaced.
    /// </summary>
    protected override Scanner CreateScanner(Buffer buffer) =>
        new Scanner(StripReplacementChars(buffer));

    protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner) =>
        new CommentsFilter(this);

    protected override TdsSource ParseSource() =>
        this.CreateSource(this.CreateUnit());

    /// <summary>
    /// A null unit still produces a source, built from null metadata and a commented root.
    /// </summary>
    protected virtual TdsSource CreateSource(TdsUnit unit)
    {
        return unit is null
            ? new TdsSource(CreateSourceMetadata(null), CreateCommentedRoot())
            : new TdsSource(CreateSourceMetadata(unit), unit);
    }

    /// <summary>
    /// The listed keyword kinds always count as identifiers; any other kind counts only while
    /// IsIdentValid is set through SetIsIdentValid.
    /// </summary>
    protected override bool IsIdent(Token tk)
    {
        return tk.kind switch
        {
            IDENT or OS or IF_ or METADATA or TYPE or LAYOUT or SCHEMA or DEFINE or APPEND or
                TABLE or DEFAULT or OUTMOD or INDICATORS or
                OPERATOR or UPDATE or APPLY or EXPORT or SELECT or ROBUST or DEFERRED => true,
            _ => this.IsIdentValid
        };
    }

    private bool IsIdentValid { get; set; }

    /// <summary>
    /// Always returns true so it can be placed inside a boolean condition without changing its
    /// result.
    /// </summary>
    protected bool SetIsIdentValid(bool state)
    {
        this.IsIdentValid = state;
        return true;
    }

    /// <summary>
    /// Always returns true, for the same reason as SetIsIdentValid.
    /// </summary>
    protected bool SetIsPathFirstToken(bool state)
    {
        this.IsPathFirstToken = state;
        return true;
    }

    /// <summary>
    /// Runs only when the fragment starts with a BTEQ command character or a point token is given.
    /// GetRecoverySetup scans the tokens loaded so far; if it did not stop, LoadNextTokens asks for
    /// ten more and the newly loaded tokens are scanned next. For example, with 3 tokens loaded and
    /// no stop, the loop asks for 13 and scans indices 3 to 12. The loop ends once s.Count stops
    /// growing past the scanned end, which also happens right after a stop.
    /// </summary>
    protected RecoverySetup ModifyRecoverySettings(in Fragment<Token> s,
        RecoverySetup                                                 recoverySetup,
        Token                                                         point)
    {
        if (ValidateFirstToken(s) || point is not null)
        {
            int startPosition = 0;
            while (s.Count > startPosition)
            {
                recoverySetup = this.GetRecoverySetup(s, recoverySetup, startPosition, out var shouldContinue);
                startPosition = s.Count;
                if (shouldContinue)
                {
                    LoadNextTokens(s, startPosition);
                }
            }
        }

        return recoverySetup;
    }

    protected bool ValidateFirstToken(in Fragment<Token> s)
    {
        // Only the first character of the first token is checked, so "$X" or "#X" both qualify.
        return s.Count > 0 && this.BteqCommandIdentifiers.Contains(s[0].val[0]);
    }

    protected bool ValidateNextToken(Token tk)
    {
        // && binds tighter than ||, so a dot qualifies even when no nested parser exists yet.
        return this.nested is not null && this.nested.IsSqlSentenceStart(tk) || this.IsTokenDot(tk);
    }

    protected bool IsTokenDot(Token tk)
    {
        return tk.kind == _POINT;
    }

    protected bool IsTokenSemiColon(Token tk)
    {
        return tk.kind == _SEMICOLON;
    }

    private TdsUnit CreateUnit()
    {
        // Path.GetExtension keeps the leading dot and the comparison is case-sensitive, so
        // "job.FL" and a null file name both fall to the generic Unit rule.
        return Path.GetExtension(Filename) switch
        {
            ".fl" or ".fload"  => this.FLoadUnit(this.CommentsFilter.ScanAll()),
            ".ml" or ".mload" or ".mld" => this.MLoadUnit(this.CommentsFilter.ScanAll()),
            ".tp" or ".tpump"  => this.TPumpUnit(this.CommentsFilter.ScanAll()),
            ".tpt"             => this.TPTUnit(this.CommentsFilter.ScanAll()),
            ".btq" or ".bteq"  => this.BteqUnit(this.CommentsFilter.ScanAll()),
            _                  => this.Unit(this.CommentsFilter.ScanAll())
        };
    }

    /// <summary>
    /// Nest hands a token fragment to the shared nested parser. The first lambda creates or reuses
    /// that parser and accepts the fragment only if it has a token that starts an SQL sentence.
    /// Both lambdas are static and receive the parser explicitly, so nothing is captured. Any
    /// exception, or a result that is not an IScriptTopLevelElement, gives null.
    /// </summary>
    private IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
    {
        try
        {
            return Nest(
                ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, TdsParser p, out Sql.Parser.TdParser nested) =>
                {
                    nested = p.nested ??= new Sql.Parser.TdParser(p.parsingErrorMessageCustomizer, p.isDynamicSqlContext);
                    return InitializeNestedParser(tokens, nested, validateStart: true);
                },
                static (Sql.Parser.TdParser p, in Fragment<Token> tokens, string _ ) => p.Parse(in tokens, p.CancellationToken)) as IScriptTopLevelElement;
        }
        catch
        {
            return null;
        }
    }
    
    private SqlDataType DataType(ref Cursor<Token> cursor)
    {
        try
        {
            // Same nesting as SqlStat but parses only an SQL data type, without its sentence-start
            // check (no data type opens a statement); a failure or a result of another type gives null.
            return Nest(
                ref cursor, this, string.Empty,
                static (in Fragment<Token> tokens, TdsParser p, out Sql.Parser.TdParser nested) =>
                {
                    nested = p.nested ??= new Sql.Parser.TdParser(p.parsingErrorMessageCustomizer, p.isDynamicSqlContext);
                    return InitializeNestedParser(tokens, nested);
                },
                static (Sql.Parser.TdParser p, in Fragment<Token> tokens, string _ ) => p.ParseSqlDataType(in tokens, p.CancellationToken));
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// GetCount(1) &gt;= 1 rejects an empty fragment whatever validateStart is; with validateStart
    /// set, the first token must also start an SQL sentence.
    /// </summary>
    private static bool InitializeNestedParser(in Fragment<Token> s2, Sql.Parser.TdParser nested, bool validateStart = false)
    {
        return s2.GetCount(1) >= 1 &&
               (!validateStart || nested.IsSqlSentenceStart(s2[0]));
    }

    /// <summary>
    /// Scans from startPosition. The first token that has VSpacing above zero and is either an SQL
    /// sentence start or a dot replaces the follow set with only that token's kind; for example, a
    /// dot on a later line yields a follow set containing just _POINT. A semicolon stops the scan
    /// with the setup unchanged. If neither appears, shouldContinue stays true so the caller loads
    /// more tokens.
    /// </summary>
    private RecoverySetup GetRecoverySetup(in Fragment<Token> s,
        RecoverySetup                                         recoverySetup,
        int                                                   startPosition,
        out bool                                              shouldContinue)
    {
        shouldContinue = true;
        for (int i = startPosition; i < s.Count; i++)
        {
            var ts = s[i];
            if (ts.VSpacing > 0 && this.ValidateNextToken(ts))
            {
                shouldContinue = false;
                var followBuilder = new FollowSet.Builder();
                followBuilder.Add(ts.kind);
                return recoverySetup.With(follow: (FollowSet)followBuilder);
            }
            else if (this.IsTokenSemiColon(ts))
            {
                shouldContinue = false;
                return recoverySetup;
            }
        }

        return recoverySetup;
    }

    private void LoadNextTokens(in Fragment<Token> s, int currentEndPosition)
    {
        // Tokens are loaded in steps of 10 beyond the scanned end, so the recovery scan reads
        // ahead in small chunks instead of the whole input.
        const int pendingTokensCountToLoadNext = 10;
        s.GetCount(currentEndPosition + pendingTokensCountToLoadNext);
    }

    /// <summary>
    /// Returns true only if the last statement's location is found and its end line differs from
    /// the semicolon's line; an unresolved location gives false. stats must not be empty, because
    /// stats[^1] is read.
    /// </summary>
    private bool AreOnDifferentLine(Token semiColon, IList<IScriptTopLevelElement> stats)
    {
        var loc = default(FullLocation);
        if (stats[^1].GetLocation(this.GetLocatorToken(), out loc) &&
            !(loc.Line2 == semiColon.line))
            return true;

        return false;
    }

    protected TdsFileOrDdName CreateFileOrDdName(Token fileOrDdname, Token eq, TdsPath fileName,
            TdsSkip sk = null, TdsLimit lt = null)
    {
        // Absent optional tokens or nodes (eq, sk, lt) become Option.Empty, so callers can pass
        // null for clauses that were not present.
        var tdsOperatorOption = eq != null ? Option.New(this.ToOperator(eq)) : (Option<TdsOperator>)Option.Empty;
        var skOption = sk != null ? Option.New(sk) : (Option<TdsSkip>)Option.Empty;
        var limitOption = lt != null ? Option.New(lt) : (Option<TdsLimit>)Option.Empty;
        return new TdsFileOrDdName(
                this.ToFileDDNameKeyword(fileOrDdname),
                tdsOperatorOption,
                fileName,
                skOption,
                limitOption );
    }

    /// <summary>
    /// The leading point is stored as an operator and the name goes through
    /// ToOutDirOrSSystemKeyword; only eq is optional.
    /// </summary>
    protected TdsExportWithUserDefineName CreateExportWithUserDefineName(
        Token point, Token export, Token name, Token eq, TdsPath fileName)
    {
        var tdsOperatorOption = eq != null ? Option.New(this.ToOperator(eq)) : (Option<TdsOperator>)Option.Empty;
        return new TdsExportWithUserDefineName(
                this.ToOperator(point),
                this.ToKeyword(export),
                this.ToOutDirOrSSystemKeyword(name),
                tdsOperatorOption,
                fileName );
    }

    /// <summary>
    /// n1 is required; n2 becomes an empty option when it is not given.
    /// </summary>
    protected TdsLimit CreateLimit(
        Token comma, Token limit, Token eq, Token n1, Token n2 = null)
    {
        var n1Value = this.ToLiteralExpr(n1);
        var n2Option = n2 != null ? Option.New(this.ToLiteralExpr(n2)) : (Option<TdsLiteralExpr>)Option.Empty;
        return new TdsLimit(
                       this.ToPunctuator(comma),
            this.ToKeyword(limit),
            this.ToOperator(eq),
            n1Value,
            n2Option
        );
    }

    protected TdsSkip CreateSkip(
        Token comma, Token skip, Token equals, Token n) =>
       new TdsSkip(
                    this.ToPunctuator(comma),
            this.ToKeyword(skip),
            this.ToOperator(equals),
                    this.ToLiteral(n)
            );

    protected TdsDeferCols CreateDeferCols(
        Token deferCols, Token eq, Token n)
    {
        var tdsOperatorOption = eq != null ? Option.New(this.ToOperator(eq)) : (Option<TdsOperator>)Option.Empty;
        return new TdsDeferCols(
                              this.ToKeyword(deferCols),
                tdsOperatorOption,
                              this.ToLiteral(n) );
    }

    protected TdsTotCols CreateTotCols(
        Token totCols, Token eq, Token n)
    {
        var tdsOperatorOption = eq != null ? Option.New(this.ToOperator(eq)) : (Option<TdsOperator>)Option.Empty;
        return new TdsTotCols(
                           this.ToKeyword(totCols),
                tdsOperatorOption,
                           this.ToLiteral(n) );
    }

    /// <summary>
    /// eq and comma are optional, while both n1 and n2 are always passed to ToLiteral.
    /// </summary>
    protected TdsDeferLimit CreateDeferLimit(
        Token deferLimits, Token eq, Token n1, Token comma, Token n2)
    {
        var tdsOperatorOption = eq != null ? Option.New(this.ToOperator(eq)) : (Option<TdsOperator>)Option.Empty;
        var commaOption = comma != null ? Option.New(this.ToComma(comma)) : (Option<TdsComma>)Option.Empty;
        return new TdsDeferLimit(
                          this.ToKeyword(deferLimits),
                tdsOperatorOption,
                          this.ToLiteral(n1),
                commaOption,
                          this.ToLiteral(n2));
    }

    /// <summary>
    /// CreateDeferTransL and CreateDeferTLimit build the same node type, one from a keyword token
    /// and one from a parsed defer limit; bonNoBon is optional in both.
    /// </summary>
    protected TdsDeferTransOrDeferLimit CreateDeferTransL(
        Token bonNoBon, Token deferTrans)
    {
        var tdsKeywordOption = bonNoBon != null ? Option.New(this.ToKeyword(bonNoBon)) : (Option<TdsKeyword>)Option.Empty;
        return new TdsDeferTransOrDeferLimit(
                                              tdsKeywordOption,
                        this.ToKeyword(deferTrans) );
    }

    protected TdsDeferTransOrDeferLimit CreateDeferTLimit(
        Token bonNoBon, TdsDeferLimit deferLimit)
    {
        var tdsKeywordOption = bonNoBon != null ? Option.New(this.ToKeyword(bonNoBon)) : (Option<TdsKeyword>)Option.Empty;
        return new TdsDeferTransOrDeferLimit(
                                              tdsKeywordOption,
                              deferLimit );
    }

    protected TdsTPumpNotify CreateTPNotify(
        Token no, Choice<TdsKeyword, TdsTPumpNotifyMode> md) =>
       new TdsTPumpNotify(
                    this.ToKeyword(no),
                    md );

    protected TdsTPumpNotifyMode CreateTPNotifyMode(
        Token tk, Choice<TdsTPumpExit, TdsTPumpMsg> em) =>
       new TdsTPumpNotifyMode(
                    this.ToTPumpNotifyKeyword(tk),
                    em );

    /// <summary>
    /// A null token gives null, and a kind missing from notifyKeywordsMap throws
    /// InvalidOperationException; otherwise the mapped value is stored with the token text.
    /// </summary>
    protected TdsTPumpNotifyKeyword ToTPumpNotifyKeyword(Token tk)
    {
        if (tk is null)
        {
            return null;
        }

        if (!notifyKeywordsMap.TryGetValue(tk.kind, out var val))
        {
            throw new InvalidOperationException($"Unknown OnOffKeyword with kind {tk.kind}.");
        }

        return new TdsTPumpNotifyKeyword(tk.val, val, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// The exit keyword, the identifier and the text clause are combined as given.
    /// </summary>
    protected TdsTPumpExit CreateTPExit(
        Token ex, Token li, TdsTPumpText tx) =>
       new TdsTPumpExit(
            this.ToExitKeyword(ex),
            this.ToIdent(li),
            tx );

    protected TdsTPumpText CreateTPText(Token tx, TdsLiteralExpr lt) =>
       new TdsTPumpText(
            this.ToKeyword(tx),
            lt
            );

    protected TdsTPumpMsg CreateTPMsg(Token msg, TdsLiteralExpr me) =>
       new TdsTPumpMsg(
            this.ToKeyword(msg),
            me
            );

    /// <summary>
    /// Both tokens are required and converted to a keyword and an identifier.
    /// </summary>
    protected TdsTPumpMacroDB CreateTPMacroDB(Token mc, Token id) =>
        new TdsTPumpMacroDB(
            this.ToKeyword(mc),
            this.ToIdent(id) );
}
