using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Microsoft.Extensions.Logging;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
  public partial class ScalaParser
  : BaseParser<SclSource>
  {
    SclResultExprBlockCompoundTypeId ResultExprBlockCompoundTypeId(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var localState = (uint) 0;
      int rollbackDepth = 0;
      Token implicitToken = default;
      SclIdent identMatch = default;
      SclIdent ident = default;
      Token colon = default;
      SclCompoundType compoundTypeMatch = default;
      SclCompoundType compoundType = default;
      Token arrow = default;
      SclBlock blockMatch = default;
      SclBlock block = default;
      Token lastImplicit = implicitToken;
      bool parseRest = false;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        if (!c.c.MoveNext())
        {
          localState |= 0b01;
          parseRest = true;
        }
        else
        {
          localState &= ~0b01u;
          lastImplicit = implicitToken;
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._IMPLICIT, this, default))
          {
            this.MλMatched(c.c.Value);
            implicitToken = c.c.Value;
            parseRest = true;
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }

      while (true)
      {
        if (parseRest)
        {
          c.c.Save();
          identMatch = Ident(c.c.CreateFragment());
          if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(identMatch))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            ident = identMatch;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default)))
              {
                this.MλFailed(c.c.Value);
              }
              else
              {
                this.MλMatched(c.c.Value);
                colon = c.c.Value;
                c.c.Save();
                compoundTypeMatch = CompoundType(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(compoundTypeMatch))
                {
                  c.c.Rollback();
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  compoundType = compoundTypeMatch;
                  if (c.c.MoveNext())
                  {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default)))
                    {
                      this.MλFailed(c.c.Value);
                    }
                    else
                    {
                      this.MλMatched(c.c.Value);
                      arrow = c.c.Value;
                      c.c.Save();
                      blockMatch = Block(c.c.CreateFragment());
                      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockMatch))
                      {
                        c.c.Rollback();
                      }
                      else
                      {
                        c.c.Sync();
                        c.c.Commit();
                        block = blockMatch;
                        c.c.SyncParent();
                        return CreateResultExprBlockCompoundTypeId(implicitToken, ident, colon, compoundType, arrow, block);
                      }
                    }
                  }
                }
              }
            }
          }
        }

        if ((localState & 0b01) == 0)
        {
          c.c.Restore();
          localState |= 0b01;
          implicitToken = lastImplicit;
          parseRest = true;
          continue;
        }

        c.c.Rollback();
        c.c.Reset(rollbackDepth);
        return default;
      }
    }
    
    SclResultExprBlockCompoundTypeUnderscore ResultExprBlockCompoundTypeUnderscore(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      Token underscore = default;
      Token colon = default;
      SclCompoundType compoundTypeMatch = default;
      SclCompoundType compoundType = default;
      Token arrow = default;
      SclBlock blockMatch = default;
      SclBlock block = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UNDERSCORE, this, default)))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.MλMatched(c.c.Value);
            underscore = c.c.Value;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default)))
              {
                this.MλFailed(c.c.Value);
              }
              else
              {
                this.MλMatched(c.c.Value);
                colon = c.c.Value;
                c.c.Save();
                compoundTypeMatch = CompoundType(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(compoundTypeMatch))
                {
                  c.c.Rollback();
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  compoundType = compoundTypeMatch;
                  if (c.c.MoveNext())
                  {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RIGHTARROW, this, default)))
                    {
                      this.MλFailed(c.c.Value);
                    }
                    else
                    {
                      this.MλMatched(c.c.Value);
                      arrow = c.c.Value;
                      c.c.Save();
                      blockMatch = Block(c.c.CreateFragment());
                      if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockMatch))
                      {
                        c.c.Rollback();
                      }
                      else
                      {
                        c.c.Sync();
                        c.c.Commit();
                        block = blockMatch;
                        c.c.SyncParent();
                        return CreateResultExprBlockCompoundTypeUnderscore(underscore, colon, compoundType, arrow, block);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }
    
    SclBlockStatExpr1 BlockStatExpr1(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclExpr1 exprMatch = default;
      SclExpr1 expr = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        exprMatch = Expr1(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exprMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          expr = exprMatch;
          c.c.SyncParent();
          return CreateBlockStatExpr1(expr);
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }
    
    SclBlockExpr BlockExpr(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclBlockExpr blockExprMatch = default;
      SclBlockExpr blockExpr = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        blockExprMatch = BlockExpr(c.c.CreateFragment(), false);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockExprMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          blockExpr = blockExprMatch;
          c.c.SyncParent();
          return blockExpr;
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }
    
    SclBlockExpr BlockExpr(in Fragment<Token> s, bool forLambda)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclBlockExprBlock blockMatch = default;
      SclBlockExprBlock block = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        blockMatch = BlockExprBlock(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync(); c.c.Commit();
          block = blockMatch;
          c.c.SyncParent();
          return block;
        }
      }
      c.c.Reset(rollbackDepth);

      SclBlockExprCaseClause caseClauseMatch = default;
      SclBlockExprCaseClause caseClause = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        caseClauseMatch = BlockExprCaseClause(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClauseMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync(); c.c.Commit();
          caseClause = caseClauseMatch;
          c.c.SyncParent();
          return caseClause;
        }
      }
      c.c.Reset(rollbackDepth);

      SclBlockExprBlockForLambda lambdaBlockMatch = default;
      SclBlockExprBlockForLambda lambdaBlock = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(IsTrue(ref c.c, forLambda)))
        {
          c.c.Save();
          lambdaBlockMatch = BlockExprBlockForLambda(c.c.CreateFragment());
          if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(lambdaBlockMatch))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync(); c.c.Commit();
            lambdaBlock = lambdaBlockMatch;
            c.c.SyncParent();
            return lambdaBlock;
          }
        }
      }
      c.c.Reset(rollbackDepth);
      return default;
    }
    
    SclBlockExprBlock BlockExprBlock(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      var localState = (uint) 0;
      int rollbackDepth = 0;
      Token lbrace = default;
      SclBlock blockMatch = default;
      SclBlock blocks = default;
      Token rbrace = default;
      SclBlock blocks_old = blocks;
      bool closeReady = false;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(rollbackDepth);
          return default;
        }

        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default)))
        {
          this.MλFailed(c.c.Value);
          c.c.Reset(rollbackDepth);
          return default;
        }

        this.MλMatched(c.c.Value);
        lbrace = c.c.Value;
        c.c.Save();
        localState &= ~0b01u;
        blocks_old = blocks;
        c.c.Save();
        blockMatch = Block(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          blocks = blockMatch;
          closeReady = true;
        }
      }

      while (true)
      {
        if (closeReady && c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default))
          {
            this.MλMatched(c.c.Value);
            rbrace = c.c.Value;
            c.c.SyncParent();
            return CreateBlockExprBlock(lbrace, blocks, rbrace);
          }

          this.MλFailed(c.c.Value);
        }

        if ((localState & 0b01) == 0)
        {
          localState |= 0b01;
          c.c.Restore();
          blocks = blocks_old;
          closeReady = true;
          continue;
        }

        c.c.Rollback();
        c.c.Reset(rollbackDepth);
        return default;
      }
    }
    
    SclBlockExprCaseClause BlockExprCaseClause(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      Token lbrace = default;
      SclCaseClauses caseClausesMatch = default;
      SclCaseClauses caseClauses = default;
      Token rbrace = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default)))
          {
            this.MλFailed(c.c.Value);
          }
          else
          {
            this.MλMatched(c.c.Value);
            lbrace = c.c.Value;
            c.c.Save();
            caseClausesMatch = CaseClauses(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(caseClausesMatch))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              caseClauses = caseClausesMatch;
              if (c.c.MoveNext())
              {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default)))
                {
                  this.MλFailed(c.c.Value);
                }
                else
                {
                  this.MλMatched(c.c.Value);
                  rbrace = c.c.Value;
                  c.c.SyncParent();
                  return CreateBlockExprCaseClause(lbrace, caseClauses, rbrace);
                }
              }
            }
          }
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }
    
    SclBlockExprBlockForLambda BlockExprBlockForLambda(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclBlock blockMatch = default;
      SclBlock block = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        blockMatch = Block(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(blockMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          block = blockMatch;
          c.c.SyncParent();
          return CreateBlockExprBlockForLambda(block);
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }

    IList<SclTailExpr> DotIdTail(in Fragment<Token> s, ref Cursor<Token> cursor)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclTailExpr tail = default;
      IList<SclTailExpr> tails = default;
      int count = 0;
      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(rollbackDepth);
        return default;
      }

      rollbackDepth = c.c.RootIndex;
      count = tails == null ? 0 : tails.Count;
      while (true)
      {
        c.c.Save();
        tail = DotIdTailOptions(c.c.CreateFragment(), ref cursor);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tail))
        {
          c.c.Rollback();
          break;
        }

        c.c.Sync();
        c.c.Commit();
        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SclTailExpr, SclTailExpr>(ref tails, tail);
        count = tails == null ? 0 : tails.Count;
      }

      Zenletia.Matchine.Runtime.MatcherOps.SetLength<SclTailExpr>(tails, count);
      c.c.SyncParent();
      return tails;
    }

    SclTailExpr DotIdTailOptions(in Fragment<Token> s, ref Cursor<Token> cursor)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclTailCallFunction callMatch = default;
      SclTailCallFunction call = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        callMatch = TailCallFunction(c.c.CreateFragment(), -1, true, null, false);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(callMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync(); c.c.Commit();
          call = callMatch;
          c.c.SyncParent();
          return call;
        }
      }
      c.c.Reset(rollbackDepth);

      SclTailExprDotId dotIdMatch = default;
      SclTailExprDotId dotId = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        dotIdMatch = TailExprDotId(c.c.CreateFragment(), -1);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dotIdMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync(); c.c.Commit();
          dotId = dotIdMatch;
          c.c.SyncParent();
          return dotId;
        }
      }
      c.c.Reset(rollbackDepth);

      SclTailExprArgumentExprs argumentsMatch = default;
      SclTailExprArgumentExprs arguments = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        argumentsMatch = TailExprArgumentExprs(c.c.CreateFragment(), null, ref cursor);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(argumentsMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync(); c.c.Commit();
          arguments = argumentsMatch;
          c.c.SyncParent();
          return arguments;
        }
      }
      c.c.Reset(rollbackDepth);
      return default;
    }

    SclType ParseType(IEnumerable<Token> s)
    {
      CursorForEnum<Token> c = default;
      int rollbackDepth = 0;
      SclType typeMatch = default;
      SclType type = default;
      if (AllocOps.MλAlloc(s, ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        typeMatch = Type(c.c.CreateFragment());
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          type = typeMatch;
          if (!c.c.MoveNext())
          {
            c.c.SyncParent();
            return type;
          }
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }

    SclType Type(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rollbackDepth = 0;
      SclType typeMatch = default;
      SclType type = default;
      if (s.MλAlloc(ref c))
      {
        rollbackDepth = c.c.RootIndex;
        c.c.Save();
        typeMatch = Type(c.c.CreateFragment(), -1, false);
        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(typeMatch))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          type = typeMatch;
          c.c.SyncParent();
          return type;
        }
      }

      c.c.Reset(rollbackDepth);
      return default;
    }
  }
}
