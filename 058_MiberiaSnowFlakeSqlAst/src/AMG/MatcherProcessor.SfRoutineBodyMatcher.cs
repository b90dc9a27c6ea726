/*
 * Matches a SfRoutineBody node whose RoutineBody field holds one of two alternatives, identified
 * by Kind 1 or Kind 2. The alternative is matched only when the node's Kind equals the Kind
 * configured on the ChoiceMatcher, and the chosen value is then passed to that ChoiceMatcher's
 * inner matcher. Match returns a single result, and MultiMatchCompound yields each alternative
 * result. The pattern delegates to the ChoiceMatcher for the field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SfRoutineBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds both the expected Kind and the matcher applied to the value of that kind.
            /// </summary>
            ChoiceMatcher RoutineBodyPropMatcher;
            public SfRoutineBodyMatcher(ChoiceMatcher RoutineBodyPropMatcher)
            {
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfRoutineBody theSfRoutineBody)
                {
                    var result = new MatchResult(true);
                    IMatchResult subMatchResult;
                    // The kind is compared before any sub-match, so a mismatch fails cheaply. For
                    // example, a node of Kind 2 against a matcher of Kind 1 fails without calling
                    // the inner matcher.
                    if (theSfRoutineBody.RoutineBody.Kind == this.RoutineBodyPropMatcher.Kind)
                    {
                        // Kind 1 reads Value1 and Kind 2 reads Value2. Any other kind fails, even
                        // when it equals the matcher's Kind.
                        if (theSfRoutineBody.RoutineBody.Kind == 1)
                            subMatchResult = this.RoutineBodyPropMatcher.Matcher.MatchCompound((ICompound)theSfRoutineBody.RoutineBody.Value1);
                        else if (theSfRoutineBody.RoutineBody.Kind == 2)
                            subMatchResult = this.RoutineBodyPropMatcher.Matcher.MatchCompound(theSfRoutineBody.RoutineBody.Value2);
                        else
                            subMatchResult = MatchResult.Fail;
                    }
                    else
                        subMatchResult = MatchResult.Fail;
                    // A failed sub-match is returned as it is, and a success is combined into the
                    // fresh result.
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates the inner matcher's results for the selected value, each built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is SfRoutineBody theSfRoutineBody)
                {
                    // A kind mismatch, or a non-SfRoutineBody node, ends with an empty sequence
                    // and never calls the inner matcher.
                    if (theSfRoutineBody.RoutineBody.Kind == this.RoutineBodyPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchResults;
                        // The value is chosen by Kind in the same way as in Match. An unknown kind
                        // stops the enumeration with no results.
                        if (theSfRoutineBody.RoutineBody.Kind == 1)
                            matchResults = this.RoutineBodyPropMatcher.Matcher.MultiMatchCompound(theSfRoutineBody.RoutineBody.Value1, mr, ctxt);
                        else if (theSfRoutineBody.RoutineBody.Kind == 2)
                            matchResults = this.RoutineBodyPropMatcher.Matcher.MultiMatchCompound(theSfRoutineBody.RoutineBody.Value2, mr, ctxt);
                        else
                            yield break;
                        foreach (var mr0 in matchResults)
                        {
                            mr = mr0;
                            yield return mr;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces "(SfRoutineBody _: ((@`_.RoutineBody` :P)))", where P is written by the
            /// ChoiceMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfRoutineBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RoutineBody` :");
                this.RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
