/*
 * Matchers that test DB2 partitioning-related syntax tree nodes against a pattern, plus the
 * constructor and field of a security-policy matcher. The type matchers first check the node's
 * runtime type, then hand each property, in declaration order, to a sub-matcher supplied through
 * the constructor. Match gives a single result and stops at the first property that fails.
 * MultiMatchCompound lazily yields every way the properties can match, feeding the running result
 * from one property's matcher into the next. Optional properties go through an OptionMatcher,
 * which must agree with the node on whether the value is present, and GenerateMatchinePattern
 * writes the same pattern out as text.
 */
using System;
using System.Text;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST.AMG;
namespace Miberia.DB2.Sql.Ast.AMG
{
    #region MatcherProcessor
#pragma warning disable CS0419
    public abstract partial class MatcherProcessor:BaseMatcherProcessor
    {
       
        public partial class Db2PartitionElementMatcher:BaseTypeMatcher
        {
            
            /// <summary>
            /// Enumerates every way a Db2PartitionElement can match by visiting Partition,
            /// PartitionName, BoundarySpec and PartitionProperties in that order. Each loop level
            /// passes its result into the next property matcher, so the output is the cross product
            /// of the per-property alternatives. Any other node type yields an empty sequence
            /// rather than a failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // currTs is the running match result. Every loop body reassigns it from its own
                // loop variable before using it, so each branch starts from its parent's result
                // and not from a value left by a sibling branch.
                var currTs=currBs;
                if(compound is Db2PartitionElement)
                {
                    var c=(Db2PartitionElement)compound;
                    IEnumerable<IMatchResult> matches291;
                    // Optional-property rule: if the node has a value and the pattern specifies
                    // one, the inner matcher decides. If both are absent, the current result
                    // passes through unchanged as a one-element sequence. Any other combination
                    // ends the enumeration.
                    if(c.Partition.HasValue
                    && PartitionPropMatcher.Specified)
                    {
                        matches291=this.PartitionPropMatcher.Matcher.MultiMatchAtom(
                        c.Partition.Value,
                        currTs,
                        ctxt);
                    }
                    else if(!c.Partition.HasValue
                    && !PartitionPropMatcher.Specified)
                    {
                        matches291=MatchResult.SingleElementSequence(currTs);
                    }
                    else
                    {
                        // This is the outermost step, so ending the iterator here means no results
                        // at all for this node.
                        yield break;
                    }
                    foreach(var currTs292 in matches291)
                    {
                        IEnumerable<IMatchResult> matches293;
                        // Each Partition alternative becomes the starting point for the
                        // PartitionName match.
                        currTs=currTs292;
                        if(c.PartitionName.HasValue
                        && PartitionNamePropMatcher.Specified)
                        {
                            matches293=this.PartitionNamePropMatcher.Matcher.MultiMatchCompound(
                            c.PartitionName.Value,
                            currTs,
                            ctxt);
                        }
                        else if(!c.PartitionName.HasValue
                        && !PartitionNamePropMatcher.Specified)
                        {
                            matches293=MatchResult.SingleElementSequence(currTs);
                        }
                        else
                        {
                            // yield break inside a loop ends the whole iterator, not just this
                            // branch. The condition depends only on c and the matcher, so it is
                            // false on the first pass already and nothing has been yielded by
                            // then.
                            yield break;
                        }
                        foreach(var currTs294 in matches293)
                        {
                            IEnumerable<IMatchResult> matches295;
                            currTs=currTs294;
                            // BoundarySpec has no presence check; its matcher is always called and
                            // may itself yield zero, one or many results.
                            foreach(var currTs296 in this.BoundarySpecPropMatcher.MultiMatchCompound(
                            c.BoundarySpec,
                            currTs,
                            ctxt))
                            {
                                currTs=currTs296;
                                // The presence check sits inside the BoundarySpec loop and is
                                // re-evaluated per branch, but its outcome is the same on every
                                // pass.
                                if(c.PartitionProperties.HasValue
                                && PartitionPropertiesPropMatcher.Specified)
                                {
                                    matches295=this.PartitionPropertiesPropMatcher.Matcher.MultiMatchCompound(
                                    c.PartitionProperties.Value,
                                    currTs,
                                    ctxt);
                                }
                                else if(!c.PartitionProperties.HasValue
                                && !PartitionPropertiesPropMatcher.Specified)
                                {
                                    matches295=MatchResult.SingleElementSequence(currTs);
                                }
                                else
                                {
                                    // Reached on the first BoundarySpec branch if presence
                                    // disagrees, before any yield, so the node produces no
                                    // results.
                                    yield break;
                                }
                                foreach(var currTs297 in matches295)
                                {
                                    currTs=currTs297;
                                    // Each surviving combination is yielded once. For example, two
                                    // Partition alternatives and one alternative for each other
                                    // property give two results.
                                    yield return currTs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern as text. With sub-patterns P, N, B and Q it produces
            /// "(Db2PartitionElement _: ((@`_.Partition` :P)&amp;(@`_.PartitionName`
            /// :N)&amp;(@`_.BoundarySpec` :B)&amp;(@`_.PartitionProperties` :Q)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionElement _");
                builder.Append(": (");
                builder.Append("(");
                // The sub-matcher appends into the same builder, so the order of these calls fixes
                // the order of the text.
                builder.Append("@`_.Partition` :");this.PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BoundarySpec` :");this.BoundarySpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionProperties` :");this.PartitionPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The last two parentheses close the property group opened by ": (" and the outer
                // group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PartitionHashSpace through its single required Integer property.
        /// </summary>
        public class Db2PartitionHashSpaceMatcher:BaseTypeMatcher
        {
            public Db2PartitionHashSpaceMatcher(IMatcher IntegerPropMatcher)
            {
                this.IntegerPropMatcher=IntegerPropMatcher;
            }
            /// <summary>
            /// Starts from a successful result and merges in the Integer result. A node of any
            /// other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2PartitionHashSpace)
                {
                    var c=(Db2PartitionHashSpace)compound;
                    result=new MatchResult(true);
                    var matchRes298=this.IntegerPropMatcher.MatchCompound(
                    c.Integer);
                    if(!matchRes298.Success)
                    {
                        // The property's own failing result is returned as is, rather than a
                        // generic failure.
                        return matchRes298;
                    }
                    result=result.Combine(matchRes298);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per alternative that the Integer matcher produces from currBs. Any
            /// other node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2PartitionHashSpace)
                {
                    var c=(Db2PartitionHashSpace)compound;
                    foreach(var currTs299 in this.IntegerPropMatcher.MultiMatchCompound(
                    c.Integer,
                    currTs,
                    ctxt))
                    {
                        currTs=currTs299;
                        yield return currTs;
                    }
                }
            }
            /// <summary>
            /// Supplied once through the constructor and only read afterwards.
            /// </summary>
            private IMatcher IntegerPropMatcher;
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionHashSpace _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Integer` :");this.IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PartitioningClause on three properties: the required atom Partition, the
        /// optional atom Range and the required compound RangePartitionSpec.
        /// </summary>
        public class Db2PartitioningClauseMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Range is the one property that may be absent, which is why its matcher is an
            /// OptionMatcher and the other two are plain IMatchers.
            /// </summary>
            public Db2PartitioningClauseMatcher(IMatcher PartitionPropMatcher, OptionMatcher RangePropMatcher, IMatcher RangePartitionSpecPropMatcher)
            {
                this.PartitionPropMatcher=PartitionPropMatcher;
                this.RangePropMatcher=RangePropMatcher;
                this.RangePartitionSpecPropMatcher=RangePartitionSpecPropMatcher;
            }
            /// <summary>
            /// Checks Partition, then Range, then RangePartitionSpec. Once one fails, its result is
            /// returned and the later matchers are not called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2PartitioningClause)
                {
                    var c=(Db2PartitioningClause)compound;
                    result=new MatchResult(true);
                    var matchRes300=this.PartitionPropMatcher.MatchAtom(
                    c.Partition);
                    if(!matchRes300.Success)
                    {
                        return matchRes300;
                    }
                    result=result.Combine(matchRes300);
                    IMatchResult tempResult301;
                    // Range present and specified calls the inner matcher. Neither present nor
                    // specified counts as success. A node without Range against a pattern that
                    // specifies one, or the reverse, fails.
                    if(c.Range.HasValue
                    && RangePropMatcher.Specified)
                    {
                        tempResult301=RangePropMatcher.Matcher.MatchAtom(
                        c.Range.Value);
                    }
                    else if(!c.Range.HasValue
                    && !RangePropMatcher.Specified)
                    {
                        tempResult301=new MatchResult(true);
                    }
                    else
                    {
                        tempResult301=MatchResult.Fail;
                    }
                    if(!tempResult301.Success)
                    {
                        return tempResult301;
                    }
                    // Only a successful Range result reaches this merge.
                    result=result.Combine(tempResult301);
                    var matchRes302=this.RangePartitionSpecPropMatcher.MatchCompound(
                    c.RangePartitionSpec);
                    if(!matchRes302.Success)
                    {
                        return matchRes302;
                    }
                    result=result.Combine(matchRes302);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazily yields every combination of Partition, Range and RangePartitionSpec
            /// alternatives, threading the running result through them in that order. Any other
            /// node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2PartitioningClause)
                {
                    var c=(Db2PartitioningClause)compound;
                    foreach(var currTs303 in this.PartitionPropMatcher.MultiMatchAtom(
                    c.Partition,
                    currTs,
                    ctxt))
                    {
                        IEnumerable<IMatchResult> matches304;
                        currTs=currTs303;
                        // Same presence rule as in Match, except that a mismatch ends the
                        // enumeration instead of returning Fail.
                        if(c.Range.HasValue
                        && RangePropMatcher.Specified)
                        {
                            matches304=this.RangePropMatcher.Matcher.MultiMatchAtom(
                            c.Range.Value,
                            currTs,
                            ctxt);
                        }
                        else if(!c.Range.HasValue
                        && !RangePropMatcher.Specified)
                        {
                            matches304=MatchResult.SingleElementSequence(currTs);
                        }
                        else
                        {
                            // Ends the whole iterator. Because the condition never changes between
                            // Partition alternatives, this happens on the first pass, before
                            // anything is yielded.
                            yield break;
                        }
                        foreach(var currTs305 in matches304)
                        {
                            currTs=currTs305;
                            foreach(var currTs306 in this.RangePartitionSpecPropMatcher.MultiMatchCompound(
                            c.RangePartitionSpec,
                            currTs,
                            ctxt))
                            {
                                currTs=currTs306;
                                // The result yielded here has passed through all three property
                                // matchers.
                                yield return currTs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Set only by the constructor; the three fields below hold the sub-matchers in
            /// property order.
            /// </summary>
            private IMatcher PartitionPropMatcher;
            private OptionMatcher RangePropMatcher;
            private IMatcher RangePartitionSpecPropMatcher;
            /// <summary>
            /// Produces "(Db2PartitioningClause _: ((@`_.Partition` :P)&amp;(@`_.Range`
            /// :R)&amp;(@`_.RangePartitionSpec` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitioningClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partition` :");this.PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Range` :");this.RangePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RangePartitionSpec` :");this.RangePartitionSpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches Db2PartitioningKey by node type alone and looks at no properties.
        /// </summary>
        public class Db2PartitioningKeyMatcher:BaseTypeMatcher
        {
            
            /// <summary>
            /// Gives success for any Db2PartitioningKey whatever its content, and MatchResult.Fail
            /// for any other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2PartitioningKey)
                {
                    var c=(Db2PartitioningKey)compound;
                    result=new MatchResult(true);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// For a Db2PartitioningKey it yields the incoming result unchanged exactly once;
            /// otherwise it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2PartitioningKey)
                {
                    var c=(Db2PartitioningKey)compound;
                    yield return currTs;
                }
            }
            /// <summary>
            /// With no properties, the pattern is just "(Db2PartitioningKey _)" and has no ":
            /// (...)" section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitioningKey _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PartitionRangeWidth on Lpar, Constant, DurationLabel and Rpar. Only
        /// Constant is required; the other three are optional.
        /// </summary>
        public class Db2PartitionRangeWidthMatcher:BaseTypeMatcher
        {
            public Db2PartitionRangeWidthMatcher(OptionMatcher LparPropMatcher, IMatcher ConstantPropMatcher, OptionMatcher DurationLabelPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher=LparPropMatcher;
                this.ConstantPropMatcher=ConstantPropMatcher;
                this.DurationLabelPropMatcher=DurationLabelPropMatcher;
                this.RparPropMatcher=RparPropMatcher;
            }
            /// <summary>
            /// Checks the four properties in order and returns the first failing result. On success
            /// the returned result merges all four.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2PartitionRangeWidth)
                {
                    var c=(Db2PartitionRangeWidth)compound;
                    result=new MatchResult(true);
                    IMatchResult tempResult307;
                    // Lpar rule: a value and a specified pattern call the inner matcher, neither
                    // counts as success, and a mismatch fails.
                    if(c.Lpar.HasValue
                    && LparPropMatcher.Specified)
                    {
                        tempResult307=LparPropMatcher.Matcher.MatchAtom(
                        c.Lpar.Value);
                    }
                    else if(!c.Lpar.HasValue
                    && !LparPropMatcher.Specified)
                    {
                        tempResult307=new MatchResult(true);
                    }
                    else
                    {
                        tempResult307=MatchResult.Fail;
                    }
                    if(!tempResult307.Success)
                    {
                        return tempResult307;
                    }
                    result=result.Combine(tempResult307);
                    // Constant is required and is matched as a compound without any presence
                    // check.
                    var matchRes308=this.ConstantPropMatcher.MatchCompound(
                    c.Constant);
                    if(!matchRes308.Success)
                    {
                        return matchRes308;
                    }
                    result=result.Combine(matchRes308);
                    IMatchResult tempResult309;
                    // DurationLabel follows the same presence rule. For example, a node with a
                    // DurationLabel against a pattern that leaves it unspecified fails here.
                    if(c.DurationLabel.HasValue
                    && DurationLabelPropMatcher.Specified)
                    {
                        tempResult309=DurationLabelPropMatcher.Matcher.MatchAtom(
                        c.DurationLabel.Value);
                    }
                    else if(!c.DurationLabel.HasValue
                    && !DurationLabelPropMatcher.Specified)
                    {
                        tempResult309=new MatchResult(true);
                    }
                    else
                    {
                        tempResult309=MatchResult.Fail;
                    }
                    if(!tempResult309.Success)
                    {
                        return tempResult309;
                    }
                    result=result.Combine(tempResult309);
                    IMatchResult tempResult310;
                    // Rpar is checked last. Lpar and Rpar are tested separately, so presence of
                    // one does not require the other.
                    if(c.Rpar.HasValue
                    && RparPropMatcher.Specified)
                    {
                        tempResult310=RparPropMatcher.Matcher.MatchAtom(
                        c.Rpar.Value);
                    }
                    else if(!c.Rpar.HasValue
                    && !RparPropMatcher.Specified)
                    {
                        tempResult310=new MatchResult(true);
                    }
                    else
                    {
                        tempResult310=MatchResult.Fail;
                    }
                    if(!tempResult310.Success)
                    {
                        return tempResult310;
                    }
                    result=result.Combine(tempResult310);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Four nested levels yield every combination of Lpar, Constant, DurationLabel and Rpar
            /// alternatives in that order. Any other node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2PartitionRangeWidth)
                {
                    var c=(Db2PartitionRangeWidth)compound;
                    IEnumerable<IMatchResult> matches311;
                    if(c.Lpar.HasValue
                    && LparPropMatcher.Specified)
                    {
                        matches311=this.LparPropMatcher.Matcher.MultiMatchAtom(
                        c.Lpar.Value,
                        currTs,
                        ctxt);
                    }
                    else if(!c.Lpar.HasValue
                    && !LparPropMatcher.Specified)
                    {
                        matches311=MatchResult.SingleElementSequence(currTs);
                    }
                    else
                    {
                        // A Lpar mismatch at the outermost level gives an empty sequence.
                        yield break;
                    }
                    foreach(var currTs312 in matches311)
                    {
                        IEnumerable<IMatchResult> matches313;
                        currTs=currTs312;
                        foreach(var currTs314 in this.ConstantPropMatcher.MultiMatchCompound(
                        c.Constant,
                        currTs,
                        ctxt))
                        {
                            currTs=currTs314;
                            // This check runs once per Constant alternative, but its outcome is
                            // the same every time.
                            if(c.DurationLabel.HasValue
                            && DurationLabelPropMatcher.Specified)
                            {
                                matches313=this.DurationLabelPropMatcher.Matcher.MultiMatchAtom(
                                c.DurationLabel.Value,
                                currTs,
                                ctxt);
                            }
                            else if(!c.DurationLabel.HasValue
                            && !DurationLabelPropMatcher.Specified)
                            {
                                matches313=MatchResult.SingleElementSequence(currTs);
                            }
                            else
                            {
                                // Ends the whole iterator, not just this Constant branch. Because
                                // the condition is invariant, it is reached before the first
                                // yield.
                                yield break;
                            }
                            foreach(var currTs315 in matches313)
                            {
                                IEnumerable<IMatchResult> matches316;
                                currTs=currTs315;
                                if(c.Rpar.HasValue
                                && RparPropMatcher.Specified)
                                {
                                    matches316=this.RparPropMatcher.Matcher.MultiMatchAtom(
                                    c.Rpar.Value,
                                    currTs,
                                    ctxt);
                                }
                                else if(!c.Rpar.HasValue
                                && !RparPropMatcher.Specified)
                                {
                                    matches316=MatchResult.SingleElementSequence(currTs);
                                }
                                else
                                {
                                    // Same as above for Rpar: the iterator ends before any result
                                    // has been yielded.
                                    yield break;
                                }
                                foreach(var currTs317 in matches316)
                                {
                                    currTs=currTs317;
                                    // Yields once per full combination, e.g. one Lpar, two
                                    // Constant, one DurationLabel and one Rpar alternative give
                                    // two results.
                                    yield return currTs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// The three OptionMatcher fields correspond to the optional properties and the
            /// IMatcher to the required Constant.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private IMatcher ConstantPropMatcher;
            private OptionMatcher DurationLabelPropMatcher;
            private OptionMatcher RparPropMatcher;
            /// <summary>
            /// Produces "(Db2PartitionRangeWidth _: ((@`_.Lpar` :L)&amp;(@`_.Constant`
            /// :C)&amp;(@`_.DurationLabel` :D)&amp;(@`_.Rpar` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionRangeWidth _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Constant` :");this.ConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DurationLabel` :");this.DurationLabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2PartitionTablespace, whose Tablespace property is a sequence of
        /// Db2TablespaceClause handled by a sequence matcher.
        /// </summary>
        public class Db2PartitionTablespaceMatcher:BaseTypeMatcher
        {
            public Db2PartitionTablespaceMatcher(ISeqMatcher<Db2TablespaceClause> TablespacePropMatcher)
            {
                this.TablespacePropMatcher=TablespacePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2PartitionTablespace)
                {
                    var c=(Db2PartitionTablespace)compound;
                    result=new MatchResult(true);
                    // Sequence matching starts at position 0 of the Tablespace list.
                    var matchRes318=this.TablespacePropMatcher.Match(
                    0,
                    c.Tablespace);
                    if(!matchRes318.Success)
                    {
                        return matchRes318;
                    }
                    result=result.Combine(matchRes318);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2PartitionTablespace)
                {
                    var c=(Db2PartitionTablespace)compound;
                    // Yields each alternative the sequence matcher finds from position 0,
                    // continuing from currBs. Any other node type yields nothing.
                    foreach(var currTs319 in this.TablespacePropMatcher.MultiMatch(
                    0,
                    c.Tablespace,
                    currTs,
                    ctxt))
                    {
                        currTs=currTs319;
                        yield return currTs;
                    }
                }
            }
            private ISeqMatcher<Db2TablespaceClause> TablespacePropMatcher;
            /// <summary>
            /// Produces "(Db2PartitionTablespace _: ((@`_.Tablespace` :T)))", with T written by the
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2PartitionTablespace _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Tablespace` :");this.TablespacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2Pctfree through its single required Value property.
        /// </summary>
        public class Db2PctfreeMatcher:BaseTypeMatcher
        {
            public Db2PctfreeMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher=ValuePropMatcher;
            }
            /// <summary>
            /// Gives success merged with the Value result, the Value failure itself, or
            /// MatchResult.Fail for another node type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2Pctfree)
                {
                    var c=(Db2Pctfree)compound;
                    result=new MatchResult(true);
                    var matchRes320=this.ValuePropMatcher.MatchCompound(
                    c.Value);
                    if(!matchRes320.Success)
                    {
                        return matchRes320;
                    }
                    result=result.Combine(matchRes320);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per Value alternative and nothing for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2Pctfree)
                {
                    var c=(Db2Pctfree)compound;
                    foreach(var currTs321 in this.ValuePropMatcher.MultiMatchCompound(
                    c.Value,
                    currTs,
                    ctxt))
                    {
                        currTs=currTs321;
                        yield return currTs;
                    }
                }
            }
            private IMatcher ValuePropMatcher;
            /// <summary>
            /// Produces "(Db2Pctfree _: ((@`_.Value` :V)))", where V is the Value matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Pctfree _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a Db2RangePartitionSpec on two list properties, PartitionExpression and
        /// PartitionElement, each through its own sequence matcher.
        /// </summary>
        public class Db2RangePartitionSpecMatcher:BaseTypeMatcher
        {
            public Db2RangePartitionSpecMatcher(ISeqMatcher<SqlOrderDirection> PartitionExpressionPropMatcher, ISeqMatcher<Db2PartitionElement> PartitionElementPropMatcher)
            {
                this.PartitionExpressionPropMatcher=PartitionExpressionPropMatcher;
                this.PartitionElementPropMatcher=PartitionElementPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2RangePartitionSpec)
                {
                    var c=(Db2RangePartitionSpec)compound;
                    result=new MatchResult(true);
                    // Both lists are matched from position 0. PartitionElement is only tried after
                    // PartitionExpression succeeds.
                    var matchRes322=this.PartitionExpressionPropMatcher.Match(
                    0,
                    c.PartitionExpression);
                    if(!matchRes322.Success)
                    {
                        return matchRes322;
                    }
                    result=result.Combine(matchRes322);
                    var matchRes323=this.PartitionElementPropMatcher.Match(
                    0,
                    c.PartitionElement);
                    if(!matchRes323.Success)
                    {
                        return matchRes323;
                    }
                    result=result.Combine(matchRes323);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Every PartitionExpression alternative is extended with every PartitionElement
            /// alternative, so two and three alternatives give six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2RangePartitionSpec)
                {
                    var c=(Db2RangePartitionSpec)compound;
                    foreach(var currTs324 in this.PartitionExpressionPropMatcher.MultiMatch(
                    0,
                    c.PartitionExpression,
                    currTs,
                    ctxt))
                    {
                        // The PartitionElement match continues from this branch's result, not from
                        // currBs.
                        currTs=currTs324;
                        foreach(var currTs325 in this.PartitionElementPropMatcher.MultiMatch(
                        0,
                        c.PartitionElement,
                        currTs,
                        ctxt))
                        {
                            currTs=currTs325;
                            yield return currTs;
                        }
                    }
                }
            }
            private ISeqMatcher<SqlOrderDirection> PartitionExpressionPropMatcher;
            private ISeqMatcher<Db2PartitionElement> PartitionElementPropMatcher;
            /// <summary>
            /// Produces "(Db2RangePartitionSpec _: ((@`_.PartitionExpression`
            /// :E)&amp;(@`_.PartitionElement` :L)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2RangePartitionSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionExpression` :");this.PartitionExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionElement` :");this.PartitionElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches Db2Replicated by node type alone, like the partitioning-key matcher.
        /// </summary>
        public class Db2ReplicatedMatcher:BaseTypeMatcher
        {
            
            /// <summary>
            /// Gives success for any Db2Replicated and MatchResult.Fail for any other type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is Db2Replicated)
                {
                    var c=(Db2Replicated)compound;
                    result=new MatchResult(true);
                }
                else
                {
                    result=MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes the incoming result through once for a Db2Replicated and yields nothing
            /// otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currTs=currBs;
                if(compound is Db2Replicated)
                {
                    var c=(Db2Replicated)compound;
                    yield return currTs;
                }
            }
            /// <summary>
            /// Produces "(Db2Replicated _)", with no property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2Replicated _");
                builder.Append(")");
            }
        }
        public partial class Db2SecurityPolicyMatcher:BaseTypeMatcher
        {
            /// <summary>
            /// Stores the matcher for the PolicyName property; the field is set only here.
            /// </summary>
            public Db2SecurityPolicyMatcher(IMatcher PolicyNamePropMatcher)
            {
                this.PolicyNamePropMatcher=PolicyNamePropMatcher;
            }
            private IMatcher PolicyNamePropMatcher;
        }
    }
}
#pragma warning restore CS0419
#endregion MatcherProcessor
