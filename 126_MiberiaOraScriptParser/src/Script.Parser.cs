/*
 * Parses a break report element, either a skip action or a duplicate action, by trying grammar
 * alternatives in order on a token cursor and backtracking on failure. BreakReportElementAction
 * tries SkipAction, then DuplicateAction, each on a child fragment. Every attempt saves the
 * cursor, commits and syncs to the parent on success, or rolls back and resets to the recorded
 * root index so the next alternative starts from the same token. The static constructor builds the
 * statement follow set, parenthesis nesting and the recovery setup.
 */
namespace Miberia.Ora.Script.Parser;

#pragma warning disable CS8981
#pragma warning disable CS1591
#pragma warning disable CS0168

using Miberia.AnsiSql.AST;
using Miberia.Ora.Parser;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Script.Parser.KeywordMapping;
using Miberia.Ora.Sql.Ast;
using System.Runtime.CompilerServices;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using SnowFlake.Common.Script.Ast;

public partial class ScriptParser : global::Zenletia.Common.Tools.Parser.BaseParser<OrasSource>, IScriptParser
{
  
  /// <summary>
  /// Ordered choice: the first alternative that returns non-null wins, so a skip action is
  /// preferred over a duplicate action. Returns null when neither matches.
  /// </summary>
  protected OrasBreakReportElementAction BreakReportElementAction(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    int t = 0;
    OrasBreakReportElementAction r_2 = null;
    if ((s).MλAlloc(ref c))
    {
      t = (c).c.RootIndex;
      (c).c.Save();
      Fragment<Token> f_1 = (c).c.CreateFragment();
      OrasBreakReportElementAction p_2 = SkipAction(f_1);
      if (p_2 is null)
      {
        (c).c.Rollback();
      }
      else
      {
        (c).c.Sync();
        (c).c.Commit();
        r_2 = p_2;
        goto A_1;
      }
    }
    (c).c.Reset(t);
    goto LB_2;
    A_1:(c).c.SyncParent();
    return r_2;
    LB_2:;
    OrasBreakReportElementAction p_2_2 = null;
    OrasBreakReportElementAction r_2_2 = null;
    if ((s).MλAlloc(ref c))
    {
      t = (c).c.RootIndex;
      (c).c.Save();
      Fragment<Token> f_2 = (c).c.CreateFragment();
      p_2_2 = DuplicateAction(f_2);
      if (p_2_2 is null)
      {
        (c).c.Rollback();
      }
      else
      {
        (c).c.Sync();
        (c).c.Commit();
        r_2_2 = p_2_2;
        goto A_1_2;
      }
    }
    (c).c.Reset(t);
    goto LB_2_2;
    A_1_2:(c).c.SyncParent();
    return r_2_2;
    LB_2_2:;
    return null;
  }
  
