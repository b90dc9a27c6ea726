/*
 * Parses DB2-specific SQL fragments from a token stream by ordered backtracking: each rule
 * allocates a cursor over the caller's fragment, tries its alternatives in a fixed order, and on
 * the first complete match calls SyncParent and returns the result of a Create… call built from
 * the captured tokens and sub-results. A failed alternative resets the cursor to the root index it
 * recorded and jumps to the next alternative's label; when every alternative fails the rule
 * returns null, except UpdateTarget, which falls back to the inherited rule. Rules call one
 * another on child fragments: XmlPassingClauseExpr and XmlRegularColumnDefinition use ByRef, and
 * UpdateTarget tries UpdateTargetOnly before a subquery target. Optional parts are bracketed by
 * nested Save calls plus a bit in lAlreadyCommited, so each optional part falls back to its absent
 * form at most once.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using static Miberia.AnsiSql.Parser.Tokens;
using System.Collections.Generic;
#pragma warning disable 162

namespace Miberia.DB2.Sql.Parser
{
    /// <summary>
    /// Sql parser for DB2 language
    /// </summary>
    public partial class Db2Parser: SqlParser
    {
      /// <summary>
      /// Tries three forms in order: the ALL keyword, then literal TO literal, then a
      /// comma-separated expression list, returning null if none matches. The order decides which
      /// form wins when more than one could apply: the list form is only produced after both ALL
      /// and the TO range have failed.
      /// </summary>
      protected virtual Db2PartitionArgument PartitionArgument(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          var root_index = 0;
          Token a0 = null;
          // MλAlloc binds a fresh cursor to the input fragment; if it reports false the block
          // skips straight to the reset and the next alternative.
          if (s.MλAlloc(ref fragment))
          {
            // root_index is the position that Reset returns to, so a failed alternative leaves the
            // input as if nothing had been read.
            root_index = fragment.c.RootIndex;
            if (fragment.c.MoveNext())
            {
              if (!(_ALL.MλMatch(fragment.c.Value, this)))
              {
                MλFailed(fragment.c.Value);
              }
              else
              {
                MλMatched(fragment.c.Value);
                a0 = fragment.c.Value;
                goto LCommit0;
              }
            }
          }
          // Reached when there is no token or the token is not ALL; the cursor is rewound before
          // the range alternative starts.
          fragment.c.Reset(root_index);
          goto L4;
          LCommit0:;
          fragment.c.SyncParent();
          return CreateAllArgument(a0);
        }
        // Range alternative, for input such as 1 TO 10: a0 takes the first literal, a2 the TO
        // token and a3 the second literal.
        L4:;
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          var root_index = 0;
          Miberia.AnsiSql.AST.SqlExpr a0 = default(Miberia.AnsiSql.AST.SqlExpr);
          Miberia.AnsiSql.AST.SqlExpr a1 = default(Miberia.AnsiSql.AST.SqlExpr);
          Token a2 = null;
          Miberia.AnsiSql.AST.SqlExpr a3 = default(Miberia.AnsiSql.AST.SqlExpr);
          Miberia.AnsiSql.AST.SqlExpr a4 = default(Miberia.AnsiSql.AST.SqlExpr);
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            fragment.c.Save();
            // A sub-rule call is bracketed by Save, then Sync and Commit on success or Rollback on
            // failure, so a failing LiteralExpression leaves this cursor where it was.
            a0 = LiteralExpression(fragment.c.CreateFragment());
            if (IsFail(a0))
            {
              fragment.c.Rollback();
              // Despite its name, LCommit1 is the failure exit of this alternative: it rewinds to
              // root_index and moves on to the list form.
              goto LCommit1;
            }
            fragment.c.Sync();
            fragment.c.Commit();
            a1 = a0;
            if (fragment.c.MoveNext())
            {
              if (!(_TO_.MλMatch(fragment.c.Value, this)))
              {
                MλFailed(fragment.c.Value);
              }
              else
              {
                MλMatched(fragment.c.Value);
                a2 = fragment.c.Value;
                fragment.c.Save();
                a3 = LiteralExpression(fragment.c.CreateFragment());
                if (IsFail(a3))
                {
                  fragment.c.Rollback();
                  goto LCommit1;
                }
                fragment.c.Sync();
                fragment.c.Commit();
                a4 = a3;
                goto LCommit0;
              }
            }
          }
          // Reached when the first literal, the TO keyword or the second literal is missing.
          LCommit1:;
          fragment.c.Reset(root_index);
          goto L5;
          LCommit0:;
          fragment.c.SyncParent();
          // The TO token itself is passed along with both literals, so the node keeps the keyword
          // it was parsed from.
          return CreateNToNAgument(a1, a2, a4);
        }
        // List alternative: one or more Expression items separated by commas.
        L5:;
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          var root_index = 0;
          IList<Miberia.AnsiSql.AST.SqlExpr> a0 = null;
          IList<Token> a1 = null;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            fragment.c.Save();
            // Seq fills a0 with the parsed expressions and a1 with the comma tokens between them;
            // the last two arguments bound the item count, 1 and int.MaxValue (2147483647).
            if (!IsFail(Seq<Miberia.AnsiSql.AST.SqlExpr, Db2Parser>(this, fragment.c.CreateFragment(), (p0, s0) => p0.Expression(s0), _COMMA, ref a0, ref a1, false, 1, 2147483647)))
            {
              fragment.c.Sync();
              fragment.c.Commit();
              goto LCommit0;
            }
            fragment.c.Rollback();
          }
          fragment.c.Reset(root_index);
          goto L6;
          LCommit0:;
          fragment.c.SyncParent();
          return CreatePartitionList(a0, a1);
        }
        L6:;
        // No partition-argument form matched.
        return null;
      }
      /// <summary>
      /// Parses an aliased expression followed by an optional BY REF. ExprAliasWithAs is required,
      /// and its failure returns null.
      /// </summary>
      protected override SqlXmlPassingClauseExpr XmlPassingClauseExpr(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          // Bit 1 records that the missing-BY-REF fallback has already been taken, so the Restore
          // path below runs at most once.
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          Miberia.AnsiSql.AST.SqlExpr a0 = default(Miberia.AnsiSql.AST.SqlExpr);
          Miberia.AnsiSql.AST.SqlExpr a1 = default(Miberia.AnsiSql.AST.SqlExpr);
          Db2ByRef a2 = default(Db2ByRef);
          Db2ByRef a3 = default(Db2ByRef);
          // a4 keeps the value a3 holds before the optional part, so a failed BY REF can put a3
          // back to it.
          Db2ByRef a4 = a3;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            fragment.c.Save();
            a0 = ExprAliasWithAs(fragment.c.CreateFragment());
            if (IsFail(a0))
            {
              fragment.c.Rollback();
              goto LCommit0;
            }
            fragment.c.Sync();
            fragment.c.Commit();
            a1 = a0;
            // The outer Save marks the point just after the alias expression; the inner Save at
            // the next Save call brackets only the ByRef call.
            fragment.c.Save();
            // 4294967294u is every bit set except bit 1, so this clears the fallback flag before
            // the optional part is tried.
            lAlreadyCommited &= 4294967294u;
            a4 = a3;
            fragment.c.Save();
            a2 = ByRef(fragment.c.CreateFragment());
            if (IsFail(a2))
            {
              fragment.c.Rollback();
            }
            else
            {
              fragment.c.Sync();
              fragment.c.Commit();
              a3 = a2;
              goto LCommit1;
            }
          }
          // When BY REF is absent, the cursor goes back to the outer Save mark and a3 is reset, so
          // the result still builds with no BY REF part.
          if ((lAlreadyCommited & 1u) == 0u)
          {
            lAlreadyCommited |= 1u;
            fragment.c.Restore();
            a3 = a4;
            goto LCommit1;
          }
          // Only reached when the fallback flag was already set; the outer save is dropped before
          // the cursor is reset.
          fragment.c.Rollback();
          LCommit0:;
          fragment.c.Reset(root_index);
          goto L7;
          LCommit1:;
          fragment.c.SyncParent();
          // a3 is either the parsed BY REF node or the value restored from a4.
          return CreateXmlPassingClauseExpr(a1, a3);
        }
        L7:;
        return null;
      }
      /// <summary>
      /// Matches the two-token sequence BY REF and passes both tokens on; any other input rewinds
      /// the cursor and returns null.
      /// </summary>
      protected virtual Db2ByRef ByRef(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          var root_index = 0;
          Token a0 = null;
          Token a1 = null;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            if (fragment.c.MoveNext())
            {
              if (!(_BY.MλMatch(fragment.c.Value, this)))
              {
                MλFailed(fragment.c.Value);
              }
              else
              {
                MλMatched(fragment.c.Value);
                a0 = fragment.c.Value;
                // REF is only checked after BY has matched, so a lone BY also fails the whole
                // rule.
                if (fragment.c.MoveNext())
                {
                  if (!(_REF.MλMatch(fragment.c.Value, this)))
                  {
                    MλFailed(fragment.c.Value);
                  }
                  else
                  {
                    MλMatched(fragment.c.Value);
                    a1 = fragment.c.Value;
                    goto LCommit0;
                  }
                }
              }
            }
          }
          // Shared failure exit for a missing or mismatched first or second token.
          fragment.c.Reset(root_index);
          goto L8;
          LCommit0:;
          fragment.c.SyncParent();
          return CreateByRef(a0, a1);
        }
        L8:;
        return null;
      }
      /// <summary>
      /// Parses a column definition, an optional BY REF and then zero or more column options. The
      /// column definition is required, and ColumnDefinition is called with false.
      /// </summary>
      protected override SqlXmlRegularColumnDefinition XmlRegularColumnDefinition(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          SqlColumnDefinition a0 = null;
          SqlColumnDefinition a1 = null;
          Db2ByRef a2 = default(Db2ByRef);
          Db2ByRef a3 = default(Db2ByRef);
          Db2ByRef a4 = a3;
          // a5 holds the option most recently parsed, and a6 collects every option accepted by the
          // loop below.
          SqlXmlRegularColumnDefinitionOption a5 = default(SqlXmlRegularColumnDefinitionOption);
          IList<SqlXmlRegularColumnDefinitionOption> a6 = null;
          // a7 is the number of collected options; a null list counts as zero.
          int a7 = 0;
          if (!s.MλAlloc(ref fragment))
          {
            goto LOptional0;
          }
          root_index = fragment.c.RootIndex;
          fragment.c.Save();
          // If the column definition fails, LCommit0 rewinds to root_index and the rule returns
          // null.
          a0 = ColumnDefinition(fragment.c.CreateFragment(), false);
          if (IsFail(a0))
          {
            fragment.c.Rollback();
            goto LCommit0;
          }
          fragment.c.Sync();
          fragment.c.Commit();
          a1 = a0;
          fragment.c.Save();
          // Clears bit 1 (4294967294u keeps all other bits) before the optional BY REF is tried,
          // so LOptional0 can take its fallback once.
          lAlreadyCommited &= 4294967294u;
          a4 = a3;
          fragment.c.Save();
          a2 = ByRef(fragment.c.CreateFragment());
          if (IsFail(a2))
          {
            fragment.c.Rollback();
            // A missing BY REF goes to LOptional0, which restores the cursor, resets a3 from a4
            // and re-enters the option loop.
            goto LOptional0;
          }
          fragment.c.Sync();
          fragment.c.Commit();
          a3 = a2;
          // The option loop is reached both after a parsed BY REF and after the BY REF fallback,
          // so the options parse the same way in both cases.
          LParseCaseLoop0:;
          a7 = (a6==null? 0 : a6.Count);
          // Parses options until one fails; each failure is rolled back, so the tokens of the
          // failed attempt stay unread.
          for (;;)
          {
            fragment.c.Save();
            a5 = XmlRegularColumnDefinitionOption(fragment.c.CreateFragment());
            if (IsFail(a5))
            {
              fragment.c.Rollback();
              break;
            }
            else
            {
              fragment.c.Sync();
              fragment.c.Commit();
              // AddBinding appends a5 to a6; a6 stays null when no option parses, and that null is
              // what reaches CreateXmlRegularColumnDefinition.
              Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlXmlRegularColumnDefinitionOption, SqlXmlRegularColumnDefinitionOption>(ref a6, a5);
              // Recounting after each accepted option keeps a7 equal to the number of options that
              // fully parsed.
              a7 = (a6==null? 0 : a6.Count);
            }
          }
          // Trims the list to a7 entries, the options counted as accepted.
          Zenletia.Matchine.Runtime.MatcherOps.SetLength<SqlXmlRegularColumnDefinitionOption>(a6, a7);
          goto LCommit1;
          LOptional0:;
          if ((lAlreadyCommited & 1u) == 0u)
          {
            lAlreadyCommited |= 1u;
            fragment.c.Restore();
            a3 = a4;
            goto LParseCaseLoop0;
          }
          fragment.c.Rollback();
          LCommit0:;
          fragment.c.Reset(root_index);
          goto L9;
          LCommit1:;
          fragment.c.SyncParent();
          // a3 is the BY REF node or the value restored from a4, and a6 is the option list or
          // null.
          return CreateXmlRegularColumnDefinition(a1, a3, a6);
        }
        L9:;
        return null;
      }
      /// <summary>
      /// Tries an ONLY (name) target first, then a subquery with an optional correlation name, and
      /// otherwise defers to the inherited UpdateTarget rule instead of returning null.
      /// </summary>
      protected override ISqlUpdateTarget UpdateTarget(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          SqlUpdateTarget a0 = null;
          SqlUpdateTarget a1 = null;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            fragment.c.Save();
            // The ONLY form is tried first, and its node is returned as is, without another Create
            // call.
            a0 = UpdateTargetOnly(fragment.c.CreateFragment());
            if (IsFail(a0))
            {
              fragment.c.Rollback();
            }
            else
            {
              fragment.c.Sync();
              fragment.c.Commit();
              a1 = a0;
              goto LCommit0;
            }
          }
          fragment.c.Reset(root_index);
          goto L10;
          LCommit0:;
          fragment.c.SyncParent();
          return a1;
        }
        // Subquery alternative: a SubQuery followed by an optional AS correlation name, using the
        // same single-use fallback bit as the other optional parts.
        L10:;
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          Miberia.AnsiSql.AST.SqlSubQuery a0 = default(Miberia.AnsiSql.AST.SqlSubQuery);
          Miberia.AnsiSql.AST.SqlSubQuery a1 = default(Miberia.AnsiSql.AST.SqlSubQuery);
          SqlAsCorrelationName a2 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a3 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a4 = a3;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            fragment.c.Save();
            a0 = SubQuery(fragment.c.CreateFragment());
            if (IsFail(a0))
            {
              fragment.c.Rollback();
              // A failed subquery jumps to LCommit1, which here is the failure exit that rewinds
              // and moves on to the inherited rule.
              goto LCommit1;
            }
            fragment.c.Sync();
            fragment.c.Commit();
            a1 = a0;
            fragment.c.Save();
            lAlreadyCommited &= 4294967294u;
            a4 = a3;
            fragment.c.Save();
            a2 = AsCorrelationName(fragment.c.CreateFragment());
            if (IsFail(a2))
            {
              fragment.c.Rollback();
            }
            else
            {
              fragment.c.Sync();
              fragment.c.Commit();
              a3 = a2;
              goto LCommit2;
            }
          }
          // With no correlation name, the cursor is restored to just after the subquery and a3
          // goes back to its value before the attempt.
          if ((lAlreadyCommited & 1u) == 0u)
          {
            lAlreadyCommited |= 1u;
            fragment.c.Restore();
            a3 = a4;
            goto LCommit2;
          }
          fragment.c.Rollback();
          LCommit1:;
          fragment.c.Reset(root_index);
          goto L11;
          LCommit2:;
          fragment.c.SyncParent();
          return CreateUpdateQueryTargetName(a1, a3);
        }
        L11:;
        // Both DB2-specific forms failed, so the original fragment s is handed to the base
        // implementation.
        return base.UpdateTarget(s);
      }
      /// <summary>
      /// Matches ONLY, an opening parenthesis, a name and a closing parenthesis, then an optional
      /// correlation name; every token and sub-result is passed to CreateUpdateTargetOnly.
      /// </summary>
      protected virtual SqlUpdateTarget UpdateTargetOnly(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          Token a0 = null;
          Token a1 = null;
          Miberia.AnsiSql.AST.SqlName a2 = default(Miberia.AnsiSql.AST.SqlName);
          Miberia.AnsiSql.AST.SqlName a3 = default(Miberia.AnsiSql.AST.SqlName);
          Token a4 = null;
          SqlAsCorrelationName a5 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a6 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a7 = a6;
          // a6 receives the correlation name, and a7 keeps its value before the attempt for the
          // fallback.
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            if (fragment.c.MoveNext())
            {
              if (!(_ONLY.MλMatch(fragment.c.Value, this)))
              {
                MλFailed(fragment.c.Value);
              }
              else
              {
                MλMatched(fragment.c.Value);
                a0 = fragment.c.Value;
                if (fragment.c.MoveNext())
                {
                  if (!(_LPAR.MλMatch(fragment.c.Value, this)))
                  {
                    MλFailed(fragment.c.Value);
                  }
                  else
                  {
                    MλMatched(fragment.c.Value);
                    a1 = fragment.c.Value;
                    fragment.c.Save();
                    a2 = Name(fragment.c.CreateFragment());
                    if (IsFail(a2))
                    {
                      fragment.c.Rollback();
                    }
                    else
                    {
                      fragment.c.Sync();
                      fragment.c.Commit();
                      a3 = a2;
                      if (fragment.c.MoveNext())
                      {
                        if (!(_RPAR.MλMatch(fragment.c.Value, this)))
                        {
                          MλFailed(fragment.c.Value);
                        }
                        else
                        {
                          MλMatched(fragment.c.Value);
                          a4 = fragment.c.Value;
                          fragment.c.Save();
                          lAlreadyCommited &= 4294967294u;
                          a7 = a6;
                          fragment.c.Save();
                          a5 = AsCorrelationName(fragment.c.CreateFragment());
                          if (IsFail(a5))
                          {
                            fragment.c.Rollback();
                            // Only a missing correlation name reaches LOptional0; the other parts
                            // of this rule are required.
                            goto LOptional0;
                          }
                          else
                          {
                            fragment.c.Sync();
                            fragment.c.Commit();
                            a6 = a5;
                            goto LCommit0;
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            // Any failure before the correlation name lands here and skips the optional fallback,
            // so the rule returns null.
            goto LReset0;
          }
          // First failure of the correlation name: the cursor goes back to just after the closing
          // parenthesis and the target is built without it.
          LOptional0:;
          if ((lAlreadyCommited & 1u) == 0u)
          {
            lAlreadyCommited |= 1u;
            fragment.c.Restore();
            a6 = a7;
            goto LCommit0;
          }
          fragment.c.Rollback();
          LReset0:;
          fragment.c.Reset(root_index);
          goto L12;
          LCommit0:;
          fragment.c.SyncParent();
          return CreateUpdateTargetOnly(a0, a1, a3, a4, a6);
        }
        L12:;
        return null;
      }
      /// <summary>
      /// Parses a required name, an optional FOR PERIOD clause and an optional correlation name.
      /// Bit 2 of lAlreadyCommited guards the period fallback and bit 1 guards the correlation-name
      /// fallback.
      /// </summary>
      protected override SqlUpdateTarget UpdateTargetName(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          uint lAlreadyCommited = 0u;
          var root_index = 0;
          Miberia.AnsiSql.AST.SqlName a0 = default(Miberia.AnsiSql.AST.SqlName);
          Miberia.AnsiSql.AST.SqlName a1 = default(Miberia.AnsiSql.AST.SqlName);
          Db2ForPeriodClause a2 = default(Db2ForPeriodClause);
          Db2ForPeriodClause a3 = default(Db2ForPeriodClause);
          Db2ForPeriodClause a4 = a3;
          SqlAsCorrelationName a5 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a6 = default(SqlAsCorrelationName);
          SqlAsCorrelationName a7 = a6;
          if (!s.MλAlloc(ref fragment))
          {
            goto LOptional0;
          }
          root_index = fragment.c.RootIndex;
          fragment.c.Save();
          a0 = Name(fragment.c.CreateFragment());
          if (IsFail(a0))
          {
            fragment.c.Rollback();
            goto LCommit2;
          }
          fragment.c.Sync();
          fragment.c.Commit();
          a1 = a0;
          fragment.c.Save();
          // 4294967293u clears only bit 2, resetting the period-clause fallback flag before
          // ForPeriodClause is tried.
          lAlreadyCommited &= 4294967293u;
          a4 = a3;
          fragment.c.Save();
          a2 = ForPeriodClause(fragment.c.CreateFragment());
          if (IsFail(a2))
          {
            fragment.c.Rollback();
            // A missing period clause goes to LCommit1, which restores the cursor, resets a3 from
            // a4 and jumps back to LCommit0, so the correlation name is still tried.
            goto LCommit1;
          }
          fragment.c.Sync();
          fragment.c.Commit();
          a3 = a2;
          // Reached after a parsed period clause or after its fallback; for input such as T AS X
          // with no period clause, the trace goes Name, failed ForPeriodClause, fallback, then
          // AsCorrelationName.
          LCommit0:;
          fragment.c.Save();
          // Clears only bit 1 before the correlation name is tried, leaving the period flag as it
          // is.
          lAlreadyCommited &= 4294967294u;
          a7 = a6;
          fragment.c.Save();
          a5 = AsCorrelationName(fragment.c.CreateFragment());
          if (IsFail(a5))
          {
            fragment.c.Rollback();
          }
          else
          {
            fragment.c.Sync();
            fragment.c.Commit();
            a6 = a5;
            goto LCommit3;
          }
          LOptional0:;
          // Correlation-name fallback: the cursor returns to the mark set at LCommit0, and a6 is
          // reset from a7.
          if ((lAlreadyCommited & 1u) == 0u)
          {
            lAlreadyCommited |= 1u;
            fragment.c.Restore();
            a6 = a7;
            goto LCommit3;
          }
          fragment.c.Rollback();
          LCommit1:;
          // Falls through to LCommit2 only when the period fallback has already run; LCommit2
          // rewinds to root_index and the rule returns null.
          if ((lAlreadyCommited & 2u) == 0u)
          {
            lAlreadyCommited |= 2u;
            fragment.c.Restore();
            a3 = a4;
            goto LCommit0;
          }
          fragment.c.Rollback();
          LCommit2:;
          fragment.c.Reset(root_index);
          goto L13;
          LCommit3:;
          fragment.c.SyncParent();
          // a3 and a6 are either parsed nodes or the values they held before their optional
          // attempts.
          return CreateUpdateTargetName(a1, a3, a6);
        }
        L13:;
        return null;
      }
      /// <summary>
      /// Matches INCLUDE, an opening parenthesis, one or more comma-separated typed columns and a
      /// closing parenthesis; any missing piece rewinds the cursor and returns null.
      /// </summary>
      protected virtual Db2IncludeColumns IncludeColumns(in Fragment<Token> s)
      {
        { 
          CursorForFragment<Token> fragment;
          fragment = new CursorForFragment<Token>();
          var root_index = 0;
          Token a0 = null;
          Token a1 = null;
          IList<Db2Column> a2 = null;
          IList<Token> a3 = null;
          Token a4 = null;
          if (s.MλAlloc(ref fragment))
          {
            root_index = fragment.c.RootIndex;
            if (fragment.c.MoveNext())
            {
              if (!(_INCLUDE.MλMatch(fragment.c.Value, this)))
              {
                MλFailed(fragment.c.Value);
              }
              else
              {
                MλMatched(fragment.c.Value);
                a0 = fragment.c.Value;
                if (fragment.c.MoveNext())
                {
                  if (!(_LPAR.MλMatch(fragment.c.Value, this)))
                  {
                    MλFailed(fragment.c.Value);
                  }
                  else
                  {
                    MλMatched(fragment.c.Value);
                    a1 = fragment.c.Value;
                    fragment.c.Save();
                    // Seq fills a2 with the parsed columns and a3 with the separating commas,
                    // under the same 1 and int.MaxValue bounds as the partition list.
                    if (!IsFail(Seq<Db2Column, Db2Parser>(this, fragment.c.CreateFragment(), (p0, s0) => p0.TypedColumn(s0), _COMMA, ref a2, ref a3, false, 1, 2147483647)))
                    {
                      fragment.c.Sync();
                      fragment.c.Commit();
                      if (fragment.c.MoveNext())
                      {
                        if (!(_RPAR.MλMatch(fragment.c.Value, this)))
                        {
                          MλFailed(fragment.c.Value);
                        }
                        else
                        {
                          MλMatched(fragment.c.Value);
                          a4 = fragment.c.Value;
                          goto LCommit0;
                        }
                      }
                    }
                    else
                    {
                      // Only the column list is rolled back here; the Reset below then rewinds the
                      // INCLUDE and parenthesis tokens as well.
                      fragment.c.Rollback();
                    }
                  }
                }
              }
            }
          }
          fragment.c.Reset(root_index);
          goto L14;
          LCommit0:;
          fragment.c.SyncParent();
          // Both parenthesis tokens and the comma tokens are passed along with the columns.
          return CreateIncludeColumns(a0, a1, a2, a3, a4);
        }
        L14:;
        return null;
      }
    }
}
