/*
 * Tests syntax-tree nodes of types InfPcExprMacro, InfPcFieldDependency and InfPcFilter against a
 * set of property sub-matchers, and holds the stored option matchers for flat-file nodes. Each of
 * the three complete matchers gives three views of one pattern. Match checks a node once and stops
 * at the first failing property. MultiMatchCompound threads a running result through nested
 * enumerations of every property matcher and yields one result per combination of alternatives.
 * GenerateMatchinePattern writes the pattern as text, and all three methods visit the properties
 * in the same order, while an optional property passes only when the node's value presence agrees
 * with whether its option matcher is specified.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using System.Linq;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcExprMacroMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Match makes a single pass over the node. It casts the node to InfPcExprMacro, then
            /// tests the properties in a fixed order, folding each success into a running result
            /// with Combine. It returns the first failing result as it is, so no later property is
            /// examined after a failure. A node of any other type, or a null node, fails the `is`
            /// test and produces MatchResult.Fail without any property matcher being called.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcExprMacro))
                {
                    // currSuccess holds the outcome of the property being checked. It is reused
                    // for every property, so it must be tested before the next assignment
                    // overwrites it.
                    IMatchResult currSuccess;
                    InfPcExprMacro tc = ((InfPcExprMacro)(compound));
                    // The running result is seeded with a success so that Combine has something to
                    // fold into. If every property passes, this accumulated value is what the
                    // method returns.
                    result = new MatchResult(true);
                    // Name is required. It goes straight to its matcher with no presence check,
                    // unlike the optional properties that follow.
                    currSuccess = NamePropMatcher.MatchCompound(tc.Name);
                    if (!currSuccess.Success)
                    {
                        // Returning currSuccess rather than result hands back the failure produced
                        // by the property matcher itself. The partial combination built so far is
                        // dropped.
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // This presence rule is repeated for every optional property. When the node
                    // has a value and the option matcher is specified, the inner matcher decides.
                    // When neither has one, the property passes, and any mismatch fails. For
                    // example, an absent Description with an unspecified DescriptionPropMatcher
                    // passes, but a present Description with that same unspecified matcher fails.
                    if ((tc.Description.HasValue && DescriptionPropMatcher.Specified))
                    {
                        currSuccess = DescriptionPropMatcher.Matcher.MatchCompound(((ICompound)(tc.Description.Value)));
                    }
                    else if (((tc.Description.HasValue == false)
                                && (DescriptionPropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        // This branch is reached when exactly one side has a value: either the
                        // node carries a Description that the pattern did not specify, or the
                        // pattern specifies one that the node lacks.
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // ObjectVersion follows the same presence rule as Description. It is only
                    // reached when Name and Description have both passed.
                    if ((tc.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
                    {
                        currSuccess = ObjectVersionPropMatcher.Matcher.MatchCompound(((ICompound)(tc.ObjectVersion.Value)));
                    }
                    else if (((tc.ObjectVersion.HasValue == false)
                                && (ObjectVersionPropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // Prototype is the last optional property before the required Expression.
                    if ((tc.Prototype.HasValue && PrototypePropMatcher.Specified))
                    {
                        currSuccess = PrototypePropMatcher.Matcher.MatchCompound(((ICompound)(tc.Prototype.Value)));
                    }
                    else if (((tc.Prototype.HasValue == false)
                                && (PrototypePropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // Expression, like Name, is required and is handed directly to its matcher's
                    // MatchCompound.
                    currSuccess = ExpressionPropMatcher.MatchCompound(tc.Expression);
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // MacroType, ReturnType and VersionNumber each use the same presence rule. A
                    // failure in any of them stops the method before the list properties are
                    // matched.
                    if ((tc.MacroType.HasValue && MacroTypePropMatcher.Specified))
                    {
                        currSuccess = MacroTypePropMatcher.Matcher.MatchCompound(((ICompound)(tc.MacroType.Value)));
                    }
                    else if (((tc.MacroType.HasValue == false)
                                && (MacroTypePropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    if ((tc.ReturnType.HasValue && ReturnTypePropMatcher.Specified))
                    {
                        currSuccess = ReturnTypePropMatcher.Matcher.MatchCompound(((ICompound)(tc.ReturnType.Value)));
                    }
                    else if (((tc.ReturnType.HasValue == false)
                                && (ReturnTypePropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    if ((tc.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
                    {
                        currSuccess = VersionNumberPropMatcher.Matcher.MatchCompound(((ICompound)(tc.VersionNumber.Value)));
                    }
                    else if (((tc.VersionNumber.HasValue == false)
                                && (VersionNumberPropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    // The two list-valued properties go through Match, with a leading 0 and the
                    // whole MacroArguments collection, instead of through MatchCompound.
                    // MacroDependencies below is handled the same way.
                    currSuccess = MacroArgumentsPropMatcher.Match(0, tc.MacroArguments);
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    currSuccess = MacroDependenciesPropMatcher.Match(0, tc.MacroDependencies);
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    // This point is only reached when all ten properties have passed, so result
                    // now holds every property's success, combined in the order they were checked.
                    result = result.Combine(currSuccess);
                }
                else
                {
                    // A node that is not an InfPcExprMacro fails here without any property matcher
                    // being consulted.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from the caller's result currBs
            /// and the shared context ctxt. Each property matcher receives the result produced by
            /// the previous property and may yield several alternatives. The nested foreach loops
            /// therefore form a depth-first search: a result is yielded only after all ten
            /// properties succeed along one path, and the next alternative of an inner property is
            /// tried before any outer loop advances. A node of the wrong type, or null, yields an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // result is overwritten at the top of every loop body. Each level therefore starts
                // from the alternative its own loop just produced, never from a value left behind
                // by a deeper level.
                IMatchResult result = currBs;
                if ((compound is InfPcExprMacro))
                {
                    InfPcExprMacro tc = ((InfPcExprMacro)(compound));
                    foreach (IMatchResult NameSuccess in NamePropMatcher.MultiMatchCompound(tc.Name, result, ctxt))
                    {
                        result = NameSuccess;
                        IEnumerable<IMatchResult> __trg4;
                        // When the property is absent on both sides, the incoming result is
                        // wrapped in a one-element sequence. The next loop then runs exactly once
                        // with the result unchanged.
                        if ((tc.Description.HasValue && DescriptionPropMatcher.Specified))
                        {
                            __trg4 = DescriptionPropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.Description.Value)), result, ctxt);
                        }
                        else if (((tc.Description.HasValue == false)
                                    && (DescriptionPropMatcher.Specified == false)))
                        {
                            __trg4 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // On a presence mismatch, this break leaves the Name loop. Nothing
                            // runs after that loop, so the sequence ends just as it would with
                            // yield break. The condition depends only on tc and the option
                            // matcher, not on NameSuccess, so every Name alternative would give
                            // the same answer.
                            break;
                        }
                        foreach (IMatchResult DescriptionSuccess in __trg4)
                        {
                            result = DescriptionSuccess;
                            IEnumerable<IMatchResult> __trg1;
                            if ((tc.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
                            {
                                __trg1 = ObjectVersionPropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.ObjectVersion.Value)), result, ctxt);
                            }
                            else if (((tc.ObjectVersion.HasValue == false)
                                        && (ObjectVersionPropMatcher.Specified == false)))
                            {
                                __trg1 = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // yield break ends the whole enumeration, not only this loop.
                                // Nothing has been yielded at this point, because yields only
                                // happen in the innermost loop, and the mismatch would recur for
                                // any other outer alternative anyway.
                                yield break;
                            }
                            foreach (IMatchResult ObjectVersionSuccess in __trg1)
                            {
                                result = ObjectVersionSuccess;
                                IEnumerable<IMatchResult> __trg2;
                                if ((tc.Prototype.HasValue && PrototypePropMatcher.Specified))
                                {
                                    // Prototype's matcher continues from the result chosen by the
                                    // ObjectVersion loop, so any bindings made earlier in ctxt or
                                    // in result are visible to it.
                                    __trg2 = PrototypePropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.Prototype.Value)), result, ctxt);
                                }
                                else if (((tc.Prototype.HasValue == false)
                                            && (PrototypePropMatcher.Specified == false)))
                                {
                                    __trg2 = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult PrototypeSuccess in __trg2)
                                {
                                    result = PrototypeSuccess;
                                    // A single variable, __trg, serves the MacroType, ReturnType
                                    // and VersionNumber levels. Reassigning it inside a loop does
                                    // not disturb the enclosing foreach, because foreach obtains
                                    // its enumerator from the expression once, when the loop
                                    // starts.
                                    IEnumerable<IMatchResult> __trg;
                                    // Expression is required, so its alternatives are enumerated
                                    // directly without the presence check.
                                    foreach (IMatchResult ExpressionSuccess in ExpressionPropMatcher.MultiMatchCompound(tc.Expression, result, ctxt))
                                    {
                                        result = ExpressionSuccess;
                                        if ((tc.MacroType.HasValue && MacroTypePropMatcher.Specified))
                                        {
                                            __trg = MacroTypePropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.MacroType.Value)), result, ctxt);
                                        }
                                        else if (((tc.MacroType.HasValue == false)
                                                    && (MacroTypePropMatcher.Specified == false)))
                                        {
                                            __trg = MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult MacroTypeSuccess in __trg)
                                        {
                                            result = MacroTypeSuccess;
                                            if ((tc.ReturnType.HasValue && ReturnTypePropMatcher.Specified))
                                            {
                                                // This assignment replaces __trg while the MacroType
                                                // loop is still iterating over the sequence it
                                                // obtained earlier. That loop keeps its own
                                                // enumerator, so it continues correctly with its
                                                // next alternative.
                                                __trg = ReturnTypePropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.ReturnType.Value)), result, ctxt);
                                            }
                                            else if (((tc.ReturnType.HasValue == false)
                                                        && (ReturnTypePropMatcher.Specified == false)))
                                            {
                                                __trg = MatchResult.SingleElementSequence(result);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (IMatchResult ReturnTypeSuccess in __trg)
                                            {
                                                result = ReturnTypeSuccess;
                                                if ((tc.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
                                                {
                                                    __trg = VersionNumberPropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.VersionNumber.Value)), result, ctxt);
                                                }
                                                else if (((tc.VersionNumber.HasValue == false)
                                                            && (VersionNumberPropMatcher.Specified == false)))
                                                {
                                                    __trg = MatchResult.SingleElementSequence(result);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (IMatchResult VersionNumberSuccess in __trg)
                                                {
                                                    result = VersionNumberSuccess;
                                                    // The two list properties are enumerated through
                                                    // MultiMatch, using a leading 0, the collection, the
                                                    // running result and the context. MacroDependencies
                                                    // is nested inside MacroArguments, so it is matched
                                                    // once for each MacroArguments alternative.
                                                    foreach (IMatchResult MacroArgumentsSuccess in MacroArgumentsPropMatcher.MultiMatch(0, tc.MacroArguments, result, ctxt))
                                                    {
                                                        result = MacroArgumentsSuccess;
                                                        foreach (IMatchResult MacroDependenciesSuccess in MacroDependenciesPropMatcher.MultiMatch(0, tc.MacroDependencies, result, ctxt))
                                                        {
                                                            result = MacroDependenciesSuccess;
                                                            // Each complete path through all ten loops yields
                                                            // the result accumulated along that path. Because
                                                            // this is an iterator, the work is lazy: a caller
                                                            // that stops after the first result never computes
                                                            // the remaining alternatives.
                                                            yield return result;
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
            
            /// Generates the matching pattern
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                /// The type
                builder.Append("(");
                // The text produced has the shape (InfPcExprMacro _: ((@`_.Name`
                // :…)&(@`_.Description` :…)&…&(@`_.MacroDependencies` :…))). Each … is whatever
                // the corresponding property matcher appends. The opening "(" and the ": (" are
                // balanced by the two ")" written at the very end.
                builder.Append("InfPcExprMacro ");
                builder.Append("_");
                builder.Append(": (");
                /// The property Name
                builder.Append("(");
                // Each property section has its own parentheses: the literal label naming the
                // property, then the text the sub-matcher appends, then a closing parenthesis. The
                // sub-matcher writes into the same builder, so its output lands exactly between
                // the label and the ")".
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property sections. It follows every section except the last, which
                // is why MacroDependencies is followed by closing parentheses instead.
                builder.Append("&");
                /// The property Description
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // Description's matcher writes its own text here. How an unspecified optional
                // property appears in the pattern is therefore decided by that matcher, not by
                // this method.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property ObjectVersion
                builder.Append("(");
                builder.Append("@`_.ObjectVersion` :");
                ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property Prototype
                builder.Append("(");
                builder.Append("@`_.Prototype` :");
                PrototypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property Expression
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                // Sections are written in the same order in which Match and MultiMatchCompound
                // test the properties, so the text mirrors the matching order.
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property MacroType
                builder.Append("(");
                builder.Append("@`_.MacroType` :");
                MacroTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property ReturnType
                builder.Append("(");
                builder.Append("@`_.ReturnType` :");
                ReturnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property VersionNumber
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property MacroArguments
                builder.Append("(");
                builder.Append("@`_.MacroArguments` :");
                // The list matchers render through the same GenerateMatchinePattern call as the
                // single-valued ones, with no extra wrapping.
                MacroArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property MacroDependencies
                builder.Append("(");
                builder.Append("@`_.MacroDependencies` :");
                MacroDependenciesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close, in order, the ": (" group and the outer group
                // opened before the type name.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches InfPcFieldDependency nodes on two required properties, InputField and
        /// OutputField. Each is checked by a sub-matcher supplied at construction, and neither
        /// property has a presence check.
        /// </summary>
        public class InfPcFieldDependencyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both sub-matchers are plain IMatcher values, not OptionMatcher. Whenever the type
            /// test passes, the node's InputField and OutputField are therefore always passed to
            /// them.
            /// </summary>
            private IMatcher InputFieldPropMatcher;
            private IMatcher OutputFieldPropMatcher;
            public InfPcFieldDependencyMatcher(IMatcher InputFieldPropMatcher, IMatcher OutputFieldPropMatcher)
            {
                this.InputFieldPropMatcher = InputFieldPropMatcher;
                this.OutputFieldPropMatcher = OutputFieldPropMatcher;
            }

            /// <summary>
            /// Passes only if the node is an InfPcFieldDependency and InputField and then
            /// OutputField both match. A failing InputField returns its own result, and OutputField
            /// is never checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcFieldDependency))
                {
                    IMatchResult currSuccess;
                    InfPcFieldDependency tc = ((InfPcFieldDependency)(compound));
                    result = new MatchResult(true);
                    currSuccess = InputFieldPropMatcher.MatchCompound(tc.InputField);
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    // The success of InputField is folded in before OutputField runs. The final
                    // result therefore carries both successes, in that order.
                    result = result.Combine(currSuccess);
                    currSuccess = OutputFieldPropMatcher.MatchCompound(tc.OutputField);
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result for each pair made of an InputField alternative and an OutputField
            /// alternative that extends it. OutputField is enumerated from the result that the
            /// InputField alternative produced. If InputField yields three results and OutputField
            /// yields two for each of them, six results come out. A node of another type yields
            /// none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is InfPcFieldDependency))
                {
                    InfPcFieldDependency tc = ((InfPcFieldDependency)(compound));
                    foreach (IMatchResult InputFieldSuccess in InputFieldPropMatcher.MultiMatchCompound(tc.InputField, result, ctxt))
                    {
                        result = InputFieldSuccess;
                        // OutputField's matcher receives result, which was set to the current
                        // InputField alternative on the line above. Moving that assignment would
                        // start OutputField from the wrong state.
                        foreach (IMatchResult OutputFieldSuccess in OutputFieldPropMatcher.MultiMatchCompound(tc.OutputField, result, ctxt))
                        {
                            result = OutputFieldSuccess;
                            yield return result;
                        }
                    }
                }
            }
            
            /// Generates the matching pattern
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                /// The type
                builder.Append("(");
                // The text produced is (InfPcFieldDependency _: ((@`_.InputField`
                // :…)&(@`_.OutputField` :…))), where each … is what that property's sub-matcher
                // appends.
                builder.Append("InfPcFieldDependency ");
                builder.Append("_");
                builder.Append(": (");
                /// The property InputField
                builder.Append("(");
                builder.Append("@`_.InputField` :");
                InputFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property OutputField
                builder.Append("(");
                builder.Append("@`_.OutputField` :");
                OutputFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches InfPcFilter nodes whose three properties, DayOfMonth, Day and Occurrence, are
        /// all optional. Each property is paired with an OptionMatcher that records whether the
        /// pattern expects a value.
        /// </summary>
        public class InfPcFilterMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// On each OptionMatcher, Specified decides whether the node's property must be
            /// present, and Matcher is the inner matcher applied to the value when it is.
            /// </summary>
            private OptionMatcher DayOfMonthPropMatcher;
            private OptionMatcher DayPropMatcher;
            private OptionMatcher OccurrencePropMatcher;
            public InfPcFilterMatcher(OptionMatcher DayOfMonthPropMatcher, OptionMatcher DayPropMatcher, OptionMatcher OccurrencePropMatcher)
            {
                this.DayOfMonthPropMatcher = DayOfMonthPropMatcher;
                this.DayPropMatcher = DayPropMatcher;
                this.OccurrencePropMatcher = OccurrencePropMatcher;
            }

            /// <summary>
            /// When all three options are unspecified and all three node properties are absent,
            /// every check takes the both-absent branch, so the result is the seed success combined
            /// with three successes. A single unspecified option facing a present value fails at
            /// that property, and the remaining properties are not looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is InfPcFilter))
                {
                    IMatchResult currSuccess;
                    InfPcFilter tc = ((InfPcFilter)(compound));
                    result = new MatchResult(true);
                    // DayOfMonth is checked first. A mismatch here stops Day and Occurrence from
                    // being examined.
                    if ((tc.DayOfMonth.HasValue && DayOfMonthPropMatcher.Specified))
                    {
                        currSuccess = DayOfMonthPropMatcher.Matcher.MatchCompound(((ICompound)(tc.DayOfMonth.Value)));
                    }
                    else if (((tc.DayOfMonth.HasValue == false)
                                && (DayOfMonthPropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    if ((tc.Day.HasValue && DayPropMatcher.Specified))
                    {
                        currSuccess = DayPropMatcher.Matcher.MatchCompound(((ICompound)(tc.Day.Value)));
                    }
                    else if (((tc.Day.HasValue == false)
                                && (DayPropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                    if ((tc.Occurrence.HasValue && OccurrencePropMatcher.Specified))
                    {
                        currSuccess = OccurrencePropMatcher.Matcher.MatchCompound(((ICompound)(tc.Occurrence.Value)));
                    }
                    else if (((tc.Occurrence.HasValue == false)
                                && (OccurrencePropMatcher.Specified == false)))
                    {
                        currSuccess = new MatchResult(true);
                    }
                    else
                    {
                        currSuccess = MatchResult.Fail;
                    }
                    if (!currSuccess.Success)
                    {
                        return currSuccess;
                    }
                    result = result.Combine(currSuccess);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Uses the same depth-first enumeration as the other matchers, but its very first
            /// property is optional. The presence check for DayOfMonth therefore runs before any
            /// loop, and a mismatch ends the sequence immediately with no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if ((compound is InfPcFilter))
                {
                    InfPcFilter tc = ((InfPcFilter)(compound));
                    IEnumerable<IMatchResult> __trg;
                    if ((tc.DayOfMonth.HasValue && DayOfMonthPropMatcher.Specified))
                    {
                        __trg = DayOfMonthPropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.DayOfMonth.Value)), result, ctxt);
                    }
                    else if (((tc.DayOfMonth.HasValue == false)
                                && (DayOfMonthPropMatcher.Specified == false)))
                    {
                        // When DayOfMonth is absent on both sides, currBs passes through unchanged
                        // as the single starting point for Day.
                        __trg = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (IMatchResult DayOfMonthSuccess in __trg)
                    {
                        result = DayOfMonthSuccess;
                        IEnumerable<IMatchResult> __trg0;
                        if ((tc.Day.HasValue && DayPropMatcher.Specified))
                        {
                            __trg0 = DayPropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.Day.Value)), result, ctxt);
                        }
                        else if (((tc.Day.HasValue == false)
                                    && (DayPropMatcher.Specified == false)))
                        {
                            __trg0 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // This break leaves the DayOfMonth loop. Nothing follows that loop, so
                            // the sequence ends, with the same effect as the yield break used
                            // elsewhere.
                            break;
                        }
                        foreach (IMatchResult DaySuccess in __trg0)
                        {
                            result = DaySuccess;
                            IEnumerable<IMatchResult> __trg1;
                            if ((tc.Occurrence.HasValue && OccurrencePropMatcher.Specified))
                            {
                                __trg1 = OccurrencePropMatcher.Matcher.MultiMatchCompound(((ICompound)(tc.Occurrence.Value)), result, ctxt);
                            }
                            else if (((tc.Occurrence.HasValue == false)
                                        && (OccurrencePropMatcher.Specified == false)))
                            {
                                __trg1 = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // An Occurrence mismatch ends the whole enumeration. The check
                                // does not depend on DaySuccess or DayOfMonthSuccess, so a later
                                // alternative could not have changed the outcome.
                                yield break;
                            }
                            foreach (IMatchResult OccurrenceSuccess in __trg1)
                            {
                                result = OccurrenceSuccess;
                                // One result is yielded per combination of alternatives from the
                                // three option matchers. Each result has been built up through
                                // DayOfMonth, Day and Occurrence, in that order.
                                yield return result;
                            }
                        }
                    }
                }
            }
            
            /// Generates the matching pattern
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                /// The type
                builder.Append("(");
                // The text produced is (InfPcFilter _: ((@`_.DayOfMonth` :…)&(@`_.Day`
                // :…)&(@`_.Occurrence` :…))). Each … is written by that property's OptionMatcher.
                builder.Append("InfPcFilter ");
                builder.Append("_");
                builder.Append(": (");
                /// The property DayOfMonth
                builder.Append("(");
                builder.Append("@`_.DayOfMonth` :");
                DayOfMonthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property Day
                builder.Append("(");
                builder.Append("@`_.Day` :");
                DayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                /// The property Occurrence
                builder.Append("(");
                builder.Append("@`_.Occurrence` :");
                OccurrencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the ": (" group and the group opened before the type
                // name, keeping the text balanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class InfPcFlatFileMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// There are twenty-four OptionMatcher fields, one per flat-file property from FileName
            /// through CodePage. Each one carries a Specified flag and an inner Matcher, like the
            /// option matchers used by InfPcFilterMatcher.
            /// </summary>
            private OptionMatcher FileNamePropMatcher;
            private OptionMatcher FileTypePropMatcher;
            private OptionMatcher DelimitedPropMatcher;
            private OptionMatcher DelimitersPropMatcher;
            private OptionMatcher RowDelimiterPropMatcher;
            private OptionMatcher DelimitersInBinaryPropMatcher;
            private OptionMatcher QuoteCharacterPropMatcher;
            private OptionMatcher NullCharacterPropMatcher;
            private OptionMatcher NullCharTypePropMatcher;
            private OptionMatcher StageFileReinitPropMatcher;
            private OptionMatcher StageFilePersistPropMatcher;
            private OptionMatcher RepeatablePropMatcher;
            private OptionMatcher ConsecDelimitersAsOnePropMatcher;
            private OptionMatcher MultiDelimitersAsAndPropMatcher;
            private OptionMatcher StripTrailingBlanksPropMatcher;
            private OptionMatcher PadBytesPropMatcher;
            private OptionMatcher SkipLeadingBytesPropMatcher;
            private OptionMatcher SkipTrailingBytesPropMatcher;
            private OptionMatcher LineSequentialPropMatcher;
            private OptionMatcher KeepEscapeCharPropMatcher;
            private OptionMatcher ShiftSensitiveDataPropMatcher;
            private OptionMatcher EscapeCharacterPropMatcher;
            private OptionMatcher SkipRowsPropMatcher;
            private OptionMatcher CodePagePropMatcher;
            /// <summary>
            /// The constructor takes the 24 option matchers by position, in the same order as the
            /// fields. Because every parameter has the same type, swapping two arguments still
            /// compiles, but it binds the wrong matcher to a property.
            /// </summary>
            public InfPcFlatFileMatcher(OptionMatcher FileNamePropMatcher, OptionMatcher FileTypePropMatcher, OptionMatcher DelimitedPropMatcher, OptionMatcher DelimitersPropMatcher, OptionMatcher RowDelimiterPropMatcher, OptionMatcher DelimitersInBinaryPropMatcher, OptionMatcher QuoteCharacterPropMatcher, OptionMatcher NullCharacterPropMatcher, OptionMatcher NullCharTypePropMatcher, OptionMatcher StageFileReinitPropMatcher, OptionMatcher StageFilePersistPropMatcher, OptionMatcher RepeatablePropMatcher, OptionMatcher ConsecDelimitersAsOnePropMatcher, OptionMatcher MultiDelimitersAsAndPropMatcher, OptionMatcher StripTrailingBlanksPropMatcher, OptionMatcher PadBytesPropMatcher, OptionMatcher SkipLeadingBytesPropMatcher, OptionMatcher SkipTrailingBytesPropMatcher, OptionMatcher LineSequentialPropMatcher, OptionMatcher KeepEscapeCharPropMatcher, OptionMatcher ShiftSensitiveDataPropMatcher, OptionMatcher EscapeCharacterPropMatcher, OptionMatcher SkipRowsPropMatcher, OptionMatcher CodePagePropMatcher)
            {
                // Each parameter is stored by reference in the field of the same name. No option
                // is validated or replaced with a default here.
                this.FileNamePropMatcher = FileNamePropMatcher;
                this.FileTypePropMatcher = FileTypePropMatcher;
                this.DelimitedPropMatcher = DelimitedPropMatcher;
                this.DelimitersPropMatcher = DelimitersPropMatcher;
                this.RowDelimiterPropMatcher = RowDelimiterPropMatcher;
                this.DelimitersInBinaryPropMatcher = DelimitersInBinaryPropMatcher;
                this.QuoteCharacterPropMatcher = QuoteCharacterPropMatcher;
                this.NullCharacterPropMatcher = NullCharacterPropMatcher;
                this.NullCharTypePropMatcher = NullCharTypePropMatcher;
                this.StageFileReinitPropMatcher = StageFileReinitPropMatcher;
                this.StageFilePersistPropMatcher = StageFilePersistPropMatcher;
                this.RepeatablePropMatcher = RepeatablePropMatcher;
                this.ConsecDelimitersAsOnePropMatcher = ConsecDelimitersAsOnePropMatcher;
                this.MultiDelimitersAsAndPropMatcher = MultiDelimitersAsAndPropMatcher;
                this.StripTrailingBlanksPropMatcher = StripTrailingBlanksPropMatcher;
                this.PadBytesPropMatcher = PadBytesPropMatcher;
                this.SkipLeadingBytesPropMatcher = SkipLeadingBytesPropMatcher;
                this.SkipTrailingBytesPropMatcher = SkipTrailingBytesPropMatcher;
                this.LineSequentialPropMatcher = LineSequentialPropMatcher;
                this.KeepEscapeCharPropMatcher = KeepEscapeCharPropMatcher;
                this.ShiftSensitiveDataPropMatcher = ShiftSensitiveDataPropMatcher;
                this.EscapeCharacterPropMatcher = EscapeCharacterPropMatcher;
                this.SkipRowsPropMatcher = SkipRowsPropMatcher;
                this.CodePagePropMatcher = CodePagePropMatcher;
            }
        }
    }
}