  /// <summary>
  /// Two alternatives share one factory name: a skip keyword followed by PAGE, then a skip keyword
  /// followed by a literal expression. Bits in t record which retries have been used, so each retry
  /// runs at most once.
  /// </summary>
  protected OrasBreakReportElementAction SkipAction(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint t = 0;
    int t_1 = 0;
    Token op_C_1_1 = null;
    Token r_1_1 = null;
    Token p_1 = op_C_1_1;
    if (!(s).MλAlloc(ref c)) goto RB_1;
    t_1 = (c).c.RootIndex;
    (c).c.Save();
    if (!(c).c.MoveNext())
    {
      (c).c.Restore();
      // Bit 2 marks the pass without a leading keyword, so a later PAGE failure rolls back instead
      // of retrying again.
      t |= 2U;
      goto LCALL_1;
    }
    t &= ~2U;
    p_1 = op_C_1_1;
    t &= ~1U;
    bool λ;
    if ((c).c.Value is null)
    {
      λ = false;
    }
    else
    {
      // The keyword is first tried as _SKI. On failure the _SKIP spelling is tried under bit 1.
      λ = (c).c.Value.MλMatch<RObjectType>(Tokens._SKI, this, default(RObjectType));
    }
    if (!λ)
    {
      MλFailed((c).c.Value);
      goto LCALL_2;
    }
    MλMatched((c).c.Value);
    LCALL_5:op_C_1_1 = (c).c.Value;
    // Reached with the keyword token stored in op_C_1_1, or with it null on the keyword-free pass.
    // The next token must be PAGE.
    LCALL_1:if ((c).c.MoveNext())
    {
      bool λ_2;
      if ((c).c.Value is null)
      {
        λ_2 = false;
      }
      else
      {
        λ_2 = (c).c.Value.MλMatch<RObjectType>(Tokens._PAGE, this, default(RObjectType));
      }
      if (!λ_2)
      {
        MλFailed((c).c.Value);
      }
      else
      {
        MλMatched((c).c.Value);
        r_1_1 = (c).c.Value;
        goto LCALL_3;
      }
    }
    // If the keyword-free pass also failed, every form of the first alternative is exhausted.
    RB_1:if ((t & 2U) != 0U)
    {
      (c).c.Rollback();
      goto LB_2;
    }
    (c).c.Restore();
    LCALL_2:if ((t & 1U) == 0U)
    {
      t |= 1U;
      bool λ_3;
      if ((c).c.Value is null)
      {
        λ_3 = false;
      }
      else
      {
        λ_3 = (c).c.Value.MλMatch<RObjectType>(Tokens._SKIP, this, default(RObjectType));
      }
      if (λ_3)
      {
        MλMatched((c).c.Value);
        goto LCALL_5;
      }
      MλFailed((c).c.Value);
    }
    // After both keyword spellings fail, the cursor is restored and PAGE is tried with no keyword.
    // For the tokens "PAGE" alone this gives CreateSkipAction(null, PAGE).
    if ((t & 2U) == 0U)
    {
      t |= 2U;
      (c).c.Restore();
      op_C_1_1 = p_1;
      goto LCALL_1;
    }
    (c).c.Rollback();
    LB_2:;
    (c).c.Reset(t_1);
    goto LB_4;
    LCALL_3:(c).c.SyncParent();
    // Passes the keyword token (possibly null) and the PAGE token.
    return CreateSkipAction(op_C_1_1, r_1_1);
    // Second alternative: a keyword (_SKI, or _SKIP under bit 4) followed by a literal expression
    // parsed on its own fragment.
    LB_4:;
    Token p_2 = null;
    OrasLiteralExpr p_3 = null;
    OrasLiteralExpr r_2 = null;
    if (!(s).MλAlloc(ref c)) goto RB_2;
    t_1 = (c).c.RootIndex;
    // With no tokens left, this alternative fails and returns null.
    if (!(c).c.MoveNext()) goto RB_3;
    (c).c.Save();
    t &= ~4U;
    bool λ_4;
    if ((c).c.Value is null)
    {
      λ_4 = false;
    }
    else
    {
      λ_4 = (c).c.Value.MλMatch<RObjectType>(Tokens._SKI, this, default(RObjectType));
    }
    if (!λ_4)
    {
      MλFailed((c).c.Value);
      goto RB_5;
    }
    MλMatched((c).c.Value);
    LCALL_6:p_2 = (c).c.Value;
    (c).c.Save();
    ScriptParser f_2 = this;
    Fragment<Token> f_3 = (c).c.CreateFragment();
    // A null result means the tokens after the keyword are not a literal expression. The cursor is
    // rolled back and only the _SKIP retry remains.
    p_3 = f_2.LiteralExpr(f_3);
    if (p_3 is null)
    {
      (c).c.Rollback();
    }
    else
    {
      (c).c.Sync();
      (c).c.Commit();
      r_2 = p_3;
      goto LCALL_7;
    }
    RB_2:(c).c.Restore();
    RB_5:if ((t & 4U) == 0U)
    {
      t |= 4U;
      bool λ_5;
      if ((c).c.Value is null)
      {
        λ_5 = false;
      }
      else
      {
        λ_5 = (c).c.Value.MλMatch<RObjectType>(Tokens._SKIP, this, default(RObjectType));
      }
      if (λ_5)
      {
        MλMatched((c).c.Value);
        goto LCALL_6;
      }
      MλFailed((c).c.Value);
    }
    (c).c.Rollback();
    RB_3:;
    (c).c.Reset(t_1);
    goto LB_4_2;
    LCALL_7:(c).c.SyncParent();
    // Same factory name as above, fed a literal expression in place of the PAGE token.
    return CreateSkipAction(p_2, r_2);
    LB_4_2:;
    return null;
  }
  
