namespace Miberia.Ora.Parser
{
    using static Miberia.AnsiSql.Parser.Tokens;
  using static Miberia.Ora.Parser.Tokens;
  using global::System;
  using global::System.Collections.Generic;

  using global::System.Runtime.CompilerServices;

  using global::Zenletia.Matchine.Runtime;
  using global::Zenletia.Matchine.Runtime.Collections;
  using global::Zenletia.Common.AST;
  using global::Zenletia.Matchine.Runtime.Matcher;
  using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

  using global::Zenletia.Parsers.Coco;
  using global::Zenletia.Common.Tools.Parser;
  
  using global::Miberia.Ora.Sql.Ast;
  using global::Miberia.AnsiSql.Parser;
  using global::Miberia.AnsiSql.AST;
  using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

  public partial class OraParser: SqlParser
  {
    #region Methods

    protected virtual Choice<global::Miberia.Ora.Sql.Ast.OraEditioningOrNonEditionableKeyword,OraViewEditionable> 
      EditionChoice (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      uint M8 = 0;
      int x0 = 0;
      Token r0 = null;
      bool matched = false;
      bool tryNext = false;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          c3.c.Save();
          M8 &= ~1u;
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._EDITIONING,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            matched = true;
          }
          else
          {
            this.MλFailed(c3.c.Value);
            tryNext = true;
          }
        }
      }
      else
      {
        c3.c.Restore();
        tryNext = true;
      }

      if (tryNext)
      {
        if ((M8 & 1) == 0)
        {
          M8 |= 1;
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._NONEDITIONABLE,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            matched = true;
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
        if (!matched)
        {
          c3.c.Rollback();
        }
      }

      if (matched)
      {
        r0 = c3.c.Value;
        c3.c.SyncParent();
        return ToEditioningOrNoneditionable(r0);
      }
      c3.c.Reset(x0);

      OraViewEditionable r4 = null;
      OraViewEditionable r3 = null;
      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        c3.c.Save();
        r4 = this.Editionable(c3.c.CreateFragment());
        if (MatcherOps.MλIsFail(r4))
        {
          c3.c.Rollback();
        }
        else
        {
          c3.c.Sync();
          c3.c.Commit();
          r3 = r4;
          c3.c.SyncParent();
          return r3;
        }
      }
      c3.c.Reset(x0);
      return default;
    }

    public virtual OraViewEditionable 
      Editionable (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      uint M8 = 0;
      int x0 = 0;
      Token r0 = null;
      Token l120 = null;
      Token l121 = l120;
      bool done = false;
      bool failed = false;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (!c3.c.MoveNext())
        {
          failed = true;
        }
        else if (!((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._EDITIONABLE,this,default(RObjectType))))
        {
          this.MλFailed(c3.c.Value);
          failed = true;
        }
        else
        {
          this.MλMatched(c3.c.Value);
          r0 = c3.c.Value;
          c3.c.Save();
          if (!c3.c.MoveNext())
          {
            M8 |= 1;
            done = true;
          }
          else
          {
            M8 &= ~1u;
            l121 = l120;
            if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._EDITIONING,this,default(RObjectType)))
            {
              this.MλMatched(c3.c.Value);
              l120 = c3.c.Value;
              done = true;
            }
            else
            {
              this.MλFailed(c3.c.Value);
            }
          }
        }
      }

      if (!done && !failed)
      {
        if ((M8 & 1) == 0)
        {
          c3.c.Restore();
          M8 |= 1;
          l120 = l121;
          done = true;
        }
        else
        {
          c3.c.Rollback();
        }
      }

      if (done)
      {
        c3.c.SyncParent();
        return CreateEditionable(r0,l120);
      }
      c3.c.Reset(x0);
      return null;
    }

    public virtual OraBequeath 
      Bequeath (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      uint M8 = 0;
      int x0 = 0;
      Token r0 = null;
      Token l116 = null;
      bool matched = false;
      bool tryNext = false;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._BEQUEATH,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r0 = c3.c.Value;
            if (c3.c.MoveNext())
            {
              c3.c.Save();
              M8 &= ~1u;
              if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CURRENT_USER,this,default(RObjectType)))
              {
                this.MλMatched(c3.c.Value);
                matched = true;
              }
              else
              {
                this.MλFailed(c3.c.Value);
                tryNext = true;
              }
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
      }
      else
      {
        c3.c.Restore();
        tryNext = true;
      }

      if (tryNext)
      {
        if ((M8 & 1) == 0)
        {
          M8 |= 1;
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DEFINER,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            matched = true;
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
        if (!matched)
        {
          c3.c.Rollback();
        }
      }

      if (matched)
      {
        l116 = c3.c.Value;
        c3.c.SyncParent();
        return CreateBequeath(r0,l116);
      }
      c3.c.Reset(x0);
      return null;
    }

    public virtual OraViewXmlType 
      XmlTypeView (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      uint M8 = 0;
      int x0 = 0;
      Token r1 = null;
      Token r2 = null;
      OraXMLSchemaSpec r144 = null;
      OraXMLSchemaSpec l174 = null;
      Token l147 = null;
      Token l165 = null;
      Token l141 = null;
      Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> r181 = default;
      Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> l172 = default;
      OraXMLSchemaSpec l175 = l174;
      Fragment<Token> fragment;
      bool tailReached = false;
      bool parseTail = false;
      bool enterAtRestore = false;
      bool success = false;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OF,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r1 = c3.c.Value;
            if (c3.c.MoveNext())
            {
              if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._XMLTYPE,this,default(RObjectType)))
              {
                this.MλMatched(c3.c.Value);
                r2 = c3.c.Value;
                c3.c.Save();
                M8 &= ~2u;
                l175 = l174;
                c3.c.Save();
                fragment = c3.c.CreateFragment();
                r144 = this.XMLSchemSpec(in fragment);
                if (MatcherOps.MλIsFail(r144))
                {
                  c3.c.Rollback();
                }
                else
                {
                  c3.c.Sync();
                  c3.c.Commit();
                  l174 = r144;
                  parseTail = true;
                }
                tailReached = true;
              }
              else
              {
                this.MλFailed(c3.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
      }
      else
      {
        enterAtRestore = true;
        tailReached = true;
      }

      while (tailReached)
      {
        bool nameReached = false;
        bool nameMatched = false;
        bool restoreNext = false;

        if (enterAtRestore)
        {
          enterAtRestore = false;
          nameReached = true;
          restoreNext = true;
        }
        else if (parseTail && c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            l147 = c3.c.Value;
            if (c3.c.MoveNext())
            {
              if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OBJECT,this,default(RObjectType)))
              {
                this.MλMatched(c3.c.Value);
                l165 = c3.c.Value;
                if (c3.c.MoveNext())
                {
                  c3.c.Save();
                  M8 &= ~1u;
                  if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._IDENTIFIER,this,default(RObjectType)))
                  {
                    this.MλMatched(c3.c.Value);
                    nameMatched = true;
                  }
                  else
                  {
                    this.MλFailed(c3.c.Value);
                  }
                  nameReached = true;
                }
              }
              else
              {
                this.MλFailed(c3.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }

        while (nameReached)
        {
          if (nameMatched)
          {
            l141 = c3.c.Value;
            c3.c.Save();
            fragment = c3.c.CreateFragment();
            r181 = this.DefaultOrExpr(in fragment);
            if (MatcherOps.MλIsFail(r181))
            {
              c3.c.Rollback();
            }
            else
            {
              c3.c.Sync();
              c3.c.Commit();
              l172 = r181;
              if ( l172.Value1 != null || l172.Value2 != null )
              {
                success = true;
                break;
              }
            }
            restoreNext = true;
          }
          if (restoreNext)
          {
            c3.c.Restore();
          }
          nameMatched = false;
          if ((M8 & 1) == 0)
          {
            M8 |= 1;
            if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.Ora.Parser.Tokens._ID,this,default(RObjectType)))
            {
              this.MλMatched(c3.c.Value);
              nameMatched = true;
              continue;
            }
            this.MλFailed(c3.c.Value);
          }
          c3.c.Rollback();
          break;
        }

        if (success)
        {
          break;
        }

        if ((M8 & 2) == 0)
        {
          M8 |= 2;
          c3.c.Restore();
          l174 = l175;
          parseTail = true;
          continue;
        }
        c3.c.Rollback();
        break;
      }

      if (success)
      {
        c3.c.SyncParent();
        return CreateXmlTypeView(r1,r2,l174,l147,l165,l141,l172);
      }
      c3.c.Reset(x0);
      return null;
    }

    protected virtual Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> 
      DefaultOrExpr (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      int x0 = 0;
      Token r0 = null;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r0 = c3.c.Value;
            c3.c.SyncParent();
            return this.ToAtom(r0,Miberia.AnsiSql.AST.Keyword.Default);
          }
          this.MλFailed(c3.c.Value);
        }
      }
      c3.c.Reset(x0);

      SqlExpr r172 = null;
      SqlExpr l172 = null;
      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        c3.c.Save();
        Fragment<Token> fragment = c3.c.CreateFragment();
        r172 = this.Expression(ref fragment);
        if (MatcherOps.MλIsFail(r172))
        {
          c3.c.Rollback();
        }
        else
        {
          c3.c.Sync();
          c3.c.Commit();
          l172 = r172;
          c3.c.SyncParent();
          return l172;
        }
      }
      c3.c.Reset(x0);
      return default;
    }

    protected virtual OraSubQueryRestrictionClause 
      SubQueryRestrictionClause (in Fragment<Token> s)
    {
      bool w = false;
      CursorForFragment<Token> c3 = default;
      uint M11 = 0;
      int x0 = 0;
      Token r0 = null;
      Choice<Miberia.Ora.Sql.Ast.OraReadOnlyClause, Miberia.Ora.Sql.Ast.OraCheckOption> r193 = default;
      Choice<Miberia.Ora.Sql.Ast.OraReadOnlyClause, Miberia.Ora.Sql.Ast.OraCheckOption> m2 = default;
      Miberia.AnsiSql.AST.SqlConstraintNameDefinition r206 = null;
      Miberia.AnsiSql.AST.SqlConstraintNameDefinition l213 = null;
      Miberia.AnsiSql.AST.SqlConstraintNameDefinition l215 = l213;
      Fragment<Token> fragment;
      bool done = false;
      bool restoreOrFail = false;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r0 = c3.c.Value;
            w = true;
            c3.c.Save();
            fragment = c3.c.CreateFragment();
            r193 = this.ReadOnlyOrCheckOption(in fragment);
            if (MatcherOps.MλIsFail(r193))
            {
              c3.c.Rollback();
            }
            else
            {
              c3.c.Sync();
              c3.c.Commit();
              m2 = r193;
              if ( m2.Value1 != null || m2.Value2 != null )
              {
                c3.c.Save();
                M11 &= ~1u;
                l215 = l213;
                c3.c.Save();
                fragment = c3.c.CreateFragment();
                r206 = this.ConstraintNameDefinition(ref fragment);
                if (MatcherOps.MλIsFail(r206))
                {
                  c3.c.Rollback();
                  restoreOrFail = true;
                }
                else
                {
                  c3.c.Sync();
                  c3.c.Commit();
                  l213 = r206;
                  done = true;
                }
              }
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
      }
      else
      {
        restoreOrFail = true;
      }

      if (restoreOrFail)
      {
        if ((M11 & 1) == 0)
        {
          M11 |= 1;
          c3.c.Restore();
          l213 = l215;
          done = true;
        }
        else
        {
          c3.c.Rollback();
        }
      }

      if (done)
      {
        c3.c.SyncParent();
        return CreateSubQueryRestrictionClause(r0,m2,l213);
      }
      c3.c.Reset(x0);

      if (w)
      {
        OraSubQueryRestrictionClause r3 = base.TryRecover<global::Miberia.Ora.Sql.Ast.OraSubQueryRestrictionClause>(
          in s,
          WithRecovery,
          OraSubQueryRestrictionClause.Factory
          );
        if (!MatcherOps.MλIsFail(r3))
        {
          return r3;
        }
      }
      return null;
    }

    protected virtual Choice<Miberia.Ora.Sql.Ast.OraReadOnlyClause, Miberia.Ora.Sql.Ast.OraCheckOption> 
      ReadOnlyOrCheckOption (in Fragment<Token> s)
    {
      CursorForFragment<Token> c3 = default;
      int x0 = 0;
      Token r0 = null;
      Token r1 = null;

      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._READ,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r0 = c3.c.Value;
            if (c3.c.MoveNext())
            {
              if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ONLY,this,default(RObjectType)))
              {
                this.MλMatched(c3.c.Value);
                r1 = c3.c.Value;
                c3.c.SyncParent();
                return CreateReadOnlyClause(r0,r1);
              }
              this.MλFailed(c3.c.Value);
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
      }
      c3.c.Reset(x0);

      Token r4 = null;
      Token r5 = null;
      if (s.MλAlloc (ref c3))
      {
        x0 = c3.c.RootIndex;
        if (c3.c.MoveNext())
        {
          if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CHECK,this,default(RObjectType)))
          {
            this.MλMatched(c3.c.Value);
            r4 = c3.c.Value;
            if (c3.c.MoveNext())
            {
              if ((object)c3.c.Value != null && c3.c.Value.MλMatch<RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._OPTION,this,default(RObjectType)))
              {
                this.MλMatched(c3.c.Value);
                r5 = c3.c.Value;
                c3.c.SyncParent();
                return CreateCheckOption(r4,r5);
              }
              this.MλFailed(c3.c.Value);
            }
          }
          else
          {
            this.MλFailed(c3.c.Value);
          }
        }
      }
      c3.c.Reset(x0);
      return default;
    }

    #endregion Methods
}
}
