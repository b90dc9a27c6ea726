/*
 * Recognizes loop-control phrases from a token stream. There are WHILE and WHEN predicate clauses,
 * a parser that tries four iteration-control alternatives in order, an iterand declarator with an
 * optional MUTABLE or IMMUTABLE modifier and an optional type, stepped ranges with an optional BY
 * step, an optional REPEAT prefix, and three parenthesised iteration-value forms. Each rule opens
 * its own cursor over the incoming fragment and records the start index from RootIndex. Each
 * sub-rule call is bracketed by Save, then either Rollback on failure or Sync and Commit on
 * success. Success ends in SyncParent and a Create factory call. Failure ends in Reset to the
 * recorded start and a null return.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

#pragma warning disable 1591

        /// <summary>
        /// Parses the WHILE keyword followed by one expression and builds an
        /// OraPlPredClauseSeqWhile. It returns null when either part is missing.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhile PlPredClauseSeqWhile(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Start index of this rule's cursor. Every failure path rewinds to it with Reset
            // before returning null.
            int s3 = 0;
            Zenletia.Parsers.Coco.Token tkwhile = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;

            // Work happens only when MλAlloc succeeds. Otherwise control drops straight to the
            // Reset below and the rule fails.
            if (s.MλAlloc(ref c))
            {
                s3 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null token counts as a mismatch. It is still passed to MλFailed, so that
                    // call must tolerate null.
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WHILE, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tkwhile = c.c.Value;
                        // This checkpoint covers only the Expression call. If the expression
                        // fails, Rollback returns to just after WHILE, and the whole rule still
                        // fails.
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var f2 = Expression(ref fragment);
                        if (f2.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync and then Commit accept what the expression consumed before the
                            // clause node is built.
                            c.c.Sync();
                            c.c.Commit();
                            expr = f2;
                            goto L___1;
                        }
                    }
                }
            }
            // This is reached on every failure: no token, wrong keyword, or a failed expression.
            // The rule never returns a half-built clause.
            c.c.Reset(s3);
            goto L___0;
        L___1:
            c.c.SyncParent();
            // tkwhile and expr are both non-null here, because this label is reached only after
            // both parts matched.
            return CreatePlPredClauseSeqWhile(tkwhile, expr);
        L___0:
            return null;
        }

        /// <summary>
        /// Same shape as PlPredClauseSeqWhile but keyed on the WHEN token. It yields an
        /// OraPlPredClauseSeqWhen, or null when WHEN or its expression is missing.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlPredClauseSeqWhen PlPredClauseSeqWhen(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int s4 = 0;
            Zenletia.Parsers.Coco.Token tkwhen = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;

            if (s.MλAlloc(ref c))
            {
                s4 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tkwhen = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var f2 = Expression(ref fragment);
                        if (f2.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expr = f2;
                            goto L___1;
                        }
                    }
                }
            }
            c.c.Reset(s4);
            goto L___0;
        L___1:
            c.c.SyncParent();
            return CreatePlPredClauseSeqWhen(tkwhen, expr);
        L___0:
            return null;
        }

        /// <summary>
        /// Ordered choice among four iteration-control forms. The first alternative that succeeds
        /// is returned as the common OraPlIterationControl type, and null is returned only when all
        /// four fail.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlIterationControl PlIterationControl(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Shared by all four attempts. Each attempt overwrites it with RootIndex and rewinds
            // to it with Reset before the next alternative runs.
            int s6 = 0;
            Miberia.Ora.Sql.Ast.OraPlIterationOfControl iterationOf = null;

            if (s.MλAlloc(ref c))
            {
                s6 = c.c.RootIndex;
                // Each alternative gets its own Save/Rollback pair. A failed attempt undoes what
                // it consumed before control jumps to the next block.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var f3 = PlIterationOfControl(in fragment);
                if (f3.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    iterationOf = f3;
                    goto L___7;
                }
            }
            c.c.Reset(s6);
            goto L___6;
        L___7:
            c.c.SyncParent();
            return iterationOf;
        L___6:
            Miberia.Ora.Sql.Ast.OraPlSteppedControl stepped = null;

            if (s.MλAlloc(ref c))
            {
                s6 = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var f3 = PlSteppedControl(in fragment);
                if (f3.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    stepped = f3;
                    goto L___5;
                }
            }
            c.c.Reset(s6);
            goto L___4;
        L___5:
            c.c.SyncParent();
            return stepped;
        L___4:
            Miberia.Ora.Sql.Ast.OraPlRepeatExpr repeat = null;

            if (s.MλAlloc(ref c))
            {
                s6 = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var f3 = PlRepeatExpr(in fragment);
                if (f3.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    repeat = f3;
                    goto L___3;
                }
            }
            c.c.Reset(s6);
            goto L___2;
        L___3:
            c.c.SyncParent();
            return repeat;
        L___2:
            Miberia.Ora.Sql.Ast.OraPlCursorIterationControl cursorIteration = null;

            if (s.MλAlloc(ref c))
            {
                s6 = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var f3 = PlCursorIterationControl(in fragment);
                if (f3.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cursorIteration = f3;
                    goto L___1;
                }
            }
            // Last alternative exhausted. The cursor is reset once more and null signals that no
            // iteration control matched.
            c.c.Reset(s6);
            goto L___0;
        L___1:
            c.c.SyncParent();
            return cursorIteration;
        L___0:
            return null;
        }

        /// <summary>
        /// Parses a name, an optional MUTABLE or IMMUTABLE modifier, and an optional type, then
        /// builds an OraPlIterandDeclarator. Only a missing or invalid name makes the rule return
        /// null. Absent optional parts come back as null tkopts or type.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlIterandDeclarator PlIterandDeclarator(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Backtracking flags. Bit 1 means the type option has already fallen back to "absent".
            // Bit 2 means IMMUTABLE has already been tried. Bit 4 means the modifier option has
            // already fallen back to "absent", or no token was left to read.
            uint ɵV = 0U;
            int s2 = 0;
            Miberia.AnsiSql.AST.SqlName name = null;
            Zenletia.Parsers.Coco.Token tkopts = null;
            Miberia.AnsiSql.AST.SqlDataType type = null;
            // Values saved before each optional part is attempted. They are restored when that
            // part is abandoned, so a failed attempt leaves no partial token or type behind.
            Miberia.AnsiSql.AST.SqlDataType ɵbackup0 = type;
            Zenletia.Parsers.Coco.Token ɵbackup1 = tkopts;

            if (ɵV == 0 && !s.MλAlloc(ref c))
            {
                goto Fail0;
            }
            s2 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            // The name is mandatory, and NamesValidation is handed to Name. A failure here goes to
            // Fail1, which resets to s2 and returns null.
            var f0 = Name(ref fragment, NamesValidation);
            if (f0.MλIsFail())
            {
                c.c.Rollback();
                goto Fail1;
            }
            c.c.Sync();
            c.c.Commit();
            name = f0;
            // Checkpoint before the optional modifier. Both the no-token path and the later "skip
            // modifier" path Restore to it, so the type parser starts right after the name.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                // No token follows the name. The modifier is treated as absent and bit 4 is set,
                // so a later failure cannot retry the modifier.
                ɵV |= 4U;
                goto S0;
            }
            ɵV &= 0xFFFFFFFB;
            ɵbackup1 = tkopts;
            ɵV &= 0xFFFFFFFD;
            // MUTABLE is tested first. On a mismatch Fail2 re-tests the same current token against
            // IMMUTABLE, without advancing.
            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._MUTABLE, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto Fail2;
            }
            MλMatched(c.c.Value);
        // Shared landing point for both keywords. Whichever of MUTABLE or IMMUTABLE matched is
        // stored as tkopts.
        M0:
            tkopts = c.c.Value;
        // The type is attempted here whether or not a modifier was read. Example: for "x
        // IMMUTABLE", MUTABLE fails, Fail2 matches IMMUTABLE, M0 stores it, and control arrives
        // here to look for a type.
        S0:
            c.c.Save();
            // Clearing bit 1 re-arms the "type absent" fallback at Fail0 for this attempt.
            ɵV &= 0xFFFFFFFE;
            ɵbackup0 = type;
            c.c.Save();
            fragment = c.c.CreateFragment();
            // A failed TypeValidating is not fatal. After Rollback, control falls into Fail0,
            // which restores the pre-type checkpoint and succeeds with type left at its backup
            // value.
            var f1 = TypeValidating(in fragment);
            if (f1.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                type = f1;
                goto L___1;
            }
        Fail0:
            if ((ɵV & 0x1) == 0)
            {
                ɵV |= 1U;
                c.c.Restore();
                type = ɵbackup0;
                goto L___1;
            }
            c.c.Rollback();
            if ((ɵV & 0x4) != 0)
            {
                c.c.Rollback();
                goto Fail1;
            }
            c.c.Restore();
        // Entered when the current token is not MUTABLE. The bit 2 test makes IMMUTABLE get
        // exactly one try, so jumping back to M0 cannot loop.
        Fail2:
            if ((ɵV & 0x2) == 0)
            {
                ɵV |= 2U;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IMMUTABLE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto M0;
                }
                MλFailed(c.c.Value);
            }
            // Neither keyword matched. On the first pass the cursor is restored to just after the
            // name, tkopts is dropped, and parsing continues at S0 as if no modifier were written.
            if ((ɵV & 0x4) == 0)
            {
                ɵV |= 4U;
                c.c.Restore();
                tkopts = ɵbackup1;
                goto S0;
            }
            c.c.Rollback();
        Fail1:
            c.c.Reset(s2);
            goto L___0;
        L___1:
            c.c.SyncParent();
            // name is always set on this path. tkopts and type may each be null when their
            // optional part was skipped.
            return CreateOraPlIterandDeclarator(name, tkopts, type);
        L___0:
            return null;
        }

        /// <summary>
        /// Parses "initial .. final" with an optional "BY step" and builds an OraPlSteppedControl.
        /// The rule returns null unless the first expression, the DOUBLEDOT token and the second
        /// expression all match in sequence.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlSteppedControl PlSteppedControl(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint ɵV = 0U;
            int s5 = 0;
            Miberia.AnsiSql.AST.SqlExpr initial = null;
            Zenletia.Parsers.Coco.Token tkdoubledot = null;
            Miberia.AnsiSql.AST.SqlExpr final = null;
            Zenletia.Parsers.Coco.Token tkby = null;
            Miberia.AnsiSql.AST.SqlExpr step = null;
            // Hold the prior step and tkby. The fallback at the end restores them when the BY part
            // is abandoned.
            Miberia.AnsiSql.AST.SqlExpr ɵbackup0 = null;
            Zenletia.Parsers.Coco.Token ɵbackup1 = null;

            if (s.MλAlloc(ref c))
            {
                s5 = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                var f0 = Expression(ref fragment);
                if (f0.MλIsFail())
                {
                    c.c.Rollback();
                    goto L___0;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    initial = f0;
                    // Running out of tokens right after the initial expression is a hard failure:
                    // the cursor is reset and null is returned.
                    if (!c.c.MoveNext())
                    {
                        goto L___0;
                    }
                    else
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                            goto L___0;
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            tkdoubledot = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            var f1 = Expression(ref fragment);
                            if (f1.MλIsFail())
                            {
                                c.c.Rollback();
                                goto L___0;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                final = f1;
                                // Checkpoint before the optional BY part. The fallback below
                                // Restores to it when BY is missing or its expression fails.
                                c.c.Save();
                                if (!c.c.MoveNext())
                                {
                                    // Nothing follows the final expression. Bit 1 is set and the
                                    // control is built without a step.
                                    ɵV |= 1U;
                                    goto L___2;
                                }
                                else
                                {
                                    ɵV &= 0xFFFFFFFE;
                                    ɵbackup0 = step; ɵbackup1 = tkby;
                                    // A token other than BY is not an error here. It drops to the
                                    // fallback below, which keeps the range and rewinds to the
                                    // checkpoint.
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        tkby = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var f2 = Expression(ref fragment);
                                        if (f2.MλIsFail())
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            step = f2;
                                            goto L___2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when BY is absent or "BY" has no valid expression after it. Example: with "1
            // .. 10 LOOP", LOOP is not BY, so the cursor is restored before LOOP and the result
            // has tkby and step null.
            if ((ɵV & 0x1) == 0)
            {
                c.c.Restore();
                ɵV |= 1U;
                step = ɵbackup0; tkby = ɵbackup1;
                goto L___2;
            }
            else
            {
                c.c.Rollback();
                goto L___0;
            }
        L___0:
            c.c.Reset(s5);
            goto L___1;
        L___2:
            c.c.SyncParent();
            // tkdoubledot, initial and final are always set on this path. tkby and step are either
            // both set or both null.
            return CreatePlSteppedControl(initial, tkdoubledot, final, tkby, step);
        L___1:
            return null;
        }

        /// <summary>
        /// Parses an expression that may be preceded by REPEAT and builds an OraPlRepeatExpr.
        /// REPEAT is optional, so a bare expression also succeeds, with tkrepeat left null.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlRepeatExpr PlRepeatExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint ɵV = 0U;
            int s5 = 0;
            Zenletia.Parsers.Coco.Token tkrepeat = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;
            Zenletia.Parsers.Coco.Token ɵbackup0 = tkrepeat;

            if (ɵV == 0 && !s.MλAlloc(ref c))
            {
                goto Fail0;
            }
            s5 = c.c.RootIndex;
            c.c.Save();
            // No token at all: bit 1 is set and control falls through to S0, where the expression
            // attempt decides the outcome.
            if (!c.c.MoveNext())
            {
                ɵV |= 1U;
            }
            else
            {
                ɵV &= 0xFFFFFFFE;
                ɵbackup0 = tkrepeat;
                // A non-REPEAT token sends control to Fail0. Fail0 restores the checkpoint so that
                // the same token can begin the expression.
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REPEAT, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    goto Fail0;
                }
                else
                {
                    MλMatched(c.c.Value);
                    tkrepeat = c.c.Value;
                }
            }
        // Common entry for the expression, reached after REPEAT was consumed or after REPEAT was
        // abandoned.
        S0:
            c.c.Save();
            {
                var fragment = c.c.CreateFragment();
                var f0 = Expression(ref fragment);
                if (f0.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expr = f0;
                    goto L___1;
                }
            }
        Fail0:
            if ((ɵV & 0x1) == 0)
            {
                c.c.Restore();
                ɵV |= 1U;
                tkrepeat = ɵbackup0;
                goto S0;
            }
            else
            {
                // The second failure, or a failure after the no-token case, is final: both
                // checkpoints are unwound and the rule returns null.
                c.c.Rollback();
                c.c.Reset(s5);
                goto L___0;
            }
        L___1:
            c.c.SyncParent();
            return CreatePlRepeatExpr(tkrepeat, expr);
        L___0:
            return null;
        }

        /// <summary>
        /// Parses "(" followed by the Execute rule and ")" and builds an
        /// OraPlIterationValueDynamicSql from the two paren tokens and the resulting query. Any
        /// mismatch resets to the start and returns null, with no optional parts or retries.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlIterationValueDynamicSql PlIterationValueDynamicSql(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int s6 = 0;
            Zenletia.Parsers.Coco.Token tklpar = null;
            Miberia.AnsiSql.AST.SqlQuery query = null;
            Zenletia.Parsers.Coco.Token tkrpar = null;

            if (s.MλAlloc(ref c))
            {
                s6 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tklpar = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        // Only this inner call is bracketed with Save. The paren checks around it
                        // rely on the final Reset alone to undo consumed tokens.
                        var f1 = Execute(ref fragment);
                        if (f1.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            query = f1;
                            // The closing paren is required. If no token remains, or it is not
                            // RPAR, control falls to the Reset below.
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    tkrpar = c.c.Value;
                                    goto L___2;
                                }
                            }
                        }
                    }
                }
            }
            // Common failure exit for every step of this rule.
            c.c.Reset(s6);
            goto L___1;
        L___2:
            c.c.SyncParent();
            return CreatePlIterationValueDynamicSql(tklpar, query, tkrpar);
        L___1:
            return null;
        }

        /// <summary>
        /// Same parenthesised shape as PlIterationValueDynamicSql, but the inner part is a full
        /// Statement, which yields an OraPlIterationValueStat.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlIterationValueStat PlIterationValueStat(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int s2 = 0;
            Zenletia.Parsers.Coco.Token tklpar = null;
            Miberia.AnsiSql.AST.ISqlStatement statement = null;
            Zenletia.Parsers.Coco.Token tkrpar = null;

            if (s.MλAlloc(ref c))
            {
                s2 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tklpar = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        // The default FollowSet is passed, so no follow tokens are supplied to
                        // Statement from here.
                        var f2 = Statement(in fragment, default(Zenletia.Common.Tools.Parser.FollowSet));
                        if (f2.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            statement = f2;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    tkrpar = c.c.Value;
                                    goto L___3;
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(s2);
            goto L___2;
        L___3:
            c.c.SyncParent();
            return CreatePlIterationValueStat(tklpar, statement, tkrpar);
        L___2:
            return null;
        }

        /// <summary>
        /// Parenthesised single expression, "(" Expression ")", built into an
        /// OraPlIterationValueExpr. It follows the same all-or-nothing pattern as the other two
        /// iteration-value rules.
        /// </summary>
        protected virtual Miberia.Ora.Sql.Ast.OraPlIterationValueExpr PlIterationValueExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int s4 = 0;
            Zenletia.Parsers.Coco.Token tklpar = null;
            Miberia.AnsiSql.AST.SqlExpr expr = null;
            Zenletia.Parsers.Coco.Token tkrpar = null;

            if (s.MλAlloc(ref c))
            {
                s4 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tklpar = c.c.Value;
                        c.c.Save();
                        var fragment = c.c.CreateFragment();
                        var f3 = Expression(ref fragment);
                        if (f3.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expr = f3;
                            // A valid expression without a matching RPAR still fails the whole
                            // rule. The parsed expression is discarded when the cursor is reset.
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    tkrpar = c.c.Value;
                                    goto L___5;
                                }
                            }
                        }
                    }
                }
            }
            // Failure exit: rewinds to the recorded start and returns null.
            c.c.Reset(s4);
            goto L___4;
        L___5:
            c.c.SyncParent();
            return CreatePlIterationValueExpr(tklpar, expr, tkrpar);
        L___4:
            return null;
        }
        #pragma warning restore 1591

    }

}
