/*
 * Parses PostgreSQL clauses for RAISE options, ALTER routine statements, IS [NOT] DISTINCT FROM,
 * RENAME TO, OWNER TO, SET SCHEMA, RESET, DEPENDS ON EXTENSION and LIKE predicates as
 * hand-unrolled recursive-descent rules on the PgParser partial class. Each rule allocates a
 * cursor over its token fragment and records its root index. It then matches keywords with MλMatch
 * or hands a child fragment to a subrule. A subrule result that FailOps.MλIsFail flags is undone
 * with Rollback, and a good one is followed by Sync and Commit. A rule that succeeds calls
 * SyncParent and passes the matched pieces to a Create factory; a rule that fails resets to its
 * root index and returns null. Optional elements use a bit in fAlt plus saved k-variables, so a
 * failed first pass can Restore the cursor and rerun the rule without that element.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Collections;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /************************************
        RaiseOption ::= ErrorStateCondition
                      | Using
                      | Expression
        ************************************/
        protected virtual ISqlRaiseOption RaiseOption(in Fragment<Token> s) {
            // Tries three alternatives in order and returns the first that parses: an error-state
            // condition, then a USING clause, then a general expression. Input that fits an
            // earlier form therefore never reaches Expression.
            CursorForFragment<Token> c = default;
            int i = 0;
            Fragment<Token> frag;

            // The cursor is allocated again for each alternative, and i is refreshed from its root
            // index. The Reset after a failed alternative can then put the fragment back where
            // every alternative starts.
            if (s.MλAlloc(ref c)) {
               i = c.c.RootIndex;
               c.c.Save();
               frag = c.c.CreateFragment();
               SqlErrorStateCondition errorState = ErrorStateCondition(ref frag);
               // A failed subrule result is undone by Rollback, which pairs with the Save above;
               // success commits and returns at once.
               if (FailOps.MλIsFail(errorState)) {
                   c.c.Rollback();
               } else {
                   c.c.Sync(); c.c.Commit();
                   c.c.SyncParent();
                   return errorState;
               }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
               i = c.c.RootIndex;
               c.c.Save();
               frag = c.c.CreateFragment();
               SqlUsing using_ = Using(ref frag);
               if (FailOps.MλIsFail(using_)) {
                   c.c.Rollback();
               } else {
                   c.c.Sync(); c.c.Commit();
                   c.c.SyncParent();
                   return using_;
               }
            }
            c.c.Reset(i);

            if (s.MλAlloc(ref c)) {
               i = c.c.RootIndex;
               c.c.Save();
               frag = c.c.CreateFragment();
               SqlExpr expression = Expression(ref frag);
               if (FailOps.MλIsFail(expression)) {
                   c.c.Rollback();
               } else {
                   c.c.Sync(); c.c.Commit();
                   c.c.SyncParent();
                   return expression;
               }
            }
            c.c.Reset(i);

            // Null means none of the three alternatives matched.
            return null;
        }

        /************************************
        IsDistinctFrom ::= _IS _NOT? _DISTINCT _FROM_ Expression
        ************************************/
        protected virtual PgIsDistinctFrom IsDistinctFrom(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            // Bit 1 of fAlt marks that the pass without NOT has been set up, or that input ended
            // right after IS. Once it is set, the next failure ends the retry loop.
            uint fAlt = 0u;
            int i0 = 0;
            Token t0 = null;
            Token t1 = null;
            Token t2 = null;
            Token t3 = null;
            SqlExpr b0 = null;
            // k0 keeps the value t1 had before the optional NOT, so a retry can put t1 back to
            // null.
            Token k0 = t1;
            bool attempt = false;
            Fragment<Token> frag;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              if (!c.c.MoveNext()) {
                c.c.Reset(i0);
                return null;
              }
              // IS is mandatory: a missing or non-IS first token fails the rule before any mark is
              // saved.
              if (c.c.Value is null ||
                  !c.c.Value.MλMatch(AnsiSqlTokens._IS, this, default(RObjectType))) {
                MλFailed(c.c.Value);
                c.c.Reset(i0);
                return null;
              }
              MλMatched(c.c.Value);
              t0 = c.c.Value;

              // This mark sits just after IS. The retry restores to it, so the token that was
              // tested as NOT can be reread as DISTINCT.
              c.c.Save();

              // Optional
              if (!c.c.MoveNext()) {
                // If input ends after IS, the flag is set so the loop makes one pass; its MoveNext
                // then fails and the rule ends.
                fAlt |= 1u;
                attempt = true;
              } else {
                fAlt &= ~1u;
                k0 = t1;
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(AnsiSqlTokens._NOT, this, default(RObjectType))) {
                  // A token other than NOT leaves attempt false. The loop then skips the first
                  // pass and goes straight to the retry without NOT.
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t1 = c.c.Value;
                  attempt = true;
                }
              }
            }

            // Example: for IS DISTINCT FROM x, the NOT test fails on DISTINCT and the first pass
            // is skipped. The cursor is restored to just after IS, and the second pass matches
            // DISTINCT, FROM and x with t1 null. For IS NOT DISTINCT FROM x, the first pass
            // succeeds with t1 holding NOT.
            while (true) {
              if (attempt && c.c.MoveNext()) {
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(AnsiSqlTokens._DISTINCT, this, default(RObjectType))) {
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t2 = c.c.Value;

                  if (c.c.MoveNext()) {
                    if (c.c.Value is null ||
                        !c.c.Value.MλMatch(AnsiSqlTokens._FROM_, this, default(RObjectType))) {
                      MλFailed(c.c.Value);
                    } else {
                      MλMatched(c.c.Value);
                      t3 = c.c.Value;

                      c.c.Save();
                      frag = c.c.CreateFragment();
                      SqlExpr p0 = Expression(ref frag);
                      if (FailOps.MλIsFail(p0)) c.c.Rollback();
                      else { c.c.Sync(); c.c.Commit();
                        b0 = p0;
                        c.c.SyncParent();
                        // t1 reaches the factory as null whenever NOT was absent.
                        return CreateIsDistinctFrom(t0, t1, t2, t3, b0);
                      }
                    }
                  }
                }
              }
              // Once the pass without NOT has run, a further failure ends the loop instead of
              // retrying again.
              if ((fAlt & 1u) != 0u) break;
              c.c.Restore();
              fAlt |= 1u;
              t1 = k0;
              attempt = true;
            }
            // This Rollback pairs with the Save made just after IS.
            c.c.Rollback();
            c.c.Reset(i0);
            return null;
        }

        /************************************
        AlterRoutineStatement ::= ALTER RoutineDesignator ParameterList? RoutineCharacteristic+
        ************************************/
        protected override SqlAlterRoutineStatement AlterRoutineStatement(Token tkalter, in Fragment<Token> s) {
            // The ALTER token was already consumed by the caller and arrives as tkalter. This
            // method parses the rest: a required routine designator, an optional parameter list
            // and one or more routine characteristics.
            CursorForFragment<Token> c = default;
            // Bit 2 of fAlt marks that the pass without a parameter list has been set up. Bit 1
            // records that the current pass added at least one characteristic.
            uint fAlt = 0u;
            int i0 = 0;
            SqlRoutineDesignator b0 = null;
            SqlParameterList b1 = null;
            IList<ISqlRoutineCharacteristic> b3 = null;
            int i3 = 0;
            SqlParameterList k1 = b1;
            bool attempt = false;
            Fragment<Token> frag;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              c.c.Save();
              frag = c.c.CreateFragment();
              SqlRoutineDesignator p0 = RoutineDesignator(ref frag);
              // Without a designator the whole statement fails, and the cursor returns to its root
              // index.
              if (FailOps.MλIsFail(p0)) {
                c.c.Rollback();
                c.c.Reset(i0);
                return null;
              }
              c.c.Sync(); c.c.Commit();
              b0 = p0;

              // This outer mark sits before the optional parameter list. The retry restores to it
              // and reparses those tokens as characteristics.
              c.c.Save();
              fAlt &= ~2u;
              k1 = b1;

              c.c.Save();
              frag = c.c.CreateFragment();
              SqlParameterList p1 = ParameterList(ref frag);
              // A failed parameter list leaves attempt false. The first loop pass is then skipped,
              // and the statement is retried at once without the list.
              if (FailOps.MλIsFail(p1)) c.c.Rollback();
              else { c.c.Sync(); c.c.Commit();
                b1 = p1;
                attempt = true;
              }
            }

            while (true) {
              if (attempt) {
                fAlt &= ~1u;
                i3 = b3 == null ? 0 : b3.Count;
                // Collects characteristics until RoutineCharacteristics fails. Each success is
                // appended to b3 through AddBinding, and i3 tracks the count after the last
                // append.
                while (true) {
                  c.c.Save();
                  frag = c.c.CreateFragment();
                  ISqlRoutineCharacteristic p3 = RoutineCharacteristics(ref frag);
                  if (FailOps.MλIsFail(p3)) { c.c.Rollback(); break; }
                  c.c.Sync(); c.c.Commit();
                  BindingOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref b3, p3);
                  fAlt |= 1u;
                  i3 = b3 == null ? 0 : b3.Count;
                }
                // This enforces the + in the grammar. If no characteristic was parsed in this
                // pass, the method does not return here and falls through to the retry or failure
                // path.
                if ((fAlt & 1u) != 0u) {
                  // b3 is cut to i3, the count recorded after the last successful append.
                  BindingOps.SetLength<ISqlRoutineCharacteristic>(b3, i3);
                  c.c.SyncParent();
                  return CreateAlterRoutineStatement(tkalter, b0, b1, b3);
                }
              }
              // Example: if a parameter list parses but no characteristic follows, bit 2 is still
              // clear. It gets set, the cursor is restored to before the list and b1 is cleared to
              // null. Characteristics are then tried from there, and a second miss breaks out.
              if ((fAlt & 2u) != 0u) break;
              fAlt |= 2u;
              c.c.Restore();
              b1 = k1;
              attempt = true;
            }
            // Rollback pairs with the outer Save placed before the optional parameter list.
            c.c.Rollback();
            c.c.Reset(i0);
            return null;
        }

        /************************************
        RenameToOption ::= _RENAME _TO_ Name
        ************************************/
        protected virtual PgRenameToOption RenameToOption(in Fragment<Token> s) {
            // Matches RENAME, TO and a name in strict sequence. A missing or mismatched token
            // falls through to the Reset below, and the rule returns null.
            CursorForFragment<Token> c = default;
            int i0 = 0;
            Token t0 = null;
            Token t1 = null;
            SqlName b0 = null;
            Fragment<Token> frag;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              if (c.c.MoveNext()) {
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(AnsiSqlTokens._RENAME, this, default(RObjectType))) {
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t0 = c.c.Value;

                  if (c.c.MoveNext()) {
                    if (c.c.Value is null ||
                        !c.c.Value.MλMatch(AnsiSqlTokens._TO_, this, default(RObjectType))) {
                      MλFailed(c.c.Value);
                    } else {
                      MλMatched(c.c.Value);
                      t1 = c.c.Value;

                      c.c.Save();
                      frag = c.c.CreateFragment();
                      SqlName p0 = Name(ref frag);
                      // A failed name is rolled back here, and control then reaches the Reset and
                      // the null return.
                      if (FailOps.MλIsFail(p0)) c.c.Rollback();
                      else { c.c.Sync(); c.c.Commit();
                        b0 = p0;
                        c.c.SyncParent();
                        return CreateRenameToOption(t0, t1, b0);
                      }
                    }
                  }
                }
              }
            }
            c.c.Reset(i0);
            return null;
        }

        /************************************
        OwnerToOption ::= OwnerTo
        ************************************/
        protected virtual PgOwnerToOption OwnerToOption(in Fragment<Token> s) {
            // Wraps a successful OwnerTo result in an owner-to option node. A failed OwnerTo leads
            // to a cursor reset and null.
            CursorForFragment<Token> c = default;
            int i0 = 0;
            PgOwnerTo b0 = null;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              c.c.Save();
              Fragment<Token> frag = c.c.CreateFragment();
              PgOwnerTo p0 = OwnerTo(in frag);
              if (FailOps.MλIsFail(p0)) c.c.Rollback();
              else { c.c.Sync(); c.c.Commit();
                b0 = p0;
                c.c.SyncParent();
                return CreateOwnerToOption(b0);
              }
            }
            c.c.Reset(i0);
            return null;
        }

        /************************************
        SetSchemaOption ::= SetSchema
        ************************************/
        protected virtual PgSetSchemaOption SetSchemaOption(in Fragment<Token> s) {
            // Wraps a successful SetSchema result in a set-schema option node. A failed SetSchema
            // leads to a cursor reset and null.
            CursorForFragment<Token> c = default;
            int i0 = 0;
            PgSetSchema b0 = null;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              c.c.Save();
              Fragment<Token> frag = c.c.CreateFragment();
              PgSetSchema p0 = SetSchema(in frag);
              if (FailOps.MλIsFail(p0)) c.c.Rollback();
              else { c.c.Sync(); c.c.Commit();
                b0 = p0;
                c.c.SyncParent();
                return CreateSetSchemaOption(b0);
              }
            }
            c.c.Reset(i0);
            return null;
        }

        /************************************
        ResetOption ::= _RESET _ALL
                      | _RESET Expression
        ************************************/
        protected virtual PgResetOption ResetOption(in Fragment<Token> s) {
            // t0 and t2 carry RESET and ALL from the first alternative, and t1 holds the RESET of
            // the second. The factory gets null for whichever of the expression or ALL is absent.
            CursorForFragment<Token> c = default;
            int i0 = 0;
            Token t0 = null;
            Token t1 = null;
            Token t2 = null;
            SqlExpr b1 = null;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              // RESET ALL is tried first, so RESET followed by ALL is built in the ALL form
              // without Expression being consulted.
              if (c.c.MoveNext()) {
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(Tokens._RESET, this, default(RObjectType))) {
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t0 = c.c.Value;

                  if (c.c.MoveNext()) {
                    if (c.c.Value is null ||
                        !c.c.Value.MλMatch(AnsiSqlTokens._ALL, this, default(RObjectType))) {
                      MλFailed(c.c.Value);
                    } else {
                      MλMatched(c.c.Value);
                      t2 = c.c.Value;
                      c.c.SyncParent();
                      return CreateResetOption(t0, null, t2);
                    }
                  }
                }
              }
            }
            // The second alternative allocates the cursor again and rereads RESET before parsing
            // an expression.
            c.c.Reset(i0);

            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              if (c.c.MoveNext()) {
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(Tokens._RESET, this, default(RObjectType))) {
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t1 = c.c.Value;

                  c.c.Save();
                  Fragment<Token> frag = c.c.CreateFragment();
                  SqlExpr p0 = Expression(ref frag);
                  if (FailOps.MλIsFail(p0)) c.c.Rollback();
                  else { c.c.Sync(); c.c.Commit();
                    b1 = p0;
                    c.c.SyncParent();
                    // Built with a null third argument, since no ALL token belongs to this form.
                    return CreateResetOption(t1, b1, null);
                  }
                }
              }
            }
            c.c.Reset(i0);
            return null;
        }

        /************************************
        DependsOnExtension ::= _NO? _DEPENDS _ON _EXTENSION Name
        ************************************/
        protected virtual PgDependsOnExtension DependsOnExtension(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            // Uses the same optional-prefix scheme as IsDistinctFrom. Here the optional NO is the
            // first token, so the mark saved before it lets the retry reread that token as
            // DEPENDS.
            uint fAlt = 0u;
            int i0 = 0;
            Token t0 = null;
            Token t1 = null;
            Token t2 = null;
            Token t3 = null;
            SqlName b0 = null;
            Token k0 = t0;
            bool attempt = false;
            if (s.MλAlloc(ref c)) {
              i0 = c.c.RootIndex;
              c.c.Save();

              // Optional
              if (!c.c.MoveNext()) {
                // If input is already exhausted, the flag is set so only one pass runs; its
                // MoveNext fails and the rule returns null.
                fAlt |= 1u;
                attempt = true;
              } else {
                fAlt &= ~1u;
                k0 = t0;
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(AnsiSqlTokens._NO, this, default(RObjectType))) {
                  // A token other than NO leaves attempt false, so the loop goes straight to
                  // restoring and retrying without NO.
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t0 = c.c.Value;
                  attempt = true;
                }
              }
            }

            // Example: for DEPENDS ON EXTENSION e, the NO test fails and the cursor is restored to
            // the start. The second pass then matches DEPENDS, ON, EXTENSION and e with t0 null.
            // NO DEPENDS ON EXTENSION e succeeds on the first pass.
            while (true) {
              if (attempt && c.c.MoveNext()) {
                if (c.c.Value is null ||
                    !c.c.Value.MλMatch(Tokens._DEPENDS, this, default(RObjectType))) {
                  MλFailed(c.c.Value);
                } else {
                  MλMatched(c.c.Value);
                  t1 = c.c.Value;

                  if (c.c.MoveNext()) {
                    if (c.c.Value is null ||
                        !c.c.Value.MλMatch(AnsiSqlTokens._ON, this, default(RObjectType))) {
                      MλFailed(c.c.Value);
                    } else {
                      MλMatched(c.c.Value);
                      t2 = c.c.Value;

                      if (c.c.MoveNext()) {
                        if (c.c.Value is null ||
                            !c.c.Value.MλMatch(Tokens._EXTENSION, this, default(RObjectType))) {
                          MλFailed(c.c.Value);
                        } else {
                          MλMatched(c.c.Value);
                          t3 = c.c.Value;

                          c.c.Save();
                          Fragment<Token> frag = c.c.CreateFragment();
                          SqlName p0 = Name(ref frag);
                          if (FailOps.MλIsFail(p0)) c.c.Rollback();
                          else { c.c.Sync(); c.c.Commit();
                            b0 = p0;
                            c.c.SyncParent();
                            // t0 reaches the factory as null whenever NO was absent.
                            return CreateDependsOnExtension(t0, t1, t2, t3, b0);
                          }
                        }
                      }
                    }
                  }
                }
              }
              if ((fAlt & 1u) != 0u) break;
              c.c.Restore();
              fAlt |= 1u;
              t0 = k0;
              attempt = true;
            }
            // This Rollback pairs with the Save made before the optional NO.
            c.c.Rollback();
            c.c.Reset(i0);
            return null;
        }

        /************************************
        LikePredicate ::= _NOT? LikeOperator UnaryExpression AddExpression EscapeSpecifier?
        ************************************/
        protected virtual SqlExpr LikePredicate(SqlExpr l, in Fragment<Token> s) {
            // l is the left operand, already parsed; this method parses only what follows it.
            CursorForFragment<Token> c = default;
            // Bit 2 of fAlt ends the retry over the optional NOT. Bit 1 records that the optional
            // escape clause was absent.
            uint fAlt = 0u;
            int i0 = 0;
            Token t0 = null;
            PgLikeOperator b1 = null;
            SqlExpr b2 = null;
            SqlExpr b5 = null;
            SqlEscapeSpecifier b7 = null;
            SqlEscapeSpecifier k0 = b7;
            Token k1 = t0;
            // attempt starts true here, unlike the other rules. If input ends right after l, one
            // pass still runs from that point before the loop gives up.
            bool attempt = true;
            Fragment<Token> frag;
            // Failing to allocate returns null at once, before any index is recorded or mark
            // saved.
            if (!s.MλAlloc(ref c)) {
              return null;
            }
            i0 = c.c.RootIndex;
            c.c.Save();

            // Optional
            if (!c.c.MoveNext()) {
              fAlt |= 2u;
            } else {
              fAlt &= ~2u;
              k1 = t0;
              if (c.c.Value is null ||
                  !c.c.Value.MλMatch(AnsiSqlTokens._NOT, this, default(RObjectType))) {
                MλFailed(c.c.Value);
                // A first token other than NOT clears attempt. The loop then restores to the mark
                // above and reparses that token as the like operator.
                attempt = false;
              } else {
                MλMatched(c.c.Value);
                t0 = c.c.Value;
              }
            }

            while (true) {
              if (attempt) {
                c.c.Save();
                frag = c.c.CreateFragment();
                PgLikeOperator p0 = LikeOperator(in frag);
                if (FailOps.MλIsFail(p0)) c.c.Rollback();
                else { c.c.Sync(); c.c.Commit();
                  b1 = p0;

                  c.c.Save();
                  frag = c.c.CreateFragment();
                  SqlExpr p2 = UnaryExpression(ref frag);
                  if (FailOps.MλIsFail(p2)) c.c.Rollback();
                  else { c.c.Sync(); c.c.Commit();
                    b2 = p2;

                    c.c.Save();
                    // The unary operand is passed to AddExpression as its left side. Only the
                    // result b5 reaches the node; b2 is never passed to the factory directly.
                    SqlExpr v = b2;
                    frag = c.c.CreateFragment();
                    SqlExpr p3 = AddExpression(v, ref frag);
                    if (FailOps.MλIsFail(p3)) c.c.Rollback();
                    else { c.c.Sync(); c.c.Commit();
                      b5 = p3;

                      c.c.Save();
                      fAlt &= ~1u;
                      k0 = b7;

                      // Optional
                      c.c.Save();
                      frag = c.c.CreateFragment();
                      SqlEscapeSpecifier p5 = EscapeSpecifier(ref frag);
                      // A missing escape clause is not an error. The cursor is restored to the
                      // mark from before the attempt, and b7 returns to its saved value, which is
                      // null on this path.
                      if (FailOps.MλIsFail(p5)) {
                        c.c.Rollback();
                        fAlt |= 1u;
                        c.c.Restore();
                        b7 = k0;
                      } else {
                        c.c.Sync(); c.c.Commit();
                        b7 = p5;
                      }

                      c.c.SyncParent();
                      // t0 is null when NOT was absent, and b7 is null when no escape specifier
                      // was parsed.
                      return CreateLikePredicate(l, t0, b1, b5, b7);
                    }
                  }
                }
              }
              // Any failure after the optional NOT lands here. Once the pass without NOT has run,
              // the rule gives up and rolls back.
              if ((fAlt & 2u) != 0u) break;
              c.c.Restore();
              fAlt |= 2u;
              t0 = k1;
              attempt = true;
            }
            c.c.Rollback();
            c.c.Reset(i0);
            return null;
        }
    }
}
