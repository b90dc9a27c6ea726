/*
 * Parses the body of a Scala class template and the statements inside it by recursive descent with
 * backtracking over a token fragment. ClassTemplateOptTemplateBody accepts an optional `extends`
 * token followed by TemplateBody. TemplateBody first tries braces around an optional self type
 * only, then braces around one or more TemplateStat joined by separators from
 * SemiAsTokenOrTmplStatRecovery. TemplateStat tries a definition, a declaration, an expression, an
 * import and finally error recovery, in that order, and returns the first success. Each method
 * signals failure by returning default, which callers test with MλIsFail, and calls Reset with the
 * index it started from before trying another alternative or giving up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Scala.AST;
namespace Snowflake.SnowConvert.Scala.Parser
{
    using static Zenletia.Matchine.Runtime.MatcherOps;
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Matches an optional `extends` token and then a required template body, backtracking once
        /// so the body is retried without `extends` when the first attempt fails. On success it
        /// builds the node from both parts, where the extends token stays default if it was not
        /// matched; on failure it returns default.
        /// </summary>
        private SclClassTemplateOptTemplateBody ClassTemplateOptTemplateBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 0x1 records that the "without extends" path has already been taken, so the retry
            // loop below runs at most twice.
            uint m_resume = 0;
            int p = 0;
            //locals
            Token extendsToken = default;
            SclTemplateBody bodyResult = default;
            //committed variables
            SclTemplateBody templateBody = default;
            // Snapshot of extendsToken taken before the optional step, so the retry path can
            // restore it to its pre-step value (default here) when `extends` is dropped.
            Token savedExtends = extendsToken;
            bool matchBody = false;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Step #0
                // Optional
                c.c.Save();
                // With no token left the optional step is skipped outright: bit 0x1 is set at
                // once, so a failing body attempt leads straight to failure with no second pass.
                if (!c.c.MoveNext())
                {
                    m_resume |= 0x00000001;
                    matchBody = true;
                }
                else
                {
                    // Clearing bit 0x1 (mask 0xfffffffe keeps every other bit) leaves the retry
                    // path open in case the body fails after `extends` was taken.
                    m_resume &= 0xfffffffe;
                    savedExtends = extendsToken;
                    // Matching Token `EXTENDS`
                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._EXTENDS, this) != true)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        extendsToken = c.c.Value;
                        matchBody = true;
                    }
                }
            }

            // First pass: the body is tried after `extends` if one matched; if `extends` did not
            // match, matchBody is still false and this pass only falls through to the retry.
            while (true)
            {
                if (matchBody)
                {
                    // Matcher (`TemplateBody`)
                    c.c.Save();
                    var ss0 = c.c.CreateFragment();
                    bodyResult = TemplateBody(in ss0);
                    // A failed body undoes its Save with Rollback; success instead syncs and
                    // commits before the node is built.
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(bodyResult))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        templateBody = bodyResult;
                        c.c.SyncParent();
                        return CreateClassTemplateOptTemplateBody(extendsToken, templateBody);
                    }
                }

                // Once bit 0x1 is set both paths have been tried, so the loop ends. Example: for
                // input `{ }` the first pass fails on EXTENDS, bit 0x1 is clear, so Restore
                // returns to the saved point and the second pass parses the body alone.
                if ((m_resume & 0x00000001) != 0)
                    break;
                c.c.Restore();
                // Setting the bit before retrying guarantees the second failure ends the loop.
                m_resume |= 0x00000001;
                extendsToken = savedExtends;
                matchBody = true;
            }

            // Both paths failed: undo the optional-step Save and return to the starting index so
            // the caller can try another rule.
            c.c.Rollback();
            c.c.Reset(p);
            return default;
        }

        /// <summary>
        /// Tries two brace-delimited alternatives in order. The first accepts only an optional self
        /// type between the braces and builds the node with default statement and separator lists;
        /// the second requires at least one statement. Each alternative keeps its own retry bit in
        /// m_resume (0x1 and 0x2) and retries once without the self type.
        /// </summary>
        private SclTemplateBody TemplateBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint m_resume = 0;
            int p = 0;
            //locals
            Token lbrace = default;
            SclSelfType selfTypeResult = default;
            Token rbrace = default;
            //committed variables
            SclSelfType selfType = default;
            // Value of selfType before the optional step, restored when the retry drops the self
            // type.
            SclSelfType savedSelfType = selfType;
            bool reachedOptional = false;
            bool matchClose = false;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Step #0
                // Matching Token `LBRACE`
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._LBRACE, this) != true)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        lbrace = c.c.Value;
                        // Step #1
                        // Optional
                        c.c.Save();
                        // Clears bit 0x1 so that a failure after this point may still retry
                        // without the self type.
                        m_resume &= 0xfffffffe;
                        savedSelfType = selfType;
                        // Matcher (`SelfType`)
                        c.c.Save();
                        var ss0 = c.c.CreateFragment();
                        selfTypeResult = SelfType(in ss0);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(selfTypeResult))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            selfType = selfTypeResult;
                            matchClose = true;
                        }

                        // Reached only after LBRACE matched; if LBRACE failed this stays false and
                        // the first alternative is skipped to the Reset below.
                        reachedOptional = true;
                    }
                }
            }
            else
                reachedOptional = true;

            // RBRACE is tried after the self type only when SelfType succeeded; otherwise the
            // first pass falls through to the retry. If SelfType consumed tokens but no RBRACE
            // follows, the retry also re-parses from just after LBRACE without it.
            if (reachedOptional)
            {
                while (true)
                {
                    // Step #2
                    // Matching Token `RBRACE`
                    if (matchClose && c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch<RObjectType>(Tokens._RBRACE, this) != true)
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            rbrace = c.c.Value;
                            c.c.SyncParent();
                            return CreateTemplateBody(lbrace, selfType, default, default, rbrace);
                        }
                    }

                    // Bit 0x1 set means the no-self-type attempt already failed, so this
                    // alternative is abandoned. Example: `{ }` fails SelfType, sets the bit,
                    // restores and then matches RBRACE, giving an empty body.
                    if ((m_resume & 0x00000001) != 0)
                    {
                        c.c.Rollback();
                        break;
                    }

                    // Prepare the single retry: mark it taken, return to the point saved after
                    // LBRACE, and discard any self type bound in the first pass.
                    m_resume |= 0x00000001;
                    c.c.Restore();
                    selfType = savedSelfType;
                    matchClose = true;
                }
            }

            // Return to the starting index so the second alternative reads the same LBRACE again.
            c.c.Reset(p);

            //locals
            Token openBrace = default;
            SclSelfType bodySelfTypeResult = default;
            SclTemplateStat firstStat = default;
            IList<SclTemplateStat> stats = default;
            Token semi = default;
            IList<Token> semis = default;
            SclTemplateStat nextStat = default;
            Token closeBrace = default;
            // Pairs the lengths of stats and semis as they stood after the most recent complete
            // statement; the lists are trimmed back to these counts once the loop ends.
            StatCounts<int, int> counts = default;
            //committed variables
            SclSelfType bodySelfType = default;
            SclSelfType savedBodySelfType = bodySelfType;
            // Reused from the first alternative; reset so this alternative decides for itself
            // whether LBRACE was reached.
            reachedOptional = false;
            bool matchStats = false;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Step #0
                // Matching Token `LBRACE`
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._LBRACE, this) != true)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        openBrace = c.c.Value;
                        // Step #1
                        // Optional
                        c.c.Save();
                        // Clears only bit 0x2 (mask 0xfffffffd), leaving the first alternative's
                        // bit 0x1 untouched.
                        m_resume &= 0xfffffffd;
                        savedBodySelfType = bodySelfType;
                        // Matcher (`SelfType`)
                        c.c.Save();
                        var ss1 = c.c.CreateFragment();
                        bodySelfTypeResult = SelfType(in ss1);
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(bodySelfTypeResult))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            bodySelfType = bodySelfTypeResult;
                            matchStats = true;
                        }

                        reachedOptional = true;
                    }
                }
            }
            else
                reachedOptional = true;

            if (reachedOptional)
            {
                // Runs at most twice: once after a successful SelfType, and once more from just
                // after LBRACE with no self type once bit 0x2 is set.
                while (true)
                {
                    if (matchStats)
                    {
                        // Step #2
                        // Repeat 1 to ∞ (greedy)
                        // Matcher (`TemplateStat`)
                        c.c.Save();
                        var ss2 = c.c.CreateFragment();
                        firstStat = TemplateStat(in ss2);
                        // At least one statement is required; if the first TemplateStat fails,
                        // this pass fails and control moves to the retry check.
                        if (AnyTypeButStructMatch.MatcherOps.MλIsFail(firstStat))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            AddBinding(ref stats, firstStat);
                            // Null lists count as zero, so after the first statement counts are
                            // (1, 0).
                            counts = new StatCounts<int, int>(stats?.Count ?? 0, semis?.Count ?? 0);
                            while (true)
                            {
                                // Group
                                semi = SemiAsTokenOrTmplStatRecovery(ref c.c);
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(semi))
                                    break;
                                AddBinding(ref semis, semi);
                                c.c.Save();
                                var ss3 = c.c.CreateFragment();
                                nextStat = TemplateStat(in ss3);
                                // A separator with no statement after it ends the loop; Rollback
                                // undoes only the statement attempt, and the separator just bound
                                // lies past the recorded counts.
                                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(nextStat))
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Sync();
                                c.c.Commit();
                                AddBinding(ref stats, nextStat);
                                counts = new StatCounts<int, int>(stats?.Count ?? 0, semis?.Count ?? 0);
                            }

                            // Trims both lists back to the counts recorded after the last complete
                            // statement. Example: `{ a ; b ; }` records (2, 1) after b; the
                            // trailing separator makes semis length 2, the third statement fails,
                            // and semis is cut back to 1.
                            SetLength(stats, counts.tmplsts);
                            SetLength(semis, counts.semis);

                            // Step #3
                            // Matching Token `RBRACE`
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value?.MλMatch<RObjectType>(Tokens._RBRACE, this) != true)
                                    MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value);
                                    closeBrace = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateTemplateBody(openBrace, bodySelfType, stats, semis, closeBrace);
                                }
                            }
                        }
                    }

                    // Bit 0x2 set means the no-self-type pass already failed, so the whole body
                    // fails.
                    if ((m_resume & 0x00000002) != 0)
                    {
                        c.c.Rollback();
                        break;
                    }

                    // Retry from the point saved after LBRACE with the self type discarded; stats
                    // and semis are not cleared, only trimmed by the next pass's SetLength calls.
                    m_resume |= 0x00000002;
                    c.c.Restore();
                    bodySelfType = savedBodySelfType;
                    matchStats = true;
                }
            }

            // Neither alternative matched: go back to the start index and signal failure.
            c.c.Reset(p);
            return default(SclTemplateBody);
        }

        /// <summary>
        /// Ordered choice over five statement kinds: the first alternative that succeeds is
        /// returned as is, and each failure resets to the start before the next attempt. Because
        /// Def is tried before Dcl, tokens accepted by both become a definition, and recovery is
        /// attempted only when all four real forms fail.
        /// </summary>
        private SclTemplateStat TemplateStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            //locals
            SclTemplateStatDef defResult = default;
            //committed variables
            SclTemplateStatDef def = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TemplateStatDef`)
                var ss0 = c.c.CreateFragment();
                defResult = TemplateStatDef(in ss0);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(defResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    def = defResult;
                    c.c.SyncParent();
                    return def;
                }
            }

            // Every alternative begins again from the same start index, so a partial match by an
            // earlier one leaves no trace.
            c.c.Reset(p);

            //locals
            SclTemplateStatDcl dclResult = default;
            //committed variables
            SclTemplateStatDcl dcl = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TemplateStatDcl`)
                var ss1 = c.c.CreateFragment();
                dclResult = TemplateStatDcl(in ss1);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(dclResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    dcl = dclResult;
                    c.c.SyncParent();
                    return dcl;
                }
            }

            c.c.Reset(p);

            //locals
            SclTemplateStatExpr exprResult = default;
            //committed variables
            SclTemplateStatExpr expr = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TemplateStatExpr`)
                var ss2 = c.c.CreateFragment();
                exprResult = TemplateStatExpr(in ss2);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(exprResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expr = exprResult;
                    c.c.SyncParent();
                    return expr;
                }
            }

            c.c.Reset(p);

            //locals
            SclTemplateStatImport importResult = default;
            //committed variables
            SclTemplateStatImport import = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TemplateStatImport`)
                var ss3 = c.c.CreateFragment();
                importResult = TemplateStatImport(in ss3);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(importResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    import = importResult;
                    c.c.SyncParent();
                    return import;
                }
            }

            c.c.Reset(p);

            //locals
            SclTemplateStat recoveredResult = default;
            //committed variables
            SclTemplateStat recovered = default;
            // Last resort: produce a statement through error recovery so that one bad statement
            // need not make the whole template body fail.
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TryRecoverTemplateStat`)
                var ss4 = c.c.CreateFragment();
                recoveredResult = TryRecoverTemplateStat(in ss4);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(recoveredResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    recovered = recoveredResult;
                    c.c.SyncParent();
                    return recovered;
                }
            }

            c.c.Reset(p);
            // Reached only when even recovery fails, so the enclosing repeat in TemplateBody stops
            // at this point.
            return default;
        }

        /// <summary>
        /// Wraps TryRecover so that recovery is attempted only when at least one token remains. On
        /// success the result is typed as an expression statement built by
        /// SclTemplateStatExpr.Factory, using TemplateStatRecovery to decide how far to skip.
        /// </summary>
        private SclTemplateStat TryRecoverTemplateStat(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            int start = default;
            //locals
            SclTemplateStatExpr exprResult = default;
            //committed variables
            SclTemplateStatExpr expr = default;
            if (s.MλAlloc(ref c))
            {
                // With no token at all recovery is not tried: the method resets to start and
                // returns failure, so an empty fragment can never produce a recovered statement.
                start = c.c.RootIndex;
                // Step #0
                // Optional
                if (!c.c.MoveNext())
                {
                    c.c.Reset(start);
                    return default;
                }

                // Two Save calls here are paired with the two SyncParent calls on the success path
                // below.
                c.c.Save();
                c.c.Save();
            }
            else
            {
                c.c.Rollback();
                if (!c.c.MoveNext())
                    c.c.Restore();
                c.c.Save();
            }

            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`TryRecover (TemplateStatRecovery, SclTemplateStatExpr.Factory)`)
                var ss0 = c.c.CreateFragment();
                // The fragment is passed by ref, so TryRecover may move it while skipping tokens;
                // its result is checked the same way as any other matcher's.
                exprResult = TryRecover<SclTemplateStatExpr>(ref ss0, TemplateStatRecovery, SclTemplateStatExpr.Factory);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(exprResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expr = exprResult;
                    c.c.SyncParent();
                    // Second SyncParent matches the extra Save taken in the first block.
                    c.c.SyncParent();
                    return expr;
                }
            }

            c.c.Reset(p);
            return default;
        }

        /// <summary>
        /// Parses zero or more annotations, then zero or more modifiers, then a required Def, and
        /// builds the definition statement from all three. Both repeats are greedy with no
        /// backtracking, so if Def fails after them the whole rule fails; it never retries with
        /// fewer modifiers.
        /// </summary>
        private SclTemplateStatDef TemplateStatDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            //locals
            SclAnnotation annotation = default;
            IList<SclAnnotation> annotations = default;
            SclModifier modifier = default;
            IList<SclModifier> modifiers = default;
            SclDef defResult = default;
            SclDef def = default;
            int modifierCount = default;
            int annotationCount = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Step #0
                // Repeat at least 0 (greedy)
                annotationCount = (annotations?.Count ?? 0);
                Fragment<Token> ss0;
                while (true)
                {
                    // Matcher (`Annotation`)
                    c.c.Save();
                    ss0 = c.c.CreateFragment();
                    // Each annotation attempt is isolated: on failure only that attempt is rolled
                    // back and the loop ends.
                    annotation = Annotation(in ss0);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(annotation))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    AddBinding(ref annotations, annotation);
                    annotationCount = (annotations?.Count ?? 0);
                }

                // Step #1
                // Repeat at least 0 (greedy)
                SetLength(annotations, annotationCount);
                // Annotations must all come before modifiers: this loop accepts only Modifier, so
                // an annotation after a modifier is left for Def to handle.
                modifierCount = (modifiers?.Count ?? 0);
                while (true)
                {
                    // Matcher (`Modifier`)
                    c.c.Save();
                    ss0 = c.c.CreateFragment();
                    modifier = Modifier(in ss0);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(modifier))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    AddBinding(ref modifiers, modifier);
                    modifierCount = (modifiers?.Count ?? 0);
                }

                // Step #2
                // Matcher (`Def`)
                SetLength(modifiers, modifierCount);
                // If nothing matched in either repeat, annotations and modifiers are still null
                // here and are passed to CreateTemplateStatDef that way. Example: one annotation
                // and two modifiers give counts 1 and 2.
                c.c.Save();
                ss0 = c.c.CreateFragment();
                defResult = Def(in ss0);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(defResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    def = defResult;
                    c.c.SyncParent();
                    return CreateTemplateStatDef(annotations, modifiers, def);
                }
            }

            c.c.Reset(p);
            return default;
        }

        /// <summary>
        /// Same shape as TemplateStatDef (annotations, then modifiers, then the core rule), but
        /// ends with Dcl and builds a declaration statement; it is tried only after TemplateStatDef
        /// has failed on the same tokens.
        /// </summary>
        private SclTemplateStatDcl TemplateStatDcl(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            //locals
            SclAnnotation annotation = default;
            IList<SclAnnotation> annotations = default;
            SclModifier modifier = default;
            IList<SclModifier> modifiers = default;
            SclDcl dclResult = default;
            SclDcl dcl = default;
            int modifierCount = default;
            int annotationCount = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // Step #0
                // Repeat at least 0 (greedy)
                annotationCount = (annotations?.Count ?? 0);
                Fragment<Token> ss0;
                while (true)
                {
                    // Matcher (`Annotation`)
                    c.c.Save();
                    ss0 = c.c.CreateFragment();
                    annotation = Annotation(in ss0);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(annotation))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    AddBinding(ref annotations, annotation);
                    annotationCount = (annotations?.Count ?? 0);
                }

                // Step #1
                // Repeat at least 0 (greedy)
                SetLength(annotations, annotationCount);
                modifierCount = (modifiers?.Count ?? 0);
                while (true)
                {
                    // Matcher (`Modifier`)
                    c.c.Save();
                    ss0 = c.c.CreateFragment();
                    modifier = Modifier(in ss0);
                    if (AnyTypeButStructMatch.MatcherOps.MλIsFail(modifier))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    AddBinding(ref modifiers, modifier);
                    modifierCount = (modifiers?.Count ?? 0);
                }

                // Step #2
                // Matcher (`Dcl`)
                SetLength(modifiers, modifierCount);
                c.c.Save();
                ss0 = c.c.CreateFragment();
                // A Dcl failure fails the whole rule even when annotations or modifiers matched,
                // so TemplateStat moves on to the expression alternative from the original start.
                dclResult = Dcl(in ss0);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(dclResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    dcl = dclResult;
                    c.c.SyncParent();
                    return CreateTemplateStatDcl(annotations, modifiers, dcl);
                }
            }

            c.c.Reset(p);
            return default;
        }

        /// <summary>
        /// Parses a single Expr and wraps it as a template statement; the third choice in
        /// TemplateStat, after definitions and declarations.
        /// </summary>
        private SclTemplateStatExpr TemplateStatExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            //locals
            SclExpr exprResult = default;
            SclExpr expr = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`Expr`)
                var ss0 = c.c.CreateFragment();
                exprResult = Expr(in ss0);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(exprResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expr = exprResult;
                    c.c.SyncParent();
                    return CreateTemplateStatExpr(expr);
                }
            }

            c.c.Reset(p);
            return default;
        }

        /// <summary>
        /// Parses a single Import and wraps it as a template statement; the last real form tried in
        /// TemplateStat before recovery.
        /// </summary>
        private SclTemplateStatImport TemplateStatImport(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int p = default;
            //locals
            SclImport importResult = default;
            SclImport import = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // Matcher (`Import`)
                var ss0 = c.c.CreateFragment();
                importResult = Import(in ss0);
                if (AnyTypeButStructMatch.MatcherOps.MλIsFail(importResult))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    import = importResult;
                    c.c.SyncParent();
                    return CreateTemplateStatImport(import);
                }
            }

            // Reset on failure so TemplateStat's next alternative starts from the same index.
            c.c.Reset(p);
            return default;
        }
    }
}
