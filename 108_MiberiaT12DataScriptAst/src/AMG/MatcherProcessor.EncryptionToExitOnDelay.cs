/*
 * Each nested matcher tests whether an AST compound is one particular node type and, if it is,
 * checks that node's properties in turn against sub-matchers passed to its constructor. Match
 * gives a single answer: it starts from a success, folds in each property's result in declaration
 * order and stops at the first one that fails. MultiMatchCompound runs the same checks as a lazy
 * backtracking search, feeding every result of one property into the next property's matcher as
 * the current bindings, so it may yield several results or none. Optional properties use
 * OptionMatcher and two-way alternatives use ChoiceMatcher, whose Specified and Kind must agree
 * with the node before any sub-matcher runs. GenerateMatchinePattern writes a textual pattern
 * naming the type and each property followed by its sub-matcher's own pattern.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using global::System.IO;
    using System.Collections.Generic;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsEncryptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Tracing the appends gives "(TdsEncryption _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.OnOrOff` :O)))", where P, S and O are whatever the three property
            /// matchers append. The "&amp;" between clauses joins them into one conjunction.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The "_" written after the type name is the same name that each property clause
                // prefixes, as in `_.Point`.
                builder.Append("TdsEncryption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                // The sub-matcher appends into the same builder, so its pattern lands between the
                // clause's ":" and its closing ")".
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the ": (" after the type name and the "("
                // that opened the whole pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsEnvVariableCall by its single DollarStatement property. That property is a
        /// compound, so the sub-matcher's compound entry points are used rather than the atom ones.
        /// </summary>
        public class TdsEnvVariableCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for DollarStatement. It is a plain IMatcher rather than an
            /// OptionMatcher, so there is no absent case to reconcile.
            /// </summary>
            private IMatcher DollarStatementPropMatcher;
            /// <summary>
            /// Stores the sub-matcher as given. No null check is made here, so a null argument
            /// surfaces only as a NullReferenceException when a match or pattern method
            /// dereferences it.
            /// </summary>
            public TdsEnvVariableCallMatcher(IMatcher DollarStatementPropMatcher)
            {
                this.DollarStatementPropMatcher = DollarStatementPropMatcher;
            }

            /// <summary>
            /// Any other node type gives MatchResult.Fail, and so does null, because `is` is false
            /// for a null reference.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsEnvVariableCall)
                {
                    TdsEnvVariableCall concreteCompound = ((TdsEnvVariableCall)(compound));
                    // Seeds the result with a success so that each property result can be folded
                    // in with Combine.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // DollarStatement is handed to MatchCompound directly, with no cast, because
                    // it is matched as a compound.
                    propResult = this.DollarStatementPropMatcher.MatchCompound(concreteCompound.DollarStatement);
                    // On failure the property's own failed result is returned rather than
                    // MatchResult.Fail, so the caller receives that exact object.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy iterator: nothing runs until the caller enumerates it. A node of another type
            /// yields an empty sequence rather than a failed result, so callers must test for no
            /// elements, not for Success.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // aux carries the incoming bindings into the property matcher, and each yielded
                // alternative replaces it.
                IMatchResult aux = currBs;
                if (compound is TdsEnvVariableCall)
                {
                    TdsEnvVariableCall concreteCompound = ((TdsEnvVariableCall)(compound));
                    // Every alternative the DollarStatement matcher finds under currBs and ctxt is
                    // passed on as a full match of this node. The number of results yielded
                    // therefore equals the number the sub-matcher yields.
                    foreach (IMatchResult i0 in this.DollarStatementPropMatcher.MultiMatchCompound(concreteCompound.DollarStatement, aux, ctxt))
                    {
                        aux = i0;
                        yield return aux;
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsEnvVariableCall _: ((@`_.DollarStatement` :D)))", where D is the
            /// sub-matcher's own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsEnvVariableCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DollarStatement` :");
                this.DollarStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Same single-property shape as the env-variable matcher, applied to TdsErroNoParameters
        /// and its ErrNos compound.
        /// </summary>
        public class TdsErroNoParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher for ErrNos. It is set only by the constructor.
            /// </summary>
            private IMatcher ErrNosPropMatcher;
            public TdsErroNoParametersMatcher(IMatcher ErrNosPropMatcher)
            {
                this.ErrNosPropMatcher = ErrNosPropMatcher;
            }

            /// <summary>
            /// Fails for another type or for null. Otherwise it returns the seed combined with the
            /// ErrNos match, or the failed ErrNos result itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsErroNoParameters)
                {
                    TdsErroNoParameters concreteCompound = ((TdsErroNoParameters)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // ErrNos is matched as a compound, so MatchCompound is used.
                    propResult = this.ErrNosPropMatcher.MatchCompound(concreteCompound.ErrNos);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each ErrNos alternative found under currBs. It yields nothing
            /// when the type differs or when ErrNos has no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is TdsErroNoParameters)
                {
                    TdsErroNoParameters concreteCompound = ((TdsErroNoParameters)(compound));
                    // The loop variable becomes both the new bindings and the yielded result,
                    // because ErrNos is this node's only property.
                    foreach (IMatchResult i0 in this.ErrNosPropMatcher.MultiMatchCompound(concreteCompound.ErrNos, aux, ctxt))
                    {
                        aux = i0;
                        yield return aux;
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsErroNoParameters _: ((@`_.ErrNos` :E)))", where E comes from the ErrNos
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsErroNoParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ErrNos` :");
                this.ErrNosPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsErrorLevel on two optional properties, Point and Set, and on one Parameters
        /// choice that holds either an atom or a compound.
        /// </summary>
        public class TdsErrorLevelMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For an OptionMatcher, Specified says whether the pattern expects the property to be
            /// present. In this class its Matcher runs only when both the pattern and the node have
            /// a value.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            /// <summary>
            /// Kind on this ChoiceMatcher must equal the node's Parameters.Kind. In the code below,
            /// 1 selects the atom alternative (Value1) and 2 the compound one (Value2).
            /// </summary>
            private ChoiceMatcher ParametersPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers without validation. The order of the arguments fixes
            /// which field matches which property.
            /// </summary>
            public TdsErrorLevelMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, ChoiceMatcher ParametersPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsErrorLevel)
                {
                    TdsErrorLevel concreteCompound = ((TdsErrorLevel)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // Presence must agree before any value is compared. If both the node value and
                    // Specified are present, the sub-matcher runs; if both are absent, the
                    // property counts as a success; if only one is present, the match fails. For
                    // example, a node with no Point matched by a matcher whose Specified is true
                    // fails here.
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        // Point.Value is cast to Atom for MatchAtom, while MultiMatchCompound
                        // passes the same value without a cast.
                        propResult = this.PointPropMatcher.Matcher.MatchAtom(((Atom)(concreteCompound.Point.Value)));
                    }
                    else
                    {
                        // Reached when presence disagrees or both are absent; only the both-absent
                        // case continues.
                        if ((!(concreteCompound.Point.HasValue)
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // An absent property that the pattern also leaves out contributes a
                            // plain success, so it adds nothing beyond the seed.
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    // Stops at the first property that fails, so Set and Parameters are not
                    // examined when Point fails.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Applies the same presence rule to Set. Set.Value goes to MatchAtom without a
                    // cast.
                    if (((concreteCompound.Set.HasValue)
                                && this.SetPropMatcher.Specified))
                    {
                        propResult = this.SetPropMatcher.Matcher.MatchAtom(concreteCompound.Set.Value);
                    }
                    else
                    {
                        if ((!(concreteCompound.Set.HasValue)
                                    && (this.SetPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // A Kind mismatch fails before any sub-matcher runs. For example, a node
                    // holding a compound (Kind 2) against a matcher built with Kind 1 fails here.
                    if ((concreteCompound.Parameters.Kind == this.ParametersPropMatcher.Kind))
                    {
                        if ((concreteCompound.Parameters.Kind == 1))
                        {
                            // Kind 1 carries an atom in Value1, matched with MatchAtom.
                            propResult = this.ParametersPropMatcher.Matcher.MatchAtom(concreteCompound.Parameters.Value1);
                        }
                        else
                        {
                            // If both sides share a Kind that is neither 1 nor 2, the match also
                            // fails, so only these two kinds can ever succeed.
                            if ((concreteCompound.Parameters.Kind == 2))
                            {
                                // Kind 2 carries a compound in Value2, matched with MatchCompound.
                                propResult = this.ParametersPropMatcher.Matcher.MatchCompound(concreteCompound.Parameters.Value2);
                            }
                            else
                            {
                                return MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    // Folds in the Parameters result. The return that follows is the only success
                    // exit of this method.
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Backtracking search over the three properties. Each Point alternative is fed as
            /// bindings to the Set matcher, and each Set alternative to the Parameters matcher. For
            /// example, with 2 Point results, 3 Set results for each, and one Parameters result for
            /// each of those, up to 6 results are yielded, depth first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is TdsErrorLevel)
                {
                    TdsErrorLevel concreteCompound = ((TdsErrorLevel)(compound));
                    IEnumerable<IMatchResult> propResults;
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        // The incoming bindings and context reach the Point matcher here, so later
                        // properties see what Point bound.
                        propResults = this.PointPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Point.Value, aux, ctxt);
                    }
                    else
                    {
                        // This condition is the negation of the both-absent test used in Match, so
                        // the three presence outcomes are the same. A mismatch yields nothing.
                        if (((concreteCompound.Point.HasValue)
                                    || (this.PointPropMatcher.Specified == true)))
                        {
                            // Ends the sequence before anything has been yielded, which callers
                            // see as no match.
                            yield break;
                        }
                        else
                        {
                            // When both sides are absent, the incoming bindings are passed on as
                            // the only Point alternative.
                            propResults = MatchResult.SingleElementSequence(aux);
                        }
                    }
                    foreach (IMatchResult i0 in propResults)
                    {
                        aux = i0;
                        IEnumerable<IMatchResult> propResults2;
                        // The Set test reads only the node and the matcher, never i0, so it has
                        // the same outcome on every pass. When it fails, yield break on the first
                        // pass ends the whole sequence.
                        if (((concreteCompound.Set.HasValue)
                                    && this.SetPropMatcher.Specified))
                        {
                            // Set is matched under the bindings produced by the current Point
                            // alternative, not under the original currBs.
                            propResults2 = this.SetPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Set.Value, aux, ctxt);
                        }
                        else
                        {
                            if ((!(concreteCompound.Set.HasValue)
                                        && (this.SetPropMatcher.Specified == false)))
                            {
                                propResults2 = MatchResult.SingleElementSequence(aux);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        foreach (IMatchResult i1 in propResults2)
                        {
                            aux = i1;
                            IEnumerable<IMatchResult> propResults3;
                            // Repeats Match's Kind rules. A mismatch or unknown kind ends the
                            // sequence through yield break, and because the test does not depend
                            // on i0 or i1, this happens before anything is yielded.
                            if ((concreteCompound.Parameters.Kind == this.ParametersPropMatcher.Kind))
                            {
                                if ((concreteCompound.Parameters.Kind == 1))
                                {
                                    // Atom alternative of the choice, matched under the current
                                    // Set alternative's bindings.
                                    propResults3 = this.ParametersPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Parameters.Value1, aux, ctxt);
                                }
                                else
                                {
                                    if ((concreteCompound.Parameters.Kind == 2))
                                    {
                                        // Compound alternative of the choice, matched with
                                        // MultiMatchCompound.
                                        propResults3 = this.ParametersPropMatcher.Matcher.MultiMatchCompound(concreteCompound.Parameters.Value2, aux, ctxt);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                            }
                            else
                            {
                                yield break;
                            }
                            // Each Parameters alternative is yielded as a complete match of the
                            // node. Reassigning aux here does not leak into later passes, because
                            // each loop sets aux from its own variable before passing it on.
                            foreach (IMatchResult md in propResults3)
                            {
                                aux = md;
                                yield return aux;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsErrorLevel _: ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.Parameters`
            /// :C)))". The option and choice matchers write their own sub-patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsErrorLevel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsErrorOnDBSWarning on three optional properties, Point, Set and OnOrOff, each
        /// under the presence rule described for TdsErrorLevel.
        /// </summary>
        public class TdsErrorOnDBSWarningMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private OptionMatcher OnOrOffPropMatcher;
            /// <summary>
            /// Stores the three OptionMatcher arguments in the order Point, Set, OnOrOff, which is
            /// the order both match methods check them.
            /// </summary>
            public TdsErrorOnDBSWarningMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsErrorOnDBSWarning)
                {
                    TdsErrorOnDBSWarning concreteCompound = ((TdsErrorOnDBSWarning)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // Point is compared first, and like TdsErrorLevel's Point its value is cast to
                    // Atom before MatchAtom.
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        propResult = this.PointPropMatcher.Matcher.MatchAtom(((Atom)(concreteCompound.Point.Value)));
                    }
                    else
                    {
                        if ((!(concreteCompound.Point.HasValue)
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Set is checked only after Point has succeeded, and its value goes to
                    // MatchAtom uncast.
                    if (((concreteCompound.Set.HasValue)
                                && this.SetPropMatcher.Specified))
                    {
                        propResult = this.SetPropMatcher.Matcher.MatchAtom(concreteCompound.Set.Value);
                    }
                    else
                    {
                        if ((!(concreteCompound.Set.HasValue)
                                    && (this.SetPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // OnOrOff is the last property checked. A node that has OnOrOff fails against
                    // a matcher whose Specified is false, even if Point and Set matched.
                    if (((concreteCompound.OnOrOff.HasValue)
                                && this.OnOrOffPropMatcher.Specified))
                    {
                        // The OnOrOff value is matched as an atom and then combined as the final
                        // property result.
                        propResult = this.OnOrOffPropMatcher.Matcher.MatchAtom(concreteCompound.OnOrOff.Value);
                    }
                    else
                    {
                        if ((!(concreteCompound.OnOrOff.HasValue)
                                    && (this.OnOrOffPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Three nested loops, one per optional property, each threading its alternatives into
            /// the next. A property that is absent on both sides contributes
            /// MatchResult.SingleElementSequence of the current bindings instead of calling its
            /// sub-matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is TdsErrorOnDBSWarning)
                {
                    TdsErrorOnDBSWarning concreteCompound = ((TdsErrorOnDBSWarning)(compound));
                    IEnumerable<IMatchResult> propResults;
                    // The same presence test as in Match decides whether the Point sub-matcher
                    // runs.
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        propResults = this.PointPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Point.Value, aux, ctxt);
                    }
                    else
                    {
                        // True when exactly one side has Point. Both-present was handled above, so
                        // this is a presence mismatch and the sequence ends.
                        if (((concreteCompound.Point.HasValue)
                                    || (this.PointPropMatcher.Specified == true)))
                        {
                            yield break;
                        }
                        else
                        {
                            propResults = MatchResult.SingleElementSequence(aux);
                        }
                    }
                    foreach (IMatchResult i0 in propResults)
                    {
                        aux = i0;
                        IEnumerable<IMatchResult> propResults2;
                        // Set alternatives are searched once for each Point alternative, using
                        // that alternative's bindings.
                        if (((concreteCompound.Set.HasValue)
                                    && this.SetPropMatcher.Specified))
                        {
                            propResults2 = this.SetPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Set.Value, aux, ctxt);
                        }
                        else
                        {
                            if ((!(concreteCompound.Set.HasValue)
                                        && (this.SetPropMatcher.Specified == false)))
                            {
                                propResults2 = MatchResult.SingleElementSequence(aux);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        foreach (IMatchResult i1 in propResults2)
                        {
                            aux = i1;
                            IEnumerable<IMatchResult> propResults3;
                            // The OnOrOff test likewise depends only on the node and the matcher,
                            // so a mismatch ends the sequence on the first pass.
                            if (((concreteCompound.OnOrOff.HasValue)
                                        && this.OnOrOffPropMatcher.Specified))
                            {
                                propResults3 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(concreteCompound.OnOrOff.Value, aux, ctxt);
                            }
                            else
                            {
                                if ((!(concreteCompound.OnOrOff.HasValue)
                                            && (this.OnOrOffPropMatcher.Specified == false)))
                                {
                                    propResults3 = MatchResult.SingleElementSequence(aux);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            // Every OnOrOff alternative reached through the chain is yielded as
                            // one complete match.
                            foreach (IMatchResult i2 in propResults3)
                            {
                                aux = i2;
                                yield return aux;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsErrorOnDBSWarning _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.OnOrOff` :O)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsErrorOnDBSWarning _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsErrorOut on three optional properties, Point, Set and ErrorOutParameter,
        /// under the same presence rule as the other optional-property matchers here.
        /// </summary>
        public class TdsErrorOutMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private OptionMatcher ErrorOutParameterPropMatcher;
            /// <summary>
            /// Stores the sub-matchers in the order Point, Set, ErrorOutParameter, which is the
            /// order in which they are checked.
            /// </summary>
            public TdsErrorOutMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher ErrorOutParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.ErrorOutParameterPropMatcher = ErrorOutParameterPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsErrorOut)
                {
                    TdsErrorOut concreteCompound = ((TdsErrorOut)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        // Here Point goes to MatchAtom without a cast, whereas ErrorOutParameter
                        // below is cast to Atom.
                        propResult = this.PointPropMatcher.Matcher.MatchAtom(concreteCompound.Point.Value);
                    }
                    else
                    {
                        if ((!(concreteCompound.Point.HasValue)
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Set follows the same rule: present on both sides means match, absent on both
                    // means success, anything else fails.
                    if (((concreteCompound.Set.HasValue)
                                && this.SetPropMatcher.Specified))
                    {
                        propResult = this.SetPropMatcher.Matcher.MatchAtom(concreteCompound.Set.Value);
                    }
                    else
                    {
                        if ((!(concreteCompound.Set.HasValue)
                                    && (this.SetPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // The third presence check, for ErrorOutParameter. A failure here discards the
                    // Point and Set results already combined.
                    if (((concreteCompound.ErrorOutParameter.HasValue)
                                && this.ErrorOutParameterPropMatcher.Specified))
                    {
                        // ErrorOutParameter.Value is cast to Atom before matching.
                        propResult = this.ErrorOutParameterPropMatcher.Matcher.MatchAtom(((Atom)(concreteCompound.ErrorOutParameter.Value)));
                    }
                    else
                    {
                        if ((!(concreteCompound.ErrorOutParameter.HasValue)
                                    && (this.ErrorOutParameterPropMatcher.Specified == false)))
                        {
                            propResult = new MatchResult(true);
                        }
                        else
                        {
                            return MatchResult.Fail;
                        }
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested search over Point, Set and ErrorOutParameter. Each level passes its bindings
            /// down, and only the innermost level yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is TdsErrorOut)
                {
                    TdsErrorOut concreteCompound = ((TdsErrorOut)(compound));
                    IEnumerable<IMatchResult> propResults;
                    // Runs the Point sub-matcher only when both the node and the matcher have
                    // Point.
                    if (((concreteCompound.Point.HasValue)
                                && this.PointPropMatcher.Specified))
                    {
                        propResults = this.PointPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Point.Value, aux, ctxt);
                    }
                    else
                    {
                        // A presence mismatch on Point ends the sequence at once.
                        if (((concreteCompound.Point.HasValue)
                                    || (this.PointPropMatcher.Specified == true)))
                        {
                            yield break;
                        }
                        else
                        {
                            propResults = MatchResult.SingleElementSequence(aux);
                        }
                    }
                    foreach (IMatchResult i0 in propResults)
                    {
                        aux = i0;
                        IEnumerable<IMatchResult> propResults2;
                        if (((concreteCompound.Set.HasValue)
                                    && this.SetPropMatcher.Specified))
                        {
                            propResults2 = this.SetPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Set.Value, aux, ctxt);
                        }
                        else
                        {
                            if ((!(concreteCompound.Set.HasValue)
                                        && (this.SetPropMatcher.Specified == false)))
                            {
                                propResults2 = MatchResult.SingleElementSequence(aux);
                            }
                            else
                            {
                                yield break;
                            }
                        }
                        foreach (IMatchResult i1 in propResults2)
                        {
                            aux = i1;
                            IEnumerable<IMatchResult> propResults3;
                            // The ErrorOutParameter value is passed to MultiMatchAtom without the
                            // cast that Match applies.
                            if (((concreteCompound.ErrorOutParameter.HasValue)
                                        && this.ErrorOutParameterPropMatcher.Specified))
                            {
                                propResults3 = this.ErrorOutParameterPropMatcher.Matcher.MultiMatchAtom(concreteCompound.ErrorOutParameter.Value, aux, ctxt);
                            }
                            else
                            {
                                if ((!(concreteCompound.ErrorOutParameter.HasValue)
                                            && (this.ErrorOutParameterPropMatcher.Specified == false)))
                                {
                                    propResults3 = MatchResult.SingleElementSequence(aux);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            // Yields one result for each full chain of alternatives through the
                            // three properties.
                            foreach (IMatchResult i2 in propResults3)
                            {
                                aux = i2;
                                yield return aux;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsErrorOut _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.ErrorOutParameter` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsErrorOut _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ErrorOutParameter` :");
                this.ErrorOutParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches TdsExecuteFile on two plain atom properties, LessThan and FileName. Both are
        /// required, so there are no presence or kind checks.
        /// </summary>
        public class TdsExecuteFileMatcher : BaseTypeMatcher
        {
            private IMatcher LessThanPropMatcher;
            private IMatcher FileNamePropMatcher;
            /// <summary>
            /// Stores both sub-matchers as given, with no null check.
            /// </summary>
            public TdsExecuteFileMatcher(IMatcher LessThanPropMatcher, IMatcher FileNamePropMatcher)
            {
                this.LessThanPropMatcher = LessThanPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdsExecuteFile)
                {
                    TdsExecuteFile concreteCompound = ((TdsExecuteFile)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propResult;
                    // LessThan is matched first, cast to Atom. If it fails, FileName is not
                    // examined and the LessThan failure is returned.
                    propResult = this.LessThanPropMatcher.MatchAtom(((Atom)(concreteCompound.LessThan)));
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // FileName is matched only after LessThan succeeds. Its result is folded in
                    // the same way.
                    propResult = this.FileNamePropMatcher.MatchAtom(((Atom)(concreteCompound.FileName)));
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    return result;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is TdsExecuteFile)
                {
                    TdsExecuteFile concreteCompound = ((TdsExecuteFile)(compound));
                    // For each LessThan alternative, FileName is matched under that alternative's
                    // bindings. For example, 2 LessThan results with 2 FileName results each yield
                    // 4 matches.
                    foreach (IMatchResult i0 in this.LessThanPropMatcher.MultiMatchAtom(concreteCompound.LessThan, aux, ctxt))
                    {
                        aux = i0;
                        // Here the atoms are passed without the Atom cast that Match applies.
                        foreach (IMatchResult i1 in this.FileNamePropMatcher.MultiMatchAtom(concreteCompound.FileName, aux, ctxt))
                        {
                            aux = i1;
                            yield return aux;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends "(TdsExecuteFile _: ((@`_.LessThan` :L)&amp;(@`_.FileName` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExecuteFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LessThan` :");
                this.LessThanPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileName` :");
                this.FileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsExitOnDelayMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds two OptionMatcher fields and one ChoiceMatcher, the same types as the
            /// TdsErrorLevel matcher, here for the Point, Set and ExitOnDelayParameter properties.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private ChoiceMatcher ExitOnDelayParameterPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers without checks, so null arguments are kept as given.
            /// </summary>
            public TdsExitOnDelayMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, ChoiceMatcher ExitOnDelayParameterPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.ExitOnDelayParameterPropMatcher = ExitOnDelayParameterPropMatcher;
            }
        }
    }
}
