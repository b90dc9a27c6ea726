/*
 * Parses a Snowflake SQL script as a list of statements, each of which may end with a semicolon,
 * and hands each statement's tokens to a nested SfParser. Parse wraps the text in a buffer for the
 * base parser, and the base parser's ParseSource calls Unit. Unit calls SemiColonStatement
 * repeatedly, and SemiColonStatement first tries Statement and then a lone semicolon. Statement
 * tries the nested parser through SqlStat; if that fails, it calls TryRecover with StatRecovery,
 * whose follow set is semicolon and slash. The nested field is created once and shared by SqlStat
 * and ParseName.
 */
#pragma warning disable CS8524 // The switch expression does not handle some values of its input type (it is not exhaustive) involving an unnamed enum value.
#pragma warning disable CS8846 // The switch expression does not handle all possible values of its input type (it is not exhaustive).
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Parser;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.SnowFlake.Script.Parser;
/// <summary>
/// Parser for SnowFlake SQL Scripts (SFSs). Language implementation.
/// </summary>
public class SfsParser
    : BaseParser<SfsSource>, IScriptParser
{
  public const string EncodingCrashErrorFormat = "[ENCODING_CRASH] Could not parse file because it has an unexpected enconding: {0} Use a single encoding for all input files.";

  /// <summary>
  /// When this is null, GetErrorMessage returns the base parser's messages.
  /// </summary>
  private readonly ISqlParsingErrorMessageCustomizer? parsingErrorMessageCustomizer;
  /// <summary>
  /// Only handed on to the nested SfParser; the statement-splitting grammar here does not read it.
  /// </summary>
  private readonly bool isDynamicSqlContext;

  public SfsParser(
    ISqlParsingErrorMessageCustomizer? parsingErrorMessageCustomizer = null, bool isDynamicSqlContext = false)
    : base(Tokens._IDENT)
  {
    this.parsingErrorMessageCustomizer = parsingErrorMessageCustomizer;
    this.isDynamicSqlContext = isDynamicSqlContext;
  }

  /// <summary>
  /// Parses the given SQL code into an abstract syntax tree.
  /// </summary>
  /// <param name="filename">The name of the file (or code snippet) being parsed.</param>
  /// <param name="code">The code.</param>
  /// <param name="cancellationToken">Can be triggered when the owner wants the parsing process to be cancelled.</param>
  /// <returns>The AST source.</returns>
  public AstSource Parse(string? filename, string code, CancellationToken cancellationToken = default)
  {
    return Parse(filename, new StringBuffer(code), cancellationToken);
  }

  public ICompound? ParseName(string code, CancellationToken cancellationToken = default)
  {
    // The nested parser is created on first use. SqlStat assigns the same field, so whichever
    // method runs first builds the instance that both methods use from then on.
    this.nested ??= new(this.parsingErrorMessageCustomizer, this.isDynamicSqlContext);
    return nested.ParseName(new StringBuffer(code), cancellationToken);
  }

  public ICompound ParseEmbedded(string code, CancellationToken cancellationToken = default)
  {
    var source = Parse(null, new StringBuffer(code), cancellationToken);
    // When Parse yields null, the caller gets a root that holds only comments, so the result is
    // never null.
    return source?.Root ?? CreateCommentedRoot();
  }

  protected override System.Collections.Immutable.ImmutableArray<string> GetErrorMessage(
    int code, string exprKind, int line, int col, Token? start)
  {
    // A non-null customized message is returned as the only message. A null customizer or a null
    // result falls back to the base list.
    string? customizedErrormessage = parsingErrorMessageCustomizer?.GetErrorMessage(code, exprKind, line, col, start);

    if (customizedErrormessage != null)
    {
      customizedErrormessage = FillTokenMatchData(customizedErrormessage);
      return [customizedErrormessage];
    }

    return base.GetErrorMessage(code, exprKind, line, col, start);
  }

  /// <summary>
  /// These are the character lengths of the clauses that FillTokenMatchData cuts out of customized
  /// messages. They must match the customizer's wording exactly.
  /// </summary>
  private const int FailedTokenClauseLength = 51;
  private const int LastMatchedTokenClauseLength = 58;

  /// <summary>
  /// Fills the placeholders of a customized message with the values and positions of the last
  /// matched and last tested tokens. The message must contain the marker text that the chosen
  /// branch looks for. Otherwise IndexOf returns -1 and Remove throws ArgumentOutOfRangeException.
  /// </summary>
  private string FillTokenMatchData(string customizedErrormessage)
  {
    // This branch needs both tokens, as distinct objects, with the matched token at or before the
    // tested one. The six arguments are the matched token's value, line and column (placeholders
    // {0} to {2}) and then the tested token's (placeholders {3} to {5}).
    if (lastTestedToken is not null && lastMatchedToken is not null && lastTestedToken != lastMatchedToken && lastMatchedToken.pos <= lastTestedToken.pos)
    {
      return string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col, lastTestedToken.val, lastTestedToken.line, lastTestedToken.col);
    }

    if (lastMatchedToken is not null)
    {
      // This branch also covers the case where the tested token is the matched one. It cuts 51
      // characters from "FAILED TOKEN" onward, so only placeholders {0} to {2} remain to be
      // filled.
      customizedErrormessage = customizedErrormessage.Remove(customizedErrormessage.IndexOf("FAILED TOKEN", System.StringComparison.Ordinal), FailedTokenClauseLength);
      return string.Format(customizedErrormessage, lastMatchedToken.val, lastMatchedToken.line, lastMatchedToken.col);
    }

    // With no matched token there is nothing to format. It cuts 58 + 51 = 109 characters starting
    // at "LAST MATCHING", which removes both clauses.
    return customizedErrormessage.Remove(customizedErrormessage.IndexOf("LAST MATCHING", System.StringComparison.Ordinal), LastMatchedTokenClauseLength + FailedTokenClauseLength);
  }

  protected override SfsSource? ParseSource()
  {
    // Unit must use up the whole token stream. It returns null for a script with no statements or
    // with tokens left over, and CreateSource then builds a root that holds only comments.
    var unit = Unit(CommentsFilter.ScanAll());
    return CreateSource(unit);
  }

  protected virtual SfsSource CreateSource(SfsUnit? unit)
  {
    // A null unit still produces a source: its root is the comment-only compound, and
    // CreateSourceMetadata receives null.
    return unit is null
      ? new(CreateSourceMetadata(null!), CreateCommentedRoot())
      : new(CreateSourceMetadata(unit), unit);
  }

  protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
  {
    return new CommentsFilter(this);
  }

  protected override Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer)
  {
    return new Scanner(buffer);
  }

  protected override bool IsIdent(Token tk)
  {
    // Returns false for every token kind, Tokens._IDENT included.
    return false;
  }

  private static bool InitializeNestedParser(in Fragment<Token> s2, Miberia.SnowFlake.Parser.SfParser nested, bool validateStart = false)
  {
    // Accepts a fragment only if it holds at least one IDENT token. For example, a fragment made
    // only of punctuators and numbers has an IDENT count of 0 and is rejected.
    return s2.GetCount(Tokens._IDENT) >= 1;
  }

  public static class RecoveryErrorCodes
  {
    /// <summary>
    /// 64 is the same number that the static constructor passes to StatRecovery.
    /// </summary>
    public const int
      _FORCED_RECOVERY = 63,
      _STATEMENT_RECOVERY = 64,
      _LAST_ERROR_CODE = 65;
  }

