/*
 * Matchers that test Python lambda-parameter syntax nodes against a pattern, one matcher class per
 * node type. Each matcher gets one sub-matcher per node property through its constructor. It
 * checks the properties in declaration order, first testing that the compound is of its node type.
 * Match gives a single pass-or-fail result and stops at the first failing property.
 * MultiMatchCompound threads the current binding result through each sub-matcher in turn and
 * yields every combination that succeeds. GenerateMatchinePattern writes the same structure as
 * pattern text by recursing into the sub-matchers.
 */
#pragma warning restore CS1591

namespace Snowflake.SnowConvert.Python.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PyLambDefMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the optional parameter list of a lambda definition; an OptionMatcher, so
        /// whether it is Specified decides if the parameters must be present or absent.
        /// </summary>
        private OptionMatcher LambdaParamsPropMatcher;

        /// <summary>
        /// Matcher applied to the lambda's body expression.
        /// </summary>
        private IMatcher PyExprPropMatcher;

        /// <summary>
        /// Stores both property matchers as given, with no null checks; they are the only state
        /// this matcher holds.
        /// </summary>
        public PyLambDefMatcher(OptionMatcher LambdaParamsPropMatcher, IMatcher PyExprPropMatcher)
        {
            this.LambdaParamsPropMatcher = LambdaParamsPropMatcher;
            this.PyExprPropMatcher = PyExprPropMatcher;
        }
    }

    /// <summary>
    /// Matches a single lambda parameter that carries a default value, checking Name, then Default,
    /// then the optional trailing Comma.
    /// </summary>
    public class PyLambdaParamWithDefaultMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the parameter's Name compound.
        /// </summary>
        private IMatcher NamePropMatcher;

        /// <summary>
        /// Sub-matcher for the Default compound.
        /// </summary>
        private IMatcher DefaultPropMatcher;

        /// <summary>
        /// Option matcher for the trailing comma; its Specified flag must agree with whether the
        /// node has a comma at all.
        /// </summary>
        private OptionMatcher CommaPropMatcher;

        /// <summary>
        /// Keeps the three sub-matchers; their order here is the order Match and MultiMatchCompound
        /// test the properties.
        /// </summary>
        public PyLambdaParamWithDefaultMatcher(IMatcher NamePropMatcher, IMatcher DefaultPropMatcher, OptionMatcher CommaPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.DefaultPropMatcher = DefaultPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
        }

        /// <summary>
        /// Returns MatchResult.Fail for any other node type; otherwise it returns the first failing
        /// property result unchanged, or the combined result of all three properties.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaParamWithDefault typedCompound)
            {
                IMatchResult r;
                // Starts from an empty success so the first property result has something to be
                // combined into.
                result = new MatchResult(success: true);
                // Name is tested first; a failure returns immediately and Default is never
                // evaluated.
                r = NamePropMatcher.MatchCompound(typedCompound.Name);
                if (!r.Success)
                {
                    return r;
                }

                // Each successful property result is folded in with Combine before the next
                // property is tried.
                result = result.Combine(r);
                r = DefaultPropMatcher.MatchCompound(typedCompound.Default);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // The optional comma has four cases: present in both node and pattern means the
                // inner matcher decides; absent in both is an automatic success; any mismatch
                // fails. For example, a pattern with no comma against a node like `x=1,` fails
                // here.
                if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                {
                    // The comma is a token rather than a compound, so it goes through MatchAtom
                    // instead of MatchCompound.
                    r = CommaPropMatcher.Matcher.MatchAtom(typedCompound.Comma.Value);
                }
                else if (!typedCompound.Comma.HasValue && !CommaPropMatcher.Specified)
                {
                    // Neither side has a comma, so this property holds trivially.
                    r = new MatchResult(success: true);
                }
                else
                {
                    // One side has a comma and the other does not, which ends the match.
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
                // A compound of any other type never matches, whatever the sub-matchers would say.
                result = MatchResult.Fail;
            }

            return result;
        }

        /// <summary>
        /// Enumerates every successful binding. Each level starts from the result produced by the
        /// level before it, so later properties see earlier bindings. With two Name candidates and
        /// three Default candidates each, up to six results reach the comma step. A compound of
        /// another type yields nothing rather than a Fail result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // currBs is the binding state passed in by the caller; it seeds the first sub-matcher.
            IMatchResult result = currBs;
            if (compound is PyLambdaParamWithDefault typedCompound)
            {
                // Each Name candidate becomes the starting state for the Default search nested
                // inside it.
                foreach (var r in NamePropMatcher.MultiMatchCompound(typedCompound.Name, result, ctxt))
                {
                    result = r;
                    // Default is matched once per Name candidate, so its options multiply with the
                    // Name options.
                    foreach (var r2 in DefaultPropMatcher.MultiMatchCompound(typedCompound.Default, result, ctxt))
                    {
                        result = r2;
                        System.Collections.Generic.IEnumerable<IMatchResult> enum4;
                        // The comma presence test depends only on the node and the pattern, never
                        // on the bindings. If it fails for one candidate it fails for all, so
                        // ending the whole enumeration loses nothing.
                        if (typedCompound.Comma.HasValue && CommaPropMatcher.Specified)
                        {
                            enum4 = CommaPropMatcher.Matcher.MultiMatchAtom(typedCompound.Comma.Value, result, ctxt);
                        }
                        else if (!typedCompound.Comma.HasValue && !CommaPropMatcher.Specified)
                        {
                            // With no comma on either side, the current binding is passed through
                            // unchanged as a one-element sequence.
                            enum4 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Ends the whole iterator, not just the inner loop, so no further
                            // results are produced.
                            yield break;
                        }

                        // Each comma result is yielded in turn; with no comma on either side
                        // exactly one result is yielded per Name/Default combination.
                        foreach (var r4 in enum4)
                        {
                            result = r4;
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pattern as `(PyLambdaParamWithDefault _: ((@`_.Name` :…)&amp;(@`_.Default`
        /// :…)&amp;(@`_.Comma` :…)))`, with each `…` filled in by the matching sub-matcher. The
        /// opening and closing appends must stay paired or the text is unbalanced.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // The outer parenthesis opened here is closed by the final append.
            builder.Append("(");
            builder.Append("PyLambdaParamWithDefault _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Name` :");
            NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Default` :");
            DefaultPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            // The option matcher writes its own form for the comma, including the case where no
            // comma is Specified.
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class PyLambdaParamsWithDefaultMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Checks the leading parameter sequence and then the optional star part; the first failure
        /// is returned as-is, and a wrong node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaParamsWithDefault typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                // The parameter list is a sequence, so it goes through the sequence matcher's
                // Match, passed 0 as its first argument.
                r = LambdaParamWithDefaultPropMatcher.Match(0, typedCompound.LambdaParamWithDefault);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // Same four-way presence rule as for optional commas: both present delegates, both
                // absent succeeds, and a mismatch fails.
                if (typedCompound.LambdaStarEtc.HasValue && LambdaStarEtcPropMatcher.Specified)
                {
                    r = LambdaStarEtcPropMatcher.Matcher.MatchCompound(typedCompound.LambdaStarEtc.Value);
                }
                else if (!typedCompound.LambdaStarEtc.HasValue && !LambdaStarEtcPropMatcher.Specified)
                {
                    r = new MatchResult(success: true);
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
        /// Nests the optional star part inside each candidate binding of the parameter sequence and
        /// yields every combined result that succeeds.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaParamsWithDefault typedCompound)
            {
                // The sequence matcher may yield several ways to match the parameters, and each
                // one is extended separately.
                foreach (var r in LambdaParamWithDefaultPropMatcher.MultiMatch(0, typedCompound.LambdaParamWithDefault, result, ctxt))
                {
                    result = r;
                    System.Collections.Generic.IEnumerable<IMatchResult> enum2;
                    if (typedCompound.LambdaStarEtc.HasValue && LambdaStarEtcPropMatcher.Specified)
                    {
                        enum2 = LambdaStarEtcPropMatcher.Matcher.MultiMatchCompound(typedCompound.LambdaStarEtc.Value, result, ctxt);
                    }
                    else if (!typedCompound.LambdaStarEtc.HasValue && !LambdaStarEtcPropMatcher.Specified)
                    {
                        enum2 = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // Exits the outer loop, and since nothing follows it the iterator ends. As
                        // with the comma case, a presence mismatch cannot succeed for any later
                        // candidate.
                        break;
                    }

                    foreach (var r2 in enum2)
                    {
                        result = r2;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Produces `(PyLambdaParamsWithDefault _: ((@`_.LambdaParamWithDefault`
        /// :…)&amp;(@`_.LambdaStarEtc` :…)))`, recursing into both sub-matchers.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaParamsWithDefault _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaParamWithDefault` :");
            // The sequence matcher writes its own pattern text for the list of parameters.
            LambdaParamWithDefaultPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LambdaStarEtc` :");
            LambdaStarEtcPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the slash form of a lambda parameter list that has only undefaulted parameters,
    /// checking the parameter sequence and then the slash token group.
    /// </summary>
    public class PyLambdaSlashNoDefaultMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher over the parameters that have no default value.
        /// </summary>
        private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher;

        /// <summary>
        /// Matcher for the SlashCommaOrSlash compound that ends this form.
        /// </summary>
        private IMatcher SlashCommaOrSlashPropMatcher;

        public PyLambdaSlashNoDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            this.LambdaParamNoDefaultsPropMatcher = LambdaParamNoDefaultsPropMatcher;
            this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
        }

        /// <summary>
        /// Returns Fail for other node types; otherwise the sequence is tested before the slash
        /// part, and the slash part is never evaluated if the sequence fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaSlashNoDefault typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                // The property is cast to ISequence<PyLambdaParamNoDefault> before being handed to
                // the sequence matcher.
                r = LambdaParamNoDefaultsPropMatcher.Match(0, (Zenletia.Common.AST.ISequence<PyLambdaParamNoDefault>)typedCompound.LambdaParamNoDefaults);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // The slash part is matched as an ordinary compound, and its result is combined
                // only when it succeeds.
                r = SlashCommaOrSlashPropMatcher.MatchCompound(typedCompound.SlashCommaOrSlash);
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
        /// Two nested levels: every sequence candidate is extended by every slash-part candidate,
        /// and each success is yielded. A wrong type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaSlashNoDefault typedCompound)
            {
                // Sequence candidates are explored in the order the sequence matcher yields them,
                // each seeded with the caller's binding state.
                foreach (var r in LambdaParamNoDefaultsPropMatcher.MultiMatch(0, typedCompound.LambdaParamNoDefaults, result, ctxt))
                {
                    result = r;
                    // For each sequence binding, the slash part is matched starting from that
                    // binding.
                    foreach (var r2 in SlashCommaOrSlashPropMatcher.MultiMatchCompound(typedCompound.SlashCommaOrSlash, result, ctxt))
                    {
                        result = r2;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Writes `(PyLambdaSlashNoDefault _: ((@`_.LambdaParamNoDefaults`
        /// :…)&amp;(@`_.SlashCommaOrSlash` :…)))`.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaSlashNoDefault _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaParamNoDefaults` :");
            LambdaParamNoDefaultsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SlashCommaOrSlash` :");
            SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the slash form that mixes undefaulted parameters, defaulted parameters and the slash
    /// token group, tested in that order.
    /// </summary>
    public class PyLambdaSlashWithDefaultMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for the undefaulted parameters, which are tested first.
        /// </summary>
        private ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher;

        /// <summary>
        /// Sequence matcher for the defaulted parameters, which are tested second.
        /// </summary>
        private ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher;

        /// <summary>
        /// Matcher for the closing slash compound.
        /// </summary>
        private IMatcher SlashCommaOrSlashPropMatcher;

        public PyLambdaSlashWithDefaultMatcher(ISeqMatcher<PyLambdaParamNoDefault> LambdaParamNoDefaultsPropMatcher, ISeqMatcher<PyLambdaParamWithDefault> LambdaParamWithDefaultsPropMatcher, IMatcher SlashCommaOrSlashPropMatcher)
        {
            this.LambdaParamNoDefaultsPropMatcher = LambdaParamNoDefaultsPropMatcher;
            this.LambdaParamWithDefaultsPropMatcher = LambdaParamWithDefaultsPropMatcher;
            this.SlashCommaOrSlashPropMatcher = SlashCommaOrSlashPropMatcher;
        }

        /// <summary>
        /// Short-circuits on the first failing property, so a mismatch in the undefaulted list
        /// skips both later checks.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaSlashWithDefault typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                r = LambdaParamNoDefaultsPropMatcher.Match(0, typedCompound.LambdaParamNoDefaults);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // The defaulted sequence also goes through the sequence matcher's Match with 0 as
                // its first argument.
                r = LambdaParamWithDefaultsPropMatcher.Match(0, typedCompound.LambdaParamWithDefaults);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                r = SlashCommaOrSlashPropMatcher.MatchCompound(typedCompound.SlashCommaOrSlash);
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
        /// Three nested enumerations, each seeded by the result of the one outside it. With 2, 2
        /// and 1 candidates per level, up to four results can be yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaSlashWithDefault typedCompound)
            {
                // The outermost loop walks the undefaulted-parameter matches.
                foreach (var r in LambdaParamNoDefaultsPropMatcher.MultiMatch(0, typedCompound.LambdaParamNoDefaults, result, ctxt))
                {
                    result = r;
                    foreach (var r2 in LambdaParamWithDefaultsPropMatcher.MultiMatch(0, typedCompound.LambdaParamWithDefaults, result, ctxt))
                    {
                        result = r2;
                        // Only when all three levels succeed is a binding yielded, so a failure at
                        // any level just prunes that branch.
                        foreach (var r3 in SlashCommaOrSlashPropMatcher.MultiMatchCompound(typedCompound.SlashCommaOrSlash, result, ctxt))
                        {
                            result = r3;
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the three property patterns joined by `&amp;` inside the PyLambdaSlashWithDefault
        /// header, in the same order the properties are matched.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaSlashWithDefault _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaParamNoDefaults` :");
            LambdaParamNoDefaultsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LambdaParamWithDefaults` :");
            LambdaParamWithDefaultsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.SlashCommaOrSlash` :");
            SlashCommaOrSlashPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the keyword-only star form, which has just one property, LambdaKwds.
    /// </summary>
    public class PyLambdaStarEtcKwdsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Required, not optional, matcher for the keyword-arguments compound.
        /// </summary>
        private IMatcher LambdaKwdsPropMatcher;

        public PyLambdaStarEtcKwdsMatcher(IMatcher LambdaKwdsPropMatcher)
        {
            this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
        }

        /// <summary>
        /// Succeeds only if the node is a PyLambdaStarEtcKwds and its LambdaKwds matches; the
        /// result is that single property's result combined into an empty success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaStarEtcKwds typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                r = LambdaKwdsPropMatcher.MatchCompound(typedCompound.LambdaKwds);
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
        /// Yields exactly the successful bindings of the single property, each starting from
        /// currBs.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaStarEtcKwds typedCompound)
            {
                // No further properties follow, so each LambdaKwds binding is a complete result.
                foreach (var r in LambdaKwdsPropMatcher.MultiMatchCompound(typedCompound.LambdaKwds, result, ctxt))
                {
                    result = r;
                    yield return result;
                }
            }
        }

        /// <summary>
        /// Writes `(PyLambdaStarEtcKwds _: ((@`_.LambdaKwds` :…)))`.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaStarEtcKwds _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaKwds` :");
            LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the star form with a named star parameter, followed by a sequence of parameters that
    /// may have defaults and an optional keyword-arguments part.
    /// </summary>
    public class PyLambdaStarEtcStarMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Matcher for the single undefaulted parameter after the star.
        /// </summary>
        private IMatcher LambdaParamNoDefaultPropMatcher;

        /// <summary>
        /// Sequence matcher for the parameters that may or may not have defaults.
        /// </summary>
        private ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher;

        /// <summary>
        /// Option matcher; Specified must agree with whether the node has LambdaKwds.
        /// </summary>
        private OptionMatcher LambdaKwdsPropMatcher;

        public PyLambdaStarEtcStarMatcher(IMatcher LambdaParamNoDefaultPropMatcher, ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            this.LambdaParamNoDefaultPropMatcher = LambdaParamNoDefaultPropMatcher;
            this.LambdaParamMaybeDefaultsPropMatcher = LambdaParamMaybeDefaultsPropMatcher;
            this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
        }

        /// <summary>
        /// Tests the named parameter, then the sequence, then the optional keyword part, returning
        /// the first failure unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaStarEtcStar typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                r = LambdaParamNoDefaultPropMatcher.MatchCompound(typedCompound.LambdaParamNoDefault);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // Reached only after the star parameter matched; its result is already combined
                // into result.
                r = LambdaParamMaybeDefaultsPropMatcher.Match(0, typedCompound.LambdaParamMaybeDefaults);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // Applies the presence rule to LambdaKwds: both present delegates to the inner
                // matcher, both absent succeeds, and a mismatch fails.
                if (typedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
                {
                    r = LambdaKwdsPropMatcher.Matcher.MatchCompound(typedCompound.LambdaKwds.Value);
                }
                else if (!typedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
                {
                    r = new MatchResult(success: true);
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
        /// Three levels of candidates, with the optional keyword part innermost; each yielded
        /// result carries bindings from all three properties.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaStarEtcStar typedCompound)
            {
                foreach (var r in LambdaParamNoDefaultPropMatcher.MultiMatchCompound(typedCompound.LambdaParamNoDefault, result, ctxt))
                {
                    result = r;
                    foreach (var r2 in LambdaParamMaybeDefaultsPropMatcher.MultiMatch(0, typedCompound.LambdaParamMaybeDefaults, result, ctxt))
                    {
                        result = r2;
                        System.Collections.Generic.IEnumerable<IMatchResult> enum3;
                        if (typedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
                        {
                            enum3 = LambdaKwdsPropMatcher.Matcher.MultiMatchCompound(typedCompound.LambdaKwds.Value, result, ctxt);
                        }
                        else if (!typedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
                        {
                            enum3 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A presence mismatch ends the whole iterator, because it would fail
                            // for every remaining candidate as well.
                            yield break;
                        }

                        foreach (var r3 in enum3)
                        {
                            result = r3;
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the PyLambdaStarEtcStar pattern with its three property patterns joined by
        /// `&amp;`; the option matcher renders the LambdaKwds part itself.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaStarEtcStar _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaParamNoDefault` :");
            LambdaParamNoDefaultPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LambdaParamMaybeDefaults` :");
            LambdaParamMaybeDefaultsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LambdaKwds` :");
            LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }

    /// <summary>
    /// Matches the bare-star-and-comma form, which has no named star parameter, only the
    /// maybe-defaulted sequence and optional keyword arguments.
    /// </summary>
    public class PyLambdaStarEtcStarCommaMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sequence matcher for the parameters after the bare star.
        /// </summary>
        private ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher;

        /// <summary>
        /// Option matcher for the keyword-arguments part; whether it is Specified must match the
        /// node.
        /// </summary>
        private OptionMatcher LambdaKwdsPropMatcher;

        public PyLambdaStarEtcStarCommaMatcher(ISeqMatcher<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsPropMatcher, OptionMatcher LambdaKwdsPropMatcher)
        {
            this.LambdaParamMaybeDefaultsPropMatcher = LambdaParamMaybeDefaultsPropMatcher;
            this.LambdaKwdsPropMatcher = LambdaKwdsPropMatcher;
        }

        /// <summary>
        /// Returns Fail for other node types; otherwise it checks the sequence and then the
        /// optional LambdaKwds, stopping at the first failure.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult result;
            if (compound is PyLambdaStarEtcStarComma typedCompound)
            {
                IMatchResult r;
                result = new MatchResult(success: true);
                r = LambdaParamMaybeDefaultsPropMatcher.Match(0, typedCompound.LambdaParamMaybeDefaults);
                if (!r.Success)
                {
                    return r;
                }

                result = result.Combine(r);
                // Presence must agree on both sides; for example, a pattern that specifies
                // LambdaKwds fails against a node without one.
                if (typedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
                {
                    r = LambdaKwdsPropMatcher.Matcher.MatchCompound(typedCompound.LambdaKwds.Value);
                }
                else if (!typedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
                {
                    r = new MatchResult(success: true);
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
        /// Extends each sequence binding with the optional keyword part and yields every success; a
        /// wrong node type yields nothing.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult result = currBs;
            if (compound is PyLambdaStarEtcStarComma typedCompound)
            {
                foreach (var r in LambdaParamMaybeDefaultsPropMatcher.MultiMatch(0, typedCompound.LambdaParamMaybeDefaults, result, ctxt))
                {
                    result = r;
                    System.Collections.Generic.IEnumerable<IMatchResult> enum2;
                    if (typedCompound.LambdaKwds.HasValue && LambdaKwdsPropMatcher.Specified)
                    {
                        enum2 = LambdaKwdsPropMatcher.Matcher.MultiMatchCompound(typedCompound.LambdaKwds.Value, result, ctxt);
                    }
                    else if (!typedCompound.LambdaKwds.HasValue && !LambdaKwdsPropMatcher.Specified)
                    {
                        enum2 = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // Leaves the outer loop and ends the iterator, since a presence mismatch
                        // is the same for every sequence candidate.
                        break;
                    }

                    foreach (var r2 in enum2)
                    {
                        result = r2;
                        yield return result;
                    }
                }
            }
        }

        /// <summary>
        /// Writes `(PyLambdaStarEtcStarComma _: ((@`_.LambdaParamMaybeDefaults`
        /// :…)&amp;(@`_.LambdaKwds` :…)))`.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("PyLambdaStarEtcStarComma _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.LambdaParamMaybeDefaults` :");
            LambdaParamMaybeDefaultsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.LambdaKwds` :");
            LambdaKwdsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
