/*
 * Matches a TdsTptSetJobVariable node by its three parts, JobVariable, Equals and Value, checked
 * in that order. Match stops at the first part that fails and returns its result; otherwise it
 * returns all three successes combined. MultiMatchCompound nests one loop per part, and each loop
 * is fed the bindings from the part before it, so it yields one binding set for each combination
 * the three matchers allow. GenerateMatchinePattern writes the parts as an &-joined pattern in the
 * same order.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast.AMG 
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        public class TdsTptSetJobVariableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// JobVariable and Value are sub-nodes and go through compound matching, while Equals
            /// is an atom; all three fields are set once in the constructor.
            /// </summary>
            IMatcher JobVariablePropMatcher;

            IMatcher EqualsPropMatcher;

            IMatcher ValuePropMatcher;

            public TdsTptSetJobVariableMatcher
            (
                IMatcher JobVariablePropMatcher,
                IMatcher EqualsPropMatcher,
                IMatcher ValuePropMatcher
            )
            {
                this.JobVariablePropMatcher = JobVariablePropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }

            /// <summary>
            ///  Default implementation for match for a compound 
            /// </summary>
            /// <param name="compound">Compound to srv on</param>
            /// <returns> Whether it matched or fail</returns>
            ///   
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsTptSetJobVariable)
                {
                    var cmp = (TdsTptSetJobVariable)(compound);

                    IMatchResult bs = new MatchResult(true);

                    {
                        // The steps run in order, so if JobVariable fails, Equals and Value are
                        // never matched.
                        var currResult = JobVariablePropMatcher.MatchCompound(cmp.JobVariable);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

                    {
                        // Equals is matched as an atom with MatchAtom, unlike the other two parts.
                        var currResult = EqualsPropMatcher.MatchAtom(cmp.Equals);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

                    {
                        var currResult = ValuePropMatcher.MatchCompound(cmp.Value);
                        if (currResult.Success)
                            bs = bs.Combine(currResult);
                        else
                            return currResult;
                    }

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
                IMatchResult bs = currBs;
                if (compound is TdsTptSetJobVariable)
                {
                    var cmp = (TdsTptSetJobVariable)(compound);

                    // The matching runs depth-first. For example, 2 JobVariable results, each with
                    // 1 Equals result and 3 Value results, give 6 yielded binding sets. An empty
                    // sequence at any step cuts off that branch.
                    foreach(var b0 in JobVariablePropMatcher.MultiMatchCompound(cmp.JobVariable, bs, ctxt))
                    {
                        bs = b0;

                        foreach(var b1 in EqualsPropMatcher.MultiMatchAtom(cmp.Equals, bs, ctxt))
                        {
                            bs = b1;

                            // bs is reset from each loop variable before the next matcher is
                            // called, so later parts see only the bindings from their own branch.
                            foreach(var b2 in ValuePropMatcher.MultiMatchCompound(cmp.Value, bs, ctxt))
                            {
                                bs = b2;

                                yield return bs;
                            }
                        }
                    }
                }
            }

            ///<inheritdoc/>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This produces (TdsTptSetJobVariable _: ((@`_.JobVariable` :J)&(@`_.Equals`
                // :E)&(@`_.Value` :V))).
                builder.Append("(");
                {
                    builder.Append("TdsTptSetJobVariable");
                    builder.Append(" _");
                    builder.Append(": (");
                    {
                        builder.Append("(");
                        {
                            builder.Append("@`_.JobVariable` :");
                            JobVariablePropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Equals` :");
                            EqualsPropMatcher.GenerateMatchinePattern(builder);
                        }
                        builder.Append(")");
                        builder.Append("&");
                        builder.Append("(");
                        {
                            builder.Append("@`_.Value` :");
                            ValuePropMatcher.GenerateMatchinePattern(builder);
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