  /// <summary>
  /// Matches a single token against four spellings in turn: _NODUP, _NODUPLICATES, _DUP,
  /// _DUPLICATES. Bits 1, 2 and 4 each guard one retry, so each spelling is tried once before the
  /// rule gives up and returns null.
  /// </summary>
  protected OrasBreakReportElementAction DuplicateAction(in Fragment<Token> s)
  {
    CursorForFragment<Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
    uint t = 0;
    int t_1 = 0;
    Token r_1 = null;
    if (!(s).MλAlloc(ref c)) goto RB_1;
    t_1 = (c).c.RootIndex;
    if (!(c).c.MoveNext()) goto RB_2;
    (c).c.Save();
    t &= ~4U;
    t &= ~2U;
    t &= ~1U;
    bool λ;
    if ((c).c.Value is null)
    {
      λ = false;
    }
    else
    {
      λ = (c).c.Value.MλMatch<RObjectType>(Tokens._NODUP, this, default(RObjectType));
    }
    if (!λ)
    {
      MλFailed((c).c.Value);
      goto RB_3;
    }
    MλMatched((c).c.Value);
    // Every successful spelling jumps here. The matched token alone decides which kind of
    // duplicate action is created.
    LCALL_1:r_1 = (c).c.Value;
    goto LCALL_2;
    // Retries re-test the same current token, because no MoveNext happens between spellings.
    RB_3:if ((t & 1U) == 0U)
    {
      t |= 1U;
      bool λ_2;
      if ((c).c.Value is null)
      {
        λ_2 = false;
      }
      else
      {
        λ_2 = (c).c.Value.MλMatch<RObjectType>(Tokens._NODUPLICATES, this, default(RObjectType));
      }
      if (λ_2)
      {
        MλMatched((c).c.Value);
        goto LCALL_1;
      }
      MλFailed((c).c.Value);
    }
    if ((t & 2U) == 0U)
    {
      t |= 2U;
      bool λ_3;
      if ((c).c.Value is null)
      {
        λ_3 = false;
      }
      else
      {
        λ_3 = (c).c.Value.MλMatch<RObjectType>(Tokens._DUP, this, default(RObjectType));
      }
      if (λ_3)
      {
        MλMatched((c).c.Value);
        goto LCALL_1;
      }
      MλFailed((c).c.Value);
    }
    if ((t & 4U) == 0U)
    {
      t |= 4U;
      bool λ_4;
      if ((c).c.Value is null)
      {
        λ_4 = false;
      }
      else
      {
        λ_4 = (c).c.Value.MλMatch<RObjectType>(Tokens._DUPLICATES, this, default(RObjectType));
      }
      if (λ_4)
      {
        MλMatched((c).c.Value);
        goto LCALL_1;
      }
      MλFailed((c).c.Value);
    }
    (c).c.Rollback();
    RB_2:;
    (c).c.Reset(t_1);
    goto LB_4;
    RB_1:(c).c.Restore();
    goto RB_3;
    LCALL_2:(c).c.SyncParent();
    return CreateDuplicateAction(r_1);
    LB_4:;
    return null;
  }
  
  /// <summary>
  /// Error codes for parser recovery. _LAST_ERROR_CODE sits one past the two recovery codes.
  /// </summary>
  public static class RecoveryErrorCodes
  {
    public const int _FORCED_RECOVERY = 101;
    public const int _STATEMENT_RECOVERY = 102;
    public const int _LAST_ERROR_CODE = 103;
  }
  
  static ScriptParser()
  {
    // The follow set lists the tokens that can end a statement: semicolon, slash and CREATE.
    global::Zenletia.Common.Tools.Parser.FollowSet.Builder λ = default(global::Zenletia.Common.Tools.Parser.FollowSet.Builder);
    ((λ)).Add(Tokens._SEMICOLON);
    ((λ)).Add(Tokens._SLASH);
    ((λ)).Add(Tokens._CREATE);
    StatFollow = λ;
    // Registers parentheses as a nesting pair.
    global::Zenletia.Common.Tools.Parser.NestingPairs.Builder λ_2 = default(global::Zenletia.Common.Tools.Parser.NestingPairs.Builder);
    ((λ_2)).Add(Tokens._LPAR, Tokens._RPAR);
    StandardNesting = λ_2;
    // Statement recovery uses code 102, which equals _STATEMENT_RECOVERY, with an empty start set
    // and the follow set and nesting built just above. Those two must be assigned first, because
    // this line reads them.
    StatRecovery = new global::Zenletia.Common.Tools.Parser.RecoverySetup(102, "STATEMENT", default(global::Zenletia.Common.Tools.Parser.StartSet), StatFollow, StandardNesting, false);
  }
}

#pragma warning restore CS1591
#pragma warning restore CS8981
#pragma warning restore CS0168
