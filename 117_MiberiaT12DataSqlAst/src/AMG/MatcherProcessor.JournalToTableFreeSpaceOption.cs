/*
 * Pattern matchers for several SQL syntax-tree node types. Each one subclasses BaseTypeMatcher and
 * holds one sub-matcher per node property. Match gives a single yes/no answer: it tests the node's
 * runtime type, checks the properties in a fixed order, stops at the first one that fails, and
 * folds the successes together with Combine. MultiMatchCompound is a lazy generator that passes
 * the binding state through nested loops, one loop per property, and yields every combined binding
 * the sub-matchers produce. Optional properties go through an OptionMatcher whose Specified flag
 * must agree with whether the node has the value, and GenerateMatchinePattern writes the same
 * structure out as pattern text.
 */
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        
        public partial class TdJournalMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns Fail for any node that is not a TdJournal. Otherwise it checks
            /// JournalKeyword and then Before. On a failure it returns that failing partial result
            /// itself, not the accumulated one, so the caller sees the sub-matcher's own failure.
            /// When both checks succeed, the result is the initial success combined with each
            /// partial result in order.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdJournal))
                {
                    TdJournal castedCompound = ((TdJournal)(compound));
                    // Starts from a plain success so that Combine has something to fold into even
                    // when no property adds bindings, for example when both optional properties
                    // are absent and unspecified.
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    // An optional property is handled in one of three ways. If the node has the
                    // value and the matcher is specified, the inner matcher decides. If both are
                    // absent, the check succeeds with no bindings. If only one is present, it
                    // fails. So a pattern that leaves JournalKeyword unspecified rejects a node
                    // that has a keyword.
                    if (((castedCompound.JournalKeyword.HasValue && JournalKeywordPropMatcher.Specified)))
                    {
                        // JournalKeyword is matched as a compound node, while Before below is
                        // matched as an atom. Swapping MatchCompound and MatchAtom would send the
                        // value to the wrong kind of matcher.
                        partialResult = JournalKeywordPropMatcher.Matcher.MatchCompound(castedCompound.JournalKeyword.Value);
                    }
                    else
                    {
                        if (((!castedCompound.JournalKeyword.HasValue && !JournalKeywordPropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // This early exit means Before is never examined once JournalKeyword has
                    // failed.
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    // The same three-way presence rule, now applied to Before after JournalKeyword
                    // has already succeeded.
                    if (((castedCompound.Before.HasValue && BeforePropMatcher.Specified)))
                    {
                        partialResult = BeforePropMatcher.Matcher.MatchAtom(castedCompound.Before.Value);
                    }
                    else
                    {
                        if (((!castedCompound.Before.HasValue && !BeforePropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every way the node can match, starting from the bindings in currBs. Each
            /// result of the JournalKeyword step becomes the starting state for the Before step, so
            /// every yielded result carries bindings from both properties. A node that is not a
            /// TdJournal yields an empty sequence rather than Fail. Because this is an iterator,
            /// none of it runs until the caller starts enumerating.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // nextBs carries the bindings from one step to the next. Each sub-matcher gets its
                // value at call time, so reassigning nextBs inside the inner loop does not change
                // sequences that were already obtained.
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdJournal))
                {
                    TdJournal castedCompound = ((TdJournal)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> JournalKeywordPropMatches;
                    if (((castedCompound.JournalKeyword.HasValue && JournalKeywordPropMatcher.Specified)))
                    {
                        JournalKeywordPropMatches = JournalKeywordPropMatcher.Matcher.MultiMatchCompound(castedCompound.JournalKeyword.Value, nextBs, ctxt);
                    }
                    else
                    {
                        // Only one of the value and the matcher is present here, so the node
                        // cannot match, and the sequence ends empty before any loop starts.
                        if (((castedCompound.JournalKeyword.HasValue || JournalKeywordPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        else
                        {
                            // Both are absent, so a one-element sequence holding the unchanged
                            // bindings makes the loop below run exactly once, and the Before step
                            // still runs.
                            JournalKeywordPropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                        }
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult JournalKeywordPropMatchesResult in JournalKeywordPropMatches)
                    {
                        // Resets the state to this JournalKeyword alternative. Without this, the
                        // Before step would start from whatever the previous alternative's inner
                        // loop left in nextBs.
                        nextBs = JournalKeywordPropMatchesResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> BeforePropMatches;
                        if (((castedCompound.Before.HasValue && BeforePropMatcher.Specified)))
                        {
                            // Before is an atom, so the atom variant is used, seeded with the
                            // bindings of the current JournalKeyword alternative.
                            BeforePropMatches = BeforePropMatcher.Matcher.MultiMatchAtom(castedCompound.Before.Value, nextBs, ctxt);
                        }
                        else
                        {
                            if (((!castedCompound.Before.HasValue && !BeforePropMatcher.Specified)))
                            {
                                BeforePropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // A presence mismatch on Before does not depend on the outer
                                // alternative, so leaving the outer loop here ends the sequence on
                                // its first pass with nothing yielded.
                                break;
                            }
                        }
                        // Each Before result already includes the JournalKeyword bindings it was
                        // seeded with, so it is yielded as a complete match. For example, two
                        // keyword alternatives that each give three Before results yield six
                        // results, grouped by keyword alternative.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult BeforePropMatchesResult in BeforePropMatches)
                        {
                            nextBs = BeforePropMatchesResult;
                            yield return nextBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends text of the form (TdJournal _: ((@`_.JournalKeyword` :X)&amp;(@`_.Before`
            /// :Y))), where X and Y are whatever the two property matchers write. The property
            /// clauses are joined by &amp; in the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdJournal _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.JournalKeyword` :");
                // No Specified check is made here. The OptionMatcher writes its own text for both
                // the specified and the unspecified case.
                this.JournalKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Before` :");
                this.BeforePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdMapColocation nodes by an optional Equal atom followed by a required
        /// ColocationName compound. Both sub-matchers are set only by the constructor.
        /// </summary>
        public class TdMapColocationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Holds the matcher for Equal together with its Specified flag. Specified must agree
            /// with whether the node has an Equal value, or the node is rejected.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher;
            /// <summary>
            /// A plain matcher for ColocationName. The property is read directly, with no HasValue
            /// test, so this matcher is always consulted.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ColocationNamePropMatcher;
            public TdMapColocationMatcher(Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColocationNamePropMatcher)
            {
                this.EqualPropMatcher = EqualPropMatcher;
                this.ColocationNamePropMatcher = ColocationNamePropMatcher;
            }
            /// <summary>
            /// Checks Equal with the three-way presence rule, then checks ColocationName
            /// unconditionally. The first failing partial result is returned as it is, and any node
            /// of another type gets Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdMapColocation))
                {
                    TdMapColocation castedCompound = ((TdMapColocation)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    if (((castedCompound.Equal.HasValue && EqualPropMatcher.Specified)))
                    {
                        // Equal is matched as an atom, not as a compound.
                        partialResult = EqualPropMatcher.Matcher.MatchAtom(castedCompound.Equal.Value);
                    }
                    else
                    {
                        if (((!castedCompound.Equal.HasValue && !EqualPropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    // ColocationName has no presence test, so the sub-matcher receives whatever
                    // the property holds and alone decides success.
                    partialResult = ColocationNamePropMatcher.MatchCompound(castedCompound.ColocationName);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each Equal alternative seeds the ColocationName matcher, and every result of that
            /// matcher is yielded. A presence mismatch on Equal ends the sequence at once, and a
            /// node that is not a TdMapColocation yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdMapColocation))
                {
                    TdMapColocation castedCompound = ((TdMapColocation)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> EqualPropMatches;
                    if (((castedCompound.Equal.HasValue && EqualPropMatcher.Specified)))
                    {
                        EqualPropMatches = EqualPropMatcher.Matcher.MultiMatchAtom(castedCompound.Equal.Value, nextBs, ctxt);
                    }
                    else
                    {
                        // Reached only when exactly one of the Equal value and its matcher is
                        // present, a combination that can never match.
                        if (((castedCompound.Equal.HasValue || EqualPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        else
                        {
                            // Neither side is present, so there is a single pass with the
                            // unchanged bindings, which means ColocationName is still matched.
                            EqualPropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                        }
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult EqualPropMatchesResult in EqualPropMatches)
                    {
                        nextBs = EqualPropMatchesResult;
                        // The required property is enumerated straight from its matcher, because
                        // no presence test has to choose between sequences. An empty result here
                        // contributes nothing for this Equal alternative.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult ColocationNamePropMatchesResult in this.ColocationNamePropMatcher.MultiMatchCompound(castedCompound.ColocationName, nextBs, ctxt))
                        {
                            nextBs = ColocationNamePropMatchesResult;
                            yield return nextBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdMapColocation _: ((@`_.Equal` :X)&amp;(@`_.ColocationName` :Y))), with X
            /// and Y produced by the two sub-matchers in field order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMapColocation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Equal` :");
                this.EqualPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColocationName` :");
                this.ColocationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdMapOption nodes with the required MapName checked first and the optional
        /// Colocation checked second. This is the reverse of TdMapColocationMatcher, where the
        /// optional property leads, and it changes how mismatches exit in MultiMatchCompound.
        /// </summary>
        public class TdMapOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Required-property matcher for MapName. It is used for every TdMapOption node, with
            /// no presence check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher MapNamePropMatcher;
            /// <summary>
            /// Option wrapper for Colocation. Its Specified flag is compared with the node's
            /// HasValue before the inner matcher is used.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ColocationPropMatcher;
            public TdMapOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher MapNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ColocationPropMatcher)
            {
                this.MapNamePropMatcher = MapNamePropMatcher;
                this.ColocationPropMatcher = ColocationPropMatcher;
            }
            /// <summary>
            /// The required MapName is checked first, so a failure there returns before Colocation
            /// is looked at. A node of another type gets Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdMapOption))
                {
                    TdMapOption castedCompound = ((TdMapOption)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    // MapName always goes to its matcher as a compound.
                    partialResult = MapNamePropMatcher.MatchCompound(castedCompound.MapName);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    // A present and specified Colocation is matched as a compound. If both are
                    // absent, the check succeeds. A mismatch fails.
                    if (((castedCompound.Colocation.HasValue && ColocationPropMatcher.Specified)))
                    {
                        partialResult = ColocationPropMatcher.Matcher.MatchCompound(castedCompound.Colocation.Value);
                    }
                    else
                    {
                        if (((!castedCompound.Colocation.HasValue && !ColocationPropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// The outer loop runs over MapName alternatives and the inner loop over Colocation.
            /// Because the required property comes first, a Colocation presence mismatch is found
            /// inside the loop and handled with break, not with a yield break before any looping.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdMapOption))
                {
                    TdMapOption castedCompound = ((TdMapOption)(compound));
                    // MapName's matcher is enumerated lazily. If it yields nothing, the Colocation
                    // test is never reached and the sequence is empty.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult MapNamePropMatchesResult in this.MapNamePropMatcher.MultiMatchCompound(castedCompound.MapName, nextBs, ctxt))
                    {
                        nextBs = MapNamePropMatchesResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ColocationPropMatches;
                        if (((castedCompound.Colocation.HasValue && ColocationPropMatcher.Specified)))
                        {
                            // Seeded with the bindings of the current MapName alternative, so each
                            // Colocation result extends them.
                            ColocationPropMatches = ColocationPropMatcher.Matcher.MultiMatchCompound(castedCompound.Colocation.Value, nextBs, ctxt);
                        }
                        else
                        {
                            if (((!castedCompound.Colocation.HasValue && !ColocationPropMatcher.Specified)))
                            {
                                ColocationPropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // The mismatch is the same for every MapName alternative, so
                                // breaking on the first one ends the whole sequence with nothing
                                // yielded. The MapName enumeration has already produced one
                                // element by then.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult ColocationPropMatchesResult in ColocationPropMatches)
                        {
                            nextBs = ColocationPropMatchesResult;
                            yield return nextBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdMapOption _: ((@`_.MapName` :X)&amp;(@`_.Colocation` :Y))), in the order
            /// Match checks the properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdMapOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MapName` :");
                this.MapNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Colocation` :");
                this.ColocationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// A matcher with a single property. A TdPermanent node matches exactly when its
        /// StorageOption matches, and there is no optional handling.
        /// </summary>
        public class TdPermanentMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The only sub-matcher. It is set by the constructor and applied without a presence
            /// check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher StorageOptionPropMatcher;
            public TdPermanentMatcher(Zenletia.Common.Tools.Matching.IMatcher StorageOptionPropMatcher)
            {
                this.StorageOptionPropMatcher = StorageOptionPropMatcher;
            }
            /// <summary>
            /// Returns the StorageOption result combined into a fresh success, or that failed
            /// result itself when it fails. Any other node type gets Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdPermanent))
                {
                    TdPermanent castedCompound = ((TdPermanent)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    partialResult = StorageOptionPropMatcher.MatchCompound(castedCompound.StorageOption);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result for each StorageOption match, each being the bindings the
            /// sub-matcher extended from currBs. An empty sub-sequence, or a node of another type,
            /// yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdPermanent))
                {
                    TdPermanent castedCompound = ((TdPermanent)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult StorageOptionPropMatchesResult in this.StorageOptionPropMatcher.MultiMatchCompound(castedCompound.StorageOption, nextBs, ctxt))
                    {
                        nextBs = StorageOptionPropMatchesResult;
                        yield return nextBs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdPermanent _: ((@`_.StorageOption` :X))). The double bracket around the
            /// property list stays even though there is only one clause and no &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdPermanent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StorageOption` :");
                this.StorageOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// The same shape as TdPermanentMatcher, applied to TdSpool nodes. The type test is the
        /// only thing that separates the two, so a TdPermanent node fails here even when its
        /// StorageOption would match.
        /// </summary>
        public class TdSpoolMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher StorageOptionPropMatcher;
            public TdSpoolMatcher(Zenletia.Common.Tools.Matching.IMatcher StorageOptionPropMatcher)
            {
                this.StorageOptionPropMatcher = StorageOptionPropMatcher;
            }
            /// <summary>
            /// Fails on the type test alone for other node types. Otherwise the result is decided
            /// entirely by StorageOptionPropMatcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdSpool))
                {
                    TdSpool castedCompound = ((TdSpool)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    partialResult = StorageOptionPropMatcher.MatchCompound(castedCompound.StorageOption);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Passes each StorageOption alternative straight through. The number of yielded
            /// results equals the number the sub-matcher yields.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdSpool))
                {
                    TdSpool castedCompound = ((TdSpool)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult StorageOptionPropMatchesResult in this.StorageOptionPropMatcher.MultiMatchCompound(castedCompound.StorageOption, nextBs, ctxt))
                    {
                        nextBs = StorageOptionPropMatchesResult;
                        yield return nextBs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdSpool _: ((@`_.StorageOption` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdSpool _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StorageOption` :");
                this.StorageOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a node whose only property, NoDualLocalNotLocal, is optional. When the matcher
        /// is unspecified, the whole test comes down to the value being absent.
        /// </summary>
        public class TdTableAfterJournalOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher NoDualLocalNotLocalPropMatcher;
            public TdTableAfterJournalOptionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NoDualLocalNotLocalPropMatcher)
            {
                this.NoDualLocalNotLocalPropMatcher = NoDualLocalNotLocalPropMatcher;
            }
            /// <summary>
            /// An unspecified matcher accepts only nodes without the value, giving a bare success.
            /// A specified matcher requires the value and hands it to its compound matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdTableAfterJournalOption))
                {
                    TdTableAfterJournalOption castedCompound = ((TdTableAfterJournalOption)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    if (((castedCompound.NoDualLocalNotLocal.HasValue && NoDualLocalNotLocalPropMatcher.Specified)))
                    {
                        partialResult = NoDualLocalNotLocalPropMatcher.Matcher.MatchCompound(castedCompound.NoDualLocalNotLocal.Value);
                    }
                    else
                    {
                        if (((!castedCompound.NoDualLocalNotLocal.HasValue && !NoDualLocalNotLocalPropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// With a single optional property, the yield break path covers every presence
            /// mismatch, and the both-absent path yields currBs unchanged exactly once.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdTableAfterJournalOption))
                {
                    TdTableAfterJournalOption castedCompound = ((TdTableAfterJournalOption)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> NoDualLocalNotLocalPropMatches;
                    if (((castedCompound.NoDualLocalNotLocal.HasValue && NoDualLocalNotLocalPropMatcher.Specified)))
                    {
                        // Only this path can yield more than one result, depending on how many
                        // ways the inner matcher accepts the value.
                        NoDualLocalNotLocalPropMatches = NoDualLocalNotLocalPropMatcher.Matcher.MultiMatchCompound(castedCompound.NoDualLocalNotLocal.Value, nextBs, ctxt);
                    }
                    else
                    {
                        if (((castedCompound.NoDualLocalNotLocal.HasValue || NoDualLocalNotLocalPropMatcher.Specified)))
                        {
                            yield break;
                        }
                        else
                        {
                            // For example, a node without the value and an unspecified matcher
                            // give one result equal to the incoming currBs, so the caller's
                            // bindings pass through untouched.
                            NoDualLocalNotLocalPropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                        }
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult NoDualLocalNotLocalPropMatchesResult in NoDualLocalNotLocalPropMatches)
                    {
                        nextBs = NoDualLocalNotLocalPropMatchesResult;
                        yield return nextBs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdTableAfterJournalOption _: ((@`_.NoDualLocalNotLocal` :X))), where X is
            /// the text the OptionMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTableAfterJournalOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NoDualLocalNotLocal` :");
                this.NoDualLocalNotLocalPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TdTableDataBlockSizeLimitOption nodes through their Limit property alone, which
        /// is matched as a compound with no presence check.
        /// </summary>
        public class TdTableDataBlockSizeLimitOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher LimitPropMatcher;
            public TdTableDataBlockSizeLimitOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher LimitPropMatcher)
            {
                this.LimitPropMatcher = LimitPropMatcher;
            }
            /// <summary>
            /// A single required property, so the result is either Limit's failure unchanged or a
            /// fresh success combined with Limit's result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdTableDataBlockSizeLimitOption))
                {
                    TdTableDataBlockSizeLimitOption castedCompound = ((TdTableDataBlockSizeLimitOption)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    partialResult = LimitPropMatcher.MatchCompound(castedCompound.Limit);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields exactly the results of Limit's matcher, each starting from currBs. Any other
            /// node type yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdTableDataBlockSizeLimitOption))
                {
                    TdTableDataBlockSizeLimitOption castedCompound = ((TdTableDataBlockSizeLimitOption)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult LimitPropMatchesResult in this.LimitPropMatcher.MultiMatchCompound(castedCompound.Limit, nextBs, ctxt))
                    {
                        nextBs = LimitPropMatchesResult;
                        yield return nextBs;
                    }
                }
            }
            /// <summary>
            /// Writes (TdTableDataBlockSizeLimitOption _: ((@`_.Limit` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTableDataBlockSizeLimitOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Limit` :");
                this.LimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks the required BlockSize first and then the optional SizeMeasure, both as
        /// compounds. Its control flow matches TdMapOptionMatcher.
        /// </summary>
        public class TdTableDataBlockSizeOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher BlockSizePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher SizeMeasurePropMatcher;
            public TdTableDataBlockSizeOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher BlockSizePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SizeMeasurePropMatcher)
            {
                this.BlockSizePropMatcher = BlockSizePropMatcher;
                this.SizeMeasurePropMatcher = SizeMeasurePropMatcher;
            }
            /// <summary>
            /// Returns early on a BlockSize failure. Otherwise it applies the three-way presence
            /// rule to SizeMeasure and combines both results into the initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdTableDataBlockSizeOption))
                {
                    TdTableDataBlockSizeOption castedCompound = ((TdTableDataBlockSizeOption)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    partialResult = BlockSizePropMatcher.MatchCompound(castedCompound.BlockSize);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    // Present and specified delegates, both absent succeeds, and one without the
                    // other fails. So a pattern with SizeMeasure specified rejects a node that
                    // omits it.
                    if (((castedCompound.SizeMeasure.HasValue && SizeMeasurePropMatcher.Specified)))
                    {
                        partialResult = SizeMeasurePropMatcher.Matcher.MatchCompound(castedCompound.SizeMeasure.Value);
                    }
                    else
                    {
                        if (((!castedCompound.SizeMeasure.HasValue && !SizeMeasurePropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Each BlockSize alternative seeds the SizeMeasure step, and each combined result is
            /// yielded in order of BlockSize alternative.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdTableDataBlockSizeOption))
                {
                    TdTableDataBlockSizeOption castedCompound = ((TdTableDataBlockSizeOption)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult BlockSizePropMatchesResult in this.BlockSizePropMatcher.MultiMatchCompound(castedCompound.BlockSize, nextBs, ctxt))
                    {
                        nextBs = BlockSizePropMatchesResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> SizeMeasurePropMatches;
                        if (((castedCompound.SizeMeasure.HasValue && SizeMeasurePropMatcher.Specified)))
                        {
                            SizeMeasurePropMatches = SizeMeasurePropMatcher.Matcher.MultiMatchCompound(castedCompound.SizeMeasure.Value, nextBs, ctxt);
                        }
                        else
                        {
                            if (((!castedCompound.SizeMeasure.HasValue && !SizeMeasurePropMatcher.Specified)))
                            {
                                SizeMeasurePropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // This presence mismatch is the same for every BlockSize
                                // alternative, so the loop exits on the first pass and nothing is
                                // yielded.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult SizeMeasurePropMatchesResult in SizeMeasurePropMatches)
                        {
                            nextBs = SizeMeasurePropMatchesResult;
                            yield return nextBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdTableDataBlockSizeOption _: ((@`_.BlockSize` :X)&amp;(@`_.SizeMeasure`
            /// :Y))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTableDataBlockSizeOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BlockSize` :");
                this.BlockSizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SizeMeasure` :");
                this.SizeMeasurePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Checks a required Integer compound followed by an optional Percent. Percent is matched
        /// as an atom, unlike SizeMeasure in the block-size matcher, which is a compound.
        /// </summary>
        public class TdTableFreeSpaceOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Applied to Integer on every TdTableFreeSpaceOption node, before Percent is
            /// considered.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher;
            /// <summary>
            /// Option wrapper for Percent. Its Specified flag must agree with the node's HasValue.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PercentPropMatcher;
            public TdTableFreeSpaceOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher IntegerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PercentPropMatcher)
            {
                this.IntegerPropMatcher = IntegerPropMatcher;
                this.PercentPropMatcher = PercentPropMatcher;
            }
            /// <summary>
            /// Integer must match first. Percent then follows the three-way presence rule, and the
            /// first failing partial result is returned as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                if ((compound is TdTableFreeSpaceOption))
                {
                    TdTableFreeSpaceOption castedCompound = ((TdTableFreeSpaceOption)(compound));
                    Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                    partialResult = IntegerPropMatcher.MatchCompound(castedCompound.Integer);
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    if (((castedCompound.Percent.HasValue && PercentPropMatcher.Specified)))
                    {
                        // Percent goes through MatchAtom, so its inner matcher must be one that
                        // accepts atoms.
                        partialResult = PercentPropMatcher.Matcher.MatchAtom(castedCompound.Percent.Value);
                    }
                    else
                    {
                        if (((!castedCompound.Percent.HasValue && !PercentPropMatcher.Specified)))
                        {
                            partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if ((!partialResult.Success))
                    {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    return result;
                }
                else
                {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Outer loop over Integer alternatives, inner loop over Percent, with Percent seeded
            /// by each Integer result so every yielded value holds bindings from both.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult nextBs = currBs;
                if ((compound is TdTableFreeSpaceOption))
                {
                    TdTableFreeSpaceOption castedCompound = ((TdTableFreeSpaceOption)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult IntegerPropMatchesResult in this.IntegerPropMatcher.MultiMatchCompound(castedCompound.Integer, nextBs, ctxt))
                    {
                        nextBs = IntegerPropMatchesResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> PercentPropMatches;
                        if (((castedCompound.Percent.HasValue && PercentPropMatcher.Specified)))
                        {
                            // The atom variant again, matching the single-match path in Match.
                            PercentPropMatches = PercentPropMatcher.Matcher.MultiMatchAtom(castedCompound.Percent.Value, nextBs, ctxt);
                        }
                        else
                        {
                            if (((!castedCompound.Percent.HasValue && !PercentPropMatcher.Specified)))
                            {
                                PercentPropMatches = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(nextBs);
                            }
                            else
                            {
                                // The mismatch does not depend on the Integer alternative, so the
                                // sequence ends on its first pass with nothing yielded.
                                break;
                            }
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult PercentPropMatchesResult in PercentPropMatches)
                        {
                            nextBs = PercentPropMatchesResult;
                            yield return nextBs;
                        }
                    }
                }
            }
            /// <summary>
            /// Writes (TdTableFreeSpaceOption _: ((@`_.Integer` :X)&amp;(@`_.Percent` :Y))), where
            /// Y is the text the OptionMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdTableFreeSpaceOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                this.IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Percent` :");
                this.PercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
