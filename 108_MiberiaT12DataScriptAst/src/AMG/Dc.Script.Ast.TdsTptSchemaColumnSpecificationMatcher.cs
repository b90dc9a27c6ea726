/*
 * Checks whether a TdsTptSchemaColumnSpecification node fits a pattern made of one matcher per
 * property: Comma, ColumnName, ColumnType, DataTypeOption and ColumnOption, always tried in that
 * order. Match tests the node on its own, stops at the first property that fails and returns that
 * failure, otherwise it returns all the successes folded together with Combine. MultiMatchCompound
 * passes the caller's bindings and context through nested loops, one per property, so each
 * combination of alternatives the property matchers offer comes out as a separate result.
 * GenerateMatchinePattern writes the same structure out as pattern text.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public partial class TdsTptSchemaColumnSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails at once, and the cast below depends on this check.
                if (compound is TdsTptSchemaColumnSpecification)
                {
                    var cmp = (TdsTptSchemaColumnSpecification)(compound);

                    // bs starts as a plain success and collects each property's result in turn;
                    // because a failing currResult is returned early, later properties are never
                    // tried after a failure.
                    IMatchResult bs = new MatchResult(true);

                    // Comma is optional on both sides. If the node has a value and the matcher is
                    // specified, the comma is matched; if both are absent, that counts as success;
                    // if only one side has it, the whole node fails. For example, a column with no
                    // comma matched against a pattern that specifies one returns Fail here.
                    if (cmp.Comma.HasValue && CommaPropMatcher.Specified)
                    {
                        // Comma is matched with MatchAtom rather than MatchCompound, so here it is
                        // a leaf token, not a sub-node.
                        var currResult = CommaPropMatcher.Matcher.MatchAtom(cmp.Comma.Value);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else if (!cmp.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        // When both sides are absent, a fresh successful result is combined in, so
                        // bs continues as a success.
                        var currResult = new MatchResult(true);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else
                        return MatchResult.Fail; 

                    {
                        // ColumnName and ColumnType are not treated as optional: their matchers
                        // are called directly, with no Specified check.
                        var currResult = ColumnNamePropMatcher.MatchCompound(cmp.ColumnName);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

                    {
                        var currResult = ColumnTypePropMatcher.MatchCompound(cmp.ColumnType);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

                    // DataTypeOption and ColumnOption follow the same three-way rule as Comma, but
                    // their values are sub-nodes, so they go through MatchCompound.
                    if (cmp.DataTypeOption.HasValue && DataTypeOptionPropMatcher.Specified) 
                    {
                        var currResult = DataTypeOptionPropMatcher.Matcher.MatchCompound(cmp.DataTypeOption.Value);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else if (!cmp.DataTypeOption.HasValue && !DataTypeOptionPropMatcher.Specified)
                    {
                        var currResult = new MatchResult(true);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else
                        return MatchResult.Fail; 

                    if (cmp.ColumnOption.HasValue && ColumnOptionPropMatcher.Specified) 
                    {
                        var currResult = ColumnOptionPropMatcher.Matcher.MatchCompound(cmp.ColumnOption.Value);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else if (!cmp.ColumnOption.HasValue && !ColumnOptionPropMatcher.Specified)
                    {
                        var currResult = new MatchResult(true);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }
                    else
                        return MatchResult.Fail; 

                    // This point is reached only when all five properties succeeded, and bs then
                    // holds every combined result.
                    return bs;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            ///  Multi match process for compounds with no subpatterns
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <param name="currBs">Current state</param>
            /// <param name="ctxt">Context</param>
            /// <returns> Bindings after the match</returns>
            ///   
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs starts with the caller's bindings and is reassigned at each nesting level, so
                // each property matcher sees the bindings produced by the properties before it.
                IMatchResult bs = currBs;
                if (compound is TdsTptSchemaColumnSpecification)
                {
                    var cmp = (TdsTptSchemaColumnSpecification)(compound);

                    IEnumerable<IMatchResult> rs0;
                    // The optional rule is the same as in Match, with two differences. A mismatch
                    // yields no results at all instead of a Fail value. When both sides are
                    // absent, the current bindings pass on as a one-element sequence.
                    if (cmp.Comma.HasValue && CommaPropMatcher.Specified) 
                    {
                        rs0 = CommaPropMatcher.Matcher.MultiMatchAtom(cmp.Comma.Value, bs, ctxt);
                    }
                    else if (!cmp.Comma.HasValue && !CommaPropMatcher.Specified)
                    {
                        rs0 = MatchResult.SingleElementSequence(bs);
                    }
                    else
                        yield break; 

                    // The nesting runs depth-first: for each Comma result, every ColumnName result
                    // is tried, and so on. If the Comma matcher yields 2 results and ColumnName
                    // yields 3 for each, up to 6 binding sets reach ColumnType. An empty sequence
                    // at any level cuts off that branch.
                    foreach(var b0 in rs0)
                    {
                        // Resetting bs from the loop variable at each level throws away bindings
                        // left behind by the previous, deeper iteration.
                        bs = b0;

                        foreach(var b1 in ColumnNamePropMatcher.MultiMatchCompound(cmp.ColumnName, bs, ctxt))
                        {
                            bs = b1;

                            foreach(var b2 in ColumnTypePropMatcher.MultiMatchCompound(cmp.ColumnType, bs, ctxt))
                            {
                                IEnumerable<IMatchResult> rs3;
                                IEnumerable<IMatchResult> rs4;
                                bs = b2;
                                // The DataTypeOption and ColumnOption checks depend only on the
                                // node and the matcher, so a mismatch ends the whole enumeration
                                // the first time it is reached, before anything has been yielded.
                                if (cmp.DataTypeOption.HasValue && DataTypeOptionPropMatcher.Specified) 
                                {
                                    rs3 = DataTypeOptionPropMatcher.Matcher.MultiMatchCompound(cmp.DataTypeOption.Value, bs, ctxt);
                                }
                                else if (!cmp.DataTypeOption.HasValue && !DataTypeOptionPropMatcher.Specified)
                                {
                                    rs3 = MatchResult.SingleElementSequence(bs);
                                }
                                else
                                    yield break; 

                                foreach(var b3 in rs3)
                                {
                                    bs = b3;

                                    if (cmp.ColumnOption.HasValue && ColumnOptionPropMatcher.Specified) 
                                    {
                                        rs4 = ColumnOptionPropMatcher.Matcher.MultiMatchCompound(cmp.ColumnOption.Value, bs, ctxt);
                                    }
                                    else if (!cmp.ColumnOption.HasValue && !ColumnOptionPropMatcher.Specified)
                                    {
                                        rs4 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                        yield break; 

                                    foreach(var b4 in rs4)
                                    {
                                        bs = b4;

                                        // Each yielded value is one complete set of bindings in
                                        // which all five properties matched.
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ///<inheritdoc/>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output has the form (TdsTptSchemaColumnSpecification _: ((@`_.Comma`
                // :X)&(@`_.ColumnName` :Y)&...)), where each X and Y is the text the property
                // matcher writes. The properties are joined with & in the same order Match tries
                // them.
                builder.Append("(");
                {
                    builder.Append("TdsTptSchemaColumnSpecification");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.Comma` :");
                            CommaPropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.ColumnName` :");
                            ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.ColumnType` :");
                            ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.DataTypeOption` :");
                            DataTypeOptionPropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.ColumnOption` :");
                            ColumnOptionPropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                    }
                    builder.Append(")");
                }
                builder.Append(")");
            }

        }
	}
}
