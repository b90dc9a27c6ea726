/*
 * Matches OraViewAliasInlineConstraint nodes against per-property sub-matchers, both for one
 * result and for every possible binding, and renders the matching pattern text. The required Alias
 * is checked first, then the optional Attribute atom, then the optional Constraints compound.
 * Match folds each property's result into one result and stops at the first failure.
 * MultiMatchCompound nests one loop per property and threads the binding through them.
 * GenerateMatchinePattern emits the three properties in the same order.
 */
using System;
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
        /// <summary>
        /// Holds one sub-matcher per property. Alias is always required, while Attribute and
        /// Constraints are wrapped in OptionMatcher because the node may lack them.
        /// </summary>
        public class OraViewAliasInlineConstraintMatcher : BaseTypeMatcher
        {
            private IMatcher AliasPropMatcher;
            /// <summary>
            /// Attribute is matched as an atom through MatchAtom and MultiMatchAtom, whereas Alias
            /// and Constraints are matched as compounds.
            /// </summary>
            private OptionMatcher AttributePropMatcher;
            private OptionMatcher ConstraintsPropMatcher;

            public OraViewAliasInlineConstraintMatcher(IMatcher AliasPropMatcher, OptionMatcher AttributePropMatcher, OptionMatcher ConstraintsPropMatcher)
            {
                this.AliasPropMatcher = AliasPropMatcher;
                this.AttributePropMatcher = AttributePropMatcher;
                this.ConstraintsPropMatcher = ConstraintsPropMatcher;
            }

            /// <summary>
            /// Starts from an empty success and combines in each property result in the order
            /// Alias, Attribute, Constraints. The first failing result is returned as it is, so
            /// later properties are not examined. A compound of any other type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewAliasInlineConstraint)
                {
                    var __casted_val = (OraViewAliasInlineConstraint) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Alias property

                    // Alias has no presence check and goes straight to its sub-matcher.
                    CAux = AliasPropMatcher.MatchCompound(__casted_val.Alias);
                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion

                    #region Match Attribute property
                    // If Attribute is absent and the matcher is unspecified, the result is
                    // MatchResult(true) and matching goes on. If Attribute is present but the
                    // matcher is unspecified, or absent but the matcher is specified, the result
                    // is Fail.
                    if (__casted_val.Attribute.HasValue && AttributePropMatcher.Specified)
                    {
                        CAux = AttributePropMatcher.Matcher.MatchAtom(__casted_val.Attribute.Value);
                    }
                    else if (!__casted_val.Attribute.HasValue && !AttributePropMatcher.Specified)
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

                    #region Match Constraints property
                    if (__casted_val.Constraints.HasValue && ConstraintsPropMatcher.Specified)
                    {
                        CAux = ConstraintsPropMatcher.Matcher.MatchCompound(__casted_val.Constraints.Value);
                    }
                    else if (!__casted_val.Constraints.HasValue && !ConstraintsPropMatcher.Specified)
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
            /// This is the backtracking form, which yields every combination. For example, two
            /// Alias bindings, each followed by one Attribute binding and three Constraints
            /// bindings, yield six results. lastBs is reassigned at each level, so every nested
            /// call extends the binding chosen by its enclosing loop.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewAliasInlineConstraint)
                {
                    var __casted_val = (OraViewAliasInlineConstraint) compound;
                    foreach (var bs in AliasPropMatcher.MultiMatchCompound(__casted_val.Alias, lastBs, ctxt))
                    {
                        IEnumerable<IMatchResult> __sequence__AttributePropMatcher;
                        lastBs = bs;
                        if (__casted_val.Attribute.HasValue && AttributePropMatcher.Specified)
                        {
                            __sequence__AttributePropMatcher = AttributePropMatcher.Matcher.MultiMatchAtom(__casted_val.Attribute.Value, lastBs, ctxt);
                        }
                        else if (!__casted_val.Attribute.HasValue && !AttributePropMatcher.Specified)
                        {
                            __sequence__AttributePropMatcher = MatchResult.SingleElementSequence(lastBs);
                        }
                        else
                        {
                           // The break exits the Alias loop and so ends the method. The presence
                           // check is the same for every binding, so it fails on the first pass
                           // and nothing is yielded.
                           break;
                        }
                        foreach (var bs1 in __sequence__AttributePropMatcher)
                        {
                            IEnumerable<IMatchResult> __sequence__ConstraintsPropMatcher;
                            lastBs = bs1;
                            if (__casted_val.Constraints.HasValue && ConstraintsPropMatcher.Specified)
                            {
                                __sequence__ConstraintsPropMatcher = ConstraintsPropMatcher.Matcher.MultiMatchCompound(__casted_val.Constraints.Value, lastBs, ctxt);
                            }
                            else if (!__casted_val.Constraints.HasValue && !ConstraintsPropMatcher.Specified)
                            {
                                __sequence__ConstraintsPropMatcher = MatchResult.SingleElementSequence(lastBs);
                            }
                            else
                            {
                               // A presence mismatch for Constraints ends the whole enumeration.
                               // No result has been yielded before this point.
                               yield break;
                            }
                            foreach (var bs2 in __sequence__ConstraintsPropMatcher)
                            {
                                lastBs = bs2;
                                yield return lastBs;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Wraps three '&'-joined terms in (OraViewAliasInlineConstraint _: ( ... )). Each
                // term is labelled @`_.Name` and filled in by its sub-matcher's pattern.
                builder.Append("(");
                builder.Append("OraViewAliasInlineConstraint _");
                builder.Append(": (");
                
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Attribute` :");
                AttributePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append("&");
                
                builder.Append("(");
                builder.Append("@`_.Constraints` :");
                ConstraintsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
