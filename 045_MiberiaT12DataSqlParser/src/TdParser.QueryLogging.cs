/*
 * Parses query-logging limit conditions and ON scopes by backtracking descent over token
 * fragments. Each rule allocates a cursor on the caller's fragment and tries its alternatives in
 * order. When one fails, the cursor is reset to that alternative's start, and the rule returns
 * null once none match. Optional elements use a witness bit: the bit is cleared before the
 * attempt, and if the attempt fails, the bit is set, the cursor goes back to the saved position
 * and parsing continues without the element. QueryLoggingOn consumes ON and hands it to
 * QueryLoggingOnScope, and the limit-condition rule calls TdIOUnitsKeyword for its trailing unit
 * keyword; nodes come from Create methods that also receive the leading token the caller passed
 * in.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;

using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Parser
{
    partial class TdParser
    {
        /// <summary>
        /// Tries three forms in order (SQLTEXT with a number, SUMMARY with three integers,
        /// THRESHOLD with a number) and returns the first that matches, or null when none does. The
        /// and token is handed unchanged to whichever Create method builds the result. Example:
        /// SUMMARY = 10 , 20 , 30 fails the SQLTEXT keyword check on its first token, resets, and
        /// then matches the summary form.
        /// </summary>
        protected virtual TdQueryLoggingLimitCondition QueryLoggingLimitConditions(Token and, in Fragment<Token> s)
        {
            CursorForFragment<Token> streams = new();
            // One bit per optional element: 0x1 for the SQLTEXT number, 0x2 for the summary unit
            // keyword, 0x8 for the threshold number and 0x4 for the threshold unit keyword. A
            // clear bit means the skip path for that element has not been used yet.
            uint witness = 0;

            // Start of the current alternative; each failing branch resets the cursor here so the
            // next alternative begins at the same token.
            int index = -1;
            Token sqlTextToken = null;
            TdAssignNumber numSQLText = null;
            // The underscore copies keep each optional's value from before its attempt and are
            // restored when the element is skipped; they are still null at that point, so a
            // skipped element reaches the Create method as null.
            TdAssignNumber numSQLText_ = numSQLText;
            Token summaryToken = null;
            Token eqToken1 = null;
            Token intconToken = null;
            Token commaToken1 = null;
            Token intconToken1 = null;
            Token commaToken2 = null;
            Token intconToken2 = null;
            TdIOUnitsKeyword unitsKeyword = null;
            TdIOUnitsKeyword unitsKeyword_ = unitsKeyword;
            Token thresholdToken = null;
            TdAssignNumber numThreshold = null;
            TdAssignNumber numThreshold_ = numThreshold;
            TdIOUnitsKeyword unitsKeyword1 = null;
            TdIOUnitsKeyword unitsKeyword1_ = unitsKeyword1;

            // QueryLoggingLimitSQLText ::= TOK_SQLTEXT AssignNumber
            if (s.MλAlloc(ref streams))
            {
                index = streams.c.RootIndex;

                // TOK_IDENTIFIER SQLTEXT ;
                if (!streams.c.MoveNext())
                    goto L0;
                // A null current token counts as a mismatch through the ?? false.
                if (!(streams.c.Value?.MλMatch(Tokens._SQLTEXT, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L0;
                }
                MλMatched(streams.c.Value);
                sqlTextToken = streams.c.Value;

                // The first Save marks where to return if the number is skipped; the second, after
                // bit 0x1 is cleared, brackets the AssignNumber attempt, which Rollback or Sync
                // and Commit then close.
                streams.c.Save();
                witness &= 0xFFFFFFFE; // ~(0x00000001)
                numSQLText_ = numSQLText;
                streams.c.Save();
                Fragment<Token> QueryLoggingLimitSQLText_ = streams.c.CreateFragment();
                numSQLText = AssignNumber(in QueryLoggingLimitSQLText_);
                // A failed number does not fail the branch: control falls to the witness check
                // below, which restores the cursor and continues with numSQLText null, so SQLTEXT
                // alone is accepted.
                if (numSQLText.MλIsFail())
                    streams.c.Rollback();
                else
                {
                    streams.c.Sync();
                    streams.c.Commit();
                    goto L1;
                }
            }
            // Reached after AssignNumber fails; the bit is still clear, so it is set and the
            // number is skipped instead of failing the form.
            if (0 == (witness & 0x00000001)) // vs. 1
            {
                witness |= 0x00000001;
                streams.c.Restore();
                numSQLText = numSQLText_;
                goto L1;
            }
            else
            {
                streams.c.Rollback();
            }
            // The SQLTEXT keyword itself did not match: rewind to the branch start and try the
            // summary form.
            L0:
            streams.c.Reset(index);
            goto L2;
            L1:
            streams.c.SyncParent();
            return CreateLoggingLimitSqlText(and, sqlTextToken, numSQLText);
            L2:

            // QueryLoggingLimitSummary ::= TOK_SUMMARY TOK_EQ TOK_INTCON TOK_COMMA TOK_INTCON TOK_COMMA TOK_INTCON (TdIOUnitsKeyword)?
            if (s.MλAlloc(ref streams))
            {
                index = streams.c.RootIndex;

                // TOK_IDENTIFIER SUMMARY ;
                if (!streams.c.MoveNext())
                    goto L3;
                if (!(streams.c.Value?.MλMatch(Tokens._SUMMARY, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                summaryToken = streams.c.Value;

                // TOK_EQ@1;
                if (!streams.c.MoveNext())
                    goto L3;
                // EQ, INTCON and COMMA come from the shared ANSI token set, while SUMMARY, SQLTEXT
                // and THRESHOLD come from the unqualified Tokens.
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                eqToken1 = streams.c.Value;

                // TOK_INTCON@2;
                if (!streams.c.MoveNext())
                    goto L3;
                // All three integers and both commas are mandatory; a missing or mismatched token
                // at any step jumps to L3 and abandons the summary form.
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                intconToken = streams.c.Value;

                // TOK_COMMA@3;
                if (!streams.c.MoveNext())
                    goto L3;
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                commaToken1 = streams.c.Value;

                // TOK_INTCON@4;
                if (!streams.c.MoveNext())
                    goto L3;
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                intconToken1 = streams.c.Value;

                // TOK_COMMA@5;
                if (!streams.c.MoveNext())
                    goto L3;
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                commaToken2 = streams.c.Value;

                // TOK_INTCON@6;
                if (!streams.c.MoveNext())
                    goto L3;
                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L3;
                }
                MλMatched(streams.c.Value);
                intconToken2 = streams.c.Value;

                // The trailing unit keyword is optional and handled like the SQLTEXT number, using
                // bit 0x2: if TdIOUnitsKeyword fails, the cursor returns to just after the third
                // integer and unitsKeyword stays null.
                streams.c.Save();
                witness &= 0xFFFFFFFD; // ~(0x00000002)
                unitsKeyword_ = unitsKeyword;
                streams.c.Save();
                Fragment<Token> UnitsKeyword_ = streams.c.CreateFragment();
                // The method TdIOUnitsKeyword shares its name with its result type; this call
                // parses the optional unit keyword.
                unitsKeyword = TdIOUnitsKeyword(in UnitsKeyword_);
                if (unitsKeyword.MλIsFail())
                    streams.c.Rollback();
                else
                {
                    streams.c.Sync();
                    streams.c.Commit();
                    goto L4;
                }
            }
            if (0 == (witness & 0x00000002)) // vs. 1
            {
                witness |= 0x00000002;
                streams.c.Restore();
                unitsKeyword = unitsKeyword_;
                goto L4;
            }
            else
            {
                streams.c.Rollback();
            }
            L3:
            streams.c.Reset(index);
            goto L5;
            L4:
            streams.c.SyncParent();
            // Example: SUMMARY = 10 , 20 , 30 ELAPSEDSEC passes all seven matched tokens plus the
            // units node to the factory; without the keyword, the last argument is null.
            return CreateLoggingLimitSummary(and, summaryToken, eqToken1, intconToken, commaToken1, intconToken1, commaToken2, intconToken2, unitsKeyword);
            L5:

            // QueryLoggingLimitThreshold ::= TOK_THRESHOLD AssignNumber TdIOUnitsKeyword?
            if (!s.MλAlloc(ref streams))
                goto L11;
            index = streams.c.RootIndex;

            // TOK_IDENTIFIER THRESHOLD ;
            if (!streams.c.MoveNext())
                goto L6;
            if (!(streams.c.Value?.MλMatch(Tokens._THRESHOLD, this) ?? false))
            {
                MλFailed(streams.c.Value);
                goto L6;
            }
            MλMatched(streams.c.Value);
            thresholdToken = streams.c.Value;

            // Bit 0x8 guards the number; bit 0x4 guards the unit keyword that follows.
            streams.c.Save();
            witness &= 0xFFFFFFF7; // ~(0x00000008)
            numThreshold_ = numThreshold;
            streams.c.Save();
            Fragment<Token> QueryLoggingLimitThreshold_ = streams.c.CreateFragment();
            numThreshold = AssignNumber(in QueryLoggingLimitThreshold_);
            if (numThreshold.MλIsFail())
            {
                // A failed number goes to L7, which skips it and jumps back to L8 to try the unit
                // keyword from the restored position.
                streams.c.Rollback();
                goto L7;
            }
            streams.c.Sync();
            streams.c.Commit();

            // Shared by the path where the number matched and the path where it was skipped.
            L8:
            streams.c.Save();
            witness &= 0xFFFFFFFB; // ~(0x00000004)
            unitsKeyword1_ = unitsKeyword1;
            streams.c.Save();
            Fragment<Token> UnitsKeyword1_ = streams.c.CreateFragment();
            unitsKeyword1 = TdIOUnitsKeyword(in UnitsKeyword1_);
            if (unitsKeyword1.MλIsFail())
                streams.c.Rollback();
            else
            {
                streams.c.Sync();
                streams.c.Commit();
                goto L9;
            }
            L11:
            if (0 == (witness & 0x00000004)) // vs. 1
            {
                witness |= 0x00000004;
                streams.c.Restore();
                unitsKeyword1 = unitsKeyword1_;
                goto L9;
            }
            else
            {
                streams.c.Rollback();
            }
            L7:
            if (0 == (witness & 0x00000008)) // vs. 1
            {
                witness |= 0x00000008;
                streams.c.Restore();
                numThreshold = numThreshold_;
                goto L8;
            }
            else
            {
                streams.c.Rollback();
            }
            // A missing THRESHOLD keyword lands here; after the reset, all three forms have failed
            // and the method returns null.
            L6:
            streams.c.Reset(index);
            goto L10;
            L9:
            streams.c.SyncParent();
            return CreateLoggingLimitThreshold(and, thresholdToken, numThreshold, unitsKeyword1);
            L10:
            return null;
        }


        // TdIOUnitsKeyword ::= (TdIOUnitsKeyword)(TOK_CPUTIME | TOK_CPUTIMENORM | TOK_ELAPSEDSEC | TOK_ELAPSEDTIME | TOK_IOCOUNT)
        protected virtual TdIOUnitsKeyword TdIOUnitsKeyword(in Fragment<Token> s)
        {
            // Matches one token against five unit keywords, CPUTIME first and then the others in
            // the order shown, and builds a node from the token that matches. If no token remains
            // or none matches, it resets and returns null.
            CursorForFragment<Token> streams = new();
            uint witness = 0;

            int index = 0;
            Token Token = null;

            if (!s.MλAlloc(ref streams))
                goto L3;
            index = streams.c.RootIndex;

            if (!streams.c.MoveNext())
                goto L2;
            // All four bits are cleared so each fallback keyword from L1 onward is tried at most
            // once.
            streams.c.Save();
            witness &= 0xFFFFFFF7; // ~(0x00000008)
            witness &= 0xFFFFFFFB; // ~(0x00000004)
            witness &= 0xFFFFFFFD; // ~(0x00000002)
            witness &= 0xFFFFFFFE; // ~(0x00000001)

            // TOK_CPUTIME@0
            if (!(streams.c.Value?.MλMatch(Tokens._CPUTIME, this) ?? false))
            {
                MλFailed(streams.c.Value);
                goto L1;
            }
            MλMatched(streams.c.Value);

            // Every successful match, whether CPUTIME or a fallback, converges here to record the
            // current token.
            L0:
            Token = streams.c.Value;
            goto L4;

            L1:
            // TOK_CPUTIMENORM@1
            if (0 == (witness & 0x00000001)) // vs. 1
            {
                witness |= 0x00000001;
                if (streams.c.Value?.MλMatch(Tokens._CPUTIMENORM, this) ?? false)
                {
                    MλMatched(streams.c.Value);
                    goto L0;
                }
                MλFailed(streams.c.Value);
            }
            // TOK_ELAPSEDSEC@2
            if (0 == (witness & 0x00000002)) // vs. 1
            {
                witness |= 0x00000002;
                if (streams.c.Value?.MλMatch(Tokens._ELAPSEDSEC, this) ?? false)
                {
                    MλMatched(streams.c.Value);
                    goto L0;
                }
                MλFailed(streams.c.Value);
            }
            // TOK_ELAPSEDTIME@3
            if (0 == (witness & 0x00000004)) // vs. 1
            {
                witness |= 0x00000004;
                if (streams.c.Value?.MλMatch(Tokens._ELAPSEDTIME, this) ?? false)
                {
                    MλMatched(streams.c.Value);
                    goto L0;
                }
                MλFailed(streams.c.Value);
            }
            // TOK_IOCOUNT@4
            if (0 == (witness & 0x00000008)) // vs. 1
            {
                witness |= 0x00000008;
                if (streams.c.Value?.MλMatch(Tokens._IOCOUNT, this) ?? false)
                {
                    MλMatched(streams.c.Value);
                    goto L0;
                }
                MλFailed(streams.c.Value);
            }
            // None of the five matched: roll back the Save taken after MoveNext and rewind to the
            // start.
            streams.c.Rollback();

            L2:
            streams.c.Reset(index);
            goto L5;
            L3:
            streams.c.Restore();
            goto L1;
            L4:
            streams.c.SyncParent();
            return CreateTdIOUnitsKeyword(Token);
            L5:
            return null;
        }

        /// <summary>
        /// Requires an ON token followed by a scope; the scope parser receives ON, builds the whole
        /// result node, and that node is returned unchanged. If either part fails, the cursor
        /// resets and null is returned.
        /// </summary>
        protected virtual TdQueryLoggingOn QueryLoggingOn(in Fragment<Token> s)
        {
            CursorForFragment<Token> streams = new();

            int index = 0;
            Token on = null;
            TdQueryLoggingOn queryLoggingOnTarget = null;

            // ON :> QueryLoggingOnScope;
            if (s.MλAlloc(ref streams))
            {
                index = streams.c.RootIndex;

                if (!streams.c.MoveNext())
                    goto L0;

                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L0;
                }
                MλMatched(streams.c.Value);
                on = streams.c.Value;

                // Only one Save here, because the scope is mandatory: a failure rolls back and
                // fails the whole rule with no skip path.
                streams.c.Save();

                Fragment<Token> QueryLoggingOnScope_ = streams.c.CreateFragment();
                queryLoggingOnTarget = QueryLoggingOnScope(on, in QueryLoggingOnScope_);

                if (queryLoggingOnTarget.MλIsFail())
                {
                    streams.c.Rollback();
                    goto L0;
                }
                streams.c.Sync();
                streams.c.Commit();
                goto L1;
            }
            L0:
            streams.c.Reset(index);
            goto L2;

            L1:
            streams.c.SyncParent();
            return queryLoggingOnTarget;
            L2:

            return null;
        }


        /// <summary>
        /// Tries four scope forms in order and returns the first match: APPLNAME = with literal
        /// values, a comma list of two or more names, ALL with an optional account part, and a
        /// single name with an optional account part. A lone name fails the list form, which needs
        /// at least two, and can then be taken by the last form.
        /// </summary>
        protected virtual TdQueryLoggingOn QueryLoggingOnScope(Token on, in Fragment<Token> s)
        {
            CursorForFragment<Token> streams = new();
            // Distinct bits per optional element: 0x1 for the literal, 0x2 for the literal
            // sequence, 0x4 for the account part after ALL, and 0x8 for the account part after a
            // name.
            uint witness = 0;

            // index marks the APPLNAME branch start; index_ is reassigned as the reset point of
            // each later branch.
            int index = 0;
            int index_ = 0;
            Token applNameToken = null;
            Token eqToken = null;
            SqlLiteralExpr applNameCondition = null;
            SqlLiteralExpr applNameCondition_ = applNameCondition;
            Slice<Token> conditionTokens = default;
            TdExpressionSequence applNameConditionSequence = null;
            TdExpressionSequence applNameConditionSequence_ = applNameConditionSequence;
            IList<SqlName> names = null;
            IList<Token> commaTokens = null;
            Token allToken = null;
            TdQueryLoggingOnAllUserAccount accountScope = null;
            TdQueryLoggingOnAllUserAccount accountScope_ = accountScope;
            SqlName databaseName = null;
            TdQueryLoggingOnAllUserAccount accountScope1 = null;
            TdQueryLoggingOnAllUserAccount accountScope1_ = accountScope1;

            // TdQueryLoggingOnScope :> APPLNAME '=' LiteralExpression? LiteralExpressionSequence? **;
            if (!s.MλAlloc(ref streams))
                goto L14;
            index = streams.c.RootIndex;

            if (!streams.c.MoveNext())
                goto L0;

            if (!(streams.c.Value?.MλMatch(Tokens._APPLNAME, this) ?? false))
            {
                MλFailed(streams.c.Value);
                goto L0;
            }
            MλMatched(streams.c.Value);
            applNameToken = streams.c.Value;

            if (!streams.c.MoveNext())
                goto L0;

            if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) ?? false))
            {
                MλFailed(streams.c.Value);
                goto L0;
            }
            MλMatched(streams.c.Value);
            eqToken = streams.c.Value;

            streams.c.Save();
            witness &= 0xFFFFFFFE; // (~0x00000001)
            applNameCondition_ = applNameCondition;
            streams.c.Save();
            Fragment<Token> QueryLoggingOnScopeExpression_ = streams.c.CreateFragment();
            // The literal is optional: a failed parse goes to L1, which skips it.
            var applNameExpr = LiteralExpression(ref QueryLoggingOnScopeExpression_);
            if (applNameExpr.MλIsFail())
            {
                streams.c.Rollback();
                goto L1;
            }
            streams.c.Sync();
            streams.c.Commit();
            // A parse that succeeds without producing a SqlLiteralExpr is treated like a missing
            // literal and takes the same skip path at L1.
            if (applNameExpr is not SqlLiteralExpr casted)
                goto L1;
            applNameCondition = casted;

            L2:
            index_ = streams.c.RootIndex + 1;
            streams.c.Save();
            witness &= 0xFFFFFFFD; // (~0x00000002)
            applNameConditionSequence_ = applNameConditionSequence;
            streams.c.Save();
            Fragment<Token> QueryLoggingOnScopeExpressionSequence_ = streams.c.CreateFragment();
            // The sequence is optional too; on failure, the witness check at L14 sets 0x2 and
            // continues with it null.
            applNameConditionSequence = LiteralExpressionSequence(in QueryLoggingOnScopeExpressionSequence_);
            if (applNameConditionSequence.MλIsFail())
                streams.c.Rollback();
            else
            {
                streams.c.Sync();
                streams.c.Commit();
                goto L3;
            }
            L14:
            if (0 == (witness & 0x00000002)) // vs. 1
            {
                witness |= 0x00000002;
                streams.c.Restore();
                applNameConditionSequence = applNameConditionSequence_;
                goto L3;
            }
            else
            {
                streams.c.Rollback();
            }
            L1:
            if (0 == (witness & 0x00000001)) // vs. 1
            {
                witness |= 0x00000001;
                streams.c.Restore();
                applNameCondition = applNameCondition_;
                goto L2;
            }
            else
            {
                streams.c.Rollback();
            }
            L0:
            streams.c.Reset(index);
            goto L4;
            L3:
            streams.c.CreateSlice(index_, ref conditionTokens);

            // At least one of the two values must be present. If both were skipped, the jump to
            // L14 finds 0x2 already set and rolls back, then L1 finds 0x1 set and rolls back,
            // ending at L0, which resets and moves on to the name-list form.
            if (applNameCondition == null && applNameConditionSequence == null)
            {
                goto L14;
            }

            streams.c.SyncParent();
            return CreateQueryLoggingApplName(on, applNameToken, eqToken, applNameCondition, applNameConditionSequence);
            L4:


            // TdQueryLoggingOnScope :> Name (',' Name)+ **;
            if (s.MλAlloc(ref streams))
            {
                index_ = streams.c.RootIndex;
                streams.c.Save();
                Fragment<Token> TdQueryLoggingOnScope_ = streams.c.CreateFragment();
                // Seq parses Name items separated by COMMA into names and commaTokens; the bounds
                // 2 and int.MaxValue match the grammar's at least two names, so a lone name fails
                // here.
                var seqCheck = base.Seq<SqlName, TdParser>(this, ref TdQueryLoggingOnScope_, (TdParser p, Fragment<Token> s2) => p.Name(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commaTokens, false, 2, int.MaxValue);
                if (seqCheck.MλIsFail())
                {
                    streams.c.Rollback();
                    goto L5;
                }
                streams.c.Sync();
                streams.c.Commit();
                // The result is checked twice: a fail value rolls back, and a completed result
                // other than true still abandons the branch after Commit.
                if (!seqCheck.GetValueOrDefault())
                    goto L5;

                streams.c.SyncParent();
                return CreateQueryLoggingOnUserOrDatabase(on, names, commaTokens);
            }
            L5:
            streams.c.Reset(index_);

            // TdQueryLoggingOnScope :> ALL (TdQueryLoggingOnAllUserAccount)? **;
            if (s.MλAlloc(ref streams))
            {
                // ALL form; a missing ALL token resets to this start and falls through to the
                // single-name form.
                index_ = streams.c.RootIndex;

                if (!streams.c.MoveNext())
                    goto L6;

                if (!(streams.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this) ?? false))
                {
                    MλFailed(streams.c.Value);
                    goto L6;
                }
                MλMatched(streams.c.Value);
                allToken = streams.c.Value;

                streams.c.Save();
                witness &= 0xFFFFFFFB; // (~0x00000004)
                accountScope_ = accountScope;
                streams.c.Save();
                Fragment<Token> TdQueryLoggingOnScope_1 = streams.c.CreateFragment();
                accountScope = QueryLoggingOnAllUserAccount(in TdQueryLoggingOnScope_1);
                // The account part is optional: on failure, bit 0x4 is set, the cursor returns to
                // the Save taken just after ALL, and accountScope stays null.
                if (accountScope.MλIsFail())
                    streams.c.Rollback();
                else
                {
                    streams.c.Sync();
                    streams.c.Commit();
                    goto L8;
                }
            }
            if (0 == (witness & 0x00000004)) // vs. 1
            {
                witness |= 0x00000004;
                streams.c.Restore();
                accountScope = accountScope_;
                goto L8;
            }
            else
            {
                streams.c.Rollback();
            }
            L6:
            streams.c.Reset(index_);
            goto L9;
            L8:
            {
                streams.c.SyncParent();
                // The ALL form passes allToken and a null name, while the single-name form below
                // passes a null token and the name, so each call fills exactly one of the two.
                return CreateQueryLoggingOnAllUser(on, allToken, null, accountScope);
            }
            L9:

            // TdQueryLoggingOnScope :> Name (TdQueryLoggingOnAllUserAccount)? **;
            if (s.MλAlloc(ref streams))
            {
                // Single-name form: a Name followed by an optional account part, guarded by bit
                // 0x8.
                index_ = streams.c.RootIndex;

                streams.c.Save();
                Fragment<Token> QueryLoggingOnScopeName_ = streams.c.CreateFragment();
                databaseName = Name(ref QueryLoggingOnScopeName_);
                // The name is mandatory here: failure rolls back and goes to L10 to reset.
                if (databaseName.MλIsFail())
                {
                    streams.c.Rollback();
                    goto L10;
                }
                streams.c.Sync();
                streams.c.Commit();

                streams.c.Save();
                witness &= 0xFFFFFFF7; // (~0x00000008)
                accountScope1_ = accountScope1;
                streams.c.Save();
                Fragment<Token> TdQueryLoggingOnScope_2 = streams.c.CreateFragment();
                accountScope1 = QueryLoggingOnAllUserAccount(in TdQueryLoggingOnScope_2);
                // As in the ALL form, a failed account part is skipped and accountScope1 stays
                // null.
                if (accountScope1.MλIsFail())
                    streams.c.Rollback();
                else
                {
                    streams.c.Sync();
                    streams.c.Commit();
                    goto L12;
                }
            }
            if (0 == (witness & 0x00000008)) // vs. 1
            {
                witness |= 0x00000008;
                streams.c.Restore();
                accountScope1 = accountScope1_;
                goto L12;
            }
            else
            {
                streams.c.Rollback();
            }
            L10:
            streams.c.Reset(index_);
            goto L13;

            L12:
            streams.c.SyncParent();
            return CreateQueryLoggingOnAllUser(on, null, databaseName, accountScope1);
            L13:

            return null;
        }

        
    }
}
