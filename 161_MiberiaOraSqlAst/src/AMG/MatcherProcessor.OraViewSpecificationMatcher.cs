/*
 * Matches an OraViewSpecification node on four optional compound properties in a fixed order:
 * Sharing, ViewContraintOrViewType, Collation, Bequeath. Each property passes only when the node's
 * presence of it agrees with whether the pattern specifies it, and a present value is then checked
 * by the sub-matcher. Match folds the four results into one and stops at the first failure.
 * MultiMatchCompound nests four loops, each extending the binding chosen by the loop around it, so
 * every combination is yielded lazily.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraViewSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each field wraps the sub-matcher for one optional property. Its Specified flag means
            /// the pattern requires that property to be present.
            /// </summary>
            private OptionMatcher SharingPropMatcher;
            private OptionMatcher ViewContraintOrViewTypePropMatcher;
            private OptionMatcher CollationPropMatcher;
            private OptionMatcher BequeathPropMatcher;

            public OraViewSpecificationMatcher(OptionMatcher SharingPropMatcher, OptionMatcher ViewContraintOrViewTypePropMatcher, OptionMatcher CollationPropMatcher, OptionMatcher BequeathPropMatcher)
            {
                this.SharingPropMatcher = SharingPropMatcher;
                this.ViewContraintOrViewTypePropMatcher = ViewContraintOrViewTypePropMatcher;
                this.CollationPropMatcher = CollationPropMatcher;
                this.BequeathPropMatcher = BequeathPropMatcher;
            }

            /// <summary>
            /// Starts from an empty success and combines in each property result in the order
            /// listed. The first failing result is returned immediately, so later properties are
            /// not examined. A compound of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(
                ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraViewSpecification)
                {
                    var __casted_val = (OraViewSpecification) compound;
                    currBs = new MatchResult(true);
                    IMatchResult CAux = null;

                    #region Match Sharing property
                    
                    // Present with a specified matcher means the sub-matcher decides. Absent with
                    // an unspecified matcher is an empty success. Any disagreement, present but
                    // unspecified or absent but specified, is Fail.
                    if (__casted_val.Sharing.HasValue && SharingPropMatcher.Specified)
                    {
                        CAux = SharingPropMatcher.Matcher.MatchCompound(__casted_val.Sharing.Value);
                    }
                    else if (!__casted_val.Sharing.HasValue && !SharingPropMatcher.Specified)
                    {
                        CAux = new MatchResult(true);
                    }
                    else
                    {
                        CAux = MatchResult.Fail;
                    }

                    // Returning early keeps a failed Sharing from being combined, and skips the
                    // three remaining properties.
                    if (!CAux.Success)
                    {
                        return CAux;
                    }

                    currBs = currBs.Combine(CAux);
                    #endregion

                    #region Match ViewContraintOrViewType property
                    
                    // The same presence rule is applied to ViewContraintOrViewType, matched as a
                    // compound.
                    if (__casted_val.ViewContraintOrViewType.HasValue && ViewContraintOrViewTypePropMatcher.Specified)
                    {
                        CAux = ViewContraintOrViewTypePropMatcher.Matcher.MatchCompound(__casted_val.ViewContraintOrViewType.Value);
                    }
                    else if (!__casted_val.ViewContraintOrViewType.HasValue && !ViewContraintOrViewTypePropMatcher.Specified)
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

                    #region Match Collation property
                    
                    // The same presence rule is applied to Collation.
                    if (__casted_val.Collation.HasValue && CollationPropMatcher.Specified)
                    {
                        CAux = CollationPropMatcher.Matcher.MatchCompound(__casted_val.Collation.Value);
                    }
                    else if (!__casted_val.Collation.HasValue && !CollationPropMatcher.Specified)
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

                    #region Match Bequeath property
                    
                    // Bequeath is the last property. When it succeeds, currBs holds all four
                    // combined results.
                    if (__casted_val.Bequeath.HasValue && BequeathPropMatcher.Specified)
                    {
                        CAux = BequeathPropMatcher.Matcher.MatchCompound(__casted_val.Bequeath.Value);
                    }
                    else if (!__casted_val.Bequeath.HasValue && !BequeathPropMatcher.Specified)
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
            /// Yields the product of the four properties' binding sequences. For example, with
            /// bindings 2, 1, 3 and 1 per property, it yields 6 results. lastBs is reassigned at
            /// each level before the next property is matched, so each nested call starts from the
            /// binding of its enclosing loop.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastBs = currBs;
                if (compound is OraViewSpecification)
                {
                    var __casted_val = (OraViewSpecification) compound;
                    IEnumerable<IMatchResult> __sequence__SharingPropMatcher;
                    if (__casted_val.Sharing.HasValue && SharingPropMatcher.Specified)
                    {
                        __sequence__SharingPropMatcher = SharingPropMatcher.Matcher.MultiMatchCompound(__casted_val.Sharing.Value, lastBs, ctxt);
                    }
                    else if (!__casted_val.Sharing.HasValue && !SharingPropMatcher.Specified)
                    {
                        // Sharing is absent and unspecified, so the incoming binding passes
                        // through as the only Sharing result.
                        __sequence__SharingPropMatcher = MatchResult.SingleElementSequence(lastBs);
                    }
                    else
                    {
                       // A Sharing presence mismatch yields nothing.
                       yield break;
                    }
                    foreach (var bs in __sequence__SharingPropMatcher)
                    {
                        IEnumerable<IMatchResult> __sequence__ViewContraintOrViewTypePropMatcher;
                        lastBs = bs;
                        if (__casted_val.ViewContraintOrViewType.HasValue && ViewContraintOrViewTypePropMatcher.Specified)
                        {
                            __sequence__ViewContraintOrViewTypePropMatcher = ViewContraintOrViewTypePropMatcher.Matcher.MultiMatchCompound(__casted_val.ViewContraintOrViewType.Value, lastBs, ctxt);
                        }
                        else if (!__casted_val.ViewContraintOrViewType.HasValue && !ViewContraintOrViewTypePropMatcher.Specified)
                        {
                            __sequence__ViewContraintOrViewTypePropMatcher = MatchResult.SingleElementSequence(lastBs);
                        }
                        else
                        {
                           // The break leaves the Sharing loop and ends the method. The check does
                           // not depend on the binding, so it fails on the first pass before any
                           // result is yielded.
                           break;
                        }
                        foreach (var bs1 in __sequence__ViewContraintOrViewTypePropMatcher)
                        {
                            IEnumerable<IMatchResult> __sequence__CollationPropMatcher;
                            lastBs = bs1;
                            if (__casted_val.Collation.HasValue && CollationPropMatcher.Specified)
                            {
                                __sequence__CollationPropMatcher = CollationPropMatcher.Matcher.MultiMatchCompound(__casted_val.Collation.Value, lastBs, ctxt);
                            }
                            else if (!__casted_val.Collation.HasValue && !CollationPropMatcher.Specified)
                            {
                                __sequence__CollationPropMatcher = MatchResult.SingleElementSequence(lastBs);
                            }
                            else
                            {
                               // A Collation presence mismatch ends the enumeration. It is reached
                               // before any yield, so nothing is produced.
                               yield break;
                            }
                            foreach (var bs2 in __sequence__CollationPropMatcher)
                            {
                                IEnumerable<IMatchResult> __sequence__BequeathPropMatcher;
                                lastBs = bs2;
                                if (__casted_val.Bequeath.HasValue && BequeathPropMatcher.Specified)
                                {
                                    __sequence__BequeathPropMatcher = BequeathPropMatcher.Matcher.MultiMatchCompound(__casted_val.Bequeath.Value, lastBs, ctxt);
                                }
                                else if (!__casted_val.Bequeath.HasValue && !BequeathPropMatcher.Specified)
                                {
                                    __sequence__BequeathPropMatcher = MatchResult.SingleElementSequence(lastBs);
                                }
                                else
                                {
                                   // A Bequeath presence mismatch likewise ends the enumeration
                                   // before any yield.
                                   yield break;
                                }
                                // Each Bequeath binding is a full match of all four properties and
                                // is yielded as a result.
                                foreach (var bs3 in __sequence__BequeathPropMatcher)
                                {
                                    lastBs = bs3;
                                    yield return lastBs;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
