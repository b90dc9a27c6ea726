/*
 * Recognises index-option clauses in a token fragment and builds their DB2 AST nodes through the
 * matching Create* factory methods. Each rule allocates a cursor over the fragment and remembers
 * its starting root index in p. It then tests tokens in order, reporting each one to MλMatched or
 * MλFailed. On success it calls SyncParent and returns the new node. On failure it resets the
 * cursor to p (after Rollback wherever a save point is open) and returns null. Optional prefixes
 * and keyword alternatives are retried from Save points, with bits in the local l recording which
 * branch has already been tried so that every rule tries only a fixed number of paths. Sub-clauses
 * are delegated to Name, NameOrNumericConstant (via Seq), Pctfree, SignedNumericLiteral and, from
 * CollectStatistics, Detailed.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


#nullable disable
namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// Matches an optional NOT followed by CLUSTER. For "NOT CLUSTER" both tokens are kept. For
    /// "CLUSTER" the NOT test fails, the cursor is restored and CLUSTER is matched against the
    /// first token with tkNOT null. For "NOT X" both passes fail and null is returned.
    /// </summary>
    protected virtual Db2Cluster Cluster(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      // Bit 0 of l means the path without NOT is already being tried, so the next failure leaves
      // the loop instead of retrying.
      uint l = 0;
      int p = 0;
      Token tkNOT = null;
      Token tkCLUSTER = null;
      Token savedNOT = tkNOT;
      bool tryCluster = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        // The save point comes before the first token, so Restore lets the CLUSTER test look at
        // that same first token again.
        c.c.Save();
        if (!c.c.MoveNext())
        {
          // With no tokens at all, setting the fallback bit makes the loop try once, fail and
          // exit.
          l |= 1U;
          tryCluster = true;
        }
        else
        {
          l &= 4294967294U;
          savedNOT = tkNOT;
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            tkNOT = c.c.Value;
            tryCluster = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      // Runs at most two passes: first NOT then CLUSTER, then CLUSTER alone from the save point.
      while (true)
      {
        if (tryCluster && c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CLUSTER, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            tkCLUSTER = c.c.Value;
            c.c.SyncParent();
            return CreateCluster(tkNOT, tkCLUSTER);
          }
          this.MλFailed(c.c.Value);
        }
        if ((l & 1U) != 0U)
          break;
        c.c.Restore();
        l |= 1U;
        // savedNOT is taken before any match, so the retry builds the node without a NOT token.
        tkNOT = savedNOT;
        tryCluster = true;
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches EXTEND USING name, optionally followed by a parenthesised, comma-separated list of
    /// names or numeric constants. For "EXTEND USING f (a, 1)" the list holds a and 1 and commas
    /// holds one comma. For "EXTEND USING f (a" the missing RPAR drops the whole group, and the
    /// node is built with null list fields, leaving "(" unconsumed.
    /// </summary>
    protected virtual Db2ExtendUsing ExtendUsing(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      uint l = 0;
      int p = 0;
      Token tkEXTEND = null;
      Token tkUSING = null;
      SqlName name = null;
      SqlName extensionName = null;
      Token tkLPAR = null;
      IList<SqlExpr> constExprs = null;
      IList<Token> commas = null;
      Token tkRPAR = null;
      (Token rpar, IList<Token> commaList, IList<SqlExpr> exprList, Token lpar) saved = default;
      bool matched = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        // EXTEND, USING and the name are all required; a failure on any of them returns null with
        // the cursor reset to p.
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._EXTEND, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(p);
          return null;
        }
        this.MλMatched(c.c.Value);
        tkEXTEND = c.c.Value;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._USING, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(p);
          return null;
        }
        this.MλMatched(c.c.Value);
        tkUSING = c.c.Value;
        c.c.Save();
        Fragment<Token> s1 = c.c.CreateFragment();
        name = this.Name(ref s1);
        if (AnyTypeMatcherOps.MλIsFail<SqlName>(name))
        {
          c.c.Rollback();
          c.c.Reset(p);
          return null;
        }
        c.c.Sync();
        c.c.Commit();
        extensionName = name;
        // Save point before the optional group, so a failed group can be rewound to just after the
        // name.
        c.c.Save();
        if (!c.c.MoveNext())
        {
          // Nothing follows the name: the clause is accepted as it is, with no list and no
          // parentheses.
          l |= 1U;
          matched = true;
        }
        else
        {
          l &= 4294967294U;
          saved = (tkRPAR, commas, constExprs, tkLPAR);
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.MλMatched(c.c.Value);
            tkLPAR = c.c.Value;
            c.c.Save();
            s1 = c.c.CreateFragment();
            // Requires at least one element (minimum 1, maximum int.MaxValue), with elements
            // separated by COMMA tokens.
            if (NullableMatcherOps.MλIsFail<bool>(base.Seq<SqlExpr, Db2Parser>(this, ref s1, new BaseParser.SequenceElementParser<SqlExpr, Db2Parser>((Db2Parser parser, Fragment<Token> s2) => parser.NameOrNumericConstant(in s2)), AnsiTokens._COMMA, ref constExprs, ref commas, false, 1, int.MaxValue)))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              if (c.c.MoveNext())
              {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
                {
                  this.MλMatched(c.c.Value);
                  tkRPAR = c.c.Value;
                  matched = true;
                }
                else
                {
                  this.MλFailed(c.c.Value);
                }
              }
            }
          }
        }
      }
      // The optional group failed. The cursor is rewound and the list fields are restored from the
      // snapshot, but the clause still succeeds below.
      if (!matched)
      {
        if ((l & 1U) != 0U)
        {
          c.c.Rollback();
          c.c.Reset(p);
          return null;
        }
        c.c.Restore();
        l |= 1U;
        tkRPAR = saved.rpar;
        commas = saved.commaList;
        constExprs = saved.exprList;
        tkLPAR = saved.lpar;
      }
      c.c.SyncParent();
      return CreateExtendUsing(tkEXTEND, tkUSING, extensionName, tkLPAR, constExprs, commas, tkRPAR);
    }

    /// <summary>
    /// Matches an optional LEVELTWO token followed by a Pctfree sub-clause. If Pctfree fails after
    /// LEVELTWO, the rule is retried from the save point without LEVELTWO, so Pctfree then parses
    /// from the first token.
    /// </summary>
    protected virtual Db2IndexOptionPctfree IndexOptionPctfree(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      uint l = 0;
      int p = 0;
      Token tkLEVELTWO = null;
      Db2Pctfree pctf = null;
      Db2Pctfree pctfree = null;
      Token savedLEVELTWO = tkLEVELTWO;
      bool tryPctfree = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        // Save point before the optional LEVELTWO, used by the retry pass.
        c.c.Save();
        if (!c.c.MoveNext())
        {
          l |= 1U;
          tryPctfree = true;
        }
        else
        {
          l &= 4294967294U;
          savedLEVELTWO = tkLEVELTWO;
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LEVELTWO, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            tkLEVELTWO = c.c.Value;
            tryPctfree = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      // At most two passes, guarded by bit 0 of l as in Cluster.
      while (true)
      {
        if (tryPctfree)
        {
          c.c.Save();
          Fragment<Token> s1 = c.c.CreateFragment();
          pctf = this.Pctfree(in s1);
          if (AnyTypeMatcherOps.MλIsFail<Db2Pctfree>(pctf))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            pctfree = pctf;
            c.c.SyncParent();
            return CreateIndexOptionPctfree(tkLEVELTWO, pctfree);
          }
        }
        if ((l & 1U) != 0U)
          break;
        c.c.Restore();
        l |= 1U;
        tkLEVELTWO = savedLEVELTWO;
        tryPctfree = true;
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches MINPCTUSED followed by a signed numeric literal; both are required, so there is no
    /// retry state.
    /// </summary>
    protected virtual Db2Minpctused Minpctused(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      int p = 0;
      Token tkMINPCTUSED = null;
      SqlSignedNumericLiteral literal = null;
      SqlSignedNumericLiteral value = null;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._MINPCTUSED, this, default(RObjectType)))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.MλMatched(c.c.Value);
            tkMINPCTUSED = c.c.Value;
            c.c.Save();
            Fragment<Token> s1 = c.c.CreateFragment();
            literal = this.SignedNumericLiteral(ref s1);
            if (AnyTypeMatcherOps.MλIsFail<SqlSignedNumericLiteral>(literal))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              value = literal;
              c.c.SyncParent();
              return CreateMinpctused(tkMINPCTUSED, value);
            }
          }
        }
      }
      // Reached when the keyword is absent, the literal fails or the fragment is empty; only the
      // reset to p is needed here.
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches DISALLOW REVERSE SCANS or ALLOW REVERSE SCANS. Both alternatives are tested on the
    /// same first token, and tkDISALLOW keeps whichever keyword matched.
    /// </summary>
    protected virtual Db2ReverseScans ReverseScans(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      uint l = 0;
      int p = 0;
      Token tkDISALLOW = null;
      Token tkREVERSE = null;
      Token tkSCANS = null;
      bool keywordMatched;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        // Unlike Cluster, the save point is taken after the first MoveNext, so Restore returns to
        // the first keyword itself and the ALLOW test reads it through Value without advancing.
        c.c.Save();
        l &= 4294967294U;
        keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DISALLOW, this, default(RObjectType));
        if (keywordMatched)
          this.MλMatched(c.c.Value);
        else
          this.MλFailed(c.c.Value);
      }
      else
      {
        keywordMatched = false;
        c.c.Restore();
      }
      while (true)
      {
        if (keywordMatched)
        {
          // Holds the matched keyword, which is either DISALLOW or ALLOW depending on the pass.
          tkDISALLOW = c.c.Value;
          if (c.c.MoveNext())
          {
            if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._REVERSE, this, default(RObjectType)))
            {
              this.MλFailed(c.c.Value);
            }
            else
            {
              this.MλMatched(c.c.Value);
              tkREVERSE = c.c.Value;
              if (c.c.MoveNext())
              {
                if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SCANS, this, default(RObjectType)))
                {
                  this.MλMatched(c.c.Value);
                  tkSCANS = c.c.Value;
                  c.c.SyncParent();
                  return CreateReverseScans(tkDISALLOW, tkREVERSE, tkSCANS);
                }
                this.MλFailed(c.c.Value);
              }
            }
          }
          // REVERSE or SCANS was missing: rewind to the first keyword before trying the next
          // alternative or giving up.
          c.c.Restore();
        }
        if ((l & 1U) != 0U)
          break;
        l |= 1U;
        // Second alternative, tested once because bit 0 is now set. "DISALLOW REVERSE X" fails
        // here too, since DISALLOW is not ALLOW, and the method returns null.
        keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ALLOW, this, default(RObjectType));
        if (keywordMatched)
          this.MλMatched(c.c.Value);
        else
          this.MλFailed(c.c.Value);
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches PAGE SPLIT followed by one of SYMMETRIC, HIGH or LOW, all tested against the same
    /// third token without advancing. The matched keyword is passed to CreatePageSplit as tkHIGH1.
    /// </summary>
    protected virtual Db2PageSplit PageSplit(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      uint l = 0;
      int p = 0;
      Token tkPAGE = null;
      Token tkSPLIT = null;
      Token tkHIGH1 = null;
      bool optionMatched = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._PAGE, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(p);
          return null;
        }
        this.MλMatched(c.c.Value);
        tkPAGE = c.c.Value;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._SPLIT, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(p);
          return null;
        }
        this.MλMatched(c.c.Value);
        tkSPLIT = c.c.Value;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        c.c.Save();
        // Bit 0 records that HIGH has been tried and bit 1 that LOW has been tried; both start
        // cleared.
        l &= 4294967293U;
        l &= 4294967294U;
        optionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SYMMETRIC, this, default(RObjectType));
        if (optionMatched)
          this.MλMatched(c.c.Value);
        else
          this.MλFailed(c.c.Value);
      }
      else
      {
        c.c.Restore();
      }
      // Each alternative runs only if every earlier one failed. For "PAGE SPLIT LOW" the SYMMETRIC
      // and HIGH tests fail, and LOW matches.
      if (!optionMatched && (l & 1U) == 0U)
      {
        l |= 1U;
        optionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._HIGH, this, default(RObjectType));
        if (optionMatched)
          this.MλMatched(c.c.Value);
        else
          this.MλFailed(c.c.Value);
      }
      if (!optionMatched && (l & 2U) == 0U)
      {
        l |= 2U;
        optionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOW, this, default(RObjectType));
        if (optionMatched)
          this.MλMatched(c.c.Value);
        else
          this.MλFailed(c.c.Value);
      }
      if (optionMatched)
      {
        // Value is still the third token, because none of the alternatives moves the cursor.
        tkHIGH1 = c.c.Value;
        c.c.SyncParent();
        return CreatePageSplit(tkPAGE, tkSPLIT, tkHIGH1);
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches COLLECT, an optional Detailed sub-clause, then STATISTICS. For "COLLECT SAMPLED
    /// DETAILED STATISTICS" all parts are kept. For "COLLECT STATISTICS" Detailed fails, and
    /// STATISTICS is matched on the second pass with detailed null.
    /// </summary>
    protected virtual Db2CollectStatistics CollectStatistics(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      uint l = 0;
      int p = 0;
      Token tkCOLLECT = null;
      Db2Detailed det = null;
      Db2Detailed detailed = null;
      Token tkSTATISTICS = null;
      Db2Detailed savedDetailed = detailed;
      bool tryStatistics = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(p);
          return null;
        }
        if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._COLLECT, this, default(RObjectType)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(p);
          return null;
        }
        this.MλMatched(c.c.Value);
        tkCOLLECT = c.c.Value;
        // The outer save point precedes the Detailed attempt and is the one that Restore returns
        // to on the retry pass.
        c.c.Save();
        l &= 4294967294U;
        savedDetailed = detailed;
        c.c.Save();
        Fragment<Token> s1 = c.c.CreateFragment();
        det = this.Detailed(in s1);
        if (AnyTypeMatcherOps.MλIsFail<Db2Detailed>(det))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          detailed = det;
          tryStatistics = true;
        }
      }
      // At most two passes. The second runs after a failed Detailed, or after a Detailed that is
      // not followed by STATISTICS.
      while (true)
      {
        if (tryStatistics && c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._STATISTICS, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            tkSTATISTICS = c.c.Value;
            c.c.SyncParent();
            return CreateCollectStatistics(tkCOLLECT, detailed, tkSTATISTICS);
          }
          this.MλFailed(c.c.Value);
        }
        if ((l & 1U) != 0U)
          break;
        l |= 1U;
        c.c.Restore();
        // Discards any Detailed node from the failed first pass so that it is not attached to the
        // result.
        detailed = savedDetailed;
        tryStatistics = true;
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }

    /// <summary>
    /// Matches an optional SAMPLED or UNSAMPLED followed by DETAILED, keeping the matched option
    /// keyword in tkSAMPLED. For "SAMPLED DETAILED" it matches on the first test. For "UNSAMPLED
    /// DETAILED" the SAMPLED test fails and UNSAMPLED is tested on the same token. For "DETAILED"
    /// both tests fail, the cursor is restored, and DETAILED is read from the first token with
    /// tkSAMPLED null.
    /// </summary>
    protected virtual Db2Detailed Detailed(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = new CursorForFragment<Token>();
      // Bit 0 means UNSAMPLED has been tried. Bit 1 means the path without an option keyword has
      // been taken; once it is set, a later failure ends the loop.
      uint l = 0;
      int p = 0;
      Token tkSAMPLED = null;
      Token tkDETAILED = null;
      Token savedSAMPLED = tkSAMPLED;
      bool optionMatched = false;
      bool tryDetailed = false;
      bool afterFailure = false;
      if (s.MλAlloc(ref c))
      {
        p = c.c.RootIndex;
        // Save point before the first token, so that the no-option path can read that token again
        // as DETAILED.
        c.c.Save();
        if (!c.c.MoveNext())
        {
          c.c.Restore();
          // An empty fragment takes the no-option path straight away; the DETAILED test then fails
          // and the next pass breaks on bit 1.
          l |= 2U;
          tryDetailed = true;
        }
        else
        {
          l &= 4294967293U;
          savedSAMPLED = tkSAMPLED;
          l &= 4294967294U;
          optionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SAMPLED, this, default(RObjectType));
          if (optionMatched)
            this.MλMatched(c.c.Value);
          else
            this.MλFailed(c.c.Value);
        }
      }
      else
      {
        // afterFailure makes the next loop pass check bit 1 and rewind before any further
        // alternative is tried.
        afterFailure = true;
      }
      while (true)
      {
        if (afterFailure)
        {
          if ((l & 2U) != 0U)
            break;
          c.c.Restore();
        }
        if (!optionMatched && !tryDetailed)
        {
          if ((l & 1U) == 0U)
          {
            l |= 1U;
            // UNSAMPLED is tested against the current token, which is the same token that the
            // SAMPLED test rejected.
            optionMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNSAMPLED, this, default(RObjectType));
            if (optionMatched)
              this.MλMatched(c.c.Value);
            else
              this.MλFailed(c.c.Value);
          }
          if (!optionMatched)
          {
            if ((l & 2U) != 0U)
              break;
            // Both option keywords failed: switch to the no-option path, rewind, and clear any
            // option token.
            l |= 2U;
            c.c.Restore();
            tkSAMPLED = savedSAMPLED;
          }
        }
        // Value here is the option keyword just matched; the following MoveNext reads the token
        // expected to be DETAILED.
        if (optionMatched)
          tkSAMPLED = c.c.Value;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DETAILED, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            tkDETAILED = c.c.Value;
            c.c.SyncParent();
            return CreateDetailed(tkSAMPLED, tkDETAILED);
          }
          this.MλFailed(c.c.Value);
        }
        // DETAILED was not found: clear the per-pass flags so that the next pass tries the
        // remaining branches or exits.
        optionMatched = false;
        tryDetailed = false;
        afterFailure = true;
      }
      c.c.Rollback();
      c.c.Reset(p);
      return null;
    }
  }
}
