/*
 * Checks whether an AST node is an OraAlterInstantiableOption whose Flags sequence and optional
 * DependentHandling compound agree with two matchers, and renders the check as a text pattern.
 * Flags are always matched as a sequence. DependentHandling is matched only when both the value
 * and its option matcher are present, and it succeeds outright when both are absent.
 * MultiMatchCompound nests the DependentHandling search inside each Flags state, so every state
 * yielded satisfies both properties.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraAlterInstantiableOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher over the flag nodes, called with starting position 0 in both
            /// matching methods.
            /// </summary>
            ISeqMatcher<OraAlterTypeInstantiableFlag> FlagsPropMatcher;
            OptionMatcher DependentHandlingPropMatcher;

            public
            OraAlterInstantiableOptionMatcher(ISeqMatcher<OraAlterTypeInstantiableFlag> FlagsPropMatcher, OptionMatcher DependentHandlingPropMatcher)
            {
                this.FlagsPropMatcher = FlagsPropMatcher;
                this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterInstantiableOption)
                {
                    IMatchResult r;
                    OraAlterInstantiableOption _ = (OraAlterInstantiableOption)compound;
                    result = new MatchResult(true);
                    // The whole Flags sequence is matched from position 0; a failure stops the
                    // match before DependentHandling is checked.
                    r = FlagsPropMatcher.Match(0, _.Flags);
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    // A present DependentHandling with no specified matcher, or a specified
                    // matcher with no value, fails the node.
                    if (_.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                    {
                        r = DependentHandlingPropMatcher.Matcher.MatchCompound(_.DependentHandling.Value);
                    }
                    else if(!_.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Each Flags state from the sequence matcher seeds the DependentHandling search. For
            /// example, if Flags yields two states and DependentHandling is absent on both sides,
            /// the two states are yielded unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterInstantiableOption)
                {
                    OraAlterInstantiableOption _ = (OraAlterInstantiableOption)compound;
                    foreach (var pss in FlagsPropMatcher.MultiMatch(0, _.Flags, currBsCopy, ctxt))
                    {
                        IEnumerable<IMatchResult> DependentHandlingMatches;
                        currBsCopy = pss;
                        if (_.DependentHandling.HasValue && DependentHandlingPropMatcher.Specified)
                        {
                            DependentHandlingMatches = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(_.DependentHandling.Value, currBsCopy, ctxt);
                        }
                        else if (!_.DependentHandling.HasValue && !DependentHandlingPropMatcher.Specified)
                        {
                            DependentHandlingMatches = MatchResult.SingleElementSequence(currBsCopy);
                        }
                        else
                        {
                            // The mismatch test does not depend on the Flags state, so it trips on
                            // the first pass before any yield, and the sequence ends empty.
                            break;
                        }
                        foreach (var uss in DependentHandlingMatches)
                        {
                            currBsCopy = uss;
                            yield return currBsCopy;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterInstantiableOption _: ((@`_.Flags` :" followed by the sequence
            /// pattern, then ")&amp;(@`_.DependentHandling` :" followed by the option pattern, and
            /// finally ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterInstantiableOption");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Flags");
                builder.Append("`");
                builder.Append(" :");
                FlagsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("DependentHandling");
                builder.Append("`");
                builder.Append(" :");
                DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
