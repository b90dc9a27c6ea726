/*
 * Parses JSON table NESTED column groups, cursor OPEN and CLOSE targets, FETCH targets and
 * bulk-collect actions, and FOR loops with their iterators and iteration controls, by overriding
 * or adding rule methods on the shared SQL parser. Every rule follows one protocol: allocate a
 * cursor over the incoming token fragment, remember its root index, match keywords with MλMatch,
 * and call sub-rules on a fragment created from the cursor. Each sub-rule call is bracketed by
 * Save and then either Rollback on failure or Sync and Commit on success. A successful rule calls
 * SyncParent and builds its node through a Create factory; a failed one resets the cursor to the
 * root index and returns null or defers to the base rule. Optional elements are tracked in a bit
 * mask that records which ones have already been retried as absent, which gives a small
 * backtracking search.
 */
using System;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Parses NESTED [PATH] expression [array step] [AS name] columns-clause. The three
        /// optional parts use mask bits 4 (PATH), 2 (array step) and 1 (AS alias). Each is first
        /// tried as present and, when anything after it fails, retried as absent, innermost first.
        /// Example: if the path expression follows NESTED directly, that token fails to match PATH.
        /// Bit 4 is still clear, so the cursor is restored, bit 4 is set and parsing resumes at the
        /// expression.
        /// </summary>
        protected override SqlJsonTableNestedColumns JSONTableNestedColumns( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // A set bit means the matching optional element is already treated as absent, so a
            // later failure must not retry it but give up to the next outer option.
            var grmEpsilonConsumedMask = 0u;
            var posRoot = 0;
            Token nested = null, path = null;
            SqlExpr pathExpr = null, pathExprRslt = null;
            OraArrayStep arrayStep = null, arrayStepRslt = null;
            Token Go_AS = null;
            SqlName nameAlias = null, nameAliasRslt = null;
            SqlJsonTableColumnsClause colsClause = null, colsClauseRslt = null;
            (SqlName, Token) xlt = default;
            // Hold the array step result and PATH token from before those elements were tried;
            // they are restored when backtracking drops them.
            var xautolt_arrayStepRslt = arrayStepRslt;
            var xautolt_path = path;
            if (!s.MλAlloc(out cursor)) goto xautocg1_1;
            posRoot = cursor.RootIndex;
            // No token, or a token other than NESTED, fails the rule at once, because NESTED has
            // no alternative.
            if (!cursor.MoveNext())  goto xautolb_5;
            if (!cursor.Value.MλMatch(Tokens._NESTED_, this))
            {
                this.MλFailed(cursor.Value);
                goto xautolb_5;
            }
            this.MλMatched(cursor.Value);
            nested = cursor.Value;
            // Save point for the optional PATH keyword; running out of tokens here marks PATH as
            // absent straight away.
            cursor.Save();
            if (!cursor.MoveNext())
            {
                grmEpsilonConsumedMask |= 4u;
            }
            else
            {
                grmEpsilonConsumedMask &= ~4u;
                xautolt_path = path;
                if (!cursor.Value.MλMatch(Tokens._PATH, this))
                {
                    this.MλFailed(cursor.Value);
                    // A non-PATH token is not final: the bit-4 handler retries from the expression
                    // without PATH.
                    goto xautocg3_1;
                }
                this.MλMatched(cursor.Value);
                path = cursor.Value;
            }
        // Reached with PATH either matched or dropped. The path expression is required, so its
        // failure goes to the PATH handler, which either retries without PATH or gives up.
        xautolb_4: ;
         cursor.Save();
         pathExpr = this.Expression(cursor.CreateFragment());
          if (pathExpr.MλIsFail())
          {
              cursor.Rollback();
                  goto xautocg3_1;
          }
            // Sync and Commit accept the sub-rule's tokens; the fresh Save after them marks the
            // start of the next optional element.
            cursor.Sync();
            cursor.Commit();
            pathExprRslt = pathExpr;
            cursor.Save();

            // Opens the optional array step under bit 2; clearing the bit makes it retryable if a
            // later element fails.
            grmEpsilonConsumedMask &= ~2u;
            xautolt_arrayStepRslt = arrayStepRslt;
            cursor.Save();
         arrayStep = this.ArrayStep(cursor.CreateFragment());
          if (arrayStep.MλIsFail())
          {
              cursor.Rollback();
                  goto xautocg2_1;
          }
            cursor.Sync();
            cursor.Commit();
            arrayStepRslt = arrayStep;
// Resume point after the array step, whether it was parsed or dropped. The AS alias is then tried
// afresh, because the else branch below clears bit 1 again.
xautolb_2: ;
            cursor.Save();
            if (!cursor.MoveNext())
            {
                grmEpsilonConsumedMask |= 1u;
            }
            else
            {
                grmEpsilonConsumedMask &= ~1u;
                xlt = ValueTuple.Create(nameAliasRslt, Go_AS);
                if (!cursor.Value.MλMatch(Tokens._AS, this))
                {
                    this.MλFailed(cursor.Value);
                    // A token other than AS sends control to the bit-1 handler, which retries the
                    // columns clause with no alias.
                    goto xautocg1_1;
                }
                this.MλMatched(cursor.Value);
                Go_AS = cursor.Value;
                cursor.Save();
                 nameAlias = this.Name(cursor.CreateFragment());
                  if (nameAlias.MλIsFail())
                  {
                      cursor.Rollback();
                          goto xautocg1_1;
                  }
                    cursor.Sync();
                    cursor.Commit();
                    nameAliasRslt = nameAlias;
            }
        // The columns clause is required and ends the rule; its success is the only route to the
        // success label.
        xautolb_1: ;
         cursor.Save();
         colsClause = this.JSONTableColumnsClause(cursor.CreateFragment());
          if (colsClause.MλIsFail())
          {
              cursor.Rollback();
          }
          else
          {
              cursor.Sync();
              cursor.Commit();
              colsClauseRslt = colsClause;
              goto xautocg0_1;
          }
        // Backtracking cascade, innermost handler first. A handler whose bit is clear sets it,
        // calls Restore, reinstates the saved value and jumps just past the dropped element. If
        // its bit is already set, it rolls back and falls into the next outer handler. Each jump
        // re-enters code that clears the later bits, so later options are tried again both present
        // and absent before an outer one is dropped.
        xautocg1_1: ;
            if ((grmEpsilonConsumedMask & 1u) == 0u)
            {
                cursor.Restore();
                grmEpsilonConsumedMask |= 1u;
                (nameAliasRslt, Go_AS) = xlt;
                goto xautolb_1;
            }
            cursor.Rollback();
        xautocg2_1: ;
            if ((grmEpsilonConsumedMask & 2u) == 0u)
            {
                grmEpsilonConsumedMask |= 2u;
                cursor.Restore();
                arrayStepRslt = xautolt_arrayStepRslt;
                goto xautolb_2;
            }
            cursor.Rollback();
        xautocg3_1: ;
            if ((grmEpsilonConsumedMask & 4u) == 0u)
            {
                cursor.Restore();
                grmEpsilonConsumedMask |= 4u;
                path = xautolt_path;
                goto xautolb_4;
            }
            cursor.Rollback();
        // Every option is exhausted, so the cursor goes back to the root index and the rule yields
        // null.
        xautolb_5: ;
            cursor.Reset(posRoot);
            goto xautocg4_1;
        xautocg0_1: ;
            cursor.SyncParent();
            // path is passed as is and is null when PATH was dropped; the other parts are null
            // when absent.
            return CreateOraJsonTableNestedColumns(nested, path, pathExprRslt, arrayStepRslt, Go_AS, nameAliasRslt, colsClauseRslt);
        xautocg4_1: ;
            return null;
        }
