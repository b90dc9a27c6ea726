/*
 * Matches an OraViewOutOfLineOrAliasInline node, whose Constraint is a two-way choice, and renders
 * the pattern text. Both match paths require the node's choice Kind to equal the matcher's Kind
 * before anything else happens. They then dispatch to Value1 or Value2 through the same
 * sub-matcher. Match gives one result, and MultiMatchCompound yields every binding that
 * sub-matcher produces from the incoming one.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraViewOutOfLineOrAliasInlineMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Carries the expected alternative in Kind, and the sub-matcher for that alternative
            /// in Matcher.
            /// </summary>
            private ChoiceMatcher ConstraintPropMatcher;

            public OraViewOutOfLineOrAliasInlineMatcher(ChoiceMatcher ConstraintPropMatcher)
            {
                this.ConstraintPropMatcher = ConstraintPropMatcher;
            }

            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewOutOfLineOrAliasInline)
                {
                    var __casted_val = (OraViewOutOfLineOrAliasInline) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Constraint property
                    
                    // Example: a node holding Kind 2 against a matcher with Kind 1 fails here
                    // without calling any sub-matcher. With Kind 2 on both, Value2 is matched.
                    if (__casted_val.Constraint.Kind == ConstraintPropMatcher.Kind)
                    {
                        switch (__casted_val.Constraint.Kind)
                        {
                            case 1:
                                CAux = ConstraintPropMatcher.Matcher.MatchCompound(__casted_val.Constraint.Value1);
                                break;
                            case 2:
                                CAux = ConstraintPropMatcher.Matcher.MatchCompound(__casted_val.Constraint.Value2);
                                break;
                            default:
                                CAux = MatchResult.Fail; //Kind '0' never matches anything (including itself)
                                break;
                        }
                    }
                    else
                    {
                        CAux = MatchResult.Fail;
                    }

                    // A failure is returned as it is. Otherwise it is combined into the initial
                    // empty success.
                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            /// <summary>
            /// Yields nothing for another node type or a differing Kind. Otherwise it passes on
            /// each binding from the chosen alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewOutOfLineOrAliasInline)
                {
                    var __casted_val = (OraViewOutOfLineOrAliasInline) compound;
                    if (__casted_val.Constraint.Kind == ConstraintPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> __sequence__ConstraintPropMatcher;
                        switch (__casted_val.Constraint.Kind)
                        {
                            case 1:
                                __sequence__ConstraintPropMatcher = ConstraintPropMatcher.Matcher.MultiMatchCompound(__casted_val.Constraint.Value1, lastBs, ctxt);
                                break;
                            case 2:
                                __sequence__ConstraintPropMatcher = ConstraintPropMatcher.Matcher.MultiMatchCompound(__casted_val.Constraint.Value2, lastBs, ctxt);
                                break;
                           // Kinds other than 1 and 2 end the enumeration with no results, in the
                           // same way Match fails them.
                           default:
                                yield break;
                        }
                        foreach (var bs in __sequence__ConstraintPropMatcher)
                        {
                            lastBs = bs;
                            yield return lastBs;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sub-pattern K the output is (OraViewOutOfLineOrAliasInline _:
                // ((@`_.Constraint` :K))).
                builder.Append("(");
                builder.Append("OraViewOutOfLineOrAliasInline _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Constraint` :");
                ConstraintPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
