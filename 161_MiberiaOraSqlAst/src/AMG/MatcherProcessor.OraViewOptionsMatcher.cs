/*
 * Matches an OraViewOptions node on two optional properties, checking Restriction before
 * ContainerOption. Each property succeeds only when its presence on the node agrees with whether
 * the pattern specifies it. Match returns one combined result and stops at the first failure.
 * MultiMatchCompound nests a loop per property, passing each Restriction binding as the starting
 * point for ContainerOption. GenerateMatchinePattern writes both properties in that order, joined
 * by '&'.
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
        public class OraViewOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Restriction is matched as a compound.
            /// </summary>
            private OptionMatcher RestrictionPropMatcher;
            /// <summary>
            /// ContainerOption is matched as an atom, through MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher ContainerOptionPropMatcher;

            public OraViewOptionsMatcher(OptionMatcher RestrictionPropMatcher, OptionMatcher ContainerOptionPropMatcher)
            {
                this.RestrictionPropMatcher = RestrictionPropMatcher;
                this.ContainerOptionPropMatcher = ContainerOptionPropMatcher;
            }

            /// <summary>
            /// Folds the Restriction result and then the ContainerOption result into an empty
            /// success. The first failure is returned immediately, so a failed Restriction skips
            /// ContainerOption. A different node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewOptions)
                {
                    var __casted_val = (OraViewOptions) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Restriction property
                    
                    // If Restriction is present and the matcher is specified, the sub-matcher
                    // decides. If both are absent, the result is a plain success. If the node has
                    // Restriction but the pattern leaves it unspecified, the result is Fail.
                    if (__casted_val.Restriction.HasValue && RestrictionPropMatcher.Specified)
                    {
                        CAux = RestrictionPropMatcher.Matcher.MatchCompound(__casted_val.Restriction.Value);
                    }
                    else if (!__casted_val.Restriction.HasValue && !RestrictionPropMatcher.Specified)
                    {
                        CAux = new MatchResult(true);
                    }
                    else
                    {
                        CAux = MatchResult.Fail;
                    }

                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion

                    #region Match ContainerOption property
                    
                    // The same presence rule is applied to the ContainerOption atom.
                    if (__casted_val.ContainerOption.HasValue && ContainerOptionPropMatcher.Specified)
                    {
                        CAux = ContainerOptionPropMatcher.Matcher.MatchAtom(__casted_val.ContainerOption.Value);
                    }
                    else if (!__casted_val.ContainerOption.HasValue && !ContainerOptionPropMatcher.Specified)
                    {
                        CAux = new MatchResult(true);
                    }
                    else
                    {
                        CAux = MatchResult.Fail;
                    }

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
            /// Enumerates Restriction bindings, and for each one every ContainerOption binding that
            /// extends it. For example, two Restriction bindings with one ContainerOption binding
            /// each give two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewOptions)
                {
                    var __casted_val = (OraViewOptions) compound;
                    IEnumerable<IMatchResult> __sequence__RestrictionPropMatcher;
                    if (__casted_val.Restriction.HasValue && RestrictionPropMatcher.Specified)
                    {
                        __sequence__RestrictionPropMatcher = RestrictionPropMatcher.Matcher.MultiMatchCompound(__casted_val.Restriction.Value, lastBs, ctxt);
                    }
                    else if (!__casted_val.Restriction.HasValue && !RestrictionPropMatcher.Specified)
                    {
                        __sequence__RestrictionPropMatcher = MatchResult.SingleElementSequence(lastBs);
                    }
                    else
                    {
                       // A Restriction presence mismatch ends the enumeration before anything is
                       // yielded.
                       yield break;
                    }
                    foreach (var bs in __sequence__RestrictionPropMatcher)
                    {
                        IEnumerable<IMatchResult> __sequence__ContainerOptionPropMatcher;
                        lastBs = bs;
                        if (__casted_val.ContainerOption.HasValue && ContainerOptionPropMatcher.Specified)
                        {
                            __sequence__ContainerOptionPropMatcher = ContainerOptionPropMatcher.Matcher.MultiMatchAtom(__casted_val.ContainerOption.Value, lastBs, ctxt);
                        }
                        else if (!__casted_val.ContainerOption.HasValue && !ContainerOptionPropMatcher.Specified)
                        {
                            __sequence__ContainerOptionPropMatcher = MatchResult.SingleElementSequence(lastBs);
                        }
                        else
                        {
                           // The break leaves the Restriction loop and ends the method. The
                           // ContainerOption check is the same on every pass, so it fails on the
                           // first one and nothing has been yielded.
                           break;
                        }
                        foreach (var bs1 in __sequence__ContainerOptionPropMatcher)
                        {
                            lastBs = bs1;
                            yield return lastBs;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (OraViewOptions _: ((@`_.Restriction` :R)&(@`_.ContainerOption` :C))),
                // where R and C are the sub-matchers' patterns.
                builder.Append("(");
                builder.Append("OraViewOptions _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Restriction` :");
                RestrictionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.ContainerOption` :");
                ContainerOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
