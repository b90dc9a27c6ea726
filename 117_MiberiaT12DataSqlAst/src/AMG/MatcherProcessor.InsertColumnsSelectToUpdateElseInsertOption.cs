/*
 * Structural matchers for several insert-statement and statement-wrapper node types, each holding
 * one sub-matcher per property of its node. Match checks the node's runtime type, runs the
 * property sub-matchers in a fixed order, returns the first failing result unchanged and otherwise
 * folds every success into one result through Combine. MultiMatchCompound does the same work as a
 * lazy backtracking search: each property's matcher is seeded with a result from the previous
 * property, and nested loops yield every combination that survives all properties.
 * GenerateMatchinePattern writes a textual pattern of the same shape, letting each sub-matcher
 * append its own text in the same order. Optional properties use an OptionMatcher, and the node
 * value and the matcher must both be present or both be absent.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public partial class TdInsertColumnsSelectMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Stores the three property matchers. The column-name and logging-errors properties
            /// are optional on the node, so their matchers arrive as OptionMatcher values that
            /// carry a Specified flag as well as an inner Matcher.
            /// </summary>
            public TdInsertColumnsSelectMatcher(OptionMatcher ColumnNamesSequencePropMatcher, IMatcher SelectPropMatcher, OptionMatcher LoggingErrorsPropMatcher)
            {
                this.ColumnNamesSequencePropMatcher = ColumnNamesSequencePropMatcher;
                this.SelectPropMatcher = SelectPropMatcher;
                this.LoggingErrorsPropMatcher = LoggingErrorsPropMatcher;
            }

            /// <summary>
            /// Produces one result for a TdInsertColumnsSelect by checking ColumnNamesSequence,
            /// then Select, then LoggingErrors, stopping at the first failure. Any other node type
            /// fails at once with MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdInsertColumnsSelect selfType)
                {
                    // Starts from a plain success so that each passing property result can be
                    // folded in with Combine. A node whose properties all pass returns this seed
                    // combined with three results.
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    // Optional property rule: a present value is matched only when the pattern
                    // specified a matcher for it. Example: a node without column names matches
                    // only an unspecified option, while a node with column names checked against
                    // an unspecified option lands in the final branch and fails.
                    if (selfType.ColumnNamesSequence.HasValue && ColumnNamesSequencePropMatcher.Specified)
                    {
                        currResult = ColumnNamesSequencePropMatcher.Matcher.MatchCompound(selfType.ColumnNamesSequence.Value);
                    }
                    else if (!selfType.ColumnNamesSequence.HasValue && !ColumnNamesSequencePropMatcher.Specified)
                    {
                        currResult = new MatchResult(true);
                    }
                    else 
                    {
                        currResult = MatchResult.Fail;
                    }

                    // The failing sub-result is returned as it is rather than MatchResult.Fail, so
                    // the caller sees whatever that sub-matcher reported, and later properties are
                    // never examined.
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    // Select is a required property, so its matcher always runs on the node's
                    // value once column names have passed.
                    currResult = SelectPropMatcher.MatchCompound(selfType.Select);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    // Same presence rule as for column names, applied to LoggingErrors.
                    if (selfType.LoggingErrors.HasValue && LoggingErrorsPropMatcher.Specified)
                    {
                        currResult = LoggingErrorsPropMatcher.Matcher.MatchCompound(selfType.LoggingErrors.Value);
                    }
                    else if (!selfType.LoggingErrors.HasValue && !LoggingErrorsPropMatcher.Specified)
                    {
                        currResult = new MatchResult(true);
                    }
                    else 
                    {
                        currResult = MatchResult.Fail;
                    }

                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily enumerates every way the three properties can match, threading the incoming
            /// result currBs through them in order. A node of another type yields an empty sequence
            /// rather than a failure result, and no sub-matcher runs until the caller starts
            /// iterating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdInsertColumnsSelect selfType)
                {
                    IEnumerable<IMatchResult> currResults;
                    if (selfType.ColumnNamesSequence.HasValue && ColumnNamesSequencePropMatcher.Specified)
                    {
                        currResults = ColumnNamesSequencePropMatcher.Matcher.MultiMatchCompound(selfType.ColumnNamesSequence.Value, currResult, ctxt);
                    }
                    else if (!selfType.ColumnNamesSequence.HasValue && !ColumnNamesSequencePropMatcher.Specified)
                    {
                        // Absent value with an unspecified matcher passes the incoming result
                        // through unchanged as the only alternative, so the loop below runs
                        // exactly once.
                        currResults = MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // A presence mismatch leaves no alternative at all, so the sequence ends
                        // empty.
                        yield break;
                    }
                    // Each column-name alternative becomes the starting result for the Select
                    // search, so whatever an earlier property recorded in the result is carried
                    // into the later ones.
                    foreach (var bs0 in currResults)
                    {
                        currResult = bs0;
                    
                        foreach (var bs1 in SelectPropMatcher.MultiMatchCompound(selfType.Select, currResult, ctxt))
                        {
                            currResult = bs1;
                            IEnumerable<IMatchResult> currResults1;
                            // This decision depends only on the node and the option, not on the
                            // Select alternative. On a mismatch it is therefore reached on the
                            // first pass before anything has been yielded, and the yield break
                            // ends the whole enumeration empty.
                            if (selfType.LoggingErrors.HasValue && LoggingErrorsPropMatcher.Specified)
                            {
                                currResults1 = LoggingErrorsPropMatcher.Matcher.MultiMatchCompound(selfType.LoggingErrors.Value, currResult, ctxt);
                            }
                            else if (!selfType.LoggingErrors.HasValue && !LoggingErrorsPropMatcher.Specified)
                            {
                                currResults1 = MatchResult.SingleElementSequence(currResult);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var bs2 in currResults1)
                            {
                                 currResult = bs2;
                                 // Every surviving combination is yielded. With two column-name
                                 // alternatives, one Select alternative for each and one logging
                                 // alternative, the caller receives two results.
                                 yield return currResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends (TdInsertColumnsSelect _: ((@`_.ColumnNamesSequence` :A)&amp;(@`_.Select`
            /// :B)&amp;(@`_.LoggingErrors` :C))), where A, B and C are the text the three
            /// sub-matchers append. The option matchers are asked for their text whether or not
            /// they are specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsertColumnsSelect _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNamesSequence` :");
                ColumnNamesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Select` :");
                SelectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LoggingErrors` :");
                LoggingErrorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdInsertColumnsValuesSequence. Both of its properties are required, so no
        /// presence checks are needed.
        /// </summary>
        public class TdInsertColumnsValuesSequenceMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Set once by the constructor and applied to the node's ColumnNamesSequence, which is
            /// matched before ValuesSequence.
            /// </summary>
            private IMatcher ColumnNamesSequencePropMatcher;
            private IMatcher ValuesSequencePropMatcher;


            public TdInsertColumnsValuesSequenceMatcher(IMatcher ColumnNamesSequencePropMatcher, IMatcher ValuesSequencePropMatcher)
            {
                this.ColumnNamesSequencePropMatcher = ColumnNamesSequencePropMatcher;
                this.ValuesSequencePropMatcher = ValuesSequencePropMatcher;
            }

            /// <summary>
            /// Matches ColumnNamesSequence and then ValuesSequence, returning the first failing
            /// sub-result or the seed success combined with both.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdInsertColumnsValuesSequence selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    currResult = ColumnNamesSequencePropMatcher.MatchCompound(selfType.ColumnNamesSequence);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    currResult = ValuesSequencePropMatcher.MatchCompound(selfType.ValuesSequence);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Plain nested backtracking: for each column-name alternative, every ValuesSequence
            /// alternative seeded from it is yielded. If either sub-matcher yields nothing, no
            /// result is produced. Example: two column alternatives with three value alternatives
            /// each give six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdInsertColumnsValuesSequence selfType)
                {
                    
                    foreach (var bs0 in ColumnNamesSequencePropMatcher.MultiMatchCompound(selfType.ColumnNamesSequence, currResult, ctxt))
                    {
                        currResult = bs0;
                    
                        foreach (var bs1 in ValuesSequencePropMatcher.MultiMatchCompound(selfType.ValuesSequence, currResult, ctxt))
                        {
                            currResult = bs1;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-matcher texts X and Y the output is (TdInsertColumnsValuesSequence _:
            /// ((@`_.ColumnNamesSequence` :X)&amp;(@`_.ValuesSequence` :Y))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsertColumnsValuesSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnNamesSequence` :");
                ColumnNamesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValuesSequence` :");
                ValuesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdInsertionTargetConnector, a node with one required property, Connector.
        /// </summary>
        public class TdInsertionTargetConnectorMatcher : BaseTypeMatcher
        {

            private IMatcher ConnectorPropMatcher;


            public TdInsertionTargetConnectorMatcher(IMatcher ConnectorPropMatcher)
            {
                this.ConnectorPropMatcher = ConnectorPropMatcher;
            }

            /// <summary>
            /// Delegates to the Connector matcher. A failure is passed back unchanged, and a
            /// success is combined with the seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdInsertionTargetConnector selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    currResult = ConnectorPropMatcher.MatchCompound(selfType.Connector);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields exactly the alternatives produced for Connector, each seeded from currBs. A
            /// node of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdInsertionTargetConnector selfType)
                {
                    
                    foreach (var bs0 in ConnectorPropMatcher.MultiMatchCompound(selfType.Connector, currResult, ctxt))
                    {
                        currResult = bs0;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// Produces (TdInsertionTargetConnector _: ((@`_.Connector` :X))), with X appended by
            /// the Connector matcher. The single property needs no &amp; separator.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsertionTargetConnector _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Connector` :");
                ConnectorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdInsertStatementWithIsolatedLoading with three required properties, checked
        /// in the order InsertStart, WithIsolatedLoading, Body.
        /// </summary>
        public class TdInsertStatementWithIsolatedLoadingMatcher : BaseTypeMatcher
        {

            private IMatcher InsertStartPropMatcher;
            private IMatcher WithIsolatedLoadingPropMatcher;
            private IMatcher BodyPropMatcher;


            public TdInsertStatementWithIsolatedLoadingMatcher(IMatcher InsertStartPropMatcher, IMatcher WithIsolatedLoadingPropMatcher, IMatcher BodyPropMatcher)
            {
                this.InsertStartPropMatcher = InsertStartPropMatcher;
                this.WithIsolatedLoadingPropMatcher = WithIsolatedLoadingPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Short-circuits in property order, so a failing InsertStart means WithIsolatedLoading
            /// and Body are never matched.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdInsertStatementWithIsolatedLoading selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    currResult = InsertStartPropMatcher.MatchCompound(selfType.InsertStart);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    currResult = WithIsolatedLoadingPropMatcher.MatchCompound(selfType.WithIsolatedLoading);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    currResult = BodyPropMatcher.MatchCompound(selfType.Body);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested loops make a depth-first search. All Body alternatives for the first
            /// WithIsolatedLoading alternative of the first InsertStart alternative are yielded
            /// before any later ones. The number of results is the sum of Body alternatives over
            /// all paths through the first two properties.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdInsertStatementWithIsolatedLoading selfType)
                {
                    
                    foreach (var bs0 in InsertStartPropMatcher.MultiMatchCompound(selfType.InsertStart, currResult, ctxt))
                    {
                        currResult = bs0;
                    
                        foreach (var bs1 in WithIsolatedLoadingPropMatcher.MultiMatchCompound(selfType.WithIsolatedLoading, currResult, ctxt))
                        {
                            currResult = bs1;
                    
                            foreach (var bs2 in BodyPropMatcher.MultiMatchCompound(selfType.Body, currResult, ctxt))
                            {
                                currResult = bs2;
                                yield return currResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Joins the three property patterns with &amp; in the same order that Match and
            /// MultiMatchCompound use.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsertStatementWithIsolatedLoading _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.InsertStart` :");
                InsertStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithIsolatedLoading` :");
                WithIsolatedLoadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdInsertValuesSequence. Values is an optional atom, and ValuesSequence is a
        /// required compound.
        /// </summary>
        public class TdInsertValuesSequenceMatcher : BaseTypeMatcher
        {

            private OptionMatcher ValuesPropMatcher;
            private IMatcher ValuesSequencePropMatcher;


            public TdInsertValuesSequenceMatcher(OptionMatcher ValuesPropMatcher, IMatcher ValuesSequencePropMatcher)
            {
                this.ValuesPropMatcher = ValuesPropMatcher;
                this.ValuesSequencePropMatcher = ValuesSequencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdInsertValuesSequence selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    // Values holds an atom rather than a compound, so the option's inner matcher
                    // is called through MatchAtom. The presence rule is the same as for the other
                    // optional properties.
                    if (selfType.Values.HasValue && ValuesPropMatcher.Specified)
                    {
                        currResult = ValuesPropMatcher.Matcher.MatchAtom(selfType.Values.Value);
                    }
                    else if (!selfType.Values.HasValue && !ValuesPropMatcher.Specified)
                    {
                        currResult = new MatchResult(true);
                    }
                    else 
                    {
                        currResult = MatchResult.Fail;
                    }

                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    currResult = ValuesSequencePropMatcher.MatchCompound(selfType.ValuesSequence);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Values alternatives come from MultiMatchAtom, or from the incoming result alone when
            /// Values is absent and unspecified. Each alternative then seeds the ValuesSequence
            /// search.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdInsertValuesSequence selfType)
                {
                    IEnumerable<IMatchResult> currResults;
                    if (selfType.Values.HasValue && ValuesPropMatcher.Specified)
                    {
                        currResults = ValuesPropMatcher.Matcher.MultiMatchAtom(selfType.Values.Value, currResult, ctxt);
                    }
                    else if (!selfType.Values.HasValue && !ValuesPropMatcher.Specified)
                    {
                        currResults = MatchResult.SingleElementSequence(currResult);
                    }
                    else
                    {
                        // Mismatch between the node and the option: nothing has been yielded yet,
                        // so the caller gets an empty sequence.
                        yield break;
                    }
                    foreach (var bs0 in currResults)
                    {
                        currResult = bs0;
                    
                        foreach (var bs1 in ValuesSequencePropMatcher.MultiMatchCompound(selfType.ValuesSequence, currResult, ctxt))
                        {
                            currResult = bs1;
                            yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (TdInsertValuesSequence _: ((@`_.Values` :V)&amp;(@`_.ValuesSequence`
            /// :S))). V is the OptionMatcher's own text, appended even when it is unspecified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdInsertValuesSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValuesSequence` :");
                ValuesSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdStat: a required Stat compound followed by an optional Semicolon atom.
        /// </summary>
        public class TdStatMatcher : BaseTypeMatcher
        {

            private IMatcher StatPropMatcher;
            private OptionMatcher SemicolonPropMatcher;


            public TdStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// Matches Stat first and then applies the presence rule to Semicolon. A statement with
            /// a semicolon therefore fails against a pattern whose semicolon option is unspecified.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdStat selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    currResult = StatPropMatcher.MatchCompound(selfType.Stat);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    if (selfType.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        currResult = SemicolonPropMatcher.Matcher.MatchAtom(selfType.Semicolon.Value);
                    }
                    else if (!selfType.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        currResult = new MatchResult(true);
                    }
                    else 
                    {
                        currResult = MatchResult.Fail;
                    }

                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdStat selfType)
                {
                    
                    // Stat is searched first, and the semicolon check runs inside its loop, once
                    // for each Stat alternative.
                    foreach (var bs0 in StatPropMatcher.MultiMatchCompound(selfType.Stat, currResult, ctxt))
                    {
                        currResult = bs0;
                        IEnumerable<IMatchResult> currResults;
                        if (selfType.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        {
                            currResults = SemicolonPropMatcher.Matcher.MultiMatchAtom(selfType.Semicolon.Value, currResult, ctxt);
                        }
                        else if (!selfType.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                            currResults = MatchResult.SingleElementSequence(currResult);
                        }
                        else
                        {
                            // break leaves the outer Stat loop, which ends the method and so the
                            // sequence. The check does not depend on the Stat alternative, so it
                            // fails on the first one, before anything is yielded.
                            break;
                        }
                        foreach (var bs1 in currResults)
                        {
                             // Each semicolon alternative is yielded as a finished match. An
                             // absent, unspecified semicolon contributes the Stat alternative
                             // unchanged.
                             currResult = bs1;
                             yield return currResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (TdStat _: ((@`_.Stat` :X)&amp;(@`_.Semicolon` :Y))), with the semicolon
            /// option's text appended whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for TdUpdateElseInsertOption, whose only property, Insert, is required.
        /// </summary>
        public class TdUpdateElseInsertOptionMatcher : BaseTypeMatcher
        {

            private IMatcher InsertPropMatcher;


            public TdUpdateElseInsertOptionMatcher(IMatcher InsertPropMatcher)
            {
                this.InsertPropMatcher = InsertPropMatcher;
            }

            /// <summary>
            /// Result is the Insert matcher's failure as it is, or the seed success combined with
            /// the Insert result. A node of another type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdUpdateElseInsertOption selfType)
                {
                    IMatchResult baseResult = new MatchResult(true);
                    IMatchResult currResult;
                    currResult = InsertPropMatcher.MatchCompound(selfType.Insert);
                    
                    if (!currResult.Success)
                        return currResult;
                    baseResult = baseResult.Combine(currResult);
                    
                    return baseResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes through every Insert alternative seeded from currBs. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currResult = currBs;
                if (compound is TdUpdateElseInsertOption selfType)
                {
                    
                    foreach (var bs0 in InsertPropMatcher.MultiMatchCompound(selfType.Insert, currResult, ctxt))
                    {
                        currResult = bs0;
                        yield return currResult;
                    }
                }
            }

            /// <summary>
            /// With Insert text X this appends (TdUpdateElseInsertOption _: ((@`_.Insert` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdUpdateElseInsertOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Insert` :");
                InsertPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
