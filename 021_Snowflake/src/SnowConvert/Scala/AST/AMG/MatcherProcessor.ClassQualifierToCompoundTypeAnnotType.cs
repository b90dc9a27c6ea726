/*
 * Checks Scala syntax-tree nodes against structural patterns, with one matcher class per node
 * type, each holding a sub-matcher for every property of that node. Match gives one result: it
 * tests the node's runtime type, then each property in declaration order, returns the first
 * failing property result, and otherwise folds every property result into one through Combine.
 * MultiMatchCompound instead enumerates every possible binding. Its nested loops thread a binding
 * value (currBs_0) from one property matcher into the next, so each yielded result carries the
 * bindings of all earlier properties. An optional property is matched only when its presence on
 * the node agrees with whether the option matcher is Specified. GenerateMatchinePattern writes the
 * same structure out as pattern text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Scala.AST.AMG;
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SclClassQualifierMatcher : BaseTypeMatcher
        {
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming binding is copied into a local that each loop level overwrites, so
                // the next property matcher starts from the bindings made by the previous one.
                var currBs_0 = currBs;
                // A node of any other runtime type makes the method yield nothing, so the caller
                // sees an empty sequence rather than a failure result.
                if (compound is SclClassQualifier _n)
                {
                    // Id is matched as an atom, so MultiMatchAtom is used. Every binding it
                    // produces is passed straight to the caller, and if it produces none this
                    // matcher produces none either.
                    foreach (var currBs_1 in this.IdPropMatcher.MultiMatchAtom(_n.Id, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Produces "(SclClassQualifier _: ((@`_.Id` :" followed by the Id sub-pattern and
                // three closing parentheses. The three opening and three closing parentheses must
                // stay balanced if the text is changed.
                builder.Append("(");
                builder.Append("SclClassQualifier _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                this.IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclIds nodes, whose only property is the Ids list of SclIdent, through a
        /// sequence matcher supplied at construction.
        /// </summary>
        public class SclIdsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This is a sequence matcher and not a single-element matcher, so it is applied to the
            /// whole Ids list at once.
            /// </summary>
            private ISeqMatcher<SclIdent> IdsPropMatcher;
            public SclIdsMatcher(ISeqMatcher<SclIdent> IdsPropMatcher)
            {
                this.IdsPropMatcher = IdsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclIds _n)
                {
                    // The running result starts as a success so that Combine has something to fold
                    // into. With no failing property, the method returns this value combined with
                    // the Ids result.
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // The whole Ids list is handed to the sequence matcher with 0 as its first
                    // argument, which is the same value every sequence property in these matchers
                    // receives.
                    propertyResult = IdsPropMatcher.Match(0, _n.Ids);
                    if (!propertyResult.Success)
                    {
                        // The property's own failure result is returned, not MatchResult.Fail, so
                        // whatever the sequence matcher reports reaches the caller unchanged.
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    // A node of a different type fails outright, and no property matcher is
                    // consulted.
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclIds _n)
                {
                    // Each binding the sequence matcher finds for Ids is yielded in turn. Because
                    // the sequence matcher may find several ways to match a list, one node can
                    // produce several results here.
                    foreach (var currBs_1 in this.IdsPropMatcher.MultiMatch(0, _n.Ids, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // For a sub-pattern P this writes "(SclIds _: ((@`_.Ids` :P)))". The "@`_.Ids`"
                // label names the property that the sub-pattern applies to.
                builder.Append("(");
                builder.Append("SclIds _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ids` :");
                this.IdsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Has the same shape as the SclIds matcher but accepts only SclQualId nodes, so the
        /// runtime type test alone separates the two even when their Ids lists would match the same
        /// way.
        /// </summary>
        public class SclQualIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the whole Ids list of SclIdent on the node.
            /// </summary>
            private ISeqMatcher<SclIdent> IdsPropMatcher;
            public SclQualIdMatcher(ISeqMatcher<SclIdent> IdsPropMatcher)
            {
                this.IdsPropMatcher = IdsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclQualId _n)
                {
                    // Starts from a success so that a successful Ids result is combined into it
                    // rather than returned alone.
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // Matches the full Ids list with 0 as the first argument, the same as the
                    // other sequence properties.
                    propertyResult = IdsPropMatcher.Match(0, _n.Ids);
                    if (!propertyResult.Success)
                    {
                        // Stops at the Ids failure and returns it as is, because this node type
                        // has no later property to try.
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    // A node that is not SclQualId gives MatchResult.Fail, even if it is another
                    // identifier node such as SclIds.
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclQualId _n)
                {
                    // Yields one result per binding of Ids, each built on the binding the caller
                    // passed in.
                    foreach (var currBs_1 in this.IdsPropMatcher.MultiMatch(0, _n.Ids, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // Writes the same three-level parentheses as the other single-property matchers,
                // with SclQualId as the type name and Ids as the labelled property.
                builder.Append("SclQualId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ids` :");
                this.IdsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclStableId nodes by their Paths list of SclPath1 elements, using one sequence
        /// matcher.
        /// </summary>
        public class SclStableIdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher covering every SclPath1 element of the Paths property.
            /// </summary>
            private ISeqMatcher<SclPath1> PathsPropMatcher;
            public SclStableIdMatcher(ISeqMatcher<SclPath1> PathsPropMatcher)
            {
                this.PathsPropMatcher = PathsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                // The pattern variable _n is bound only when the type test succeeds, so the
                // property access below is reached only for real SclStableId nodes.
                if (compound is SclStableId _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // Paths is the only property, so the node matches exactly when this sequence
                    // match succeeds.
                    propertyResult = PathsPropMatcher.Match(0, _n.Paths);
                    if (!propertyResult.Success)
                    {
                        // Returns the Paths failure itself so that the caller sees the specific
                        // result.
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclStableId _n)
                {
                    // Passes the current binding into the sequence matcher and yields every
                    // extended binding it returns.
                    foreach (var currBs_1 in this.PathsPropMatcher.MultiMatch(0, _n.Paths, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // For a sub-pattern P the text is "(SclStableId _: ((@`_.Paths` :P)))".
                builder.Append("SclStableId _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Paths` :");
                this.PathsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclClassParam nodes on six properties in a fixed order: Annotation, Modifier,
        /// ValOrVar, Id, ParamType and AssignExpr. Annotation and Modifier are sequences, ValOrVar
        /// and AssignExpr are optional, and Id and ParamType are required.
        /// </summary>
        public class SclClassParamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Annotation list of SclAnnotation.
            /// </summary>
            private ISeqMatcher<SclAnnotation> AnnotationPropMatcher;
            /// <summary>
            /// Sequence matcher for the Modifier list of SclModifier.
            /// </summary>
            private ISeqMatcher<SclModifier> ModifierPropMatcher;
            /// <summary>
            /// For an option matcher, Specified records whether the pattern expects a value. Its
            /// inner Matcher is used only when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher ValOrVarPropMatcher;
            /// <summary>
            /// Id is matched as an atom through MatchAtom and MultiMatchAtom.
            /// </summary>
            private IMatcher IdPropMatcher;
            /// <summary>
            /// ParamType is matched as a compound through MatchCompound and MultiMatchCompound.
            /// </summary>
            private IMatcher ParamTypePropMatcher;
            /// <summary>
            /// Option matcher for the optional AssignExpr compound.
            /// </summary>
            private OptionMatcher AssignExprPropMatcher;
            public SclClassParamMatcher(ISeqMatcher<SclAnnotation> AnnotationPropMatcher, ISeqMatcher<SclModifier> ModifierPropMatcher, OptionMatcher ValOrVarPropMatcher, IMatcher IdPropMatcher, IMatcher ParamTypePropMatcher, OptionMatcher AssignExprPropMatcher)
            {
                this.AnnotationPropMatcher = AnnotationPropMatcher;
                this.ModifierPropMatcher = ModifierPropMatcher;
                this.ValOrVarPropMatcher = ValOrVarPropMatcher;
                this.IdPropMatcher = IdPropMatcher;
                this.ParamTypePropMatcher = ParamTypePropMatcher;
                this.AssignExprPropMatcher = AssignExprPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclClassParam _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // Properties are checked in declaration order, and the first failure returns
                    // at once, so later properties are never examined after a failed earlier one.
                    propertyResult = AnnotationPropMatcher.Match(0, _n.Annotation);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    propertyResult = ModifierPropMatcher.Match(0, _n.Modifier);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // There are four cases. When both the node and the pattern have a value, the
                    // inner matcher decides. When both lack one, the result is a success. When
                    // only one side has a value, the result is a failure. For example, a parameter
                    // with no ValOrVar checked against a pattern that specifies one fails here.
                    if (_n.ValOrVar.HasValue && this.ValOrVarPropMatcher.Specified)
                    {
                        // ValOrVar holds an atom, so MatchAtom is used on the unwrapped Value.
                        propertyResult = ValOrVarPropMatcher.Matcher.MatchAtom(_n.ValOrVar.Value);
                    }
                    else if (_n.ValOrVar.HasValue == false && this.ValOrVarPropMatcher.Specified == false)
                    {
                        // The absence of a value on both sides counts as a match and contributes
                        // an empty success to Combine.
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // Id is required and not optional, so there is no presence check before it is
                    // matched.
                    propertyResult = IdPropMatcher.MatchAtom(_n.Id);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // ParamType is a nested node, so its matcher recurses through MatchCompound.
                    propertyResult = ParamTypePropMatcher.MatchCompound(_n.ParamType);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // Applies the same four-case presence rule as ValOrVar, but AssignExpr holds a
                    // compound, so MatchCompound is used.
                    if (_n.AssignExpr.HasValue && this.AssignExprPropMatcher.Specified)
                    {
                        propertyResult = AssignExprPropMatcher.Matcher.MatchCompound(_n.AssignExpr.Value);
                    }
                    else if (_n.AssignExpr.HasValue == false && this.AssignExprPropMatcher.Specified == false)
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    // When the method gets this far, all six property results have been folded
                    // into the running result, and that combined result is returned.
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The loops nest in property order, so results form a cross product. For example,
                // if Annotation yields 2 bindings and Modifier yields 3 for each of them, up to 6
                // bindings reach the ValOrVar stage.
                var currBs_0 = currBs;
                if (compound is SclClassParam _n)
                {
                    // Each foreach evaluates its source once, using the binding held at that
                    // moment, so overwriting currBs_0 inside the body does not change what the
                    // running matcher was given.
                    foreach (var currBs_1 in this.AnnotationPropMatcher.MultiMatch(0, _n.Annotation, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        foreach (var currBs_2 in this.ModifierPropMatcher.MultiMatch(0, _n.Modifier, currBs_0, ctxt))
                        {
                            currBs_0 = currBs_2;
                            IEnumerable<IMatchResult> enumResult;
                            // The presence test does not depend on the binding, so it takes the
                            // same branch on every pass of the enclosing loops.
                            if (_n.ValOrVar.HasValue && this.ValOrVarPropMatcher.Specified)
                            {
                                enumResult = ValOrVarPropMatcher.Matcher.MultiMatchAtom(_n.ValOrVar.Value, currBs_0, ctxt);
                            }
                            else if (_n.ValOrVar.HasValue == false && this.ValOrVarPropMatcher.Specified == false)
                            {
                                // Wraps the current binding unchanged as a one-element sequence,
                                // so the loop below runs exactly once when ValOrVar is absent on
                                // both sides.
                                enumResult = MatchResult.SingleElementSequence(currBs_0);
                            }
                            else
                            {
                                // This ends the whole enumeration and not just the current pass.
                                // The test runs before anything is yielded and gives the same
                                // answer each time, so a presence mismatch leaves the sequence
                                // empty.
                                yield break;
                            }
                            foreach (var currBs_3 in enumResult)
                            {
                                currBs_0 = currBs_3;
                                // Each ValOrVar binding is extended by every binding that Id can
                                // produce.
                                foreach (var currBs_4 in this.IdPropMatcher.MultiMatchAtom(_n.Id, currBs_0, ctxt))
                                {
                                    currBs_0 = currBs_4;
                                    // ParamType bindings build on the bindings already made by
                                    // Annotation, Modifier, ValOrVar and Id.
                                    foreach (var currBs_5 in this.ParamTypePropMatcher.MultiMatchCompound(_n.ParamType, currBs_0, ctxt))
                                    {
                                        currBs_0 = currBs_5;
                                        IEnumerable<IMatchResult> enumResult_0;
                                        if (_n.AssignExpr.HasValue && this.AssignExprPropMatcher.Specified)
                                        {
                                            enumResult_0 = AssignExprPropMatcher.Matcher.MultiMatchCompound(_n.AssignExpr.Value, currBs_0, ctxt);
                                        }
                                        else if (_n.AssignExpr.HasValue == false && this.AssignExprPropMatcher.Specified == false)
                                        {
                                            // A missing AssignExpr on both sides passes the
                                            // binding through unchanged, as ValOrVar does above.
                                            enumResult_0 = MatchResult.SingleElementSequence(currBs_0);
                                        }
                                        else
                                        {
                                            // Like the ValOrVar mismatch, this exits the iterator
                                            // entirely, and because it happens on the first
                                            // ParamType binding, no result has been yielded by
                                            // then.
                                            yield break;
                                        }
                                        foreach (var currBs_6 in enumResult_0)
                                        {
                                            currBs_0 = currBs_6;
                                            // Each binding yielded here has passed all six
                                            // properties and is a complete match of this node.
                                            yield return currBs_0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The property groups are joined with "&" in the same order as the matching code,
                // so the text reads "(SclClassParam _: ((@`_.Annotation` :A)&(@`_.Modifier`
                // :M)&...&(@`_.AssignExpr` :E)))".
                builder.Append("(");
                builder.Append("SclClassParam _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Annotation` :");
                this.AnnotationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Modifier` :");
                this.ModifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValOrVar` :");
                // The option matcher writes its own text, which covers both the case where it
                // expects a value and the case where it does not.
                this.ValOrVarPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Id` :");
                this.IdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParamType` :");
                this.ParamTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssignExpr` :");
                this.AssignExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclClassParamClause nodes, whose only property, ClassParams, is optional.
        /// </summary>
        public class SclClassParamClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// When Specified is false, this matcher accepts only clauses that have no ClassParams
            /// value.
            /// </summary>
            private OptionMatcher ClassParamsPropMatcher;
            public SclClassParamClauseMatcher(OptionMatcher ClassParamsPropMatcher)
            {
                this.ClassParamsPropMatcher = ClassParamsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclClassParamClause _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // A clause with ClassParams checked against a pattern that leaves them
                    // unspecified fails, and so does the reverse. Only matching presence reaches a
                    // success or the inner matcher.
                    if (_n.ClassParams.HasValue && this.ClassParamsPropMatcher.Specified)
                    {
                        // ClassParams holds a compound, so the inner matcher is called through
                        // MatchCompound on the unwrapped value.
                        propertyResult = ClassParamsPropMatcher.Matcher.MatchCompound(_n.ClassParams.Value);
                    }
                    else if (_n.ClassParams.HasValue == false && this.ClassParamsPropMatcher.Specified == false)
                    {
                        // When neither side has ClassParams, the clause matches with no bindings
                        // added.
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    // Because this is the only property, the combined result is the clause's
                    // result.
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclClassParamClause _n)
                {
                    IEnumerable<IMatchResult> enumResult;
                    // Decides between the inner matcher, a pass-through and no result, following
                    // the same presence rule as Match.
                    if (_n.ClassParams.HasValue && this.ClassParamsPropMatcher.Specified)
                    {
                        enumResult = ClassParamsPropMatcher.Matcher.MultiMatchCompound(_n.ClassParams.Value, currBs_0, ctxt);
                    }
                    else if (_n.ClassParams.HasValue == false && this.ClassParamsPropMatcher.Specified == false)
                    {
                        // A one-element sequence lets the loop below yield the caller's binding
                        // unchanged when ClassParams is absent on both sides.
                        enumResult = MatchResult.SingleElementSequence(currBs_0);
                    }
                    else
                    {
                        // A presence mismatch ends the enumeration before anything is yielded.
                        yield break;
                    }
                    // Each binding produced for ClassParams is yielded as a full match of the
                    // clause.
                    foreach (var currBs_1 in enumResult)
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // Writes the type name SclClassParamClause with ClassParams as the single labelled
                // property.
                builder.Append("SclClassParamClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassParams` :");
                this.ClassParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclClassParamClauses nodes on a list of SclClassParamClause followed by an
        /// optional ImplicitClassParams value.
        /// </summary>
        public class SclClassParamClausesMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclClassParamClause> ClassParamClausePropMatcher;
            /// <summary>
            /// Option matcher whose Specified flag must agree with whether the node carries
            /// ImplicitClassParams.
            /// </summary>
            private OptionMatcher ImplicitClassParamsPropMatcher;
            public SclClassParamClausesMatcher(ISeqMatcher<SclClassParamClause> ClassParamClausePropMatcher, OptionMatcher ImplicitClassParamsPropMatcher)
            {
                this.ClassParamClausePropMatcher = ClassParamClausePropMatcher;
                this.ImplicitClassParamsPropMatcher = ImplicitClassParamsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclClassParamClauses _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // The clause list is checked first, so an optional mismatch on
                    // ImplicitClassParams is examined only after the list has matched.
                    propertyResult = ClassParamClausePropMatcher.Match(0, _n.ClassParamClause);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // The four-case presence rule is applied to ImplicitClassParams after the
                    // clause list succeeds.
                    if (_n.ImplicitClassParams.HasValue && this.ImplicitClassParamsPropMatcher.Specified)
                    {
                        // ImplicitClassParams holds a compound and is matched through
                        // MatchCompound.
                        propertyResult = ImplicitClassParamsPropMatcher.Matcher.MatchCompound(_n.ImplicitClassParams.Value);
                    }
                    else if (_n.ImplicitClassParams.HasValue == false && this.ImplicitClassParamsPropMatcher.Specified == false)
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclClassParamClauses _n)
                {
                    // For every binding the clause list produces, the ImplicitClassParams stage is
                    // run on top of it.
                    foreach (var currBs_1 in this.ClassParamClausePropMatcher.MultiMatch(0, _n.ClassParamClause, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        IEnumerable<IMatchResult> enumResult;
                        if (_n.ImplicitClassParams.HasValue && this.ImplicitClassParamsPropMatcher.Specified)
                        {
                            enumResult = ImplicitClassParamsPropMatcher.Matcher.MultiMatchCompound(_n.ImplicitClassParams.Value, currBs_0, ctxt);
                        }
                        else if (_n.ImplicitClassParams.HasValue == false && this.ImplicitClassParamsPropMatcher.Specified == false)
                        {
                            // When ImplicitClassParams is absent on both sides, the clause-list
                            // binding is yielded as is.
                            enumResult = MatchResult.SingleElementSequence(currBs_0);
                        }
                        else
                        {
                            // The break leaves the outer loop, and no code follows it, so the
                            // enumeration ends, with the same effect as a yield break.
                            break;
                        }
                        // Each binding yielded here covers both the clause list and
                        // ImplicitClassParams.
                        foreach (var currBs_2 in enumResult)
                        {
                            currBs_0 = currBs_2;
                            yield return currBs_0;
                        }
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // Joins the ClassParamClause group and the ImplicitClassParams group with "&"
                // inside the SclClassParamClauses pattern.
                builder.Append("SclClassParamClauses _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassParamClause` :");
                this.ClassParamClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ImplicitClassParams` :");
                this.ImplicitClassParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclClassParams nodes on the ClassParamSeq list of SclClassParam, followed by an
        /// optional NewLine value.
        /// </summary>
        public class SclClassParamsMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<SclClassParam> ClassParamSeqPropMatcher;
            /// <summary>
            /// Option matcher for NewLine. Its inner matcher works on atoms, as the calls to
            /// MatchAtom and MultiMatchAtom show.
            /// </summary>
            private OptionMatcher NewLinePropMatcher;
            public SclClassParamsMatcher(ISeqMatcher<SclClassParam> ClassParamSeqPropMatcher, OptionMatcher NewLinePropMatcher)
            {
                this.ClassParamSeqPropMatcher = ClassParamSeqPropMatcher;
                this.NewLinePropMatcher = NewLinePropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclClassParams _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // The parameter list is checked before NewLine, and a failure here returns
                    // before NewLine is looked at.
                    propertyResult = ClassParamSeqPropMatcher.Match(0, _n.ClassParamSeq);
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                    // NewLine follows the four-case presence rule, so a pattern without NewLine
                    // rejects a node that has one.
                    if (_n.NewLine.HasValue && this.NewLinePropMatcher.Specified)
                    {
                        // NewLine holds an atom, so MatchAtom is used on the unwrapped Value.
                        propertyResult = NewLinePropMatcher.Matcher.MatchAtom(_n.NewLine.Value);
                    }
                    else if (_n.NewLine.HasValue == false && this.NewLinePropMatcher.Specified == false)
                    {
                        propertyResult = new MatchResult(true);
                    }
                    else
                    {
                        propertyResult = MatchResult.Fail;
                    }
                    if (!propertyResult.Success)
                    {
                        return propertyResult;
                    }
                    // Both property results are folded into the running result, and that result is
                    // returned for a full match.
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclClassParams _n)
                {
                    // Every binding of the parameter list is extended by the NewLine stage before
                    // it is yielded.
                    foreach (var currBs_1 in this.ClassParamSeqPropMatcher.MultiMatch(0, _n.ClassParamSeq, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        IEnumerable<IMatchResult> enumResult;
                        if (_n.NewLine.HasValue && this.NewLinePropMatcher.Specified)
                        {
                            enumResult = NewLinePropMatcher.Matcher.MultiMatchAtom(_n.NewLine.Value, currBs_0, ctxt);
                        }
                        else if (_n.NewLine.HasValue == false && this.NewLinePropMatcher.Specified == false)
                        {
                            // When NewLine is absent on both sides, the list binding is passed
                            // through as the single result of this stage.
                            enumResult = MatchResult.SingleElementSequence(currBs_0);
                        }
                        else
                        {
                            // The break ends the outer loop and the method, so a NewLine presence
                            // mismatch produces no results.
                            break;
                        }
                        foreach (var currBs_2 in enumResult)
                        {
                            currBs_0 = currBs_2;
                            yield return currBs_0;
                        }
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // Writes ClassParamSeq and NewLine as two "&"-joined groups, in the order used for
                // matching.
                builder.Append("SclClassParams _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassParamSeq` :");
                this.ClassParamSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NewLine` :");
                this.NewLinePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SclImplicitClassParams nodes on one required compound property, ClassParams.
        /// </summary>
        public class SclImplicitClassParamsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This is a plain IMatcher and not an OptionMatcher, so ClassParams is always matched,
            /// with no presence check.
            /// </summary>
            private IMatcher ClassParamsPropMatcher;
            public SclImplicitClassParamsMatcher(IMatcher ClassParamsPropMatcher)
            {
                this.ClassParamsPropMatcher = ClassParamsPropMatcher;
            }
            /// <inheritdoc/>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currentMatchResult;
                if (compound is SclImplicitClassParams _n)
                {
                    currentMatchResult = new MatchResult(true);
                    IMatchResult propertyResult;
                    // The wrapped ClassParams node is matched through MatchCompound, and the node
                    // matches exactly when it does.
                    propertyResult = ClassParamsPropMatcher.MatchCompound(_n.ClassParams);
                    if (!propertyResult.Success)
                    {
                        // Returns the ClassParams failure unchanged, because there is no other
                        // property to check.
                        return propertyResult;
                    }
                    currentMatchResult = currentMatchResult.Combine(propertyResult);
                }
                else
                {
                    currentMatchResult = MatchResult.Fail;
                }
                return currentMatchResult;
            }
            /// <inheritdoc/>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs_0 = currBs;
                if (compound is SclImplicitClassParams _n)
                {
                    // Yields every binding produced for the nested ClassParams node, starting from
                    // the caller's binding.
                    foreach (var currBs_1 in this.ClassParamsPropMatcher.MultiMatchCompound(_n.ClassParams, currBs_0, ctxt))
                    {
                        currBs_0 = currBs_1;
                        yield return currBs_0;
                    }
                }
            }
            /// <inheritdoc/>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // For a sub-pattern P the text is "(SclImplicitClassParams _: ((@`_.ClassParams`
                // :P)))".
                builder.Append("SclImplicitClassParams _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ClassParams` :");
                this.ClassParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SclCompoundTypeAnnotTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the AnnotTypes list of SclAnnotType.
            /// </summary>
            private ISeqMatcher<SclAnnotType> AnnotTypesPropMatcher;
            /// <summary>
            /// Option matcher for Refinement. Its Specified flag decides whether the pattern
            /// expects a Refinement value.
            /// </summary>
            private OptionMatcher RefinementPropMatcher;
        }
    }
}
