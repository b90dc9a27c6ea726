/*
 * Matches OraModifiedExternalTable nodes, whose six properties are all optional, against a pattern
 * that says for each one whether it must be present. The properties are checked in a fixed order:
 * Lpar, DefaultDirectory, Location, AccessParameters, Reject, Rpar. Lpar and Rpar are matched as
 * atoms and the other four as compounds. Match folds each property's result into one binding set
 * and returns at the first failure or presence mismatch. MultiMatchCompound nests six
 * enumerations, each seeded with the bindings from the level above, and yields every full
 * combination. GenerateMatchinePattern writes the six properties as a conjunction in that same
 * order.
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
        /// <summary>
        /// All six property matchers are injected through the constructor and never reassigned, so
        /// the matcher holds no per-match state.
        /// </summary>
        public class OraModifiedExternalTableMatcher : BaseTypeMatcher
        {
            // str: Constructors
            public OraModifiedExternalTableMatcher(OptionMatcher LparPropMatcher, OptionMatcher DefaultDirectoryPropMatcher, OptionMatcher LocationPropMatcher, OptionMatcher AccessParametersPropMatcher, OptionMatcher RejectPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.LparPropMatcher = LparPropMatcher;
                this.DefaultDirectoryPropMatcher = DefaultDirectoryPropMatcher;
                this.LocationPropMatcher = LocationPropMatcher;
                this.AccessParametersPropMatcher = AccessParametersPropMatcher;
                this.RejectPropMatcher = RejectPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Each field pairs a Specified flag, saying whether the pattern requires the property,
            /// with the Matcher run when both the pattern and the node have it.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private OptionMatcher DefaultDirectoryPropMatcher;
            private OptionMatcher LocationPropMatcher;
            private OptionMatcher AccessParametersPropMatcher;
            private OptionMatcher RejectPropMatcher;
            private OptionMatcher RparPropMatcher;
            // str: Methods
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraModifiedExternalTable)
                {
                    IMatchResult res;
                    OraModifiedExternalTable temp = (OraModifiedExternalTable)compound;
                    // Begins with a successful, empty result so that the six property results can
                    // be combined into it in order.
                    currBs = new MatchResult(true);
                    // For each optional property there are four cases. Present and specified runs
                    // the matcher, absent and unspecified succeeds, and present-but-unspecified or
                    // absent-but-specified returns Fail.
                    if (temp.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        // Lpar is a single token, so it goes through MatchAtom, whereas the middle
                        // four properties use MatchCompound.
                        res = LparPropMatcher.Matcher.MatchAtom(temp.Lpar.Value);
                    }
                    else if (!temp.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        // A presence mismatch returns Fail directly, without running any later
                        // property.
                        return MatchResult.Fail;
                    }

                    // A failed inner match is returned as is, which keeps whatever that property
                    // matcher reported and skips the remaining properties.
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    if (temp.DefaultDirectory.HasValue && DefaultDirectoryPropMatcher.Specified)
                    {
                        // DefaultDirectory is checked only after Lpar has succeeded, and each
                        // later property likewise sees only a success so far.
                        res = DefaultDirectoryPropMatcher.Matcher.MatchCompound(temp.DefaultDirectory.Value);
                    }
                    else if (!temp.DefaultDirectory.HasValue && !DefaultDirectoryPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    if (temp.Location.HasValue && LocationPropMatcher.Specified)
                    {
                        res = LocationPropMatcher.Matcher.MatchCompound(temp.Location.Value);
                    }
                    else if (!temp.Location.HasValue && !LocationPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    if (temp.AccessParameters.HasValue && AccessParametersPropMatcher.Specified)
                    {
                        res = AccessParametersPropMatcher.Matcher.MatchCompound(temp.AccessParameters.Value);
                    }
                    else if (!temp.AccessParameters.HasValue && !AccessParametersPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    if (temp.Reject.HasValue && RejectPropMatcher.Specified)
                    {
                        res = RejectPropMatcher.Matcher.MatchCompound(temp.Reject.Value);
                    }
                    else if (!temp.Reject.HasValue && !RejectPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // Rpar is matched as an atom, like Lpar, and is the last property checked.
                    if (temp.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        res = RparPropMatcher.Matcher.MatchAtom(temp.Rpar.Value);
                    }
                    else if (!temp.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        res = new MatchResult(true);
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if (!res.Success)
                    {
                        return res;
                    }

                    // Reaching here means all six properties matched or were jointly absent, so
                    // currBs holds every binding they produced.
                    currBs = currBs.Combine(res);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            // str: Methods
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Each nesting level reassigns newBindings from its own loop item, so deeper
                // levels extend the bindings chosen above them rather than the caller's originals.
                IMatchResult newBindings = currBs;
                if (compound is OraModifiedExternalTable)
                {
                    OraModifiedExternalTable temp = (OraModifiedExternalTable)compound;
                    IEnumerable<IMatchResult> res0;
                    if (temp.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        res0 = LparPropMatcher.Matcher.MultiMatchAtom(temp.Lpar.Value, newBindings, ctxt);
                    }
                    else if (!temp.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        // An absent, unspecified property contributes one pass-through result, so
                        // it neither multiplies nor removes combinations.
                        res0 = MatchResult.SingleElementSequence(newBindings);
                    }
                    else
                    {
                        yield break;
                    }

                    // The count of yielded results is the product of the per-level counts. For
                    // example, Lpar 1, DefaultDirectory 2, Location 1, AccessParameters 3, Reject
                    // 1 and Rpar 1 give 6 results.
                    foreach (IMatchResult res0_item in res0)
                    {
                        IEnumerable<IMatchResult> res1;
                        newBindings = res0_item;
                        if (temp.DefaultDirectory.HasValue && DefaultDirectoryPropMatcher.Specified)
                        {
                            res1 = DefaultDirectoryPropMatcher.Matcher.MultiMatchCompound(temp.DefaultDirectory.Value, newBindings, ctxt);
                        }
                        else if (!temp.DefaultDirectory.HasValue && !DefaultDirectoryPropMatcher.Specified)
                        {
                            res1 = MatchResult.SingleElementSequence(newBindings);
                        }
                        else
                        {
                            // Leaving this outer loop also ends the method, since no code follows
                            // it, so the sequence ends empty just as yield break would end it.
                            break;
                        }

                        foreach (IMatchResult res1_item in res1)
                        {
                            IEnumerable<IMatchResult> res3;
                            newBindings = res1_item;
                            if (temp.Location.HasValue && LocationPropMatcher.Specified)
                            {
                                res3 = LocationPropMatcher.Matcher.MultiMatchCompound(temp.Location.Value, newBindings, ctxt);
                            }
                            else if (!temp.Location.HasValue && !LocationPropMatcher.Specified)
                            {
                                res3 = MatchResult.SingleElementSequence(newBindings);
                            }
                            else
                            {
                                // The presence checks do not depend on the bindings, so a mismatch
                                // here is met on the first pass, before any result has been
                                // yielded, and the sequence stays empty.
                                yield break;
                            }

                            foreach (IMatchResult res3_item in res3)
                            {
                                IEnumerable<IMatchResult> res5;
                                newBindings = res3_item;
                                if (temp.AccessParameters.HasValue && AccessParametersPropMatcher.Specified)
                                {
                                    res5 = AccessParametersPropMatcher.Matcher.MultiMatchCompound(temp.AccessParameters.Value, newBindings, ctxt);
                                }
                                else if (!temp.AccessParameters.HasValue && !AccessParametersPropMatcher.Specified)
                                {
                                    res5 = MatchResult.SingleElementSequence(newBindings);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (IMatchResult res5_item in res5)
                                {
                                    IEnumerable<IMatchResult> res7;
                                    newBindings = res5_item;
                                    if (temp.Reject.HasValue && RejectPropMatcher.Specified)
                                    {
                                        res7 = RejectPropMatcher.Matcher.MultiMatchCompound(temp.Reject.Value, newBindings, ctxt);
                                    }
                                    else if (!temp.Reject.HasValue && !RejectPropMatcher.Specified)
                                    {
                                        res7 = MatchResult.SingleElementSequence(newBindings);
                                    }
                                    else
                                    {
                                        yield break;
                                    }

                                    // Reject's results are the bindings that the final Rpar level
                                    // builds on.
                                    foreach (IMatchResult res7_item in res7)
                                    {
                                        IEnumerable<IMatchResult> res8;
                                        newBindings = res7_item;
                                        if (temp.Rpar.HasValue && RparPropMatcher.Specified)
                                        {
                                            res8 = RparPropMatcher.Matcher.MultiMatchAtom(temp.Rpar.Value, newBindings, ctxt);
                                        }
                                        else if (!temp.Rpar.HasValue && !RparPropMatcher.Specified)
                                        {
                                            res8 = MatchResult.SingleElementSequence(newBindings);
                                        }
                                        else
                                        {
                                            yield break;
                                        }

                                        // Only combinations that passed all six levels reach this
                                        // point, and each is yielded as soon as it is found.
                                        foreach (IMatchResult res8_item in res8)
                                        {
                                            newBindings = res8_item;
                                            yield return newBindings;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The pattern lists Lpar, DefaultDirectory, Location, AccessParameters, Reject and
            /// Rpar, each as "(@`_.Name` :…)" joined by "&amp;", in the order the match methods
            /// use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraModifiedExternalTable");
                builder.Append(" _");
                builder.Append(": (");

                {
                    builder.Append("(");
                    builder.Append("@`_.Lpar` :");
                    LparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.DefaultDirectory` :");
                    DefaultDirectoryPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Location` :");
                    LocationPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.AccessParameters` :");
                    AccessParametersPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Reject` :");
                    RejectPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Rpar` :");
                    RparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
