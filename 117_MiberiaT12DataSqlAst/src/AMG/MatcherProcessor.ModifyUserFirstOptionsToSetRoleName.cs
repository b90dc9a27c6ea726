/*
 * Matchers for a group of syntax-tree node kinds covering modify-user options, NOT DEFAULT,
 * password, profile, query band and role settings, each nested in MatcherProcessor and built on
 * BaseTypeMatcher. A matcher receives its property sub-matchers through its constructor. Match
 * first tests the node's runtime type, then checks each property in declaration order, returning
 * the first failing result unchanged and otherwise folding the successes together with Combine.
 * MultiMatchCompound threads a binding result (currBs) through nested lazy enumerations, so every
 * combination the sub-matchers accept is yielded in turn. GenerateMatchinePattern writes a textual
 * pattern that wraps each property's sub-pattern in "(@`_.Prop` :...)" and joins properties with
 * "&". Optional properties go through an OptionMatcher whose Specified flag must agree with
 * whether the node's value is present.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    /// <summary>
    /// Represents a MiberiaT12Data source code processor.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        // Matcher for TdModifyUserFirstOptions
        public partial class TdModifyUserFirstOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a TdModifyUserFirstOptions;
            /// otherwise the outcome depends only on the ModifyUserFirstOptions sequence.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdModifyUserFirstOptions)
                {
                    var compound_ = ((TdModifyUserFirstOptions)@compound);
                    // A successful empty result is the starting value that each property's result
                    // is combined into; with a single property the final value is that property's
                    // result merged with this neutral success.
                    IMatchResult resultTemp = new MatchResult(true);
                    // The sequence matcher is asked to match from position 0, so the whole option
                    // list is checked from its first element.
                    var resultProp = ModifyUserFirstOptionsPropMatcher.Match(0, compound_.ModifyUserFirstOptions);
                    if (!resultProp.Success)
                    {
                        // The failing sub-result is passed back as-is rather than replaced by
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazy: nothing runs until the caller enumerates. currBs is the binding state built so
            /// far, and each yielded result extends it. A node of another type yields an empty
            /// sequence rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdModifyUserFirstOptions)
                {
                    var compound_ = ((TdModifyUserFirstOptions)@compound);
                    // Each binding the sequence matcher finds, starting at position 0 and from the
                    // current state, is passed straight on; if it finds none, nothing is yielded.
                    foreach (var bs in ModifyUserFirstOptionsPropMatcher.MultiMatch(0, compound_.ModifyUserFirstOptions, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// With a sub-pattern X, this writes "(TdModifyUserFirstOptions _:
            /// ((@`_.ModifyUserFirstOptions` :X)))"; the three closing appends balance the three
            /// opening ones.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdModifyUserFirstOptions _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.ModifyUserFirstOptions` :");
                ModifyUserFirstOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdModifyUserLastOptions
        public class TdModifyUserLastOptionsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set only by the constructor; every method below dereferences it, so it must be
            /// supplied when the matcher is built.
            /// </summary>
            private ISeqMatcher<TdOption> ModifyUserLastOptionsPropMatcher = null;

            public TdModifyUserLastOptionsMatcher(ISeqMatcher<TdOption> ModifyUserLastOptionsPropMatcher)
            {
                this.ModifyUserLastOptionsPropMatcher = ModifyUserLastOptionsPropMatcher;
            }

            /// <summary>
            /// Same pattern as the first-options matcher: type test, then a single sequence
            /// property matched from position 0, with the first failure returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdModifyUserLastOptions)
                {
                    var compound_ = ((TdModifyUserLastOptions)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    // Position 0 means the TdOption list is matched from its start.
                    var resultProp = ModifyUserLastOptionsPropMatcher.Match(0, compound_.ModifyUserLastOptions);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result for each way the sequence matcher can match ModifyUserLastOptions
            /// from currBs; a node of another type ends the sequence at once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdModifyUserLastOptions)
                {
                    var compound_ = ((TdModifyUserLastOptions)@compound);
                    foreach (var bs in ModifyUserLastOptionsPropMatcher.MultiMatch(0, compound_.ModifyUserLastOptions, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Produces "(TdModifyUserLastOptions _: ((@`_.ModifyUserLastOptions` :X)))", where X
            /// is written by the sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdModifyUserLastOptions _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.ModifyUserLastOptions` :");
                ModifyUserLastOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdNotDefault
        public class TdNotDefaultMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher carries both a Specified flag and the inner Matcher. The flag states
            /// whether the pattern expects Not to be present.
            /// </summary>
            private OptionMatcher NotPropMatcher = null;

            public TdNotDefaultMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }

            /// <summary>
            /// Not is optional on the node, so presence must agree with the pattern before any
            /// value is compared.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdNotDefault)
                {
                    var compound_ = ((TdNotDefault)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    IMatchResult resultProp;
                    // Three cases. Value present and pattern specified: the value is matched as an
                    // atom. Both absent: success with nothing bound. Presence differs: Fail.
                    // Example: a node with a Not value checked against an unspecified
                    // OptionMatcher gives Fail.
                    if (compound_.Not.HasValue && NotPropMatcher.Specified)
                    {
                        resultProp = NotPropMatcher.Matcher.MatchAtom(compound_.Not.Value);
                    }
                    else if (!compound_.Not.HasValue && !NotPropMatcher.Specified)
                    {
                        resultProp = new MatchResult(true);
                    }
                    else
                    {
                        resultProp = MatchResult.Fail;
                    }

                    // Only one property, so a success here is the whole match after combining with
                    // the neutral start.
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Follows the same presence rule as Match but yields bindings lazily. A mismatch in
            /// presence yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdNotDefault)
                {
                    var compound_ = ((TdNotDefault)@compound);

                    IEnumerable<IMatchResult> matches;
                    // Both present: each atom binding of Not.Value is produced from the current
                    // state.
                    if (compound_.Not.HasValue && NotPropMatcher.Specified)
                    {
                        matches = NotPropMatcher.Matcher.MultiMatchAtom(compound_.Not.Value, result, ctxt);
                    }
                    else
                    {
                        if (!compound_.Not.HasValue && !NotPropMatcher.Specified)
                        {
                            // Both absent: currBs passes through unchanged as exactly one result,
                            // so the caller still receives a single continuation.
                            matches = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // Presence differs, so the enumeration ends with no results, matching
                            // the Fail case of Match.
                            yield break;
                        }
                    }

                    foreach (var current in matches)
                    {
                        result = current;
                        yield return result;
                    }
                }
                yield break;
            }

            /// <summary>
            /// The Not sub-pattern comes from the OptionMatcher, which writes its own form for the
            /// specified and unspecified cases.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdNotDefault _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdPassword
        public class TdPasswordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Attributes is optional on TdPassword, hence an OptionMatcher. Expression is always
            /// matched through a plain IMatcher.
            /// </summary>
            private OptionMatcher AttributesPropMatcher = null;
            private IMatcher ExpressionPropMatcher = null;

            public TdPasswordMatcher(OptionMatcher AttributesPropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Two properties checked in order: optional Attributes first, then Expression.
            /// Expression is only tried once Attributes has succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdPassword)
                {
                    var compound_ = ((TdPassword)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    IMatchResult resultProp;
                    // Same presence rule as for Not: present and specified compares the value as
                    // an atom, both absent succeeds, and any other pairing fails.
                    if (compound_.Attributes.HasValue && AttributesPropMatcher.Specified)
                    {
                        resultProp = AttributesPropMatcher.Matcher.MatchAtom((Atom)compound_.Attributes.Value);
                    }
                    else if (!compound_.Attributes.HasValue && !AttributesPropMatcher.Specified)
                    {
                        resultProp = new MatchResult(true);
                    }
                    else
                    {
                        resultProp = MatchResult.Fail;
                    }

                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }


                    // resultProp is reused for the second property. The Expression result is
                    // combined on top of the Attributes result, so bindings from both end up in
                    // resultTemp.
                    resultProp = ExpressionPropMatcher.MatchCompound(compound_.Expression);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }


                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nested enumeration: every Attributes binding is extended by every Expression match
            /// found from it. Example: 2 Attributes bindings, each with 3 Expression matches, give
            /// 6 yielded results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdPassword)
                {
                    var compound_ = ((TdPassword)@compound);

                    IEnumerable<IMatchResult> matches;
                    if (compound_.Attributes.HasValue && AttributesPropMatcher.Specified)
                    {
                        matches = AttributesPropMatcher.Matcher.MultiMatchAtom(compound_.Attributes.Value, result, ctxt);
                    }
                    else
                    {
                        if (!compound_.Attributes.HasValue && !AttributesPropMatcher.Specified)
                        {
                            // With no Attributes on either side, the outer loop runs once with
                            // currBs unchanged, so only Expression decides the results.
                            matches = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A presence mismatch stops the enumeration before Expression is
                            // looked at.
                            yield break;
                        }
                    }

                    foreach (var bs0 in matches)
                    {
                        // result is reset from bs0 on each outer pass, so every Expression search
                        // starts from that Attributes binding and not from a binding the inner
                        // loop left behind.
                        result = bs0;

                        foreach (var bs in ExpressionPropMatcher.MultiMatchCompound(compound_.Expression, result, ctxt))
                        {
                            result = bs;
                            yield return result;
                        }

                    }
                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdPassword _: ((@`_.Attributes` :A)&amp;(@`_.Expression` :E)))", with the
            /// property clauses in the same order as Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdPassword _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.Attributes` :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                // "&" separates the property clauses inside the type's outer parentheses.
                builder.Append($"&");
                builder.Append($"(");
                builder.Append($"@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdProfile
        public class TdProfileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the ProfileValue child, which is matched as a compound node.
            /// </summary>
            private IMatcher ProfileValuePropMatcher = null;

            public TdProfileMatcher(IMatcher ProfileValuePropMatcher)
            {
                this.ProfileValuePropMatcher = ProfileValuePropMatcher;
            }

            /// <summary>
            /// A type test followed by one compound property; a failing ProfileValue result is
            /// returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdProfile)
                {
                    var compound_ = ((TdProfile)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = ProfileValuePropMatcher.MatchCompound(compound_.ProfileValue);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each binding ProfileValuePropMatcher produces for ProfileValue from currBs; a
            /// node of another type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdProfile)
                {
                    var compound_ = ((TdProfile)@compound);
                    foreach (var bs in ProfileValuePropMatcher.MultiMatchCompound(compound_.ProfileValue, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdProfile _: ((@`_.ProfileValue` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdProfile _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.ProfileValue` :");
                ProfileValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdProfileIdent
        public class TdProfileIdentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Id child, matched as a compound node.
            /// </summary>
            private IMatcher IdPropMatcher = null;

            public TdProfileIdentMatcher(IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }

            /// <summary>
            /// Succeeds exactly when the node is a TdProfileIdent and its Id matches, combined onto
            /// the neutral success.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdProfileIdent)
                {
                    var compound_ = ((TdProfileIdent)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = IdPropMatcher.MatchCompound(compound_.Id);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields every Id binding reachable from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdProfileIdent)
                {
                    var compound_ = ((TdProfileIdent)@compound);
                    foreach (var bs in IdPropMatcher.MultiMatchCompound(compound_.Id, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdProfileIdent _: ((@`_.Id` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdProfileIdent _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdProfileNull
        public class TdProfileNullMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// No properties are checked, so no sub-matchers are needed.
            /// </summary>
            public TdProfileNullMatcher()
            {
            }

            /// <summary>
            /// The type test alone decides the outcome: a TdProfileNull always gives the neutral
            /// success with nothing bound.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdProfileNull)
                {
                    var compound_ = ((TdProfileNull)@compound);
                    IMatchResult resultTemp = new MatchResult(true);

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs unchanged exactly once for a TdProfileNull and nothing for any other
            /// node, so the binding passes through without being extended.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdProfileNull)
                {
                    var compound_ = ((TdProfileNull)@compound);
                    yield return result;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// With no properties, the pattern has no ": (...)" part and is just "(TdProfileNull
            /// _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdProfileNull _");
                builder.Append($")");
            }
        }
        // Matcher for TdQueryBand
        public class TdQueryBandMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// NameValuePairs is matched as an atom, not a compound. NotDefault is optional and
            /// goes through an OptionMatcher.
            /// </summary>
            private IMatcher NameValuePairsPropMatcher = null;
            private OptionMatcher NotDefaultPropMatcher = null;

            public TdQueryBandMatcher(IMatcher NameValuePairsPropMatcher, OptionMatcher NotDefaultPropMatcher)
            {
                this.NameValuePairsPropMatcher = NameValuePairsPropMatcher;
                this.NotDefaultPropMatcher = NotDefaultPropMatcher;
            }

            /// <summary>
            /// NameValuePairs is checked first, then the optional NotDefault; either failure is
            /// returned as soon as it occurs.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdQueryBand)
                {
                    var compound_ = ((TdQueryBand)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    // NameValuePairs is passed to MatchAtom, so it is compared as a single atom
                    // value.
                    var resultProp = NameValuePairsPropMatcher.MatchAtom(compound_.NameValuePairs);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }


                    // Unlike Not and Attributes, the present NotDefault value is matched as a
                    // compound node; the rest of the presence rule is the same.
                    if (compound_.NotDefault.HasValue && NotDefaultPropMatcher.Specified)
                    {
                        resultProp = NotDefaultPropMatcher.Matcher.MatchCompound(compound_.NotDefault.Value);
                    }
                    else if (!compound_.NotDefault.HasValue && !NotDefaultPropMatcher.Specified)
                    {
                        resultProp = new MatchResult(true);
                    }
                    else
                    {
                        resultProp = MatchResult.Fail;
                    }

                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Every NameValuePairs atom binding is extended by the NotDefault outcome, giving one
            /// result per surviving pair of bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdQueryBand)
                {
                    var compound_ = ((TdQueryBand)@compound);
                    foreach (var bs0 in NameValuePairsPropMatcher.MultiMatchAtom(compound_.NameValuePairs, result, ctxt))
                    {
                        result = bs0;

                        IEnumerable<IMatchResult> matches;
                        if (compound_.NotDefault.HasValue && NotDefaultPropMatcher.Specified)
                        {
                            // Both present: each compound binding of NotDefault.Value is produced
                            // from the current NameValuePairs binding.
                            matches = NotDefaultPropMatcher.Matcher.MultiMatchCompound(compound_.NotDefault.Value, result, ctxt);
                        }
                        else
                        {
                            if (!compound_.NotDefault.HasValue && !NotDefaultPropMatcher.Specified)
                            {
                                // Both absent: the NameValuePairs binding passes through as one
                                // result.
                                matches = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // The presence mismatch depends only on the node and the matcher,
                                // not on bs0, so it holds on the first pass before anything is
                                // yielded; leaving the outer loop therefore ends the sequence
                                // empty.
                                break;
                            }
                        }

                        foreach (var current in matches)
                        {
                            result = current;
                            yield return result;
                        }

                    }
                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdQueryBand _: ((@`_.NameValuePairs` :N)&amp;(@`_.NotDefault` :D)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdQueryBand _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.NameValuePairs` :");
                NameValuePairsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($"&");
                builder.Append($"(");
                builder.Append($"@`_.NotDefault` :");
                NotDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdRoleIdentValue
        public class TdRoleIdentValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Id child of TdRoleIdentValue, matched as a compound node.
            /// </summary>
            private IMatcher IdPropMatcher = null;

            public TdRoleIdentValueMatcher(IMatcher IdPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
            }

            /// <summary>
            /// A type test then the Id property; any Id failure is returned as-is.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdRoleIdentValue)
                {
                    var compound_ = ((TdRoleIdentValue)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = IdPropMatcher.MatchCompound(compound_.Id);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily yields the Id bindings found from currBs; a node of another type ends the
            /// sequence at once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdRoleIdentValue)
                {
                    var compound_ = ((TdRoleIdentValue)@compound);
                    foreach (var bs in IdPropMatcher.MultiMatchCompound(compound_.Id, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdRoleIdentValue _: ((@`_.Id` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdRoleIdentValue _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.Id` :");
                IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdSetRole
        public class TdSetRoleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the RoleOption child, which is matched as a compound node.
            /// </summary>
            private IMatcher RoleOptionPropMatcher = null;

            public TdSetRoleMatcher(IMatcher RoleOptionPropMatcher)
            {
                this.RoleOptionPropMatcher = RoleOptionPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a TdSetRole whose RoleOption the sub-matcher accepts.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdSetRole)
                {
                    var compound_ = ((TdSetRole)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = RoleOptionPropMatcher.MatchCompound(compound_.RoleOption);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each binding of RoleOption reachable from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdSetRole)
                {
                    var compound_ = ((TdSetRole)@compound);
                    foreach (var bs in RoleOptionPropMatcher.MultiMatchCompound(compound_.RoleOption, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdSetRole _: ((@`_.RoleOption` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdSetRole _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.RoleOption` :");
                RoleOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdSetRoleKeyword
        public class TdSetRoleKeywordMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Keyword is matched as an atom, so this sub-matcher receives atom values rather than
            /// nodes.
            /// </summary>
            private IMatcher KeywordPropMatcher = null;

            public TdSetRoleKeywordMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// A type test followed by an atom comparison of Keyword.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdSetRoleKeyword)
                {
                    var compound_ = ((TdSetRoleKeyword)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = KeywordPropMatcher.MatchAtom(compound_.Keyword);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Uses MultiMatchAtom, so Keyword's possible bindings come from atom matching starting
            /// at currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdSetRoleKeyword)
                {
                    var compound_ = ((TdSetRoleKeyword)@compound);
                    foreach (var bs in KeywordPropMatcher.MultiMatchAtom(compound_.Keyword, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }

            /// <summary>
            /// Writes "(TdSetRoleKeyword _: ((@`_.Keyword` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append($"(");
                builder.Append($"TdSetRoleKeyword _");
                builder.Append($": (");
                builder.Append($"(");
                builder.Append($"@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append($")");
                builder.Append($")");
                builder.Append($")");
            }
        }
        // Matcher for TdSetRoleName
        public partial class TdSetRoleNameMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Name child, matched as a compound node.
            /// </summary>
            private IMatcher NamePropMatcher = null;

            public TdSetRoleNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <summary>
            /// Returns the combined success only when the node is a TdSetRoleName and its Name
            /// matches; otherwise Fail, or the failing Name result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound @compound)
            {
                if (@compound is TdSetRoleName)
                {
                    var compound_ = ((TdSetRoleName)@compound);
                    IMatchResult resultTemp = new MatchResult(true);
                    var resultProp = NamePropMatcher.MatchCompound(compound_.Name);
                    if (!resultProp.Success)
                    {
                        return resultProp;
                    }
                    else
                    {
                        resultTemp = resultTemp.Combine(resultProp);
                    }

                    return resultTemp;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields each binding NamePropMatcher finds for Name, extended from currBs; a node of
            /// another type produces an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound @compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if (@compound is TdSetRoleName)
                {
                    var compound_ = ((TdSetRoleName)@compound);
                    foreach (var bs in NamePropMatcher.MultiMatchCompound(compound_.Name, result, ctxt))
                    {
                        result = bs;
                        yield return result;
                    }

                }
                yield break;
            }
        }
    }
}
