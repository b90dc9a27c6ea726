/*
 * Matchers for several Python syntax-tree node types. Each one tests the node's runtime type and
 * then hands its properties to matchers supplied through its constructor. Match gives one result:
 * it starts from a success, checks properties in declaration order, returns the first failing
 * sub-result unchanged, and otherwise folds each success in with Combine. MultiMatchCompound is a
 * lazy iterator that passes the incoming result to the property matcher and yields every
 * alternative that matcher produces, or nothing when the node has the wrong type.
 * GenerateMatchinePattern writes each matcher out as text, nesting the property matchers' own text
 * inside a wrapper that names the node type and the property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        public partial class PyParameterMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Writes two property clauses joined by "&amp;", Name first and Expr second, using the
            /// NamePropMatcher and ExprPropMatcher members of this partial class. With inner texts
            /// N and E the output is "(PyParameter _: ((@`_.Name` :N)&amp;(@`_.Expr` :E)))". Three
            /// parentheses are opened before the Name clause: the outer "(", the one in ": (" and
            /// the Name clause's own.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParameter ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Name");
                builder.Append("`");
                builder.Append(" :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                // Closes only the Name clause. The Expr clause below opens and closes its own
                // parenthesis, and the last two appends close the ": (" group and the outer "(",
                // in that order.
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Expr");
                builder.Append("`");
                builder.Append(" :");
                // The inner text follows " :" directly with no separating space, so the clause
                // reads "@`_.Expr` :E".
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyParameterList node through a single sequence-typed property, Parameters,
        /// whose items are PyDefParameter values.
        /// </summary>
        public class PyParameterListMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Parameters list. It is the only property checked, so the
            /// type test plus this one result decide the whole match.
            /// </summary>
            private ISeqMatcher<PyDefParameter> ParametersPropMatcher;

            public PyParameterListMatcher(ISeqMatcher<PyDefParameter> ParametersPropMatcher)
            {
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

            /// <summary>
            /// Any compound that is not a PyParameterList gives MatchResult.Fail. This includes
            /// null, because an is test is false for null.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyParameterList)
                {
                    PyParameterList c = (PyParameterList)compound;
                    // The seed success gives Combine a left-hand value. The final result is this
                    // seed combined with the Parameters result.
                    IMatchResult result = new MatchResult(true);

                    // The sequence matcher receives 0 along with the whole Parameters list. How
                    // the list is consumed is decided inside the sequence matcher.
                    IMatchResult ParametersResult = ParametersPropMatcher.Match(0, c.Parameters);
                    if (!ParametersResult.Success)
                    {
                        // A failed sub-result is returned as it is rather than replaced by
                        // MatchResult.Fail, so whatever it carries reaches the caller.
                        return ParametersResult;
                    }

                    result = result.Combine(ParametersResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Iterator method: nothing runs until the caller enumerates it. currBs is the result
            /// built so far and is handed to the sequence matcher as its starting result. Each
            /// alternative that matcher yields is passed on in the order it is produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                // A node of another type falls into the empty else branch, so the iterator ends
                // with no results. The caller sees no alternatives rather than a failure result.
                if (compound is PyParameterList)
                {
                    PyParameterList c = (PyParameterList)compound;

                    // The MultiMatch arguments are evaluated once, when the foreach starts. The
                    // call therefore receives the original currBs, not any later value of
                    // currentResult.
                    foreach(IMatchResult ParametersMatchResult in ParametersPropMatcher.MultiMatch(0, c.Parameters, currentResult, ctxt))
                    {
                        // Reassigning currentResult only changes what is yielded on this pass. It
                        // does not feed back into the running sequence matcher.
                        currentResult = ParametersMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text S from the sequence matcher, the output is "(PyParameterList _:
            /// ((@`_.Parameters` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyParameterList ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Parameters");
                builder.Append("`");
                builder.Append(" :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyAssignExpr by its one Expr property. That property uses a plain IMatcher
        /// rather than a sequence or option matcher.
        /// </summary>
        public class PyAssignExprMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public PyAssignExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Same flow as the list matchers, but the child is a single compound, so MatchCompound
            /// is used instead of a sequence Match with a start argument.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyAssignExpr)
                {
                    PyAssignExpr c = (PyAssignExpr)compound;
                    IMatchResult result = new MatchResult(true);

                    // c.Expr goes to the matcher directly, with no HasValue check, unlike the
                    // optional Expr handled by PyColonExprMatcher.
                    IMatchResult ExprResult = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!ExprResult.Success)
                    {
                        return ExprResult;
                    }

                    result = result.Combine(ExprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Every alternative the child matcher yields for Expr becomes an alternative for the
            /// assignment node. If the child yields none, this yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyAssignExpr)
                {
                    PyAssignExpr c = (PyAssignExpr)compound;

                    foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text E, the output is "(PyAssignExpr _: ((@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyAssignExpr ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Expr");
                builder.Append("`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyBlock by its Stats list of PyStat items. Apart from the node type it tests
        /// and the name in its pattern text, its code is the same as PyProgramMatcher's.
        /// </summary>
        public class PyBlockMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole Stats list of the block.
            /// </summary>
            private ISeqMatcher<PyStat> StatsPropMatcher;

            public PyBlockMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyBlock)
                {
                    PyBlock c = (PyBlock)compound;
                    IMatchResult result = new MatchResult(true);

                    // As with the other sequence properties, the matcher gets 0 and the complete
                    // Stats list.
                    IMatchResult StatsResult = StatsPropMatcher.Match(0, c.Stats);
                    if (!StatsResult.Success)
                    {
                        return StatsResult;
                    }

                    result = result.Combine(StatsResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyBlock)
                {
                    PyBlock c = (PyBlock)compound;

                    // Each alternative for the statement list is yielded as an alternative for the
                    // block, starting from currBs.
                    foreach(IMatchResult StatsMatchResult in StatsPropMatcher.MultiMatch(0, c.Stats, currentResult, ctxt))
                    {
                        currentResult = StatsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text S, the output is "(PyBlock _: ((@`_.Stats` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBlock ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Stats");
                builder.Append("`");
                builder.Append(" :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyColonExpr whose Expr may be absent. Whether a value is present is compared
        /// with whether the option matcher is Specified before any inner matching happens.
        /// </summary>
        public class PyColonExprMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Specified tells whether the pattern expects a value. Matcher is the inner matcher
            /// and is used only when Specified is true and a value is present.
            /// </summary>
            private OptionMatcher ExprPropMatcher;

            public PyColonExprMatcher(OptionMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyColonExpr)
                {
                    PyColonExpr c = (PyColonExpr)compound;
                    IMatchResult result = new MatchResult(true);

                    // The null is always overwritten, because the three branches below cover every
                    // combination of HasValue and Specified.
                    IMatchResult ExprResult = null;
                    // Four cases. A present value with a Specified option runs the inner matcher,
                    // and an absent value with an unspecified option succeeds. A present value
                    // with no Specified option fails, as does a Specified option with no value.
                    // For example, a node with no Expr checked against a Specified option gives
                    // MatchResult.Fail.
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                    {
                        ExprResult = ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    }
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                    {
                        // An absent value that the pattern also leaves out counts as a plain
                        // success, which Combine then folds in like any other result.
                        ExprResult = new MatchResult(true);
                    }
                    else
                    {
                        ExprResult = MatchResult.Fail;
                    }

                    // Either a failed inner match or a presence mismatch exits here with that
                    // failure.
                    if (!ExprResult.Success)
                    {
                        return ExprResult;
                    }

                    result = result.Combine(ExprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyColonExpr)
                {
                    PyColonExpr c = (PyColonExpr)compound;

                    // The same four cases as in Match, each turned into a sequence: the inner
                    // matcher's alternatives, a one-element sequence, or an immediate end.
                    IEnumerable<IMatchResult> ExprpropMatchResult = null;
                    if (c.Expr.HasValue && ExprPropMatcher.Specified)
                        ExprpropMatchResult = ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, currentResult, ctxt);
                    else if (!c.Expr.HasValue && !ExprPropMatcher.Specified)
                    {
                        // Absent and unspecified passes currBs through unchanged as the single
                        // result, so the enclosing match continues with what it already had.
                        ExprpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else
                    {
                        // yield break ends the iterator before the foreach, so a presence mismatch
                        // produces no alternatives at all.
                        yield break;
                    }

                    // Runs over whichever sequence the case analysis chose, yielding each element
                    // in order.
                    foreach(IMatchResult ExprMatchResult in ExprpropMatchResult)
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// The OptionMatcher writes its own text after " :", so the output is "(PyColonExpr _:
            /// ((@`_.Expr` :O)))", where O is the option matcher's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyColonExpr ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Expr");
                builder.Append("`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyDecorator by its NamedExpr property with a plain IMatcher.
        /// </summary>
        public class PyDecoratorMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Single-compound matcher for the decorator's NamedExpr property.
            /// </summary>
            private IMatcher NamedExprPropMatcher;

            public PyDecoratorMatcher(IMatcher NamedExprPropMatcher)
            {
                this.NamedExprPropMatcher = NamedExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyDecorator)
                {
                    PyDecorator c = (PyDecorator)compound;
                    IMatchResult result = new MatchResult(true);

                    // The NamedExpr child is matched as one compound; a failure is returned as it
                    // is.
                    IMatchResult NamedExprResult = NamedExprPropMatcher.MatchCompound(c.NamedExpr);
                    if (!NamedExprResult.Success)
                    {
                        return NamedExprResult;
                    }

                    result = result.Combine(NamedExprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyDecorator)
                {
                    PyDecorator c = (PyDecorator)compound;

                    // Alternatives for NamedExpr become alternatives for the decorator, in the
                    // order the child matcher yields them.
                    foreach(IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, currentResult, ctxt))
                    {
                        currentResult = NamedExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text E, the output is "(PyDecorator _: ((@`_.NamedExpr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDecorator ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("NamedExpr");
                builder.Append("`");
                builder.Append(" :");
                NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyDecorators node by its Decorator property, a list of PyDecorator items
        /// matched with a sequence matcher.
        /// </summary>
        public class PyDecoratorsMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Decorator list. Its element type is PyDecorator, the same
            /// node type that PyDecoratorMatcher accepts.
            /// </summary>
            private ISeqMatcher<PyDecorator> DecoratorPropMatcher;

            public PyDecoratorsMatcher(ISeqMatcher<PyDecorator> DecoratorPropMatcher)
            {
                this.DecoratorPropMatcher = DecoratorPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyDecorators)
                {
                    PyDecorators c = (PyDecorators)compound;
                    IMatchResult result = new MatchResult(true);

                    // The whole Decorator list is handed to the sequence matcher together with 0.
                    IMatchResult DecoratorResult = DecoratorPropMatcher.Match(0, c.Decorator);
                    if (!DecoratorResult.Success)
                    {
                        return DecoratorResult;
                    }

                    result = result.Combine(DecoratorResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyDecorators)
                {
                    PyDecorators c = (PyDecorators)compound;

                    // Each result from the sequence matcher is yielded as it arrives; an empty
                    // enumeration means the decorators do not match.
                    foreach(IMatchResult DecoratorMatchResult in DecoratorPropMatcher.MultiMatch(0, c.Decorator, currentResult, ctxt))
                    {
                        currentResult = DecoratorMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// The pattern text uses the property name exactly as the node declares it, giving
            /// "(PyDecorators _: ((@`_.Decorator` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDecorators ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Decorator");
                builder.Append("`");
                builder.Append(" :");
                DecoratorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyExprSequence by its Exprs list of PyExpr items.
        /// </summary>
        public class PyExprSequenceMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the Exprs list, typed over PyExpr items.
            /// </summary>
            private ISeqMatcher<PyExpr> ExprsPropMatcher;

            public PyExprSequenceMatcher(ISeqMatcher<PyExpr> ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyExprSequence)
                {
                    PyExprSequence c = (PyExprSequence)compound;
                    IMatchResult result = new MatchResult(true);

                    // Match runs the sequence matcher once over the full list and keeps only that
                    // single result.
                    IMatchResult ExprsResult = ExprsPropMatcher.Match(0, c.Exprs);
                    if (!ExprsResult.Success)
                    {
                        return ExprsResult;
                    }

                    result = result.Combine(ExprsResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyExprSequence)
                {
                    PyExprSequence c = (PyExprSequence)compound;

                    // MultiMatch can yield several results where Match yields one, which allows
                    // more than one way of matching the same Exprs list to be explored.
                    foreach(IMatchResult ExprsMatchResult in ExprsPropMatcher.MultiMatch(0, c.Exprs, currentResult, ctxt))
                    {
                        currentResult = ExprsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text S, the output is "(PyExprSequence _: ((@`_.Exprs` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyExprSequence ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Exprs");
                builder.Append("`");
                builder.Append(" :");
                ExprsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyNegate by its one Expr child. The code has the same shape as PyNotMatcher
        /// and PyAssignExprMatcher, differing only in the node type tested and the name written.
        /// </summary>
        public class PyNegateMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public PyNegateMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyNegate)
                {
                    PyNegate c = (PyNegate)compound;
                    IMatchResult result = new MatchResult(true);

                    // The child is matched with MatchCompound, and its failure is passed straight
                    // back.
                    IMatchResult ExprResult = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!ExprResult.Success)
                    {
                        return ExprResult;
                    }

                    result = result.Combine(ExprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyNegate)
                {
                    PyNegate c = (PyNegate)compound;

                    // The child's alternatives are relayed one for one, starting from the incoming
                    // currBs.
                    foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text E, the output is "(PyNegate _: ((@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyNegate ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Expr");
                builder.Append("`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyNot by its one Expr child, using a plain IMatcher.
        /// </summary>
        public class PyNotMatcher: BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public PyNotMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyNot)
                {
                    PyNot c = (PyNot)compound;
                    IMatchResult result = new MatchResult(true);

                    // Success here depends only on the Expr child, since no other property of
                    // PyNot is checked.
                    IMatchResult ExprResult = ExprPropMatcher.MatchCompound(c.Expr);
                    if (!ExprResult.Success)
                    {
                        return ExprResult;
                    }

                    result = result.Combine(ExprResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyNot)
                {
                    PyNot c = (PyNot)compound;

                    // A node that is not a PyNot never reaches this loop, so it yields nothing.
                    foreach(IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text E, the output is "(PyNot _: ((@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyNot ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Expr");
                builder.Append("`");
                builder.Append(" :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a PyProgram by its Stats list of PyStat items, with the same sequence handling
        /// as PyBlockMatcher.
        /// </summary>
        public class PyProgramMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the program's whole Stats list.
            /// </summary>
            private ISeqMatcher<PyStat> StatsPropMatcher;

            public PyProgramMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PyProgram)
                {
                    PyProgram c = (PyProgram)compound;
                    IMatchResult result = new MatchResult(true);

                    // The first failure from the statement list is returned unchanged.
                    IMatchResult StatsResult = StatsPropMatcher.Match(0, c.Stats);
                    if (!StatsResult.Success)
                    {
                        return StatsResult;
                    }

                    result = result.Combine(StatsResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is PyProgram)
                {
                    PyProgram c = (PyProgram)compound;

                    // Each alternative for the statement list becomes an alternative for the
                    // program.
                    foreach(IMatchResult StatsMatchResult in StatsPropMatcher.MultiMatch(0, c.Stats, currentResult, ctxt))
                    {
                        currentResult = StatsMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {
                }
            }

            /// <summary>
            /// With inner text S, the output is "(PyProgram _: ((@`_.Stats` :S)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyProgram ");
                builder.Append("_");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`");
                builder.Append("_");
                builder.Append(".");
                builder.Append("Stats");
                builder.Append("`");
                builder.Append(" :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PySliceColonMatcher: BaseTypeMatcher
        {
            /// <summary>
            /// Three optional properties, each paired with its own OptionMatcher. The constructor
            /// takes them in the order Expr1, Expr2, ColonExpr, which is also the order Match
            /// checks them.
            /// </summary>
            private OptionMatcher Expr1PropMatcher;
            private OptionMatcher Expr2PropMatcher;
            private OptionMatcher ColonExprPropMatcher;

            public PySliceColonMatcher(OptionMatcher Expr1PropMatcher, OptionMatcher Expr2PropMatcher, OptionMatcher ColonExprPropMatcher)
            {
                this.Expr1PropMatcher = Expr1PropMatcher;
                this.Expr2PropMatcher = Expr2PropMatcher;
                this.ColonExprPropMatcher = ColonExprPropMatcher;
            }

            /// <summary>
            /// Checks Expr1, then Expr2, then ColonExpr, stopping at the first failure, so a
            /// mismatch on Expr1 means the other two are never examined. Example: take a slice with
            /// only Expr1 present, matched with options where only Expr1 is Specified. Only Expr1's
            /// inner matcher runs, and its result is combined with two plain successes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is PySliceColon)
                {
                    PySliceColon c = (PySliceColon)compound;
                    IMatchResult result = new MatchResult(true);

                    IMatchResult Expr1Result = null;
                    // The same presence test as PyColonExprMatcher. The inner matcher runs only
                    // when the slice has an Expr1 and the pattern specifies one.
                    if (c.Expr1.HasValue && Expr1PropMatcher.Specified)
                    {
                        Expr1Result = Expr1PropMatcher.Matcher.MatchCompound(c.Expr1.Value);
                    }
                    else if (!c.Expr1.HasValue && !Expr1PropMatcher.Specified)
                    {
                        Expr1Result = new MatchResult(true);
                    }
                    else
                    {
                        // A presence mismatch, for example an Expr1 in the slice with no Specified
                        // option, fails without calling any inner matcher.
                        Expr1Result = MatchResult.Fail;
                    }

                    if (!Expr1Result.Success)
                    {
                        return Expr1Result;
                    }

                    // Combine runs after each successful property, so the result builds up in
                    // property order: seed, Expr1, Expr2, ColonExpr.
                    result = result.Combine(Expr1Result);

                    IMatchResult Expr2Result = null;
                    // Expr2 is tested on its own. Its presence does not depend on Expr1, so any
                    // mix of present and absent parts can match as long as each agrees with its
                    // option.
                    if (c.Expr2.HasValue && Expr2PropMatcher.Specified)
                    {
                        Expr2Result = Expr2PropMatcher.Matcher.MatchCompound(c.Expr2.Value);
                    }
                    else if (!c.Expr2.HasValue && !Expr2PropMatcher.Specified)
                    {
                        Expr2Result = new MatchResult(true);
                    }
                    else
                    {
                        Expr2Result = MatchResult.Fail;
                    }

                    if (!Expr2Result.Success)
                    {
                        return Expr2Result;
                    }

                    result = result.Combine(Expr2Result);

                    IMatchResult ColonExprResult = null;
                    // ColonExpr is checked last, so its inner matcher runs only if both Expr1 and
                    // Expr2 have already succeeded.
                    if (c.ColonExpr.HasValue && ColonExprPropMatcher.Specified)
                    {
                        ColonExprResult = ColonExprPropMatcher.Matcher.MatchCompound(c.ColonExpr.Value);
                    }
                    else if (!c.ColonExpr.HasValue && !ColonExprPropMatcher.Specified)
                    {
                        ColonExprResult = new MatchResult(true);
                    }
                    else
                    {
                        ColonExprResult = MatchResult.Fail;
                    }

                    if (!ColonExprResult.Success)
                    {
                        return ColonExprResult;
                    }

                    // Reaching this line means all three optional properties agreed with their
                    // options.
                    result = result.Combine(ColonExprResult);

                    return result;
                }
                else
                {
                    // A compound of another type, or null, fails before any property is inspected.
                    return MatchResult.Fail;
                }
            }
        }
    }
}
