/*
 * Parses a logging statement of the form BEGIN LOGGING [DENIALS] [WITH TEXT] ON [frequency] [FOR
 * CONSTRAINT name] operations [by-users clause] [ON access objects] from a token fragment, and
 * passes the captured tokens and sub-results to CreateBeginLogging. BeginLogging drives the
 * statement and hands each clause to a helper rule (LoggingFrecuency, ForConstraint, Operations,
 * plus ByUsers and OnLogAccessObjects), which parses a fragment created at the current cursor
 * position. Each rule shown gets its own cursor from MλAlloc and remembers the starting RootIndex.
 * On failure a rule resets to that index and returns null, which callers check with MλIsFail.
 * Optional clauses are handled by backtracking. While tokens remain, each optional clause is first
 * tried as present. If a later step fails, the parser restores the cursor and retries with the
 * most recent optional choice left out, then works back to earlier choices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Returns the built statement, or null when no combination of optional clauses lets the
        /// required tokens and Operations match. Worked case for BEGIN LOGGING ON ALL: DENIALS and
        /// WITH fail against ON and are dropped, and ON matches. The frequency and constraint rules
        /// fail on ALL and are dropped, and Operations takes ALL. The two trailing clauses fail at
        /// the end of input and are dropped, and the statement is built.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.ISqlTopLevelStatement BeginLogging(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            // Cursor over the input fragment. Its c member gives the current token in Value plus
            // the position operations used below.
            CursorForFragment<Token> seq = default;
            // One bit per optional clause: bit 5 DENIALS, bit 4 WITH TEXT, bit 3 frequency, bit 2
            // FOR CONSTRAINT, bit 1 the ByUsers clause, bit 0 the access-object list. A set bit
            // means the clause is now treated as omitted. A second failure behind that clause then
            // backtracks further out instead of retrying the same choice forever.
            uint fail_label = 0;
            // Starting cursor position, used by the shared failure exit to put the cursor back.
            int offset = 0;
            Token BEGIN_95 = default;
            Token LOGGING_96 = default;
            Token DENIALS_97 = default;
            Token WITH_99 = default;
            Token TEXT_100 = default;
            Token ON_101 = default;
            Ast.TdLoggingFrecuency fr = default;
            Ast.TdLoggingFrecuency _fr_prev_2;
            Ast.TdForConstraint co = default;
            Ast.TdForConstraint _co_prev_3;
            Ast.TdOperations ops = default;
            Ast.TdByUsers us = default;
            Ast.TdByUsers _us_prev_5;
            Ast.TdOnLogAccessObjects la = default;
            Ast.TdOnLogAccessObjects _la_prev_6;
            // The _prev_ copies hold each optional value as it was before its attempt. A skipped
            // clause is put back to that value (the default here) before parsing resumes past it.
            _la_prev_6 = la;
            _us_prev_5 = us;
            _co_prev_3 = co;
            _fr_prev_2 = fr;
            Token _denials_prev_7 = DENIALS_97;
            Token _with_prev_8 = default, _text_prev_8 = default;
            // If MλAlloc cannot fill seq, nothing is parsed and control drops straight to the
            // reset and the null return.
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*BEGIN*/)
                    goto LABEL_0;
                // A null token or a mismatch is reported through MλFailed. BEGIN and LOGGING are
                // required, so failing either one abandons the statement with no backtracking.
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEGIN, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleBeginStatement matched=BEGIN ");
                this.MλMatched(seq.c.Value);
                BEGIN_95 = seq.c.Value;
                if (!seq.c.MoveNext() /*LOGGING*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Tokens._LOGGING, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleBeginStatement matched=LOGGING ");
                this.MλMatched(seq.c.Value);
                LOGGING_96 = seq.c.Value;
                // Marks the position before the optional DENIALS, so the LABEL_12 handler can
                // Restore to it and go on as if the keyword were absent.
                seq.c.Save();
                if (!seq.c.MoveNext() /*DENIALS*/)
                {
                    // With no token left, DENIALS is marked omitted at once and parsing continues
                    // at WITH.
                    fail_label |= 1 << 5;
                }
                else
                {
                    // Clearing the bit records that DENIALS is being tried as present, which
                    // leaves exactly one fallback: trying without it.
                    fail_label &= ~(1U << 5);
                    _denials_prev_7 = DENIALS_97;
                    if (seq.c.Value is null || !seq.c.Value.MλMatch(Tokens._DENIALS, this, default(RObjectType)))
                    {
                        this.MλFailed(seq.c.Value);
                        // A different token here does not fail the statement. LABEL_12 retries
                        // from the saved position without DENIALS.
                        goto LABEL_12;
                    }
                    Debug.WriteLine(" rule=simpleBeginStatement matched=DENIALS ");
                    this.MλMatched(seq.c.Value);
                    DENIALS_97 = seq.c.Value;
                }
            LABEL_1:;
                seq.c.Save();
                if (!seq.c.MoveNext() /*WITH*/)
                {
                    fail_label |= 1 << 4;
                }
                else
                {
                    fail_label &= ~(1U << 4);
                    // WITH and TEXT are optional as a pair, so both are captured before the
                    // attempt and LABEL_11 restores both together.
                    _with_prev_8 = WITH_99;
                    _text_prev_8 = TEXT_100;
                    if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                    {
                        this.MλFailed(seq.c.Value);
                        goto LABEL_11;
                    }
                    Debug.WriteLine(" rule=simpleBeginStatement matched=WITH ");
                    this.MλMatched(seq.c.Value);
                    WITH_99 = seq.c.Value;
                    // WITH followed by anything other than TEXT drops the whole pair through
                    // LABEL_11 instead of failing the statement.
                    if (!seq.c.MoveNext() /*TEXT*/)
                        goto LABEL_11;
                    if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEXT, this, default(RObjectType)))
                    {
                        this.MλFailed(seq.c.Value);
                        goto LABEL_11;
                    }
                    Debug.WriteLine(" rule=simpleBeginStatement matched=TEXT ");
                    this.MλMatched(seq.c.Value);
                    TEXT_100 = seq.c.Value;
                }
            LABEL_2:;
                // ON is required. A failure here goes back through LABEL_11 and then LABEL_12, so
                // the earlier optional words are retried as absent before the statement is given
                // up.
                if (!seq.c.MoveNext() /*ON*/)
                    goto LABEL_11;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_11;
                }
                Debug.WriteLine(" rule=simpleBeginStatement matched=ON ");
                this.MλMatched(seq.c.Value);
                ON_101 = seq.c.Value;
                seq.c.Save();
                // Clearing bit 3 here, bit 2 at LABEL_3 and bit 1 after Operations re-arms the
                // inner choices whenever an outer choice changes. Every later optional clause is
                // therefore tried as present again under the new prefix.
                fail_label &= ~(1U << 3);
                _fr_prev_2 = fr;
                seq.c.Save();
                // Each sub-rule gets a fragment that starts at the cursor. A failed result is
                // rolled back to the Save just above. On success, Sync and Commit keep the
                // position the sub-rule reached.
                var temp_5_6 = seq.c.CreateFragment();
                fr = this.LoggingFrecuency(temp_5_6);
                // A failed frequency goes to LABEL_10, which drops the clause and moves on to FOR
                // CONSTRAINT.
                if (fr.MλIsFail())
                {
                    Debug.WriteLine(" invoke alternative <LoggingFrecuency> *failed* pos=" + seq.c.RootIndex);
                    seq.c.Rollback();
                    goto LABEL_10;
                }
                seq.c.Sync();
                seq.c.Commit();
            LABEL_3:;
                seq.c.Save();
                fail_label &= ~(1U << 2);
                _co_prev_3 = co;
                seq.c.Save();
                var temp_5_5 = seq.c.CreateFragment();
                co = this.ForConstraint(temp_5_5);
                // A failed constraint goes to LABEL_9, which drops it and continues with
                // Operations.
                if (co.MλIsFail())
                {
                    Debug.WriteLine(" invoke alternative <ForConstraint> *failed* pos=" + seq.c.RootIndex);
                    seq.c.Rollback();
                    goto LABEL_9;
                }
                seq.c.Sync();
                seq.c.Commit();
            LABEL_4:;
                seq.c.Save();
                var temp_5_4 = seq.c.CreateFragment();
                ops = this.Operations(temp_5_4);
                // Operations is not optional and has no bit. Its failure jumps to LABEL_9, so the
                // parse retries first without FOR CONSTRAINT and then, through LABEL_10, without
                // the frequency, before giving up.
                if (ops.MλIsFail())
                {
                    Debug.WriteLine(" invoke alternative <Operations> *failed* pos=" + seq.c.RootIndex);
                    seq.c.Rollback();
                    goto LABEL_9;
                }
                seq.c.Sync();
                seq.c.Commit();
                seq.c.Save();
                fail_label &= ~(1U << 1);
                _us_prev_5 = us;
                seq.c.Save();
                var temp_5_3 = seq.c.CreateFragment();
                us = this.ByUsers(temp_5_3);
                // A failed ByUsers result goes to LABEL_8, which drops the clause and continues
                // with the access-object list.
                if (us.MλIsFail())
                {
                    Debug.WriteLine(" invoke alternative <ByUsers> *failed* pos=" + seq.c.RootIndex);
                    seq.c.Rollback();
                    goto LABEL_8;
                }
                seq.c.Sync();
                seq.c.Commit();
            LABEL_5:;
                seq.c.Save();
                fail_label &= ~(1U << 0);
                _la_prev_6 = la;
                seq.c.Save();
                var temp_4_3 = seq.c.CreateFragment();
                la = this.OnLogAccessObjects(temp_4_3);
                // A failed access-object list goes to LABEL_7, which drops it and builds the
                // statement without it.
                if (la.MλIsFail())
                {
                    Debug.WriteLine(" invoke alternative <OnLogAccessObjects> *failed* pos=" + seq.c.RootIndex);
                    seq.c.Rollback();
                    goto LABEL_7;
                }
                seq.c.Sync();
                seq.c.Commit();
            LABEL_6:;
                // SyncParent passes the final position up to the caller's cursor. Every successful
                // exit of the rules shown does this, and no failure path does.
                seq.c.SyncParent();
                // Omitted clauses reach CreateBeginLogging as the values restored from their
                // _prev_ copies.
                return CreateBeginLogging(BEGIN_95, LOGGING_96, DENIALS_97, WITH_99, TEXT_100, ON_101, fr, co, ops, us, la);
            // The failure handlers run from the innermost optional clause outward. If a handler's
            // bit is clear, it marks the clause omitted, restores the cursor to that clause's
            // Save, resets its value, and jumps to the step after the clause. If the bit is
            // already set, it rolls back and falls through to the next outer handler.
            LABEL_7:;
                if ((fail_label & (1U << 0)) == 0)
                {
                    fail_label |= 1 << 0;
                    seq.c.Restore();
                    la = _la_prev_6;
                    goto LABEL_6;
                }
                seq.c.Rollback();
            LABEL_8:;
                if ((fail_label & (1U << 1)) == 0)
                {
                    fail_label |= 1 << 1;
                    seq.c.Restore();
                    us = _us_prev_5;
                    goto LABEL_5;
                }
                seq.c.Rollback();
            LABEL_9:;
                // A failure from Operations onward lands here while the constraint is still tried
                // as present; once dropped, Operations is attempted again from the restored
                // position.
                if ((fail_label & (1U << 2)) == 0)
                {
                    fail_label |= 1 << 2;
                    seq.c.Restore();
                    co = _co_prev_3;
                    goto LABEL_4;
                }
                seq.c.Rollback();
            LABEL_10:;
                // Dropping the frequency returns to LABEL_3, where bit 2 is cleared again, so FOR
                // CONSTRAINT is tried afresh under the new prefix.
                if ((fail_label & (1U << 3)) == 0)
                {
                    fail_label |= 1 << 3;
                    seq.c.Restore();
                    fr = _fr_prev_2;
                    goto LABEL_3;
                }
                seq.c.Rollback();
            LABEL_11:;
                if ((fail_label & (1U << 4)) == 0)
                {
                    // Unlike the inner handlers, this one restores before setting its bit. Both
                    // WITH and TEXT are reset, because a partial WITH may have been captured.
                    seq.c.Restore();
                    fail_label |= 1 << 4;
                    TEXT_100 = _text_prev_8;
                    WITH_99 = _with_prev_8;
                    goto LABEL_2;
                }
                seq.c.Rollback();
            LABEL_12:;
                if ((fail_label & (1U << 5)) == 0)
                {
                    seq.c.Restore();
                    fail_label |= 1 << 5;
                    DENIALS_97 = _denials_prev_7;
                    goto LABEL_1;
                }
                // All six optional choices are exhausted, so the save is rolled back and control
                // falls into the shared failure exit.
                seq.c.Rollback();
            }
        // Resets the cursor to the starting offset, leaving the tokens unconsumed for the caller,
        // and signals failure with null.
        LABEL_0:
            seq.c.Reset(offset);
            return null;
        }
        /// <summary>
        /// Tries four alternatives in order on a freshly allocated cursor after each Reset: FIRST
        /// AND LAST, LAST, EACH, FIRST. The first one that matches wins. The three-token form has
        /// to come before plain FIRST, or FIRST alone would match and leave AND LAST unconsumed.
        /// </summary>
        private Ast.TdLoggingFrecuency LoggingFrecuency(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> seq = default;
            int offset = 0;
            Token FIRST_102 = default;
            Token AND_103 = default;
            Token LAST_104 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*FIRST*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=FIRST ");
                this.MλMatched(seq.c.Value);
                FIRST_102 = seq.c.Value;
                // A FIRST not followed by AND LAST fails only this alternative. LABEL_0 resets the
                // cursor, and the final alternative later matches the lone FIRST.
                if (!seq.c.MoveNext() /*AND*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AND, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=AND ");
                this.MλMatched(seq.c.Value);
                AND_103 = seq.c.Value;
                if (!seq.c.MoveNext() /*LAST*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LAST, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=LAST ");
                this.MλMatched(seq.c.Value);
                LAST_104 = seq.c.Value;
                seq.c.SyncParent();
                return CreateLoggingFrecuencyFirstAndLast(FIRST_102, AND_103, LAST_104);
            }
        LABEL_0:
            seq.c.Reset(offset);
            // Each alternative keeps its own token local, so a partial match in an earlier
            // alternative never leaks into a later result.
            Token LAST_105 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*LAST*/)
                    goto LABEL_1;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LAST, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_1;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=LAST ");
                this.MλMatched(seq.c.Value);
                LAST_105 = seq.c.Value;
                seq.c.SyncParent();
                return CreateLoggingFrecuencyLast(LAST_105);
            }
        LABEL_1:
            seq.c.Reset(offset);
            Token EACH_106 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*EACH*/)
                    goto LABEL_2;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EACH, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_2;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=EACH ");
                this.MλMatched(seq.c.Value);
                EACH_106 = seq.c.Value;
                seq.c.SyncParent();
                return CreateLoggingFrecuencyEach(EACH_106);
            }
        LABEL_2:
            seq.c.Reset(offset);
            Token FIRST_107 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*FIRST*/)
                    goto LABEL_3;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_3;
                }
                Debug.WriteLine(" rule=simpleLoggingFrecuency matched=FIRST ");
                this.MλMatched(seq.c.Value);
                FIRST_107 = seq.c.Value;
                seq.c.SyncParent();
                return CreateLoggingFrecuencyFirst(FIRST_107);
            }
        LABEL_3:
            seq.c.Reset(offset);
            // None of the four alternatives matched, so the rule returns null with the cursor
            // reset. BeginLogging then treats the frequency as omitted.
            return null;
        }
        /// <summary>
        /// Matches FOR CONSTRAINT followed by a Name. All three parts are required, so a Name
        /// failure rolls back and fails the whole rule rather than giving a constraint without a
        /// name.
        /// </summary>
        private Ast.TdForConstraint ForConstraint(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> seq = default;
            int offset = 0;
            Token FOR_108 = default;
            Token CONSTRAINT_109 = default;
            Miberia.AnsiSql.AST.SqlName name = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*FOR*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleForConstraint matched=FOR ");
                this.MλMatched(seq.c.Value);
                FOR_108 = seq.c.Value;
                if (!seq.c.MoveNext() /*CONSTRAINT*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=simpleForConstraint matched=CONSTRAINT ");
                this.MλMatched(seq.c.Value);
                CONSTRAINT_109 = seq.c.Value;
                {
                    seq.c.Save();
                    var temp_5_3 = seq.c.CreateFragment();
                    // Name takes its fragment by ref, unlike the other sub-rules called here,
                    // which take it by in.
                    name = this.Name(ref temp_5_3);
                    if (name.MλIsFail())
                    {
                        Debug.WriteLine(" invoke alternative <Name> *failed* pos=" + seq.c.RootIndex);
                        seq.c.Rollback();
                        goto LABEL_0;
                    }
                    seq.c.Sync();
                    seq.c.Commit();
                    goto LABEL_0_3;
                }
                ;
            LABEL_0_3:;
                seq.c.SyncParent();
                // The result is built only after Name succeeds, so name is never the default when
                // CreateForConstraint runs.
                return CreateForConstraint(FOR_108, CONSTRAINT_109, name);
            }
        LABEL_0:
            seq.c.Reset(offset);
            return null;
        }
        /// <summary>
        /// Tries three ordered alternatives: the single keyword ALL, the single keyword GRANT, or a
        /// comma-separated list parsed element by element with Grant. A null return makes
        /// BeginLogging backtrack over its FOR CONSTRAINT and frequency choices.
        /// </summary>
        private Ast.TdOperations Operations(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> seq = default;
            int offset = 0;
            Token ALL_110 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*ALL*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=AllOperations matched=ALL ");
                this.MλMatched(seq.c.Value);
                ALL_110 = seq.c.Value;
                seq.c.SyncParent();
                return CreateAllOperations(ALL_110);
            }
        LABEL_0:
            seq.c.Reset(offset);
            Token GRANT_111 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*GRANT*/)
                    goto LABEL_1;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._GRANT, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_1;
                }
                Debug.WriteLine(" rule=GrantOperation matched=GRANT ");
                this.MλMatched(seq.c.Value);
                GRANT_111 = seq.c.Value;
                seq.c.SyncParent();
                return CreateGrantOperation(GRANT_111);
            }
        LABEL_1:
            seq.c.Reset(offset);
            IList<Miberia.AnsiSql.AST.ISqlGrant> select_112 = default;
            IList<Token> _comma_113 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                seq.c.Save();
                var temp_5_1 = seq.c.CreateFragment();
                // base.Seq uses Grant for each element and splits on COMMA tokens. The parsed
                // elements are collected into select_112 and the separators into _comma_113, and
                // both lists are passed to CreateOperationsList.
                var temp_1_10 = base.Seq(this, ref temp_5_1, new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.ISqlGrant, TdParser>((p, s2) => p.Grant(ref s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref select_112, ref _comma_113, false, 1, int.MaxValue);
                // The Seq result is checked with the static nullable MatcherOps.MλIsFail instead
                // of an instance call.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(temp_1_10))
                {
                    seq.c.Sync();
                    seq.c.Commit();
                    seq.c.SyncParent();
                    return CreateOperationsList(select_112, _comma_113);
                }
                Debug.WriteLine(" invoke alternative <Grant> *failed* pos=" + seq.c.RootIndex);
                seq.c.Rollback();
            }
            // Reached both when the list fails and when MλAlloc fails. In either case the cursor
            // is reset and null is returned.
            seq.c.Reset(offset);
            return null;
        }
        /// <summary>
        /// Matches ON followed by a comma-separated list of LogAccessObject entries, which are
        /// collected together with their separators. In BeginLogging this clause is optional, so a
        /// null here only makes the caller drop it.
        /// </summary>
        private Ast.TdOnLogAccessObjects OnLogAccessObjects(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> seq = default;
            int offset = 0;
            Token ON_114 = default;
            IList<Ast.TdLogAccessObject> select_logAccessObject_115 = default;
            IList<Token> _comma_116 = default;
            if (s.MλAlloc(ref seq))
            {
                offset = seq.c.RootIndex;
                if (!seq.c.MoveNext() /*ON*/)
                    goto LABEL_0;
                if (seq.c.Value is null || !seq.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
                {
                    this.MλFailed(seq.c.Value);
                    goto LABEL_0;
                }
                Debug.WriteLine(" rule=OnLogAccessObjects matched=ON ");
                this.MλMatched(seq.c.Value);
                ON_114 = seq.c.Value;
                seq.c.Save();
                var temp_5_2 = seq.c.CreateFragment();
                // The same Seq pattern as the Operations list, with LogAccessObject parsing each
                // element and COMMA separating them.
                var temp_1_9 = base.Seq(this, ref temp_5_2, new BaseParser.SequenceElementParser<Ast.TdLogAccessObject, TdParser>((p, s2) => p.LogAccessObject(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref select_logAccessObject_115, ref _comma_116, false, 1, int.MaxValue);
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(temp_1_9))
                {
                    seq.c.Sync();
                    seq.c.Commit();
                    seq.c.SyncParent();
                    return CreateOnLogAccessObjects(ON_114, select_logAccessObject_115, _comma_116);
                }
                Debug.WriteLine(" invoke alternative <LogAccessObject> *failed* pos=" + seq.c.RootIndex);
                seq.c.Rollback();
            }
        // Shared exit for a missing or mismatched ON, a failed list, or a failed MλAlloc: the
        // cursor is reset and null is returned.
        LABEL_0:
            seq.c.Reset(offset);
            return null;
        }
    }
}