/// <summary>
/// Parses OPEN name with an optional argument list. Once OPEN and the name match, the rule
/// succeeds: if ArgumentList fails, the bit-1 handler restores the cursor and succeeds with a null
/// argument list.
/// </summary>
protected override ISqlTopLevelStatement OpenStatement( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var grmEpsilonConsumedMask = 0u;
            var posRoot = 0;
            Token Go_OPEN = null;
            SqlName name = null, nameRslt = null;
            SqlArgumentList argList = null, argListRslt = null;
            var xautolt_argListRslt = argListRslt;
            if (!s.MλAlloc(out cursor)) goto xauto_fail_3;
            posRoot = cursor.RootIndex;
            // A missing or non-OPEN first token, like a failed name, resets the cursor to the root
            // index and returns null.
            if (!cursor.MoveNext())  goto xauto_fail_4;
            if (!cursor.Value.MλMatch(Tokens._OPEN, this))
            {
                this.MλFailed(cursor.Value);
                goto xauto_fail_4;
            }
            this.MλMatched(cursor.Value);
            Go_OPEN = cursor.Value;
         cursor.Save();
         name = this.Name(cursor.CreateFragment());
          if (name.MλIsFail())
          {
              cursor.Rollback();
                  goto xauto_fail_4;
          }
            cursor.Sync();
            cursor.Commit();
            nameRslt = name;
            cursor.Save();
            grmEpsilonConsumedMask &= ~1u;
            xautolt_argListRslt = argListRslt;
            cursor.Save();
         argList = this.ArgumentList(cursor.CreateFragment());
          if (argList.MλIsFail())
          {
              cursor.Rollback();
          }
          else
          {
              cursor.Sync();
              cursor.Commit();
              argListRslt = argList;
              goto xauto_success_1;
          }
        xauto_fail_3: ;
            if ((grmEpsilonConsumedMask & 1u) == 0u)
            {
                grmEpsilonConsumedMask |= 1u;
                cursor.Restore();
                argListRslt = xautolt_argListRslt;
                goto xauto_success_1;
            }
            cursor.Rollback();
        xauto_fail_4: ;
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return CreatePlOpenStatement(Go_OPEN, nameRslt, argListRslt);
        xauto_fail_0: ;
            return null;
        }
