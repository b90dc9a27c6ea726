using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
  public partial class OraParser : SqlParser
  {
    /// <summary>
    /// Parses RESTRICT_REFERENCES ( [name] [DEFAULT] , mode {mode} ). Name and DEFAULT are each
    /// tried present first. When everything after them fails, the DEFAULT-less variant is retried,
    /// then the name-less one, so at most four combinations are attempted before null is returned.
    /// tkp is passed to the factory unchanged.
    /// </summary>
    protected virtual OraPlPragmaRestrictReferences PlPragmaRestrictReferences(Token tkp, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int sliceStart = 0;
      int start = 0;
      Token restrictReferences = null;
      Token lpar = null;
      SqlName nameCandidate = null;
      SqlName name = null;
      Slice<Token> slice = default;
      Token defaultToken = null;
      Token comma = null;
      OraRestrictReferencePragmaMode mode = null;
      IList<OraRestrictReferencePragmaMode> modes = null;
      Token rpar = null;
      int modeCount = 0;
      // These hold the values put back when an optional DEFAULT or name is dropped on
      // backtracking; both stay null because nothing is assigned before their saves.
      Token savedDefault = defaultToken;
      SqlName savedName = name;
      Fragment<Token> fragment;
      // skipTo… flags send control straight to a loop's fallback branch when an optional part
      // failed to match. The …Skipped flags record that the absent variant is already running, so
      // a second failure ends that loop.
      bool skipToDefaultFallback = false;
      bool skipToNameFallback = false;
      bool defaultSkipped = false;
      bool nameSkipped = false;

      if (!s.MλAlloc(ref c))
      {
        skipToDefaultFallback = true;
      }
      else
      {
        // start is the index every failing path resets to.
        start = c.c.RootIndex;
        bool prefixMatched = false;
        if (c.c.MoveNext())
        {
          // RESTRICT_REFERENCES must come first, then LPAR. Any miss leaves prefixMatched false,
          // and the method returns null without entering the backtracking loops.
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RESTRICT_REFERENCES, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            restrictReferences = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                lpar = c.c.Value;
                // The first Save marks where the name-less retry restores to; the second brackets
                // the Name attempt itself.
                c.c.Save();
                savedName = name;
                c.c.Save();
                fragment = c.c.CreateFragment();
                nameCandidate = this.Name(ref fragment);
                // A failed Name is not an error here: the flag routes the loop straight to the
                // name-less variant.
                if (FailOps.MλIsFail<SqlName>(nameCandidate))
                {
                  c.c.Rollback();
                  skipToNameFallback = true;
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  name = nameCandidate;
                }
                prefixMatched = true;
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
        if (!prefixMatched)
        {
          c.c.Reset(start);
          return null;
        }
      }

      while (true)
      {
        if (!skipToNameFallback)
        {
          if (!skipToDefaultFallback)
          {
            sliceStart = c.c.RootIndex + 1;
            // This Save marks the position before the optional DEFAULT; the fallback's Restore
            // returns here to retry without it.
            c.c.Save();
            if (!c.c.MoveNext())
            {
              // With no token left there is nothing to drop, so defaultSkipped is set and a
              // failure below ends the loop instead of retrying.
              defaultSkipped = true;
            }
            else
            {
              defaultSkipped = false;
              savedDefault = defaultToken;
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                defaultToken = c.c.Value;
              }
              else
              {
                this.MλFailed(c.c.Value);
                // Any token other than DEFAULT jumps straight to the DEFAULT-less fallback without
                // testing the rest of the clause.
                skipToDefaultFallback = true;
              }
            }
          }

          while (true)
          {
            if (!skipToDefaultFallback)
            {
              c.c.CreateSlice(sliceStart, ref slice);
              // Exactly one of name and DEFAULT may be present. For example, (f, WNDS) has a name
              // and no DEFAULT and passes; having both or neither skips to the fallback.
              if ((name is not null && defaultToken is null) || (defaultToken is not null && name is null))
              {
                if (c.c.MoveNext())
                {
                  if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
                  {
                    this.MλMatched(c.c.Value);
                    comma = c.c.Value;
                    bool anyMode = false;
                    // modeCount follows the list length after each successful mode, and SetLength
                    // later fixes the list to it.
                    modeCount = modes == null ? 0 : modes.Count;
                    // Modes are read until RestrictReferencePragmaMode fails; that attempt is
                    // rolled back so its tokens stay unread. No separator is matched here, because
                    // each mode consumes its own trailing comma.
                    while (true)
                    {
                      c.c.Save();
                      fragment = c.c.CreateFragment();
                      mode = this.RestrictReferencePragmaMode(in fragment);
                      if (FailOps.MλIsFail<OraRestrictReferencePragmaMode>(mode))
                      {
                        c.c.Rollback();
                        break;
                      }
                      c.c.Sync();
                      c.c.Commit();
                      BindingOps.AddBinding<OraRestrictReferencePragmaMode, OraRestrictReferencePragmaMode>(ref modes, mode);
                      anyMode = true;
                      modeCount = modes == null ? 0 : modes.Count;
                    }
                    // At least one mode is required. With none, or without a closing RPAR, control
                    // falls through to the fallbacks.
                    if (anyMode)
                    {
                      BindingOps.SetLength<OraRestrictReferencePragmaMode>(modes, modeCount);
                      if (c.c.MoveNext())
                      {
                        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                        {
                          this.MλMatched(c.c.Value);
                          rpar = c.c.Value;
                          // SyncParent comes before every successful return in this file; failing
                          // paths end with Reset instead.
                          c.c.SyncParent();
                          return CreatePlPragmaRestrictReferences(tkp, restrictReferences, lpar, name, defaultToken, comma, modes, rpar);
                        }
                        this.MλFailed(c.c.Value);
                      }
                    }
                  }
                  else
                  {
                    this.MλFailed(c.c.Value);
                  }
                }
              }
            }
            // Fallback: the first failure with DEFAULT taken restores to before it and retries
            // with defaultToken reset. A second failure rolls back and leaves for the name
            // fallback.
            skipToDefaultFallback = false;

            if (!defaultSkipped)
            {
              c.c.Restore();
              defaultSkipped = true;
              defaultToken = savedDefault;
              continue;
            }
            c.c.Rollback();
            break;
          }
        }
        skipToNameFallback = false;

        // Same pattern one level up: retry once with the name dropped, then give up.
        if (!nameSkipped)
        {
          nameSkipped = true;
          c.c.Restore();
          name = savedName;
          continue;
        }
        c.c.Rollback();
        break;
      }

      // Every tried combination failed: reset to the first token and report no match with null.
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Parses one mode keyword (RNDS, WNDS, RNPS, WNPS or TRUST) plus an optional comma right after
    /// it. Returns CreateRestrictReferencePragmaMode(keyword, comma), or null when the first token
    /// is none of the five or the fragment is empty.
    /// </summary>
    protected virtual OraRestrictReferencePragmaMode RestrictReferencePragmaMode(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token keyword = null;
      Token comma = null;
      Token savedComma = comma;

      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (!c.c.MoveNext())
        {
          c.c.Reset(start);
          return null;
        }
        c.c.Save();
        // The alternatives are tested against the same token in turn, and each miss is reported
        // through MλFailed before the next keyword is tried.
        bool matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RNDS, this, default(RObjectType));
        if (!matched)
        {
          this.MλFailed(c.c.Value);
          matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._WNDS, this, default(RObjectType));
        }
        if (!matched)
        {
          this.MλFailed(c.c.Value);
          matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RNPS, this, default(RObjectType));
        }
        if (!matched)
        {
          this.MλFailed(c.c.Value);
          matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._WNPS, this, default(RObjectType));
        }
        if (!matched)
        {
          this.MλFailed(c.c.Value);
          matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TRUST, this, default(RObjectType));
        }
        if (!matched)
        {
          this.MλFailed(c.c.Value);
          // Rollback drops the Save made before the alternatives, then Reset returns to start.
          c.c.Rollback();
          c.c.Reset(start);
          return null;
        }
        this.MλMatched(c.c.Value);

        keyword = c.c.Value;
        // The trailing comma is optional. On any other token, Restore puts that token back for the
        // caller, for instance the RPAR closing the mode list, and comma stays null. If no token
        // follows, the mode is returned without a comma.
        c.c.Save();
        if (c.c.MoveNext())
        {
          savedComma = comma;
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            comma = c.c.Value;
          }
          else
          {
            this.MλFailed(c.c.Value);
            c.c.Restore();
            comma = savedComma;
          }
        }
      }
      else
      {
        return null;
      }

      // Reached only after a keyword matched.
      c.c.SyncParent();
      return CreateRestrictReferencePragmaMode(keyword, comma);
    }

    /// <summary>
    /// Matches the single SERIALLY_REUSABLE token and builds the node with tkp; any other first
    /// token yields null.
    /// </summary>
    protected virtual OraPlPragmaSeriallyReusable PlPragmaSeriallyReusable(Token tkp, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token seriallyReusable = null;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SERIALLY_REUSABLE, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            seriallyReusable = c.c.Value;
            c.c.SyncParent();
            return CreatePragmaSeriallyReusable(tkp, seriallyReusable);
          }
          this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Parses SUPPRESSES_WARNING_6009 ( name ). Unlike RESTRICT_REFERENCES, the name here is
    /// required, so a failed Name rolls back and the method returns null without any retry.
    /// </summary>
    protected virtual OraPlPragmaSuppressesWarning PlPragmaSuppressesWarning(Token tkp, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token suppressesWarning = null;
      Token lpar = null;
      SqlName nameCandidate = null;
      SqlName name = null;
      Token rpar = null;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SUPPRESSES_WARNING_6009, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            suppressesWarning = c.c.Value;
            if (c.c.MoveNext())
            {
              if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
              {
                this.MλMatched(c.c.Value);
                lpar = c.c.Value;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                nameCandidate = this.Name(ref fragment);
                if (FailOps.MλIsFail<SqlName>(nameCandidate))
                {
                  c.c.Rollback();
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  name = nameCandidate;
                  // After the name only RPAR is accepted; anything else falls to the reset and
                  // null.
                  if (c.c.MoveNext())
                  {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                    {
                      this.MλMatched(c.c.Value);
                      rpar = c.c.Value;
                      c.c.SyncParent();
                      return CreatePlPragmaSuppressesWarning(tkp, suppressesWarning, lpar, name, rpar);
                    }
                    this.MλFailed(c.c.Value);
                  }
                }
              }
              else
              {
                this.MλFailed(c.c.Value);
              }
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Same single-token shape as PlPragmaSeriallyReusable, for the UDF token.
    /// </summary>
    protected virtual OraPlPragmaUdf PlPragmaUdf(Token tkp, in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token udf = null;
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._UDF, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            udf = c.c.Value;
            c.c.SyncParent();
            return CreatePlPragmaUdf(tkp, udf);
          }
          this.MλFailed(c.c.Value);
        }
      }
      c.c.Reset(start);
      return null;
    }

    /// <summary>
    /// Parses CASE [selector] WHEN-branches [ELSE-branch] END CASE [name]. The selector and the
    /// ELSE branch are each tried present first and dropped when the rest fails; at least one
    /// CaseWhen is required. If no variant matches, a second pass hands everything after CASE to
    /// TryRecover with CaseStatRecovery. It returns that result, or null if recovery also fails.
    /// </summary>
    protected virtual SqlCaseStatement CaseStatement(in Fragment<Token> s)
    {
      CursorForFragment<Token> c = default;
      int start = 0;
      Token caseToken = null;
      SqlExpr expressionCandidate = null;
      SqlExpr expression = null;
      SqlCaseWhenStatement caseWhen = null;
      IList<SqlCaseWhenStatement> caseWhens = null;
      SqlCaseElseStatement caseElseCandidate = null;
      SqlCaseElseStatement caseElse = null;
      Token endToken = null;
      Token endCase = null;
      SqlName nameCandidate = null;
      SqlName name = null;
      SqlName savedName = name;
      SqlCaseElseStatement savedCaseElse = caseElse;
      int caseWhenCount = 0;
      SqlExpr savedExpression = expression;
      Fragment<Token> fragment;

      if (!s.MλAlloc(ref c))
      {
        return null;
      }

      start = c.c.RootIndex;
      if (c.c.MoveNext())
      {
        if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CASE, this, default(RObjectType)))
        {
          this.MλMatched(c.c.Value);
          caseToken = c.c.Value;
          c.c.Save();
          savedExpression = expression;
          c.c.Save();
          fragment = c.c.CreateFragment();
          // The selector is tried first. If the remainder then fails, the loop restores and
          // retries with expression null, so a CASE without selector can still match.
          expressionCandidate = this.Expression(ref fragment);
          bool skipToExpressionFallback = false;
          if (FailOps.MλIsFail<SqlExpr>(expressionCandidate))
          {
            c.c.Rollback();
            skipToExpressionFallback = true;
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            expression = expressionCandidate;
          }

          bool expressionSkipped = false;
          while (true)
          {
            if (!skipToExpressionFallback)
            {
              bool anyCaseWhen = false;
              caseWhenCount = caseWhens == null ? 0 : caseWhens.Count;
              // CaseWhen is called repeatedly until it fails. anyCaseWhen enforces the one-branch
              // minimum, and caseWhenCount feeds SetLength.
              while (true)
              {
                c.c.Save();
                fragment = c.c.CreateFragment();
                caseWhen = this.CaseWhen(ref fragment);
                if (FailOps.MλIsFail<SqlCaseWhenStatement>(caseWhen))
                {
                  c.c.Rollback();
                  break;
                }
                c.c.Sync();
                c.c.Commit();
                BindingOps.AddBinding<SqlCaseWhenStatement, SqlCaseWhenStatement>(ref caseWhens, caseWhen);
                anyCaseWhen = true;
                caseWhenCount = caseWhens == null ? 0 : caseWhens.Count;
              }

              if (anyCaseWhen)
              {
                BindingOps.SetLength<SqlCaseWhenStatement>(caseWhens, caseWhenCount);
                // ELSE is optional: the outer Save is for the ELSE-less retry, the inner one for
                // the CaseElse attempt.
                c.c.Save();
                bool elseSkipped = false;
                savedCaseElse = caseElse;
                c.c.Save();
                fragment = c.c.CreateFragment();
                caseElseCandidate = this.CaseElse(ref fragment);
                bool skipToElseFallback = false;
                if (FailOps.MλIsFail<SqlCaseElseStatement>(caseElseCandidate))
                {
                  c.c.Rollback();
                  skipToElseFallback = true;
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  caseElse = caseElseCandidate;
                }

                while (true)
                {
                  if (!skipToElseFallback)
                  {
                    // END and then CASE must follow. A miss here triggers the ELSE-less retry, and
                    // after that the selector-less one.
                    if (c.c.MoveNext())
                    {
                      if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType)))
                      {
                        this.MλMatched(c.c.Value);
                        endToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CASE, this, default(RObjectType)))
                          {
                            this.MλMatched(c.c.Value);
                            endCase = c.c.Value;
                            // The label after END CASE is optional. On a failed Name both saves
                            // are undone and name goes back to null; the statement is built either
                            // way.
                            c.c.Save();
                            savedName = name;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            nameCandidate = this.Name(ref fragment);
                            if (FailOps.MλIsFail<SqlName>(nameCandidate))
                            {
                              c.c.Rollback();
                              c.c.Restore();
                              name = savedName;
                            }
                            else
                            {
                              c.c.Sync();
                              c.c.Commit();
                              name = nameCandidate;
                            }
                            c.c.SyncParent();
                            return CreateCaseStatement(caseToken, expression, caseWhens, caseElse, endToken, endCase, name);
                          }
                          this.MλFailed(c.c.Value);
                        }
                      }
                      else
                      {
                        this.MλFailed(c.c.Value);
                      }
                    }
                  }
                  // ELSE fallback: the first failure restores to before the ELSE attempt and
                  // retries with caseElse reset. The second rolls back and falls to the selector
                  // fallback.
                  skipToElseFallback = false;

                  if (!elseSkipped)
                  {
                    elseSkipped = true;
                    c.c.Restore();
                    caseElse = savedCaseElse;
                    continue;
                  }
                  c.c.Rollback();
                  break;
                }
              }
            }
            // Selector fallback with the same once-only retry; once it fails too, the strict pass
            // is over.
            skipToExpressionFallback = false;

            if (!expressionSkipped)
            {
              expressionSkipped = true;
              c.c.Restore();
              expression = savedExpression;
              continue;
            }
            c.c.Rollback();
            break;
          }
        }
        else
        {
          this.MλFailed(c.c.Value);
        }
      }
      // Resetting to start lets the recovery pass read the fragment from its first token again.
      c.c.Reset(start);

      Token recoveryCase = null;
      SqlCaseStatement recoveredCandidate = null;
      SqlCaseStatement recovered = null;
      // The recovery pass allocates the cursor again and still requires CASE as the first token.
      if (s.MλAlloc(ref c))
      {
        start = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CASE, this, default(RObjectType)))
          {
            this.MλMatched(c.c.Value);
            recoveryCase = c.c.Value;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // TryRecover receives the CASE token, the rest of the fragment, CaseStatRecovery and
            // SqlCaseStatement.Factory. Its result is checked with MλIsFail like any sub-rule
            // result.
            recoveredCandidate = base.TryRecover<SqlCaseStatement>(recoveryCase, ref fragment, CaseStatRecovery, SqlCaseStatement.Factory);
            if (FailOps.MλIsFail<SqlCaseStatement>(recoveredCandidate))
            {
              c.c.Rollback();
            }
            else
            {
              c.c.Sync();
              c.c.Commit();
              recovered = recoveredCandidate;
              c.c.SyncParent();
              return recovered;
            }
          }
          else
          {
            this.MλFailed(c.c.Value);
          }
        }
      }
      // Both the strict pass and recovery failed, so the fragment is reset and null is returned.
      c.c.Reset(start);
      return null;
    }
  }
}
