/*
 * Recursive-descent parser rules for the load-script statements: field and filler definitions, the
 * DML LABEL statement and its insert, mark and ignore actions, and BEGIN DELETE MLOAD. Each rule
 * allocates a cursor over the token fragment it receives and matches keywords one token at a time
 * with MλMatch. Each sub-rule is parsed in a child fragment between Save and either Rollback or
 * Sync plus Commit. A successful rule builds its node through a Create* factory; a failed one
 * resets its cursor to its start index and returns null. Optional parts and alternatives are
 * tracked with bits in local_clause_index variables, and a failure retries once from a restored
 * position without that part. MLDmlLabel calls MLDmlLabelDoInsert and MLDmlLabelMarkIgnore,
 * MLDmlLabelAction picks between those two, and MLDmlLabelMarkIgnore uses MLDmlLabelMissing.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using System.Linq;
using R = Zenletia.Matchine.Runtime;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Rule: MLFieldStatement = STARTPOS DataType .
        /// Defines a field in a Load script to import data from file
        /// </summary>
        /// <returns>
        /// return type: TdsMLFieldStatement
        /// variable: tdsmlfieldstatement
        /// </returns>
        TdsMLFieldStatement MLFieldStatement(in R::Collections.Fragment<Token> s)
        {
            // The cursor is allocated from the incoming fragment; match_0 keeps its root index so
            // a failure can put the cursor back where this rule began.
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            int match_0 = 0;

            // Each sub-result has two variables: the raw return, which is tested with MλIsFail,
            // and a copy made only after the sub-rule is committed, which is the one handed to the
            // factory.
            TdsStartPosition tdsstartposition_0 = default(TdsStartPosition);
            TdsStartPosition tdsstartposition_1 = default(TdsStartPosition);
            SqlDataType sqldatatype_0 = default(SqlDataType);
            SqlDataType sqldatatype_2 = default(SqlDataType);

            // When MλAlloc yields no cursor, the whole body is skipped and control falls to the
            // failure labels below.
            if (s.MλAlloc(ref cur))
            {
                match_0 = cur.c.RootIndex;
                // Save marks the current position, and the child fragment lets StartPosition parse
                // from it. On failure Rollback drops that mark. On success Sync and Commit move
                // this cursor past the tokens the child consumed.
                cur.c.Save();
                R::Collections.Fragment<Token> fragment_7 = cur.c.CreateFragment();
                tdsstartposition_0 = StartPosition(fragment_7);
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsstartposition_0) == true)
                {
                    cur.c.Rollback();
                    goto LblFail_0;
                }
                cur.c.Sync();
                cur.c.Commit();
                tdsstartposition_1 = tdsstartposition_0;
                // DataType takes this rule's own cursor by reference instead of a child fragment,
                // so it advances the cursor directly and needs no Save/Commit pair around it.
                sqldatatype_0 = DataType(ref cur.c);
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqldatatype_0) == false)
                {
                    sqldatatype_2 = sqldatatype_0;
                    goto LblSuccess;
                }
            }
            LblFail_0:;
            // Resetting to match_0 undoes any tokens consumed here, so a caller can try another
            // rule starting at the same token.
            cur.c.Reset(match_0);
            goto LblFail;
            // Success path: the cursor is synced with its parent fragment before the node is built
            // from the committed start position and data type.
            LblSuccess:
            cur.c.SyncParent();
            return CreateMLFieldStatement(tdsstartposition_1, sqldatatype_2);
            LblFail:;
            return null;
        } //MLFieldStatement


        /// <summary>
        /// Rule: MLDmlLabel = DML LABEL Identifier MLDmlLabelDoInsert? MLDmlLabelMarkIgnore? .
        /// Deprecated. Defines a script to execute against a table, inserting lines for
        /// missing records or updating them
        /// </summary>
        /// <returns>
        /// return type: ITdsScriptTopLevelStatement
        /// variable: itdsscripttoplevelstatement
        /// </returns>
        protected ITdsScriptTopLevelStatement MLDmlLabel(in R::Collections.Fragment<Token> s, Token point)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            // Bit flags for the two optional parts: bit 2 is set once the DoInsert part has been
            // given up, and bit 1 once the MarkIgnore part has been given up. A set bit stops a
            // second retry of the same part.
            int local_clause_index_15 = 0;
            int match_0 = 0;

            Token token_2 = default(Token);
            Token token_4 = default(Token);
            Token token_6 = default(Token);
            Token token_8 = default(Token);
            TdsMLDmlLabelDoInsert tdsmldmllabeldoinsert_10 = default(TdsMLDmlLabelDoInsert);
            TdsMLDmlLabelDoInsert tdsmldmllabeldoinsert_12 = default(TdsMLDmlLabelDoInsert);
            TdsMLDmlLabelMarkIgnore tdsmldmllabelmarkignore_14 = default(TdsMLDmlLabelMarkIgnore);
            TdsMLDmlLabelMarkIgnore tdsmldmllabelmarkignore_16 = default(TdsMLDmlLabelMarkIgnore);
            // Snapshots taken before each optional attempt. Because the committed values are still
            // null at that point, restoring from these snapshots leaves the skipped part null.
            TdsMLDmlLabelMarkIgnore tdsmldmllabelmarkignore_18 = tdsmldmllabelmarkignore_16;
            TdsMLDmlLabelDoInsert tdsmldmllabeldoinsert_20 = tdsmldmllabeldoinsert_12;
            R::Collections.Fragment<Token> fLocalVar46 = default(R::Collections.Fragment<Token>);

            if (s.MλAlloc(ref cur) == false)
                goto LblFail_2;
            match_0 = cur.c.RootIndex;
            // Running out of tokens before DML or LABEL fails the rule immediately.
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            // When the current value is null, the ternary compares the constant with itself, so
            // the test passes; otherwise MλMatch decides. A miss is reported through MλFailed and
            // a hit through MλMatched before the token is kept.
            if ((cur.c.Value == null?!!(Tokens._DML == Tokens._DML): cur.c.Value.MλMatch(Tokens._DML, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_2 = cur.c.Value;
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            if ((cur.c.Value == null?!!(Tokens._LABEL == Tokens._LABEL): cur.c.Value.MλMatch(Tokens._LABEL, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_4 = cur.c.Value;
            // The label name is parsed by Identifier in a child fragment and is required; its
            // failure goes to LblFail_0, not to the optional backtracking.
            cur.c.Save();
            fLocalVar46 = cur.c.CreateFragment();
            token_6 = Identifier(fLocalVar46);
            if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(token_6) == true)
            {
                cur.c.Rollback();
                goto LblFail_0;
            }
            cur.c.Sync();
            cur.c.Commit();
            token_8 = token_6;
            // Start of the optional DoInsert part: the position is saved, bit 2 is cleared, and
            // the current value is snapshotted so a failed attempt can be undone.
            cur.c.Save();
            local_clause_index_15 &= ~2;
            tdsmldmllabeldoinsert_20 = tdsmldmllabeldoinsert_12;
            cur.c.Save();
            fLocalVar46 = cur.c.CreateFragment();
            // A failed DoInsert goes to LblFail_1, which restores the position and rejoins at
            // LblMatch_0 without it.
            tdsmldmllabeldoinsert_10 = MLDmlLabelDoInsert(fLocalVar46);
            if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmldmllabeldoinsert_10) == true)
            {
                cur.c.Rollback();
                goto LblFail_1;
            }
            cur.c.Sync();
            cur.c.Commit();
            tdsmldmllabeldoinsert_12 = tdsmldmllabeldoinsert_10;
            // LblMatch_0 is reached after DoInsert either committed or was skipped, so MarkIgnore
            // is always attempted next.
            LblMatch_0:;
            cur.c.Save();
            local_clause_index_15 &= ~1;
            tdsmldmllabelmarkignore_18 = tdsmldmllabelmarkignore_16;
            cur.c.Save();
            fLocalVar46 = cur.c.CreateFragment();
            tdsmldmllabelmarkignore_14 = MLDmlLabelMarkIgnore(fLocalVar46);
            // A committed MarkIgnore completes the statement.
            if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmldmllabelmarkignore_14) == false)
            {
                cur.c.Sync();
                cur.c.Commit();
                tdsmldmllabelmarkignore_16 = tdsmldmllabelmarkignore_14;
                goto LblSuccess;
            }
            cur.c.Rollback();
            // Starting FailJump block...
            LblFail_2:;
            // First failure of MarkIgnore: the bit is set, the cursor is restored to before the
            // attempt, and the rule still succeeds without it. For example, for DML LABEL t
            // followed by a token that neither action accepts, both actions end up null, and that
            // token is left for the caller.
            if ((local_clause_index_15 & 1) == 0)
            {
                local_clause_index_15 |= 1;
                cur.c.Restore();
                tdsmldmllabelmarkignore_16 = tdsmldmllabelmarkignore_18;
                goto LblSuccess;
            }
            cur.c.Rollback();
            LblFail_1:;
            // First failure of DoInsert: after restoring, control returns to LblMatch_0 rather
            // than to success. For DML LABEL t MARK ..., the DO test in MLDmlLabelDoInsert fails,
            // and MarkIgnore then parses from MARK.
            if ((local_clause_index_15 & 2) == 0)
            {
                local_clause_index_15 |= 2;
                cur.c.Restore();
                tdsmldmllabeldoinsert_12 = tdsmldmllabeldoinsert_20;
                goto LblMatch_0;
            }
            cur.c.Rollback();
            // Ending FailJump block...
            LblFail_0:;
            // Only the DML, LABEL or Identifier failures reach this point and make the rule return
            // null.
            cur.c.Reset(match_0);
            goto LblFail;
            LblSuccess:
            cur.c.SyncParent();
            // The point token is passed straight to the factory with the keyword tokens, the name
            // and whichever actions were parsed.
            return CreateMLDmlLabel(point, token_2, token_4, token_8, tdsmldmllabeldoinsert_12, tdsmldmllabelmarkignore_16);
            LblFail:;
            return null;
        } //MLDmlLabel


        /// <summary>
        /// Rule: MLDmlLabelAction = MLDmlLabelDoInsert | MLDmlLabelMarkIgnore .
        /// Deprecated. Used in an Script or Load to add to the MCS do...insert for mising
        /// 		rows/updateonexits or ignore
        /// </summary>
        /// <returns>
        /// return type: TdsMLDmlLabelAction
        /// variable: tdsmldmllabelaction
        /// </returns>
        protected TdsMLDmlLabelAction MLDmlLabelAction(in R::Collections.Fragment<Token> s)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            int match_0 = 0;

            // Ordered choice: the DoInsert alternative is tried first, and its node is returned as
            // the action without being wrapped.
            TdsMLDmlLabelDoInsert tdsmldmllabeldoinsert_0 = default(TdsMLDmlLabelDoInsert);
            TdsMLDmlLabelDoInsert tdsmldmllabeldoinsert_2 = default(TdsMLDmlLabelDoInsert);
            R::Collections.Fragment<Token> fLocalVar48 = default(R::Collections.Fragment<Token>);

            if (s.MλAlloc(ref cur))
            {
                match_0 = cur.c.RootIndex;
                cur.c.Save();
                fLocalVar48 = cur.c.CreateFragment();
                tdsmldmllabeldoinsert_0 = MLDmlLabelDoInsert(fLocalVar48);
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmldmllabeldoinsert_0) == true)
                {
                    cur.c.Rollback();
                    goto LblFail_0;
                }
                cur.c.Sync();
                cur.c.Commit();
                tdsmldmllabeldoinsert_2 = tdsmldmllabeldoinsert_0;
                goto LblSuccess_0;
                // These labels sit inside the if so that a DoInsert failure resets the cursor and
                // then jumps to the second alternative.
                LblFail_0:;
                cur.c.Reset(match_0);
                goto LblFail_1;

                LblSuccess_0:
                cur.c.SyncParent();
                return tdsmldmllabeldoinsert_2;
            } //if
            // Reset before the second alternative, so MarkIgnore starts on the same first token.
            // For MARK MISSING ROWS, DoInsert fails on MARK because it needs DO, and MarkIgnore
            // gets the whole input.
            cur.c.Reset(match_0);
            LblFail_1:;
            TdsMLDmlLabelMarkIgnore tdsmldmllabelmarkignore_4 = default(TdsMLDmlLabelMarkIgnore);
            TdsMLDmlLabelMarkIgnore tdsmldmllabelmarkignore_6 = default(TdsMLDmlLabelMarkIgnore);

            // A fresh cursor is allocated from the same fragment s for the second alternative.
            if (s.MλAlloc(ref cur))
            {
                match_0 = cur.c.RootIndex;
                cur.c.Save();
                fLocalVar48 = cur.c.CreateFragment();
                tdsmldmllabelmarkignore_4 = MLDmlLabelMarkIgnore(fLocalVar48);
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmldmllabelmarkignore_4) == true)
                {
                    cur.c.Rollback();
                    goto LblFail_2;
                }
                cur.c.Sync();
                cur.c.Commit();
                tdsmldmllabelmarkignore_6 = tdsmldmllabelmarkignore_4;
                goto LblSuccess_1;
                LblFail_2:;
                cur.c.Reset(match_0);
                goto LblFail_3;

                LblSuccess_1:
                cur.c.SyncParent();
                return tdsmldmllabelmarkignore_6;
            } //if
            cur.c.Reset(match_0);
            // Neither alternative matched, so null is returned.
            LblFail_3:;
            return null;
        } //MLDmlLabelAction


        /// <summary>
        /// Rule: MLDmlLabelDoInsert = DO INSERT FOR ( MISSING UPDATE )? ROWS .
        /// Used in an Script or Load to add to the MCS do...insert and/or update on exits
        /// </summary>
        /// <returns>
        /// return type: TdsMLDmlLabelDoInsert
        /// variable: tdsmldmllabeldoinsert
        /// </returns>
        protected TdsMLDmlLabelDoInsert MLDmlLabelDoInsert(in R::Collections.Fragment<Token> s)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            int match_0 = 0;

            Token token_2 = default(Token);
            Token token_4 = default(Token);
            Token token_6 = default(Token);
            Token token_8 = default(Token);
            Token token_10 = default(Token);
            Token token_12 = default(Token);
            // Bit 1 means the optional MISSING UPDATE group has been given up; once it is set, a
            // failure is final.
            int local_clause_index_14 = 0;
            // The never-taken conditional only declares a variable of an anonymous type, starting
            // as null. Its fields later keep the MISSING and UPDATE token values to restore when
            // the group is dropped.
            var local__T20T17 = false ? new { tkupdate = token_10, tkmissing = token_8 } : null;

            if (s.MλAlloc(ref cur) == false)
                goto LblFail_1;
            match_0 = cur.c.RootIndex;
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            if ((cur.c.Value == null?!!(Tokens._DO == Tokens._DO): cur.c.Value.MλMatch(Tokens._DO, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_2 = cur.c.Value;
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            if ((cur.c.Value == null?!!(Tokens._INSERT == Tokens._INSERT): cur.c.Value.MλMatch(Tokens._INSERT, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_4 = cur.c.Value;
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            if ((cur.c.Value == null?!!(Tokens._FOR == Tokens._FOR): cur.c.Value.MλMatch(Tokens._FOR, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_6 = cur.c.Value;
            // The saved position right after FOR is where the cursor returns when the optional
            // group is dropped.
            cur.c.Save();
            // With no token after FOR the group is marked as given up; the ROWS read at LblMatch_0
            // then finds no token either, so the rule fails.
            if (cur.c.MoveNext() == false)
            {
                local_clause_index_14 |= 1;
            }
            else
            {
                local_clause_index_14 &= ~1;
                // The snapshot is taken while token_8 and token_10 are still default, so restoring
                // it clears both tokens.
                local__T20T17 = new { tkupdate = token_10, tkmissing = token_8 };
                // MISSING and UPDATE must appear together; a miss on either one goes to LblFail_1.
                if ((cur.c.Value == null?!!(Tokens._MISSING == Tokens._MISSING): cur.c.Value.MλMatch(Tokens._MISSING, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_1;
                }
                MλMatched(cur.c.Value);
                token_8 = cur.c.Value;
                if (cur.c.MoveNext() == false)
                    goto LblFail_1;
                if ((cur.c.Value == null?!!(Tokens._UPDATE == Tokens._UPDATE): cur.c.Value.MλMatch(Tokens._UPDATE, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_1;
                }
                MλMatched(cur.c.Value);
                token_10 = cur.c.Value;
            }
            LblMatch_0:;
            // ROWS ends the rule; a missing or non-matching token falls into the backtracking
            // block below.
            if (cur.c.MoveNext() == true)
            {
                if ((cur.c.Value == null?!!(Tokens._ROWS == Tokens._ROWS): cur.c.Value.MλMatch(Tokens._ROWS, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                }
                else
                {
                    MλMatched(cur.c.Value);
                    token_12 = cur.c.Value;
                    goto LblSuccess;
                }
            }
            // Starting FailJump block...
            LblFail_1:;
            // First failure: the cursor is restored to after FOR, the group tokens are cleared,
            // and ROWS is tried again. For DO INSERT FOR ROWS, MISSING fails on ROWS, the retry
            // reads ROWS and succeeds with both group tokens null. DO INSERT FOR MISSING UPDATE
            // ROWS matches on the first pass.
            if ((local_clause_index_14 & 1) == 0)
            {
                cur.c.Restore();
                local_clause_index_14 |= 1;
                token_10 = local__T20T17.tkupdate;
                token_8 = local__T20T17.tkmissing;
                goto LblMatch_0;
            } //if
            // A second failure, or a failure after the group was already given up, rolls back and
            // resets, and the rule returns null.
            cur.c.Rollback();
            // Ending FailJump block...
            LblFail_0:;
            cur.c.Reset(match_0);
            goto LblFail;

            LblSuccess:
            cur.c.SyncParent();
            // When the group was skipped, token_8 and token_10 are null.
            return CreateMLDmlLabelDoInsert(token_2, token_4, token_6, token_8, token_10, token_12);
            LblFail:;
            return null;
        } //MLDmlLabelDoInsert


        /// <summary>
        /// Rule: MLDmlLabelMarkIgnore = ( MARK | IGNORE_ ) MLDmlLabelMissing? DmlDuplicate? ROWS .
        /// Used in an Script or Load to add to the MCS a set of MISSING or DUPLICATE
        /// 		and the action to execute.
        /// </summary>
        /// <returns>
        /// return type: TdsMLDmlLabelMarkIgnore
        /// variable: tdsmldmllabelmarkignore
        /// </returns>
        protected TdsMLDmlLabelMarkIgnore MLDmlLabelMarkIgnore(in R::Collections.Fragment<Token> s)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            // Bit flags: bit 4 means the IGNORE_ alternative has been tried, bit 2 means
            // MLDmlLabelMissing has been given up, and bit 1 means DmlDuplicate has been given up.
            int local_clause_index_17 = 0;
            int match_0 = 0;
            int match_1 = 0;

            Token token_2 = default(Token);
            TdsMLDmlLabelMissing tdsmldmllabelmissing_4 = default(TdsMLDmlLabelMissing);
            TdsMLDmlLabelMissing tdsmldmllabelmissing_6 = default(TdsMLDmlLabelMissing);
            R::Collections.Slice<Token> fLocalVar50 = default(R::Collections.Slice<Token>);
            TdsDmlDuplicate tdsdmlduplicate_8 = default(TdsDmlDuplicate);
            TdsDmlDuplicate tdsdmlduplicate_10 = default(TdsDmlDuplicate);
            Token token_12 = default(Token);
            TdsDmlDuplicate tdsdmlduplicate_14 = tdsdmlduplicate_10;
            TdsMLDmlLabelMissing tdsmldmllabelmissing_16 = tdsmldmllabelmissing_6;
            R::Collections.Fragment<Token> fLocalVar51 = default(R::Collections.Fragment<Token>);

            if (s.MλAlloc(ref cur) == false)
                goto LblFail_1;
            match_0 = cur.c.RootIndex;
            // Only one token is read for the leading keyword; LblFail_2 tests the same current
            // value against IGNORE_ without moving again.
            if (cur.c.MoveNext() == false)
                goto LblFail_3;
            // The position is saved and bit 4 cleared before the MARK test, so the keyword
            // alternative can still be tried once.
            cur.c.Save();
            local_clause_index_17 &= ~4;
            if ((cur.c.Value == null?!!(Tokens._MARK == Tokens._MARK): cur.c.Value.MλMatch(Tokens._MARK, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_2;
            }
            MλMatched(cur.c.Value);
            // LblMatch_0 is shared by the MARK and IGNORE_ branches, so token_2 keeps whichever
            // keyword matched.
            LblMatch_0:;
            token_2 = cur.c.Value;
            cur.c.Save();
            local_clause_index_17 &= ~2;
            // The snapshot is still null, so dropping the Missing part leaves it null.
            tdsmldmllabelmissing_16 = tdsmldmllabelmissing_6;
            cur.c.Save();
            fLocalVar51 = cur.c.CreateFragment();
            // The optional Missing part is parsed in a child fragment; its failure goes to
            // LblFail_0.
            tdsmldmllabelmissing_4 = MLDmlLabelMissing(fLocalVar51);
            if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmldmllabelmissing_4) == true)
            {
                cur.c.Rollback();
                goto LblFail_0;
            }
            cur.c.Sync();
            cur.c.Commit();
            tdsmldmllabelmissing_6 = tdsmldmllabelmissing_4;
            LblMatch_1:;
            // match_1 is one past the current root index and is the start passed to CreateSlice at
            // LblMatch_2.
            match_1 = cur.c.RootIndex + 1;
            cur.c.Save();
            local_clause_index_17 &= ~1;
            tdsdmlduplicate_14 = tdsdmlduplicate_10;
            cur.c.Save();
            fLocalVar51 = cur.c.CreateFragment();
            // The optional DmlDuplicate part is tried after Missing; its failure goes to
            // LblFail_1.
            tdsdmlduplicate_8 = DmlDuplicate(fLocalVar51);
            if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsdmlduplicate_8) == true)
            {
                cur.c.Rollback();
                goto LblFail_1;
            }
            cur.c.Sync();
            cur.c.Commit();
            tdsdmlduplicate_10 = tdsdmlduplicate_8;
            LblMatch_2:;
            cur.c.CreateSlice(match_1, ref fLocalVar50);
            // At least one of the two optional parts must be present. If both are null, ROWS is
            // not read and control backtracks. For MARK ROWS, Missing rejects ROWS because it
            // needs MISSING, so the rule fails unless DmlDuplicate returns a node.
            if ((tdsmldmllabelmissing_6 != null || tdsdmlduplicate_10 != null) == true)
            {
                if (cur.c.MoveNext() == true)
                {
                    if ((cur.c.Value == null?!!(Tokens._ROWS == Tokens._ROWS): cur.c.Value.MλMatch(Tokens._ROWS, this, default(R::Matcher.RObjectType))) == false)
                    {
                        MλFailed(cur.c.Value);
                    }
                    else
                    {
                        MλMatched(cur.c.Value);
                        token_12 = cur.c.Value;
                        goto LblSuccess;
                    }
                }
            }
            LblFail_1:;
            // First backtrack: the Duplicate part is dropped, the cursor is restored, and the ROWS
            // check is repeated with only Missing. This covers input where Duplicate consumed
            // tokens but ROWS did not follow.
            if ((local_clause_index_17 & 1) == 0)
            {
                local_clause_index_17 |= 1;
                cur.c.Restore();
                tdsdmlduplicate_10 = tdsdmlduplicate_14;
                goto LblMatch_2;
            }
            cur.c.Rollback();
            LblFail_0:;
            // Next, the Missing part is dropped and control returns to LblMatch_1, where bit 1 is
            // cleared again, so Duplicate gets a fresh attempt without a Missing part before it.
            if ((local_clause_index_17 & 2) == 0)
            {
                local_clause_index_17 |= 2;
                cur.c.Restore();
                tdsmldmllabelmissing_6 = tdsmldmllabelmissing_16;
                goto LblMatch_1;
            }
            // Both optional parts are exhausted, so the cursor is rolled back and restored before
            // the keyword alternative is checked.
            cur.c.Rollback();
            cur.c.Restore();
            LblFail_2:;
            // The IGNORE_ test runs once. When MARK had already matched, bit 4 is still clear, so
            // this test also runs after the optional parts are exhausted, before the rule gives
            // up.
            if ((local_clause_index_17 & 4) == 0)
            {
                local_clause_index_17 |= 4;
                if ((cur.c.Value == null?!!(Tokens._IGNORE_ == Tokens._IGNORE_): cur.c.Value.MλMatch(Tokens._IGNORE_, this, default(R::Matcher.RObjectType))) == true)
                {
                    MλMatched(cur.c.Value);
                    goto LblMatch_0;
                }
                MλFailed(cur.c.Value);
            }
            cur.c.Rollback();
            LblFail_3:;
            // Every path that ends here resets the cursor to its start, and the rule returns null.
            cur.c.Reset(match_0);
            goto LblFail;

            LblSuccess:
            cur.c.SyncParent();
            // token_12 is the ROWS token; either optional node may be null, but not both.
            return CreateMLDmlLabelMarkIgnore(token_2, tdsmldmllabelmissing_6, tdsdmlduplicate_10, token_12);
            LblFail:;
            return null;
        } //MLDmlLabelMarkIgnore


        /// <summary>
        /// Rule: MLDmlLabelMissing = MISSING ( UPDATE | DELETE )? .
        /// Deprecated.
        /// 		Used in an MCS to define the action with MISSING record is found. Delete or update.
        /// </summary>
        /// <returns>
        /// return type: TdsMLDmlLabelMissing
        /// variable: tdsmldmllabelmissing
        /// </returns>
        protected TdsMLDmlLabelMissing MLDmlLabelMissing(in R::Collections.Fragment<Token> s)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            // Bit flags: bit 2 means the optional UPDATE/DELETE word has been given up, and bit 1
            // means the DELETE alternative has been tested.
            int local_clause_index_21 = 0;
            int match_0 = 0;

            Token token_2 = default(Token);
            Token token_4 = default(Token);
            // token_6 is the null snapshot that is restored into token_4 when the optional word is
            // dropped.
            Token token_6 = token_4;

            if (s.MλAlloc(ref cur) == false)
                goto LblFail_2;
            match_0 = cur.c.RootIndex;
            if (cur.c.MoveNext() == false)
                goto LblFail_0;
            if ((cur.c.Value == null?!!(Tokens._MISSING == Tokens._MISSING): cur.c.Value.MλMatch(Tokens._MISSING, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_0;
            }
            MλMatched(cur.c.Value);
            token_2 = cur.c.Value;
            // The position saved after MISSING is where the cursor returns if no action word
            // follows.
            cur.c.Save();
            // At the end of input after MISSING, the rule succeeds with only the MISSING token.
            if (cur.c.MoveNext() == false)
            {
                cur.c.Restore();
                local_clause_index_21 |= 2;
                goto LblMatch_2;
            }
            local_clause_index_21 &= ~2;
            token_6 = token_4;
            local_clause_index_21 &= ~1;
            // UPDATE is tested first; DELETE is tested at LblFail_1 against the same current
            // token.
            if ((cur.c.Value == null?!!(Tokens._UPDATE == Tokens._UPDATE): cur.c.Value.MλMatch(Tokens._UPDATE, this, default(R::Matcher.RObjectType))) == false)
            {
                MλFailed(cur.c.Value);
                goto LblFail_1;
            }
            MλMatched(cur.c.Value);
            // LblMatch_0 is shared by both action words, so token_4 holds UPDATE or DELETE.
            LblMatch_0:;
            token_4 = cur.c.Value;
            goto LblMatch_2;
            LblFail_1:;
            if ((local_clause_index_21 & 1) == 0)
            {
                local_clause_index_21 |= 1;
                if ((cur.c.Value == null?!!(Tokens._DELETE == Tokens._DELETE): cur.c.Value.MλMatch(Tokens._DELETE, this, default(R::Matcher.RObjectType))) == true)
                {
                    MλMatched(cur.c.Value);
                    goto LblMatch_0;
                }
                MλFailed(cur.c.Value);
            }
            // When the next token is neither action word, the cursor is restored after MISSING and
            // the rule still succeeds. Once MISSING matches, every path ends in success. For
            // MISSING ROWS, token_4 is null and ROWS is left for MLDmlLabelMarkIgnore.
            if ((local_clause_index_21 & 2) == 0)
            {
                local_clause_index_21 |= 2;
                cur.c.Restore();
                token_4 = token_6;
                goto LblMatch_2;
            }
            cur.c.Rollback();
            LblFail_0:;
            cur.c.Reset(match_0);
            goto LblFail;

            LblFail_2:;
            if ((local_clause_index_21 & 2) == 0)
            {
                cur.c.Restore();
                goto LblFail_1;
            }
            cur.c.Rollback();
            goto LblFail_0;

            LblMatch_2:;
            cur.c.SyncParent();
            // token_4 is null when no action word followed MISSING.
            return CreateMLDmlLabelMissing(token_2, token_4);
            LblFail:;
            return null;
        } //MLDmlLabelMissing


        /// <summary>
        /// Rule: MLBeginDeleteMLoad = BEGIN DELETE MLOAD TABLES TableName MLBeginOption? .
        /// Part of Multiload syntax indicating the Delete Label.
        /// </summary>
        /// <returns>
        /// return type: TdsMLBeginDeleteMLoad
        /// variable: tdsmlbegindeletemload
        /// </returns>
        protected TdsMLBeginDeleteMLoad MLBeginDeleteMLoad(in R::Collections.Fragment<Token> s, Token point)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            // Bit 1 means the optional MLBeginOption has been given up.
            int local_clause_index_22 = 0;
            int match_0 = 0;

            Token token_2 = default(Token);
            Token token_4 = default(Token);
            Token token_6 = default(Token);
            Token token_8 = default(Token);
            TdsTableName tdstablename_10 = default(TdsTableName);
            TdsTableName tdstablename_12 = default(TdsTableName);
            TdsMLBeginOption tdsmlbeginoption_14 = default(TdsMLBeginOption);
            TdsMLBeginOption tdsmlbeginoption_16 = default(TdsMLBeginOption);
            TdsMLBeginOption tdsmlbeginoption_18 = tdsmlbeginoption_16;
            R::Collections.Fragment<Token> fLocalVar52 = default(R::Collections.Fragment<Token>);

            if (s.MλAlloc(ref cur))
            {
                match_0 = cur.c.RootIndex;
                // BEGIN, DELETE, MLOAD and TABLES must appear in this order; any miss or end of
                // input goes to LblFail_0.
                if (cur.c.MoveNext() == false)
                    goto LblFail_0;
                if ((cur.c.Value == null?!!(Tokens._BEGIN == Tokens._BEGIN): cur.c.Value.MλMatch(Tokens._BEGIN, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_0;
                }
                MλMatched(cur.c.Value);
                token_2 = cur.c.Value;
                if (cur.c.MoveNext() == false)
                    goto LblFail_0;
                if ((cur.c.Value == null?!!(Tokens._DELETE == Tokens._DELETE): cur.c.Value.MλMatch(Tokens._DELETE, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_0;
                }
                MλMatched(cur.c.Value);
                token_4 = cur.c.Value;
                if (cur.c.MoveNext() == false)
                    goto LblFail_0;
                if ((cur.c.Value == null?!!(Tokens._MLOAD == Tokens._MLOAD): cur.c.Value.MλMatch(Tokens._MLOAD, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_0;
                }
                MλMatched(cur.c.Value);
                token_6 = cur.c.Value;
                if (cur.c.MoveNext() == false)
                    goto LblFail_0;
                if ((cur.c.Value == null?!!(Tokens._TABLES == Tokens._TABLES): cur.c.Value.MλMatch(Tokens._TABLES, this, default(R::Matcher.RObjectType))) == false)
                {
                    MλFailed(cur.c.Value);
                    goto LblFail_0;
                }
                MλMatched(cur.c.Value);
                token_8 = cur.c.Value;
                cur.c.Save();
                fLocalVar52 = cur.c.CreateFragment();
                // The table name is required and is parsed in a child fragment, like the other
                // sub-rules.
                tdstablename_10 = TableName(fLocalVar52);
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdstablename_10) == true)
                {
                    cur.c.Rollback();
                    goto LblFail_0;
                }
                cur.c.Sync();
                cur.c.Commit();
                tdstablename_12 = tdstablename_10;
                // Save, clear bit 1 and snapshot before the optional begin option, so a failed
                // attempt can be undone.
                cur.c.Save();
                local_clause_index_22 &= ~1;
                tdsmlbeginoption_18 = tdsmlbeginoption_16;
                cur.c.Save();
                fLocalVar52 = cur.c.CreateFragment();
                tdsmlbeginoption_14 = MLBeginOption(fLocalVar52);
                // A failed option is not a failed rule: control leaves the if and reaches the
                // backtracking block below.
                if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsmlbeginoption_14) == true)
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    tdsmlbeginoption_16 = tdsmlbeginoption_14;
                    goto LblSuccess;
                }
            } //if
            // Starting FailJump block...
            if ((local_clause_index_22 & 1) == 0)
            {
                // First failure of the option: the cursor is restored to before it, the option
                // becomes null, and the statement succeeds with the table name alone.
                local_clause_index_22 |= 1;
                cur.c.Restore();
                tdsmlbeginoption_16 = tdsmlbeginoption_18;
                goto LblSuccess;
            }
            cur.c.Rollback();
            // Ending FailJump block...
            LblFail_0:;
            // Only failures before or inside TableName reach this reset and return null.
            cur.c.Reset(match_0);
            goto LblFail;

            LblSuccess:
            cur.c.SyncParent();
            // The point token and all four keyword tokens go to the factory with the table name
            // and the option, which may be null.
            return CreateMLBeginDeleteMLoad(point, token_2, token_4, token_6, token_8, tdstablename_12, tdsmlbeginoption_16);
            LblFail:;
            return null;
        } //MLBeginDeleteMLoad


        /// <summary>
        /// Rule: MLFiller = FILLER StringLiteral STARTPOS DataType .
        /// Defines a field in a Load script that will be ignored
        /// </summary>
        /// <returns>
        /// return type: TdsMLFiller
        /// variable: tdsmlfiller
        /// </returns>
        protected TdsMLFiller MLFiller(in R::Collections.Fragment<Token> s, Token point)
        {
            R::CursorForFragment<Token> cur = default(R::CursorForFragment<Token>);
            int match_0 = 0;

            Token token_2 = default(Token);
            Token token_4 = default(Token);
            Token token_6 = default(Token);
            TdsStartPosition tdsstartposition_8 = default(TdsStartPosition);
            TdsStartPosition tdsstartposition_10 = default(TdsStartPosition);
            SqlDataType sqldatatype_12 = default(SqlDataType);
            SqlDataType sqldatatype_14 = default(SqlDataType);
            R::Collections.Fragment<Token> fLocalVar54 = default(R::Collections.Fragment<Token>);

            if (s.MλAlloc(ref cur))
            {
                match_0 = cur.c.RootIndex;
                // If there is no first token, the if is skipped and the rule fails at LblFail_0.
                if (cur.c.MoveNext())
                {
                    if ((cur.c.Value == null?!!(Tokens._FILLER == Tokens._FILLER): cur.c.Value.MλMatch(Tokens._FILLER, this, default(R::Matcher.RObjectType))) == false)
                    {
                        MλFailed(cur.c.Value);
                        goto LblFail_0;
                    }
                    MλMatched(cur.c.Value);
                    token_2 = cur.c.Value;
                    cur.c.Save();
                    fLocalVar54 = cur.c.CreateFragment();
                    // StringLiteral returns the literal as a Token; a failure sentinel rolls back
                    // and fails the rule.
                    token_4 = StringLiteral(fLocalVar54);
                    if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(token_4) == true)
                    {
                        cur.c.Rollback();
                        goto LblFail_0;
                    }
                    cur.c.Sync();
                    cur.c.Commit();
                    token_6 = token_4;
                    cur.c.Save();
                    fLocalVar54 = cur.c.CreateFragment();
                    // The start position is required and parsed like the literal.
                    tdsstartposition_8 = StartPosition(fLocalVar54);
                    if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdsstartposition_8) == true)
                    {
                        cur.c.Rollback();
                        goto LblFail_0;
                    }
                    cur.c.Sync();
                    cur.c.Commit();
                    tdsstartposition_10 = tdsstartposition_8;
                    // As in MLFieldStatement, DataType works on this cursor by reference.
                    sqldatatype_12 = DataType(ref cur.c);
                    if (R::FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqldatatype_12) == false)
                    {
                        sqldatatype_14 = sqldatatype_12;
                        goto LblSuccess;
                    }
                } //if
            } //if
            // Every failure, including a missing token, resets the cursor and returns null
            // directly.
            LblFail_0:;
            cur.c.Reset(match_0);
            return null;

            LblSuccess:
            cur.c.SyncParent();
            // The shared filler node is built first from the point, the FILLER token, the literal,
            // the start position and the data type, and is then wrapped by CreateMLFiller.
            return CreateMLFiller(CreateCommonFiller(point, token_2, token_6, tdsstartposition_10, sqldatatype_14));
        } //MLFiller
    } //TdsParser
} //Miberia.T12Data.Script.Parser