/// <summary>
/// Ordered choice: a host-parameter close target is tried first, and a plain name only if that
/// fails. Each alternative allocates its own cursor on the same fragment and resets to its root on
/// failure; if neither matches, null is returned.
/// </summary>
protected override SqlCloseStatementValue CloseStatementValue( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var posRoot = 0;
            OraPlCloseStatementHost e = null, eRslt = null;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                cursor.Save();
                e = this.PlCloseStatementHost(cursor.CreateFragment());
                if (e.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    eRslt = e;
                    goto xauto_success_1;
                }
            }
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return eRslt;
        xauto_fail_0: ;
            // The second alternative starts again from the original fragment s, not from where the
            // first one stopped.
            SqlCloseStatementName n = null, nRslt = null;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                cursor.Save();
                n = this.CloseStatementName(cursor.CreateFragment());
                if (n.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    nRslt = n;
                    goto xauto_success_2;
                }
            }
            cursor.Reset(posRoot);
            goto xauto_fail_1;
        xauto_success_2: ;
            cursor.SyncParent();
            return nRslt;
        xauto_fail_1: ;
            return null;
        }
/// <summary>
/// Wraps a host parameter name in a close-host node; returns null when no host parameter name
/// parses.
/// </summary>
protected virtual OraPlCloseStatementHost PlCloseStatementHost( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var posRoot = 0;
            SqlHostParameterName HostParameterName = null, HostParameterNameRslt = null;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                cursor.Save();
                HostParameterName = this.HostParameterName(cursor.CreateFragment());
                if (HostParameterName.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    HostParameterNameRslt = HostParameterName;
                    goto xauto_success_1;
                }
            }
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return CreatePlCloseStatementHost(HostParameterNameRslt);
        xauto_fail_0: ;
            return null;
        }
/// <summary>
/// Tries a host-parameter fetch target first. If that fails, the cursor is reset and the base rule
/// receives the original fragment, so the base grammar's targets remain as a fallback.
/// </summary>
protected override SqlFetchTarget FetchTarget( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var posRoot = 0;
            SqlHostParameterName HostParameterName = null, HostParameterNameRslt = null;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                cursor.Save();
                HostParameterName = this.HostParameterName(cursor.CreateFragment());
                if (HostParameterName.MλIsFail())
                {
                    cursor.Rollback();
                }
                else
                {
                    cursor.Sync();
                    cursor.Commit();
                    HostParameterNameRslt = HostParameterName;
                    goto xauto_success_1;
                }
            }
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return CreateFetchHostCursor(HostParameterNameRslt);
        xauto_fail_0: ;
            return base.FetchTarget( in s);
        }
