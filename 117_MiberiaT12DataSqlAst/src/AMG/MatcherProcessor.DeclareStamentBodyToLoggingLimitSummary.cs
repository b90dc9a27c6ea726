/*
 * Type-specific matchers test syntax tree nodes of five declaration and logging-limit shapes
 * against one sub-matcher per property. Each class offers three entry points over the same
 * property list. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily enumerates every binding state reached by passing the incoming state
 * through each property's matcher in turn. GenerateMatchinePattern writes a text pattern with one
 * clause per property, joined by '&'. Optional properties are wrapped in OptionMatcher, whose
 * Specified flag must agree with whether the node has a value, and property order is the same in
 * all three methods.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Linq;
using System.Collections;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a TdDeclareStamentBody node whose Body satisfies the single sub-matcher; a node
        /// of any other type fails.
        /// </summary>
        public class TdDeclareStamentBodyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required sub-matcher applied to Body as a compound; it is the only property this
            /// matcher inspects.
            /// </summary>
            IMatcher BodyPropMatcher;

            /// <summary>
            /// Stores the sub-matcher as given without checking it, so a null argument only shows
            /// up when a match method calls into it.
            /// </summary>
            public TdDeclareStamentBodyMatcher(IMatcher BodyPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // The is test accepts the exact type and any subtype; anything else falls through
                // to MatchResult.Fail.
                if (compound is TdDeclareStamentBody)
                {
                    TdDeclareStamentBody concreteCompound = (TdDeclareStamentBody)compound;
                    // Starts from a successful empty result so that Combine can fold in each
                    // property's result in turn.
                    IMatchResult result = new MatchResult(true);

                    {
                        IMatchResult prop = BodyPropMatcher.MatchCompound(concreteCompound.Body);
                        // The sub-matcher's own failure result is returned unchanged rather than
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Unlike Match, this passes a binding state along: currBs goes to the Body matcher and
            /// each state it yields is passed straight on. If the Body matcher yields two states,
            /// this yields the same two in order; if it yields none, so does this, and a node of
            /// another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is TdDeclareStamentBody)
                {
                    TdDeclareStamentBody concreteCompound = (TdDeclareStamentBody)compound;

                    foreach (var prop in BodyPropMatcher.MultiMatchCompound(concreteCompound.Body, lastBs, ctxt))
                    {
                        lastBs = prop;
                        yield return lastBs;
                    }
                }
                else
                    yield break;
            }

            /// <summary>
            /// For a Body sub-pattern written as X the output is (TdDeclareStamentBody _:
            /// ((@`_.Body` :X))); the property reference reuses the _ that follows the type name.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdDeclareStamentBody _");

                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Body`" + " :" );
            // The sub-matcher appends its own pattern into the same builder, so it lands between
            // the property label and the closing parenthesis.
            BodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdLocalConditionDeclaration node on three properties: the required
        /// ConditionName and the optional For and ForValue. For is compared as an atom, while
        /// ConditionName and ForValue are compared as compounds.
        /// </summary>
        public class TdLocalConditionDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for ConditionName, applied as a compound before either optional
            /// property.
            /// </summary>
            IMatcher ConditionNamePropMatcher;
            /// <summary>
            /// Option wrappers: Specified says whether the pattern expects the property at all, and
            /// Matcher is only consulted when both the node value and the pattern are present.
            /// </summary>
            OptionMatcher ForPropMatcher;
            OptionMatcher ForValuePropMatcher;

            public TdLocalConditionDeclarationMatcher(IMatcher ConditionNamePropMatcher, OptionMatcher ForPropMatcher, OptionMatcher ForValuePropMatcher)
            {
                this.ConditionNamePropMatcher = ConditionNamePropMatcher;
                this.ForPropMatcher = ForPropMatcher;
                this.ForValuePropMatcher = ForValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLocalConditionDeclaration)
                {
                    TdLocalConditionDeclaration concreteCompound = (TdLocalConditionDeclaration)compound;
                    IMatchResult result = new MatchResult(true);

                    {
                        // ConditionName is checked first; if it fails, neither For nor ForValue is
                        // examined.
                        IMatchResult prop = ConditionNamePropMatcher.MatchCompound(concreteCompound.ConditionName);
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // Four cases decide an optional property. If the value is present and the
                        // pattern specified, Matcher decides. If both are absent, the property
                        // succeeds trivially. Any mismatch fails. A declaration without For,
                        // matched against a pattern that names For, therefore fails here.
                        if (concreteCompound.For.HasValue && ForPropMatcher.Specified)
                            prop = ForPropMatcher.Matcher.MatchAtom(concreteCompound.For.Value);
                        else if (!concreteCompound.For.HasValue && !ForPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        // Failing here skips the ForValue check entirely.
                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // Same four-way rule as For, but ForValue is matched as a compound rather
                        // than an atom.
                        if (concreteCompound.ForValue.HasValue && ForValuePropMatcher.Specified)
                            prop = ForValuePropMatcher.Matcher.MatchCompound(concreteCompound.ForValue.Value);
                        else if (!concreteCompound.ForValue.HasValue && !ForValuePropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    // Only reached when all three properties succeeded; the result holds their
                    // combined contributions.
                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Nested enumerations form a depth-first search. For each state from ConditionName,
            /// each state from For is tried, and for each of those, each state from ForValue; only
            /// the innermost states are yielded. If ConditionName yields 2 states, For 1 each and
            /// ForValue 3 each, the caller sees 6 states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is TdLocalConditionDeclaration)
                {
                    TdLocalConditionDeclaration concreteCompound = (TdLocalConditionDeclaration)compound;

                    foreach (var prop in ConditionNamePropMatcher.MultiMatchCompound(concreteCompound.ConditionName, lastBs, ctxt))
                    {
                        // lastBs is reassigned at the top of every iteration, so an inner matcher
                        // always starts from the state produced by the level just above it, not
                        // from a state left by an earlier inner loop.
                        lastBs = prop;
                        {
                            // When both the value and the pattern are absent, the current state
                            // passes through unchanged as a one-element sequence, so the next
                            // level runs exactly once.
                            IEnumerable<IMatchResult> i18;

                            // The mismatch check does not read lastBs, so a mismatch triggers in
                            // the first ConditionName iteration before anything is yielded. The
                            // break then leaves the only outer loop and ends the sequence empty.
                            if (concreteCompound.For.HasValue && ForPropMatcher.Specified)
                                i18 = ForPropMatcher.Matcher.MultiMatchAtom(concreteCompound.For.Value, lastBs, ctxt);
                            else if (!concreteCompound.For.HasValue && !ForPropMatcher.Specified)
                                i18 = MatchResult.SingleElementSequence(lastBs);
                            else
                                break;


                            foreach (var prop1 in i18)
                            {
                                lastBs = prop1;
                                {
                                    IEnumerable<IMatchResult> i19;

                                    // A ForValue mismatch ends the whole enumeration with yield
                                    // break; as with For, it is reached before any state has been
                                    // yielded.
                                    if (concreteCompound.ForValue.HasValue && ForValuePropMatcher.Specified)
                                        i19 = ForValuePropMatcher.Matcher.MultiMatchCompound(concreteCompound.ForValue.Value, lastBs, ctxt);
                                    else if (!concreteCompound.ForValue.HasValue && !ForValuePropMatcher.Specified)
                                        i19 = MatchResult.SingleElementSequence(lastBs);
                                    else
                                        yield break;


                                    // Only states that passed all three properties are yielded.
                                    foreach (var prop2 in i19)
                                    {
                                        lastBs = prop2;
                                        yield return lastBs;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Clauses follow the order in which Match checks the properties, joined with &amp;.
            /// For sub-patterns A, B and C the output is (TdLocalConditionDeclaration _:
            /// ((@`_.ConditionName` :A)&amp;(@`_.For` :B)&amp;(@`_.ForValue` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLocalConditionDeclaration _");

                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ConditionName`" + " :" );
            ConditionNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.For`" + " :" );
            // The wrapper, not its inner Matcher, is asked to write this clause, so how an
            // unspecified For is rendered is left to OptionMatcher.
            ForPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.ForValue`" + " :" );
            ForValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdLocalVariableDeclare node on the required VariablesNames and four optional
        /// properties: DataType, CharacterSetAttribute, CaseAttribute and AssignExpression, all
        /// compared as compounds.
        /// </summary>
        public class TdLocalVariableDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for VariablesNames; every other property in this matcher is
            /// optional.
            /// </summary>
            IMatcher VariablesNamesPropMatcher;
            OptionMatcher DataTypePropMatcher;
            OptionMatcher CharacterSetAttributePropMatcher;
            OptionMatcher CaseAttributePropMatcher;
            OptionMatcher AssignExpressionPropMatcher;

            /// <summary>
            /// Each wrapper is tied to one property by the field it is stored in; passing arguments
            /// in another order would apply one property's pattern to a different property.
            /// </summary>
            public TdLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CharacterSetAttributePropMatcher, OptionMatcher CaseAttributePropMatcher, OptionMatcher AssignExpressionPropMatcher)
            {
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CharacterSetAttributePropMatcher = CharacterSetAttributePropMatcher;
                this.CaseAttributePropMatcher = CaseAttributePropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLocalVariableDeclare)
                {
                    TdLocalVariableDeclare concreteCompound = (TdLocalVariableDeclare)compound;
                    IMatchResult result = new MatchResult(true);

                    {
                        // VariablesNames is checked first; if it fails, none of the optional
                        // properties is examined.
                        IMatchResult prop = VariablesNamesPropMatcher.MatchCompound(concreteCompound.VariablesNames);
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // Optional properties follow in declaration order under the four-way
                        // presence rule. A declaration with a DataType but no assignment therefore
                        // needs DataType specified and AssignExpression unspecified to match.
                        if (concreteCompound.DataType.HasValue && DataTypePropMatcher.Specified)
                            prop = DataTypePropMatcher.Matcher.MatchCompound(concreteCompound.DataType.Value);
                        else if (!concreteCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // CharacterSetAttribute is only compared once VariablesNames and DataType
                        // have both succeeded.
                        if (concreteCompound.CharacterSetAttribute.HasValue && CharacterSetAttributePropMatcher.Specified)
                            prop = CharacterSetAttributePropMatcher.Matcher.MatchCompound(concreteCompound.CharacterSetAttribute.Value);
                        else if (!concreteCompound.CharacterSetAttribute.HasValue && !CharacterSetAttributePropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        if (concreteCompound.CaseAttribute.HasValue && CaseAttributePropMatcher.Specified)
                            prop = CaseAttributePropMatcher.Matcher.MatchCompound(concreteCompound.CaseAttribute.Value);
                        else if (!concreteCompound.CaseAttribute.HasValue && !CaseAttributePropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        // On a presence mismatch the failure returned is MatchResult.Fail; when
                        // the inner matcher rejects the value, its own result is returned instead.
                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // AssignExpression is checked last, so a pattern that differs only here
                        // still runs all four earlier matchers first.
                        if (concreteCompound.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                            prop = AssignExpressionPropMatcher.Matcher.MatchCompound(concreteCompound.AssignExpression.Value);
                        else if (!concreteCompound.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Five nested levels, one per property, enumerate combinations depth-first, and the
            /// number of yielded states is the product of branch counts along each path. If
            /// VariablesNames yields 1 state, DataType 2, and the other three 1 each on every
            /// branch, two states are yielded, one per DataType alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is TdLocalVariableDeclare)
                {
                    TdLocalVariableDeclare concreteCompound = (TdLocalVariableDeclare)compound;

                    foreach (var prop in VariablesNamesPropMatcher.MultiMatchCompound(concreteCompound.VariablesNames, lastBs, ctxt))
                    {
                        lastBs = prop;
                        {
                            IEnumerable<IMatchResult> i20;

                            // A DataType mismatch reaches break in the first VariablesNames
                            // iteration, leaving the outermost loop and ending the sequence empty.
                            if (concreteCompound.DataType.HasValue && DataTypePropMatcher.Specified)
                                i20 = DataTypePropMatcher.Matcher.MultiMatchCompound(concreteCompound.DataType.Value, lastBs, ctxt);
                            else if (!concreteCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
                                i20 = MatchResult.SingleElementSequence(lastBs);
                            else
                                break;


                            foreach (var prop1 in i20)
                            {
                                lastBs = prop1;
                                {
                                    IEnumerable<IMatchResult> i21;

                                    // From here down a mismatch uses yield break. None of these
                                    // checks reads lastBs, so each also fires before the first
                                    // yield, and any presence mismatch yields nothing.
                                    if (concreteCompound.CharacterSetAttribute.HasValue && CharacterSetAttributePropMatcher.Specified)
                                        i21 = CharacterSetAttributePropMatcher.Matcher.MultiMatchCompound(concreteCompound.CharacterSetAttribute.Value, lastBs, ctxt);
                                    else if (!concreteCompound.CharacterSetAttribute.HasValue && !CharacterSetAttributePropMatcher.Specified)
                                        i21 = MatchResult.SingleElementSequence(lastBs);
                                    else
                                        yield break;


                                    foreach (var prop2 in i21)
                                    {
                                        lastBs = prop2;
                                        {
                                            IEnumerable<IMatchResult> i22;

                                            // CaseAttribute is resolved once per
                                            // CharacterSetAttribute state, so its matcher may
                                            // receive a different starting state on each pass.
                                            if (concreteCompound.CaseAttribute.HasValue && CaseAttributePropMatcher.Specified)
                                                i22 = CaseAttributePropMatcher.Matcher.MultiMatchCompound(concreteCompound.CaseAttribute.Value, lastBs, ctxt);
                                            else if (!concreteCompound.CaseAttribute.HasValue && !CaseAttributePropMatcher.Specified)
                                                i22 = MatchResult.SingleElementSequence(lastBs);
                                            else
                                                yield break;


                                            foreach (var prop3 in i22)
                                            {
                                                lastBs = prop3;
                                                {
                                                    IEnumerable<IMatchResult> i23;

                                                    // Each AssignExpression sequence is built from the
                                                    // state that CaseAttribute left in the current
                                                    // iteration.
                                                    if (concreteCompound.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                                                        i23 = AssignExpressionPropMatcher.Matcher.MultiMatchCompound(concreteCompound.AssignExpression.Value, lastBs, ctxt);
                                                    else if (!concreteCompound.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                                                        i23 = MatchResult.SingleElementSequence(lastBs);
                                                    else
                                                        yield break;


                                                    foreach (var prop4 in i23)
                                                    {
                                                        lastBs = prop4;
                                                        // Yielding inside the innermost loop keeps
                                                        // evaluation lazy: a caller that stops after the
                                                        // first state never runs the remaining branches.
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
                }
            }

            /// <summary>
            /// Emits five clauses joined by &amp;, in the same order in which Match and
            /// MultiMatchCompound visit the properties.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLocalVariableDeclare _");

                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.VariablesNames`" + " :" );
            // The required matcher writes its own sub-pattern directly; the four optional clauses
            // below are written by their OptionMatcher wrappers.
            VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.DataType`" + " :" );
            DataTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.CharacterSetAttribute`" + " :" );
            CharacterSetAttributePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.CaseAttribute`" + " :" );
            CaseAttributePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.AssignExpression`" + " :" );
            AssignExpressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdLoggingLimitSqlText node whose two properties, And and AssignNumber, are
        /// both optional; And is compared as an atom and AssignNumber as a compound.
        /// </summary>
        public class TdLoggingLimitSqlTextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both fields are option wrappers, so a node with neither value matches a pattern that
            /// specifies neither.
            /// </summary>
            OptionMatcher AndPropMatcher;
            OptionMatcher AssignNumberPropMatcher;

            public TdLoggingLimitSqlTextMatcher(OptionMatcher AndPropMatcher, OptionMatcher AssignNumberPropMatcher)
            {
                this.AndPropMatcher = AndPropMatcher;
                this.AssignNumberPropMatcher = AssignNumberPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLoggingLimitSqlText)
                {
                    TdLoggingLimitSqlText concreteCompound = (TdLoggingLimitSqlText)compound;
                    // With both wrappers unspecified and neither value present, the result is this
                    // initial success combined with two trivial successes.
                    IMatchResult result = new MatchResult(true);

                    {
                        IMatchResult prop;
                        // And is matched through MatchAtom only when both the node and the pattern
                        // have it.
                        if (concreteCompound.And.HasValue && AndPropMatcher.Specified)
                            prop = AndPropMatcher.Matcher.MatchAtom(concreteCompound.And.Value);
                        else if (!concreteCompound.And.HasValue && !AndPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // AssignNumber is only checked after And has succeeded.
                        if (concreteCompound.AssignNumber.HasValue && AssignNumberPropMatcher.Specified)
                            prop = AssignNumberPropMatcher.Matcher.MatchCompound(concreteCompound.AssignNumber.Value);
                        else if (!concreteCompound.AssignNumber.HasValue && !AssignNumberPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// Unlike the other matchers here, the outer level is an optional property, so a
            /// presence check runs before any loop starts.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is TdLoggingLimitSqlText)
                {
                    TdLoggingLimitSqlText concreteCompound = (TdLoggingLimitSqlText)compound;

                    {
                        IEnumerable<IMatchResult> i24;

                        // An And mismatch ends the sequence at once with yield break, before any
                        // matcher is called.
                        if (concreteCompound.And.HasValue && AndPropMatcher.Specified)
                            i24 = AndPropMatcher.Matcher.MultiMatchAtom(concreteCompound.And.Value, lastBs, ctxt);
                        else if (!concreteCompound.And.HasValue && !AndPropMatcher.Specified)
                            i24 = MatchResult.SingleElementSequence(lastBs);
                        else
                            yield break;


                        foreach (var prop in i24)
                        {
                            lastBs = prop;
                            {
                                IEnumerable<IMatchResult> i25;

                                // An AssignNumber mismatch reaches break in the first And
                                // iteration; that exits the only outer loop, so nothing is
                                // yielded.
                                if (concreteCompound.AssignNumber.HasValue && AssignNumberPropMatcher.Specified)
                                    i25 = AssignNumberPropMatcher.Matcher.MultiMatchCompound(concreteCompound.AssignNumber.Value, lastBs, ctxt);
                                else if (!concreteCompound.AssignNumber.HasValue && !AssignNumberPropMatcher.Specified)
                                    i25 = MatchResult.SingleElementSequence(lastBs);
                                else
                                    break;


                                // Each AssignNumber state derived from the current And state is
                                // yielded; when And is absent and unspecified, these are just the
                                // AssignNumber states built from currBs.
                                foreach (var prop1 in i25)
                                {
                                    lastBs = prop1;
                                    yield return lastBs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For wrapper output A and B this writes (TdLoggingLimitSqlText _: ((@`_.And`
            /// :A)&amp;(@`_.AssignNumber` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLoggingLimitSqlText _");

                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.And`" + " :" );
            AndPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.AssignNumber`" + " :" );
            AssignNumberPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdLoggingLimitSummary node on five properties: optional And, required Number1,
        /// Number2 and Number3, and optional Units. All five are compared as atoms.
        /// </summary>
        public class TdLoggingLimitSummaryMatcher : BaseTypeMatcher
        {
            OptionMatcher AndPropMatcher;
            /// <summary>
            /// Required matchers for the three number properties; they have no presence check and
            /// are applied whenever And has passed.
            /// </summary>
            IMatcher Number1PropMatcher;
            IMatcher Number2PropMatcher;
            IMatcher Number3PropMatcher;
            OptionMatcher UnitsPropMatcher;

            public TdLoggingLimitSummaryMatcher(OptionMatcher AndPropMatcher, IMatcher Number1PropMatcher, IMatcher Number2PropMatcher, IMatcher Number3PropMatcher, OptionMatcher UnitsPropMatcher)
            {
                this.AndPropMatcher = AndPropMatcher;
                this.Number1PropMatcher = Number1PropMatcher;
                this.Number2PropMatcher = Number2PropMatcher;
                this.Number3PropMatcher = Number3PropMatcher;
                this.UnitsPropMatcher = UnitsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdLoggingLimitSummary)
                {
                    TdLoggingLimitSummary concreteCompound = (TdLoggingLimitSummary)compound;
                    IMatchResult result = new MatchResult(true);

                    {
                        IMatchResult prop;
                        // And is settled first, so a presence mismatch on And fails before any
                        // number is examined.
                        if (concreteCompound.And.HasValue && AndPropMatcher.Specified)
                            prop = AndPropMatcher.Matcher.MatchAtom(concreteCompound.And.Value);
                        else if (!concreteCompound.And.HasValue && !AndPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    {
                        // Numbers are checked in the order 1, 2, 3, each against its own matcher,
                        // and the first rejection is returned as it is.
                        IMatchResult prop = Number1PropMatcher.MatchAtom(concreteCompound.Number1);
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop = Number2PropMatcher.MatchAtom(concreteCompound.Number2);
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop = Number3PropMatcher.MatchAtom(concreteCompound.Number3);
                        if (!prop.Success)
                            return prop;

                        result = result.Combine(prop);
                    }

                    {
                        IMatchResult prop;
                        // Units comes last, so a node with Units matched against a pattern that
                        // leaves Units unspecified fails only after all three numbers have
                        // matched.
                        if (concreteCompound.Units.HasValue && UnitsPropMatcher.Specified)
                            prop = UnitsPropMatcher.Matcher.MatchAtom(concreteCompound.Units.Value);
                        else if (!concreteCompound.Units.HasValue && !UnitsPropMatcher.Specified)
                            prop = new MatchResult(true);
                        else
                            prop = MatchResult.Fail;

                        if (!prop.Success)
                            return prop;
                        result = result.Combine(prop);
                    }

                    return result;
                }
                else
                    return MatchResult.Fail;
            }

            /// <summary>
            /// The search runs And, Number1, Number2, Number3 and Units from the outside in. With
            /// one And state, Number1 yielding 2 states, Number2 and Number3 one each per branch,
            /// and Units absent on both sides, two states are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is TdLoggingLimitSummary)
                {
                    TdLoggingLimitSummary concreteCompound = (TdLoggingLimitSummary)compound;

                    {
                        IEnumerable<IMatchResult> i26;

                        // An And mismatch ends the sequence before any loop starts.
                        if (concreteCompound.And.HasValue && AndPropMatcher.Specified)
                            i26 = AndPropMatcher.Matcher.MultiMatchAtom(concreteCompound.And.Value, lastBs, ctxt);
                        else if (!concreteCompound.And.HasValue && !AndPropMatcher.Specified)
                            i26 = MatchResult.SingleElementSequence(lastBs);
                        else
                            yield break;


                        foreach (var prop in i26)
                        {
                            lastBs = prop;
                            {
                                // Required number matchers are called directly with the current
                                // state. An empty sequence from any of them prunes that branch
                                // only, while the outer loops continue with their next states.
                                foreach (var prop1 in Number1PropMatcher.MultiMatchAtom(concreteCompound.Number1, lastBs, ctxt))
                                {
                                    lastBs = prop1;
                                    {
                                        foreach (var prop2 in Number2PropMatcher.MultiMatchAtom(concreteCompound.Number2, lastBs, ctxt))
                                        {
                                            lastBs = prop2;
                                            {
                                                foreach (var prop3 in Number3PropMatcher.MultiMatchAtom(concreteCompound.Number3, lastBs, ctxt))
                                                {
                                                    lastBs = prop3;
                                                    {
                                                        IEnumerable<IMatchResult> i27;

                                                        // This Units check sits inside four loops but reads
                                                        // only the node and the wrapper, so a mismatch fires
                                                        // on the first pass, before any yield.
                                                        if (concreteCompound.Units.HasValue && UnitsPropMatcher.Specified)
                                                            i27 = UnitsPropMatcher.Matcher.MultiMatchAtom(concreteCompound.Units.Value, lastBs, ctxt);
                                                        else if (!concreteCompound.Units.HasValue && !UnitsPropMatcher.Specified)
                                                            i27 = MatchResult.SingleElementSequence(lastBs);
                                                        else
                                                            yield break;


                                                        foreach (var prop4 in i27)
                                                        {
                                                            lastBs = prop4;
                                                            // A state is produced only after it has been passed
                                                            // through all five properties.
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
                    }
                }
            }

            /// <summary>
            /// Writes five clauses in visiting order: (TdLoggingLimitSummary _: ((@`_.And`
            /// :A)&amp;(@`_.Number1` :B)&amp;(@`_.Number2` :C)&amp;(@`_.Number3`
            /// :D)&amp;(@`_.Units` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdLoggingLimitSummary _");

                builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.And`" + " :" );
            AndPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Number1`" + " :" );
            // Required number matchers write their own sub-patterns, while the And and Units
            // clauses are written by their OptionMatcher wrappers.
            Number1PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Number2`" + " :" );
            Number2PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Number3`" + " :" );
            Number3PropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Units`" + " :" );
            UnitsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                builder.Append(")");

                builder.Append(")");
            }
        }
    }
}
