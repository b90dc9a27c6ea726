/*
 * Matches Vt SQL syntax-tree nodes against per-property sub-matchers and turns each matcher back
 * into a textual pattern. Each nested matcher first tests the node's runtime type and then hands
 * each property to the sub-matcher it holds. Match returns one combined result and takes no
 * context. MultiMatchCompound threads the incoming result through the properties in declaration
 * order and yields every result that survives all of them. GenerateMatchinePattern writes a
 * parenthesised type pattern with one property clause per property, joined by '&', and lets the
 * same sub-matcher write each clause body; matchers for node types without properties only test
 * the type.
 */
namespace Miberia.Vt.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class VtIntoClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way the clause's five properties can match, in the order
            /// LocalGlobal, TempTemporary, Table, Arguments, OnCommitScope. Each stage starts from
            /// the result produced by the stage before it, so the innermost yield walks the product
            /// depth-first. For example, suppose LocalGlobal gives 2 results, TempTemporary and
            /// Table give 1 each, Arguments gives 3 and OnCommitScope gives 1 for each input. Then
            /// 2×1×1×3×1 = 6 results come out, grouped by LocalGlobal result. A node of another
            /// type, or null, yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currBs1 is overwritten at every stage. Each loop resets it from its own match
                // before an inner stage reads it, so a value left behind by a finished inner loop
                // never reaches the next outer iteration.
                IMatchResult currBs1 = currBs;
                if (compound is VtIntoClause)
                {
                    VtIntoClause c = (VtIntoClause)compound;
                    IEnumerable<IMatchResult> localGlobalMatches;
                    // The same optional-property rule is applied to LocalGlobal, TempTemporary,
                    // Table and OnCommitScope. A present value with a specified matcher is
                    // delegated to that matcher. An absent value with no matcher passes the
                    // current result through unchanged. A value without a matcher, or a matcher
                    // without a value, means the node cannot fit the pattern.
                    if (c.LocalGlobal.HasValue && LocalGlobalPropMatcher.Specified)
                    {
                        localGlobalMatches = LocalGlobalPropMatcher.Matcher.MultiMatchAtom(c.LocalGlobal.Value, currBs1, ctxt);
                    }
                    else if (!c.LocalGlobal.HasValue && !LocalGlobalPropMatcher.Specified)
                    {
                        // A one-element sequence keeps the loop shape uniform: the next stage runs
                        // exactly once, on the unchanged result.
                        localGlobalMatches = MatchResult.SingleElementSequence(currBs1);
                    }
                    else
                    {
                        // Presence of the value and of the pattern disagree, so the whole clause
                        // fails and the sequence is empty.
                        yield break;
                    }
                    foreach (IMatchResult localGlobalMatch in localGlobalMatches)
                    {
                        IEnumerable<IMatchResult> tempTemporaryMatches;
                        currBs1 = localGlobalMatch;
                        // This check reads only the node and the matcher, never localGlobalMatch,
                        // so it has the same outcome on every LocalGlobal iteration.
                        if (c.TempTemporary.HasValue && TempTemporaryPropMatcher.Specified)
                        {
                            tempTemporaryMatches = TempTemporaryPropMatcher.Matcher.MultiMatchAtom(c.TempTemporary.Value, currBs1, ctxt);
                        }
                        else if (!c.TempTemporary.HasValue && !TempTemporaryPropMatcher.Specified)
                        {
                            tempTemporaryMatches = MatchResult.SingleElementSequence(currBs1);
                        }
                        else
                        {
                            // This leaves the LocalGlobal loop, which ends the method. It fires on
                            // the first iteration, before anything has been yielded, so the caller
                            // gets an empty sequence just as with yield break.
                            break;
                        }
                        foreach (IMatchResult tempTemporaryMatch in tempTemporaryMatches)
                        {
                            IEnumerable<IMatchResult> tableMatches;
                            currBs1 = tempTemporaryMatch;
                            // Table is matched as an atom, like the two properties before it. Its
                            // mismatch case also exits before any yield, because the condition
                            // depends only on the node and the matcher.
                            if (c.Table.HasValue && TablePropMatcher.Specified)
                            {
                                tableMatches = TablePropMatcher.Matcher.MultiMatchAtom(c.Table.Value, currBs1, ctxt);
                            }
                            else if (!c.Table.HasValue && !TablePropMatcher.Specified)
                            {
                                tableMatches = MatchResult.SingleElementSequence(currBs1);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (IMatchResult tableMatch in tableMatches)
                            {
                                IEnumerable<IMatchResult> onCommitScopeMatches;
                                currBs1 = tableMatch;
                                // Arguments has no presence check: the list matcher always runs on
                                // c.Arguments, and every result it yields becomes the input to the
                                // OnCommitScope stage. If it yields nothing, this path of the
                                // clause yields nothing.
                                foreach (IMatchResult argumentsMatch in ArgumentsPropMatcher
                                    .MultiMatch(0, c.Arguments, currBs1, ctxt))
                                {
                                    currBs1 = argumentsMatch;
                                    // OnCommitScope holds a compound node rather than an atom, so
                                    // its value goes to MultiMatchCompound instead of
                                    // MultiMatchAtom.
                                    if (c.OnCommitScope.HasValue && OnCommitScopePropMatcher.Specified)
                                    {
                                        onCommitScopeMatches = OnCommitScopePropMatcher.Matcher.MultiMatchCompound(c.OnCommitScope.Value, 
                                            currBs1, ctxt);
                                    }
                                    else if (!c.OnCommitScope.HasValue && !OnCommitScopePropMatcher.Specified)
                                    {
                                        onCommitScopeMatches = MatchResult.SingleElementSequence(currBs1);
                                    }
                                    else
                                    {
                                        // This check sits inside the Arguments loop, yet it still
                                        // fails before the first yield, because its outcome does
                                        // not depend on argumentsMatch.
                                        yield break;
                                    }
                                    foreach (IMatchResult onCommitScopeMatch in onCommitScopeMatches)
                                    {
                                        currBs1 = onCommitScopeMatch;
                                        // Each result yielded here carries the effects of all five
                                        // stages. Results are produced lazily, so a caller that
                                        // stops early never computes the remaining combinations.
                                        yield return currBs1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns A to E the output is (VtIntoClause _: ((@`_.LocalGlobal`
            /// :A)&amp;(@`_.TempTemporary` :B)&amp;(@`_.Table` :C)&amp;(@`_.Arguments`
            /// :D)&amp;(@`_.OnCommitScope` :E))). Every property gets a clause even when its
            /// sub-matcher is not specified, and what is written in that case comes from the
            /// sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtIntoClause _");
                // ': (' opens the property group, and the ')' added after the last clause closes
                // it. The '(' written before the type name is closed by the final ')'.
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LocalGlobal` :");
                LocalGlobalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' joins property clauses so that all of them must hold together. It is written
                // only between clauses, never before the first or after the last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TempTemporary` :");
                TempTemporaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Table` :");
                TablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnCommitScope` :");
                OnCommitScopePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group and then the outer parenthesis; dropping either one
                // leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for a node type without properties: it checks only the runtime type and holds no
        /// sub-matchers.
        /// </summary>
        public class VtLimitAllMatcher : BaseTypeMatcher
        {
            public VtLimitAllMatcher()
            {
            }

            /// <summary>
            /// Returns a fresh successful result for a VtLimitAll node and MatchResult.Fail for
            /// anything else. That includes other Vt node types and null, since a null reference
            /// never passes an 'is' test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtLimitAll)
                {
                    _ = (VtLimitAll)compound;
                    baseResult = new MatchResult(true);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// For a VtLimitAll node, yields the incoming result unchanged exactly once, because
            /// there is nothing further to bind. Any other node yields an empty sequence, so an
            /// enclosing loop such as those in VtIntoClauseMatcher produces nothing along that
            /// path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtLimitAll)
                {
                    _ = (VtLimitAll)compound;
                    yield return currBs1;
                }
            }

            /// <summary>
            /// Type-only pattern: '(VtLimitAll _)', with no property group and no '&amp;'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtLimitAll _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a VtOnCommitScope through its single DeletePreserve atom.
        /// </summary>
        public class VtOnCommitScopeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the DeletePreserve atom. The constructor sets it, and it is read by
            /// all three overrides.
            /// </summary>
            private IMatcher DeletePreservePropMatcher;

            public VtOnCommitScopeMatcher(IMatcher DeletePreservePropMatcher)
            {
                this.DeletePreservePropMatcher = DeletePreservePropMatcher;
            }

            /// <summary>
            /// Starts from success and then checks DeletePreserve with MatchAtom. A failing
            /// sub-result is returned as it is, without combining, so the caller sees the
            /// sub-matcher's own failure. A passing sub-result is combined onto the fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtOnCommitScope)
                {
                    IMatchResult bodyResult;
                    VtOnCommitScope node = (VtOnCommitScope)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = DeletePreservePropMatcher.MatchAtom(node.DeletePreserve);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Yields one result per way DeletePreserve matches, each built on currBs. Zero
            /// sub-matches give zero results, and the wrong node type gives none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtOnCommitScope)
                {
                    VtOnCommitScope node = (VtOnCommitScope)compound;
                    foreach (IMatchResult match in DeletePreservePropMatcher.MultiMatchAtom(node.DeletePreserve, currBs1, ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern X the output is (VtOnCommitScope _: ((@`_.DeletePreserve` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtOnCommitScope _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DeletePreserve` :");
                DeletePreservePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same single-property scheme as VtOnCommitScopeMatcher, applied here to the Keyword atom
        /// of a VtProjectionClause.
        /// </summary>
        public class VtProjectionClauseMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            public VtProjectionClauseMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// The wrong type gives MatchResult.Fail. Otherwise the outcome is the Keyword
            /// sub-match, which is combined onto a fresh success only when it succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtProjectionClause)
                {
                    IMatchResult bodyResult;
                    VtProjectionClause node = (VtProjectionClause)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// One yielded result per Keyword match, each starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtProjectionClause)
                {
                    VtProjectionClause node = (VtProjectionClause)compound;
                    foreach (IMatchResult match in KeywordPropMatcher.MultiMatchAtom(node.Keyword, currBs1, ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern K the output is (VtProjectionClause _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtProjectionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// ProjectionsList is a compound, so both match paths use the sub-matcher's Compound entry
        /// points rather than the Atom ones used for keywords.
        /// </summary>
        public class VtProjectionsListMatcher : BaseTypeMatcher
        {
            private IMatcher ProjectionsListPropMatcher;

            public VtProjectionsListMatcher(IMatcher ProjectionsListPropMatcher)
            {
                this.ProjectionsListPropMatcher = ProjectionsListPropMatcher;
            }

            /// <summary>
            /// Returns the sub-matcher's failing result unchanged when ProjectionsList does not
            /// match. On success it combines that result onto a fresh success, and for any other
            /// node type it returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtProjectionsList)
                {
                    IMatchResult bodyResult;
                    VtProjectionsList node = (VtProjectionsList)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = ProjectionsListPropMatcher.MatchCompound(node.ProjectionsList);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Passes currBs and the context down to the ProjectionsList matcher and re-yields each
            /// of its results. The number of results equals the number of ways the inner list
            /// matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtProjectionsList)
                {
                    VtProjectionsList node = (VtProjectionsList)compound;
                    foreach (IMatchResult match in ProjectionsListPropMatcher.MultiMatchCompound(node.ProjectionsList,
                        currBs1, ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern P the output is (VtProjectionsList _: ((@`_.ProjectionsList` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtProjectionsList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProjectionsList` :");
                ProjectionsListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a VtRoutineBodyCompoundStat through its CompoundStat child, which is matched as
        /// a compound node.
        /// </summary>
        public class VtRoutineBodyCompoundStatMatcher : BaseTypeMatcher
        {
            private IMatcher CompoundStatPropMatcher;

            public VtRoutineBodyCompoundStatMatcher(IMatcher CompoundStatPropMatcher)
            {
                this.CompoundStatPropMatcher = CompoundStatPropMatcher;
            }

            /// <summary>
            /// Early return keeps a failing CompoundStat result as the answer. Only a success is
            /// combined onto the fresh success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtRoutineBodyCompoundStat)
                {
                    IMatchResult bodyResult;
                    VtRoutineBodyCompoundStat node = (VtRoutineBodyCompoundStat)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = CompoundStatPropMatcher.MatchCompound(node.CompoundStat);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Re-yields every CompoundStat match built on currBs, in the order the sub-matcher
            /// yields them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtRoutineBodyCompoundStat)
                {
                    VtRoutineBodyCompoundStat node = (VtRoutineBodyCompoundStat)compound;
                    foreach (IMatchResult match in CompoundStatPropMatcher.MultiMatchCompound(node.CompoundStat, currBs1,
                        ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern S the output is (VtRoutineBodyCompoundStat _: ((@`_.CompoundStat`
            /// :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtRoutineBodyCompoundStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CompoundStat` :");
                CompoundStatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for VtSegmentationSpec; no property of the node takes part in
        /// matching.
        /// </summary>
        public class VtSegmentationSpecMatcher : BaseTypeMatcher
        {
            public VtSegmentationSpecMatcher()
            {
            }

            /// <summary>
            /// A fresh success for any VtSegmentationSpec node, whatever its contents, and
            /// MatchResult.Fail otherwise.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtSegmentationSpec)
                {
                    _ = (VtSegmentationSpec)compound;
                    baseResult = new MatchResult(true);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Yields currBs exactly once for a matching type and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtSegmentationSpec)
                {
                    _ = (VtSegmentationSpec)compound;
                    yield return currBs1;
                }
            }

            /// <summary>
            /// Writes '(VtSegmentationSpec _)' with no property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSegmentationSpec _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a VtSpecificLanguage through its Keyword atom, in the same way
        /// VtProjectionClauseMatcher does.
        /// </summary>
        public class VtSpecificLanguageMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;

            public VtSpecificLanguageMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// A failing Keyword result is returned as it is. A passing one is combined onto a
            /// fresh success, and any other node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtSpecificLanguage)
                {
                    IMatchResult bodyResult;
                    VtSpecificLanguage node = (VtSpecificLanguage)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = KeywordPropMatcher.MatchAtom(node.Keyword);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// One result per Keyword atom match, each extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtSpecificLanguage)
                {
                    VtSpecificLanguage node = (VtSpecificLanguage)compound;
                    foreach (IMatchResult match in KeywordPropMatcher.MultiMatchAtom(node.Keyword, currBs1, ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern K the output is (VtSpecificLanguage _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtSpecificLanguage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a VtStat by delegating its Stat child, a compound node, to the sub-matcher.
        /// </summary>
        public class VtStatMatcher : BaseTypeMatcher
        {
            private IMatcher StatPropMatcher;

            public VtStatMatcher(IMatcher StatPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
            }

            /// <summary>
            /// The wrong type gives MatchResult.Fail. A Stat failure is returned unchanged, and a
            /// Stat success is combined onto a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtStat)
                {
                    IMatchResult bodyResult;
                    VtStat node = (VtStat)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = StatPropMatcher.MatchCompound(node.Stat);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Each Stat match built on currBs is passed straight through, and an empty
            /// sub-sequence gives an empty result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtStat)
                {
                    VtStat node = (VtStat)compound;
                    foreach (IMatchResult match in StatPropMatcher.MultiMatchCompound(node.Stat, currBs1, ctxt))
                    {
                        currBs1 = match;
                        yield return currBs1;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern S the output is (VtStat _: ((@`_.Stat` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for VtUnsegmentedClause, which succeeds on the type test alone.
        /// </summary>
        public class VtUnsegmentedClauseMatcher : BaseTypeMatcher
        {
            public VtUnsegmentedClauseMatcher()
            {
            }

            /// <summary>
            /// A fresh success for a VtUnsegmentedClause node and MatchResult.Fail for any other
            /// node or null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtUnsegmentedClause)
                {
                    _ = (VtUnsegmentedClause)compound;
                    baseResult = new MatchResult(true);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Yields currBs unchanged once for the right type; otherwise the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
                IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtUnsegmentedClause)
                {
                    _ = (VtUnsegmentedClause)compound;
                    yield return currBs1;
                }
            }

            /// <summary>
            /// Writes '(VtUnsegmentedClause _)' with no property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtUnsegmentedClause _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a VtValueArgument through two compound children, Name and Value, always in that
        /// order.
        /// </summary>
        public class VtValueArgumentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Name child; it is consulted before ValuePropMatcher on every
            /// path.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Sub-matcher for the Value child; it is reached only once Name has matched.
            /// </summary>
            private IMatcher ValuePropMatcher;

            public VtValueArgumentMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            /// Checks Name before Value and returns at the first failing sub-result, so Value is
            /// not evaluated when Name fails. Only when both succeed are both results combined,
            /// Name first, onto the fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult baseResult;
                if (compound is VtValueArgument)
                {
                    IMatchResult bodyResult;
                    VtValueArgument node = (VtValueArgument)compound;
                    baseResult = new MatchResult(true);
                    bodyResult = NamePropMatcher.MatchCompound(node.Name);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                    bodyResult = ValuePropMatcher.MatchCompound(node.Value);
                    if (!bodyResult.Success)
                    {
                        return bodyResult;
                    }
                    baseResult = baseResult.Combine(bodyResult);
                }
                else
                {
                    baseResult = MatchResult.Fail;
                }
                return baseResult;
            }

            /// <summary>
            /// Value is matched afresh against each Name result, so each Value match can build on
            /// what that Name match produced. For example, 2 Name results with 3 Value results each
            /// give 6 results, grouped by Name result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
                IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBs1 = currBs;
                if (compound is VtValueArgument)
                {
                    VtValueArgument c = (VtValueArgument)compound;
                    foreach (IMatchResult nameMatch in NamePropMatcher.MultiMatchCompound(c.Name, currBs1, ctxt))
                    {
                        // Reset from the outer match before Value runs, so the result left over
                        // from the previous Name iteration's inner loop is not reused.
                        currBs1 = nameMatch;
                        foreach (IMatchResult valueMatch in ValuePropMatcher.MultiMatchCompound(c.Value, currBs1, ctxt))
                        {
                            currBs1 = valueMatch;
                            yield return currBs1;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns N and V the output is (VtValueArgument _: ((@`_.Name`
            /// :N)&amp;(@`_.Value` :V))), and both clauses must hold.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("VtValueArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
