/*
 * Recursive-descent rules for the script's common import, apply, logoff, using-parameter and
 * table-name constructs. Each takes a token Fragment and returns an AST node built by a Create
 * factory, or null when the input doesn't match. Every rule allocates a cursor over its fragment
 * and records the root index. Sub-rules run on fresh fragments created at the current position,
 * and their result is kept only after Sync and Commit, while a failed attempt is undone with
 * Rollback. Optional and alternative pieces use Save and Restore plus bits in a local MλState word
 * that record which fallbacks have already been taken. CommonImport drives the rest: it consumes
 * IMPORT, optional in-file and mod-or-hold-free clauses, one or more CommonImportPart choices and
 * trailing CommonImportApply clauses.
 */
namespace Miberia.T12Data.Script.Parser
{
    using System.Collections;
    using System.Collections.Generic;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Script.Ast;
    using SnowFlake.Common.Script.Ast;
    /// <summary>
    ///  Create new parser.
    /// </summary>
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>  <see cref="!:~/Script_grammar.txt:247"/>.
        /// <code>
        /// common_import_stmt::= ._COMMON_IMPORT / ._COMMON_APPLY   < u_apply > &apply:_APPLY
        ///                                                           < identifier > &in_file:identifier
        ///                                                           [._WHERE < m_condition > &condition:expression ]
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsCommonImportApply"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:APPLY, identifier, :WHERE</matching_keyword>
        /// </remarks>
        protected TdsCommonImportApply CommonImportApply(in Fragment<Token> s)
        {
            // Matches APPLY, an identifier and an optional WHERE expression. It returns null when
            // APPLY or the identifier is missing; otherwise it builds a node, with condition and
            // tkwhere left at their defaults when no complete WHERE clause follows.
            CursorForFragment<Token> cursorBlock = default;
            // The value-1 bit records that the optional-WHERE fallback has been taken, so the
            // restore path below runs at most once.
            uint MλState = 0U;
            int MλRoot = default;
            Token tkapply = default(Token);
            Token in_file = default(Token);
            Token tkwhere = default(Token);
            TdsExpr condition = default(TdsExpr);

            // local variables to rule list
            var MλTuple1 = new
            {
                condition = condition,
                tkwhere = tkwhere
            };
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                if (!cursorBlock.MoveNext())
                {
                    goto LABEL0;
                }

                // A null current token makes the ?? yield false, so it counts as a non-matching
                // token and the rule fails.
                if (!(cursorBlock.Value?.MλMatch(Tokens._APPLY, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursorBlock.Value);
                    goto LABEL0;
                }

                MλMatched(cursorBlock.Value);
                tkapply = cursorBlock.Value;
                // Save marks the position after APPLY; the identifier is parsed on a fresh
                // fragment from here, and Rollback on failure drops this mark before the rule
                // gives up.
                cursorBlock.Save();
                Fragment<Token> s1 = cursorBlock.CreateFragment();
                Token m1 = Identifier(in s1);
                if (FailTest.MatcherOps.MλIsFail(m1))
                {
                    cursorBlock.Rollback();
                    goto LABEL0;
                }

                // Sync and Commit accept the tokens the identifier consumed into this cursor; only
                // after that is the result stored.
                cursorBlock.Sync();
                cursorBlock.Commit();
                in_file = m1;
                cursorBlock.Save();
                // If the input ends right after the identifier, setting the bit skips the restore
                // path and the node is built without a WHERE clause.
                if (!cursorBlock.MoveNext())
                {
                    MλState |= 1U; // in case of zero or one, LACals are missing.
                    goto LABEL1;
                }

                // Clears the value-1 bit so the fallback below is still available if WHERE or its
                // expression fails.
                MλState &= 4294967294U; // 1111 1111 1111 1111 1111 1111 1111 1110
                // Snapshots condition and tkwhere before WHERE is tried; the fallback copies these
                // back, so a matched WHERE token without a valid expression doesn't reach the
                // node.
                MλTuple1 = new
                {
                    condition = condition,
                    tkwhere = tkwhere
                };
                if (!(cursorBlock.Value?.MλMatch(Tokens._WHERE, this, default(RObjectType)) ?? false))
                {
                    // Not a WHERE token: the failure is reported and control drops to the
                    // fallback, which rewinds to the mark after the identifier.
                    MλFailed(cursorBlock.Value);
                }
                else
                {
                    MλMatched(cursorBlock.Value);
                    tkwhere = cursorBlock.Value;
                    cursorBlock.Save();
                    s1 = cursorBlock.CreateFragment();
                    // The condition is parsed on a new fragment; Rollback on failure undoes only
                    // the expression attempt, and the fallback then also drops the WHERE token.
                    TdsExpr m2 = Expression(in s1);
                    if (FailTest.MatcherOps.MλIsFail(m2))
                    {
                        cursorBlock.Rollback();
                    }
                    else
                    {
                        cursorBlock.Sync();
                        cursorBlock.Commit();
                        condition = m2;
                        goto LABEL1;
                    }
                }
            }

            // there is zero or one - remmeber How to repead
            if ((MλState & 1U) == 0U)
            {
                // Example: "APPLY f WHERE" followed by something that isn't an expression matches
                // WHERE, fails the expression and lands here; Restore rewinds to after "f", and
                // the node is built with condition and tkwhere taken from the snapshot.
                cursorBlock.Restore();
                MλState |= 1U;
                condition = MλTuple1.condition;
                tkwhere = MλTuple1.tkwhere;
                goto LABEL1;
            }

            cursorBlock.Rollback();

            // and failed end.
        LABEL0:
            cursorBlock.Reset(MλRoot);
            // Reset rewinds to the root index recorded at entry before null is returned.
            goto LABEL2;

        LABEL1:;
            // SyncParent is called on every successful exit before the node is built; in_file is
            // passed to the factory as its label argument.
            cursorBlock.SyncParent();
            return CreateCommonImportApply(tkapply: tkapply,
                label: in_file,
                tkwhere: tkwhere,
                condition: condition);

        LABEL2:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:250"/>.
        /// <code>
        /// common_import_stmt::= ._COMMON_IMPORT  [ < m_common_import_in_file > &in_file:common_import_in_file ]
        ///                                           [ < m_common_import_in_mod_or_hold_free > &in_mod_or_hold_free:common_import_in_mod_or_hold_free ]
        ///                                            &parts:common_import_part+ 
        ///                                           [ &applies:common_import_apply+ ]
        ///               / ._COMMON_APPLY   < u_apply > &apply:_APPLY
        ///                                              < identifier > &in_file:identifier
        ///                                              [._WHERE < m_condition > &condition:expression ] 
        ///               
        /// </code></summary>
        /// <returns><see cref="TdsCommonImport"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:IMPORT</matching_keyword>
        /// </remarks>
        protected TdsCommonImport CommonImport(in Fragment<Token> s, Token point)
        {
            // Takes IMPORT, then an optional in-file clause, an optional mod-or-hold-free clause,
            // one or more parts and zero or more applies. Optional clauses are kept whenever they
            // match and are dropped only when no part can follow. The combinations are tried in
            // this order: both clauses, in-file only, mod only, neither. point is not read here
            // and is only passed on to CreateCommonImport.
            CursorForFragment<Token> cursorBlock = default;
            // Bit value 8 marks the in-file fallback as taken, 4 the mod-or-hold-free fallback, 2
            // that at least one part matched in the current pass, and 1 that at least one apply
            // matched.
            uint MλState = 0U;
            int MλRoot = default;
            Token tkimport = default;
            TdsCommonImportInFile in_file = default;
            TdsCommonImportInModOrHoldFree in_mod_or_hold_free = default;
            IList<TdsCommonImportPart> parts = null;
            IList<TdsCommonImportApply> applies = null;
            // Counts are refreshed after each successful binding and later passed to SetLength for
            // their lists.
            int MλAppliesLength = 0;
            int MλPartsLength = 0;

            // local variables to rule list
            TdsCommonImportInModOrHoldFree saved_in_mod_or_hold_free = in_mod_or_hold_free;
            // The saved_ copies hold each optional value as it was before its clause was tried, so
            // a fallback can put it back.
            TdsCommonImportInFile saved_in_file = in_file;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL2;
            }

            MλRoot = cursorBlock.RootIndex;
            // No token at all, or a first token other than IMPORT, fails the rule at once with no
            // fallback.
            if (!cursorBlock.MoveNext())
            {
                goto LABEL4;
            }

            if (!(cursorBlock.Value?.MλMatch(Tokens._IMPORT, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                goto LABEL4;
            }

            MλMatched(cursorBlock.Value);
            tkimport = cursorBlock.Value;
            cursorBlock.Save();
            // Clears the in-file fallback bit before the optional clause is tried.
            MλState &= 4294967287U; // 1111 1111 1111 1111 1111 1111 1111 0111
            saved_in_file = in_file;
            cursorBlock.Save();
            Fragment<Token> s1 = cursorBlock.CreateFragment();
            // If the in-file clause doesn't match, control jumps to LABEL3, which drops it and
            // continues with the mod-or-hold-free clause.
            TdsCommonImportInFile m1 = CommonImportInFile(in s1);
            if (FailTest.MatcherOps.MλIsFail(m1))
            {
                cursorBlock.Rollback();
                goto LABEL3;
            }

            cursorBlock.Sync();
            cursorBlock.Commit();
            in_file = m1;
        // Entry for the mod-or-hold-free clause on the first pass and again after the in-file
        // fallback; clearing bit 4 here lets the mod fallback run once more in that second pass.
        LABEL0:;
            cursorBlock.Save();
            MλState &= 4294967291U; // 1111 1111 1111 1111 1111 1111 1111 1011
            saved_in_mod_or_hold_free = in_mod_or_hold_free;
            cursorBlock.Save();
            s1 = cursorBlock.CreateFragment();
            // A failure jumps to LABEL2, which rewinds and goes on to the parts without this
            // clause.
            TdsCommonImportInModOrHoldFree m2 = CommonImportInModOrHoldFree(in s1);
            if (FailTest.MatcherOps.MλIsFail(m2))
            {
                cursorBlock.Rollback();
                goto LABEL2;
            }

            cursorBlock.Sync();
            cursorBlock.Commit();
            in_mod_or_hold_free = m2;

        LABEL1:;
            // Each pass over the parts clears bit 2 first, so a success counted in an earlier pass
            // can't carry over; parts starts null and is changed only through AddBinding, hence
            // the null check.
            MλState &= 4294967293U; // 1111 1111 1111 1111 1111 1111 1111 1101
            MλPartsLength = parts == null ? 0 : parts.Count;
            // Parts are matched one after another until CommonImportPart fails; that attempt's
            // Rollback returns to the mark taken just before it.
            while (true)
            {
                cursorBlock.Save();
                s1 = cursorBlock.CreateFragment();
                TdsCommonImportPart m3 = CommonImportPart(in s1);
                if (FailTest.MatcherOps.MλIsFail(m3))
                {
                    cursorBlock.Rollback();
                    break;
                }

                cursorBlock.Sync();
                cursorBlock.Commit();
                // AddBinding receives the list by ref, so it can be handed the still-null list on
                // the first part.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref parts, m3);
                MλState |= 2U;
                MλPartsLength = parts == null ? 0 : parts.Count;
            }

            // Example: when two parts match in a row, MλPartsLength ends at 2, bit 2 is set and
            // the applies are tried; when none match, bit 2 stays clear and control falls into the
            // fallbacks.
            if ((MλState & 2U) != 0U)
            {
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(parts, MλPartsLength);
                MλState &= 4294967294U; // 1111 1111 1111 1111 1111 1111 1111 1110
                MλAppliesLength = applies == null ? 0 : applies.Count;
                // Same loop pattern as the parts: each apply is parsed by CommonImportApply on a
                // fresh fragment and kept only after Commit.
                while (true)
                {
                    cursorBlock.Save();
                    s1 = cursorBlock.CreateFragment();
                    TdsCommonImportApply m4 = CommonImportApply(in s1);
                    if (FailTest.MatcherOps.MλIsFail(m4))
                    {
                        cursorBlock.Rollback();
                        break;
                    }

                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref applies, m4);
                    MλState |= 1U;
                    MλAppliesLength = applies == null ? 0 : applies.Count;
                }

                // The node is built once at least one part matched; the applies are optional.
                // Zero parts goes through the fallbacks below, and after the last fallback null
                // is returned.
                if ((MλState & 1U) != 0U)
                {
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(applies, MλAppliesLength);
                }
                goto LABEL5;
            }

        LABEL2:;
            // Reached when the mod-or-hold-free clause fails or no part matches. The first time
            // through, the input is rewound and matching resumes at the parts with that clause
            // dropped. The second time, control falls through to the in-file fallback.
            if ((MλState & 4U) == 0U)
            {
                MλState |= 4U;
                cursorBlock.Restore(); // we can refer the local arguments in the cache frame safetely that we would not update the local arguments.
                // Puts back the value saved before the clause was tried, so a clause matched in
                // this pass doesn't reach the node.
                in_mod_or_hold_free = saved_in_mod_or_hold_free;
                goto LABEL1;
            }

            // The mod-or-hold-free fallback has already been used and the parts still failed, so
            // the mark is dropped and the in-file fallback is tried next.
            cursorBlock.Rollback();

        LABEL3:;
            // Last fallback: with in-file dropped, control returns to LABEL0 for a fresh
            // mod-or-hold-free attempt followed by the parts. Once bit 8 is set, a further failure
            // reaches the reset and null return.
            if ((MλState & 8U) == 0U)
            {
                MλState |= 8U;
                cursorBlock.Restore(); // we can refer the local arguments in the cache frame safetely that we would not update the local arguments.
                in_file = saved_in_file;
                goto LABEL0;
            }

            cursorBlock.Rollback();

            // and failed end.
        LABEL4:;
            // Reset rewinds to the root index recorded at entry; every failure path of the rule
            // ends here.
            cursorBlock.Reset(MλRoot);
            goto LABEL6;

        LABEL5:;
            // Successful exit: in_file, in_mod_or_hold_free and applies keep their initial values
            // when their clauses were skipped or matched nothing.
            cursorBlock.SyncParent();
            return CreateCommonImport(point, tkimport, in_file, in_mod_or_hold_free, parts, applies);

        LABEL6:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:266"/>.
        /// <code>
        /// Script_grammar >>>
        /// common_import_part::= for_thru / from / layout_name / format !
        /// </code></summary>
        /// <returns><see cref="TdsCommonImportPart"/></returns>
        protected TdsCommonImportPart CommonImportPart(in Fragment<Token> s)
        {
            // Ordered choice among for/thru, from, layout-name and format. Alternatives are tried
            // in that order and the first that matches is returned, so a later one is reached only
            // when every earlier one failed. Each attempt allocates a cursor from the same
            // fragment s, and a failed attempt resets to its root before the next. Null is
            // returned when all four fail.
            CursorForFragment<Token> cursorBlock = default;
            int MλRoot = 0;
            Fragment<Token> MλS;

            // local variables to rule list
            TdsCommonImportForThru MλOut1 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsCommonImportForThru m1 = CommonImportForThru(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m1))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut1 = m1;
                    goto NameLabel0;
                }
            }

