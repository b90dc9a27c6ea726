/*
 * Defines pattern matchers for a group of Oracle SQL AST node types, each nested in
 * MatcherProcessor and built on BaseTypeMatcher. Each matcher is constructed with one sub-matcher
 * per node property and offers three operations. Match tests a node once and returns a single
 * result. MultiMatchCompound lazily enumerates every way the node can match, threading an
 * accumulated result through the property sub-matchers in declaration order.
 * GenerateMatchinePattern writes a textual form of the pattern into a StringBuilder. Choice
 * properties match only when the node's Kind equals the matcher's Kind, optional properties only
 * when presence agrees with whether the matcher was specified, and sequence properties are matched
 * from index 0.
 */
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Sql.Ast.AMG;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matcher for the <see cref="OraSortColumnOption"/> node.
        /// </summary>
        public partial class OraSortColumnOptionMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Only the runtime type is checked because this node has no property sub-matchers, so
            /// any OraSortColumnOption, or any subclass the is test accepts, succeeds with a fresh
            /// successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraSortColumnOption )
                {
                    bs = new MatchResult(true);
                }
                else
                {
                    // A node of any other type, including null, fails the is test and lands here.
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Yields the incoming result unchanged exactly once for a matching node and nothing
            /// otherwise, so a caller chaining matchers gets either one continuation that adds
            /// nothing to currBs or no continuation at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraSortColumnOption )
                {
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Emits "(OraSortColumnOption _)", which is the type name with its placeholder and no
            /// property clauses, because there are no properties to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraSortColumnOption _");

                

                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraStoreAsObjectOrFile"/> node.
        /// </summary>
        public class OraStoreAsObjectOrFileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraStoreAsObjectOrFile.StoreAsOptions"/> property.
            /// </summary>
            private ChoiceMatcher StoreAsOptionsPropMatcher;

            /// <summary>
            /// Keeps the choice matcher for StoreAsOptions; all three methods of this class read
            /// it, and the constructor only stores it.
            /// </summary>
            public OraStoreAsObjectOrFileMatcher(ChoiceMatcher StoreAsOptionsPropMatcher)
            {
                this.StoreAsOptionsPropMatcher = StoreAsOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraStoreAsObjectOrFile)
                {
                    // The cast cannot fail because the is test above has already passed.
                    var c = (OraStoreAsObjectOrFile)compound;
                    // Starts from a success so that each property sub-result can be folded in with
                    // Combine.
                    bs = new MatchResult(true);
                    IMatchResult choiceBS;
                    // The matcher commits to one alternative through its Kind, and the node must
                    // hold that same alternative before its payload is examined; otherwise the
                    // choice fails without calling the inner matcher.
                    if (c.StoreAsOptions.Kind == StoreAsOptionsPropMatcher.Kind)
                    {
                        // Kind 1 selects Value1 and kind 2 selects Value2, and either payload is
                        // handed to the same inner Matcher through MatchCompound.
                        if (c.StoreAsOptions.Kind == 1)
                        {
                            choiceBS = StoreAsOptionsPropMatcher.Matcher.MatchCompound(c.StoreAsOptions.Value1);
                        }
                        else if (c.StoreAsOptions.Kind == 2)
                        {
                            choiceBS = StoreAsOptionsPropMatcher.Matcher.MatchCompound(c.StoreAsOptions.Value2);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 fails even when node and matcher agree on
                            // it, so only a two-alternative choice can succeed here.
                            choiceBS = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        choiceBS = MatchResult.Fail;
                    }
                    // On failure the failing sub-result itself is returned rather than
                    // MatchResult.Fail, so whatever it carries reaches the caller unchanged and
                    // the combined result is never built.
                    if (!choiceBS.Success)
                    {
                        return choiceBS;
                    }
                    // Only a successful choice result reaches Combine, so bs stays a success
                    // whenever this line runs.
                    bs = bs.Combine(choiceBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Lazily yields one result per way the selected payload matches, with each result
            /// produced by the inner matcher extending the running result bs. A wrong type, a Kind
            /// mismatch, or a Kind other than 1 or 2 produces an empty sequence rather than a
            /// failure object.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraStoreAsObjectOrFile)
                {
                    var c = (OraStoreAsObjectOrFile)compound;
                    if (c.StoreAsOptions.Kind == StoreAsOptionsPropMatcher.Kind)
                    {
                        if (c.StoreAsOptions.Kind == 1)
                        {
                            foreach (var choiceBS in StoreAsOptionsPropMatcher.Matcher.MultiMatchCompound(c.StoreAsOptions.Value1, bs, ctxt))
                            {
                                // The inner call received bs once, when the foreach began, so
                                // reassigning bs here changes only the value handed out and not
                                // the input of later alternatives.
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                        else if (c.StoreAsOptions.Kind == 2)
                        {
                            foreach (var choiceBS in StoreAsOptionsPropMatcher.Matcher.MultiMatchCompound(c.StoreAsOptions.Value2, bs, ctxt))
                            {
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For a StoreAsOptions choice matcher that writes P, the output is
            /// "(OraStoreAsObjectOrFile _: ((@`_.StoreAsOptions` :P)))". The three closing
            /// parentheses balance the single property clause, the property list and the outer
            /// group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraStoreAsObjectOrFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StoreAsOptions` :");
                StoreAsOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraSubstitutableColumnClause"/> node.
        /// </summary>
        public class OraSubstitutableColumnClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraSubstitutableColumnClause.Condition"/> property.
            /// </summary>
            private ChoiceMatcher ConditionPropMatcher;

            public OraSubstitutableColumnClauseMatcher(ChoiceMatcher ConditionPropMatcher)
            {
                this.ConditionPropMatcher = ConditionPropMatcher;
            }

            /// <summary>
            /// Applies the same choice rule to Condition: the node's Condition Kind must equal the
            /// matcher's Kind and be 1 or 2, and then the selected payload must satisfy the inner
            /// matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraSubstitutableColumnClause)
                {
                    var c = (OraSubstitutableColumnClause)compound;
                    bs = new MatchResult(true);
                    IMatchResult choiceBS;
                    // If, for example, the matcher was built for kind 2 and the node holds kind 1,
                    // this test fails and the result is MatchResult.Fail without looking at
                    // Value1.
                    if (c.Condition.Kind == ConditionPropMatcher.Kind)
                    {
                        if (c.Condition.Kind == 1)
                        {
                            choiceBS = ConditionPropMatcher.Matcher.MatchCompound(c.Condition.Value1);
                        }
                        else if (c.Condition.Kind == 2)
                        {
                            choiceBS = ConditionPropMatcher.Matcher.MatchCompound(c.Condition.Value2);
                        }
                        else
                        {
                            choiceBS = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        choiceBS = MatchResult.Fail;
                    }
                    // Short-circuits with the failing result; only a successful choice result is
                    // combined into bs.
                    if (!choiceBS.Success)
                    {
                        return choiceBS;
                    }
                    bs = bs.Combine(choiceBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Produces nothing for a wrong type or an unmatched Condition alternative; otherwise
            /// each inner match of the selected payload, already built on currBs, is yielded in
            /// turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraSubstitutableColumnClause)
                {
                    var c = (OraSubstitutableColumnClause)compound;
                    if (c.Condition.Kind == ConditionPropMatcher.Kind)
                    {
                        if (c.Condition.Kind == 1)
                        {
                            foreach (var choiceBS in ConditionPropMatcher.Matcher.MultiMatchCompound(c.Condition.Value1, bs, ctxt))
                            {
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                        else if (c.Condition.Kind == 2)
                        {
                            foreach (var choiceBS in ConditionPropMatcher.Matcher.MultiMatchCompound(c.Condition.Value2, bs, ctxt))
                            {
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the same shape as the other single-property matchers with Condition as the
            /// property path, giving "(OraSubstitutableColumnClause _: ((@`_.Condition` :P)))" for
            /// an inner pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraSubstitutableColumnClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraSupplementalIdKeyClause"/> node.
        /// </summary>
        public class OraSupplementalIdKeyClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraSupplementalIdKeyClause.SupplementalIdKey"/> property.
            /// </summary>
            private ISeqMatcher<OraAllPrimaryUniqueForeignItem> SupplementalIdKeyPropMatcher;

            /// <summary>
            /// Keeps the sequence matcher applied to the SupplementalIdKey list of
            /// OraAllPrimaryUniqueForeignItem elements.
            /// </summary>
            public OraSupplementalIdKeyClauseMatcher(ISeqMatcher<OraAllPrimaryUniqueForeignItem> SupplementalIdKeyPropMatcher)
            {
                this.SupplementalIdKeyPropMatcher = SupplementalIdKeyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraSupplementalIdKeyClause)
                {
                    var c = (OraSupplementalIdKeyClause)compound;
                    bs = new MatchResult(true);
                    // The sequence matcher is started at index 0, so the pattern is applied to
                    // SupplementalIdKey from its first element; how much of the sequence must be
                    // consumed is decided inside the sequence matcher.
                    var sequenceMatchResult = SupplementalIdKeyPropMatcher.Match(0, c.SupplementalIdKey);
                    if (!sequenceMatchResult.Success)
                    {
                        // The failing sequence result is returned as is, so the successful start
                        // value created above is discarded.
                        return sequenceMatchResult;
                    }
                    bs = bs.Combine(sequenceMatchResult);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Each alternative that the sequence matcher enumerates from index 0 becomes one
            /// yielded result, built on currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraSupplementalIdKeyClause)
                {
                    var c = (OraSupplementalIdKeyClause)compound;
                    foreach (var choiceBS in SupplementalIdKeyPropMatcher.MultiMatch(0, c.SupplementalIdKey, bs, ctxt))
                    {
                        // bs follows the latest alternative only for the value yielded; MultiMatch
                        // already received its input when the loop began.
                        bs = choiceBS;
                        yield return bs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraSupplementalIdKeyClause _");
                builder.Append(": (");
                builder.Append("(");
                // The property path is written as a back-quoted member access on the placeholder,
                // followed by the sequence matcher's own pattern text.
                builder.Append("@`_.SupplementalIdKey` :");
                SupplementalIdKeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraSupplementalLoggingProps"/> node.
        /// </summary>
        public class OraSupplementalLoggingPropsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraSupplementalLoggingProps.SupplementalLogDescription"/> property.
            /// </summary>
            private ChoiceMatcher SupplementalLogDescriptionPropMatcher;

            /// <summary>
            /// Keeps the choice matcher tested against SupplementalLogDescription.
            /// </summary>
            public OraSupplementalLoggingPropsMatcher(ChoiceMatcher SupplementalLogDescriptionPropMatcher)
            {
                this.SupplementalLogDescriptionPropMatcher = SupplementalLogDescriptionPropMatcher;
            }

            /// <summary>
            /// Follows the same Kind rule as the other choice properties: the node's
            /// SupplementalLogDescription must carry the matcher's Kind, and only kinds 1 and 2
            /// lead to the inner matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraSupplementalLoggingProps)
                {
                    var c = (OraSupplementalLoggingProps)compound;
                    bs = new MatchResult(true);
                    IMatchResult choiceBS;
                    // Comparing Kinds first means the inner matcher is never called with a payload
                    // from the other alternative.
                    if (c.SupplementalLogDescription.Kind == SupplementalLogDescriptionPropMatcher.Kind)
                    {
                        if (c.SupplementalLogDescription.Kind == 1)
                        {
                            choiceBS = SupplementalLogDescriptionPropMatcher.Matcher.MatchCompound(c.SupplementalLogDescription.Value1);
                        }
                        else if (c.SupplementalLogDescription.Kind == 2)
                        {
                            choiceBS = SupplementalLogDescriptionPropMatcher.Matcher.MatchCompound(c.SupplementalLogDescription.Value2);
                        }
                        else
                        {
                            // An agreed Kind outside 1 and 2 still fails.
                            choiceBS = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        choiceBS = MatchResult.Fail;
                    }
                    // The failing result returns directly, so Combine is never reached with a
                    // failure.
                    if (!choiceBS.Success)
                    {
                        return choiceBS;
                    }
                    bs = bs.Combine(choiceBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Yields nothing for a wrong type, a Kind mismatch, or an unsupported Kind; otherwise
            /// yields every result the inner matcher enumerates for the selected payload, each
            /// extending currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraSupplementalLoggingProps)
                {
                    var c = (OraSupplementalLoggingProps)compound;
                    if (c.SupplementalLogDescription.Kind == SupplementalLogDescriptionPropMatcher.Kind)
                    {
                        if (c.SupplementalLogDescription.Kind == 1)
                        {
                            foreach (var choiceBS in SupplementalLogDescriptionPropMatcher.Matcher.MultiMatchCompound(c.SupplementalLogDescription.Value1, bs, ctxt))
                            {
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                        else if (c.SupplementalLogDescription.Kind == 2)
                        {
                            foreach (var choiceBS in SupplementalLogDescriptionPropMatcher.Matcher.MultiMatchCompound(c.SupplementalLogDescription.Value2, bs, ctxt))
                            {
                                bs = choiceBS;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraSupplementalLoggingProps _: ((@`_.SupplementalLogDescription` :P)))" for
            /// an inner pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraSupplementalLoggingProps _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SupplementalLogDescription` :");
                SupplementalLogDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraSupplementalLogGrpClause"/> node.
        /// </summary>
        public class OraSupplementalLogGrpClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraSupplementalLogGrpClause.GroupName"/> property.
            /// </summary>
            private IMatcher GroupNamePropMatcher;

            /// <summary>
            /// Matcher for the <see cref="OraSupplementalLogGrpClause.ColumnsSequence"/> property.
            /// </summary>
            private ISeqMatcher<OraColumnNoLog> ColumnsSequencePropMatcher;

            /// <summary>
            /// Matcher for the <see cref="OraSupplementalLogGrpClause.Always"/> property.
            /// </summary>
            private OptionMatcher AlwaysPropMatcher;

            /// <summary>
            /// Takes one matcher per property in the order GroupName, ColumnsSequence, Always,
            /// which is also the order in which Match tests them and GenerateMatchinePattern writes
            /// them.
            /// </summary>
            public OraSupplementalLogGrpClauseMatcher(IMatcher GroupNamePropMatcher, ISeqMatcher<OraColumnNoLog> ColumnsSequencePropMatcher, OptionMatcher AlwaysPropMatcher)
            {
                this.GroupNamePropMatcher = GroupNamePropMatcher;
                this.ColumnsSequencePropMatcher = ColumnsSequencePropMatcher;
                this.AlwaysPropMatcher = AlwaysPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraSupplementalLogGrpClause)
                {
                    var c = (OraSupplementalLogGrpClause)compound;
                    bs = new MatchResult(true);
                    IMatchResult fldBS;
                    // GroupName is a compound child and is matched first; a failure here skips the
                    // sequence and option checks entirely.
                    fldBS = GroupNamePropMatcher.MatchCompound(c.GroupName);
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                    // ColumnsSequence is matched by the sequence matcher from index 0, and this
                    // runs only after GroupName succeeded.
                    fldBS = ColumnsSequencePropMatcher.Match(0, c.ColumnsSequence);
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                    // Optional Always: when the node has a value and the matcher is specified, the
                    // value is matched as an atom; when neither holds, the property counts as a
                    // match. A value with an unspecified matcher, or a missing value with a
                    // specified one, fails; for example, Always absent with a specified matcher
                    // falls to the Fail branch.
                    if (c.Always.HasValue && AlwaysPropMatcher.Specified)
                    {
                        fldBS = AlwaysPropMatcher.Matcher.MatchAtom(c.Always.Value);
                    }
                    else if (!c.Always.HasValue && !AlwaysPropMatcher.Specified)
                    {
                        fldBS = new MatchResult(true);
                    }
                    else
                    {
                        fldBS = MatchResult.Fail;
                    }
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    // Reaching this line means all three properties matched, so bs is the
                    // combination of three successful sub-results.
                    bs = bs.Combine(fldBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Builds a nested enumeration: for each way GroupName matches, each way
            /// ColumnsSequence then matches, and each way Always then matches, one result is
            /// yielded. If GroupName yields 2 results and each is followed by 3 sequence results
            /// and 1 Always result, 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraSupplementalLogGrpClause)
                {
                    var c = (OraSupplementalLogGrpClause)compound;
                    foreach (var fldBS in GroupNamePropMatcher.MultiMatchCompound(c.GroupName, bs, ctxt))
                    {
                        // bs carries the outer alternative into the next sub-matcher, so each
                        // inner call extends the specific GroupName match chosen above it.
                        bs = fldBS;
                        foreach (var fldBS2 in ColumnsSequencePropMatcher.MultiMatch(0, c.ColumnsSequence, bs, ctxt))
                        {
                            bs = fldBS2;
                            IEnumerable<IMatchResult> optForComp1;
                            if (c.Always.HasValue && AlwaysPropMatcher.Specified)
                            {
                                optForComp1 = AlwaysPropMatcher.Matcher.MultiMatchAtom(c.Always.Value, bs, ctxt);
                            }
                            else if (!c.Always.HasValue && !AlwaysPropMatcher.Specified)
                            {
                                // With Always absent on both sides, the current result passes
                                // through as a one-element sequence, so the innermost loop still
                                // yields once.
                                optForComp1 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // The presence check depends only on the node and the matcher, not
                                // on bs, so a mismatch already occurs the first time this point is
                                // reached, before anything was yielded; yield break therefore ends
                                // the whole enumeration with no results.
                                yield break;
                            }
                            foreach (var fldBS1 in optForComp1)
                            {
                                bs = fldBS1;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraSupplementalLogGrpClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GroupName` :");
                GroupNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' joins property clauses, so the output reads "(OraSupplementalLogGrpClause _:
                // ((@`_.GroupName` :G)&(@`_.ColumnsSequence` :S)&(@`_.Always` :A)))" for
                // sub-patterns G, S and A.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnsSequence` :");
                ColumnsSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Always` :");
                AlwaysPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraTableCompression"/> node.
        /// </summary>
        public class OraTableCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraTableCompression.RowColumn"/> property.
            /// </summary>
            private OptionMatcher RowColumnPropMatcher;

            /// <summary>
            /// Matcher for the <see cref="OraTableCompression.Store"/> property.
            /// </summary>
            private OptionMatcher StorePropMatcher;

            /// <summary>
            /// Matcher for the <see cref="OraTableCompression.CompressNoCompress"/> property.
            /// </summary>
            private IMatcher CompressNoCompressPropMatcher;

            /// <summary>
            /// Matcher for the <see cref="OraTableCompression.TableCompressionOptions"/> property.
            /// </summary>
            private ISeqMatcher<OraTableCompressionOption> TableCompressionOptionsPropMatcher;

            /// <summary>
            /// Takes the four property matchers in the order RowColumn, Store, CompressNoCompress,
            /// TableCompressionOptions, the order in which Match tests them.
            /// </summary>
            public OraTableCompressionMatcher(OptionMatcher RowColumnPropMatcher, OptionMatcher StorePropMatcher, IMatcher CompressNoCompressPropMatcher, ISeqMatcher<OraTableCompressionOption> TableCompressionOptionsPropMatcher)
            {
                this.RowColumnPropMatcher = RowColumnPropMatcher;
                this.StorePropMatcher = StorePropMatcher;
                this.CompressNoCompressPropMatcher = CompressNoCompressPropMatcher;
                this.TableCompressionOptionsPropMatcher = TableCompressionOptionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraTableCompression)
                {
                    var c = (OraTableCompression)compound;
                    bs = new MatchResult(true);
                    IMatchResult fldBS;
                    // RowColumn is optional, so presence on the node must agree with whether the
                    // matcher was specified; agreement with a value leads to an atom match, and
                    // agreement on absence is an automatic success.
                    if (c.RowColumn.HasValue && RowColumnPropMatcher.Specified)
                    {
                        fldBS = RowColumnPropMatcher.Matcher.MatchAtom(c.RowColumn.Value);
                    }
                    else if (!c.RowColumn.HasValue && !RowColumnPropMatcher.Specified)
                    {
                        fldBS = new MatchResult(true);
                    }
                    else
                    {
                        fldBS = MatchResult.Fail;
                    }
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                    // Store follows the same presence rule and is checked only after RowColumn
                    // succeeded.
                    if (c.Store.HasValue && StorePropMatcher.Specified)
                    {
                        fldBS = StorePropMatcher.Matcher.MatchAtom(c.Store.Value);
                    }
                    else if (!c.Store.HasValue && !StorePropMatcher.Specified)
                    {
                        fldBS = new MatchResult(true);
                    }
                    else
                    {
                        fldBS = MatchResult.Fail;
                    }
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                    // CompressNoCompress is a required atom and is matched with MatchAtom rather
                    // than MatchCompound.
                    fldBS = CompressNoCompressPropMatcher.MatchAtom(c.CompressNoCompress);
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                    // The option list is matched from index 0, and only after the three earlier
                    // properties succeeded.
                    fldBS = TableCompressionOptionsPropMatcher.Match(0, c.TableCompressionOptions);
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    // At this point all four sub-results have been combined into bs in declaration
                    // order.
                    bs = bs.Combine(fldBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            /// <summary>
            /// Nesting follows the same order as Match: RowColumn, Store, CompressNoCompress, then
            /// TableCompressionOptions. A result is yielded only from the innermost loop, after all
            /// four properties agreed, and each level extends the alternative chosen by the level
            /// above it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraTableCompression)
                {
                    var c = (OraTableCompression)compound;
                    IEnumerable<IMatchResult> optForComp0;
                    if (c.RowColumn.HasValue && RowColumnPropMatcher.Specified)
                    {
                        optForComp0 = RowColumnPropMatcher.Matcher.MultiMatchAtom(c.RowColumn.Value, bs, ctxt);
                    }
                    else if (!c.RowColumn.HasValue && !RowColumnPropMatcher.Specified)
                    {
                        optForComp0 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                    {
                        // A RowColumn presence mismatch ends the sequence before any enumeration
                        // starts.
                        yield break;
                    }
                    foreach (var fldBS in optForComp0)
                    {
                        bs = fldBS;
                        IEnumerable<IMatchResult> optForComp1;
                        if (c.Store.HasValue && StorePropMatcher.Specified)
                        {
                            optForComp1 = StorePropMatcher.Matcher.MultiMatchAtom(c.Store.Value, bs, ctxt);
                        }
                        else if (!c.Store.HasValue && !StorePropMatcher.Specified)
                        {
                            // With Store absent on both sides, the current result is passed on
                            // unchanged as a single alternative.
                            optForComp1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // The break leaves the loop over RowColumn results, and nothing
                            // follows that loop, so this ends the enumeration just as yield break
                            // would. Because the Store check does not depend on bs, it triggers on
                            // the first RowColumn result, before anything was yielded.
                            break;
                        }
                        foreach (var fldBS2 in optForComp1)
                        {
                            bs = fldBS2;
                            foreach (var fldBS1 in CompressNoCompressPropMatcher.MultiMatchAtom(c.CompressNoCompress, bs, ctxt))
                            {
                                bs = fldBS1;
                                // Each TableCompressionOptions alternative from index 0 is one
                                // final result, so the total count multiplies across the four
                                // levels along each path.
                                foreach (var fldBS3 in TableCompressionOptionsPropMatcher.MultiMatch(0, c.TableCompressionOptions, bs, ctxt))
                                {
                                    bs = fldBS3;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four property clauses joined by '&amp;' in the same order as Match,
            /// giving "(OraTableCompression _: ((@`_.RowColumn` :R)&amp;(@`_.Store`
            /// :S)&amp;(@`_.CompressNoCompress` :C)&amp;(@`_.TableCompressionOptions` :T)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraTableCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowColumn` :");
                RowColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Store` :");
                StorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CompressNoCompress` :");
                CompressNoCompressPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableCompressionOptions` :");
                TableCompressionOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraTableCompressionBasicAdvanced"/> node.
        /// </summary>
        public class OraTableCompressionBasicAdvancedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraTableCompressionBasicAdvanced.BasicOrAdvanced"/> property.
            /// </summary>
            private IMatcher BasicOrAdvancedPropMatcher;

            /// <summary>
            /// Keeps the atom matcher tested against BasicOrAdvanced.
            /// </summary>
            public OraTableCompressionBasicAdvancedMatcher(IMatcher BasicOrAdvancedPropMatcher)
            {
                this.BasicOrAdvancedPropMatcher = BasicOrAdvancedPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult bs;
                if (compound is OraTableCompressionBasicAdvanced)
                {
                    var c = (OraTableCompressionBasicAdvanced)compound;
                    bs = new MatchResult(true);
                    IMatchResult fldBS;
                    // BasicOrAdvanced is an atom value, so MatchAtom is used; its failure is
                    // returned directly and its success is combined into bs.
                    fldBS = BasicOrAdvancedPropMatcher.MatchAtom(c.BasicOrAdvanced);
                    if (!fldBS.Success)
                    {
                        return fldBS;
                    }
                    bs = bs.Combine(fldBS);
                }
                else
                {
                    bs = MatchResult.Fail;
                }
                return bs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;
                if (compound is OraTableCompressionBasicAdvanced)
                {
                    var c = (OraTableCompressionBasicAdvanced)compound;
                    // Yields each result the atom matcher enumerates for BasicOrAdvanced, each
                    // built on currBs; a node of another type yields nothing.
                    foreach (var fldBS in BasicOrAdvancedPropMatcher.MultiMatchAtom(c.BasicOrAdvanced, bs, ctxt))
                    {
                        bs = fldBS;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// For an atom pattern B the output is "(OraTableCompressionBasicAdvanced _:
            /// ((@`_.BasicOrAdvanced` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                
                builder.Append("OraTableCompressionBasicAdvanced _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BasicOrAdvanced` :");
                BasicOrAdvancedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        /// Matcher for the <see cref="OraTableMemoptimize"/> node.
        /// </summary>
        public partial class OraTableMemoptimizeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the <see cref="OraTableMemoptimize.ReadWrite"/> property.
            /// </summary>
            private IMatcher ReadWritePropMatcher;

            /// <summary>
            /// Keeps the matcher that the ReadWrite property of an OraTableMemoptimize node is
            /// tested against; the constructor only stores it.
            /// </summary>
            public OraTableMemoptimizeMatcher(IMatcher ReadWritePropMatcher)
            {
                this.ReadWritePropMatcher = ReadWritePropMatcher;
            }
        }
    }
}
