/*
 * Each nested matcher here tests whether an AST node has one specific JavaScript node type and
 * whether that node's properties satisfy child matchers. The node types are arrow function,
 * assignment, comma expression, multiplication, division, modulo, plus, minus and left shift.
 * Match gives a single result: it checks the node's runtime type, runs the property matchers in a
 * fixed order, stops at the first failure and merges the successes with Combine.
 * MultiMatchCompound instead enumerates every way the properties can match. It feeds each result
 * of one property matcher in as the starting result of the next, so later properties see what
 * earlier ones produced. GenerateMatchinePattern writes a textual form of the same pattern into a
 * StringBuilder, listing properties in that same order joined by '&'.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Collections.Generic;
namespace Zenletia.JavaScript.AST.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class JSArrowFunctionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Any node that is not a JSArrowFunction gets MatchResult.Fail; a null node also lands
            /// there, because `is` is false for null. Otherwise Async, Arguments and Body are
            /// checked in that order. When one fails, that sub-matcher's own failing result is
            /// returned instead of the generic Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSArrowFunction) {
                var typedCompound = ((JSArrowFunction)(compound));
                // Starts from an empty success. Each successful partial result is merged in
                // through Combine, so the final result carries what all three property matchers
                // produced.
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    // Async is optional on the node, and the matcher may or may not specify it.
                    // The value is matched as an atom only when both sides have it, and both
                    // absent counts as success. One present and the other absent fails. For
                    // example, an arrow whose Async is unset, tested against a matcher that leaves
                    // Async unspecified, succeeds without calling any sub-matcher.
                    if (typedCompound.Async.HasValue && AsyncPropMatcher.Specified)
                        partialResult = AsyncPropMatcher.Matcher.MatchAtom(typedCompound.Async.Value);
                    else if (!typedCompound.Async.HasValue && !AsyncPropMatcher.Specified)
                        partialResult = new MatchResult(true);
                    else
                        partialResult = MatchResult.Fail;
                    // Returning here means Arguments and Body are never examined once Async has
                    // failed.
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Unlike Async, Arguments has no presence test and goes straight to the
                    // compound matcher.
                    partialResult = ArgumentsPropMatcher.MatchCompound(typedCompound.Arguments);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Body holds one of two alternatives tagged by Kind, and only a body whose tag
                    // equals the matcher's Kind is examined. Tag 1 reads Value1 and tag 2 reads
                    // Value2. Any other tag fails even when both sides agree on it. For example,
                    // node Kind 2 with matcher Kind 2 passes Value2 to BodyPropMatcher.Matcher,
                    // while node Kind 1 against matcher Kind 2 fails at once.
                    if (typedCompound.Body.Kind == BodyPropMatcher.Kind) {
                        if (typedCompound.Body.Kind == 1)
                            partialResult = BodyPropMatcher.Matcher.MatchCompound(typedCompound.Body.Value1);
                        else if (typedCompound.Body.Kind == 2)
                            partialResult = BodyPropMatcher.Matcher.MatchCompound(typedCompound.Body.Value2);
                        else
                            partialResult = MatchResult.Fail;
                    }
                    else
                        partialResult = MatchResult.Fail;
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                // Reached only when all three properties succeeded, so the combined result holds
                // all three contributions.
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// This is a lazy iterator, and its nested loops form a backtracking search. For every
            /// Async result it tries every Arguments result started from it, then every Body result
            /// started from that. A non-arrow node yields nothing. For example, one Async result,
            /// two Arguments results and one Body result for each gives two yielded results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // currentResult carries the accumulated result down the nesting. Each level
                // overwrites it with its current candidate before calling the next property
                // matcher, so a deeper call starts from the choice made by its enclosing loop.
                var currentResult = currBs;
                if (compound is JSArrowFunction) {
                var typedCompound = ((JSArrowFunction)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> AsyncpropMatchResult;
                    // This uses the same presence rule as Match. When both sides lack Async, the
                    // incoming result passes through unchanged as the only candidate. A mismatch
                    // ends the sequence with no results.
                    if (typedCompound.Async.HasValue && AsyncPropMatcher.Specified)
                        AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(typedCompound.Async.Value, currentResult, ctxt);
                    else if (!typedCompound.Async.HasValue && !AsyncPropMatcher.Specified)
                        AsyncpropMatchResult = new IMatchResult[1] { currentResult };
                    else
                        yield break;
                    // Each Async candidate restarts the Arguments search from that candidate.
                    foreach (var AsyncMatchResult in AsyncpropMatchResult) {
                        currentResult = AsyncMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> ArgumentspropMatchResult;
                    // The Arguments matcher receives the current Async candidate as its starting
                    // result.
                    ArgumentspropMatchResult = ArgumentsPropMatcher.MultiMatchCompound(typedCompound.Arguments, currentResult, ctxt);
                    foreach (var ArgumentsMatchResult in ArgumentspropMatchResult) {
                        currentResult = ArgumentsMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> BodypropMatchResult;
                    // The Kind test depends only on the node and the matcher, not on
                    // currentResult, so a mismatch would fail the same way in every branch. Here
                    // yield break ends the whole sequence, not just the current branch.
                    if (typedCompound.Body.Kind == BodyPropMatcher.Kind) {
                        if (typedCompound.Body.Kind == 1)
                            BodypropMatchResult = BodyPropMatcher.Matcher.MultiMatchCompound(typedCompound.Body.Value1, currentResult, ctxt);
                        else if (typedCompound.Body.Kind == 2)
                            BodypropMatchResult = BodyPropMatcher.Matcher.MultiMatchCompound(typedCompound.Body.Value2, currentResult, ctxt);
                        else
                            yield break;
                    }
                    else
                        yield break;
                    // Each Body result started from the current Arguments candidate completes one
                    // full combination.
                    foreach (var BodyMatchResult in BodypropMatchResult) {
                        currentResult = BodyMatchResult;
                        // Combinations are produced only as the caller enumerates. Stopping the
                        // enumeration early leaves the remaining combinations uncomputed.
                        yield return currentResult;
            }}}}}}
            }}

            /// <summary>
            /// Writes text of the shape "(JSArrowFunction _: ((@`_.Async` :A)&amp;(@`_.Arguments`
            /// :G)&amp;(@`_.Body` :B)))". Here A, G and B stand for whatever the three property
            /// matchers append.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                // "_" names the matched node, and each property label below refers back to it as
                // `_.Name`.
                builder.Append("JSArrowFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Async` :");
                // The Async text comes from AsyncPropMatcher itself, whereas the matching methods
                // go through its Matcher member.
                AsyncPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                // Body text comes from BodyPropMatcher directly, without reference to its Kind.
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers match the "(" written by ": (" and the outermost "(" written
                // first. Changing the opening text needs the same change here to keep the
                // parentheses balanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
            /// <summary>
            /// Matches JSAssign nodes on three properties: Left, Operator and Right, in that order.
            /// </summary>
            public class JSAssignMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            /// <summary>
            /// Operator is matched as an atom, whereas Left and Right are matched as compounds.
            /// </summary>
            private IMatcher OperatorPropMatcher;

            private IMatcher RightPropMatcher;

            /// <summary>
            /// The three matchers are stored as given, with no checks. They are first used when
            /// Match, MultiMatchCompound or GenerateMatchinePattern runs.
            /// </summary>
            public JSAssignMatcher(IMatcher LeftPropMatcher, IMatcher OperatorPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.OperatorPropMatcher = OperatorPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// Any node that is not a JSAssign gets MatchResult.Fail. Otherwise the first failing
            /// property's result is returned, and Right is never tried when Left or Operator fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSAssign) {
                var typedCompound = ((JSAssign)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // The Operator value goes through MatchAtom, the atom path, rather than
                    // MatchCompound.
                    partialResult = OperatorPropMatcher.MatchAtom(typedCompound.Operator);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                // Holds the combined contributions of Left, Operator and Right.
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Three nested levels enumerate Left, then Operator, then Right, each level starting
            /// from the enclosing candidate. For example, if Left yields two candidates and
            /// Operator one for each, Right may yield none from the first and one from the second.
            /// Exactly one result then comes out.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSAssign) {
                var typedCompound = ((JSAssign)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> OperatorpropMatchResult;
                    // Atom matching starts from the current Left candidate, so the Operator
                    // matcher sees what Left produced.
                    OperatorpropMatchResult = OperatorPropMatcher.MultiMatchAtom(typedCompound.Operator, currentResult, ctxt);
                    foreach (var OperatorMatchResult in OperatorpropMatchResult) {
                        currentResult = OperatorMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        // A result is yielded only once all three properties have matched along
                        // this path.
                        yield return currentResult;
            }}}}}}
            }}

            /// <summary>
            /// Produces "(JSAssign _: ((@`_.Left` :L)&amp;(@`_.Operator` :O)&amp;(@`_.Right`
            /// :R)))", in the same property order that matching uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSAssign _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Operator` :");
                // The Operator matcher writes its own atom pattern between the label and the
                // closing parenthesis.
                OperatorPropMatcher.GenerateMatchinePattern(builder);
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
            /// <summary>
            /// Matches JSCommaExpr nodes on Left and Right. The remaining binary-expression
            /// matchers below share this two-property shape.
            /// </summary>
            public class JSCommaExprMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            /// <summary>
            /// Stores both property matchers without checks.
            /// </summary>
            public JSCommaExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// Because several node types expose the same Left and Right shape, only the `is` test
            /// tells them apart. A JSCommaExpr matcher given a JSPlus node fails before any
            /// property matcher runs.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSCommaExpr) {
                var typedCompound = ((JSCommaExpr)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Right is reached only after Left succeeded, and its success is merged after
                    // Left's.
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// For every Left candidate, every Right candidate started from it is yielded. A Left
            /// that yields nothing produces an empty sequence, and Right is never called.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSCommaExpr) {
                var typedCompound = ((JSCommaExpr)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        // Each yielded result already includes the Left candidate it was built on.
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSCommaExpr _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSCommaExpr _");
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
            /// <summary>
            /// Matches JSMult nodes on Left and Right, in that order.
            /// </summary>
            public class JSMultMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            public JSMultMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// A JSDiv or other binary node fails the type test here even though it has the same
            /// Left and Right properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSMult) {
                var typedCompound = ((JSMult)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Only evaluated when Left succeeded. Its failing result, if any, is returned
                    // as is.
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result per successful Left-then-Right path. For example, two Left
            /// candidates with one Right match each give two results.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSMult) {
                var typedCompound = ((JSMult)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSMult _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSMult _");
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
            /// <summary>
            /// Matches JSDiv nodes on Left and Right.
            /// </summary>
            public class JSDivMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            public JSDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// A non-JSDiv node returns MatchResult.Fail without touching either property matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSDiv) {
                var typedCompound = ((JSDiv)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    // Right is matched only after Left succeeded, so its cost is skipped whenever
                    // Left fails.
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// currentResult is reset to each Left candidate before the Right matcher is called.
            /// This keeps one Left branch's Right results from leaking into the next branch.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSDiv) {
                var typedCompound = ((JSDiv)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSDiv _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSDiv _");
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
            /// <summary>
            /// Matches JSMod nodes on Left and Right.
            /// </summary>
            public class JSModMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            public JSModMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// The sequence is type test, then Left, then Right. The first failure ends the match
            /// and is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSMod) {
                var typedCompound = ((JSMod)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// This is a lazy search over Left candidates and then Right candidates. Nothing is
            /// computed until the caller starts enumerating.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSMod) {
                var typedCompound = ((JSMod)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSMod _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSMod _");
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
            /// <summary>
            /// Matches JSPlus nodes on Left and Right.
            /// </summary>
            public class JSPlusMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            public JSPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// Only a JSPlus passes the type test. Its Left and Right results are merged in that
            /// order through Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSPlus) {
                var typedCompound = ((JSPlus)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// The incoming currBs is the starting result for the Left matcher. Every yielded
            /// result builds on it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSPlus) {
                var typedCompound = ((JSPlus)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSPlus _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSPlus _");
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
            /// <summary>
            /// Matches JSMinus nodes on Left and Right.
            /// </summary>
            public class JSMinusMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;

            private IMatcher RightPropMatcher;

            public JSMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// A non-JSMinus node gives MatchResult.Fail. Otherwise Left and then Right must both
            /// succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSMinus) {
                var typedCompound = ((JSMinus)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Nested enumeration over Left and then Right. An empty Right sequence for some Left
            /// candidate just moves on to the next Left candidate.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSMinus) {
                var typedCompound = ((JSMinus)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        yield return currentResult;
            }}}}
            }}

            /// <summary>
            /// Produces "(JSMinus _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("JSMinus _");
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
            public partial class JSLeftShiftMatcher : BaseTypeMatcher {
            /// <summary>
            /// Matches the shifted operand, read from the JSLeftShift node's Left property.
            /// </summary>
            private IMatcher LeftPropMatcher;

            /// <summary>
            /// Matches the shift amount, read from the node's Right property.
            /// </summary>
            private IMatcher RightPropMatcher;

            /// <summary>
            /// Both matchers are stored as given, with no checks.
            /// </summary>
            public JSLeftShiftMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher) {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }

            /// <summary>
            /// A non-JSLeftShift node gives MatchResult.Fail. Otherwise the first failing
            /// property's result is returned, or the Combine of both successes.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is JSLeftShift) {
                var typedCompound = ((JSLeftShift)(compound));
                var totalResult = new MatchResult(true);
                {
                    IMatchResult partialResult;
                    partialResult = LeftPropMatcher.MatchCompound(typedCompound.Left);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                {
                    IMatchResult partialResult;
                    partialResult = RightPropMatcher.MatchCompound(typedCompound.Right);
                    if (!partialResult.Success)
                        return partialResult;
                    totalResult = totalResult.Combine(partialResult);
                }
                return totalResult;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every combination of a Left result with a Right result started from it. A
            /// node of any other type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var currentResult = currBs;
                if (compound is JSLeftShift) {
                var typedCompound = ((JSLeftShift)(compound));
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> LeftpropMatchResult;
                    LeftpropMatchResult = LeftPropMatcher.MultiMatchCompound(typedCompound.Left, currentResult, ctxt);
                    foreach (var LeftMatchResult in LeftpropMatchResult) {
                        currentResult = LeftMatchResult;
                {
                    System.Collections.Generic.IEnumerable<IMatchResult> RightpropMatchResult;
                    RightpropMatchResult = RightPropMatcher.MultiMatchCompound(typedCompound.Right, currentResult, ctxt);
                    foreach (var RightMatchResult in RightpropMatchResult) {
                        currentResult = RightMatchResult;
                        // Each yielded result carries both the Left and the Right contributions
                        // for that path.
                        yield return currentResult;
            }}}}
            }}

        }
    }
}
