/*
 * Matches Python AST nodes against structural patterns, with one nested matcher class per node
 * type, each holding one sub-matcher per property of that node. Match checks the node's runtime
 * type, then runs each property's sub-matcher in declaration order and stops at the first failure,
 * combining the successful results into one. MultiMatchCompound does the same work lazily: it
 * threads a running match result through the properties and yields every combination of
 * alternatives the sub-matchers produce. GenerateMatchinePattern writes the matcher back out as
 * pattern text of the form "(Type _: ((@`_.Prop` :sub)&...))". An optional property is wrapped in
 * an OptionMatcher, which matches only when presence on the node agrees with whether the option
 * was specified.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Python.AST;

namespace Miberia.Python.AST.AMG {
    /// <summary>
    /// Matcher processor implementation for Miberia.Python.AST
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        
        /// <summary>
        /// Matcher class for PyFromExpr type.
        /// </summary>
        public partial class PyFromExprMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Emits "(PyFromExpr _: ((@`_.Expr` :" followed by the sub-matcher's own pattern, then
            /// three closing parentheses. For a single property there is no "&amp;" separator; the
            /// nesting is the same as in the multi-property matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyFromExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyRaise type.
        /// </summary>
        public class PyRaiseMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the matcher for the optional Expr property. Specified tells whether the
            /// pattern demands a value; Matcher is consulted only when both the pattern and the
            /// node carry one.
            /// </summary>
            private OptionMatcher ExprPropMatcher;
            public PyRaiseMatcher(OptionMatcher ExprPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node that is not a PyRaise, so a matcher for one
            /// node type never matches another.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyRaise)) {
                    IMatchResult m;
                    PyRaise c = ((PyRaise)(compound));
                    result = new MatchResult(true);
                    // The option check has three outcomes. If the node has an Expr and the pattern
                    // specifies one, the inner matcher decides. If neither has one, the match
                    // succeeds trivially. If only one side has it, for example a bare raise tested
                    // against a pattern that requires an expression, the match fails.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified) {
                        m = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    }
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified) {
                        m = new MatchResult(true);
                    }
                    else 
                        m = MatchResult.Fail;
                    // Returns the failing result as it is, without combining it into the running
                    // result, so the caller sees the sub-matcher's own failure.
                    if (!m.Success) {
                        return m;
                    }
                    // Merges the property's result into the accumulated success result that was
                    // started as new MatchResult(true) above.
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// currBs is the match state built up by enclosing matchers. It is passed into the
            /// property matcher so that each alternative yielded here extends that state rather
            /// than starting fresh. If the node is not a PyRaise, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyRaise)) {
                    PyRaise c = ((PyRaise)(compound));
                    IEnumerable<IMatchResult> ExprpropMatchResult;
                    // Applies the same presence rules as Match. When both the node value and the
                    // specified option are absent, the incoming state is passed through as a
                    // one-element sequence. When only one side has a value, the enumeration ends
                    // with no results.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                        ExprpropMatchResult = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, currentResult, ctxt);
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                        ExprpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    // Each alternative from the Expr matcher is yielded as it is produced. The
                    // enumeration is lazy, so a caller that stops after the first success does no
                    // further matching.
                    foreach (IMatchResult ExprMatchResult in ExprpropMatchResult) {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes the same shape as the PyFromExpr pattern but names PyRaise. The OptionMatcher
            /// writes its own text, covering both the specified and unspecified case.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyRaise _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyRaiseExpr type.
        /// </summary>
        public class PyRaiseExprMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the matcher for Expr, which is required. It is applied directly, with no
            /// presence check.
            /// </summary>
            private IMatcher ExprPropMatcher;
            
            /// <summary>
            /// Holds the matcher for the optional FromExpr property, using the same
            /// Specified/Matcher pair as the PyRaise matcher.
            /// </summary>
            private OptionMatcher FromExprPropMatcher;
            public PyRaiseExprMatcher(IMatcher ExprPropMatcher, OptionMatcher FromExprPropMatcher) {
                this.ExprPropMatcher = ExprPropMatcher;
                this.FromExprPropMatcher = FromExprPropMatcher;
            }
            /// <summary>
            /// Expr is checked before FromExpr. A failure on Expr returns at once, so the FromExpr
            /// matcher is never run for that node.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyRaiseExpr)) {
                    IMatchResult m;
                    PyRaiseExpr c = ((PyRaiseExpr)(compound));
                    result = new MatchResult(true);
                    m = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                    // A raise with no "from" part matches only a pattern whose FromExpr option is
                    // unspecified. A raise that has one needs a specified option whose inner
                    // matcher accepts it.
                    if (c.FromExpr.HasValue && FromExprPropMatcher.Specified) {
                        m = FromExprPropMatcher.Matcher.MatchCompound(c.FromExpr.Value);
                    }
                    else if (!c.FromExpr.HasValue && !FromExprPropMatcher.Specified) {
                        m = new MatchResult(true);
                    }
                    else 
                        m = MatchResult.Fail;
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Nested loops give the cross product of alternatives. With 2 Expr results and 3
            /// FromExpr results each, six results are yielded, and each FromExpr search starts from
            /// the state left by its Expr alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyRaiseExpr)) {
                    PyRaiseExpr c = ((PyRaiseExpr)(compound));
                    foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt)) {
                        currentResult = ExprMatchResult;
                        IEnumerable<IMatchResult> FromExprpropMatchResult;
                        // The presence check sits inside the outer loop, but it depends only on
                        // the node and the option, not on the Expr alternative. A mismatch
                        // therefore triggers yield break on the first Expr result and ends the
                        // whole enumeration with nothing yielded.
                        if (c.FromExpr.HasValue && FromExprPropMatcher.Specified)
                            FromExprpropMatchResult = FromExprPropMatcher.Matcher.MultiMatchCompound(c.FromExpr.Value, currentResult, ctxt);
                        else if (!c.FromExpr.HasValue && !FromExprPropMatcher.Specified) {
                            FromExprpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else
                            yield break;
                        // currentResult is overwritten with each FromExpr alternative before it is
                        // yielded. The next Expr alternative starts again from the value set by
                        // the outer loop.
                        foreach (IMatchResult FromExprMatchResult in FromExprpropMatchResult) {
                            currentResult = FromExprMatchResult;
                            yield return currentResult;
                        }
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// With two properties, the parts are joined by "&amp;". For sub-patterns X and Y the
            /// output is "(PyRaiseExpr _: ((@`_.Expr` :X)&amp;(@`_.FromExpr` :Y)))". The properties
            /// appear in the same order that Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyRaiseExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromExpr` :");
                FromExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyFString type.
        /// </summary>
        public class PyFStringMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Literal is matched through the atom methods, MatchAtom and MultiMatchAtom, not the
            /// compound ones, so this matcher compares a leaf value rather than a child node.
            /// </summary>
            private IMatcher LiteralPropMatcher;
            public PyFStringMatcher(IMatcher LiteralPropMatcher) {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            /// <summary>
            /// Succeeds only for a PyFString whose Literal is accepted by the atom matcher. The
            /// atom matcher's failure result is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyFString)) {
                    IMatchResult m;
                    PyFString c = ((PyFString)(compound));
                    result = new MatchResult(true);
                    m = LiteralPropMatcher.MatchAtom(c.Literal);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per alternative from MultiMatchAtom, each built on top of currBs.
            /// If the node is not a PyFString, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyFString)) {
                    PyFString c = ((PyFString)(compound));
                    foreach (IMatchResult LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(c.Literal, currentResult, ctxt)) {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(PyFString _: ((@`_.Literal` :" plus the literal matcher's pattern, then
            /// the closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyFString _");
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
        /// Matcher class for PyRString type.
        /// </summary>
        public class PyRStringMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Matches the Literal atom of PyRString nodes in the same way as the PyFString
            /// matcher. Only the node type checked and the type name in the pattern differ.
            /// </summary>
            private IMatcher LiteralPropMatcher;
            public PyRStringMatcher(IMatcher LiteralPropMatcher) {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            /// <summary>
            /// A PyFString or PyUString node fails here even if its literal text is identical,
            /// because the type test comes first.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyRString)) {
                    IMatchResult m;
                    PyRString c = ((PyRString)(compound));
                    result = new MatchResult(true);
                    m = LiteralPropMatcher.MatchAtom(c.Literal);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazily yields each literal alternative, extending the incoming state currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyRString)) {
                    PyRString c = ((PyRString)(compound));
                    foreach (IMatchResult LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(c.Literal, currentResult, ctxt)) {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// The pattern text differs from the other string matchers only in the type name, so a
            /// generated pattern keeps the string kind.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyRString _");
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
        /// Matcher class for PyUString type.
        /// </summary>
        public class PyUStringMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the atom matcher for the Literal of PyUString nodes.
            /// </summary>
            private IMatcher LiteralPropMatcher;
            public PyUStringMatcher(IMatcher LiteralPropMatcher) {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            /// <summary>
            /// Type test first, then the atom comparison. Any other node type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyUString)) {
                    IMatchResult m;
                    PyUString c = ((PyUString)(compound));
                    result = new MatchResult(true);
                    m = LiteralPropMatcher.MatchAtom(c.Literal);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields nothing unless the node is a PyUString, and otherwise yields one result per
            /// literal alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyUString)) {
                    PyUString c = ((PyUString)(compound));
                    foreach (IMatchResult LiteralMatchResult in LiteralPropMatcher.MultiMatchAtom(c.Literal, currentResult, ctxt)) {
                        currentResult = LiteralMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes the PyUString form of the single-literal pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyUString _");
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
        /// Matcher class for PyTailArguments type.
        /// </summary>
        public class PyTailArgumentsMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the optional Arguments matcher, since a PyTailArguments node may carry no
            /// arguments.
            /// </summary>
            private OptionMatcher ArgumentsPropMatcher;
            public PyTailArgumentsMatcher(OptionMatcher ArgumentsPropMatcher) {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTailArguments)) {
                    IMatchResult m;
                    PyTailArguments c = ((PyTailArguments)(compound));
                    result = new MatchResult(true);
                    // A node without Arguments, such as an empty call tail, succeeds only when the
                    // option is unspecified. A node with Arguments needs a specified option whose
                    // inner matcher accepts them.
                    if (c.Arguments.HasValue && ArgumentsPropMatcher.Specified) {
                        m = ArgumentsPropMatcher.Matcher.MatchCompound(c.Arguments.Value);
                    }
                    else if (!c.Arguments.HasValue && !ArgumentsPropMatcher.Specified) {
                        m = new MatchResult(true);
                    }
                    else 
                        m = MatchResult.Fail;
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyTailArguments)) {
                    PyTailArguments c = ((PyTailArguments)(compound));
                    IEnumerable<IMatchResult> ArgumentspropMatchResult;
                    // As in Match, a mismatch between the node and the option yields nothing, and
                    // agreement with both absent passes currBs through unchanged.
                    if (c.Arguments.HasValue && ArgumentsPropMatcher.Specified)
                        ArgumentspropMatchResult = ArgumentsPropMatcher.Matcher.MultiMatchCompound(c.Arguments.Value, currentResult, ctxt);
                    else if (!c.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
                        ArgumentspropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    foreach (IMatchResult ArgumentsMatchResult in ArgumentspropMatchResult) {
                        currentResult = ArgumentsMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// The OptionMatcher writes the Arguments sub-pattern, so the generated text reflects
            /// whether arguments were required.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyTailArguments _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyTailBSlices type.
        /// </summary>
        public class PyTailBSlicesMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the matcher for BracedSlices, which is required and is matched as a compound
            /// node.
            /// </summary>
            private IMatcher BracedSlicesPropMatcher;
            public PyTailBSlicesMatcher(IMatcher BracedSlicesPropMatcher) {
                this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for non-PyTailBSlices nodes. Otherwise the result is the
            /// BracedSlices sub-match combined into a fresh success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTailBSlices)) {
                    IMatchResult m;
                    PyTailBSlices c = ((PyTailBSlices)(compound));
                    result = new MatchResult(true);
                    m = BracedSlicesPropMatcher.MatchCompound(c.BracedSlices);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each BracedSlices alternative is yielded after becoming the running state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyTailBSlices)) {
                    PyTailBSlices c = ((PyTailBSlices)(compound));
                    foreach (IMatchResult BracedSlicesMatchResult in BracedSlicesPropMatcher.MultiMatchCompound(c.BracedSlices, currentResult, ctxt)) {
                        currentResult = BracedSlicesMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes the single-property pattern for PyTailBSlices.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyTailBSlices _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BracedSlices` :");
                BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyTailDotName type.
        /// </summary>
        public class PyTailDotNameMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the option matcher for BackSlash, an optional atom. Its inner matcher is
            /// called with MatchAtom, not MatchCompound.
            /// </summary>
            private OptionMatcher BackSlashPropMatcher;
            
            private IMatcher DotNamePropMatcher;
            public PyTailDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher) {
                this.BackSlashPropMatcher = BackSlashPropMatcher;
                this.DotNamePropMatcher = DotNamePropMatcher;
            }
            /// <summary>
            /// BackSlash is checked before DotName. A presence mismatch on BackSlash fails the node
            /// before DotName is looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTailDotName)) {
                    IMatchResult m;
                    PyTailDotName c = ((PyTailDotName)(compound));
                    result = new MatchResult(true);
                    // Present on both sides means the atom matcher decides. Absent on both means
                    // success. Otherwise the result is Fail.
                    if (c.BackSlash.HasValue && BackSlashPropMatcher.Specified) {
                        m = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
                    }
                    else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified) {
                        m = new MatchResult(true);
                    }
                    else 
                        m = MatchResult.Fail;
                    // A failing BackSlash result is returned directly and is not combined into the
                    // running result.
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                    // DotName is required, so its matcher is always run once BackSlash has passed.
                    m = DotNamePropMatcher.MatchCompound(c.DotName);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// The BackSlash alternatives are computed first; a presence mismatch ends the
            /// enumeration before any DotName work. The DotName search then runs once per BackSlash
            /// alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyTailDotName)) {
                    PyTailDotName c = ((PyTailDotName)(compound));
                    IEnumerable<IMatchResult> BackSlashpropMatchResult;
                    if (c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
                        BackSlashpropMatchResult = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, currentResult, ctxt);
                    else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                        BackSlashpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    // For each BackSlash alternative, DotName matching starts from that
                    // alternative's state. With 1 BackSlash result and 2 DotName results, two
                    // results are yielded.
                    foreach (IMatchResult BackSlashMatchResult in BackSlashpropMatchResult) {
                        currentResult = BackSlashMatchResult;
                        foreach (IMatchResult DotNameMatchResult in DotNamePropMatcher.MultiMatchCompound(c.DotName, currentResult, ctxt)) {
                            currentResult = DotNameMatchResult;
                            yield return currentResult;
                        }
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Joins the BackSlash and DotName sub-patterns with "&amp;", in the order they are
            /// matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyTailDotName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DotName` :");
                DotNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyTailGenExp type.
        /// </summary>
        public class PyTailGenExpMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the matcher for the GenExp property of PyTailGenExp nodes.
            /// </summary>
            private IMatcher GenExpPropMatcher;
            public PyTailGenExpMatcher(IMatcher GenExpPropMatcher) {
                this.GenExpPropMatcher = GenExpPropMatcher;
            }
            /// <summary>
            /// Succeeds for a PyTailGenExp whose GenExp is accepted by the sub-matcher, and fails
            /// for every other node.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTailGenExp)) {
                    IMatchResult m;
                    PyTailGenExp c = ((PyTailGenExp)(compound));
                    result = new MatchResult(true);
                    m = GenExpPropMatcher.MatchCompound(c.GenExp);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Passes currBs into the GenExp matcher and yields each alternative it returns.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyTailGenExp)) {
                    PyTailGenExp c = ((PyTailGenExp)(compound));
                    foreach (IMatchResult GenExpMatchResult in GenExpPropMatcher.MultiMatchCompound(c.GenExp, currentResult, ctxt)) {
                        currentResult = GenExpMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes the single-property pattern for PyTailGenExp.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyTailGenExp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GenExp` :");
                GenExpPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyTestArguments type.
        /// </summary>
        public class PyTestArgumentsMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Unlike the PyTailArguments matcher, this Arguments matcher is a plain IMatcher, so
            /// Arguments is treated as a required compound with no presence check.
            /// </summary>
            private IMatcher ArgumentsPropMatcher;
            public PyTestArgumentsMatcher(IMatcher ArgumentsPropMatcher) {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
            /// <summary>
            /// Runs the Arguments matcher directly on c.Arguments, with no HasValue check, and
            /// returns its failure result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTestArguments)) {
                    IMatchResult m;
                    PyTestArguments c = ((PyTestArguments)(compound));
                    result = new MatchResult(true);
                    m = ArgumentsPropMatcher.MatchCompound(c.Arguments);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each Arguments alternative built on currBs, and yields nothing for other node
            /// types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult currentResult = currBs;
                if ((compound is PyTestArguments)) {
                    PyTestArguments c = ((PyTestArguments)(compound));
                    foreach (IMatchResult ArgumentsMatchResult in ArgumentsPropMatcher.MultiMatchCompound(c.Arguments, currentResult, ctxt)) {
                        currentResult = ArgumentsMatchResult;
                        yield return currentResult;
                    }
                } else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(PyTestArguments _: ((@`_.Arguments` :" plus the Arguments matcher's
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("PyTestArguments _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
                ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher class for PyTestDelStatNewLine type.
        /// </summary>
        public partial class PyTestDelStatNewLineMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Holds the matcher for the required DelStat property.
            /// </summary>
            private IMatcher DelStatPropMatcher;
            public PyTestDelStatNewLineMatcher(IMatcher DelStatPropMatcher) {
                this.DelStatPropMatcher = DelStatPropMatcher;
            }
            /// <summary>
            /// Follows the single required-property scheme: the type test, then DelStat matching,
            /// then combination into a fresh success. The type test fails any node that is not a
            /// PyTestDelStatNewLine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is PyTestDelStatNewLine)) {
                    IMatchResult m;
                    PyTestDelStatNewLine c = ((PyTestDelStatNewLine)(compound));
                    result = new MatchResult(true);
                    m = DelStatPropMatcher.MatchCompound(c.DelStat);
                    if (!m.Success) {
                        return m;
                    }
                    result = result.Combine(m);
                } else {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
