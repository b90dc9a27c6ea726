/*
 * Matches Python syntax-tree nodes against patterns, with one nested matcher class per node type,
 * each holding sub-matchers for that node's properties in declaration order. Match gives a single
 * answer: it checks the node's runtime type, runs each property matcher in turn, returns the first
 * failure unchanged, and otherwise folds every property result into one success with Combine.
 * MultiMatchCompound instead lazily enumerates every way the properties can match, nesting one
 * loop per property so each later property is matched under the bindings the earlier ones
 * produced. GenerateMatchinePattern writes the same structure out as pattern text, and an optional
 * property matches only when its presence in the node agrees with whether the pattern specifies
 * it.
 */
#nullable disable
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyAtomStringsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node is a PyAtomStrings and matches its LitStringOptBackSlash sequence
            /// from index 0; any other node type yields MatchResult.Fail, while a failing sequence
            /// match is returned as is, so the caller sees the sequence matcher's own failure
            /// result rather than the shared Fail value.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyAtomStrings)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyAtomStrings)compound;
                    // Seeds the accumulated result with a success so each property result can be
                    // folded in with Combine; without a seed there would be nothing to combine the
                    // first property into.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The property is cast to the sequence interface the sequence matcher expects,
                    // and the start index 0 makes it begin at the first element of the property's
                    // sequence.
                    propResult2 = LitStringOptBackSlashPropMatcher.Match(0, (Zenletia.Common.AST.ISequence<Snowflake.SnowConvert.Python.AST.PyLitStringOptBackSlash>)castedCompound2.LitStringOptBackSlash);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    // A node of the wrong type fails before any property matcher runs, so property
                    // matchers only ever see children of the node type this class handles.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Lazily yields one result per way the sequence can match, each built on currBs; if
            /// the node is not a PyAtomStrings the enumeration is simply empty, which callers see
            /// as no match rather than as a failure value.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyAtomStrings)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyAtomStrings)compound;
                    foreach (var bs2 in LitStringOptBackSlashPropMatcher.MultiMatch(0, (Zenletia.Common.AST.ISequence<Snowflake.SnowConvert.Python.AST.PyLitStringOptBackSlash>)castedCompound2.LitStringOptBackSlash, accBs2, ctxt))
                    {
                        // accBs2 takes each yielded alternative in turn; with a single property
                        // every alternative is passed through unchanged, so the number of results
                        // equals the number of ways the sequence matches.
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            /// <summary>
            /// Writes the type name, the property label and then the sequence matcher's own text.
            /// If the sequence matcher appends S, the builder receives (PyAtomStrings _:
            /// ((@`_.LitStringOptBackSlash` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAtomStrings _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LitStringOptBackSlash` :");
                LitStringOptBackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyAtomTuple node by handing its Tuple property to one child matcher given to
        /// the constructor.
        /// </summary>
        public class PyAtomTupleMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the Tuple child; it is applied with MatchCompound and
            /// MultiMatchCompound, so it receives a node rather than an atom value.
            /// </summary>
            private IMatcher TuplePropMatcher;
            public PyAtomTupleMatcher(IMatcher TuplePropMatcher)
            {
                this.TuplePropMatcher = TuplePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyAtomTuple)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyAtomTuple)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The child's result decides the whole match: a failure here is returned
                    // directly, a success is combined into the seeded result.
                    propResult2 = TuplePropMatcher.MatchCompound(castedCompound2.Tuple);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyAtomTuple)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyAtomTuple)compound;
                    // Each binding set the Tuple matcher produces from currBs becomes one result
                    // here; if the Tuple matcher yields nothing, neither does this method.
                    foreach (var bs2 in TuplePropMatcher.MultiMatchCompound(castedCompound2.Tuple, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            /// <summary>
            /// If the Tuple matcher appends T, the builder receives (PyAtomTuple _: ((@`_.Tuple`
            /// :T))); the three closing parentheses close the property group, the property list and
            /// the whole pattern.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAtomTuple _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Tuple` :");
                TuplePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyBinaryExpr by checking five properties in order: the left operand, an
        /// optional BackSlash1, the operator, an optional BackSlash2 and the right operand.
        /// </summary>
        public class PyBinaryExprMatcher : BaseTypeMatcher
        {
            private IMatcher LeftExprPropMatcher;
            /// <summary>
            /// OptionMatcher carries a Specified flag saying whether the pattern constrains this
            /// property and an inner Matcher that is consulted only when the pattern specifies it
            /// and the node also has a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher;
            /// <summary>
            /// The operator is matched as an atom through MatchAtom and MultiMatchAtom, unlike the
            /// two operands, which are matched as child nodes.
            /// </summary>
            private IMatcher OperatorPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher;
            private IMatcher RightExprPropMatcher;
            public PyBinaryExprMatcher(IMatcher LeftExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher, IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher, IMatcher RightExprPropMatcher)
            {
                this.LeftExprPropMatcher = LeftExprPropMatcher;
                this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                this.RightExprPropMatcher = RightExprPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyBinaryExpr)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyBinaryExpr)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Properties are checked left to right and the first failure is returned at
                    // once, so later matchers never run after an earlier property fails; each
                    // property is matched independently here, so the order decides which failure
                    // result the caller receives.
                    propResult2 = LeftExprPropMatcher.MatchCompound(castedCompound2.LeftExpr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // Presence must agree: when the node has BackSlash1 and the pattern specifies
                    // it, the inner matcher decides; when neither has it, the property matches
                    // trivially.
                    if (castedCompound2.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                    {
                        propResult2 = BackSlash1PropMatcher.Matcher.MatchAtom(castedCompound2.BackSlash1.Value);
                    }
                    else
                    {
                        // For example, a node whose BackSlash1 is empty matches a pattern that
                        // leaves BackSlash1 unspecified, but fails against one that specifies it,
                        // and a node with a value fails against an unspecified pattern.
                        if (!castedCompound2.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                        {
                            propResult2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            // Either one-sided case lands here, using the shared Fail result
                            // rather than anything from the inner matcher, which is never called
                            // in this case.
                            propResult2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }

                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // The operator value is passed straight to MatchAtom; unlike the backslashes
                    // it is not optional, so there is no presence check.
                    propResult2 = OperatorPropMatcher.MatchAtom(castedCompound2.Operator);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // Same presence rule as BackSlash1, applied to the backslash after the
                    // operator.
                    if (castedCompound2.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                    {
                        propResult2 = BackSlash2PropMatcher.Matcher.MatchAtom(castedCompound2.BackSlash2.Value);
                    }
                    else
                    {
                        if (!castedCompound2.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                        {
                            propResult2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            propResult2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }

                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // Reached only when every earlier property succeeded; its result is folded in
                    // last to complete the combined success.
                    propResult2 = RightExprPropMatcher.MatchCompound(castedCompound2.RightExpr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates every combined binding set by nesting one loop per property in the same
            /// order as Match, passing the running accBs2 into each inner matcher so later
            /// properties are matched under the bindings chosen for earlier ones. With two ways to
            /// match LeftExpr and exactly one for each other property, two results are yielded, one
            /// per LeftExpr alternative.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyBinaryExpr)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyBinaryExpr)compound;
                    foreach (var bs2 in LeftExprPropMatcher.MultiMatchCompound(castedCompound2.LeftExpr, accBs2, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iter242;
                        // Each outer alternative resets accBs2 before the inner matchers are
                        // started, so bindings taken in inner loops for one alternative do not
                        // carry over into the next.
                        accBs2 = bs2;
                        if (castedCompound2.BackSlash1.HasValue && BackSlash1PropMatcher.Specified)
                        {
                            iter242 = BackSlash1PropMatcher.Matcher.MultiMatchAtom(castedCompound2.BackSlash1.Value, accBs2, ctxt);
                        }
                        else
                        {
                            if (!castedCompound2.BackSlash1.HasValue && !BackSlash1PropMatcher.Specified)
                            {
                                // With BackSlash1 absent on both sides there is nothing to bind,
                                // so the current bindings pass through as a one-element sequence
                                // and the loops below still run once.
                                iter242 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(accBs2);
                            }
                            else
                            {
                                // The presence mismatch depends only on the node and the pattern,
                                // not on the LeftExpr bindings, so it is hit on the first pass,
                                // before anything is yielded, and leaving the loop ends the
                                // enumeration with no results.
                                break;
                            }
                        }

                        foreach (var bs243 in iter242)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iter244;
                            accBs2 = bs243;
                            // The operator's alternatives are enumerated from the bindings left by
                            // BackSlash1; each one starts a fresh BackSlash2 check below.
                            foreach (var bs245 in OperatorPropMatcher.MultiMatchAtom(castedCompound2.Operator, accBs2, ctxt))
                            {
                                accBs2 = bs245;
                                if (castedCompound2.BackSlash2.HasValue && BackSlash2PropMatcher.Specified)
                                {
                                    iter244 = BackSlash2PropMatcher.Matcher.MultiMatchAtom(castedCompound2.BackSlash2.Value, accBs2, ctxt);
                                }
                                else
                                {
                                    if (!castedCompound2.BackSlash2.HasValue && !BackSlash2PropMatcher.Specified)
                                    {
                                        iter244 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(accBs2);
                                    }
                                    else
                                    {
                                        // Same presence rule for BackSlash2; yield break ends the
                                        // whole enumeration, and since the check does not depend
                                        // on bindings it fires before any result has been yielded.
                                        yield break;
                                    }
                                }

                                foreach (var bs246 in iter244)
                                {
                                    accBs2 = bs246;
                                    // The right operand is matched last, under the bindings from
                                    // all four earlier properties, and each of its alternatives is
                                    // a complete result.
                                    foreach (var bs247 in RightExprPropMatcher.MultiMatchCompound(castedCompound2.RightExpr, accBs2, ctxt))
                                    {
                                        accBs2 = bs247;
                                        // Enumeration is lazy, so deeper matchers run only as the
                                        // caller pulls further results, and a caller that stops
                                        // after the first result skips the remaining alternatives.
                                        yield return accBs2;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Properties are joined with &amp; in the same order as Match, and both option
            /// matchers are asked to write their part whether or not they are specified. With
            /// sub-patterns L, B1, O, B2 and R the output is (PyBinaryExpr _: ((@`_.LeftExpr`
            /// :L)&amp;(@`_.BackSlash1` :B1)&amp;(@`_.Operator` :O)&amp;(@`_.BackSlash2`
            /// :B2)&amp;(@`_.RightExpr` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBinaryExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeftExpr` :");
                LeftExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash1` :");
                BackSlash1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash2` :");
                BackSlash2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightExpr` :");
                RightExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyEmbededExpr through its single Comp child, which is matched as a child node.
        /// </summary>
        public class PyEmbededExprMatcher : BaseTypeMatcher
        {
            private IMatcher CompPropMatcher;
            public PyEmbededExprMatcher(IMatcher CompPropMatcher)
            {
                this.CompPropMatcher = CompPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyEmbededExpr)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyEmbededExpr)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The Comp result is the whole answer: its failure is returned as is, its
                    // success is combined into the seed.
                    propResult2 = CompPropMatcher.MatchCompound(castedCompound2.Comp);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyEmbededExpr)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyEmbededExpr)compound;
                    // Yields one result per way Comp matches under currBs, and nothing when the
                    // node is of another type.
                    foreach (var bs2 in CompPropMatcher.MultiMatchCompound(castedCompound2.Comp, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            /// <summary>
            /// If the Comp matcher appends C, the builder receives (PyEmbededExpr _: ((@`_.Comp`
            /// :C))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyEmbededExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Comp` :");
                CompPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyExprs node by running a typed sequence matcher over its Exprs list from
        /// index 0.
        /// </summary>
        public class PyExprsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Typed to PyExpr elements, so the Exprs property is passed without the cast used by
            /// the strings matcher above.
            /// </summary>
            private ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyExpr> ExprsPropMatcher;
            public PyExprsMatcher(ISeqMatcher<Snowflake.SnowConvert.Python.AST.PyExpr> ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyExprs)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyExprs)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Index 0 hands the sequence matcher the list from its first element; how an
                    // empty list is treated is decided by that matcher, not here.
                    propResult2 = ExprsPropMatcher.Match(0, castedCompound2.Exprs);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyExprs)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyExprs)compound;
                    // Every way the sequence matcher can align the pattern with the list becomes
                    // one result, built on currBs.
                    foreach (var bs2 in ExprsPropMatcher.MultiMatch(0, castedCompound2.Exprs, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyExprs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Exprs` :");
                ExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyFExprIf: a required FExpr child followed by an optional IfFExprElse child,
        /// which must be present in the node exactly when the pattern specifies it.
        /// </summary>
        public class PyFExprIfMatcher : BaseTypeMatcher
        {
            private IMatcher FExprPropMatcher;
            /// <summary>
            /// The optional part is a child node, so its inner matcher is applied with
            /// MatchCompound and MultiMatchCompound rather than the atom calls used for the binary
            /// expression's backslashes.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher IfFExprElsePropMatcher;
            public PyFExprIfMatcher(IMatcher FExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfFExprElsePropMatcher)
            {
                this.FExprPropMatcher = FExprPropMatcher;
                this.IfFExprElsePropMatcher = IfFExprElsePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyFExprIf)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyFExprIf)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    propResult2 = FExprPropMatcher.MatchCompound(castedCompound2.FExpr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // For example, a node with no IfFExprElse matches a pattern that leaves it
                    // unspecified by taking the trivial success below, and the same node fails
                    // against a pattern that specifies any IfFExprElse sub-pattern.
                    if (castedCompound2.IfFExprElse.HasValue && IfFExprElsePropMatcher.Specified)
                    {
                        propResult2 = IfFExprElsePropMatcher.Matcher.MatchCompound(castedCompound2.IfFExprElse.Value);
                    }
                    else
                    {
                        if (!castedCompound2.IfFExprElse.HasValue && !IfFExprElsePropMatcher.Specified)
                        {
                            propResult2 = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            propResult2 = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }

                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyFExprIf)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyFExprIf)compound;
                    foreach (var bs2 in FExprPropMatcher.MultiMatchCompound(castedCompound2.FExpr, accBs2, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> iter243;
                        accBs2 = bs2;
                        // The presence check sits inside the FExpr loop, so the IfFExprElse
                        // alternatives are enumerated under the bindings of each FExpr
                        // alternative.
                        if (castedCompound2.IfFExprElse.HasValue && IfFExprElsePropMatcher.Specified)
                        {
                            iter243 = IfFExprElsePropMatcher.Matcher.MultiMatchCompound(castedCompound2.IfFExprElse.Value, accBs2, ctxt);
                        }
                        else
                        {
                            if (!castedCompound2.IfFExprElse.HasValue && !IfFExprElsePropMatcher.Specified)
                            {
                                // Nothing to bind when both sides lack the optional part, so the
                                // FExpr bindings pass through as a single result.
                                iter243 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(accBs2);
                            }
                            else
                            {
                                // A presence mismatch is hit on the first FExpr alternative,
                                // before the yield below, so leaving the loop ends the enumeration
                                // with no results.
                                break;
                            }
                        }

                        foreach (var bs244 in iter243)
                        {
                            accBs2 = bs244;
                            yield return accBs2;
                        }
                    }
                }
            }

            /// <summary>
            /// If the sub-patterns append F and I, the builder receives (PyFExprIf _: ((@`_.FExpr`
            /// :F)&amp;(@`_.IfFExprElse` :I))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyFExprIf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FExpr` :");
                FExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfFExprElse` :");
                IfFExprElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyIfFExprElse by requiring both its FExpr and Expr children to match, in that
        /// order.
        /// </summary>
        public class PyIfFExprElseMatcher : BaseTypeMatcher
        {
            private IMatcher FExprPropMatcher;
            private IMatcher ExprPropMatcher;
            public PyIfFExprElseMatcher(IMatcher FExprPropMatcher, IMatcher ExprPropMatcher)
            {
                this.FExprPropMatcher = FExprPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyIfFExprElse)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyIfFExprElse)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    propResult2 = FExprPropMatcher.MatchCompound(castedCompound2.FExpr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                    // Expr is checked only after FExpr succeeded; either failure is returned as
                    // is, so the caller can tell which matcher's result it got.
                    propResult2 = ExprPropMatcher.MatchCompound(castedCompound2.Expr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyIfFExprElse)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyIfFExprElse)compound;
                    // The nested loops pair every FExpr alternative with every Expr alternative
                    // found under its bindings; two FExpr ways that each allow three Expr ways
                    // give six results.
                    foreach (var bs2 in FExprPropMatcher.MultiMatchCompound(castedCompound2.FExpr, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        foreach (var bs243 in ExprPropMatcher.MultiMatchCompound(castedCompound2.Expr, accBs2, ctxt))
                        {
                            accBs2 = bs243;
                            yield return accBs2;
                        }
                    }
                }
            }

            /// <summary>
            /// If the sub-patterns append F and E, the builder receives (PyIfFExprElse _:
            /// ((@`_.FExpr` :F)&amp;(@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIfFExprElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FExpr` :");
                FExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyStarBitwiseOr through its FExpr child alone, so the node matches exactly
        /// when that child does.
        /// </summary>
        public class PyStarBitwiseOrMatcher : BaseTypeMatcher
        {
            private IMatcher FExprPropMatcher;
            public PyStarBitwiseOrMatcher(IMatcher FExprPropMatcher)
            {
                this.FExprPropMatcher = FExprPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyStarBitwiseOr)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyStarBitwiseOr)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The FExpr result is returned directly on failure and combined into the
                    // seeded success otherwise.
                    propResult2 = FExprPropMatcher.MatchCompound(castedCompound2.FExpr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyStarBitwiseOr)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyStarBitwiseOr)compound;
                    // Yields each FExpr alternative built on currBs; a node of another type yields
                    // nothing.
                    foreach (var bs2 in FExprPropMatcher.MultiMatchCompound(castedCompound2.FExpr, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarBitwiseOr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FExpr` :");
                FExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a PyTypeHint through its Expr child alone, so the node matches exactly when that
        /// child does.
        /// </summary>
        public class PyTypeHintMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            public PyTypeHintMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is Snowflake.SnowConvert.Python.AST.PyTypeHint)
                {
                    var propResult2 = default(Zenletia.Common.Tools.Matching.IMatchResult);
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyTypeHint)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // The Expr result is returned directly on failure and combined into the seeded
                    // success otherwise.
                    propResult2 = ExprPropMatcher.MatchCompound(castedCompound2.Expr);
                    if (!propResult2.Success)
                    {
                        return propResult2;
                    }

                    result = result.Combine(propResult2);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return result;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                var accBs2 = currBs;
                if (compound is Snowflake.SnowConvert.Python.AST.PyTypeHint)
                {
                    var castedCompound2 = (Snowflake.SnowConvert.Python.AST.PyTypeHint)compound;
                    // One result per way the Expr child matches under currBs.
                    foreach (var bs2 in ExprPropMatcher.MultiMatchCompound(castedCompound2.Expr, accBs2, ctxt))
                    {
                        accBs2 = bs2;
                        yield return accBs2;
                    }
                }
            }

            /// <summary>
            /// If the Expr matcher appends E, the builder receives (PyTypeHint _: ((@`_.Expr`
            /// :E))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTypeHint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PyUnaryExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the property matchers given to the constructor in the order BackSlash1,
            /// Operator, BackSlash2, Expr; the two backslash matchers are OptionMatcher values, so
            /// each carries a Specified flag and an inner Matcher, like the optional matchers of
            /// PyBinaryExprMatcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher;
            private IMatcher OperatorPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher;
            private IMatcher ExprPropMatcher;
            public PyUnaryExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher BackSlash1PropMatcher, IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BackSlash2PropMatcher, IMatcher ExprPropMatcher)
            {
                this.BackSlash1PropMatcher = BackSlash1PropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.BackSlash2PropMatcher = BackSlash2PropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
        }
    }
}