/// <summary>
/// Parses a bulk-collect clause followed by an optional LIMIT expression under bit 1. End of input
/// after the clause, a token other than LIMIT, or a LIMIT whose expression fails all lead to
/// success without a limit. Only a failing bulk-collect clause hands the fragment to the base
/// FetchStatementInto.
/// </summary>
protected override SqlFetchStatementAction FetchStatementAction( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var grmEpsilonConsumedMask = 0u;
            var posRoot = 0;
            OraPlBulkCollectIntoClause bulkCl = null, bulkClRslt = null;
            Token Go_LIMIT = null;
            SqlExpr expr = null, exprRslt = null;
            (SqlExpr, Token) xlt = default;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                cursor.Save();
                bulkCl = this.BulkCollectIntoClause(cursor.CreateFragment());
                if (bulkCl.MλIsFail())
                {
                    cursor.Rollback();
                    goto xautocg0_1;
                }
                cursor.Sync();
                cursor.Commit();
                bulkClRslt = bulkCl;
                cursor.Save();
                if (!cursor.MoveNext())
                {
                    grmEpsilonConsumedMask |= 1u;
                    goto xauto_success_1;
                }
                grmEpsilonConsumedMask &= ~1u;
                // Saves the expression and LIMIT token from before LIMIT was tried, so they can be
                // put back when LIMIT is abandoned.
                xlt = ValueTuple.Create(exprRslt, Go_LIMIT);
                if (!cursor.Value.MλMatch(Tokens._LIMIT, this))
                {
                    this.MλFailed(cursor.Value);
                }
                else
                {
                    this.MλMatched(cursor.Value);
                    Go_LIMIT = cursor.Value;
                    cursor.Save();
                     expr = this.Expression(cursor.CreateFragment());
                      if (expr.MλIsFail())
                      {
                          cursor.Rollback();
                      }
                      else
                      {
                        cursor.Sync();
                        cursor.Commit();
                        exprRslt = expr;
                        goto xauto_success_1;
                      }
                }
            }
            // Reached after a failed LIMIT or expression; while bit 1 is still clear, the limit is
            // dropped and the rule succeeds.
            if ((grmEpsilonConsumedMask & 1u) == 0u)
            {
                cursor.Restore();
                grmEpsilonConsumedMask |= 1u;
                (exprRslt, Go_LIMIT) = xlt;
                goto xauto_success_1;
            }
            cursor.Rollback();
        xautocg0_1: ;
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return CreateFetchBulkCollect(bulkClRslt, Go_LIMIT, exprRslt);
        xauto_fail_0: ;
            // The fallback receives the original fragment s after the cursor has been reset.
            return base.FetchStatementInto( in s);
        }
/// <summary>
/// Parses FOR, an iterator and a loop body in strict sequence, with no optional parts. Any miss,
/// including an empty fragment, resets the cursor to the root and returns null.
/// </summary>
protected virtual OraPlForLoopStatement ForLoopStatement( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var posRoot = 0;
            Token Go_FOR = null;
            OraPlIterator iter = null, iterRslt = null;
            SqlLoopBody body = null, bodyRslt = null;
            if (s.MλAlloc(out cursor))
            {
                posRoot = cursor.RootIndex;
                if (cursor.MoveNext())
                {
                    if (!cursor.Value.MλMatch(Tokens._FOR, this))
                    {
                        this.MλFailed(cursor.Value);
                        goto xautocg0_1;
                    }
                    this.MλMatched(cursor.Value);
                    Go_FOR = cursor.Value;
                    cursor.Save();
                     iter = this.PlIterator(cursor.CreateFragment());
                      if (iter.MλIsFail())
                      {
                          cursor.Rollback();
                              goto xautocg0_1;
                      }
                        cursor.Sync();
                        cursor.Commit();
                        iterRslt = iter;
                        cursor.Save();
                     body = this.LoopBody(cursor.CreateFragment());
                      if (body.MλIsFail())
                      {
                          cursor.Rollback();
                              goto xautocg0_1;
                      }
                        cursor.Sync();
                        cursor.Commit();
                        bodyRslt = body;
                    goto xauto_success_1;
                }
            }
        xautocg0_1: ;
            cursor.Reset(posRoot);
            goto xauto_fail_0;
        xauto_success_1: ;
            cursor.SyncParent();
            return CreateForLoopStatement(Go_FOR, iterRslt, bodyRslt);
        xauto_fail_0: ;
            return null;
        }
