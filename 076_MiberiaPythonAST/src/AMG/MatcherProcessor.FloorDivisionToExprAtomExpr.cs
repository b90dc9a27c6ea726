/*
 * Builds matchers that test nodes of types such as PyGreaterThan, PyIn, PyModulo, PyDictExpr and
 * PyExprAtomExpr against sub-patterns, one child matcher per node property. Each matcher first
 * checks the compound's runtime type and then hands each property, in a fixed order, to its child
 * matcher. Match returns one combined result and stops at the first property that fails.
 * MultiMatchCompound lazily lists every combination of child results, passing the running result
 * from one property on to the next. GenerateMatchinePattern writes a textual pattern into a shared
 * StringBuilder by recursing into the child matchers.
 */
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region PyFloorDivision

        public partial class PyFloorDivisionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Writes the pattern for a PyFloorDivision node: the type name, then the Left and
            /// Right clauses joined by `&amp;`. When the child patterns render as A and B, the
            /// output is (PyFloorDivision _: ((@`_.Left` :A)&amp;(@`_.Right` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The `_` written here is the same name that the `_.Left` and `_.Right` paths
                // below start from.
                builder.Append("PyFloorDivision _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                // The child matcher appends straight into the same builder, so nested nodes
                // produce nested parentheses in a single pass with no intermediate strings.
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The `&` sits between the two fully closed property clauses, so each clause stays
                // a complete parenthesised unit.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the opener after the colon and the outermost opener;
                // dropping either leaves the pattern unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyFloorDivision
        #region PyGreaterThan

        /// <summary>
        /// Code coverage tools skip this class and its members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyGreaterThanMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Stores both child matchers exactly as given, with no null check. A null matcher
            /// shows up only later, as a NullReferenceException the first time a match or pattern
            /// method calls through it.
            /// </summary>
            public PyGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Returns a single result for a PyGreaterThan node, or MatchResult.Fail for any other
            /// compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A type test with `is` is false for null, so a null compound also falls through
                // to MatchResult.Fail without calling either child matcher.
                if (compound is PyGreaterThan)
                {
                    var node = (PyGreaterThan)compound;

                    // Starts from a successful result, so the first Combine has a value to fold
                    // the Left result into.
                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    // On failure the child's own result is returned, not MatchResult.Fail, so the
                    // caller sees what the child reported, and Right is never tried.
                    if (!tempResult.Success)
                        return tempResult;
                    // Combine returns a value that is assigned back to r, so each property's
                    // result builds on the one accumulated before it.
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    // Reached only when both properties succeed; r then holds the start value
                    // combined with Left and then with Right.
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// This is an iterator, so nothing runs until the caller enumerates it. A compound that
            /// is not a PyGreaterThan yields an empty sequence rather than a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyGreaterThan)
                {
                    var node = (PyGreaterThan)compound;

                    // Each result from the Left matcher becomes the starting result for a fresh
                    // enumeration of the Right matcher. The output is the cross product of both,
                    // ordered with Left in the outer loop.
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        // This assignment must come before the inner call. Otherwise Right would
                        // be seeded with the last Right result of the previous Left pass instead
                        // of the current Left result.
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Example: if Left yields L1 and L2 and Right yields two results from
                            // each seed, four results come out: both built on L1 first, then both
                            // built on L2.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (PyGreaterThan _: ((@`_.Left` :A)&amp;(@`_.Right` :B))), where A and B are
            /// whatever the two child matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyGreaterThan _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyGreaterThan
        #region PyGreaterThanOrEqual

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyGreaterThanOrEqualMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Both child matchers are kept for the life of the instance and are used by Match,
            /// MultiMatchCompound and GenerateMatchinePattern alike.
            /// </summary>
            public PyGreaterThanOrEqualMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Matches Left and then Right in that order. The second child runs only when the first
            /// succeeded, so any side effects of the Right matcher happen only after a Left
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyGreaterThanOrEqual)
                {
                    var node = (PyGreaterThanOrEqual)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    // The early return skips the Combine below, so a failing Left leaves no trace
                    // in r.
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    // The result is built from the start value plus two Combine calls, in
                    // Left-then-Right order.
                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields nothing unless the compound is a PyGreaterThanOrEqual. If the Left matcher
            /// yields nothing, the Right matcher is never asked.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyGreaterThanOrEqual)
                {
                    var node = (PyGreaterThanOrEqual)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        // The inner enumeration starts from currentResult, which at this point is
                        // the Left result just produced.
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Results are handed out one by one as they are found; a caller that
                            // stops early never runs the remaining combinations.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the same two-clause layout with the type name PyGreaterThanOrEqual. The Left
            /// clause always comes before the `&amp;` and the Right clause after it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyGreaterThanOrEqual _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyGreaterThanOrEqual
        #region PyIn

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyInMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Keeps the matcher for the Left operand and the matcher for the Right operand of a
            /// PyIn node.
            /// </summary>
            public PyInMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// The node is cast only after the type check, so the cast at the next step cannot
            /// fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyIn)
                {
                    var node = (PyIn)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    // Left is tried first; when it fails, that failing result is what Match
                    // returns.
                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    // Both operand results have been folded in by now, in Left-then-Right order.
                    r = r.Combine(tempResult);

                    return r;
                }
                // Any compound that is not a PyIn gets the shared MatchResult.Fail value.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests the Right enumeration inside the Left one, so every Right alternative is
            /// explored under every Left alternative.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyIn)
                {
                    var node = (PyIn)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Example: one Left result and three Right results give three yields,
                            // each built on that single Left result.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// With Left pattern A and Right pattern B, the text appended is (PyIn _: ((@`_.Left`
            /// :A)&amp;(@`_.Right` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyIn
        #region PyIs

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyIsMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Stores the two operand matchers that PyIs matching delegates to.
            /// </summary>
            public PyIsMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Short-circuits on the first operand whose child matcher fails; otherwise returns the
            /// combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyIs)
                {
                    var node = (PyIs)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    // Nothing combined so far is returned on this path; only the child's failing
                    // result is.
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// A lazy, nested enumeration. Left alternatives drive the outer loop, and each one
            /// seeds a full pass of the Right matcher.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyIs)
                {
                    var node = (PyIs)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        // Rebinding currentResult here carries the Left result's state into the
                        // Right matcher call below.
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Zero Right results for a given Left result simply yield nothing for
                            // that Left result; enumeration then moves on to the next Left result.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the PyIs pattern. The property paths `_.Left` and `_.Right` prefix each child
            /// pattern, so the text records which operand each sub-pattern applies to.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyIs
        #region PyLessThan

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyLessThanMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Child matchers are supplied per instance, so one PyLessThanMatcher matches only the
            /// operand patterns it was built with.
            /// </summary>
            public PyLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Type check, then Left, then Right; the first failure ends the match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLessThan)
                {
                    var node = (PyLessThan)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    // Right is only evaluated on a node whose Left has already matched.
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Returns an empty sequence for any compound that is not a PyLessThan, including null.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyLessThan)
                {
                    var node = (PyLessThan)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Each yielded value already contains the Left step, because Right was
                            // seeded with the Left result.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Delegates the operand text to the child matchers between fixed delimiters, so a
            /// nested comparison renders as a nested parenthesised pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLessThan _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyLessThan
        #region PyLessThanOrEqual

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyLessThanOrEqualMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Captures the operand matchers for PyLessThanOrEqual nodes; nothing else is stored.
            /// </summary>
            public PyLessThanOrEqualMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Builds the result by combining the Left and Right child results into an initial
            /// success. Any child failure is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyLessThanOrEqual)
                {
                    var node = (PyLessThanOrEqual)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    // Called with the node's Left value as a compound. What counts as a match for
                    // that value is decided by the child matcher.
                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// The generator does no work for non-matching types and yields every Left-by-Right
            /// combination for matching ones.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyLessThanOrEqual)
                {
                    var node = (PyLessThanOrEqual)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // Example: two Left results with one Right result each gives exactly
                            // two yields, in Left order.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Text form is (PyLessThanOrEqual _: ((@`_.Left` :A)&amp;(@`_.Right` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyLessThanOrEqual _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyLessThanOrEqual
        #region PyModulo

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyModuloMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Holds the operand matchers for PyModulo; all three methods share them.
            /// </summary>
            public PyModuloMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Match is all-or-nothing. Either both operand matchers succeed and their results are
            /// combined, or the first failing operand's result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyModulo)
                {
                    var node = (PyModulo)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    if (!tempResult.Success)
                        return tempResult;
                    // Folding into r happens only after the success check, so a failure never
                    // reaches Combine.
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// When the compound is a PyModulo, nothing is yielded unless both child matchers
            /// produce at least one result in sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyModulo)
                {
                    var node = (PyModulo)compound;

                    // The outer loop over Left alternatives pulls items from the Left matcher
                    // lazily, one per outer iteration.
                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the PyModulo pattern text in one pass over the shared builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyModulo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyModulo
        #region PySubstraction

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PySubstractionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Stores the operand matchers used to match PySubstraction nodes.
            /// </summary>
            public PySubstractionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            // Left|prop:PythonAST
            private IMatcher LeftPropMatcher;
            // Right|prop:PythonAST
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Same order as the other binary matchers: Left is checked and combined, then Right.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PySubstraction)
                {
                    var node = (PySubstraction)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = LeftPropMatcher.MatchCompound(node.Left);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    tempResult = RightPropMatcher.MatchCompound(node.Right);
                    // A failing Right is returned even though Left succeeded, so the Left work is
                    // dropped from the result.
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Every yielded result is seeded from currBs through the Left and Right steps. The
            /// incoming result is never yielded on its own.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PySubstraction)
                {
                    var node = (PySubstraction)compound;

                    foreach (var LeftMatchResult in LeftPropMatcher.MultiMatchCompound(node.Left, currentResult, ctxt))
                    {
                        currentResult = LeftMatchResult;
                        foreach (var RightMatchResult in RightPropMatcher.MultiMatchCompound(node.Right, currentResult, ctxt))
                        {
                            currentResult = RightMatchResult;
                            // The count of yields is the sum, over each Left result, of the Right
                            // results produced from it.
                            yield return currentResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Appends (PySubstraction _: ((@`_.Left` :A)&amp;(@`_.Right` :B))) for child patterns
            /// A and B.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySubstraction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PySubstraction
        #region PyDictExpr

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class PyDictExprMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Only one child matcher, for the Elements property.
            /// </summary>
            public PyDictExprMatcher(IMatcher ElementsPropMatcher)
            {
                this.ElementsPropMatcher = ElementsPropMatcher;
            }
            // Elements|prop:PythonAST
            private IMatcher ElementsPropMatcher;

            /// <summary>
            /// With a single property, the result is the initial success combined with the Elements
            /// result, or the Elements failure as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyDictExpr)
                {
                    var node = (PyDictExpr)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    // The whole Elements value is passed as one compound; any per-element matching
                    // is left to the child matcher.
                    tempResult = ElementsPropMatcher.MatchCompound(node.Elements);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields exactly one result per result from the Elements matcher, so the counts are
            /// equal. A non-PyDictExpr yields none.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyDictExpr)
                {
                    var node = (PyDictExpr)compound;

                    foreach (var ElementsMatchResult in ElementsPropMatcher.MultiMatchCompound(node.Elements, currentResult, ctxt))
                    {
                        currentResult = ElementsMatchResult;
                        yield return currentResult;
                    }
                }
            }

            /// <summary>
            /// Only one clause and no `&amp;`. For an Elements pattern E the text is (PyDictExpr _:
            /// ((@`_.Elements` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDictExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Elements` :");
                ElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the opener after the colon and the outermost opener.
                builder.Append(")");
                builder.Append(")");
            }
        }

        #endregion // PyDictExpr
        #region PyExprAtomExpr

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public partial class PyExprAtomExprMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes one matcher for the AnAtom property and one for the Trailers property.
            /// </summary>
            public PyExprAtomExprMatcher(IMatcher AnAtomPropMatcher, IMatcher TrailersPropMatcher)
            {
                this.AnAtomPropMatcher = AnAtomPropMatcher;
                this.TrailersPropMatcher = TrailersPropMatcher;
            }
            // AnAtom|prop:PythonAST
            private IMatcher AnAtomPropMatcher;
            // Trailers|prop:PythonAST
            private IMatcher TrailersPropMatcher;

            /// <summary>
            /// AnAtom is matched before Trailers, and a failing AnAtom result is returned without
            /// looking at Trailers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyExprAtomExpr)
                {
                    var node = (PyExprAtomExpr)compound;

                    IMatchResult r = new MatchResult(true);
                    IMatchResult tempResult;

                    tempResult = AnAtomPropMatcher.MatchCompound(node.AnAtom);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    // Trailers is passed whole as one compound to its child matcher.
                    tempResult = TrailersPropMatcher.MatchCompound(node.Trailers);
                    if (!tempResult.Success)
                        return tempResult;
                    r = r.Combine(tempResult);

                    return r;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields nothing for other compound types. For a PyExprAtomExpr, each AnAtom result
            /// seeds a full enumeration of Trailers results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is PyExprAtomExpr)
                {
                    var node = (PyExprAtomExpr)compound;

                    foreach (var AnAtomMatchResult in AnAtomPropMatcher.MultiMatchCompound(node.AnAtom, currentResult, ctxt))
                    {
                        // Set before the inner call so the Trailers matcher starts from this
                        // AnAtom result, not from an earlier Trailers result.
                        currentResult = AnAtomMatchResult;
                        foreach (var TrailersMatchResult in TrailersPropMatcher.MultiMatchCompound(node.Trailers, currentResult, ctxt))
                        {
                            currentResult = TrailersMatchResult;
                            // Example: one AnAtom result and two Trailers results give two yields,
                            // both built on the same AnAtom result.
                            yield return currentResult;
                        }
                    }
                }
            }
        }

        #endregion // PyExprAtomExpr
    } // MatcherProcessor
} // Miberia.Python.AST.AMG
