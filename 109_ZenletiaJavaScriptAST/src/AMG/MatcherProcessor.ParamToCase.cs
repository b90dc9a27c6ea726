/*
 * Pattern matchers for several JavaScript AST node types each check whether a node is of their
 * type and then test each of its properties with sub-matchers given to the constructor. Match
 * gives a single result: it stops at the first failing property and returns that property's
 * result, and folds successful results together with Combine. MultiMatchCompound threads a binding
 * state through the property matchers in declaration order and lazily yields every combination
 * that succeeds, so several alternatives can come from one node. GenerateMatchinePattern writes a
 * textual form of the pattern, nesting each sub-matcher's text under its property name.
 */
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

        #region Compound JSParam class matcher

        public partial class JSParamMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks a JSParam by its Name with NamePropMatcher and gives back a single result; a
            /// node of any other compound type fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSParam c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Name is matched as an atom through MatchAtom, not as a compound, so
                    // NamePropMatcher must handle atom values.
                    resultOfProp = NamePropMatcher.MatchAtom(c.Name);
                    if (!resultOfProp.Success)
                    {
                        // The failing property result goes back as it is, not replaced by
                        // MatchResult.Fail, so the caller sees exactly what the sub-matcher
                        // reported.
                        return resultOfProp;
                    }

                    // Folds the Name result into the starting success so that what the sub-match
                    // produced stays in the final result.
                    result = result.Combine(resultOfProp);
                }
                else
                {
                    // Any other node type fails without touching the sub-matcher.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Each result from NamePropMatcher.MultiMatchAtom becomes one yielded alternative; if
            /// the node is not a JSParam, or the name never matches, the sequence is empty and
            /// nothing is yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSParam c)
                {
                    // The incoming state currBs goes to the Name matcher, so bindings made earlier
                    // in the enumeration are kept and extended, not rebuilt.
                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(JSParam _: ((@`_.Name` :" then the Name matcher's own text, then three
            /// closing brackets; the opening and closing brackets must stay balanced if any part is
            /// changed.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSParam _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSParamList class matcher

        /// <summary>
        /// Matches a JSParamList by running a sequence matcher over its Params collection.
        /// </summary>
        public class JSParamListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over the parameter elements; it is handed the whole collection and
            /// a start index, not a single element.
            /// </summary>
            private ISeqMatcher<IJSParameter> ParamsPropMatcher;

            public JSParamListMatcher(ISeqMatcher<IJSParameter> ParamsPropMatcher)
            {
                this.ParamsPropMatcher = ParamsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSParamList c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Index 0 starts the sequence match at the first parameter, so the pattern is
                    // checked against the list from its start.
                    resultOfProp = ParamsPropMatcher.Match(0, c.Params);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSParamList c)
                {
                    // MultiMatch can give several results for one list, for example when a
                    // sequence pattern can split the elements in more than one way; each one is
                    // yielded as its own alternative.
                    foreach (var ParamsMatchResult in ParamsPropMatcher.MultiMatch(0, c.Params, currentResult, ctxt))
                    {
                        currentResult = ParamsMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // The text has the same shape as the JSParam form, with the Params sequence
                // matcher's text in place of the Name matcher.
                builder.Append("(");
                builder.Append("JSParamList _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Params` :");
                ParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSProgram class matcher

        /// <summary>
        /// Matches a JSProgram by running a sequence matcher over its Elements from the first
        /// element.
        /// </summary>
        public class JSProgramMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<IJSProgramElement> ElementsPropMatcher;

            public JSProgramMatcher(ISeqMatcher<IJSProgramElement> ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSProgram c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Only Elements is checked, so two programs with the same elements match the
                    // same way whatever else they hold.
                    resultOfProp = ElementsPropMatcher.Match(0, c.Elements);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSProgram c)
                {
                    // Each result of the sequence MultiMatch, started at index 0 with the current
                    // state, is passed on unchanged as one alternative.
                    foreach (var ElementsMatchResult in ElementsPropMatcher.MultiMatch(0, c.Elements, currentResult, ctxt))
                    {
                        currentResult = ElementsMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes "(JSProgram _: ((@`_.Elements` :" followed by the sequence matcher's text
                // and three closing brackets.
                builder.Append("(");
                builder.Append("JSProgram _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSReturn class matcher

        /// <summary>
        /// Matches a JSReturn whose Expr and Semicolon are both optional, using OptionMatcher
        /// instances that record whether the pattern asks for each property.
        /// </summary>
        public class JSReturnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// For each OptionMatcher, Specified says whether the pattern requires the property;
            /// Matcher is read only when Specified is true and the node has a value.
            /// </summary>
            private OptionMatcher ExprPropMatcher;
            private OptionMatcher SemicolonPropMatcher;

            public JSReturnMatcher(OptionMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSReturn c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;
                    // Presence in the node must agree with Specified in the pattern: both present
                    // means run the sub-matcher, both absent means trivial success, and any
                    // mismatch fails.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                    {
                        resultOfProp = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    }
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                    {
                        // The node has no Expr and the pattern asks for none, so this property
                        // counts as a success that adds nothing.
                        resultOfProp = new MatchResult(true);
                    }
                    else
                    {
                        // Example: a bare "return" node, which has no Expr, against a pattern
                        // whose Expr matcher is specified falls here and fails without checking
                        // Semicolon.
                        return MatchResult.Fail;
                    }

                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }
                    result = result.Combine(resultOfProp);
                    // Semicolon is checked by the same agreement rule but matched as an atom,
                    // while Expr above is matched as a compound.
                    if (c.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        resultOfProp = SemicolonPropMatcher.Matcher.MatchAtom(c.Semicolon.Value);
                    }
                    else if (!c.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        resultOfProp = new MatchResult(true);
                    }
                    else
                    {
                        // A semicolon present in the node but absent from the pattern, or the
                        // other way round, fails the whole JSReturn match.
                        return MatchResult.Fail;
                    }

                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }
                    // Success reaches this point only after both optional properties have passed,
                    // and the two results are combined in order.
                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates alternatives for Expr and then, inside each, alternatives for Semicolon,
            /// yielding one result per successful pair with state carried from Expr into Semicolon.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSReturn c)
                {
                    System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> ExprpropMatchResult;
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                        ExprpropMatchResult = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, currentResult, ctxt);
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                    {
                        // An absent Expr that the pattern does not ask for yields the current
                        // state exactly once, so the Semicolon step below still runs a single
                        // time.
                        ExprpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                    {
                        // A presence mismatch on Expr ends the sequence with nothing yielded.
                        yield break;
                    }

                    // Each Expr alternative resets currentResult before Semicolon is tried, so the
                    // Semicolon matcher always starts from that alternative's state and not from
                    // an earlier one.
                    foreach (var ExprMatchResult in ExprpropMatchResult)
                    {
                        currentResult = ExprMatchResult;
                        System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> SemicolonpropMatchResult;
                        if (c.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                            SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(c.Semicolon.Value, currentResult, ctxt);
                        else if (!c.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                            // As with Expr, an absent Semicolon that the pattern does not require
                            // passes the current state on as the only alternative.
                            SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                        {
                            // yield break ends the whole enumeration, not just this Expr
                            // alternative; the semicolon check does not depend on the Expr result,
                            // so every other Expr alternative would fail the same way.
                            yield break;
                        }

                        foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                        {
                            currentResult = SemicolonMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Expr and Semicolon parts as two bracketed groups joined by "&amp;", each
            /// tagged with its property name, inside the "(JSReturn _: (" wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSReturn _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSetterPropertyAssignment class matcher

        /// <summary>
        /// Matches a JSSetterPropertyAssignment by checking PropertyName as an atom, and Param and
        /// Body as compounds, in that order.
        /// </summary>
        public class JSSetterPropertyAssignmentMatcher : BaseTypeMatcher
        {
            private IMatcher PropertyNamePropMatcher;
            private IMatcher ParamPropMatcher;
            private IMatcher BodyPropMatcher;

            public JSSetterPropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher ParamPropMatcher, IMatcher BodyPropMatcher)
            {
                // The three matchers are kept as given and none is checked for null here, so every
                // one of them must be set for Match and MultiMatch to work.
                this.PropertyNamePropMatcher = PropertyNamePropMatcher;
                this.ParamPropMatcher = ParamPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSetterPropertyAssignment c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Property order is fixed: a failure on PropertyName returns before Param or
                    // Body are looked at, so a later matcher runs only after the earlier ones
                    // pass.
                    resultOfProp = PropertyNamePropMatcher.MatchAtom(c.PropertyName);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                    // Param is matched as a compound node, unlike PropertyName, which uses
                    // MatchAtom.
                    resultOfProp = ParamPropMatcher.MatchCompound(c.Param);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                    // Body is checked last; its success adds the last part to the combined result.
                    resultOfProp = BodyPropMatcher.MatchCompound(c.Body);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSetterPropertyAssignment c)
                {
                    // Three nested loops give the cross product of alternatives: for example, two
                    // PropertyName results, each with one Param result and two Body results, give
                    // four yielded results.
                    foreach (var PropertyNameMatchResult in PropertyNamePropMatcher.MultiMatchAtom(c.PropertyName, currentResult, ctxt))
                    {
                        currentResult = PropertyNameMatchResult;
                        foreach (var ParamMatchResult in ParamPropMatcher.MultiMatchCompound(c.Param, currentResult, ctxt))
                        {
                            currentResult = ParamMatchResult;
                            // Body matching starts from the state left by the chosen PropertyName
                            // and Param alternatives, so bindings made earlier are seen by later
                            // parts.
                            foreach (var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
                            {
                                currentResult = BodyMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Three property groups are joined by "&amp;" in the same order as matching:
            /// PropertyName, Param, Body.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSSetterPropertyAssignment _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.PropertyName` :");
                PropertyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Param` :");
                ParamPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSimpleLiteralExpr class matcher

        /// <summary>
        /// Matches a JSSimpleLiteralExpr by checking its Literal value as an atom.
        /// </summary>
        public class JSSimpleLiteralExprMatcher : BaseTypeMatcher
        {
            private IMatcher LiteralPropMatcher;

            public JSSimpleLiteralExprMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSimpleLiteralExpr c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Literal uses MatchAtom, so the sub-matcher compares the literal value and
                    // not a nested node.
                    resultOfProp = LiteralPropMatcher.MatchAtom(c.Literal);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSimpleLiteralExpr c)
                {
                    // Each Literal alternative from the atom MultiMatch is passed on as it is; a
                    // non-literal node yields nothing.
                    foreach (var LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(c.Literal, currentResult, ctxt))
                    {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes "(JSSimpleLiteralExpr _: ((@`_.Literal` :" then the literal matcher's
                // text and three closing brackets.
                builder.Append("(");
                builder.Append("JSSimpleLiteralExpr _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSingleAccess class matcher

        /// <summary>
        /// Matches a JSSingleAccess by checking its Name as an atom, in the same way as
        /// JSParamMatcher.
        /// </summary>
        public class JSSingleAccessMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;

            public JSSingleAccessMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSingleAccess c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Only Name is tested, so the result depends on the type check and this one
                    // atom.
                    resultOfProp = NamePropMatcher.MatchAtom(c.Name);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSingleAccess c)
                {
                    // Name alternatives start from the incoming state; an empty sequence from the
                    // Name matcher means no result for this node.
                    foreach (var NameMatchResult in NamePropMatcher.MultiMatchAtom(c.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// The text layout matches the JSParam form apart from the type name.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSSingleAccess _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSuper class matcher

        /// <summary>
        /// Matches any JSSuper node; it has no sub-matchers, so the type check alone decides the
        /// result.
        /// </summary>
        public class JSSuperMatcher : BaseTypeMatcher
        {
            public JSSuperMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSuper c)
                {
                    // With no properties to check, a JSSuper always gives a plain success with
                    // nothing combined into it.
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSuper c)
                {
                    // A JSSuper node yields the incoming state exactly once and unchanged, since
                    // there are no properties that could bind anything; other node types yield
                    // nothing.
                    yield return currentResult;
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // With no properties the text is only "(JSSuper _)", without the ": (" property
                // block that the other matchers write.
                builder.Append("(");
                builder.Append("JSSuper _");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSwitch class matcher

        /// <summary>
        /// Matches a JSSwitch by checking its Expr as a compound and then its Sections with a
        /// sequence matcher.
        /// </summary>
        public class JSSwitchMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            private ISeqMatcher<JSSwitchSection> SectionsPropMatcher;

            public JSSwitchMatcher(IMatcher ExprPropMatcher, ISeqMatcher<JSSwitchSection> SectionsPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.SectionsPropMatcher = SectionsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSwitch c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Expr is checked first; if it fails, the sections are never looked at and the
                    // Expr result is returned.
                    resultOfProp = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                    // Sections are matched as a sequence from index 0, so the section pattern is
                    // checked from the first section.
                    resultOfProp = SectionsPropMatcher.Match(0, c.Sections);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSwitch c)
                {
                    // For each Expr alternative, every Sections alternative is tried starting from
                    // the state that Expr produced, yielding one result per successful pair.
                    foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        foreach (var SectionsMatchResult in SectionsPropMatcher.MultiMatch(0, c.Sections, currentResult, ctxt))
                        {
                            currentResult = SectionsMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the Expr and Sections groups joined by "&amp;", each under its property name,
            /// inside the "(JSSwitch _: (" wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSSwitch _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sections` :");
                SectionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSSwitchSection class matcher

        /// <summary>
        /// Matches a JSSwitchSection by checking its Labels sequence and then its Stats sequence,
        /// each from its first element.
        /// </summary>
        public class JSSwitchSectionMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<JSSwitchLabel> LabelsPropMatcher;
            private ISeqMatcher<JSStat> StatsPropMatcher;

            public JSSwitchSectionMatcher(ISeqMatcher<JSSwitchLabel> LabelsPropMatcher, ISeqMatcher<JSStat> StatsPropMatcher)
            {
                this.LabelsPropMatcher = LabelsPropMatcher;
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSSwitchSection c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Labels are checked before statements; a failed label match returns at once
                    // with that result.
                    resultOfProp = LabelsPropMatcher.Match(0, c.Labels);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                    // Stats are checked only after Labels have passed, again from index 0.
                    resultOfProp = StatsPropMatcher.Match(0, c.Stats);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSSwitchSection c)
                {
                    // Labels alternatives are enumerated first, and each one's state is fed into
                    // the Stats sequence match.
                    foreach (var LabelsMatchResult in LabelsPropMatcher.MultiMatch(0, c.Labels, currentResult, ctxt))
                    {
                        currentResult = LabelsMatchResult;
                        // Only pairs in which both sequences succeed are yielded; a label
                        // alternative whose statements never match gives nothing.
                        foreach (var StatsMatchResult in StatsPropMatcher.MultiMatch(0, c.Stats, currentResult, ctxt))
                        {
                            currentResult = StatsMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Labels and Stats groups are written in matching order and joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSSwitchSection _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Labels` :");
                LabelsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        #endregion

        #region Compound JSCase class matcher

        public partial class JSCaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Expr of a JSCase, applied as a compound node.
            /// </summary>
            private IMatcher ExprPropMatcher;

            public JSCaseMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a JSCase whose Expr passes ExprPropMatcher; otherwise it returns
            /// the Expr result or a type failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is JSCase c)
                {
                    result = new MatchResult(true);
                    IMatchResult resultOfProp;

                    // Expr is the only property checked here, so its result alone decides the
                    // outcome after the type check.
                    resultOfProp = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!resultOfProp.Success)
                    {
                        return resultOfProp;
                    }

                    result = result.Combine(resultOfProp);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields one result per Expr alternative, each starting from the incoming state; a
            /// node of another type gives an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Common.Tools.Matching.IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSCase c)
                {
                    foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
            }

        }

        #endregion
    }
}