            // Reached when this alternative failed; after the reset, the next alternative
            // allocates a new cursor from s.
            cursorBlock.Reset(MλRoot);
            goto NameLabel1;
        NameLabel0:;
            cursorBlock.SyncParent();
            return MλOut1;
        NameLabel1:;
            TdsCommonImportFrom MλOut2 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsCommonImportFrom m2 = CommonImportFrom(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m2))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut2 = m2;
                    goto NameLabel2;
                }
            }

            cursorBlock.Reset(MλRoot);
            goto NameLabel3;
        NameLabel2:;
            cursorBlock.SyncParent();
            return MλOut2;
        NameLabel3:;
            TdsCommonImportLayoutName MλOut3 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsCommonImportLayoutName m3 = CommonImportLayoutName(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m3))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut3 = m3;
                    goto NameLabel4;
                }
            }

            cursorBlock.Reset(MλRoot);
            goto NameLabel5;
        NameLabel4:;
            cursorBlock.SyncParent();
            return MλOut3;
        NameLabel5:;
            // Format is the last alternative; if it also fails, control reaches the final null
            // return.
            TdsCommonImportFormat MλOut4 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsCommonImportFormat m4 = CommonImportFormat(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m4))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut4 = m4;
                    goto NameLabel6;
                }
            }

            cursorBlock.Reset(MλRoot);
            goto NameLabel7;
        NameLabel6:;
            cursorBlock.SyncParent();
            return MλOut4;
        NameLabel7:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:286"/>.
        /// <code>
        /// common_import_layout_name::= ._LAYOUT  < identifier > &name:identifier
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsCommonImportLayoutName"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:LAYOUT, identifier</matching_keyword>
        /// </remarks>
        protected TdsCommonImportLayoutName CommonImportLayoutName(in Fragment<Token> s)
        {
            // Matches the LAYOUT keyword followed by one identifier. Either missing piece resets
            // the cursor to its root and returns null; there are no optional parts or fallbacks.
            CursorForFragment<Token> cursorBlock = default;
            int MλRoot = default;
            Token tklayout = default;
            Token name = default;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL0;
            }

            MλRoot = cursorBlock.RootIndex;
            if (!cursorBlock.MoveNext())
            {
                goto LABEL0;
            }

            if (!(cursorBlock.Value?.MλMatch(Tokens._LAYOUT, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                goto LABEL0;
            }

            MλMatched(cursorBlock.Value);
            tklayout = cursorBlock.Value;
            cursorBlock.Save();
            // The identifier is parsed on a fresh fragment from the mark just saved; Rollback on
            // failure drops that mark before the rule-level reset.
            Fragment<Token> s1 = cursorBlock.CreateFragment();
            Token m1 = Identifier(in s1);
            if (FailTest.MatcherOps.MλIsFail(m1))
            {
                cursorBlock.Rollback();
                goto LABEL0;
            }

            cursorBlock.Sync();
            cursorBlock.Commit();
            name = m1;
            goto LABEL1;

            // and failed end.
        LABEL0:;
            cursorBlock.Reset(MλRoot);
            goto LABEL2;

        LABEL1:;
            cursorBlock.SyncParent();
            // The identifier token is passed to the factory as layoutName.
            return CreateCommonImportLayoutName(tklayout: tklayout, layoutName: name);

        LABEL2:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:291"/>.
        /// <code>
        /// common_import_from::= ._FROM  &number_literal:number_literal
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsCommonImportFrom"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:FROM_</matching_keyword>
        /// </remarks>
        protected TdsCommonImportFrom CommonImportFrom(in Fragment<Token> s)
        {
            // Same shape as the layout-name rule: FROM_ followed by a number literal, both
            // required.
            CursorForFragment<Token> cursorBlock = default;
            int MλRoot = default;
            Token tkfrom = default;
            Token number_literal = default;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL0;
            }

            MλRoot = cursorBlock.RootIndex;
            if (!cursorBlock.MoveNext())
            {
                goto LABEL0;
            }

            if (!(cursorBlock.Value?.MλMatch(Tokens._FROM_, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                goto LABEL0;
            }

            MλMatched(cursorBlock.Value);
            tkfrom = cursorBlock.Value;
            cursorBlock.Save();
            Fragment<Token> s1 = cursorBlock.CreateFragment();
            // A FROM_ keyword with no number literal after it fails the whole rule rather than
            // producing a node without a value.
            Token m1 = NumberLiteral(in s1);
            if (FailTest.MatcherOps.MλIsFail(m1))
            {
                cursorBlock.Rollback();
                goto LABEL0;
            }

            cursorBlock.Sync();
            cursorBlock.Commit();
            number_literal = m1;
            goto LABEL1;

            // and failed end.
        LABEL0:;
            cursorBlock.Reset(MλRoot);
            goto LABEL2;

        LABEL1:;
            cursorBlock.SyncParent();
            return CreateCommonImportFrom(tkfrom: tkfrom, fromValue: number_literal);

        LABEL2:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:295"/>.
        /// <code>
        /// common_import_for_thru::= ._FOR | ._THRU  &number_literal:number_literal
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsCommonImportForThru"/></returns>
        protected TdsCommonImportForThru CommonImportForThru(in Fragment<Token> s)
        {
            // Matches FOR or THRU followed by a number literal. FOR is tried first; on a mismatch
            // the same current token is tested against THRU. Whichever keyword matched is kept in
            // point and passed to the factory as tkft, so the node records which one was used.
            CursorForFragment<Token> cursorBlock = default;
            // The value-1 bit marks that THRU has been tried, so each keyword is tested at most
            // once.
            uint MλState = 0U;
            int MλRoot = default;
            Token point = default;
            Token number_literal = default;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL1;
            }

            MλRoot = cursorBlock.RootIndex;
            if (!(cursorBlock.MoveNext()))
            {
                goto LABEL3;
            }

            // This mark is the keyword position that Restore returns to if the number literal
            // fails.
            cursorBlock.Save();
            MλState &= 4294967294U; // 1111 1111 1111 1111 1111 1111 1111 1110
            if (!(cursorBlock.Value?.MλMatch(Tokens._FOR, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                // FOR didn't match: LABEL2 tests the same token against THRU without moving the
                // cursor.
                goto LABEL2;
            }

            MλMatched(cursorBlock.Value);
        // Shared continuation for both keywords: point takes the keyword token, then the number
        // literal is parsed after it.
        LABEL0:;
            point = cursorBlock.Value;
            cursorBlock.Save();
            Fragment<Token> s1 = cursorBlock.CreateFragment();
            Token m1 = NumberLiteral(in s1);
            if (FailTest.MatcherOps.MλIsFail(m1))
            {
                cursorBlock.Rollback();
            }
            else
            {
                cursorBlock.Sync();
                cursorBlock.Commit();
                number_literal = m1;
                goto LABEL4;
            }

        LABEL1:;
            // Example: FOR followed by a non-number rolls back the literal attempt, Restore
            // returns to the FOR token, and the THRU test on that token fails, so the rule returns
            // null.
            cursorBlock.Restore();
        LABEL2:;
            // Bit clear means THRU hasn't been tried yet; after it is set, a THRU whose literal
            // also fails ends in the rollback and reset below.
            if ((MλState & 1U) == 0U)
            {
                MλState |= 1U;
                if (!(cursorBlock.Value?.MλMatch(Tokens._THRU, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursorBlock.Value);
                }
                else
                {
                    MλMatched(cursorBlock.Value);
                    goto LABEL0;
                }
            }

            // there is zero or one - remmeber How to repead
            cursorBlock.Rollback();

        LABEL3:;
            // and failed end.
            cursorBlock.Reset(MλRoot);
            goto LABEL5;

        LABEL4:;
            cursorBlock.SyncParent();
            return CreateCommonImportForThru(tkft: point, forThruValue: number_literal);

        LABEL5:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:299"/>.
        /// <code>
        /// common_logoff_statement::= ._LOGOFF [ &number_literal:number_literal ]
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsCommonLogOff"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:LOGOFF</matching_keyword>
        /// </remarks>
        protected TdsCommonLogOff CommonLogOffStatement(in Fragment<Token> s, Token point)
        {
            // Matches LOGOFF with an optional number literal. If the literal is missing or doesn't
            // parse, the cursor is restored to just after LOGOFF and the node is built with
            // number_literal at its saved default. Only a missing or non-LOGOFF first token
            // returns null. point is passed through to the factory unchanged.
            CursorForFragment<Token> cursorBlock = default;
            uint MλState = 0U;
            int MλRoot = default;
            Token tklogoff = default;
            Token number_literal = default;

            // local variables to rule list
            Token saved_number_literal = number_literal;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                if (!cursorBlock.MoveNext())
                {
                    goto LABEL0;
                }

                if (!(cursorBlock.Value?.MλMatch(Tokens._LOGOFF, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursorBlock.Value);
                    goto LABEL0;
                }

                MλMatched(cursorBlock.Value);
                tklogoff = cursorBlock.Value;
                cursorBlock.Save();
                // Clears the fallback bit; the saved copy of number_literal is taken right before
                // the optional attempt.
                MλState &= 4294967294U; // 1111 1111 1111 1111 1111 1111 1111 1110
                saved_number_literal = number_literal;
                cursorBlock.Save();
                Fragment<Token> s1 = cursorBlock.CreateFragment();
                Token m1 = NumberLiteral(in s1);
                if (FailTest.MatcherOps.MλIsFail(m1))
                {
                    // On a failed literal, Rollback drops the attempt's mark and control falls to
                    // the fallback below.
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    number_literal = m1;
                    goto LABEL1;
                }
            }

            // there is zero or one - remmeber How to repead
            if ((MλState & 1U) == 0U)
            {
                // The only fallback: rewind and build the node without the literal.
                MλState |= 1U;
                cursorBlock.Restore(); // we can refer the local arguments in the cache frame safetely that we would not update the local arguments.
                number_literal = saved_number_literal;
                goto LABEL1;
            }

            cursorBlock.Rollback();

            // and failed end.
        LABEL0:;
            cursorBlock.Reset(MλRoot);
            goto LABEL2;

        LABEL1:;
            cursorBlock.SyncParent();
            return CreateCommonLogOffStatement(point, tklogoff, number_literal);

        LABEL2:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:334"/>.
        /// <code>
        /// _USING_PIPE_PARAMETER::= ._PIPE
        ///                      
        /// </code></summary>
        /// <returns><see cref="TdsUsingPipeParameter"/></returns>
        /// <remarks favor="paren">
        ///   <matching_keyword>:PIPE</matching_keyword>
        /// </remarks>
        protected TdsUsingPipeParameter UsingPipeParameter(in Fragment<Token> s)
        {
            // Matches a single PIPE token and wraps it in a node. With no sub-rule there is
            // nothing to Save or Commit, only the reset on failure and SyncParent on success.
            CursorForFragment<Token> cursorBlock = default;
            int MλRoot = default;
            Token tkpipe = default;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL0;
            }

            MλRoot = cursorBlock.RootIndex;
            if (!cursorBlock.MoveNext())
            {
                goto LABEL0;
            }

            if (!(cursorBlock.Value?.MλMatch(Tokens._PIPE, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                goto LABEL0;
            }

            MλMatched(cursorBlock.Value);
            tkpipe = cursorBlock.Value;
            goto LABEL1;

            // and failed end.
        LABEL0:;
            cursorBlock.Reset(MλRoot);
            goto LABEL2;

        LABEL1:;
            cursorBlock.SyncParent();
            return CreateUsingPipeParameter(pi: tkpipe);

        LABEL2:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:339"/>.
        /// <code>
        /// _USING_PARAMETER::= _USING_PIPE_PARAMETER / literal_expr !
        /// </code></summary>
        /// <returns><see cref="ITdsUsingParameter"/></returns>
        protected ITdsUsingParameter UsingParameter(in Fragment<Token> s)
        {
            // Ordered choice between a pipe parameter and a literal expression, both returned
            // through the ITdsUsingParameter interface. The literal expression is parsed only
            // after the pipe attempt failed and the cursor was reset. Null when neither matches.
            CursorForFragment<Token> cursorBlock = default;
            int MλRoot = 0;
            Fragment<Token> MλS;

            // local variables to rule list
            TdsUsingPipeParameter MλOut1 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsUsingPipeParameter m1 = UsingPipeParameter(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m1))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut1 = m1;
                    goto NameLabel0;
                }
            }

            cursorBlock.Reset(MλRoot);
            goto NameLabel1;
        NameLabel0:;
            cursorBlock.SyncParent();
            return MλOut1;
        NameLabel1:;
            TdsLiteralExpr MλOut2 = null;
            if (s.MλAlloc(ref cursorBlock))
            {
                MλRoot = cursorBlock.RootIndex;
                cursorBlock.Save();
                MλS = cursorBlock.CreateFragment();
                TdsLiteralExpr m2 = LiteralExpr(in MλS);
                if (FailTest.MatcherOps.MλIsFail(m2))
                {
                    cursorBlock.Rollback();
                }
                else
                {
                    cursorBlock.Sync();
                    cursorBlock.Commit();
                    MλOut2 = m2;
                    goto NameLabel2;
                }
            }

            cursorBlock.Reset(MλRoot);
            goto NameLabel3;
        NameLabel2:;
            cursorBlock.SyncParent();
            return MλOut2;
        NameLabel3:;
            return null;
        }

        /// <summary>  <see cref="!:~/Script_grammar.txt:419"/>.
        /// <code>
        /// table_name::= ( !(DBName_Dot Identifier_or_NumberBraceIdentifier) DBName_Dot+ ) Identifier_or_NumberBraceIdentifier*
        /// </code></summary>
        /// <returns><see cref="TdsTableName"/></returns>
        protected TdsTableName TableName(in Fragment<Token> s)
        {
            // Matches an optional DBNameDot prefix followed by one identifier token, which may be
            // IDENT or NUMBERBRACEIDENTIFIER. DBNameDot is called once and the identifier step
            // reads one token, so the node holds at most one prefix and one name. If no identifier
            // follows the prefix, the rule restores to its start and tries again without the
            // prefix.
            CursorForFragment<Token> cursorBlock = default;
            // Bit value 2 marks the no-prefix retry as taken; bit value 1 marks that
            // NUMBERBRACEIDENTIFIER has been tested for the current token.
            uint MλState = 0U;
            int MλRoot = default;
            TdsDBNameDot db_name = default;
            Token identifier = default;
            TdsDBNameDot saved_db_name = db_name;
            if (!s.MλAlloc(ref cursorBlock))
            {
                goto LABEL4;
            }

            MλRoot = cursorBlock.RootIndex;
            // The first Save marks where the no-prefix retry resumes; the second belongs to the
            // DBNameDot attempt.
            cursorBlock.Save();
            MλState &= 4294967293U; // 1111 1111 1111 1111 1111 1111 1111 1101
            saved_db_name = db_name;
            cursorBlock.Save();
            Fragment<Token> s1 = cursorBlock.CreateFragment();
            TdsDBNameDot m1 = DBNameDot(in s1);
            if (FailTest.MatcherOps.MλIsFail(m1))
            {
                cursorBlock.Rollback();
                // No prefix matched: LABEL3 rewinds and retries from LABEL0 with db_name unset, so
                // a bare identifier is read as the table name.
                goto LABEL3;
            }

            cursorBlock.Sync();
            cursorBlock.Commit();
            db_name = m1;
        LABEL0:;
            // End of input here also goes to LABEL3, which gives the no-prefix retry a chance
            // before the rule fails.
            if (!(cursorBlock.MoveNext()))
            {
                goto LABEL3;
            }

            cursorBlock.Save();
            // Cleared on every entry, including the retry, so both identifier kinds are tested
            // again after the prefix is dropped.
            MλState &= 4294967294U; // 1111 1111 1111 1111 1111 1111 1111 1110
            if (!(cursorBlock.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) ?? false))
            {
                MλFailed(cursorBlock.Value);
                goto LABEL2;
            }

            MλMatched(cursorBlock.Value);
        LABEL1:;
            // Either identifier kind arrives here; the token is stored and the node is built right
            // away.
            identifier = cursorBlock.Value;
            goto LABEL5;
        LABEL2:;
            // Example: a prefix followed by a token of neither identifier kind fails IDENT, then
            // fails this test, and the rollback leads to the retry; there the first token must
            // itself be an identifier or the rule fails.
            if ((MλState & 1U) == 0U)
            {
                MλState |= 1U;
                if (!(cursorBlock.Value?.MλMatch(Tokens._NUMBERBRACEIDENTIFIER, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursorBlock.Value);
                }
                else
                {
                    MλMatched(cursorBlock.Value);
                    goto LABEL1;
                }
            }

            // there is zero or more -  remmeber How to repead
            cursorBlock.Rollback();
        LABEL3:;
            // Failure with the prefix already dropped: the mark is discarded and the cursor is
            // reset to its root, returning null.
            if ((MλState & 2U) == 0U)
            {
                MλState |= 2U;
                cursorBlock.Restore(); // we can refer the local arguments in the cache frame safetely that we would not update the local arguments.
                db_name = saved_db_name;
                goto LABEL0;
            }
            else
            {
                cursorBlock.Rollback();
            }

            // and failed end.
            cursorBlock.Reset(MλRoot);
            goto LABEL6;

        LABEL4:;
            cursorBlock.Restore();
            goto LABEL2;

        LABEL5:;
            cursorBlock.SyncParent();
            // db_name keeps its initial default when the table name was matched without a prefix.
            return CreateTableName(db_name, identifier);

        LABEL6:;
            return null;
        }
    } // class TdsParser
} // namespace Miberia.T12Data.Script.Parser
