/*
 * Builds matchers that test whether a Python AST node has one given node type and whether its
 * child properties satisfy sub-matchers passed to the constructor, covering list, tuple, literal,
 * single-access, factor, power and sum nodes. Most matchers here offer three entry points. Match
 * checks the properties in a fixed order and stops at the first failure. MultiMatchCompound lazily
 * enumerates every combination of sub-matcher results, nesting one loop per property and passing
 * the running result from each property into the next. GenerateMatchinePattern writes a text
 * pattern of the same shape by recursing into the sub-matchers. Optional properties, held in an
 * OptionMatcher, succeed only when the node value and the sub-matcher are both present or both
 * absent.
 */
namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class PyExprAtomExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for a PyExprAtomExpr as its AnAtom and Trailers property patterns
            /// joined by '&amp;'. With sub-patterns A and T the output is (PyExprAtomExpr _:
            /// ((@`_.AnAtom` :A)&amp;(@`_.Trailers` :T))). Each sub-matcher appends straight into
            /// the same builder, so nothing is returned and the caller reads the builder
            /// afterwards.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The underscore stands for the node being matched, and each property reference
                // below is written relative to it as _.Name.
                builder.Append("PyExprAtomExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AnAtom` :");
                AnAtomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Trailers` :");
                TrailersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyListExpr nodes through their optional Elements property. The sub-matcher is an
        /// OptionMatcher, so a pattern can either require Elements to be present and matching, or
        /// require it to be absent.
        /// </summary>
        public class PyListExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Specified says whether the pattern expects a value. Matcher is consulted only when
            /// Specified is true and the node actually has Elements.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher ElementsPropMatcher;
            /// <summary>
            /// Sub-matchers are stored as given and not checked, so a null argument shows up only
            /// when a matching or pattern method dereferences it.
            /// </summary>
            public PyListExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a PyListExpr. Otherwise it starts
            /// from a successful seed result and folds the Elements outcome into it with Combine.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                // The type test uses is, so subclasses of PyListExpr are accepted too; the same
                // holds for every type test in these matchers.
                if ((compound is PyListExpr))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyListExpr compatCompound = ((PyListExpr)(compound));
                    // Seeds the accumulator with a successful result so each property outcome can
                    // be folded in with Combine.
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // There are three cases. If Elements is present and a sub-matcher is
                    // specified, matching is delegated to that sub-matcher. If Elements is absent
                    // and nothing is specified, the property counts as a success. Any mismatch
                    // fails, for example a list with Elements checked against a pattern that
                    // specifies none.
                    if (compatCompound.Elements.HasValue && ElementsPropMatcher.Specified)
                    {
                        tempMatch = ElementsPropMatcher.Matcher.MatchCompound(compatCompound.Elements.Value);
                    }
                    else if (!compatCompound.Elements.HasValue && !ElementsPropMatcher.Specified)
                    {
                        tempMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                        tempMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // A failed property result is returned as it is rather than replaced by
                    // MatchResult.Fail, so the caller receives whatever the sub-matcher reported.
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            /// <summary>
            /// Runs lazily: nothing executes until the caller iterates. A node of another type
            /// produces an empty sequence, not a Fail result. currBs is the result accumulated so
            /// far and is handed to the Elements sub-matcher, so its alternatives extend the
            /// caller's state instead of starting fresh.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // currentResult starts as currBs so that, when the property is absent on both
                // sides, the incoming result passes through unchanged.
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyListExpr))
                {
                    PyListExpr compatCompound = ((PyListExpr)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ElementspropMatchResult;
                    // Uses the same three cases as Match, but a mismatch ends the sequence with
                    // yield break, so zero results come out. When both sides are absent,
                    // currentResult is wrapped with SingleElementSequence so the loop below still
                    // has something to yield.
                    if (compatCompound.Elements.HasValue && ElementsPropMatcher.Specified)
                        ElementspropMatchResult = ElementsPropMatcher.Matcher.MultiMatchCompound(compatCompound.Elements.Value, currentResult, ctxt);
                    else if (!compatCompound.Elements.HasValue && !ElementsPropMatcher.Specified)
                    {
                        ElementspropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                        yield break;
                    // Each alternative from the sub-matcher becomes one result of this matcher. If
                    // the sub-matcher finds three ways to match Elements, this method yields three
                    // results.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult ElementsMatchResult in ElementspropMatchResult)
                    {
                        currentResult = ElementsMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// Produces (PyListExpr _: ((@`_.Elements` :E))), where E is whatever the OptionMatcher
            /// writes. The OptionMatcher's pattern is written whether or not it is Specified.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyListExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PySimpleLiteralExpr nodes by applying a sub-matcher to the Literal property.
        /// There is no optional case here, so the sub-matcher always runs once the type check
        /// passes.
        /// </summary>
        public class PySimpleLiteralExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;
            public PySimpleLiteralExprMatcher(Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PySimpleLiteralExpr))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PySimpleLiteralExpr compatCompound = ((PySimpleLiteralExpr)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Literal goes through MatchAtom, not MatchCompound, so LiteralPropMatcher is
                    // consulted through its atom entry point.
                    tempMatch = LiteralPropMatcher.MatchAtom(compatCompound.Literal);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            /// <summary>
            /// Yields one result for each way the literal sub-matcher accepts Literal given currBs.
            /// A rejected literal or a node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PySimpleLiteralExpr))
                {
                    PySimpleLiteralExpr compatCompound = ((PySimpleLiteralExpr)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(compatCompound.Literal, currentResult, ctxt))
                    {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern L the output is (PySimpleLiteralExpr _: ((@`_.Literal` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySimpleLiteralExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Has the same shape as the literal matcher, applied to the Name property of
        /// PySingleAccess nodes through the atom entry points MatchAtom and MultiMatchAtom.
        /// </summary>
        public class PySingleAccessMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            public PySingleAccessMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PySingleAccess))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PySingleAccess compatCompound = ((PySingleAccess)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // A failing Name match is returned straight away; success is combined into the
                    // seed result.
                    tempMatch = NamePropMatcher.MatchAtom(compatCompound.Name);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PySingleAccess))
                {
                    PySingleAccess compatCompound = ((PySingleAccess)(compound));
                    // currentResult is reassigned to each alternative before it is yielded. The
                    // enumerator in this foreach was created from the original currBs, so the
                    // reassignment does not feed back into the sub-matcher.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(compatCompound.Name, currentResult, ctxt))
                    {
                        currentResult = NameMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern N the output is (PySingleAccess _: ((@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySingleAccess _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Mirrors PyListExprMatcher for PyTupleExpr nodes with an optional Elements property. The
        /// two differ only in the node type they test and the type name they write into the
        /// pattern.
        /// </summary>
        public class PyTupleExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher ElementsPropMatcher;
            public PyTupleExprMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PyTupleExpr))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyTupleExpr compatCompound = ((PyTupleExpr)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Worked case: a tuple whose Elements has no value, matched with an
                    // OptionMatcher whose Specified is false, takes the second branch and succeeds
                    // without calling any sub-matcher.
                    if (compatCompound.Elements.HasValue && ElementsPropMatcher.Specified)
                    {
                        tempMatch = ElementsPropMatcher.Matcher.MatchCompound(compatCompound.Elements.Value);
                    }
                    else if (!compatCompound.Elements.HasValue && !ElementsPropMatcher.Specified)
                    {
                        tempMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                        tempMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }
            
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyTupleExpr))
                {
                    PyTupleExpr compatCompound = ((PyTupleExpr)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> ElementspropMatchResult;
                    // A mismatch between the node and the OptionMatcher leaves the sequence empty.
                    // There is no failed result to inspect, only the absence of results.
                    if (compatCompound.Elements.HasValue && ElementsPropMatcher.Specified)
                        ElementspropMatchResult = ElementsPropMatcher.Matcher.MultiMatchCompound(compatCompound.Elements.Value, currentResult, ctxt);
                    else if (!compatCompound.Elements.HasValue && !ElementsPropMatcher.Specified)
                    {
                        ElementspropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                        yield break;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult ElementsMatchResult in ElementspropMatchResult)
                    {
                        currentResult = ElementsMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyTupleExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyDoubleStarFactor nodes by matching their Factor child as a compound.
        /// FactorPropMatcher is consulted through its compound entry points and may itself be any
        /// compound matcher.
        /// </summary>
        public class PyDoubleStarFactorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher;
            public PyDoubleStarFactorMatcher(Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher)
            {
                this.FactorPropMatcher = FactorPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PyDoubleStarFactor))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyDoubleStarFactor compatCompound = ((PyDoubleStarFactor)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Factor is handed to MatchCompound, so a failure anywhere in the nested
                    // pattern surfaces here and is returned unchanged.
                    tempMatch = FactorPropMatcher.MatchCompound(compatCompound.Factor);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyDoubleStarFactor))
                {
                    PyDoubleStarFactor compatCompound = ((PyDoubleStarFactor)(compound));
                    // The number of results equals the number of ways FactorPropMatcher matches
                    // Factor under currBs.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult FactorMatchResult in FactorPropMatcher.MultiMatchCompound(compatCompound.Factor, currentResult, ctxt))
                    {
                        currentResult = FactorMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDoubleStarFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Factor` :");
                FactorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyFactorOp nodes on two required properties, an atom-valued Operator and a
        /// compound Factor. Operator is checked first in every entry point, and the pattern writes
        /// the properties in the same order.
        /// </summary>
        public class PyFactorOpMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher;
            public PyFactorOpMatcher(Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher)
            {
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.FactorPropMatcher = FactorPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PyFactorOp))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyFactorOp compatCompound = ((PyFactorOp)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Operator is cast to Atom and Factor to ICompound before matching, and each
                    // goes through the atom or compound entry point respectively. Because Operator
                    // is checked first, a wrong operator fails before the Factor subtree is
                    // visited.
                    tempMatch = OperatorPropMatcher.MatchAtom((Zenletia.Common.AST.Atom)compatCompound.Operator);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                    tempMatch = FactorPropMatcher.MatchCompound((Zenletia.Common.AST.ICompound)compatCompound.Factor);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    // Combine has now run once for each property, so the final result carries both
                    // the operator and the factor outcomes.
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            /// <summary>
            /// The nested loops give the cross product of alternatives, with each Operator result
            /// seeding a separate Factor enumeration. Two Operator results with three Factor
            /// results each give six yielded results. An Operator result for which Factor has no
            /// match contributes nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyFactorOp))
                {
                    PyFactorOp compatCompound = ((PyFactorOp)(compound));
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult OperatorMatchResult in OperatorPropMatcher.MultiMatchAtom(compatCompound.Operator, currentResult, ctxt))
                    {
                        currentResult = OperatorMatchResult;
                        // The Factor enumeration starts from the Operator result just assigned, so
                        // the operator match is visible while the factor is matched.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult FactorMatchResult in FactorPropMatcher.MultiMatchCompound(compatCompound.Factor, currentResult, ctxt))
                        {
                            currentResult = FactorMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns O and F the output is (PyFactorOp _: ((@`_.Operator`
            /// :O)&amp;(@`_.Factor` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyFactorOp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Factor` :");
                FactorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyFactorPower nodes by passing their Power child to a compound sub-matcher. It
        /// adds only the type check and the surrounding pattern text.
        /// </summary>
        public class PyFactorPowerMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher PowerPropMatcher;
            public PyFactorPowerMatcher(Zenletia.Common.Tools.Matching.IMatcher PowerPropMatcher)
            {
                this.PowerPropMatcher = PowerPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PyFactorPower))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyFactorPower compatCompound = ((PyFactorPower)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    tempMatch = PowerPropMatcher.MatchCompound(compatCompound.Power);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyFactorPower))
                {
                    PyFactorPower compatCompound = ((PyFactorPower)(compound));
                    // Each way PowerPropMatcher matches Power under currBs becomes one result; no
                    // match means no results.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult PowerMatchResult in PowerPropMatcher.MultiMatchCompound(compatCompound.Power, currentResult, ctxt))
                    {
                        currentResult = PowerMatchResult;
                        yield return currentResult;
                    }
                }
            }

            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyFactorPower _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Power` :");
                PowerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PyPower nodes on a required Primary child and an optional DoubleStarFactor child
        /// held in an OptionMatcher. Primary is always matched first. The optional child then
        /// follows the present-or-absent rules used for list and tuple elements.
        /// </summary>
        public class PyPowerMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher PrimaryPropMatcher;
            /// <summary>
            /// This is an OptionMatcher rather than an IMatcher because DoubleStarFactor may be
            /// missing. A pattern that specifies it rejects nodes without it, and a pattern that
            /// leaves it unspecified rejects nodes that have it.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DoubleStarFactorPropMatcher;
            public PyPowerMatcher(Zenletia.Common.Tools.Matching.IMatcher PrimaryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DoubleStarFactorPropMatcher)
            {
                this.PrimaryPropMatcher = PrimaryPropMatcher;
                this.DoubleStarFactorPropMatcher = DoubleStarFactorPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PyPower))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PyPower compatCompound = ((PyPower)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Primary is required. Its sub-matcher always runs, and a failure returns
                    // before DoubleStarFactor is looked at.
                    tempMatch = PrimaryPropMatcher.MatchCompound(compatCompound.Primary);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                    // Worked case: for a PyPower node that has a DoubleStarFactor, checked against
                    // an OptionMatcher whose Specified is false, Primary may match, but the else
                    // branch sets tempMatch to Fail and that Fail is returned.
                    if (compatCompound.DoubleStarFactor.HasValue && DoubleStarFactorPropMatcher.Specified)
                    {
                        tempMatch = DoubleStarFactorPropMatcher.Matcher.MatchCompound(compatCompound.DoubleStarFactor.Value);
                    }
                    else if (!compatCompound.DoubleStarFactor.HasValue && !DoubleStarFactorPropMatcher.Specified)
                    {
                        tempMatch = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                        tempMatch = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PyPower))
                {
                    PyPower compatCompound = ((PyPower)(compound));
                    // Each Primary alternative seeds its own DoubleStarFactor step, so results
                    // come out grouped by Primary alternative.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult PrimaryMatchResult in PrimaryPropMatcher.MultiMatchCompound(compatCompound.Primary, currentResult, ctxt))
                    {
                        currentResult = PrimaryMatchResult;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> DoubleStarFactorpropMatchResult;
                        // The presence test depends only on the node and the OptionMatcher, not on
                        // the Primary result, so it gives the same answer on every pass. When it
                        // mismatches, yield break ends the whole enumeration on the first pass,
                        // before anything is yielded.
                        if (compatCompound.DoubleStarFactor.HasValue && DoubleStarFactorPropMatcher.Specified)
                            DoubleStarFactorpropMatchResult = DoubleStarFactorPropMatcher.Matcher.MultiMatchCompound(compatCompound.DoubleStarFactor.Value, currentResult, ctxt);
                        else if (!compatCompound.DoubleStarFactor.HasValue && !DoubleStarFactorPropMatcher.Specified)
                        {
                            // With no factor on either side, the Primary result is passed on as
                            // the only result for this pass.
                            DoubleStarFactorpropMatchResult = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                            yield break;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult DoubleStarFactorMatchResult in DoubleStarFactorpropMatchResult)
                        {
                            currentResult = DoubleStarFactorMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// The DoubleStarFactor part, including its @`_.DoubleStarFactor` text, is written
            /// whether or not the option is Specified. With P and D the output is (PyPower _:
            /// ((@`_.Primary` :P)&amp;(@`_.DoubleStarFactor` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyPower _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Primary` :");
                PrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DoubleStarFactor` :");
                DoubleStarFactorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PySumOpTerm nodes on three required properties, Term, Operator and Sum, checked
        /// in that order. Sum is matched as a compound, so SumPropMatcher may itself be another sum
        /// matcher.
        /// </summary>
        public class PySumOpTermMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher TermPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher SumPropMatcher;
            public PySumOpTermMatcher(Zenletia.Common.Tools.Matching.IMatcher TermPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SumPropMatcher)
            {
                this.TermPropMatcher = TermPropMatcher;
                this.OperatorPropMatcher = OperatorPropMatcher;
                this.SumPropMatcher = SumPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PySumOpTerm))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PySumOpTerm compatCompound = ((PySumOpTerm)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Term, Operator and Sum are tried in order and the first failure is returned,
                    // so later properties are never examined once one fails. For example, a node
                    // whose Term matches but whose Operator does not never reaches SumPropMatcher.
                    tempMatch = TermPropMatcher.MatchCompound(compatCompound.Term);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                    tempMatch = OperatorPropMatcher.MatchAtom(compatCompound.Operator);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                    tempMatch = SumPropMatcher.MatchCompound(compatCompound.Sum);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PySumOpTerm))
                {
                    PySumOpTerm compatCompound = ((PySumOpTerm)(compound));
                    // Three nested loops pass the running result from Term to Operator to Sum and
                    // yield only from the innermost loop, so each yielded result covers all three
                    // properties. If Term gives 2 alternatives, Operator 1 for each, and Sum 2 for
                    // each, then 2 × 1 × 2 = 4 results are yielded.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult TermMatchResult in TermPropMatcher.MultiMatchCompound(compatCompound.Term, currentResult, ctxt))
                    {
                        currentResult = TermMatchResult;
                        // Operator is matched as an atom through MultiMatchAtom, while Term and
                        // Sum use MultiMatchCompound.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult OperatorMatchResult in OperatorPropMatcher.MultiMatchAtom(compatCompound.Operator, currentResult, ctxt))
                        {
                            currentResult = OperatorMatchResult;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult SumMatchResult in SumPropMatcher.MultiMatchCompound(compatCompound.Sum, currentResult, ctxt))
                            {
                                currentResult = SumMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns T, O and S the output is (PySumOpTerm _: ((@`_.Term`
            /// :T)&amp;(@`_.Operator` :O)&amp;(@`_.Sum` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySumOpTerm _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Term` :");
                TermPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                OperatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sum` :");
                SumPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches PySumTerm nodes, which carry a single Term child, by passing that child to a
        /// compound sub-matcher.
        /// </summary>
        public class PySumTermMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.IMatcher TermPropMatcher;
            public PySumTermMatcher(Zenletia.Common.Tools.Matching.IMatcher TermPropMatcher)
            {
                this.TermPropMatcher = TermPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult localresult;
                if ((compound is PySumTerm))
                {
                    Zenletia.Common.Tools.Matching.IMatchResult tempMatch;
                    PySumTerm compatCompound = ((PySumTerm)(compound));
                    localresult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    tempMatch = TermPropMatcher.MatchCompound(compatCompound.Term);
                    if (!tempMatch.Success)
                    {
                        return tempMatch;
                    }
                    localresult = localresult.Combine(tempMatch);
                }
                else
                {
                    localresult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return localresult;
            }

            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult currentResult = currBs;
                if ((compound is PySumTerm))
                {
                    PySumTerm compatCompound = ((PySumTerm)(compound));
                    // Yields one result for each way TermPropMatcher matches Term starting from
                    // currBs.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult TermMatchResult in TermPropMatcher.MultiMatchCompound(compatCompound.Term, currentResult, ctxt))
                    {
                        currentResult = TermMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern X the output is (PySumTerm _: ((@`_.Term` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySumTerm _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Term` :");
                TermPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PyTermFactorMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Holds the sub-matcher for the Factor property, set once by the constructor below.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher;
            public PyTermFactorMatcher(Zenletia.Common.Tools.Matching.IMatcher FactorPropMatcher)
            {
                this.FactorPropMatcher = FactorPropMatcher;
            }
        }
    }
}
