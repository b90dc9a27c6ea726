/*
 * Parses parts of Oracle SQL by recursive descent over a token fragment: the clause after a
 * mining-model comment, a SELECT query with its trailing clauses, the CREATE variants and one
 * statement form. Each method allocates a cursor over its fragment and calls Save before trying a
 * sub-rule on a child fragment. If the result is a fail value, Rollback undoes that attempt; on
 * success the method runs Sync and Commit, then SyncParent before returning. When nothing matches,
 * the cursor is reset to the root index it started from and null is returned, so the caller can
 * try its next alternative.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Matches the keywords MINING and MODEL followed by a name; all three are required, and any
    /// missing part falls through to the reset and a null result.
    /// </summary>
    protected virtual OraOnMiningClause CommentOnMiningClause
      (in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int i = 0;
      Token __mining = null;
      Token __model = null;
      SqlName d = null;
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          // A null token, as at the end of the fragment, counts as a mismatch just like a
          // different keyword.
          if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MINING, this, default)))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            __mining = c.c.Value;
            if (c.c.MoveNext())
            {
              if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MODEL, this, default)))
              {
                MλFailed(c.c.Value);
              }
              else
              {
                MλMatched(c.c.Value);
                __model = c.c.Value;
                // The save point lets a failed Name parse be undone without losing the two
                // keywords already matched.
                c.c.Save();
                var name = Name(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(name))
                  c.c.Rollback();
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  d = name;
                  // Pushes this cursor's position back to the caller's cursor, so the caller
                  // resumes after the name.
                  c.c.SyncParent();
                  return CreateOnMiningClause(__mining, __model, d);
                }
              }
            }
          }
        }
      }
      // Every failure path ends here; rewinding to the root index leaves the caller's input
      // position as it was.
      c.c.Reset(i);
      return null;
    }
    /// <summary>
    /// Builds a query from a select body plus optional ORDER BY, offset, fetch-first and FOR UPDATE
    /// clauses, and falls back to RecoverySelect when no body parses. The body gets at most two
    /// tries: first after a SELECT keyword read here, then from the fragment start with the
    /// caller's init token.
    /// </summary>
    protected override ISqlQuery Select
      (Token init, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int rootIndex = 0;
      int position = 0;
      Slice<Token> slice = default;
      SqlSelectBody body = null;
      SqlOrderBy orderBy = null;
      SqlResultOffsetClause resultOffsetClause = null;
      SqlFetchFirstClause fetchFirstClause = null;
      SqlForUpdate forUpdate = null;
      // Kept so the second try can use the caller's token after the first try replaced init.
      Token originalSelect = init;
      // Without a cursor, no select is built.
      if (!s.MλAlloc(ref c))
      {
        c.c.Reset(rootIndex);
        return null;
      }
      rootIndex = c.c.RootIndex;
      position = c.c.RootIndex + 1;
      c.c.Save();
      bool selectRetried;
      // With no token left, or when the first token is not SELECT, selectRetried is set at once
      // and only the caller's token is used.
      if (!c.c.MoveNext())
        selectRetried = true;
      else
      {
        selectRetried = false;
        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default)))
        {
          MλFailed(c.c.Value);
          c.c.Restore();
          selectRetried = true;
          init = originalSelect;
        }
        else
        {
          MλMatched(c.c.Value);
          init = c.c.Value;
        }
      }
      bool bodyParsed = false;
      // Example: OracleSelect has already consumed SELECT, so if the next token is not another
      // SELECT the check above fails and the single pass here parses the body with the passed
      // token.
      while (true)
      {
        c.c.CreateSlice(position, ref slice);
        // A null init skips the body attempt; with no retry left, the loop then ends without a
        // body.
        if (init != null)
        {
          c.c.Save();
          var selectBody = SelectBody(c.c.CreateFragment());
          if (MatcherOps.MλIsFail(selectBody))
            c.c.Rollback();
          else
          {
            c.c.Sync();
            c.c.Commit();
            body = selectBody;
            bodyParsed = true;
            break;
          }
        }
        if (selectRetried)
          break;
        // Rewinds to the save point taken before the SELECT check, so the second try reparses
        // those tokens as body.
        c.c.Restore();
        selectRetried = true;
        init = originalSelect;
      }
      if (bodyParsed)
      {
        // The optional clauses are tried in this fixed order. A failure only rolls back and
        // restores that clause's own attempt, leaves its field null, and parsing goes on with the
        // next clause.
        c.c.Save();
        c.c.Save();
        var parsedOrderBy = OrderBy(c.c.CreateFragment());
        if (MatcherOps.MλIsFail(parsedOrderBy))
        {
          c.c.Rollback();
          c.c.Restore();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          orderBy = parsedOrderBy;
        }
        c.c.Save();
        c.c.Save();
        var parsedResultOffsetClause = ResultOffsetClause(c.c.CreateFragment());
        if (MatcherOps.MλIsFail(parsedResultOffsetClause))
        {
          c.c.Rollback();
          c.c.Restore();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          resultOffsetClause = parsedResultOffsetClause;
        }
        c.c.Save();
        c.c.Save();
        var parsedFetchFirstClause = FetchFirstClause(c.c.CreateFragment());
        if (MatcherOps.MλIsFail(parsedFetchFirstClause))
        {
          c.c.Rollback();
          c.c.Restore();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          fetchFirstClause = parsedFetchFirstClause;
        }
        c.c.Save();
        c.c.Save();
        var parsedForUpdate = ForUpdate(c.c.CreateFragment());
        if (MatcherOps.MλIsFail(parsedForUpdate))
        {
          c.c.Rollback();
          c.c.Restore();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          forUpdate = parsedForUpdate;
        }
        c.c.SyncParent();
        // The token passed on is the SELECT read here when the first try succeeded, otherwise the
        // caller's token.
        return CreateSelect(init, body, orderBy, resultOffsetClause, fetchFirstClause, forUpdate);
      }
      // No body parsed: undo the attempts, rewind to the root index and allocate a fresh cursor so
      // RecoverySelect sees the whole fragment with the same init.
      c.c.Rollback();
      c.c.Reset(rootIndex);
      if (s.MλAlloc(ref c))
      {
        position = c.c.RootIndex;
        c.c.Save();
        var recoverySelect = RecoverySelect(init, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(recoverySelect))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return recoverySelect;
        }
      }
      c.c.Reset(position);
      return null;
    }
    /// <summary>
    /// Requires a leading SELECT, passes that token to Select, and returns the result only when it
    /// is also a set query; any other query type is treated as no match and reset.
    /// </summary>
    protected virtual ISqlSetQuery OracleSelect
      (in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int i = 0;
      Token __select = null;
      ISqlQuery query = null;
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SELECT, this, default)))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            __select = c.c.Value;
            c.c.Save();
            query = Select(__select, c.c.CreateFragment());
            if (MatcherOps.MλIsFail(query))
              c.c.Rollback();
            else
            {
              c.c.Sync();
              c.c.Commit();
              if (query is ISqlSetQuery setQuery)
              {
                c.c.SyncParent();
                return setQuery;
              }
            }
          }
        }
      }
      c.c.Reset(i);
      return null;
    }
    /// <summary>
    /// Tries the CREATE forms in a fixed order (type, synonym, package, database link, materialized
    /// view) and returns the first that parses, so an earlier form wins if two could match. Before
    /// each try, the cursor is reset to the root index and reallocated from s, so every alternative
    /// starts from the same tokens.
    /// </summary>
    protected ISqlDdl Create(Token ct, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int i = 0;
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var createType = CreateCreateType(ct, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(createType))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return createType;
        }
      }
      c.c.Reset(i);
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var createSynonym = CreateSynonym(ct, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(createSynonym))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return createSynonym;
        }
      }
      c.c.Reset(i);
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var createPackage = CreatePackage(ct, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(createPackage))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return createPackage;
        }
      }
      c.c.Reset(i);
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var createDatabaseLink = CreateDatabaseLink(ct, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(createDatabaseLink))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return createDatabaseLink;
        }
      }
      c.c.Reset(i);
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var createMaterializedView = CreateMaterializedView(ct, c.c.CreateFragment());
        if (MatcherOps.MλIsFail(createMaterializedView))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return createMaterializedView;
        }
      }
      c.c.Reset(i);
      return null;
    }
    /// <summary>
    /// Only DollarIfStat is tried here; any other input yields null after the reset to the root
    /// index.
    /// </summary>
    protected virtual SqlStat StatementWithoutSemicolon
      (in Fragment<Token> s, FollowSet follow)
    {
      CursorForFragment<Token> c = default;
      int i = 0;
      if (s.MλAlloc(ref c))
      {
        i = c.c.RootIndex;
        c.c.Save();
        var dollarIf = DollarIfStat(c.c.CreateFragment());
        if (MatcherOps.MλIsFail(dollarIf))
          c.c.Rollback();
        else
        {
          c.c.Sync();
          c.c.Commit();
          c.c.SyncParent();
          return dollarIf;
        }
      }
      c.c.Reset(i);
      return null;
    }
  }
}