/// <summary>
/// Parses one or two iterand declarators separated by a comma, then IN and one or more
/// comma-separated qualified iteration controls. The optional second declarator uses bit 1. For x
/// IN ..., the token after x is not a comma, so the handler restores the cursor, sets the bit and
/// resumes at the IN test, reading the token after x again. For x, y IN ..., the comma branch
/// consumes the comma and y, and IN follows directly.
/// </summary>
protected virtual OraPlIterator PlIterator( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var grmEpsilonConsumedMask = 0u;
            var posRoot = 0;
            OraPlIterandDeclarator idL = null, idLRslt = null;
            Token Go_COMMA = null;
            OraPlIterandDeclarator idR = null, idRRslt = null;
            Token Go_IN = null;
            IList<OraPlQualIterationCtl> ctl = default, ctlRslt = default;
            IList<Token> commas = default, commasRslt = default;
            (OraPlIterandDeclarator, Token) xlt = default;
            if (!s.MλAlloc(out cursor)) goto xauto_fail_1;
            posRoot = cursor.RootIndex;
            cursor.Save();
            idL = this.PlIterandDeclarator(cursor.CreateFragment());
            if (idL.MλIsFail())
            {
                cursor.Rollback();
                goto xauto_fail_2;
            }
            cursor.Sync();
            cursor.Commit();
            idLRslt = idL;
            cursor.Save();
            // If nothing follows the first declarator, the bit is set here, so the IN test then
            // fails with no retry and the rule returns null.
            if (!cursor.MoveNext())
            {
                grmEpsilonConsumedMask |= 1u;
            }
            else
            {
                grmEpsilonConsumedMask &= ~1u;
                xlt = ValueTuple.Create(idRRslt, Go_COMMA);
                if (!cursor.Value.MλMatch(Tokens._COMMA, this))
                {
                    this.MλFailed(cursor.Value);
                    goto xauto_fail_1;
                }
                this.MλMatched(cursor.Value);
                Go_COMMA = cursor.Value;
                cursor.Save();
                 idR = this.PlIterandDeclarator(cursor.CreateFragment());
                  if (idR.MλIsFail())
                  {
                      cursor.Rollback();
                          goto xauto_fail_1;
                  }
                    cursor.Sync();
                    cursor.Commit();
                    idRRslt = idR;
            }
        // IN is required. A missing or non-IN token goes to the bit-1 handler, which may still
        // retry without the second declarator.
        xautocg0_1: ;
            if (cursor.MoveNext())
            {
                if (!cursor.Value.MλMatch(Tokens._IN, this))
                {
                    this.MλFailed(cursor.Value);
                    goto xauto_fail_1;
                }
                this.MλMatched(cursor.Value);
                Go_IN = cursor.Value;
                cursor.Save();
                var ctlFragment = cursor.CreateFragment();
                // Seq parses PlQualIterationCtl items separated by COMMA tokens into ctl and
                // collects the separators in commas. It needs at least 1 item and allows up to
                // Int32.MaxValue, and it receives the fragment by ref.
                if (!base.Seq<OraPlQualIterationCtl, OraParser>(this, ref ctlFragment, (p, s2) => p.PlQualIterationCtl( in s2), Tokens._COMMA, ref ctl, ref commas, false, 1, Int32.MaxValue).MλIsFail())
                {
                    cursor.Sync();
                    cursor.Commit();
                    (ctlRslt, commasRslt) = (ctl, commas);
                    goto xautocg2_1;
                }
                cursor.Rollback();
                goto xauto_fail_1;
            }
        // Second-declarator handler: a failing IN or control list, while the comma branch is not
        // yet dropped, reverts to the single-declarator form; otherwise the rule fails.
        xauto_fail_1: ;
            if ((grmEpsilonConsumedMask & 1u) == 0u)
            {
                cursor.Restore();
                grmEpsilonConsumedMask |= 1u;
                (idRRslt, Go_COMMA) = xlt;
                goto xautocg0_1;
            }
            cursor.Rollback();
        xauto_fail_2: ;
            cursor.Reset(posRoot);
            goto xauto_fail_3;
        xautocg2_1: ;
            cursor.SyncParent();
            // Go_COMMA and idRRslt are null in the single-declarator form.
            return CreatePlIterator(idLRslt, Go_COMMA, idRRslt, Go_IN, ctlRslt, commasRslt);
        xauto_fail_3: ;
            return null;
        }
