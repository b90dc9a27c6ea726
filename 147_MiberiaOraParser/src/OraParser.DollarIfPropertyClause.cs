/*
 * Parses a conditional property block made of DOLLAR_IF, an expression, DOLLAR_THEN, property
 * clauses, an optional else branch and DOLLAR_END into AST nodes. It walks a cursor over a token
 * fragment and uses save, rollback and commit points to backtrack. DollarIfPropertyClause drives
 * the outer sequence and calls Expression, PropertyClause and DollarIfPropertyElse on
 * sub-fragments created at the cursor. Both methods reset the cursor to their root index and
 * return null when a required token fails. On success they pass the cursor position back to the
 * caller before building their node.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

public partial class OraParser : SqlParser
{
  /// <summary>
  /// Returns null unless the tokens match in order, with zero or more property clauses after
  /// DOLLAR_THEN and the else branch optional.
  /// </summary>
  protected virtual OraDollarIfPropertyClause? DollarIfPropertyClause(
    in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
    uint flags = 0;
    int RootIndex = 0;
    Zenletia.Parsers.Coco.Token ifToken = null!;
    Miberia.AnsiSql.AST.SqlExpr? expr = null;
    Miberia.AnsiSql.AST.SqlExpr? thenExpr = null;
    Zenletia.Parsers.Coco.Token thenToken = null!;
    int Count;
    Miberia.Ora.Sql.Ast.IOraPropertyClause? oraPropertyClause = null;
    System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.IOraPropertyClause>? opc = null;
    Miberia.Ora.Sql.Ast.OraDollarIfPropertyElse? elseCandidate = null;
    Miberia.Ora.Sql.Ast.OraDollarIfPropertyElse? elseStatement = null;
    Zenletia.Parsers.Coco.Token endToken = null!;
    // Holds the else value to put back when the parse retries from before the else branch.
    Miberia.Ora.Sql.Ast.OraDollarIfPropertyElse? savedElse = elseStatement;

    // If no cursor can be allocated over the fragment, control goes straight to the reset and null
    // return.
    if (s.MλAlloc(ref c))
    {
      // Start position that the failure path at the end resets to.
      RootIndex = c.c.RootIndex;

      if (c.c.MoveNext())
      {
        bool ifMatch;
        if (c.c.Value == null)
        {
          _ = Tokens._DOLLAR_IF;
          ifMatch = false;
        }
        else
          ifMatch = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLAR_IF, this);

        if (!ifMatch)
          MλFailed(c.c.Value);
        else
        {
          MλMatched(c.c.Value);

          ifToken = c.c.Value;

          // A failed expression rolls back to just after DOLLAR_IF. On success, Sync moves the
          // cursor past the tokens the expression consumed and Commit drops the save point.
          c.c.Save();
          Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_ = c.c.CreateFragment();
          expr = Expression(ref s_);
          if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr))
            c.c.Rollback();
          else
          {
            c.c.Sync();
            c.c.Commit();
            thenExpr = expr;

            if (c.c.MoveNext())
            {
              bool thenMatch;
              if (c.c.Value == null)
              {
                _ = Tokens._DOLLAR_THEN;
                thenMatch = false;
              }
              else
                thenMatch = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLAR_THEN, this);

              if (!thenMatch)
                MλFailed(c.c.Value);
              else
              {
                MλMatched(c.c.Value);

                thenToken = c.c.Value;

                Count = opc == null ? 0 : opc.Count;
                // Repeats PropertyClause until one fails. The failing attempt is rolled back so
                // its tokens remain for the else and end steps. If no clause matches, opc stays
                // null.
                while (true)
                {
                  c.c.Save();
                  s_ = c.c.CreateFragment();
                  oraPropertyClause = PropertyClause(in s_);
                  if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(oraPropertyClause))
                  {
                    c.c.Rollback();
                    break;
                  }

                  c.c.Sync();
                  c.c.Commit();
                  Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref opc, oraPropertyClause);
                  Count = opc == null ? 0 : opc.Count;
                }
                // Count equals the list's count after the last successful add.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(opc, Count);

                // Outer save point before the else branch; Restore returns here when the parse
                // retries without the else.
                c.c.Save();
                // Clears bit 0, which records whether the retry without the else branch has
                // already been made.
                flags &= 4294967294U;
                savedElse = elseStatement;
                c.c.Save();
                s_ = c.c.CreateFragment();
                elseCandidate = DollarIfPropertyElse(in s_);
                // When the else branch fails, tryEnd is false, so the first loop pass skips the
                // DOLLAR_END check and goes straight to the retry.
                bool tryEnd;
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(elseCandidate))
                {
                  c.c.Rollback();
                  tryEnd = false;
                }
                else
                {
                  c.c.Sync();
                  c.c.Commit();
                  elseStatement = elseCandidate;
                  tryEnd = true;
                }

                // Runs at most twice: first after the else branch, then from the outer save point
                // with bit 0 set and no else. Example: for DOLLAR_THEN, a clause and DOLLAR_END,
                // the else parse fails, and the second pass matches DOLLAR_END with elseStatement
                // still null.
                while (true)
                {
                  if (tryEnd && c.c.MoveNext())
                  {
                    bool endMatch;
                    if (c.c.Value == null)
                    {
                      _ = Tokens._DOLLAR_END;
                      endMatch = false;
                    }
                    else
                      endMatch = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLAR_END, this);

                    if (endMatch)
                    {
                      MλMatched(c.c.Value);

                      endToken = c.c.Value;

                      // Passes the final cursor position to the caller's fragment, which the
                      // caller syncs after a non-failing result.
                      c.c.SyncParent();
                      return CreateDollarIfPropertyClause(ifToken, thenExpr!, thenToken, opc!, elseStatement!, endToken)!;
                    }
                    else
                      MλFailed(c.c.Value);
                  }

                  // A failure on the second pass drops the outer save point and falls through to
                  // the reset and null return.
                  if ((flags & 1U) != 0U)
                  {
                    c.c.Rollback();
                    break;
                  }

                  flags |= 1U;
                  c.c.Restore();
                  elseStatement = savedElse;
                  tryEnd = true;
                }
              }
            }
          }
        }
      }
    }

    // Every failed match ends here, moving the cursor back to where this method began.
    c.c.Reset(RootIndex);
    return default;
  }

  /// <summary>
  /// Matches DOLLAR_ELSE and then zero or more property clauses. It consumes no terminator, which
  /// leaves DOLLAR_END for DollarIfPropertyClause.
  /// </summary>
  protected virtual OraDollarIfPropertyElse? DollarIfPropertyElse(
    in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
  {
    Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
    int RootIndex = 0;
    Zenletia.Parsers.Coco.Token elseToken = null!;
    Miberia.Ora.Sql.Ast.IOraPropertyClause? oraPropertyClause = null;
    System.Collections.Generic.IList<Miberia.Ora.Sql.Ast.IOraPropertyClause>? oraPropertyClauses = null;
    int Count = 0;

    if (s.MλAlloc(ref c))
    {
      RootIndex = c.c.RootIndex;

      if (c.c.MoveNext())
      {
        bool elseMatch;
        if (c.c.Value == null)
        {
          _ = Tokens._DOLLAR_ELSE;
          elseMatch = false;
        }
        else
          elseMatch = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DOLLAR_ELSE, this);

        if (!elseMatch)
          MλFailed(c.c.Value);
        else
        {
          MλMatched(c.c.Value);

          elseToken = c.c.Value;

          Count = oraPropertyClauses == null ? 0 : oraPropertyClauses.Count;
          // Uses the same stop-on-first-failure loop as the clauses after DOLLAR_THEN.
          while (true)
          {
            c.c.Save();
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s_ = c.c.CreateFragment();
            oraPropertyClause = PropertyClause(in s_);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(oraPropertyClause))
            {
              c.c.Rollback();
              break;
            }

            c.c.Sync();
            c.c.Commit();
            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref oraPropertyClauses, oraPropertyClause);
            Count = oraPropertyClauses == null ? 0 : oraPropertyClauses.Count;
          }
          Zenletia.Matchine.Runtime.MatcherOps.SetLength(oraPropertyClauses, Count);

          c.c.SyncParent();
          // An else branch with no clauses passes a null list.
          return CreateDollarIfPropertyElse(elseToken, oraPropertyClauses!);
        }
      }
    }

    c.c.Reset(RootIndex);
    return default;
  }
}
