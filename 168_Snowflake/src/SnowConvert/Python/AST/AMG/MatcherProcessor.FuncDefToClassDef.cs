/*
 * Tree-pattern matchers for Python syntax nodes: function definitions, if/elif/else chains, else
 * clauses and class definitions. Each matcher checks the node's runtime type first, then tests its
 * properties in a fixed order against sub-matchers it holds. Required properties use an IMatcher,
 * and optional ones use an OptionMatcher. Match returns one result, merging the property results
 * and stopping at the first failure. MultiMatchCompound lazily lists every binding set, passing
 * the bindings found for one property into the matcher of the next. GenerateMatchinePattern writes
 * the same structure as text, one parenthesised clause per property, joined by &.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class PyFuncDefMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lazily lists every binding set under which the whole function definition matches. It
            /// walks Decorators, Async, Name, Params, ArrowExpr, BackSlash, FuncTypeComment and
            /// Block in that order, one nested loop per property. Each loop passes the binding
            /// reached so far to the next property's matcher. The result is the cross product of
            /// alternatives. For example, two Decorators bindings that each allow three Params
            /// bindings give up to 2 × 3 = 6 results, and fewer if a later property rejects some of
            /// them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                // A node of another type falls through this test, so the sequence is simply empty.
                // No explicit failure value is yielded.
                if (compound is PyFuncDef)
                {
                    var aux = (PyFuncDef)compound;
                    IEnumerable<IMatchResult> s2;
                    // Rule for every optional property: if the node has a value and the pattern
                    // specifies a sub-matcher, the sub-matcher decides. If both are absent, the
                    // binding passes through unchanged. Any other mix means no match.
                    if(aux.Decorators.HasValue && this.DecoratorsPropMatcher.Specified)
                    {
                        s2 = DecoratorsPropMatcher.Matcher.MultiMatchCompound(aux.Decorators.Value, currBinding, ctxt);
                    }
                    else if(!aux.Decorators.HasValue && !DecoratorsPropMatcher.Specified)
                    {
                        // No decorators on the node and none demanded by the pattern, so the
                        // current binding goes on as the only alternative.
                        s2 = MatchResult.SingleElementSequence(currBinding);
                    }
                    else
                    {
                        // One side has decorators and the other does not, so the enumeration ends
                        // with nothing yielded. This test depends only on the node and on the
                        // matcher's configuration, so it fails before any result is produced.
                        yield break;
                    }
                    foreach (var s3 in s2)
                    {
                        var currBinding3 = s3;
                        // Resetting currBinding from this loop's own element matters. Deeper loops
                        // overwrite currBinding, and without the reset the bindings of one
                        // alternative would leak into the next one.
                        currBinding = currBinding3;
                        IEnumerable<IMatchResult> s4;
                        if(aux.Async.HasValue && this.AsyncPropMatcher.Specified)
                        {
                            // Async is an atom rather than a subtree, so the atom form of the
                            // sub-matcher is used.
                            s4 = AsyncPropMatcher.Matcher.MultiMatchAtom(aux.Async.Value, currBinding, ctxt);
                        }
                        else if(!aux.Async.HasValue && !AsyncPropMatcher.Specified)
                        {
                            s4 = MatchResult.SingleElementSequence(currBinding);
                        }
                        else
                        {
                            // This break leaves the enclosing loop over decorator bindings, and
                            // nothing follows that loop. The effect is the same as yield break in
                            // the other branches: no results. As with the other optional
                            // properties, the test cannot change between iterations.
                            break;
                        }
                        foreach (var s5 in s4)
                        {
                            var currBinding5 = s5;
                            currBinding = currBinding5;
                            // Name is not optional, so its matcher is called directly with no
                            // presence check. It may still yield zero bindings, which prunes this
                            // branch.
                            foreach (var s6 in NamePropMatcher.MultiMatchAtom(aux.Name, currBinding, ctxt))
                            {
                                var currBinding6 = s6;
                                currBinding = currBinding6;
                                IEnumerable<IMatchResult> s7;
                                if(aux.Params.HasValue && this.ParamsPropMatcher.Specified)
                                {
                                    s7 = ParamsPropMatcher.Matcher.MultiMatchCompound(aux.Params.Value, currBinding, ctxt);
                                }
                                else if(!aux.Params.HasValue && !ParamsPropMatcher.Specified)
                                {
                                    s7 = MatchResult.SingleElementSequence(currBinding);
                                }
                                else
                                {
                                    // Params present on only one side ends the whole enumeration.
                                    // The condition is the same for every earlier binding, so no
                                    // partial results have been yielded yet.
                                    yield break;
                                }
                                foreach (var s8 in s7)
                                {
                                    var currBinding8 = s8;
                                    currBinding = currBinding8;
                                    IEnumerable<IMatchResult> s9;
                                    if(aux.ArrowExpr.HasValue && this.ArrowExprPropMatcher.Specified)
                                    {
                                        // ArrowExpr is matched as a subtree. The binding passed in
                                        // already reflects the decorators, async flag, name and
                                        // parameters chosen on this path.
                                        s9 = ArrowExprPropMatcher.Matcher.MultiMatchCompound(aux.ArrowExpr.Value, currBinding, ctxt);
                                    }
                                    else if(!aux.ArrowExpr.HasValue && !ArrowExprPropMatcher.Specified)
                                    {
                                        s9 = MatchResult.SingleElementSequence(currBinding);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var s10 in s9)
                                    {
                                        var currBinding10 = s10;
                                        currBinding = currBinding10;
                                        IEnumerable<IMatchResult> s11;
                                        if(aux.BackSlash.HasValue && this.BackSlashPropMatcher.Specified)
                                        {
                                            // BackSlash, like Async, is an atom and goes through
                                            // MultiMatchAtom.
                                            s11 = BackSlashPropMatcher.Matcher.MultiMatchAtom(aux.BackSlash.Value, currBinding, ctxt);
                                        }
                                        else if(!aux.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
                                        {
                                            s11 = MatchResult.SingleElementSequence(currBinding);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var s12 in s11)
                                        {
                                            var currBinding12 = s12;
                                            currBinding = currBinding12;
                                            IEnumerable<IMatchResult> s13;
                                            // FuncTypeComment follows the same
                                            // present-on-both-sides or absent-on-both-sides rule
                                            // as the other optional properties.
                                            if(aux.FuncTypeComment.HasValue && this.FuncTypeCommentPropMatcher.Specified)
                                            {
                                                s13 = FuncTypeCommentPropMatcher.Matcher.MultiMatchCompound(aux.FuncTypeComment.Value, currBinding, ctxt);
                                            }
                                            else if(!aux.FuncTypeComment.HasValue && !FuncTypeCommentPropMatcher.Specified)
                                            {
                                                s13 = MatchResult.SingleElementSequence(currBinding);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var s14 in s13)
                                            {
                                                var currBinding14 = s14;
                                                currBinding = currBinding14;
                                                // Block is required and comes last. It sees the
                                                // bindings accumulated from all seven earlier
                                                // properties.
                                                foreach (var s15 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                                                {
                                                    var currBinding15 = s15;
                                                    currBinding = currBinding15;
                                                    // Only a binding that survived every property is
                                                    // yielded. Because the method is an iterator, a
                                                    // caller that stops after the first result never
                                                    // evaluates the remaining alternatives.
                                                    yield return currBinding;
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
            /// Writes this matcher as pattern text. The node type is followed by a colon and a
            /// conjunction of per-property clauses, in the same order MultiMatchCompound visits
            /// them. The output has the shape "(PyFuncDef _: ((@`_.Decorators` :D)&amp;(@`_.Async`
            /// :A)&amp;…&amp;(@`_.Block` :B)))". Here D, A and B stand for whatever each
            /// sub-matcher appends.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyFuncDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Decorators` :");
                // The OptionMatcher itself writes this clause, so how an absent or unspecified
                // property appears in the text is decided by that matcher.
                this.DecoratorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Async` :");
                this.AsyncPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Params` :");
                this.ParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArrowExpr` :");
                this.ArrowExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BackSlash` :");
                this.BackSlashPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FuncTypeComment` :");
                this.FuncTypeCommentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses balance the "(" opened before the type name and
                // the "(" opened after the colon.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an elif branch that continues into another elif. All three properties
        /// (condition, body and following branch) are required.
        /// </summary>
        public class PyElifStatElifMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers set once by the constructor and only read afterwards. They are applied
            /// in declaration order in both Match and MultiMatchCompound.
            /// </summary>
            private IMatcher NamedExprPropMatcher;
            private IMatcher BlockPropMatcher;
            private IMatcher ElifStatPropMatcher;

            /// <summary>
            /// Stores the sub-matchers as given. No null check is made, so a null argument only
            /// surfaces when a match runs.
            /// </summary>
            public PyElifStatElifMatcher(IMatcher NamedExprPropMatcher,IMatcher BlockPropMatcher,IMatcher ElifStatPropMatcher)
            {
                this.NamedExprPropMatcher=NamedExprPropMatcher;
                this.BlockPropMatcher=BlockPropMatcher;
                this.ElifStatPropMatcher=ElifStatPropMatcher;
            }

            /// <summary>
            /// Single-result match: each property result is merged into a running success result,
            /// and the method returns early on the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyElifStatElif)
                {
                    IMatchResult aux;
                    var node = (PyElifStatElif)compound;
                    // The running result starts as a success, so a node whose properties all
                    // succeed returns the merge of their results.
                    result = new MatchResult(true);
                    aux = NamedExprPropMatcher.MatchCompound(node.NamedExpr);
                    if(!aux.Success)
                    {
                        // The failing property result itself is returned, not MatchResult.Fail.
                        // The caller therefore receives whatever that sub-matcher reported. Later
                        // properties are never examined.
                        return aux;
                    }
                    // Combine merges this property's result into the running total, and the total
                    // is what the method returns on success.
                    result = result.Combine(aux);
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    aux = ElifStatPropMatcher.MatchCompound(node.ElifStat);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                }
                else
                {
                    // A node of another type fails outright without any property being inspected.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazily lists binding sets through three nested loops over NamedExpr, Block and
            /// ElifStat. The bindings from the condition are handed to the body matcher, and the
            /// body's bindings to the branch matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                if (compound is PyElifStatElif)
                {
                    var aux = (PyElifStatElif)compound;
                    foreach (var s2 in NamedExprPropMatcher.MultiMatchCompound(aux.NamedExpr, currBinding, ctxt))
                    {
                        var currBinding2 = s2;
                        // Reset from the loop element so each condition alternative starts from
                        // its own bindings, not from those left behind by the previous
                        // alternative's inner loops.
                        currBinding = currBinding2;
                        foreach (var s3 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                        {
                            var currBinding3 = s3;
                            currBinding = currBinding3;
                            foreach (var s4 in ElifStatPropMatcher.MultiMatchCompound(aux.ElifStat, currBinding, ctxt))
                            {
                                var currBinding4 = s4;
                                currBinding = currBinding4;
                                // A binding is yielded only after the following elif branch also
                                // matched under it.
                                yield return currBinding;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(PyElifStatElif _: ((@`_.NamedExpr` :N)&amp;(@`_.Block`
            /// :B)&amp;(@`_.ElifStat` :E)))", where N, B and E are the sub-matchers' own text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyElifStatElif _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElifStat` :");
                this.ElifStatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an elif branch that may end in an else. Condition and body are required, and the
        /// else is optional.
        /// </summary>
        public class PyElifStatElseMatcher : BaseTypeMatcher
        {
            private IMatcher NamedExprPropMatcher;
            private IMatcher BlockPropMatcher;
            /// <summary>
            /// OptionMatcher rather than IMatcher because the Else property may be missing. Its
            /// Specified flag tells whether the pattern demands an else at all.
            /// </summary>
            private OptionMatcher ElsePropMatcher;

            public PyElifStatElseMatcher(IMatcher NamedExprPropMatcher,IMatcher BlockPropMatcher,OptionMatcher ElsePropMatcher)
            {
                this.NamedExprPropMatcher=NamedExprPropMatcher;
                this.BlockPropMatcher=BlockPropMatcher;
                this.ElsePropMatcher=ElsePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyElifStatElse)
                {
                    IMatchResult aux;
                    var node = (PyElifStatElse)compound;
                    result = new MatchResult(true);
                    aux = NamedExprPropMatcher.MatchCompound(node.NamedExpr);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // Else present on the node and demanded by the pattern: the wrapped matcher
                    // decides.
                    if(node.Else.HasValue && ElsePropMatcher.Specified)
                    {
                        aux = ElsePropMatcher.Matcher.MatchCompound(node.Else.Value);
                    }
                    else
                    {
                        if(!node.Else.HasValue && !ElsePropMatcher.Specified)
                        {
                            // Neither side has an else, which counts as a success with nothing to
                            // add.
                            aux = new MatchResult(true);
                        }
                        else
                        {
                            // An else exists on only one side. For example, a node with an else
                            // checked against a pattern that specifies none fails here.
                            aux = MatchResult.Fail;
                        }
                    }
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Same nested-loop enumeration as Match, with the else handled as the third, optional
            /// step.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                if (compound is PyElifStatElse)
                {
                    var aux = (PyElifStatElse)compound;
                    foreach (var s2 in NamedExprPropMatcher.MultiMatchCompound(aux.NamedExpr, currBinding, ctxt))
                    {
                        var currBinding2 = s2;
                        currBinding = currBinding2;
                        foreach (var s3 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                        {
                            var currBinding3 = s3;
                            currBinding = currBinding3;
                            IEnumerable<IMatchResult> s4;
                            // The else check runs inside the body loop, but its outcome does not
                            // depend on the body binding.
                            if(aux.Else.HasValue && this.ElsePropMatcher.Specified)
                            {
                                s4 = ElsePropMatcher.Matcher.MultiMatchCompound(aux.Else.Value, currBinding, ctxt);
                            }
                            else if(!aux.Else.HasValue && !ElsePropMatcher.Specified)
                            {
                                s4 = MatchResult.SingleElementSequence(currBinding);
                            }
                            else
                            {
                                // A mismatch in else presence ends the enumeration. It is reached
                                // on the first body binding, if there is one, so no result
                                // precedes it. If the condition or body yields nothing, this check
                                // is never reached.
                                yield break;
                            }
                            foreach (var s5 in s4)
                            {
                                var currBinding5 = s5;
                                currBinding = currBinding5;
                                // Each yielded binding reflects the condition, the body and, when
                                // present, the else clause.
                                yield return currBinding;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same clause layout as the other matchers, with the OptionMatcher writing the Else
            /// clause.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyElifStatElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Else` :");
                this.ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a bare else clause, whose only property is its body.
        /// </summary>
        public class PyElseMatcher : BaseTypeMatcher
        {
            private IMatcher BlockPropMatcher;

            public PyElseMatcher(IMatcher BlockPropMatcher)
            {
                this.BlockPropMatcher=BlockPropMatcher;
            }

            /// <summary>
            /// The result is the body matcher's outcome merged into a fresh success, or Fail for a
            /// node of another type.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyElse)
                {
                    IMatchResult aux;
                    var node = (PyElse)compound;
                    result = new MatchResult(true);
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        // The body's failing result is passed back unchanged.
                        return aux;
                    }
                    result = result.Combine(aux);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one binding for each binding the body matcher produces, and none for a node
            /// of another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                if (compound is PyElse)
                {
                    var aux = (PyElse)compound;
                    foreach (var s2 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                    {
                        var currBinding2 = s2;
                        currBinding = currBinding2;
                        yield return currBinding;
                    }
                }
            }

            /// <summary>
            /// Produces "(PyElse _: ((@`_.Block` :B)))": one clause, so no &amp; separator appears.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an if statement whose continuation is an elif chain. Condition, body and
        /// continuation are all required.
        /// </summary>
        public class PyIfElifMatcher : BaseTypeMatcher
        {
            private IMatcher NamedExprPropMatcher;
            private IMatcher BlockPropMatcher;
            private IMatcher ElifStatPropMatcher;

            public PyIfElifMatcher(IMatcher NamedExprPropMatcher,IMatcher BlockPropMatcher,IMatcher ElifStatPropMatcher)
            {
                this.NamedExprPropMatcher=NamedExprPropMatcher;
                this.BlockPropMatcher=BlockPropMatcher;
                this.ElifStatPropMatcher=ElifStatPropMatcher;
            }

            /// <summary>
            /// Checks the condition, then the body, then the elif continuation. It stops at the
            /// first failure and returns that failing result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyIfElif)
                {
                    IMatchResult aux;
                    var node = (PyIfElif)compound;
                    result = new MatchResult(true);
                    aux = NamedExprPropMatcher.MatchCompound(node.NamedExpr);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // The continuation is matched as a whole subtree. Whether it is another elif
                    // or an elif-with-else is left to the supplied matcher.
                    aux = ElifStatPropMatcher.MatchCompound(node.ElifStat);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Three nested loops; the bindings from the condition reach the body matcher, and
            /// those from the body reach the continuation matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                if (compound is PyIfElif)
                {
                    var aux = (PyIfElif)compound;
                    foreach (var s2 in NamedExprPropMatcher.MultiMatchCompound(aux.NamedExpr, currBinding, ctxt))
                    {
                        var currBinding2 = s2;
                        // Reset so each condition alternative begins with only its own bindings.
                        currBinding = currBinding2;
                        foreach (var s3 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                        {
                            var currBinding3 = s3;
                            currBinding = currBinding3;
                            foreach (var s4 in ElifStatPropMatcher.MultiMatchCompound(aux.ElifStat, currBinding, ctxt))
                            {
                                var currBinding4 = s4;
                                currBinding = currBinding4;
                                // Emitted only after all three properties matched along this path.
                                yield return currBinding;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Clause order here matches the order in which the matching methods test the
            /// properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIfElif _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElifStat` :");
                this.ElifStatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches an if statement with an optional else and no elif. Condition and body are
        /// required.
        /// </summary>
        public class PyIfElseMatcher : BaseTypeMatcher
        {
            private IMatcher NamedExprPropMatcher;
            private IMatcher BlockPropMatcher;
            private OptionMatcher ElsePropMatcher;

            public PyIfElseMatcher(IMatcher NamedExprPropMatcher,IMatcher BlockPropMatcher,OptionMatcher ElsePropMatcher)
            {
                this.NamedExprPropMatcher=NamedExprPropMatcher;
                this.BlockPropMatcher=BlockPropMatcher;
                this.ElsePropMatcher=ElsePropMatcher;
            }

            /// <summary>
            /// Same procedure as the elif-with-else matcher: condition, body, then the optional
            /// else under the present-on-both or absent-on-both rule.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyIfElse)
                {
                    IMatchResult aux;
                    var node = (PyIfElse)compound;
                    result = new MatchResult(true);
                    aux = NamedExprPropMatcher.MatchCompound(node.NamedExpr);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // Both the node and the pattern have an else, so the wrapped matcher judges
                    // it.
                    if(node.Else.HasValue && ElsePropMatcher.Specified)
                    {
                        aux = ElsePropMatcher.Matcher.MatchCompound(node.Else.Value);
                    }
                    else
                    {
                        if(!node.Else.HasValue && !ElsePropMatcher.Specified)
                        {
                            // Neither has one, which is treated as a successful empty match.
                            aux = new MatchResult(true);
                        }
                        else
                        {
                            // Only one side has an else, so the match fails.
                            aux = MatchResult.Fail;
                        }
                    }
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Lazy enumeration over condition and body bindings, with the optional else as the
            /// last step.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBinding = currBs;
                if (compound is PyIfElse)
                {
                    var aux = (PyIfElse)compound;
                    foreach (var s2 in NamedExprPropMatcher.MultiMatchCompound(aux.NamedExpr, currBinding, ctxt))
                    {
                        var currBinding2 = s2;
                        currBinding = currBinding2;
                        foreach (var s3 in BlockPropMatcher.MultiMatchCompound(aux.Block, currBinding, ctxt))
                        {
                            var currBinding3 = s3;
                            currBinding = currBinding3;
                            IEnumerable<IMatchResult> s4;
                            // The else presence test is the same on every pass, so it either
                            // always passes or fails on the first pass before anything is yielded.
                            if(aux.Else.HasValue && this.ElsePropMatcher.Specified)
                            {
                                s4 = ElsePropMatcher.Matcher.MultiMatchCompound(aux.Else.Value, currBinding, ctxt);
                            }
                            else if(!aux.Else.HasValue && !ElsePropMatcher.Specified)
                            {
                                s4 = MatchResult.SingleElementSequence(currBinding);
                            }
                            else
                            {
                                // Ends the whole sequence, not just this body alternative.
                                yield break;
                            }
                            foreach (var s5 in s4)
                            {
                                var currBinding5 = s5;
                                currBinding = currBinding5;
                                yield return currBinding;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(PyIfElse _: ((@`_.NamedExpr` :N)&amp;(@`_.Block` :B)&amp;(@`_.Else` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PyIfElse _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
                this.NamedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Block` :");
                this.BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Else` :");
                this.ElsePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PyClassDefMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Decorators and TailArguments may be absent on a class definition, so they are held
            /// as OptionMatchers. Name and Block are required.
            /// </summary>
            private OptionMatcher DecoratorsPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher TailArgumentsPropMatcher;
            private IMatcher BlockPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers as given. The parameter order matches the order in
            /// which Match tests the properties.
            /// </summary>
            public PyClassDefMatcher(OptionMatcher DecoratorsPropMatcher,IMatcher NamePropMatcher,OptionMatcher TailArgumentsPropMatcher,IMatcher BlockPropMatcher)
            {
                this.DecoratorsPropMatcher=DecoratorsPropMatcher;
                this.NamePropMatcher=NamePropMatcher;
                this.TailArgumentsPropMatcher=TailArgumentsPropMatcher;
                this.BlockPropMatcher=BlockPropMatcher;
            }

            /// <summary>
            /// Tests Decorators, Name, TailArguments and Block in order, merging each result and
            /// returning the first failing one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is PyClassDef)
                {
                    IMatchResult aux;
                    var node = (PyClassDef)compound;
                    result = new MatchResult(true);
                    // Decorators follow the optional-property rule: the sub-matcher decides when
                    // both sides have them, both absent succeeds, and any mix fails.
                    if(node.Decorators.HasValue && DecoratorsPropMatcher.Specified)
                    {
                        aux = DecoratorsPropMatcher.Matcher.MatchCompound(node.Decorators.Value);
                    }
                    else
                    {
                        if(!node.Decorators.HasValue && !DecoratorsPropMatcher.Specified)
                        {
                            aux = new MatchResult(true);
                        }
                        else
                        {
                            aux = MatchResult.Fail;
                        }
                    }
                    // A decorator mismatch stops here, and the name is never examined.
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // The class name is an atom, so MatchAtom is used rather than MatchCompound.
                    aux = NamePropMatcher.MatchAtom(node.Name);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // TailArguments follow the same optional-property rule. For example, a class
                    // written with base arguments fails against a pattern that leaves
                    // TailArguments unspecified.
                    if(node.TailArguments.HasValue && TailArgumentsPropMatcher.Specified)
                    {
                        aux = TailArgumentsPropMatcher.Matcher.MatchCompound(node.TailArguments.Value);
                    }
                    else
                    {
                        if(!node.TailArguments.HasValue && !TailArgumentsPropMatcher.Specified)
                        {
                            aux = new MatchResult(true);
                        }
                        else
                        {
                            aux = MatchResult.Fail;
                        }
                    }
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    // The body is required and is checked last, only after all header properties
                    // succeeded.
                    aux = BlockPropMatcher.MatchCompound(node.Block);
                    if(!aux.Success)
                    {
                        return aux;
                    }
                    // The returned result merges all four property results in the order they were
                    // tested.
                    result = result.Combine(aux);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
