/*
 * Extends the inherited SQL parser's data-control rules with extra alternatives: WITH ROLE name
 * lists, profile options, permanent-user roles, MONITOR and keyword privilege actions, and an ALL
 * BUT style revoke option. Each rule allocates a cursor over its input fragment, records the root
 * index as its start, and tries alternatives in a fixed order. A sub-rule runs on a child fragment
 * between Save and either Rollback on failure or Sync, Commit and SyncParent on success. Overrides
 * try the added alternatives first and then defer to the base rule, except Action, which tries the
 * base rule first. A rule that matches nothing resets to its start and returns null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using T12Ast = Miberia.T12Data.Sql.Ast;
using AnsiAst = Miberia.AnsiSql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
  using T = Tokens;

  public partial class TdParser: SqlParser
  {
    #region WithRole

    /// <summary>
    /// Succeeds only when WITH, ROLE and a NameList all match in sequence. A mismatch at either
    /// keyword, or a failing NameList, falls through to the reset at the end, so no partial node is
    /// ever returned.
    /// </summary>
    protected virtual T12Ast.TdWithRoleNames WithRoleNames(in Fragment<Token> s)
    {
      // WithRoleNames: WITH ROLE NameList
      var cursor = default(CursorForFragment<Token>);
      var start = 0;
      Token withToken = null;
      Token roleToken = null;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (cursor.c.MoveNext())
        {
          // A null token counts as a mismatch and is still passed to MλFailed, so failure
          // reporting also covers a position with no token.
          if ((cursor.c.Value is null) || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)))
          {
            this.MλFailed(cursor.c.Value);
          }
          else
          {
            this.MλMatched(cursor.c.Value);
            withToken = cursor.c.Value;

            if (cursor.c.MoveNext())
            {
              if ((cursor.c.Value is null) || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ROLE, this, default(RObjectType)))
              {
                this.MλFailed(cursor.c.Value);
              }
              else
              {
                this.MλMatched(cursor.c.Value);
                roleToken = cursor.c.Value;

                // The save point is taken after ROLE, so a failing NameList rolls back only what
                // the name list consumed. The rule as a whole still fails afterwards.
                cursor.c.Save(); // Save point.

                var fragment = cursor.c.CreateFragment();
                var names = this.NameList(in fragment);

                if (FailOps.MλIsFail(names))
                {
                  cursor.c.Rollback();
                }
                else
                {
                  // Every successful sub-rule in this file runs this same order: Sync, then Commit
                  // of the save point, then SyncParent, before the node is returned.
                  cursor.c.Sync();
                  cursor.c.Commit(); // Save point.
                  cursor.c.SyncParent();
                  return CreateWithRoleNames(withToken, roleToken, names);
                }
              }
            }
          }
        }
      }

      // If allocation failed, start is still 0 when it is passed to Reset.
      cursor.c.Reset(start);
      return null;
    }

    #endregion

    /// <summary>
    /// Alternatives are tried in order: WithProfile, then WithRoleNames, then the base rule. Input
    /// that both rules could match therefore always yields the profile form. Each attempt allocates
    /// again from s, so every alternative begins at the same position.
    /// </summary>
    protected override AnsiAst.ISqlDataControlStatementOption DataControlStatementOption(in Fragment<Token> s)
    {
      // DataControlStatementOption: WithProfile | WithRoleNames | base choice
      var cursor = default(CursorForFragment<Token>);
      var start = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        fragment = cursor.c.CreateFragment();
        var profile = this.WithProfile(in fragment);

        if (FailOps.MλIsFail(profile))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return profile;
        }
      }

      // Returns the cursor to the recorded start so the next alternative does not begin where a
      // failed one stopped.
      cursor.c.Reset(start);

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        fragment = cursor.c.CreateFragment();
        var roleNames = this.WithRoleNames(in fragment);

        if (FailOps.MλIsFail(roleNames))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return roleNames;
        }
      }

      cursor.c.Reset(start);

      return base.DataControlStatementOption(in s);
    }

    /// <summary>
    /// PermanentUsers takes priority, and the base DataControlRole is consulted only when it fails.
    /// </summary>
    protected override AnsiAst.ISqlDataControlRole DataControlRole(in Fragment<Token> s)
    {
      // DataControlRole -> TdPermanentUsers: PermanentUsers
      var cursor = default(CursorForFragment<Token>);
      var start = 0;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        var fragment = cursor.c.CreateFragment();
        var users = this.PermanentUsers(in fragment);

        if (FailOps.MλIsFail(users))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return users;
        }
      }

      cursor.c.Reset(start);

      return base.DataControlRole(in s);
    }

    /// <summary>
    /// Matches MONITOR followed by zero or more options. The loop stops at the first option that
    /// fails, rolling back only that attempt, so MONITOR on its own still succeeds. With no
    /// options, options stays null. For example, MONITOR followed by two options and then an
    /// unrelated token adds two bindings, the third attempt rolls back, and count ends at 2.
    /// </summary>
    protected virtual T12Ast.TdMonitorPrivilege MonitorPrivilege(in Fragment<Token> s)
    {
      // MonitorPrivilege: MONITOR MonitorPrivilegeOption*
      var cursor = default(CursorForFragment<Token>);
      var start = 0;
      Token monitorToken = null;
      T12Ast.ITdMonitorPrivilegeOption option = null;
      IList<T12Ast.ITdMonitorPrivilegeOption> options = null;
      var count = 0;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (cursor.c.MoveNext())
        {
          if ((cursor.c.Value is null) || !cursor.c.Value.MλMatch<RObjectType>(T._MONITOR, this, default(RObjectType)))
          {
            this.MλFailed(cursor.c.Value);
          }
          else
          {
            this.MλMatched(cursor.c.Value);
            monitorToken = cursor.c.Value;
            // options is always null at this point, so count starts at 0.
            count = options == null ? 0 : options.Count;

            while (true)
            {
              cursor.c.Save(); // Save point.
              var fragment = cursor.c.CreateFragment();
              option = this.MonitorPrivilegeOption(in fragment);

              if (FailOps.MλIsFail(option))
              {
                cursor.c.Rollback();
                break;
              }

              cursor.c.Sync();
              cursor.c.Commit(); // Save point.
              // AddBinding receives options by ref, so it can replace the list, including the
              // first time when it is still null.
              BindOps.AddBinding<T12Ast.ITdMonitorPrivilegeOption, T12Ast.ITdMonitorPrivilegeOption>(ref options, option);
              count = options == null ? 0 : options.Count;
            }

            // SetLength receives the count taken after the last successful AddBinding.
            BindOps.SetLength(options, count);

            cursor.c.SyncParent();
            return CreateMonitorPrivilege(monitorToken, options);
          }
        }
      }

      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Accepts one keyword from a fixed set, optionally followed by a NameList. Trying a keyword
    /// and reporting the result is done through Accept.
    /// </summary>
    protected virtual T12Ast.TdPrivilegeAction PrivilegeAction(in Fragment<Token> s)
    {
      // PrivilegeAction: (ANY | ABORTSESSION | CTCONTROL | FUNCTION | GLOP | MAP | MONRESOURCE | MONSESSION | NONTEMPORAL | OVERRIDE | PROFILE | RETRIEVE | ROLE | SETRESRATE | SETSESSRATE | SHOW | STATISTICS | ZONE) NameList?
      var cursor = default(CursorForFragment<Token>);
      var start = 0;
      Token keyword = null;
      AnsiAst.SqlNameList names = null;

      // Reports the token as matched or failed and passes the flag through unchanged, so each
      // keyword test in the chain leaves a trace.
      bool Accept(Token token, bool matched)
      {
        if (matched)
        {
          this.MλMatched(token);
        }
        else
        {
          this.MλFailed(token);
        }

        return matched;
      }

      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Reset(start);
        return null;
      }

      start = cursor.c.RootIndex;

      if (cursor.c.MoveNext())
      {
        cursor.c.Save(); // Save point.

        var current = cursor.c.Value;
        // The || chain short-circuits at the first keyword that matches, but every keyword tested
        // before it is reported as failed. For SHOW, the first fifteen tests fail and the
        // sixteenth matches. Order matters only for that reporting, because each alternative is a
        // single token.
        var accepted =
          Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._ANY_, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._ABORTSESSION, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._CTCONTROL, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._FUNCTION, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._GLOP, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._MAP, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._MONRESOURCE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._MONSESSION, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._NONTEMPORAL, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._OVERRIDE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._PROFILE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._RETRIEVE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._ROLE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._SETRESRATE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(T._SETSESSRATE, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._SHOW, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._STATISTICS, this, default(RObjectType)))
          || Accept(current, current is not null && current.MλMatch<RObjectType>(AnsiTokens._ZONE, this, default(RObjectType)));

        if (accepted)
        {
          keyword = cursor.c.Value;
          // The NameList is optional. If it fails, Rollback and then Restore return the cursor to
          // just after the keyword, and the action still succeeds with names left null.
          cursor.c.Save(); // Save point.
          cursor.c.Save(); // Save point.

          var fragment = cursor.c.CreateFragment();
          var list = this.NameList(in fragment);

          if (FailOps.MλIsFail(list))
          {
            cursor.c.Rollback();
            cursor.c.Restore();
          }
          else
          {
            cursor.c.Sync();
            cursor.c.Commit(); // Save point.
            names = list;
          }

          cursor.c.SyncParent();
          return CreatePrivilegeAction(keyword, names);
        }

        // No keyword matched, so the save point taken before the keyword is rolled back before
        // resetting.
        cursor.c.Rollback();
      }

      cursor.c.Reset(start);
      return null;
    }

    /// <summary>
    /// The base Action is tried first, then MonitorPrivilege, then PrivilegeAction. If all three
    /// fail, the result is null and there is no further fallback.
    /// </summary>
    protected override AnsiAst.ISqlAction Action(in Fragment<Token> s)
    {
      // Action: base choice | MonitorPrivilege | PrivilegeAction
      var cursor = default(CursorForFragment<Token>);
      var start = 0;
      Fragment<Token> fragment;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;

        if (cursor.c.MoveNext())
        {
          // base.Action is given s itself rather than a child fragment, so its result is returned
          // without Sync or SyncParent. MoveNext here only confirms that a token exists, so the
          // base rule is never tried on empty input.
          var action = base.Action(in s);

          if (!FailOps.MλIsFail(action))
          {
            // base.Action reported how far it read on s itself.
            return action;
          }
        }
      }

      cursor.c.Reset(start);

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        fragment = cursor.c.CreateFragment();
        // MonitorPrivilege is tried before PrivilegeAction, so input that both could accept
        // resolves to the MONITOR form.
        var monitor = this.MonitorPrivilege(in fragment);

        if (FailOps.MλIsFail(monitor))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return monitor;
        }
      }

      cursor.c.Reset(start);

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        fragment = cursor.c.CreateFragment();
        var privilege = this.PrivilegeAction(in fragment);

        if (FailOps.MλIsFail(privilege))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return privilege;
        }
      }

      cursor.c.Reset(start);

      return null;
    }

    /// <summary>
    /// AllBut takes priority, and the base RevokeOption is tried only after AllBut fails and the
    /// cursor is reset.
    /// </summary>
    protected override AnsiAst.ISqlRevokeOption RevokeOption(in Fragment<Token> s)
    {
      // RevokeOption -> TdAllBut: AllBut
      var cursor = default(CursorForFragment<Token>);
      var start = 0;

      if (s.MλAlloc(ref cursor))
      {
        start = cursor.c.RootIndex;
        cursor.c.Save(); // Save point.
        var fragment = cursor.c.CreateFragment();
        var allBut = this.AllBut(in fragment);

        if (FailOps.MλIsFail(allBut))
        {
          cursor.c.Rollback();
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit(); // Save point.
          cursor.c.SyncParent();
          return allBut;
        }
      }

      cursor.c.Reset(start);

      return base.RevokeOption(in s);
    }
  }
}