/// <summary>
/// Parses optional REVERSE (bit 4), a required iteration control, then optional
/// PlPredClauseSeqWhile (bit 2) and PlPredClauseSeqWhen (bit 1) parts. Once the control parses, the
/// rule succeeds. A failing PlPredClauseSeqWhile jumps to the bit-2 handler and resumes at the
/// PlPredClauseSeqWhen part. A failing PlPredClauseSeqWhen reaches the bit-1 handler, which
/// succeeds with that part null.
/// </summary>
protected virtual OraPlQualIterationCtl PlQualIterationCtl( in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var grmEpsilonConsumedMask = 0u;
            var posRoot = 0;
            Token Go_REVERSE = null;
            OraPlIterationControl ctl = null, ctlRslt = null;
            OraPlPredClauseSeqWhile whilePred = null, whilePredRslt = default;
            OraPlPredClauseSeqWhen whenPred = null, whenPredRslt = default;
            var xautolt_whenPredRslt = whenPredRslt;
            var xautolt_whilePredRslt = whilePredRslt;
            var xautolt_Go_REVERSE = Go_REVERSE;
            if (!s.MλAlloc(out cursor)) goto xauto_fail_1;
            posRoot = cursor.RootIndex;
            cursor.Save();
            // End of input here marks REVERSE as absent at once, so a later control failure ends
            // the rule without a retry.
            if (!cursor.MoveNext())
            {
                grmEpsilonConsumedMask |= 4u;
                goto xautocg1_1;
            }
            grmEpsilonConsumedMask &= ~4u;
            xautolt_Go_REVERSE = Go_REVERSE;
            if (!cursor.Value.MλMatch(Tokens._REVERSE, this))
            {
                this.MλFailed(cursor.Value);
                // A non-REVERSE token is retried by the bit-4 handler as the first token of the
                // control.
                goto xauto_fail_3;
            }
            this.MλMatched(cursor.Value);
            Go_REVERSE = cursor.Value;
        // Resume point with REVERSE matched or dropped; the iteration control that follows is
        // required.
        xautocg1_1: ;
            cursor.Save();
            ctl = this.PlIterationControl(cursor.CreateFragment());
            if (ctl.MλIsFail())
            {
                cursor.Rollback();
                goto xauto_fail_3;
            }
            cursor.Sync();
            cursor.Commit();
            ctlRslt = ctl;
            cursor.Save();
            grmEpsilonConsumedMask &= ~2u;
            xautolt_whilePredRslt = whilePredRslt;
            cursor.Save();
            whilePred = this.PlPredClauseSeqWhile(cursor.CreateFragment());
            if (whilePred.MλIsFail())
            {
                cursor.Rollback();
                goto xauto_fail_2;
            }
            cursor.Sync();
            cursor.Commit();
            whilePredRslt = whilePred;
        // Resume point after the PlPredClauseSeqWhile part, whether it was parsed or dropped.
        xautocg0_1: ;
            cursor.Save();
            grmEpsilonConsumedMask &= ~1u;
            xautolt_whenPredRslt = whenPredRslt;
            cursor.Save();
            whenPred = this.PlPredClauseSeqWhen(cursor.CreateFragment());
            if (whenPred.MλIsFail())
            {
                cursor.Rollback();
            }
            else
            {
                cursor.Sync();
                cursor.Commit();
                whenPredRslt = whenPred;
                goto xauto_success_3;
            }
        xauto_fail_1: ;
            if ((grmEpsilonConsumedMask & 1u) == 0u)
            {
                grmEpsilonConsumedMask |= 1u;
                cursor.Restore();
                whenPredRslt = xautolt_whenPredRslt;
                goto xauto_success_3;
            }
            cursor.Rollback();
        xauto_fail_2: ;
            if ((grmEpsilonConsumedMask & 2u) == 0u)
            {
                grmEpsilonConsumedMask |= 2u;
                cursor.Restore();
                whilePredRslt = xautolt_whilePredRslt;
                goto xautocg0_1;
            }
            cursor.Rollback();
        // Last handler: if REVERSE has not been dropped yet, the control is reparsed from the
        // restored cursor; otherwise the cursor is reset to the root and null is returned.
        xauto_fail_3: ;
            if ((grmEpsilonConsumedMask & 4u) == 0u)
            {
                cursor.Restore();
                grmEpsilonConsumedMask |= 4u;
                Go_REVERSE = xautolt_Go_REVERSE;
                goto xautocg1_1;
            }
            cursor.Rollback();
            cursor.Reset(posRoot);
            goto xauto_fail_4;
        xauto_success_3: ;
            cursor.SyncParent();
            // whilePredRslt and whenPredRslt are null when their parts were dropped, and
            // Go_REVERSE is null without REVERSE.
            return
                CreatePlQualIterationCtl(
                    Go_REVERSE,
                    ctlRslt,
                    whilePredRslt,
                    whenPredRslt
                );
        xauto_fail_4: ;
            return null;
        }
}
}
