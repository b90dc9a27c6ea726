/*
 * Enumerates every way an OraExprAndAlias node can match, given the bindings found so far, and
 * writes the textual pattern this matcher stands for. MultiMatchCompound first picks the
 * expression branch, then pairs each of its binding results with each result of the alias check,
 * so the output is the cross product of the two stages. The bindings flow forward: each stage
 * starts from the result of the one before it. Any other compound type, or an expression whose
 * Kind differs from the property matcher's Kind, gives an empty sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class OraExprAndAliasMatcher
        {
            // str: Methods
            public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBindings = currBs;
                if (compound is OraExprAndAlias)
                {
                    OraExprAndAlias temp = (OraExprAndAlias)compound;
                    // The property matcher only applies to the expression branch whose Kind it
                    // carries, so a node holding the other branch yields no results at all.
                    if (temp.Expression.Kind == ExpressionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> res0;
                        // The expression is a two-way union: Kind 1 takes Value1 and Kind 2 takes
                        // Value2, so a node of Kind 2 is matched through Value2 only.
                        if (temp.Expression.Kind == 1)
                        {
                            res0 = ExpressionPropMatcher.Matcher.MultiMatchCompound(temp.Expression.Value1, newBindings, ctxt);
                        }
                        else if (temp.Expression.Kind == 2)
                        {
                            res0 = ExpressionPropMatcher.Matcher.MultiMatchCompound(temp.Expression.Value2, newBindings, ctxt);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 has no value to match, so the sequence
                            // ends empty.
                            yield break;
                        }

                        foreach (IMatchResult res0_item in res0)
                        {
                            IEnumerable<IMatchResult> res2;
                            newBindings = res0_item;
                            // The alias matches only when its presence agrees with the pattern:
                            // both present means a real match, and both absent passes the current
                            // bindings through unchanged as a one-element sequence.
                            if (temp.Alias.HasValue && AliasPropMatcher.Specified)
                            {
                                res2 = AliasPropMatcher.Matcher.MultiMatchCompound(temp.Alias.Value, newBindings, ctxt);
                            }
                            else if (!temp.Alias.HasValue && !AliasPropMatcher.Specified)
                            {
                                res2 = MatchResult.SingleElementSequence(newBindings);
                            }
                            else
                            {
                                // A mismatch does not depend on the current item, so leaving the
                                // loop on its first pass ends the enumeration with nothing
                                // yielded.
                                break;
                            }

                            foreach (IMatchResult res2_item in res2)
                            {
                                newBindings = res2_item;
                                yield return newBindings;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits a pattern of the form "(OraExprAndAlias _: ((@`_.Expression`
            /// :…)&amp;(@`_.Alias` :…)))", where each property's sub-pattern comes from its own
            /// matcher, in the same order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraExprAndAlias");
                builder.Append(" _");
                builder.Append(": (");

                {
                    builder.Append("(");
                    builder.Append("@`_.Expression` :");
                    ExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Alias` :");
                    AliasPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
