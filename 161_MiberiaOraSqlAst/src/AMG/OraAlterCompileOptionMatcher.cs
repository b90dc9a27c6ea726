/*
 * Checks whether an AST node is an OraAlterCompileOption whose three optional properties, Debug,
 * CompileSpecification and ReuseSettings, agree with three option matchers, and renders that check
 * as a text pattern. Match gives one combined result and stops at the first property that fails.
 * MultiMatchCompound enumerates every binding state that can satisfy all three properties. It
 * threads each state from one property's matcher into the next, in the order Debug,
 * CompileSpecification, ReuseSettings. Neither method keeps state between calls; the three
 * matchers are fixed at construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Holds one option matcher per optional node property, and each property is matched only
        /// through its own matcher.
        /// </summary>
        public class OraAlterCompileOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher's Specified flag says whether the pattern expects the property to
            /// be present, and its Matcher is used only in that case.
            /// </summary>
            OptionMatcher DebugPropMatcher;
            OptionMatcher CompileSpecificationPropMatcher;
            OptionMatcher ReuseSettingsPropMatcher;

            public
            OraAlterCompileOptionMatcher(OptionMatcher DebugPropMatcher, OptionMatcher CompileSpecificationPropMatcher, OptionMatcher ReuseSettingsPropMatcher)
            {
                this.DebugPropMatcher = DebugPropMatcher;
                this.CompileSpecificationPropMatcher = CompileSpecificationPropMatcher;
                this.ReuseSettingsPropMatcher = ReuseSettingsPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type; otherwise it starts from a
            /// successful result and combines in each property result in turn.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAlterCompileOption)
                {
                    IMatchResult r;
                    OraAlterCompileOption _ = (OraAlterCompileOption)compound;
                    result = new MatchResult(true);
                    // A property passes when the value and the matcher are both present, with the
                    // outcome then decided by the inner matcher, or when both are absent; a value
                    // with no specified matcher, or the reverse, fails at once.
                    if (_.Debug.HasValue && DebugPropMatcher.Specified)
                    {
                        r = DebugPropMatcher.Matcher.MatchAtom(_.Debug.Value);
                    }
                    else if(!_.Debug.HasValue && !DebugPropMatcher.Specified)
                    {
                        r = new MatchResult(true);
                    }
                    else
                    {
                        r = MatchResult.Fail;
                    }
                    // Returning here skips the remaining properties, so a failed Debug check means
                    // CompileSpecification and ReuseSettings are never looked at.
                    if (!r.Success)
                    {
                        return r;
                    }
                    result = result.Combine(r);
                    if (_.CompileSpecification.HasValue && CompileSpecificationPropMatcher.Specified)
                    {
                        r = CompileSpecificationPropMatcher.Matcher.MatchAtom(_.CompileSpecification.Value);
                    }
                    else if(!_.CompileSpecification.HasValue && !CompileSpecificationPropMatcher.Specified)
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
                    if (_.ReuseSettings.HasValue && ReuseSettingsPropMatcher.Specified)
                    {
                        // ReuseSettings holds a compound node, so it goes through MatchCompound,
                        // while Debug and CompileSpecification are atoms and use MatchAtom.
                        r = ReuseSettingsPropMatcher.Matcher.MatchCompound(_.ReuseSettings.Value);
                    }
                    else if(!_.ReuseSettings.HasValue && !ReuseSettingsPropMatcher.Specified)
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
            /// As an iterator, this runs only when enumerated, and it yields nothing for other node
            /// types. Every Debug state seeds the CompileSpecification search, and every resulting
            /// state seeds ReuseSettings. For example, two Debug states that each lead to one state
            /// for each later property give two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBsCopy = currBs;
                if (compound is OraAlterCompileOption)
                {
                    OraAlterCompileOption _ = (OraAlterCompileOption)compound;
                    IEnumerable<IMatchResult> DebugMatches;
                    if (_.Debug.HasValue && DebugPropMatcher.Specified)
                    {
                        DebugMatches = DebugPropMatcher.Matcher.MultiMatchAtom(_.Debug.Value, currBsCopy, ctxt);
                    }
                    else if(!_.Debug.HasValue && !DebugPropMatcher.Specified)
                    {
                        // When both the value and the matcher are absent, the incoming state
                        // passes through unchanged as the only candidate.
                        DebugMatches = MatchResult.SingleElementSequence(currBsCopy);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(var pss in DebugMatches)
                    {
                        IEnumerable<IMatchResult> CompileSpecificationMatches;
                        {
                            currBsCopy = pss;
                            if (_.CompileSpecification.HasValue && CompileSpecificationPropMatcher.Specified)
                            {
                                CompileSpecificationMatches = CompileSpecificationPropMatcher.Matcher.MultiMatchAtom(_.CompileSpecification.Value, currBsCopy, ctxt);
                            }
                            else if (!_.CompileSpecification.HasValue && !CompileSpecificationPropMatcher.Specified)
                            {
                                CompileSpecificationMatches = MatchResult.SingleElementSequence(currBsCopy);
                            }
                            else
                            {
                                // This test does not depend on the loop variable, so it trips on
                                // the first pass before anything is yielded, and leaving the loop
                                // ends the sequence empty.
                                break;
                            }
                        }
                        foreach(var tss in CompileSpecificationMatches)
                        {
                            IEnumerable<IMatchResult> ReuseSettingsMatches;
                            {
                                currBsCopy = tss;
                                if (_.ReuseSettings.HasValue && ReuseSettingsPropMatcher.Specified)
                                {
                                    ReuseSettingsMatches = ReuseSettingsPropMatcher.Matcher.MultiMatchCompound(_.ReuseSettings.Value, currBsCopy, ctxt);
                                }
                                else if (!_.ReuseSettings.HasValue && !ReuseSettingsPropMatcher.Specified)
                                {
                                    ReuseSettingsMatches = MatchResult.SingleElementSequence(currBsCopy);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            foreach (var uss in ReuseSettingsMatches)
                            {
                                currBsCopy = uss;
                                yield return currBsCopy;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraAlterCompileOption _: ((@`_.Debug` :" followed by the Debug matcher's
            /// own pattern and ")", then two more such groups joined by "&amp;", and finally "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAlterCompileOption");
                builder.Append(" ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Debug");
                builder.Append("`");
                builder.Append(" :");
                DebugPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("CompileSpecification");
                builder.Append("`");
                builder.Append(" :");
                CompileSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("ReuseSettings");
                builder.Append("`");
                builder.Append(" :");
                ReuseSettingsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
