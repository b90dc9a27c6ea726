/*
 * Matches T-SQL RESTORE AST nodes (restore options, STATS, VERIFYONLY, the service-broker WITH
 * option, the STANDBY clause) against a pattern built from one sub-matcher per node property, and
 * writes those patterns out as text. Each matcher's Match first checks the node's runtime type,
 * then tests the properties in a fixed order and stops at the first failure. MultiMatchCompound
 * yields every way the pattern can match: it passes the current bindings through nested loops, one
 * loop per property, so each result extends the one before it. Optional properties are paired with
 * an OptionMatcher and match only when the node value and the pattern agree on being present or
 * absent. GenerateMatchinePattern prints the pattern as nested, parenthesised sections, one per
 * property.
 */
using System.Collections.Generic;

using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast.AMG                                          
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region matchers base classes
        public partial class TSqlRestoreDatabasePagesMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Prints the RESTORE ... PAGE pattern: the node type bound to "_", then four property
            /// sections for DatabaseName, Pages, FileOrFilegroups and RestoreDatabaseBody, joined
            /// by "&amp;", each filled in by its own sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    // "_" names the node being matched, so each section below can refer to a
                    // property as `_.Name`.
                    builder.Append("TSqlRestoreDatabasePages _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        // Each section is "(@`_.Prop` :" followed by the sub-matcher's own pattern
                        // and a closing ")", so sub-patterns nest without any extra separators.
                        builder.Append("@`_.DatabaseName` :");
                        DatabaseNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Pages` :");
                        PagesPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.FileOrFilegroups` :");
                        FileOrFilegroupsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.RestoreDatabaseBody` :");
                        RestoreDatabaseBodyPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlRestoreOption node, whose only property is the nullable RecoveryOption.
        /// </summary>
        public class TSqlRestoreOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The OptionMatcher says whether the pattern expects a RecoveryOption (Specified) and,
            /// if it does, supplies the Matcher to run on it.
            /// </summary>
            public TSqlRestoreOptionMatcher(OptionMatcher RecoveryOptionPropMatcher)
            {
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
            }
            /// <summary>
            /// Returns Fail for any node of another type. Otherwise it returns one combined result,
            /// or the first failing sub-result unchanged.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlRestoreOption))
                {
                    var c = (TSqlRestoreOption)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // Runs the sub-matcher only when both sides have a value. For example, a node
                    // with a RecoveryOption against a pattern that specifies one is delegated to
                    // the sub-matcher.
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        // When the node has no RecoveryOption and the pattern asks for none, the
                        // property counts as matched and adds no bindings.
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        // A one-sided case fails outright: the node has a value the pattern does
                        // not mention, or the pattern wants a value the node lacks.
                        rp = MatchResult.Fail;
                    }
                    // Returns the failing result itself rather than a combined one, so the caller
                    // sees the sub-matcher's failure.
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    // Merges the property's result into the accumulated one, which starts as a
                    // bare success.
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Lazily yields every binding set under which the node matches, each one built on
            /// currBs. A node of another type, or a presence mismatch, yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // cb holds the bindings gathered so far and is handed to each deeper sub-matcher,
                // so the bindings accumulate from property to property.
                var cb = currBs;
                if ((compound is TSqlRestoreOption))
                {
                    var c = (TSqlRestoreOption)compound;
                    IEnumerable<IMatchResult> rp;
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        // The sub-matcher may yield several alternatives; each one extends cb.
                        rp = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        // If neither side has a value, the incoming bindings pass through once,
                        // unchanged.
                        rp = MatchResult.SingleElementSequence(cb);
                    }
                    else
                    {
                        // A presence mismatch ends the iterator with no results.
                        yield break;
                    }
                    foreach (var p in rp)
                    {
                        // Each alternative is passed on as it is, and it already includes
                        // everything in currBs.
                        cb = p;
                        yield return cb;
                    }
                }
            }
            /// <summary>
            /// Example: with a sub-pattern P this prints "(TSqlRestoreOption _:
            /// ((@`_.RecoveryOption` :P)))"; the OptionMatcher prints its own form, which also
            /// covers the unspecified case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlRestoreOption _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.RecoveryOption` :");
                        RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Set once by the constructor and never reassigned.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
        }
        /// <summary>
        /// Matches a TSqlRestoreOptionKeyword node: a required OptionKeyword atom followed by an
        /// optional RecoveryOption.
        /// </summary>
        public class TSqlRestoreOptionKeywordMatcher : BaseTypeMatcher
        {
            public TSqlRestoreOptionKeywordMatcher(IMatcher OptionKeywordPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
            {
                this.OptionKeywordPropMatcher = OptionKeywordPropMatcher;
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
            }
            /// <summary>
            /// Checks the keyword first. If it fails, the RecoveryOption is never examined.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlRestoreOptionKeyword))
                {
                    var c = (TSqlRestoreOptionKeyword)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // OptionKeyword is matched with MatchAtom, so it is treated as a leaf value
                    // rather than a subtree.
                    rp = OptionKeywordPropMatcher.MatchAtom(c.OptionKeyword);
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    // Same presence rule as every RecoveryOption here: it matches when both sides
                    // have a value or both lack one, and fails when only one does.
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    // The result now combines the keyword's bindings with the recovery option's
                    // bindings.
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Two levels of nesting: for each way the keyword matches, every way the
            /// RecoveryOption matches is enumerated, so the results are the cross product in
            /// keyword-major order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlRestoreOptionKeyword))
                {
                    var c = (TSqlRestoreOptionKeyword)compound;
                    // Each keyword alternative starts from the caller's bindings.
                    foreach (var rp0 in OptionKeywordPropMatcher.MultiMatchAtom(c.OptionKeyword, cb, ctxt))
                    {
                        // Resetting cb here makes every keyword alternative start again from the
                        // caller's bindings plus that alternative only.
                        cb = rp0;
                        IEnumerable<IMatchResult> rp;
                        if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                        {
                            rp = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                        }
                        else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                        {
                            rp = MatchResult.SingleElementSequence(cb);
                        }
                        else
                        {
                            // The presence check does not depend on which keyword alternative is
                            // current, so leaving the loop on a mismatch gives no results at all.
                            break;
                        }
                        foreach (var p in rp)
                        {
                            cb = p;
                            yield return cb;
                        }
                    }
                }
            }
            /// <summary>
            /// Prints the OptionKeyword section, then the RecoveryOption section, joined by
            /// "&amp;", in the same order Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlRestoreOptionKeyword _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.OptionKeyword` :");
                        OptionKeywordPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.RecoveryOption` :");
                        RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Required keyword matcher, always consulted.
            /// </summary>
            private IMatcher OptionKeywordPropMatcher;
            /// <summary>
            /// Optional-property matcher for RecoveryOption.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
        }
        /// <summary>
        /// Matches a TSqlRestoreOptionKeywordEquals node: a required KeywordEquals subtree and an
        /// optional RecoveryOption.
        /// </summary>
        public class TSqlRestoreOptionKeywordEqualsMatcher : BaseTypeMatcher
        {
            public TSqlRestoreOptionKeywordEqualsMatcher(IMatcher KeywordEqualsPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
            {
                this.KeywordEqualsPropMatcher = KeywordEqualsPropMatcher;
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlRestoreOptionKeywordEquals))
                {
                    var c = (TSqlRestoreOptionKeywordEquals)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // Unlike OptionKeyword in the previous matcher, KeywordEquals is matched as a
                    // compound, so its sub-matcher walks a subtree.
                    rp = KeywordEqualsPropMatcher.MatchCompound(c.KeywordEquals);
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    // Failure of the optional property is reported only after KeywordEquals has
                    // already matched.
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// For each way KeywordEquals matches, yields each way the RecoveryOption matches on
            /// top of it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlRestoreOptionKeywordEquals))
                {
                    var c = (TSqlRestoreOptionKeywordEquals)compound;
                    // The bindings from KeywordEquals become the starting point for the
                    // RecoveryOption match.
                    foreach (var rp0 in KeywordEqualsPropMatcher.MultiMatchCompound(c.KeywordEquals, cb, ctxt))
                    {
                        cb = rp0;
                        IEnumerable<IMatchResult> rp;
                        if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                        {
                            rp = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                        }
                        else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                        {
                            rp = MatchResult.SingleElementSequence(cb);
                        }
                        else
                        {
                            // A presence mismatch is the same for every KeywordEquals alternative,
                            // so leaving the loop yields nothing.
                            break;
                        }
                        foreach (var p in rp)
                        {
                            cb = p;
                            yield return cb;
                        }
                    }
                }
            }
            /// <summary>
            /// Prints the KeywordEquals and RecoveryOption sections, in the order they are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlRestoreOptionKeywordEquals _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.KeywordEquals` :");
                        KeywordEqualsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.RecoveryOption` :");
                        RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Required subtree matcher.
            /// </summary>
            private IMatcher KeywordEqualsPropMatcher;
            /// <summary>
            /// Optional matcher for RecoveryOption.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
        }
        /// <summary>
        /// Matches a TSqlRestoreOptionStats node, where Equal, Percentage and RecoveryOption are
        /// all optional.
        /// </summary>
        public class TSqlRestoreOptionStatsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher carries its own Specified flag, so the pattern can demand or
            /// forbid each of the three properties independently.
            /// </summary>
            public TSqlRestoreOptionStatsMatcher(OptionMatcher EqualPropMatcher, OptionMatcher PercentagePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
            {
                this.EqualPropMatcher = EqualPropMatcher;
                this.PercentagePropMatcher = PercentagePropMatcher;
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
            }
            /// <summary>
            /// Tests Equal, then Percentage, then RecoveryOption, and returns the first failure.
            /// With no values on the node and none specified, the result is a plain success.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlRestoreOptionStats))
                {
                    var c = (TSqlRestoreOptionStats)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // Equal is matched as an atom, while Percentage and RecoveryOption are matched
                    // as compounds.
                    if (c.Equal.HasValue && EqualPropMatcher.Specified)
                    {
                        rp = EqualPropMatcher.Matcher.MatchAtom(c.Equal.Value);
                    }
                    else if (!c.Equal.HasValue && !EqualPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    // Example: a node with Percentage but no Equal passes only if EqualPropMatcher
                    // is unspecified and PercentagePropMatcher is specified.
                    if (c.Percentage.HasValue && PercentagePropMatcher.Specified)
                    {
                        rp = PercentagePropMatcher.Matcher.MatchCompound(c.Percentage.Value);
                    }
                    else if (!c.Percentage.HasValue && !PercentagePropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    // The RecoveryOption check is reached only after Equal and Percentage have
                    // both matched.
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Three nested levels, Equal, then Percentage, then RecoveryOption. The number of
            /// results is the product of the alternatives at each level, and each result carries
            /// the bindings from all three.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlRestoreOptionStats))
                {
                    var c = (TSqlRestoreOptionStats)compound;
                    IEnumerable<IMatchResult> rp1;
                    if (c.Equal.HasValue && EqualPropMatcher.Specified)
                    {
                        rp1 = EqualPropMatcher.Matcher.MultiMatchAtom(c.Equal.Value, cb, ctxt);
                    }
                    else if (!c.Equal.HasValue && !EqualPropMatcher.Specified)
                    {
                        rp1 = MatchResult.SingleElementSequence(cb);
                    }
                    else
                    {
                        // An Equal presence mismatch ends the iterator before anything is
                        // enumerated.
                        yield break;
                    }
                    foreach (var rp01 in rp1)
                    {
                        // Each Equal alternative becomes the starting bindings for the Percentage
                        // level.
                        cb = rp01;
                        IEnumerable<IMatchResult> rp2;
                        if (c.Percentage.HasValue && PercentagePropMatcher.Specified)
                        {
                            rp2 = PercentagePropMatcher.Matcher.MultiMatchCompound(c.Percentage.Value, cb, ctxt);
                        }
                        else if (!c.Percentage.HasValue && !PercentagePropMatcher.Specified)
                        {
                            rp2 = MatchResult.SingleElementSequence(cb);
                        }
                        else
                        {
                            // Leaving the Equal loop on a Percentage mismatch ends the
                            // enumeration, because the outer loop is the last statement.
                            break;
                        }
                        foreach (var rp02 in rp2)
                        {
                            // Each Percentage alternative becomes the starting bindings for the
                            // RecoveryOption level.
                            cb = rp02;
                            IEnumerable<IMatchResult> rp;
                            if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                            {
                                rp = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                            }
                            else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                            {
                                rp = MatchResult.SingleElementSequence(cb);
                            }
                            else
                            {
                                // A RecoveryOption mismatch stops the whole iterator; it is found
                                // on the first pass, before anything has been yielded.
                                yield break;
                            }
                            foreach (var p in rp)
                            {
                                cb = p;
                                // Every yielded result holds the bindings from all three levels,
                                // added on top of currBs.
                                yield return cb;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Prints the Equal, Percentage and RecoveryOption sections joined by "&amp;". Each
            /// OptionMatcher prints itself, whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlRestoreOptionStats _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.Equal` :");
                        EqualPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.Percentage` :");
                        PercentagePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.RecoveryOption` :");
                        RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Optional matcher for the Equal atom.
            /// </summary>
            private OptionMatcher EqualPropMatcher;
            /// <summary>
            /// Optional matcher for the Percentage subtree.
            /// </summary>
            private OptionMatcher PercentagePropMatcher;
            /// <summary>
            /// Optional matcher for RecoveryOption.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
        }
        /// <summary>
        /// Matches a TSqlRestoreVerifyOnly node by delegating to the matcher for its single
        /// required RestoreBody.
        /// </summary>
        public class TSqlRestoreVerifyOnlyMatcher : BaseTypeMatcher
        {
            public TSqlRestoreVerifyOnlyMatcher(IMatcher RestoreBodyPropMatcher)
            {
                this.RestoreBodyPropMatcher = RestoreBodyPropMatcher;
            }
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlRestoreVerifyOnly))
                {
                    var c = (TSqlRestoreVerifyOnly)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // The node's result is the body's result combined with an empty success, or
                    // the body's failure as it is.
                    rp = RestoreBodyPropMatcher.MatchCompound(c.RestoreBody);
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// Passes on every alternative the RestoreBody matcher yields. For a node of another
            /// type it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlRestoreVerifyOnly))
                {
                    var c = (TSqlRestoreVerifyOnly)compound;
                    // currBs goes straight to the body matcher, so it controls which bindings may
                    // be added.
                    foreach (var rp in RestoreBodyPropMatcher.MultiMatchCompound(c.RestoreBody, cb, ctxt))
                    {
                        cb = rp;
                        yield return cb;
                    }
                }
            }
            /// <summary>
            /// Example: with a body pattern B this prints "(TSqlRestoreVerifyOnly _:
            /// ((@`_.RestoreBody` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlRestoreVerifyOnly _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.RestoreBody` :");
                        RestoreBodyPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Required matcher for the restore body subtree.
            /// </summary>
            private IMatcher RestoreBodyPropMatcher;
        }
        /// <summary>
        /// Matches a TSqlServiceBrokerWithOption node: an optional RecoveryOption followed by a
        /// required ServiceBrokerKeyword atom.
        /// </summary>
        public class TSqlServiceBrokerWithOptionMatcher : BaseTypeMatcher
        {
            public TSqlServiceBrokerWithOptionMatcher(OptionMatcher RecoveryOptionPropMatcher, IMatcher ServiceBrokerKeywordPropMatcher)
            {
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
                this.ServiceBrokerKeywordPropMatcher = ServiceBrokerKeywordPropMatcher;
            }
            /// <summary>
            /// Checks the optional RecoveryOption before the keyword. A presence mismatch fails
            /// before the keyword is looked at.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlServiceBrokerWithOption))
                {
                    var c = (TSqlServiceBrokerWithOption)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    // The keyword is always matched as an atom, whether or not RecoveryOption was
                    // present.
                    rp = ServiceBrokerKeywordPropMatcher.MatchAtom(c.ServiceBrokerKeyword);
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// For each RecoveryOption alternative (or the unchanged bindings when both sides lack
            /// one), yields each way the keyword matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlServiceBrokerWithOption))
                {
                    var c = (TSqlServiceBrokerWithOption)compound;
                    IEnumerable<IMatchResult> rp1;
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp1 = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp1 = MatchResult.SingleElementSequence(cb);
                    }
                    else
                    {
                        // A RecoveryOption presence mismatch yields nothing, and the keyword
                        // matcher is never called.
                        yield break;
                    }
                    foreach (var rp01 in rp1)
                    {
                        cb = rp01;
                        // Each keyword match builds on the bindings of the current RecoveryOption
                        // alternative.
                        foreach (var rp in ServiceBrokerKeywordPropMatcher.MultiMatchAtom(c.ServiceBrokerKeyword, cb, ctxt))
                        {
                            cb = rp;
                            yield return cb;
                        }
                    }
                }
            }
            /// <summary>
            /// Prints the RecoveryOption section first, then the ServiceBrokerKeyword section,
            /// mirroring the match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                {
                    builder.Append("TSqlServiceBrokerWithOption _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        builder.Append("@`_.RecoveryOption` :");
                        RecoveryOptionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        builder.Append("@`_.ServiceBrokerKeyword` :");
                        ServiceBrokerKeywordPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

            /// <summary>
            /// Optional matcher for RecoveryOption.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
            /// <summary>
            /// Required matcher for the keyword atom.
            /// </summary>
            private IMatcher ServiceBrokerKeywordPropMatcher;
        }
        public partial class TSqlStandByClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes a required matcher for the clause's Value subtree and an optional matcher for
            /// its RecoveryOption.
            /// </summary>
            public TSqlStandByClauseMatcher(IMatcher ValuePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
                this.RecoveryOptionPropMatcher = RecoveryOptionPropMatcher;
            }
            /// <summary>
            /// Matches Value first, then applies the presence rule to RecoveryOption. The first
            /// failure is returned as it is; otherwise both results are combined.
            /// </summary>
            public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TSqlStandByClause))
                {
                    var c = (TSqlStandByClause)compound;
                    IMatchResult result = new MatchResult(true);
                    IMatchResult rp;
                    // Value is required and matched as a compound, so a failure here ends the
                    // match before RecoveryOption is examined.
                    rp = ValuePropMatcher.MatchCompound(c.Value);
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);
                    if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                    {
                        rp = RecoveryOptionPropMatcher.Matcher.MatchCompound(c.RecoveryOption.Value);
                    }
                    else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                    {
                        rp = new MatchResult(true);
                    }
                    else
                    {
                        rp = MatchResult.Fail;
                    }
                    if (!rp.Success)
                    {
                        return rp;
                    }
                    result = result.Combine(rp);

                    return result;
                }
                else
                    return MatchResult.Fail;
            }
            /// <summary>
            /// For each way Value matches, yields each way RecoveryOption matches on top of it, or
            /// passes the Value bindings through once when both sides lack a RecoveryOption.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var cb = currBs;
                if ((compound is TSqlStandByClause))
                {
                    var c = (TSqlStandByClause)compound;
                    // currBs starts the chain, and each Value alternative resets cb before the
                    // RecoveryOption level runs.
                    foreach (var rp0 in ValuePropMatcher.MultiMatchCompound(c.Value, cb, ctxt))
                    {
                        cb = rp0;
                        IEnumerable<IMatchResult> rp;
                        if (c.RecoveryOption.HasValue && RecoveryOptionPropMatcher.Specified)
                        {
                            rp = RecoveryOptionPropMatcher.Matcher.MultiMatchCompound(c.RecoveryOption.Value, cb, ctxt);
                        }
                        else if (!c.RecoveryOption.HasValue && !RecoveryOptionPropMatcher.Specified)
                        {
                            rp = MatchResult.SingleElementSequence(cb);
                        }
                        else
                        {
                            // The presence mismatch is the same for every Value alternative, so
                            // leaving the loop yields no results.
                            break;
                        }
                        foreach (var p in rp)
                        {
                            cb = p;
                            yield return cb;
                        }
                    }
                }
            }

            /// <summary>
            /// Required matcher for the clause's Value.
            /// </summary>
            private IMatcher ValuePropMatcher;
            /// <summary>
            /// Optional matcher for RecoveryOption.
            /// </summary>
            private OptionMatcher RecoveryOptionPropMatcher;
        }
        #endregion
    }
}