#pragma warning disable MTK0002 // Context-sensitive token 'UPDATE' is not accepted by the grammar rule and should be preceded by the keyword 'AS'

#pragma warning disable MTK0002 // Context-sensitive token 'DELETE' is not accepted by the grammar rule and should be preceded by the keyword 'AS'

  #region User fields from [class]
  private Miberia.SnowFlake.Parser.SfParser nested = null;
  #endregion

  #region User methods from [class]
  private IScriptTopLevelElement SqlStat(ref Cursor<Token> cursor)
  {
    try
    {
      // Nest first runs the init lambda, which creates or reuses the shared nested parser and
      // checks the fragment. It then runs the parse lambda, which hands the tokens to the nested
      // parser.
      return Nest(ref cursor, this, string.Empty,
        static (in Fragment<Token> tokens, SfsParser host, out Miberia.SnowFlake.Parser.SfParser nested) =>
        {
          // The chained assignment stores the instance in both the shared field and the out
          // parameter in one step.
          var _ = nested = host.nested ??= new(host.parsingErrorMessageCustomizer, host.isDynamicSqlContext);
          return InitializeNestedParser(in tokens, nested, validateStart: true);
        },
        static (nested, in tokens, ctx) => nested.Parse(in tokens, default)
      ) as IScriptTopLevelElement;
    }
    catch (System.Exception e)
    {
      // Any exception thrown during nested parsing results in null instead of propagating.
      return null;
    }
  }

  //-----------PUNCTUATORS------------
  protected SfsStatWithTermination CreateStatWithTermination(IScriptTopLevelElement stat, Token terminator)
  {
    // A null terminator gives a null punctuator, because ToPunctuator returns null for a null
    // token. Passing Semicolon explicitly skips the punctuatorMap lookup.
    return new SfsStatWithTermination(
      stat,
      ToPunctuator(terminator, Punctuator.Semicolon));
  }

  SfsUnit CreateUnit(IList<IScriptStat> stats)
  {
    return new SfsUnit(stats.ToSeq());
  }

  protected SfsStatementTermination CreateStatementTermination(StatementTerminationEnum kind, Token referent)
  {
    return new SfsStatementTermination(referent.val, kind, ref CreateAtomMetadata(referent));
  }

  /// <summary>
  /// The default Punctuator.LAST maps the token kind through punctuatorMap; an explicit
  /// punctuator is taken as given, and a null token gives null.
  /// </summary>
  SfsPunctuator? ToPunctuator(Token tk, Punctuator punctuator = Punctuator.LAST)
  {
    if (tk is null) return null;
    if (punctuator == Punctuator.LAST)
    {
      // Only the five kinds in punctuatorMap are accepted. For example, a DOLLARDOLLAR token (kind
      // 11) throws InvalidOperationException.
      if (!punctuatorMap.TryGetValue(tk.kind, out Punctuator convert))
        throw new System.InvalidOperationException($"Unknown punctuator token with kind {tk.kind}.");

      return new SfsPunctuator(tk.val, convert, ref CreateAtomMetadata(tk));
    }
    return new SfsPunctuator(tk.val, punctuator, ref CreateAtomMetadata(tk));
  }

  protected virtual SfsEmptyStat CreateEmptyStat(Token sc)
  {
    // The semicolon alternative in SemiColonStatement always passes a semicolon token. A slash
    // gives a SlashLine termination, and any other kind gives null.
    if (sc.kind == Tokens._SEMICOLON)
    {
      return new SfsEmptyStat(CreateStatementTermination(StatementTerminationEnum.Semicolon, sc));
    }
    if (sc.kind == Tokens._SLASH)
    {
      return new SfsEmptyStat(CreateStatementTermination(StatementTerminationEnum.SlashLine, sc));
    }
    return null;
  }
  #endregion


 #line hidden  // MATCHINE:USER

  // A map for PunctuatorToken kind values.
  static Dictionary<int, Punctuator> punctuatorMap = new()
    {
      { Tokens._COMMA, Punctuator.Comma },
      { Tokens._SLASH, Punctuator.Slash },
      { Tokens._LPAR, Punctuator.Lpar },
      { Tokens._RPAR, Punctuator.Rpar },
      { Tokens._SEMICOLON, Punctuator.Semicolon }
    };

  /// <summary>
  /// Matches one or more statements that together cover the whole token stream. Each loop pass
  /// saves the cursor and tries SemiColonStatement on a fresh fragment; on failure it rolls back
  /// and stops, and on success it commits and appends the statement. Bit 1 of pass records that at
  /// least one statement matched. The unit is built only if that bit is set and MoveNext finds no
  /// token left. Otherwise the cursor is reset to rootIndex and null is returned, as happens for an
  /// empty script.
  /// </summary>
  private SfsUnit? Unit(IEnumerable<Token> s)
  {
    var cursor = default(CursorForEnum<Token>);
    uint pass = 0u;
    int rootIndex = 0;
    IList<IScriptStat>? stats = null;
    int count = 0;
    if (Matcher.AllocOps.MλAlloc<Token>(s, ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      // stats is still null here, so count starts at 0.
      count = stats == null ? 0 : stats.Count;
      while (true)
      {
        cursor.c.Save();
        Fragment<Token> fragment = cursor.c.CreateFragment();
        ISfsScriptStatement? statement = SemiColonStatement(in fragment);
        if (FailOps.MλIsFail<ISfsScriptStatement>(statement))
        {
          cursor.c.Rollback();
          break;
        }

        cursor.c.Sync();
        cursor.c.Commit();
        IScriptStat item = statement;
        // A null statement ends the loop in the same way as a failed match.
        if (item is null)
        {
          break;
        }

        MatcherOps.AddBinding<IScriptStat, IScriptStat>(ref stats, item);
        pass |= 1u;
        count = stats == null ? 0 : stats.Count;
      }

      if ((pass & 1u) != 0u)
      {
        // Trims the bound list to count, which holds the length recorded after the last successful
        // append.
        MatcherOps.SetLength<IScriptStat>(stats, count);
        if (!cursor.c.MoveNext())
        {
          cursor.c.SyncParent();
          return CreateUnit(stats);
        }
      }
    }

    cursor.c.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// Tries two alternatives in order. The first is a statement with an optional trailing semicolon.
  /// The second is a lone semicolon, which becomes an empty statement. If neither matches, the
  /// cursor is reset and null is returned.
  /// </summary>
  protected ISfsScriptStatement? SemiColonStatement(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      cursor.c.Save();
      Fragment<Token> fragment = cursor.c.CreateFragment();
      IScriptTopLevelElement? stat = Statement(in fragment);
      if (!FailOps.MλIsFail<IScriptTopLevelElement>(stat))
      {
        cursor.c.Sync();
        cursor.c.Commit();
        cursor.c.Save();
        Token? terminator = null;
        // If the next token is not a semicolon, Restore rewinds to the state saved after the
        // statement. That token is then left for the next statement and the terminator stays null.
        // For example, in "SELECT 1; SELECT 2" the first statement gets ';' as its terminator and
        // the second gets null.
        if (cursor.c.MoveNext())
        {
          Token? current = cursor.c.Value;
          if (current is not null
              && current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SEMICOLON, this, default))
          {
            MλMatched(current);
            terminator = current;
          }
          else
          {
            MλFailed(current);
            cursor.c.Restore();
          }
        }

        cursor.c.SyncParent();
        return CreateStatWithTermination(stat, terminator);
      }

      cursor.c.Rollback();
    }

    // Reset undoes the first alternative's allocation before the fragment is allocated again for
    // the second alternative.
    cursor.c.Reset(rootIndex);

    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      if (cursor.c.MoveNext())
      {
        Token? current = cursor.c.Value;
        if (current is not null
            && current.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SEMICOLON, this, default))
        {
          MλMatched(current);
          cursor.c.SyncParent();
          // A lone semicolon becomes an SfsEmptyStat whose termination kind is Semicolon.
          return CreateEmptyStat(current);
        }

        MλFailed(current);
      }
    }

    cursor.c.Reset(rootIndex);
    return null;
  }

  /// <summary>
  /// First hands the fragment to the nested parser through SqlStat. If that fails, the cursor is
  /// reset and TryRecover applies StatRecovery, building the result with
  /// SfsStatWithTermination.Factory. Null is returned only when both attempts fail.
  /// </summary>
  protected IScriptTopLevelElement? Statement(in Fragment<Token> s)
  {
    var cursor = default(CursorForFragment<Token>);
    int rootIndex = 0;
    if (s.MλAlloc(ref cursor))
    {
      rootIndex = cursor.c.RootIndex;
      IScriptTopLevelElement? stat = SqlStat(ref cursor.c);
      if (!FailOps.MλIsFail<IScriptTopLevelElement>(stat))
      {
        cursor.c.SyncParent();
        return stat;
      }
    }

    cursor.c.Reset(rootIndex);

    SfsStatWithTermination? recovered = TryRecover<SfsStatWithTermination>(in s, StatRecovery, SfsStatWithTermination.Factory);
    if (!FailOps.MλIsFail<SfsStatWithTermination>(recovered))
    {
      return recovered;
    }

    return null;
  }

/// <summary>
/// Builds the recovery data once for the type. The follow set holds semicolon and slash, the
/// nesting pairs hold the parentheses, and StatRecovery uses code 64 with the label "STATEMENT".
/// </summary>
static SfsParser()
  {
    var follow = default(FollowSet.Builder);
    follow.Add(Tokens._SEMICOLON);
    follow.Add(Tokens._SLASH);
    StatFollow = (FollowSet)follow;
    var nesting = default(NestingPairs.Builder);
    nesting.Add(Tokens._LPAR, Tokens._RPAR);
    StandardNesting = (NestingPairs)nesting;
    StatRecovery = new RecoverySetup(64, "STATEMENT", default, StatFollow, StandardNesting, false);
  }
static Zenletia.Common.Tools.Parser.FollowSet StatFollow;
static Zenletia.Common.Tools.Parser.NestingPairs StandardNesting;
static Zenletia.Common.Tools.Parser.RecoverySetup StatRecovery;
#pragma warning restore MTK0002 // Context-sensitive token 'UPDATE' is not accepted by the grammar rule and should be preceded by the keyword 'AS'

#pragma warning restore MTK0002 // Context-sensitive token 'DELETE' is not accepted by the grammar rule and should be preceded by the keyword 'AS'


}
