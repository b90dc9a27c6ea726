/*
 * Holds seven nested matchers, one per AST node type. Each matcher checks that a compound node is
 * of its type, then checks each of the node's properties against a sub-matcher given to its
 * constructor. Match gives one result: it checks properties in declaration order, stops at the
 * first failure and merges each success into a running result with Combine. MultiMatchCompound
 * instead passes an incoming result and context through nested loops over each property's
 * candidate results, lazily yielding every combination that passes all properties. Optional
 * properties go through an OptionMatcher whose Specified flag must agree with whether the node has
 * a value, and GenerateMatchinePattern writes the same property structure out as pattern text.
 */
#pragma warning disable

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a TdBeginIsolatedLoading node on four properties in a fixed order: Concurrent
        /// (optional atom), Tables (sequence of SqlName), QueryBandValue (required compound) and
        /// InSession (optional compound). Match, MultiMatchCompound and the generated pattern text
        /// all keep this same order.
        /// </summary>
        public class TdBeginIsolatedLoadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the optional Concurrent property. Its Specified flag says whether
            /// the pattern expects the property to be present, and its inner Matcher is consulted
            /// only when both the pattern and the node have a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher;
            /// <summary>
            /// Receives the whole Tables list at once, so how elements are counted or ordered is
            /// decided by the sequence matcher, not by this class.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TablesPropMatcher;
            /// <summary>
            /// Applied with no presence check: QueryBandValue is always handed to this matcher as a
            /// compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher;
            /// <summary>
            /// Optional-property sub-matcher for InSession. It follows the same presence rule as
            /// ConcurrentPropMatcher, but its inner Matcher is given a compound rather than an
            /// atom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher InSessionPropMatcher;
            /// <summary>
            /// Stores the four sub-matchers as given; no argument is checked here.
            /// </summary>
            public TdBeginIsolatedLoadingMatcher(
            Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher, 
            Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> TablesPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher, 
            Zenletia.Common.Tools.Matching.OptionMatcher InSessionPropMatcher) {
                this.ConcurrentPropMatcher = ConcurrentPropMatcher;
                this.TablesPropMatcher = TablesPropMatcher;
                this.QueryBandValuePropMatcher = QueryBandValuePropMatcher;
                this.InSessionPropMatcher = InSessionPropMatcher;
            }
            /// <summary>
            /// Single-shot match. It starts from a fresh successful result and checks each property
            /// in order. The first failing partial result is returned unchanged, so the caller sees
            /// the sub-matcher's own failure rather than a generic one. A node of any other type
            /// gives MatchResult.Fail. Neither an incoming result nor a context is used, unlike
            /// MultiMatchCompound.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading)(compound));
                    // The running result begins as plain success; each property that passes is
                    // merged into it, so a node that passes every check returns this value
                    // combined with all four property results.
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule for optional properties. If the node has a value and the
                    // pattern specifies one, the inner matcher decides. If both are absent, the
                    // step succeeds. If only one side has it, the step fails. For example, a node
                    // without Concurrent against a pattern that specifies it fails here, before
                    // Tables is looked at.
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        partialResult = ConcurrentPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom)(castedCompound.Concurrent.Value)));
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    // Returning at once means no later property's sub-matcher runs once one
                    // property has failed.
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    // Merging after each step lets whatever each property contributed build up
                    // across the properties, in the same order as they are checked.
                    currResult = currResult.Combine(partialResult);
                    // The 0 is passed the same way here and in MultiMatch, so both entry points
                    // give the sequence matcher the same first argument together with the full
                    // Tables list.
                    partialResult = TablesPropMatcher.Match(0, castedCompound.Tables);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Reached only after Concurrent and Tables have both passed; QueryBandValue is
                    // never treated as absent.
                    partialResult = QueryBandValuePropMatcher.MatchCompound(castedCompound.QueryBandValue);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Same three-way rule as Concurrent. InSession's value is a compound, so
                    // MatchCompound is used instead of MatchAtom.
                    if ((castedCompound.InSession.HasValue && InSessionPropMatcher.Specified))
                    {
                        partialResult = InSessionPropMatcher.Matcher.MatchCompound(castedCompound.InSession.Value);
                    }
                    else if ((!castedCompound.InSession.HasValue && !InSessionPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    // Reached only when all four properties succeeded.
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    // A type mismatch fails before any sub-matcher runs.
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Backtracking variant. Properties are matched in order, and each one starts from a
            /// result produced by the previous one, beginning with currBs; every step shares ctxt.
            /// Every combination that survives all four properties is yielded lazily. If each
            /// sub-matcher yields two results, up to 2×2×2×2 = 16 results can come out; if any step
            /// yields none, that branch yields nothing. A node of another type gives an empty
            /// sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // currResult is reassigned at the top of every loop body, so each branch builds on
                // the result of its own enclosing loop, not on a value a sibling branch set
                // earlier.
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdBeginIsolatedLoading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ConcurrentIter;
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        ConcurrentIter = ConcurrentPropMatcher.Matcher.MultiMatchAtom(castedCompound.Concurrent.Value, currResult, ctxt);
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        // When neither the node nor the pattern has Concurrent, the incoming
                        // result passes through unchanged as a one-element sequence, so the loop
                        // below runs exactly once.
                        ConcurrentIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // Presence mismatch: the iterator ends without yielding anything. Unlike
                        // Match, it returns no failure object.
                        yield break;
                    }
                    #pragma warning disable
                    foreach (var iConcurrentRes in ConcurrentIter)
                    {
                        // Using this Concurrent outcome as the base ties every later property
                        // match to this choice.
                        currResult = iConcurrentRes;
                        #pragma warning restore
                        // Created inside the Concurrent loop, so the Tables sub-matcher runs once
                        // for each Concurrent outcome, given that outcome as its starting result.
                        var TablesIter = TablesPropMatcher.MultiMatch(0, castedCompound.Tables, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iTablesRes in TablesIter)
                        {
                            currResult = iTablesRes;
                            #pragma warning restore
                            // QueryBandValue is matched once for each combined Concurrent and
                            // Tables result.
                            var QueryBandValueIter = QueryBandValuePropMatcher.MultiMatchCompound(castedCompound.QueryBandValue, currResult, ctxt);
                            #pragma warning disable
                            foreach (var iQueryBandValueRes in QueryBandValueIter)
                            {
                                currResult = iQueryBandValueRes;
                                #pragma warning restore
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> InSessionIter;
                                // This test depends only on the node and InSessionPropMatcher, not
                                // on currResult, so it comes out the same on every pass through
                                // the enclosing loops.
                                if ((castedCompound.InSession.HasValue && InSessionPropMatcher.Specified))
                                {
                                    InSessionIter = InSessionPropMatcher.Matcher.MultiMatchCompound(castedCompound.InSession.Value, currResult, ctxt);
                                }
                                else if ((!castedCompound.InSession.HasValue && !InSessionPropMatcher.Specified))
                                {
                                    // Passing currResult through means that, when InSession is
                                    // absent on both sides, the QueryBandValue result becomes the
                                    // final one.
                                    InSessionIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                                }
                                else
                                {
                                    // This ends the whole iterator, not just the current branch.
                                    // Because the condition cannot change between passes, it
                                    // already holds on the first pass, before anything has been
                                    // yielded, so the caller simply gets an empty sequence.
                                    yield break;
                                }
                                #pragma warning disable
                                foreach (var iInSessionRes in InSessionIter)
                                {
                                    currResult = iInSessionRes;
                                    #pragma warning restore
                                    #pragma warning disable
                                    // Each full combination is yielded as soon as it is formed. If
                                    // the caller stops enumerating, the remaining sub-matches are
                                    // never computed.
                                    yield return currResult;
                                    #pragma warning restore
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes this matcher as pattern text: the node type with the placeholder _, then each
            /// property path in backticks followed by its sub-matcher's pattern, with the parts
            /// joined by &amp;. For sub-patterns A, B, C and D the text is (TdBeginIsolatedLoading
            /// _: ((@`_.Concurrent` :A)&amp;(@`_.Tables` :B)&amp;(@`_.QueryBandValue`
            /// :C)&amp;(@`_.InSession` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdBeginIsolatedLoading _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Concurrent` :");
                // Called whatever the value of Specified; the OptionMatcher decides how an
                // unspecified option prints.
                ConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tables` :");
                TablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryBandValue` :");
                QueryBandValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InSession` :");
                InSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // There are two closing parentheses: one for the property group opened by ": (",
                // and one for the outermost parenthesis.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdCheckpointIsolatedLoading node on two properties: Concurrent (optional
        /// atom), then QueryBandValue (required compound). It uses the same early-exit Match and
        /// nested-loop MultiMatchCompound as the begin matcher.
        /// </summary>
        public class TdCheckpointIsolatedLoadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node's Concurrent has a value; otherwise both
            /// Match and MultiMatchCompound fail.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher;
            public TdCheckpointIsolatedLoadingMatcher(
            Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher) {
                this.ConcurrentPropMatcher = ConcurrentPropMatcher;
                this.QueryBandValuePropMatcher = QueryBandValuePropMatcher;
            }
            /// <summary>
            /// Two steps only. The first failing step's result is returned; full success is the
            /// initial MatchResult(true) combined with both property results. Any node of another
            /// type gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Example: a pattern with Specified true against a node whose Concurrent is
                    // absent falls to the last branch and returns MatchResult.Fail without calling
                    // the QueryBandValue matcher.
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        partialResult = ConcurrentPropMatcher.Matcher.MatchAtom(castedCompound.Concurrent.Value);
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Runs only after Concurrent has passed; there is no presence check for this
                    // property.
                    partialResult = QueryBandValuePropMatcher.MatchCompound(castedCompound.QueryBandValue);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Yields one result for each pair of Concurrent and QueryBandValue outcomes. When
            /// Concurrent is absent on both sides there is a single pass-through, so the output is
            /// exactly QueryBandValue's results started from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdCheckpointIsolatedLoading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ConcurrentIter;
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        ConcurrentIter = ConcurrentPropMatcher.Matcher.MultiMatchAtom(castedCompound.Concurrent.Value, currResult, ctxt);
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        ConcurrentIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // A presence mismatch gives an empty sequence; the nested loops below are
                        // never entered.
                        yield break;
                    }
                    #pragma warning disable
                    foreach (var iConcurrentRes in ConcurrentIter)
                    {
                        currResult = iConcurrentRes;
                        #pragma warning restore
                        // The matcher is given the current Concurrent outcome as its starting
                        // result, so each QueryBandValue result builds on it.
                        var QueryBandValueIter = QueryBandValuePropMatcher.MultiMatchCompound(castedCompound.QueryBandValue, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iQueryBandValueRes in QueryBandValueIter)
                        {
                            currResult = iQueryBandValueRes;
                            #pragma warning restore
                            #pragma warning disable
                            yield return currResult;
                            #pragma warning restore
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A and B the text is (TdCheckpointIsolatedLoading _:
            /// ((@`_.Concurrent` :A)&amp;(@`_.QueryBandValue` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdCheckpointIsolatedLoading _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Concurrent` :");
                ConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryBandValue` :");
                QueryBandValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdEndIsolatedLoading node on Concurrent (optional atom), QueryBandValue
        /// (required compound) and OverrideSession (optional compound), in that order, in all three
        /// methods.
        /// </summary>
        public class TdEndIsolatedLoadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher;
            /// <summary>
            /// Option wrapper for OverrideSession. Its inner Matcher receives the node's
            /// OverrideSession value as a compound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher OverrideSessionPropMatcher;
            public TdEndIsolatedLoadingMatcher(
            Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher QueryBandValuePropMatcher, 
            Zenletia.Common.Tools.Matching.OptionMatcher OverrideSessionPropMatcher) {
                this.ConcurrentPropMatcher = ConcurrentPropMatcher;
                this.QueryBandValuePropMatcher = QueryBandValuePropMatcher;
                this.OverrideSessionPropMatcher = OverrideSessionPropMatcher;
            }
            /// <summary>
            /// Both optional properties use the three-way presence rule. QueryBandValue sits
            /// between them, so a failing QueryBandValue stops the match before OverrideSession is
            /// examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A presence mismatch here fails the match even if the other two properties
                    // would have matched.
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        partialResult = ConcurrentPropMatcher.Matcher.MatchAtom(castedCompound.Concurrent.Value);
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    partialResult = QueryBandValuePropMatcher.MatchCompound(castedCompound.QueryBandValue);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Last check; passing it means every property matched. If both sides lack the
                    // value, the step succeeds without calling any sub-matcher.
                    if ((castedCompound.OverrideSession.HasValue && OverrideSessionPropMatcher.Specified))
                    {
                        partialResult = OverrideSessionPropMatcher.Matcher.MatchCompound(castedCompound.OverrideSession.Value);
                    }
                    else if ((!castedCompound.OverrideSession.HasValue && !OverrideSessionPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Three nested levels. An OverrideSession presence mismatch is detected inside the
            /// QueryBandValue loop. It depends only on the node and the pattern, so it ends the
            /// iterator on its first pass, with nothing yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdEndIsolatedLoading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ConcurrentIter;
                    if ((castedCompound.Concurrent.HasValue && ConcurrentPropMatcher.Specified))
                    {
                        ConcurrentIter = ConcurrentPropMatcher.Matcher.MultiMatchAtom(castedCompound.Concurrent.Value, currResult, ctxt);
                    }
                    else if ((!castedCompound.Concurrent.HasValue && !ConcurrentPropMatcher.Specified))
                    {
                        ConcurrentIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        yield break;
                    }
                    #pragma warning disable
                    foreach (var iConcurrentRes in ConcurrentIter)
                    {
                        currResult = iConcurrentRes;
                        #pragma warning restore
                        // Runs once for each Concurrent outcome, starting from that outcome.
                        var QueryBandValueIter = QueryBandValuePropMatcher.MultiMatchCompound(castedCompound.QueryBandValue, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iQueryBandValueRes in QueryBandValueIter)
                        {
                            currResult = iQueryBandValueRes;
                            #pragma warning restore
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> OverrideSessionIter;
                            if ((castedCompound.OverrideSession.HasValue && OverrideSessionPropMatcher.Specified))
                            {
                                OverrideSessionIter = OverrideSessionPropMatcher.Matcher.MultiMatchCompound(castedCompound.OverrideSession.Value, currResult, ctxt);
                            }
                            else if ((!castedCompound.OverrideSession.HasValue && !OverrideSessionPropMatcher.Specified))
                            {
                                // Passing currResult through means that, when OverrideSession is
                                // absent on both sides, the QueryBandValue result becomes the
                                // final one.
                                OverrideSessionIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                            }
                            else
                            {
                                yield break;
                            }
                            #pragma warning disable
                            foreach (var iOverrideSessionRes in OverrideSessionIter)
                            {
                                currResult = iOverrideSessionRes;
                                #pragma warning restore
                                #pragma warning disable
                                // One yield per surviving combination; results come out in
                                // nested-loop order, with OverrideSession's alternatives varying
                                // fastest.
                                yield return currResult;
                                #pragma warning restore
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A, B and C the text is (TdEndIsolatedLoading _: ((@`_.Concurrent`
            /// :A)&amp;(@`_.QueryBandValue` :B)&amp;(@`_.OverrideSession` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdEndIsolatedLoading _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Concurrent` :");
                ConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryBandValue` :");
                QueryBandValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OverrideSession` :");
                OverrideSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdHexadecimalCharacterLiteral node on CharacterSet (optional atom), then
        /// Literal and LiteralType (both required atoms).
        /// </summary>
        public class TdHexadecimalCharacterLiteralMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node has a CharacterSet; its inner Matcher is
            /// given the atom value itself.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher CharacterSetPropMatcher;
            /// <summary>
            /// Both Literal and LiteralType are compared as atoms, through MatchAtom and
            /// MultiMatchAtom.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher LiteralTypePropMatcher;
            public TdHexadecimalCharacterLiteralMatcher(
            Zenletia.Common.Tools.Matching.OptionMatcher CharacterSetPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher LiteralTypePropMatcher) {
                this.CharacterSetPropMatcher = CharacterSetPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.LiteralTypePropMatcher = LiteralTypePropMatcher;
            }
            /// <summary>
            /// CharacterSet is checked first, so a presence mismatch there fails the match even
            /// when Literal and LiteralType would match.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if ((castedCompound.CharacterSet.HasValue && CharacterSetPropMatcher.Specified))
                    {
                        partialResult = CharacterSetPropMatcher.Matcher.MatchAtom(castedCompound.CharacterSet.Value);
                    }
                    else if ((!castedCompound.CharacterSet.HasValue && !CharacterSetPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // From here on there are no presence checks; Literal goes to the sub-matcher
                    // directly.
                    partialResult = LiteralPropMatcher.MatchAtom(castedCompound.Literal);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Reached only when both CharacterSet and Literal have passed.
                    partialResult = LiteralTypePropMatcher.MatchAtom(castedCompound.LiteralType);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Enumerates CharacterSet, Literal and LiteralType outcomes in nested order, with
            /// LiteralType varying fastest. Each yielded result reflects one choice for all three.
            /// An empty sequence from any step prunes every branch below it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdHexadecimalCharacterLiteral)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> CharacterSetIter;
                    if ((castedCompound.CharacterSet.HasValue && CharacterSetPropMatcher.Specified))
                    {
                        CharacterSetIter = CharacterSetPropMatcher.Matcher.MultiMatchAtom(castedCompound.CharacterSet.Value, currResult, ctxt);
                    }
                    else if ((!castedCompound.CharacterSet.HasValue && !CharacterSetPropMatcher.Specified))
                    {
                        CharacterSetIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // Presence mismatch on CharacterSet: empty sequence, and neither atom
                        // sub-matcher runs.
                        yield break;
                    }
                    #pragma warning disable
                    foreach (var iCharacterSetRes in CharacterSetIter)
                    {
                        currResult = iCharacterSetRes;
                        #pragma warning restore
                        // Started from the current CharacterSet outcome, or from currBs when
                        // CharacterSet was absent on both sides.
                        var LiteralIter = LiteralPropMatcher.MultiMatchAtom(castedCompound.Literal, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iLiteralRes in LiteralIter)
                        {
                            currResult = iLiteralRes;
                            #pragma warning restore
                            var LiteralTypeIter = LiteralTypePropMatcher.MultiMatchAtom(castedCompound.LiteralType, currResult, ctxt);
                            #pragma warning disable
                            foreach (var iLiteralTypeRes in LiteralTypeIter)
                            {
                                currResult = iLiteralTypeRes;
                                #pragma warning restore
                                #pragma warning disable
                                yield return currResult;
                                #pragma warning restore
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A, B and C the text is (TdHexadecimalCharacterLiteral _:
            /// ((@`_.CharacterSet` :A)&amp;(@`_.Literal` :B)&amp;(@`_.LiteralType` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHexadecimalCharacterLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharacterSet` :");
                CharacterSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LiteralType` :");
                LiteralTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Like the character-literal matcher but without a character set: two required atom
        /// properties, Literal then LiteralType, and no presence rules.
        /// </summary>
        public class TdHexadecimalIntegerLiteralMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher LiteralTypePropMatcher;
            public TdHexadecimalIntegerLiteralMatcher(
            Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher LiteralTypePropMatcher) {
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.LiteralTypePropMatcher = LiteralTypePropMatcher;
            }
            /// <summary>
            /// With no optional properties, the only ways to fail are a type mismatch or a failing
            /// atom sub-matcher; the first failing sub-matcher's result is returned as is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    partialResult = LiteralPropMatcher.MatchAtom(castedCompound.Literal);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Runs only when Literal passed; its result is merged after Literal's.
                    partialResult = LiteralTypePropMatcher.MatchAtom(castedCompound.LiteralType);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Yields every LiteralType result for every Literal result, for example two each give
            /// four. If Literal yields nothing, LiteralType is never run.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdHexadecimalIntegerLiteral)(compound));
                    var LiteralIter = LiteralPropMatcher.MultiMatchAtom(castedCompound.Literal, currResult, ctxt);
                    #pragma warning disable
                    foreach (var iLiteralRes in LiteralIter)
                    {
                        currResult = iLiteralRes;
                        #pragma warning restore
                        var LiteralTypeIter = LiteralTypePropMatcher.MultiMatchAtom(castedCompound.LiteralType, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iLiteralTypeRes in LiteralTypeIter)
                        {
                            currResult = iLiteralTypeRes;
                            #pragma warning restore
                            #pragma warning disable
                            yield return currResult;
                            #pragma warning restore
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A and B the text is (TdHexadecimalIntegerLiteral _: ((@`_.Literal`
            /// :A)&amp;(@`_.LiteralType` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdHexadecimalIntegerLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LiteralType` :");
                LiteralTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdIsolatedLoadingInSession node on the optional atom In, then the required
        /// atom SingleOrMultiple.
        /// </summary>
        public class TdIsolatedLoadingInSessionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Specified must agree with whether the node's In has a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher SingleOrMultiplePropMatcher;
            public TdIsolatedLoadingInSessionMatcher(
            Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher, 
            Zenletia.Common.Tools.Matching.IMatcher SingleOrMultiplePropMatcher) {
                this.InPropMatcher = InPropMatcher;
                this.SingleOrMultiplePropMatcher = SingleOrMultiplePropMatcher;
            }
            /// <summary>
            /// Same early-exit scheme: In's presence rule first, then SingleOrMultiple, with
            /// successes merged in that order.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                Zenletia.Common.Tools.Matching.IMatchResult partialResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Example: a pattern with Specified false against a node whose In has a value
                    // is a mismatch and returns MatchResult.Fail before SingleOrMultiple is looked
                    // at.
                    if ((castedCompound.In.HasValue && InPropMatcher.Specified))
                    {
                        partialResult = InPropMatcher.Matcher.MatchAtom(castedCompound.In.Value);
                    }
                    else if ((!castedCompound.In.HasValue && !InPropMatcher.Specified))
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                    // Required property: matched whenever In has passed, with no presence check.
                    partialResult = SingleOrMultiplePropMatcher.MatchAtom(castedCompound.SingleOrMultiple);
                    #pragma warning disable
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    #pragma warning restore
                    currResult = currResult.Combine(partialResult);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Yields one result for each In outcome paired with each SingleOrMultiple outcome.
            /// When In is absent on both sides, this reduces to SingleOrMultiple's results started
            /// from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdIsolatedLoadingInSession)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> InIter;
                    if ((castedCompound.In.HasValue && InPropMatcher.Specified))
                    {
                        InIter = InPropMatcher.Matcher.MultiMatchAtom(castedCompound.In.Value, currResult, ctxt);
                    }
                    else if ((!castedCompound.In.HasValue && !InPropMatcher.Specified))
                    {
                        InIter = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // Presence mismatch on In: the sequence is empty.
                        yield break;
                    }
                    #pragma warning disable
                    foreach (var iInRes in InIter)
                    {
                        currResult = iInRes;
                        #pragma warning restore
                        var SingleOrMultipleIter = SingleOrMultiplePropMatcher.MultiMatchAtom(castedCompound.SingleOrMultiple, currResult, ctxt);
                        #pragma warning disable
                        foreach (var iSingleOrMultipleRes in SingleOrMultipleIter)
                        {
                            currResult = iSingleOrMultipleRes;
                            #pragma warning restore
                            #pragma warning disable
                            yield return currResult;
                            #pragma warning restore
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns A and B the text is (TdIsolatedLoadingInSession _: ((@`_.In`
            /// :A)&amp;(@`_.SingleOrMultiple` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdIsolatedLoadingInSession _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.In` :");
                InPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SingleOrMultiple` :");
                SingleOrMultiplePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdOverrideSession node purely by its type; it has no properties and takes no
        /// sub-matchers.
        /// </summary>
        public class TdOverrideSessionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            public TdOverrideSessionMatcher() {
            }
            /// <summary>
            /// Any TdOverrideSession gives a fresh successful result with nothing merged into it;
            /// anything else gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Miberia.T12Data.Sql.Ast.TdOverrideSession castedCompound;
                Zenletia.Common.Tools.Matching.IMatchResult currResult;
                if ((compound is Miberia.T12Data.Sql.Ast.TdOverrideSession))
                {
                    castedCompound = ((Miberia.T12Data.Sql.Ast.TdOverrideSession)(compound));
                    currResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                }
                else
                {
                    currResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return currResult;
            }
            /// <summary>
            /// Yields the incoming currBs unchanged exactly once for a TdOverrideSession and
            /// nothing otherwise; ctxt is not used.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var currResult = currBs;
                if ((compound is Miberia.T12Data.Sql.Ast.TdOverrideSession))
                {
                    var castedCompound = ((Miberia.T12Data.Sql.Ast.TdOverrideSession)(compound));
                    #pragma warning disable
                    yield return currResult;
                    #pragma warning restore
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes just (TdOverrideSession _), since there are no properties to constrain.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdOverrideSession _");
                builder.Append(")");
            }
        }
    }
}
