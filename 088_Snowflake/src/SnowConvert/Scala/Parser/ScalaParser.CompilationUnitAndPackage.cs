/*
 * Parses Scala tokens into syntax nodes for the compilation unit, package clauses, early
 * definitions, TopStat sequences and identifier lists. Most methods use the same backtracking
 * shape. They allocate a cursor over the input and record the start index. Each sub-rule then runs
 * on a fragment taken at a saved checkpoint: failure rolls the cursor back, and success syncs and
 * commits. At the end a method either syncs the parent cursor and builds a node through a Create*
 * method, or resets to the start and returns null. Optional groups are handled by retry bits in a
 * local flag word: the first failure restores the checkpoint taken before the group, cuts back any
 * list it grew, and continues without it. The whole-stream Unit entry point tries the structured
 * rule and then the recovery rule, and accepts either only when no token remains.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers.Coco;
using Microsoft.Extensions.Logging;
using Token = Zenletia.Parsers.Coco.Token;
using Zenletia.Matchine.Runtime.Collections;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser : BaseParser<SclSource>
    {
        /// <summary>
        /// Matches `{`, an optional list of EarlyDef items separated by semicolons, `}` and `with`,
        /// and builds the node from the brace tokens, both lists and the `with` token. The list
        /// group may be absent, so `{ } with` also succeeds. Any other shape resets the cursor to
        /// the start and returns null.
        /// </summary>
        private SclEarlyDefs EarlyDefs(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 0 records that the optional EarlyDef group has already been skipped once, so the
            // retry at L1 runs at most one time before the method gives up.
            uint retryFlags = 0U;
            int start = 0;
            Token lbrace = default(Token);
            SclEarlyDef firstEarlyDef = default(SclEarlyDef);
            IList<SclEarlyDef> earlyDefs = default(IList<SclEarlyDef>);
            Token semi = default(Token);
            IList<Token> semis = default(IList<Token>);
            SclEarlyDef nextEarlyDef = default(SclEarlyDef);
            Token rbrace = default(Token);
            Token withToken = default(Token);
            EarlyDefSemiCounts<int, int> counts = default(EarlyDefSemiCounts<int, int>);
            int savedCount = 0;
            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }
            start = cursor.c.RootIndex;
            // A fragment with no tokens cannot hold the opening brace, so it goes straight to the
            // reset at L2 without touching the retry logic.
            if (cursor.c.MoveNext()==false)
            {
                goto L2;
            }
            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType)))
            {
                MλFailed(cursor.c.Value);
                goto L2;
            }
            MλMatched(cursor.c.Value);
            lbrace = cursor.c.Value;
            // Outer checkpoint right after `{`; the retry path at L1 restores to it so `}` can be
            // tried immediately when the definition list does not lead to a full match.
            cursor.c.Save();
            retryFlags &= 0xfffffffeU;
            // savedCount is the list length before the group starts, which is zero here because
            // nothing has been added yet; the retry cuts earlyDefs back to it.
            savedCount = (earlyDefs != null ? earlyDefs.Count : 0);
            // Inner checkpoint for the first EarlyDef only; rolling it back on failure leaves the
            // outer checkpoint after `{` in place for the retry.
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            firstEarlyDef = EarlyDef(in fragment);
            // Without a first EarlyDef the group counts as absent, and the retry tries `}`
            // directly.
            if (FailOps.MλIsFail(firstEarlyDef))
            {
                cursor.c.Rollback();
                goto L1;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref earlyDefs, firstEarlyDef);
            // counts snapshots both list lengths after each complete EarlyDef. A separator matched
            // without a following EarlyDef is appended to semis but then cut off by the SetLength
            // calls after the loop. For example, `{ a ; }` ends with one EarlyDef and zero
            // separators.
            counts = new EarlyDefSemiCounts<int, int>((earlyDefs != null ? earlyDefs.Count : 0), (semis != null ? semis.Count : 0));
            while (true)
            {
                // Each iteration needs a separator and then an EarlyDef; the loop stops at the
                // first missing separator, or at the first separator not followed by an EarlyDef.
                semi = SemiAsToken(ref cursor.c);
                if (FailOps.MλIsFail(semi))
                {
                    break;
                }
                MatcherOps.AddBinding(ref semis, semi);
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                nextEarlyDef = EarlyDef(in fragment);
                if (FailOps.MλIsFail(nextEarlyDef))
                {
                    cursor.c.Rollback();
                    break;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref earlyDefs, nextEarlyDef);
                    counts = new EarlyDefSemiCounts<int, int>((earlyDefs != null ? earlyDefs.Count : 0), (semis != null ? semis.Count : 0));
                }
            }
            MatcherOps.SetLength(earlyDefs, counts.earlyDefs);
            MatcherOps.SetLength(semis, counts.semis);
            // Reached after the definition list or, on retry, directly after `{`. The closing
            // brace and `with` must follow in that order, and a mismatch on either falls through
            // to L1.
            L0:
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this, default(RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    rbrace = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType)))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            withToken = cursor.c.Value;
                            goto L3;
                        }
                    }
                }
            }
            // On the first failure, restore to just after `{`, cut the list back and retry with no
            // definitions; on the second, drop the outer checkpoint and fall into the reset at L2.
            // For `{ a }` without `with`, the first try fails at `with`, the retry fails because
            // `a` is not `}`, and null is returned.
            L1:
            if (((retryFlags & 0x00000001U) == 0))
            {
                retryFlags |= 0x00000001U;
                cursor.c.Restore();
                MatcherOps.SetLength(earlyDefs, savedCount);
                goto L0;
            }
            cursor.c.Rollback();
            L2:
            cursor.c.Reset(start);
            return null;
            // SyncParent passes this cursor's position to the caller's cursor before the node is
            // built.
            L3:
            cursor.c.SyncParent();
            return CreateEarlyDefs(lbrace, earlyDefs, semis, rbrace, withToken);
        }

        /// <summary>
        /// Matches any number of annotations, then any number of modifiers, then one required
        /// PatVarDef, and builds the EarlyDef from the three parts. Both leading lists may be
        /// empty; only a missing PatVarDef makes the method reset to the start and return null.
        /// </summary>
        private SclEarlyDef EarlyDef(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            SclAnnotation annotation = default(SclAnnotation);
            IList<SclAnnotation> annotations = default(IList<SclAnnotation>);
            SclModifier modifier = default(SclModifier);
            IList<SclModifier> modifiers = default(IList<SclModifier>);
            SclPatVarDef patVarDefMatch = default(SclPatVarDef);
            SclPatVarDef patVarDef = default(SclPatVarDef);
            int modifierCount = 0;
            int annotationCount = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // The count is refreshed after each accepted annotation, so the SetLength after
                // the loop keeps exactly the annotations that were committed.
                annotationCount = (annotations != null ? annotations.Count : 0);
                Fragment<Token> fragment;
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    annotation = Annotation(in fragment);
                    if (FailOps.MλIsFail(annotation))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref annotations, annotation);
                        annotationCount = (annotations != null ? annotations.Count : 0);
                    }
                }
                MatcherOps.SetLength(annotations, annotationCount);
                modifierCount = (modifiers != null ? modifiers.Count : 0);
                // Modifiers are only tried once annotations stop matching, so an annotation that
                // comes after a modifier is not collected in this prefix.
                while (true)
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    modifier = Modifier(in fragment);
                    if (FailOps.MλIsFail(modifier))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        MatcherOps.AddBinding(ref modifiers, modifier);
                        modifierCount = (modifiers != null ? modifiers.Count : 0);
                    }
                }
                MatcherOps.SetLength(modifiers, modifierCount);
                // The PatVarDef is the one required element. When it fails, the rollback and the
                // reset below also give back the tokens used by the annotations and modifiers
                // before it.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                patVarDefMatch = PatVarDef(in fragment);
                if (FailOps.MλIsFail(patVarDefMatch))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    patVarDef = patVarDefMatch;
                    goto L0;
                }
            }
            // Reached both when cursor allocation fails and when the PatVarDef is missing.
            cursor.c.Reset(start);
            goto L1;
            L0:
            cursor.c.SyncParent();
            return CreateEarlyDef(annotations, modifiers, patVarDef);
            L1:
            return null;
        }

        /// <summary>
        /// Parses the whole token sequence with the recovery rule alone. The result counts only
        /// when no token is left after it; a partial or failed recovery resets the cursor and
        /// returns null.
        /// </summary>
        private SclUnit CommentedUnit(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
            int start = 0;
            SclUnit recovered = default(SclUnit);
            SclUnit unit = default(SclUnit);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                recovered = RecoveryUnit(in fragment);
                if (FailOps.MλIsFail(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    unit = recovered;
                    // MoveNext returning false means the recovered unit consumed every token; any
                    // leftover token makes the whole parse fail.
                    if (cursor.c.MoveNext()==false)
                    {
                        cursor.c.SyncParent();
                        goto L0;
                    }
                }
            }
            cursor.c.Reset(start);
            goto L1;
            L0:
            return unit;
            L1:
            return null;
        }

        /// <summary>
        /// Entry point over a full token stream. It first tries the structured Unit rule and then
        /// the recovery rule, each on its own cursor, and returns the first result that leaves no
        /// tokens behind. The second attempt matters when the structured parse succeeds but stops
        /// before the last token.
        /// </summary>
        private SclUnit Unit(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
            int start = 0;
            SclUnit parsed = default(SclUnit);
            SclUnit unit = default(SclUnit);
            Fragment<Token> fragment = default(Fragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                parsed = Unit(in fragment);
                if (FailOps.MλIsFail(parsed))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    unit = parsed;
                    // A structured parse that matched still counts as a failure here when tokens
                    // remain after it.
                    if (cursor.c.MoveNext()==false)
                    {
                        cursor.c.SyncParent();
                        goto L0;
                    }
                }
            }
            cursor.c.Reset(start);
            goto L1;
            L0:
            return unit;
            // Second attempt: allocate a cursor over the same input again and run recovery, again
            // demanding that every token be consumed.
            L1:
            SclUnit recovered = default(SclUnit);
            SclUnit recoveredUnit = default(SclUnit);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                recovered = RecoveryUnit(in fragment);
                if (FailOps.MλIsFail(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    recoveredUnit = recovered;
                    if (cursor.c.MoveNext()==false)
                    {
                        cursor.c.SyncParent();
                        goto L2;
                    }
                }
            }
            cursor.c.Reset(start);
            goto L3;
            L2:
            return recoveredUnit;
            L3:
            return null;
        }

        /// <summary>
        /// Matches an optional group of Package clauses separated by semicolons, a required newline
        /// sequence and an optional TopStatSeq. It builds the unit from the packages, separators,
        /// statements and newlines. If the newlines cannot be matched even after the package group
        /// is dropped, the cursor is reset and the recovery rule runs on the same fragment; that
        /// result is accepted only when it consumes every token.
        /// </summary>
        private SclUnit Unit(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Bit 1 (0x2) guards the single retry of the optional package group; bit 0 (0x1)
            // guards the single skip of the optional TopStatSeq.
            uint retryFlags = 0U;
            int start = 0;
            SclPackage firstPackage = default(SclPackage);
            IList<SclPackage> packages = default(IList<SclPackage>);
            Token semi = default(Token);
            IList<Token> semis = default(IList<Token>);
            SclPackage nextPackage = default(SclPackage);
            IList<Token> newLinesMatch = default(IList<Token>);
            IList<Token> newLines = default(IList<Token>);
            SclTopStatSeq topStatsMatch = default(SclTopStatSeq);
            SclTopStatSeq topStats = default(SclTopStatSeq);
            // Value of topStats before the optional statement group, restored when the group is
            // skipped so that a partial match does not reach the result.
            SclTopStatSeq savedTopStats = topStats;
            PackageSemiCounts<int, int> counts = default(PackageSemiCounts<int, int>);
            int savedPackageCount = 0;
            if (!s.MλAlloc(ref cursor))
            {
                goto L1;
            }
            start = cursor.c.RootIndex;
            // Outer checkpoint before the package group, restored by the retry at L2; the next
            // Save is the inner checkpoint for the first Package alone.
            cursor.c.Save();
            retryFlags &= 0xfffffffdU;
            savedPackageCount = (packages != null ? packages.Count : 0);
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            firstPackage = Package(in fragment);
            // No leading Package, so the group is treated as absent through L2.
            if (FailOps.MλIsFail(firstPackage))
            {
                cursor.c.Rollback();
                goto L2;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref packages, firstPackage);
            // Entered after the first Package, and again on retry with the package list cut back
            // to its saved length; in both cases the separator-and-Package loop runs from here.
            L0:
            counts = new PackageSemiCounts<int, int>((packages != null ? packages.Count : 0), (semis != null ? semis.Count : 0));
            while (true)
            {
                semi = SemiAsToken(ref cursor.c);
                if (FailOps.MλIsFail(semi))
                {
                    break;
                }
                MatcherOps.AddBinding(ref semis, semi);
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                nextPackage = Package(in fragment);
                if (FailOps.MλIsFail(nextPackage))
                {
                    cursor.c.Rollback();
                    break;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref packages, nextPackage);
                    counts = new PackageSemiCounts<int, int>((packages != null ? packages.Count : 0), (semis != null ? semis.Count : 0));
                }
            }
            // As in EarlyDefs, these truncations drop a trailing separator that had no Package
            // after it.
            MatcherOps.SetLength(packages, counts.pkgs);
            MatcherOps.SetLength(semis, counts.semis);
            // The newline sequence is required. Failing here sends control to L2, which on the
            // first pass restarts from before the packages and goes on without them.
            newLinesMatch = NewLineSeqAsToken(ref cursor.c);
            if (FailOps.MλIsFail(newLinesMatch))
            {
                goto L2;
            }
            newLines = newLinesMatch;
            cursor.c.Save();
            retryFlags &= 0xfffffffeU;
            savedTopStats = topStats;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // A failed TopStatSeq falls through into L1, which skips the group instead of failing
            // the unit.
            topStatsMatch = TopStatSeq(in fragment);
            if (FailOps.MλIsFail(topStatsMatch))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                topStats = topStatsMatch;
                goto L3;
            }
            // On the first failure of the statement group, the cursor returns to the position
            // after the newlines and topStats goes back to its saved value, then the unit is
            // built. So packages plus newlines with no matching statements still yield a unit.
            L1:
            if (((retryFlags & 0x00000001U) == 0))
            {
                retryFlags |= 0x00000001U;
                cursor.c.Restore();
                topStats = savedTopStats;
                goto L3;
            }
            cursor.c.Rollback();
            // On the first failure of the package group or the newlines, restore to before the
            // packages, cut the list back and resume at L0. On the second, discard the checkpoint,
            // reset to the start and go to recovery at L4.
            L2:
            if (((retryFlags & 0x00000002U) == 0))
            {
                retryFlags |= 0x00000002U;
                cursor.c.Restore();
                MatcherOps.SetLength(packages, savedPackageCount);
                goto L0;
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            goto L4;
            L3:
            cursor.c.SyncParent();
            return CreateUnit(packages, semis, topStats, newLines);
            // Recovery runs on a fresh cursor over the same fragment. Unlike the structured path,
            // it succeeds only when no token follows the recovered unit.
            L4:
            SclUnit recovered = default(SclUnit);
            SclUnit recoveredUnit = default(SclUnit);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                recovered = RecoveryUnit(in fragment);
                if (FailOps.MλIsFail(recovered))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    recoveredUnit = recovered;
                    if (cursor.c.MoveNext()==false)
                    {
                        cursor.c.SyncParent();
                        goto L5;
                    }
                }
            }
            cursor.c.Reset(start);
            goto L6;
            L5:
            return recoveredUnit;
            L6:
            return null;
        }

        /// <summary>
        /// Delegates to TryRecover with the UnitRecovery rule and the SclUnit factory, and returns
        /// the recovered node or null. Callers that need the whole input consumed check that
        /// themselves.
        /// </summary>
        private SclUnit RecoveryUnit(in Fragment<Token> s)
        {
            SclUnit recovered = default(SclUnit);
            SclUnit unit = default(SclUnit);
            recovered = TryRecover<SclUnit>(in s, UnitRecovery, SclUnit.Factory);
            if (!(FailOps.MλIsFail(recovered)))
            {
                unit = recovered;
                return unit;
            }
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. The first probes for `package QualId {`; when it sees
        /// that block form it returns null, the same value used for failure, so that form never
        /// produces a clause here. Otherwise the cursor is reset and the second alternative matches
        /// `package QualId` and builds the clause. Example: `package a.b ;` fails the probe at `;`
        /// and succeeds in the second alternative, while `package a.b {` returns null.
        /// </summary>
        private SclPackage Package(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            SclQualId blockQualId = default(SclQualId);
            Fragment<Token> fragment = default(Fragment<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PACKAGE, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        goto L1;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                    }
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    blockQualId = QualId(in fragment);
                    if (FailOps.MλIsFail(blockQualId))
                    {
                        cursor.c.Rollback();
                        goto L1;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    // A QualId at the very end of the input cannot be the block form, so the probe
                    // fails and the plain clause is tried.
                    if (cursor.c.MoveNext()==false)
                    {
                        goto L1;
                    }
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            // Block form detected; returning null makes the caller's package loop treat it as no
            // Package.
            L0:
            cursor.c.SyncParent();
            return null;
            L2:
            Token packageToken = default(Token);
            SclQualId qualIdMatch = default(SclQualId);
            SclQualId qualId = default(SclQualId);
            // The second alternative allocates a fresh cursor, so nothing the probe consumed
            // carries over into it.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PACKAGE, this, default(RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                        goto L3;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                    }
                    packageToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    qualIdMatch = QualId(in fragment);
                    if (FailOps.MλIsFail(qualIdMatch))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        qualId = qualIdMatch;
                        goto L4;
                    }
                }
            }
            L3:
            cursor.c.Reset(start);
            goto L5;
            L4:
            cursor.c.SyncParent();
            return CreatePackage(packageToken, qualId);
            L5:
            return null;
        }

        /// <summary>
        /// Fragment wrapper around the cursor-level Semi overload, called with a null second
        /// argument. On a match it syncs the parent cursor and returns the separator node;
        /// otherwise it resets to the start and returns null.
        /// </summary>
        private SclSemi Semi(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            SclSemi semiMatch = default(SclSemi);
            SclSemi semi = default(SclSemi);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                semiMatch = Semi(ref cursor.c, null);
                if ((FailOps.MλIsFail(semiMatch)==false))
                {
                    semi = semiMatch;
                    goto L0;
                }
            }
            cursor.c.Reset(start);
            goto L1;
            L0:
            cursor.c.SyncParent();
            return semi;
            L1:
            return null;
        }

        /// <summary>
        /// Matches one or more TopStat items separated by whatever SemiAsTokenOrTmplStatRecovery
        /// accepts, and builds the sequence from both lists. A missing first TopStat fails the
        /// rule. A trailing separator is removed by the final truncation: `s1 ; s2 ;` gives two
        /// statements and one separator.
        /// </summary>
        private SclTopStatSeq TopStatSeq(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            SclTopStat firstTopStat = default(SclTopStat);
            IList<SclTopStat> topStats = default(IList<SclTopStat>);
            Token semi = default(Token);
            IList<Token> semis = default(IList<Token>);
            SclTopStat nextTopStat = default(SclTopStat);
            TopStatSemiCounts<int, int> counts = default(TopStatSemiCounts<int, int>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                firstTopStat = TopStat(in fragment);
                if (FailOps.MλIsFail(firstTopStat))
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref topStats, firstTopStat);
                    counts = new TopStatSemiCounts<int, int>((topStats != null ? topStats.Count : 0), (semis != null ? semis.Count : 0));
                    while (true)
                    {
                        semi = SemiAsTokenOrTmplStatRecovery(ref cursor.c);
                        if (FailOps.MλIsFail(semi))
                        {
                            break;
                        }
                        MatcherOps.AddBinding(ref semis, semi);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        nextTopStat = TopStat(in fragment);
                        if (FailOps.MλIsFail(nextTopStat))
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            MatcherOps.AddBinding(ref topStats, nextTopStat);
                            counts = new TopStatSemiCounts<int, int>((topStats != null ? topStats.Count : 0), (semis != null ? semis.Count : 0));
                        }
                    }
                    MatcherOps.SetLength(topStats, counts.tds);
                    MatcherOps.SetLength(semis, counts.semis);
                    goto L0;
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return CreateTopStatSeq(topStats, semis);
            L2:
            return null;
        }

        /// <summary>
        /// Uses the generic Seq helper to match IDENT tokens separated by COMMA, with at least one
        /// and at most int.MaxValue identifiers. Identifiers and commas go into separate lists, and
        /// the Ids node is built from both.
        /// </summary>
        private SclIds Ids(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int start = 0;
            IList<Token> ids = default(IList<Token>);
            IList<Token> commas = default(IList<Token>);
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                if ((NullableFailOps.MλIsFail(Seq(ref fragment, Tokens._IDENT, Tokens._COMMA, ref ids, ref commas, false, 1, int.MaxValue)) == false))
                {
                    cursor.c.Sync();
                    // Besides the Seq result, the collected identifier list must itself not count
                    // as a failure before the checkpoint is committed; otherwise the rollback
                    // below undoes the sync.
                    if (FailOps.MλIsFail(ids) == false)
                    {
                        cursor.c.Commit();
                        goto L0;
                    }
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(start);
            goto L1;
            L0:
            cursor.c.SyncParent();
            return CreateIds(ids, commas);
            L1:
            return null;
        }
    }
}
