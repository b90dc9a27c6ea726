/*
 * Matches Python syntax-tree nodes against patterns and writes each pattern back out as text. Each
 * matcher first checks the node's runtime type and then checks that node's child properties in
 * declaration order, using the sub-matchers passed to its constructor. Match gives a single
 * success-or-failure result. MultiMatchCompound lazily yields every successful way to match: it
 * starts from the caller's current result and passes each result from one property on as the
 * starting state for the next property. For an optional child, the node must have the value
 * exactly when the pattern's option is Specified, otherwise the match fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyValuePatternMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields nothing unless the node is a PyValuePattern. Otherwise it passes through
            /// every result the Attr property matcher produces for c.Attr, starting from currBs, so
            /// the number of results is however many that sub-matcher finds.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // move holds the latest result. The sub-matcher already receives currBs as its
                // start state, so each yielded value replaces move rather than being merged into
                // it.
                IMatchResult move = currBs;
                if (compound is PyValuePattern)
                {
                    var c = (PyValuePattern)compound;
                    foreach (var aux_5 in AttrPropMatcher.MultiMatchCompound(c.Attr, move, ctxt))
                    {
                        move = aux_5;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text, wrapping the Attr sub-pattern. If the sub-matcher writes
            /// X, the output is "(PyValuePattern _: ((@`_.Attr` :X)))". The sub-pattern is inserted
            /// in place, so the parentheses balance only if X is itself balanced.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyValuePattern _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Attr` :");
                AttrPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyBMaybeSeqPattern nodes, whose one child, MaybeSequencePattern, is
        /// optional. The OptionMatcher field says whether the pattern expects that child to be
        /// present (Specified) and, if so, which matcher checks it.
        /// </summary>
        public class PyBMaybeSeqPatternMatcher : BaseTypeMatcher
        {
            /*
                MaybeSequencePattern:Option<PyMaybeSeqPattern>
            */
            private OptionMatcher MaybeSequencePatternPropMatcher;
            /// <summary>
            /// Stores the option matcher as given. Every later branch reads its Specified flag and,
            /// when Specified is set, its Matcher, so the matcher must be non-null when these
            /// members run.
            /// </summary>
            public PyBMaybeSeqPatternMatcher(OptionMatcher MaybeSequencePatternPropMatcher)
            {
                this.MaybeSequencePatternPropMatcher = MaybeSequencePatternPropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for any node of another type. For a PyBMaybeSeqPattern it
            /// starts from a fresh success and folds in the outcome for the optional child. On
            /// failure it returns the child's result itself, not the combined one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyBMaybeSeqPattern)
                {
                    var c = (PyBMaybeSeqPattern)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // Presence must agree on both sides. Child present and pattern Specified: the
                    // sub-matcher decides. Both absent: success with nothing to check. Any
                    // mismatch fails; for example, a node with no MaybeSequencePattern checked
                    // against a Specified option gives Fail without calling the sub-matcher.
                    if (c.MaybeSequencePattern.HasValue && this.MaybeSequencePatternPropMatcher.Specified)
                        auxResult = this.MaybeSequencePatternPropMatcher.Matcher.MatchCompound(c.MaybeSequencePattern.Value);
                    else if (!c.MaybeSequencePattern.HasValue && !this.MaybeSequencePatternPropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    // Failing early keeps a failed sub-result out of the success value built
                    // above, so callers see the sub-matcher's own failure.
                    if (!auxResult.Success)
                        return auxResult;
                    // Folds the child's successful result into the node-level result. Any data the
                    // sub-match produced travels out through this combined value.
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Lazy version of Match. It yields nothing for a node of the wrong type or for a
            /// presence mismatch. When both sides lack the child it yields exactly one result, the
            /// unchanged currBs. When both have it, it yields each result the sub-matcher finds
            /// starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyBMaybeSeqPattern)
                {
                    var c = (PyBMaybeSeqPattern)compound;
                    IEnumerable<IMatchResult> options;
                    // The three branches mirror Match. Here a mismatch ends the sequence with
                    // yield break instead of returning a failure object, so callers see zero
                    // results rather than a Fail value.
                    if (c.MaybeSequencePattern.HasValue && this.MaybeSequencePatternPropMatcher.Specified)
                        options = this.MaybeSequencePatternPropMatcher.Matcher.MultiMatchCompound(c.MaybeSequencePattern.Value, move, ctxt);
                    else if (!c.MaybeSequencePattern.HasValue && !this.MaybeSequencePatternPropMatcher.Specified)
                        options = MatchResult.SingleElementSequence(move);
                    else
                        yield break;
                    // Re-yields each option one by one. Evaluation stays lazy, so a caller that
                    // stops after the first result never makes the sub-matcher compute the rest.
                    foreach (var aux_6 in options)
                    {
                        move = aux_6;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Produces "(PyBMaybeSeqPattern _: ((@`_.MaybeSequencePattern` :" followed by the
            /// option matcher's own text and three closing parentheses. How an unspecified option
            /// is written is left to the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBMaybeSeqPattern _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MaybeSequencePattern` :");
                MaybeSequencePatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyPOpenSeqPattern nodes, with one optional child, OpenSequencePattern. It
        /// follows the same presence rule as the MaybeSequencePattern matcher above.
        /// </summary>
        public class PyPOpenSeqPatternMatcher : BaseTypeMatcher
        {
            /*
                OpenSequencePattern:Option<PyOpenSeqPattern>
            */
            private OptionMatcher OpenSequencePatternPropMatcher;
            /// <summary>
            /// Keeps the option matcher. Its Specified flag decides whether a node must carry an
            /// OpenSequencePattern for a match to succeed.
            /// </summary>
            public PyPOpenSeqPatternMatcher(OptionMatcher OpenSequencePatternPropMatcher)
            {
                this.OpenSequencePatternPropMatcher = OpenSequencePatternPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. For this type, success needs the child's presence
            /// to equal Specified and, when both are present, a successful sub-match on the child's
            /// value.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyPOpenSeqPattern)
                {
                    var c = (PyPOpenSeqPattern)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // Present on both sides delegates to the sub-matcher, absent on both sides
                    // succeeds trivially, and a one-sided presence fails outright.
                    if (c.OpenSequencePattern.HasValue && this.OpenSequencePatternPropMatcher.Specified)
                        auxResult = this.OpenSequencePatternPropMatcher.Matcher.MatchCompound(c.OpenSequencePattern.Value);
                    else if (!c.OpenSequencePattern.HasValue && !this.OpenSequencePatternPropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    // A failed sub-result is handed straight back and is not merged into the
                    // success value.
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Yields the sub-matcher's results for the child when both sides have it, yields
            /// currBs once when neither does, and yields nothing on a type or presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyPOpenSeqPattern)
                {
                    var c = (PyPOpenSeqPattern)compound;
                    IEnumerable<IMatchResult> options;
                    // The presence test depends only on the node and the pattern, not on move, so
                    // the outcome is fixed before any result is produced.
                    if (c.OpenSequencePattern.HasValue && this.OpenSequencePatternPropMatcher.Specified)
                        options = this.OpenSequencePatternPropMatcher.Matcher.MultiMatchCompound(c.OpenSequencePattern.Value, move, ctxt);
                    else if (!c.OpenSequencePattern.HasValue && !this.OpenSequencePatternPropMatcher.Specified)
                        options = MatchResult.SingleElementSequence(move);
                    else
                        yield break;
                    foreach (var aux_7 in options)
                    {
                        move = aux_7;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyPOpenSeqPattern _: ((@`_.OpenSequencePattern` :" plus the option's text
            /// and three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyPOpenSeqPattern _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OpenSequencePattern` :");
                OpenSequencePatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyStarCapturePattern nodes. Its one child, CapturePattern, is required, so
        /// it uses a plain IMatcher instead of an OptionMatcher and has no presence check.
        /// </summary>
        public class PyStarCapturePatternMatcher : BaseTypeMatcher
        {
            /*
                CapturePattern:Property<PyCapturePattern>
            */
            private IMatcher CapturePatternPropMatcher;
            /// <summary>
            /// Stores the sub-matcher that every CapturePattern child is checked against.
            /// </summary>
            public PyStarCapturePatternMatcher(IMatcher CapturePatternPropMatcher)
            {
                this.CapturePatternPropMatcher = CapturePatternPropMatcher;
            }
            /// <summary>
            /// Fails for other node types. For a PyStarCapturePattern the result is the
            /// sub-matcher's verdict on c.CapturePattern, combined into a success value when it
            /// passes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyStarCapturePattern)
                {
                    var c = (PyStarCapturePattern)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // Called unconditionally, with no presence test: whatever c.CapturePattern
                    // holds is handed to the sub-matcher, and how a missing value is treated is up
                    // to that matcher.
                    auxResult = this.CapturePatternPropMatcher.MatchCompound(c.CapturePattern);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyStarCapturePattern)
                {
                    var c = (PyStarCapturePattern)compound;
                    // Passes currBs as the starting state and re-yields every result the
                    // CapturePattern sub-matcher finds. Zero results from it means zero here.
                    foreach (var aux_8 in this.CapturePatternPropMatcher.MultiMatchCompound(c.CapturePattern, move, ctxt))
                    {
                        move = aux_8;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Output is "(PyStarCapturePattern _: ((@`_.CapturePattern` :" plus the sub-pattern
            /// and three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarCapturePattern _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CapturePattern` :");
                CapturePatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyStarWildcard nodes, which have no children to check. The node's type alone
        /// decides the match.
        /// </summary>
        public class PyStarWildcardMatcher : BaseTypeMatcher
        {
            public PyStarWildcardMatcher()
            {
            }
            /// <summary>
            /// Success exactly when the node is a PyStarWildcard, otherwise Fail. Nothing is
            /// combined, because there are no child results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyStarWildcard)
                {
                    var c = (PyStarWildcard)compound;
                    result = new MatchResult(true);
                }
                return result;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a PyStarWildcard and nothing for any other
            /// node. A wildcard therefore adds no new state to the running result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var init = currBs;
                if (compound is PyStarWildcard)
                {
                    var c = (PyStarWildcard)compound;
                    yield return init;
                }
                yield break;
            }

            /// <summary>
            /// With no properties, the pattern is just "(PyStarWildcard _)", without the ": (...)"
            /// section the other matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyStarWildcard _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyBlock nodes. The Stats list is checked by a sequence matcher rather than
        /// by a single-node matcher.
        /// </summary>
        public class PyBlockMatcher : BaseTypeMatcher
        {
            /*
                Stats:Sequence<PyStat>
            */
            private ISeqMatcher<PyStat> StatsPropMatcher;
            /// <summary>
            /// Stores the sequence matcher applied to the block's list of PyStat statements.
            /// </summary>
            public PyBlockMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }
            /// <summary>
            /// Fails for other types. For a PyBlock it runs the sequence matcher over c.Stats and
            /// folds in the result when it succeeds.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyBlock)
                {
                    var c = (PyBlock)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // The 0 is the start position in the Stats list. Whether the whole list must
                    // then be consumed is decided by the sequence matcher, not here.
                    auxResult = this.StatsPropMatcher.Match(0, c.Stats);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyBlock)
                {
                    var c = (PyBlock)compound;
                    // MultiMatch also starts at position 0 and may yield several results for one
                    // list, each of them re-yielded in order.
                    foreach (var aux_9 in this.StatsPropMatcher.MultiMatch(0, c.Stats, move, ctxt))
                    {
                        move = aux_9;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyBlock _: ((@`_.Stats` :" followed by the sequence matcher's text and
            /// three closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyBlock _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyColonExpr nodes, with one optional child, Expr, checked under the same
        /// rule: present on both sides or absent on both.
        /// </summary>
        public class PyColonExprMatcher : BaseTypeMatcher
        {
            /*
                Expr:Option<PyExprAsPara>
            */
            private OptionMatcher ExprPropMatcher;
            /// <summary>
            /// Stores the option matcher for Expr. Its Specified flag is compared with
            /// c.Expr.HasValue on every match.
            /// </summary>
            public PyColonExprMatcher(OptionMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Fails for other types. For a PyColonExpr, success needs Expr's presence to match
            /// Specified and, when present, a passing sub-match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyColonExpr)
                {
                    var c = (PyColonExpr)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // For example, a colon with no following expression matches only a pattern
                    // whose Expr option is unspecified.
                    if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
                        auxResult = this.ExprPropMatcher.Matcher.MatchCompound(c.Expr.Value);
                    else if (!c.Expr.HasValue && !this.ExprPropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Yields sub-match results for a present Expr, currBs once for an absent one, and
            /// nothing on any mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyColonExpr)
                {
                    var c = (PyColonExpr)compound;
                    IEnumerable<IMatchResult> options;
                    if (c.Expr.HasValue && this.ExprPropMatcher.Specified)
                        options = this.ExprPropMatcher.Matcher.MultiMatchCompound(c.Expr.Value, move, ctxt);
                    else if (!c.Expr.HasValue && !this.ExprPropMatcher.Specified)
                        options = MatchResult.SingleElementSequence(move);
                    else
                        yield break;
                    foreach (var aux_10 in options)
                    {
                        move = aux_10;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyColonExpr _: ((@`_.Expr` :" plus the option's text and three closing
            /// parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyColonExpr _");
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
        /// Matcher for PyDecorator nodes. Its required child, NamedExpr, is checked directly by an
        /// IMatcher with no presence test.
        /// </summary>
        public class PyDecoratorMatcher : BaseTypeMatcher
        {
            /*
                NamedExpr:Property<PyExprAsArg>
            */
            private IMatcher NamedExprPropMatcher;
            /// <summary>
            /// Stores the sub-matcher for the NamedExpr child.
            /// </summary>
            public PyDecoratorMatcher(IMatcher NamedExprPropMatcher)
            {
                this.NamedExprPropMatcher = NamedExprPropMatcher;
            }
            /// <summary>
            /// Fails for other types. Otherwise it returns the NamedExpr sub-matcher's failure as
            /// is, or its success combined into the node result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyDecorator)
                {
                    var c = (PyDecorator)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    auxResult = this.NamedExprPropMatcher.MatchCompound(c.NamedExpr);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Re-yields each result the NamedExpr sub-matcher finds from currBs. The node type
            /// decides only whether any results appear at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyDecorator)
                {
                    var c = (PyDecorator)compound;
                    foreach (var aux_11 in this.NamedExprPropMatcher.MultiMatchCompound(c.NamedExpr, move, ctxt))
                    {
                        move = aux_11;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyDecorator _: ((@`_.NamedExpr` :" plus the sub-pattern and three closing
            /// parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDecorator _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyDecorators nodes, whose Decorator property is a list of PyDecorator
        /// checked by a sequence matcher.
        /// </summary>
        public class PyDecoratorsMatcher : BaseTypeMatcher
        {
            /*
                Decorator:Sequence<PyDecorator>
            */
            private ISeqMatcher<PyDecorator> DecoratorPropMatcher;
            /// <summary>
            /// Stores the sequence matcher used for the decorator list.
            /// </summary>
            public PyDecoratorsMatcher(ISeqMatcher<PyDecorator> DecoratorPropMatcher)
            {
                this.DecoratorPropMatcher = DecoratorPropMatcher;
            }
            /// <summary>
            /// Fails for other types. Otherwise it runs the sequence matcher on c.Decorator from
            /// position 0 and folds in a successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyDecorators)
                {
                    var c = (PyDecorators)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    auxResult = this.DecoratorPropMatcher.Match(0, c.Decorator);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Every result the sequence matcher yields from position 0 with currBs is passed
            /// through unchanged in order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyDecorators)
                {
                    var c = (PyDecorators)compound;
                    foreach (var aux_12 in this.DecoratorPropMatcher.MultiMatch(0, c.Decorator, move, ctxt))
                    {
                        move = aux_12;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyDecorators _: ((@`_.Decorator` :" plus the sequence pattern and three
            /// closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyDecorators _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Decorator` :");
                DecoratorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PyProgram nodes. It works the same way as the PyBlock matcher, checking the
        /// top-level Stats list with a sequence matcher from position 0.
        /// </summary>
        public class PyProgramMatcher : BaseTypeMatcher
        {
            /*
                Stats:Sequence<PyStat>
            */
            private ISeqMatcher<PyStat> StatsPropMatcher;
            /// <summary>
            /// Stores the sequence matcher for the program's statements.
            /// </summary>
            public PyProgramMatcher(ISeqMatcher<PyStat> StatsPropMatcher)
            {
                this.StatsPropMatcher = StatsPropMatcher;
            }
            /// <summary>
            /// Fails for other types. Otherwise the sequence match over c.Stats from position 0
            /// decides, and a failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PyProgram)
                {
                    var c = (PyProgram)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    auxResult = this.StatsPropMatcher.Match(0, c.Stats);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Yields each result of the statement sequence match, starting from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PyProgram)
                {
                    var c = (PyProgram)compound;
                    foreach (var aux_13 in this.StatsPropMatcher.MultiMatch(0, c.Stats, move, ctxt))
                    {
                        move = aux_13;
                        yield return move;
                    }
                }
            }

            /// <summary>
            /// Writes "(PyProgram _: ((@`_.Stats` :" plus the sequence pattern and three closing
            /// parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyProgram _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stats` :");
                StatsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for PySliceColon nodes, with three optional children checked in fixed order:
        /// Expr1, Expr2, then ColonExpr. Each child follows the presence rule, and all three must
        /// pass.
        /// </summary>
        public class PySliceColonMatcher : BaseTypeMatcher
        {
            /*
                Expr1:Option<PyExprAsPara>
                Expr2:Option<PyExprAsPara>
                ColonExpr:Option<PyColonExpr>
            */
            private OptionMatcher Expr1PropMatcher;
            /// <summary>
            /// Option for the second optional child, Expr2, checked after Expr1.
            /// </summary>
            private OptionMatcher Expr2PropMatcher;
            /// <summary>
            /// Option for the optional ColonExpr child, the last one checked.
            /// </summary>
            private OptionMatcher ColonExprPropMatcher;
            /// <summary>
            /// Takes the three options in property order. Swapping arguments would check each child
            /// against the wrong pattern.
            /// </summary>
            public PySliceColonMatcher(OptionMatcher Expr1PropMatcher, OptionMatcher Expr2PropMatcher, OptionMatcher ColonExprPropMatcher)
            {
                this.Expr1PropMatcher = Expr1PropMatcher;
                this.Expr2PropMatcher = Expr2PropMatcher;
                this.ColonExprPropMatcher = ColonExprPropMatcher;
            }
            /// <summary>
            /// Fails for other types. Otherwise it checks each child in turn and returns at the
            /// first failure, so later children are not examined once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result = MatchResult.Fail;
                if (compound is PySliceColon)
                {
                    var c = (PySliceColon)compound;
                    result = new MatchResult(true);
                    IMatchResult auxResult;
                    // Expr1 first: delegate when both sides have it, succeed when both lack it,
                    // fail on a mismatch.
                    if (c.Expr1.HasValue && this.Expr1PropMatcher.Specified)
                        auxResult = this.Expr1PropMatcher.Matcher.MatchCompound(c.Expr1.Value);
                    else if (!c.Expr1.HasValue && !this.Expr1PropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    // Returning here skips Expr2 and ColonExpr entirely.
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                    // Reuses auxResult for Expr2 under the same three-way presence rule. The
                    // earlier success is already folded into result.
                    if (c.Expr2.HasValue && this.Expr2PropMatcher.Specified)
                        auxResult = this.Expr2PropMatcher.Matcher.MatchCompound(c.Expr2.Value);
                    else if (!c.Expr2.HasValue && !this.Expr2PropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                    // ColonExpr is last. Only when it also passes does the method return the
                    // result combining all three.
                    if (c.ColonExpr.HasValue && this.ColonExprPropMatcher.Specified)
                        auxResult = this.ColonExprPropMatcher.Matcher.MatchCompound(c.ColonExpr.Value);
                    else if (!c.ColonExpr.HasValue && !this.ColonExprPropMatcher.Specified)
                        auxResult = new MatchResult(true);
                    else
                        auxResult = MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                return result;
            }
            /// <summary>
            /// Backtracking search over the three children. Each result for Expr1 becomes the
            /// starting state for Expr2, and each of those for ColonExpr. If Expr1 yields 2
            /// results, Expr2 yields 1 for each, and ColonExpr yields 3 for each, then 2×1×3 = 6
            /// results come out. Expr1's results are enumerated in order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult move = currBs;
                if (compound is PySliceColon)
                {
                    var c = (PySliceColon)compound;
                    IEnumerable<IMatchResult> options_0;
                    // Expr1 presence mismatch: end before yielding anything.
                    if (c.Expr1.HasValue && this.Expr1PropMatcher.Specified)
                        options_0 = this.Expr1PropMatcher.Matcher.MultiMatchCompound(c.Expr1.Value, move, ctxt);
                    else if (!c.Expr1.HasValue && !this.Expr1PropMatcher.Specified)
                        options_0 = MatchResult.SingleElementSequence(move);
                    else
                        yield break;
                    // Each Expr1 result is explored fully, through both later children, before the
                    // next Expr1 result is taken.
                    foreach (var aux_14 in options_0)
                    {
                        move = aux_14;
                        IEnumerable<IMatchResult> options_1;
                        // This presence test does not depend on move, so a mismatch triggers yield
                        // break on the first outer pass, before any result is yielded. The whole
                        // sequence is then empty, not just this branch.
                        if (c.Expr2.HasValue && this.Expr2PropMatcher.Specified)
                            options_1 = this.Expr2PropMatcher.Matcher.MultiMatchCompound(c.Expr2.Value, move, ctxt);
                        else if (!c.Expr2.HasValue && !this.Expr2PropMatcher.Specified)
                            options_1 = MatchResult.SingleElementSequence(move);
                        else
                            yield break;
                        // Each Expr2 result becomes the start state for the ColonExpr check.
                        foreach (var aux_15 in options_1)
                        {
                            move = aux_15;
                            IEnumerable<IMatchResult> options_2;
                            // Like the Expr2 test, this depends only on the node and pattern, so a
                            // mismatch stops everything before the first yield.
                            if (c.ColonExpr.HasValue && this.ColonExprPropMatcher.Specified)
                                options_2 = this.ColonExprPropMatcher.Matcher.MultiMatchCompound(c.ColonExpr.Value, move, ctxt);
                            else if (!c.ColonExpr.HasValue && !this.ColonExprPropMatcher.Specified)
                                options_2 = MatchResult.SingleElementSequence(move);
                            else
                                yield break;
                            // Only states that passed all three children reach the caller.
                            foreach (var aux_16 in options_2)
                            {
                                move = aux_16;
                                yield return move;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three child sections joined by "&amp;". With sub-patterns A, B and C the
            /// text is "(PySliceColon _: ((@`_.Expr1` :A)&amp;(@`_.Expr2` :B)&amp;(@`_.ColonExpr`
            /// :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PySliceColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr1` :");
                Expr1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property sections when a node has more than one. Single-property
                // matchers write no separator.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr2` :");
                Expr2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColonExpr` :");
                ColonExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PySliceExprMatcher : BaseTypeMatcher
        {
            /*
                NamedExpr:Property<PyExprAsArg>
            */
            private IMatcher NamedExprPropMatcher;
            /// <summary>
            /// Stores the sub-matcher for the required NamedExpr child of PySliceExpr nodes. The
            /// type test and property check then run through this field.
            /// </summary>
            public PySliceExprMatcher(IMatcher NamedExprPropMatcher)
            {
                this.NamedExprPropMatcher = NamedExprPropMatcher;
            }
        }
    }
}
