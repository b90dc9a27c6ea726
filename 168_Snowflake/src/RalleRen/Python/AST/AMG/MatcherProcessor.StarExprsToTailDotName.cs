/*
 * Structural matchers for several Python syntax-tree node kinds: each class pairs a node type with
 * matchers for that node's properties, and checks a candidate node against them. Match gives one
 * result: it checks the node type, runs each property matcher in a fixed order, stops at the first
 * failure and folds each success into an accumulated MatchResult. MultiMatchCompound gives every
 * possible result lazily, nesting one loop per property so that each inner matcher starts from the
 * bindings produced by the outer one. GenerateMatchinePattern writes a text pattern that lists the
 * same properties in the same order. Optional properties match only when node and pattern agree on
 * whether the value is there.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Snowflake.SnowConvert.Python.AST.AMG
{

public abstract partial class MatcherProcessor : BaseMatcherProcessor 
{
    public partial class PyStarExprsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Runs the star-expression sequence matcher from position 0, then the optional comma
        /// check; a failure at either step is returned as is, so callers see the first failing
        /// result rather than a combined one.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            // Any other node type fails at once without looking at properties.
            if(compound is PyStarExprs)
            {
                IMatchResult mr;
                var cc = (PyStarExprs) compound;
                var result = new MatchResult(true);
                // The sequence matcher starts at index 0, so matching covers the StarExprs list
                // from its first element.
                mr = this.StarExprsPropMatcher.Match(0, cc.StarExprs);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                // Three cases for the optional comma: both present, so the comma token is matched
                // as an atom; both absent, so the result is an empty success; exactly one present,
                // so it fails. For example, a node with a trailing comma checked against a pattern
                // that leaves Comma unspecified fails here.
                mr = (cc.Comma.HasValue && this.CommaPropMatcher.Specified ? this.CommaPropMatcher.Matcher.MatchAtom(cc.Comma.Value) : ((!cc.Comma.HasValue && !this.CommaPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Lazy, backtracking form of Match: it yields one result for each way the star-expression
        /// sequence and the comma can match together, and yields nothing for a node of another
        /// type.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyStarExprs)
            {
                var cc = (PyStarExprs) compound;
                // The sequence matcher may yield several results, for example when it can split
                // the list in more than one way; each is tried in turn.
                foreach (var mr1 in this.StarExprsPropMatcher.MultiMatch(0, cc.StarExprs, res, ctxt))
                {
                    // Each outer result becomes the starting bindings for the comma step, so
                    // bindings from the sequence carry through to what is yielded.
                    res = mr1;
                    {
                        IEnumerable<IMatchResult> matches;
                        // Same presence rule as in Match, in sequence form: a single copy of the
                        // current result stands for an agreed absence, and an empty sequence drops
                        // this branch.
                        matches = (cc.Comma.HasValue && this.CommaPropMatcher.Specified ? this.CommaPropMatcher.Matcher.MultiMatchAtom(cc.Comma.Value, res, ctxt) : ((!cc.Comma.HasValue && !this.CommaPropMatcher.Specified) ? MatchResult.SingleElementSequence(res) : MatchResult.EmptySequence<IMatchResult>()));
                        foreach (var mr2 in matches)
                        {
                            res = mr2;
                            yield return res;
                        }

                    }

                }

            } else
            {
                yield break;
            }

        }
        
        /// <summary>
        /// Writes the pattern as the node type bound to "_", followed by one parenthesized
        /// "@`_.Property` :" clause per property joined with "&amp;", in the same order Match
        /// checks them.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyStarExprs, we need an node of type PyStarExprs
            builder.Append("PyStarExprs _");
            builder.Append(": (");
            //Match 'StarExprs' sequence
            builder.Append("(");
            builder.Append("@`_.StarExprs` :");
            this.StarExprsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            // The "&" joins the property clauses, so the written pattern requires both StarExprs
            // and Comma to match.
            builder.Append("&");
            //Match 'Comma' optional option
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            this.CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for unsupported-statement nodes; it has no property matchers, so the node type alone
    /// decides the outcome.
    /// </summary>
    public class PyUnsupportedStatMatcher : BaseTypeMatcher
    {
        
        public PyUnsupportedStatMatcher()
        {
        }
        
        /// <summary>
        /// Succeeds with a fresh, empty successful result for any PyUnsupportedStat node and fails
        /// for anything else.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyUnsupportedStat)
            {
                var cc = (PyUnsupportedStat) compound;
                var result = new MatchResult(true);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields the incoming result once, unchanged, for a PyUnsupportedStat node, so earlier
        /// bindings pass through; any other type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyUnsupportedStat)
            {
                var cc = (PyUnsupportedStat) compound;
                yield return res;
            } else
            {
                yield break;
            }

        }
        
        /// <summary>
        /// The pattern names only the node type, with no property clause, matching the type-only
        /// check above.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyUnsupportedStat, we need an node of type PyUnsupportedStat
            builder.Append("PyUnsupportedStat _");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for yield statements; YieldExprPropMatcher is applied to the statement's single
    /// required YieldExpr child.
    /// </summary>
    public class PyYieldStatMatcher : BaseTypeMatcher
    {
        private IMatcher YieldExprPropMatcher;
        
        public PyYieldStatMatcher(IMatcher YieldExprPropMatcher)
        {
            this.YieldExprPropMatcher = YieldExprPropMatcher;
        }
        
        /// <summary>
        /// The YieldExpr child is matched as a compound node, not an atom; its failure result is
        /// returned directly.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyYieldStat)
            {
                IMatchResult mr;
                var cc = (PyYieldStat) compound;
                var result = new MatchResult(true);
                mr = this.YieldExprPropMatcher.MatchCompound(cc.YieldExpr);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Each result the child matcher yields is passed on in order; the child receives the
        /// incoming result so bindings gathered earlier carry into it.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyYieldStat)
            {
                var cc = (PyYieldStat) compound;
                // For a node of another type the loop never runs, so the sequence comes out empty.
                foreach (var mr1 in this.YieldExprPropMatcher.MultiMatchCompound(cc.YieldExpr, res, ctxt))
                {
                    res = mr1;
                    yield return res;
                }

            }

        }
        
        /// <summary>
        /// Pattern holds one clause, for the YieldExpr property, wrapped in the type header.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyYieldStat, we need an node of type PyYieldStat
            builder.Append("PyYieldStat _");
            builder.Append(": (");
            //Match 'YieldExpr' property
            builder.Append("(");
            builder.Append("@`_.YieldExpr` :");
            this.YieldExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for PyFromExpr nodes; it has one required compound child, Expr, checked by
    /// ExprPropMatcher.
    /// </summary>
    public class PyFromExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;
        
        public PyFromExprMatcher(IMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        
        /// <summary>
        /// One step: type check, then the Expr child; the MatchResult(true) start value is folded
        /// with the child's result so the outcome keeps the child's bindings.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyFromExpr)
            {
                IMatchResult mr;
                var cc = (PyFromExpr) compound;
                var result = new MatchResult(true);
                mr = this.ExprPropMatcher.MatchCompound(cc.Expr);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields exactly the results of the Expr matcher started from the incoming bindings; a
        /// wrong node type yields none.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyFromExpr)
            {
                var cc = (PyFromExpr) compound;
                foreach (var mr1 in this.ExprPropMatcher.MultiMatchCompound(cc.Expr, res, ctxt))
                {
                    res = mr1;
                    yield return res;
                }

            }

        }
        
        /// <summary>
        /// The text mirrors the single Expr check in Match.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyFromExpr, we need an node of type PyFromExpr
            builder.Append("PyFromExpr _");
            builder.Append(": (");
            //Match 'Expr' property
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for raise nodes whose Expr child is optional; the OptionMatcher records whether the
    /// pattern expects a value and, if so, which matcher to use.
    /// </summary>
    public class PyRaiseMatcher : BaseTypeMatcher
    {
        private OptionMatcher ExprPropMatcher;
        
        public PyRaiseMatcher(OptionMatcher ExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyRaise)
            {
                IMatchResult mr;
                var cc = (PyRaise) compound;
                var result = new MatchResult(true);
                // Presence must agree: a bare raise with no Expr matches only a pattern whose Expr
                // is unspecified, and a raise with an Expr matches only if the pattern specifies a
                // matcher and that matcher succeeds.
                mr = (cc.Expr.HasValue && this.ExprPropMatcher.Specified ? this.ExprPropMatcher.Matcher.MatchCompound(cc.Expr.Value) : ((!cc.Expr.HasValue && !this.ExprPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Unlike its siblings, this version branches with if statements rather than a conditional
        /// expression, but the outcomes are the same three cases as in Match.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyRaise)
            {
                var cc = (PyRaise) compound;
                IEnumerable<IMatchResult> matches;
                // Both present: the sub-matcher's results become the candidates.
                if((cc.Expr.HasValue && this.ExprPropMatcher.Specified))
                {
                    matches = this.ExprPropMatcher.Matcher.MultiMatchCompound(cc.Expr.Value, res, ctxt);
                } else
                {
                    // Reached when exactly one side has a value; the sequence ends with no result,
                    // which is how a mismatch is reported here.
                    if((cc.Expr.HasValue || this.ExprPropMatcher.Specified))
                    {
                        yield break;
                    } else
                    {
                        // Both absent: the current result is the only candidate, passed on
                        // unchanged.
                        matches = MatchResult.SingleElementSequence(res);
                    }

                }

                // Passes the chosen candidates through in order.
                foreach (var mr1 in matches)
                {
                    res = mr1;
                    yield return res;
                }

            }

        }
        
        /// <summary>
        /// The Expr clause is written through the OptionMatcher, so the pattern text shows whether
        /// the option is specified.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyRaise, we need an node of type PyRaise
            builder.Append("PyRaise _");
            builder.Append(": (");
            //Match 'Expr' optional option
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for raise expressions: Expr is required and FromExpr is optional, and they are
    /// checked in that order.
    /// </summary>
    public class PyRaiseExprMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;
        private OptionMatcher FromExprPropMatcher;
        
        public PyRaiseExprMatcher(IMatcher ExprPropMatcher, OptionMatcher FromExprPropMatcher)
        {
            this.ExprPropMatcher = ExprPropMatcher;
            this.FromExprPropMatcher = FromExprPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyRaiseExpr)
            {
                IMatchResult mr;
                var cc = (PyRaiseExpr) compound;
                var result = new MatchResult(true);
                mr = this.ExprPropMatcher.MatchCompound(cc.Expr);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                // Same presence rule as the other optional properties, applied to FromExpr after
                // Expr has already passed; for example, a node with a FromExpr checked against an
                // unspecified FromExpr fails here even though Expr matched.
                mr = (cc.FromExpr.HasValue && this.FromExprPropMatcher.Specified ? this.FromExprPropMatcher.Matcher.MatchCompound(cc.FromExpr.Value) : ((!cc.FromExpr.HasValue && !this.FromExprPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Nested enumeration: for each Expr result, every FromExpr result that builds on it is
        /// yielded, so the total count is the sum over Expr results of the FromExpr results each
        /// allows.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyRaiseExpr)
            {
                var cc = (PyRaiseExpr) compound;
                foreach (var mr1 in this.ExprPropMatcher.MultiMatchCompound(cc.Expr, res, ctxt))
                {
                    res = mr1;
                    {
                        IEnumerable<IMatchResult> matches;
                        // An empty sequence here ends only this branch; the outer loop still moves
                        // on to the next Expr result.
                        matches = (cc.FromExpr.HasValue && this.FromExprPropMatcher.Specified ? this.FromExprPropMatcher.Matcher.MultiMatchCompound(cc.FromExpr.Value, res, ctxt) : ((!cc.FromExpr.HasValue && !this.FromExprPropMatcher.Specified) ? MatchResult.SingleElementSequence(res) : MatchResult.EmptySequence<IMatchResult>()));
                        foreach (var mr2 in matches)
                        {
                            res = mr2;
                            yield return res;
                        }

                    }

                }

            } else
            {
                yield break;
            }

        }
        
        /// <summary>
        /// The written pattern joins the Expr and FromExpr clauses with "&amp;".
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyRaiseExpr, we need an node of type PyRaiseExpr
            builder.Append("PyRaiseExpr _");
            builder.Append(": (");
            //Match 'Expr' property
            builder.Append("(");
            builder.Append("@`_.Expr` :");
            this.ExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            //Match 'FromExpr' optional option
            builder.Append("(");
            builder.Append("@`_.FromExpr` :");
            this.FromExprPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for function-call nodes, with four property matchers: the Name atom, an optional
    /// BackSlash atom, optional Arguments, and a BackSlashes sequence of punctuators.
    /// </summary>
    public class PyFuncCallMatcher : BaseTypeMatcher
    {
        private IMatcher NamePropMatcher;
        private OptionMatcher BackSlashPropMatcher;
        private OptionMatcher ArgumentsPropMatcher;
        /// <summary>
        /// A sequence matcher typed to PyPunctuator elements, used for the BackSlashes list.
        /// </summary>
        private ISeqMatcher<PyPunctuator> BackSlashesPropMatcher;
        
        public PyFuncCallMatcher(IMatcher NamePropMatcher, OptionMatcher BackSlashPropMatcher, OptionMatcher ArgumentsPropMatcher, ISeqMatcher<PyPunctuator> BackSlashesPropMatcher)
        {
            this.NamePropMatcher = NamePropMatcher;
            this.BackSlashPropMatcher = BackSlashPropMatcher;
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            this.BackSlashesPropMatcher = BackSlashesPropMatcher;
        }
        
        /// <summary>
        /// Checks Name, BackSlash, Arguments and BackSlashes in that order; any failure stops the
        /// run and is returned, so the later matchers are not called.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyFuncCall)
            {
                IMatchResult mr;
                var cc = (PyFuncCall) compound;
                var result = new MatchResult(true);
                // Name is matched as an atom (a token), unlike Arguments, which is matched as a
                // compound node.
                mr = this.NamePropMatcher.MatchAtom(cc.Name);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                mr = (cc.BackSlash.HasValue && this.BackSlashPropMatcher.Specified ? this.BackSlashPropMatcher.Matcher.MatchAtom(cc.BackSlash.Value) : ((!cc.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                mr = (cc.Arguments.HasValue && this.ArgumentsPropMatcher.Specified ? this.ArgumentsPropMatcher.Matcher.MatchCompound(cc.Arguments.Value) : ((!cc.Arguments.HasValue && !this.ArgumentsPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                // The BackSlashes list is matched from index 0, so the whole list is subject to
                // the sequence pattern.
                mr = this.BackSlashesPropMatcher.Match(0, cc.BackSlashes);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Four nested loops, one for each property, in the same order as Match; the result from
        /// each level seeds the next, and only results that get through all four levels are
        /// yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyFuncCall)
            {
                var cc = (PyFuncCall) compound;
                // If Name yields two results and each of those allows three Arguments results, up
                // to six results reach the BackSlashes step, each of which may yield further
                // results.
                foreach (var mr1 in this.NamePropMatcher.MultiMatchAtom(cc.Name, res, ctxt))
                {
                    res = mr1;
                    {
                        IEnumerable<IMatchResult> matches;
                        matches = (cc.BackSlash.HasValue && this.BackSlashPropMatcher.Specified ? this.BackSlashPropMatcher.Matcher.MultiMatchAtom(cc.BackSlash.Value, res, ctxt) : ((!cc.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified) ? MatchResult.SingleElementSequence(res) : MatchResult.EmptySequence<IMatchResult>()));
                        foreach (var mr2 in matches)
                        {
                            res = mr2;
                            {
                                IEnumerable<IMatchResult> matches1;
                                matches1 = (cc.Arguments.HasValue && this.ArgumentsPropMatcher.Specified ? this.ArgumentsPropMatcher.Matcher.MultiMatchCompound(cc.Arguments.Value, res, ctxt) : ((!cc.Arguments.HasValue && !this.ArgumentsPropMatcher.Specified) ? MatchResult.SingleElementSequence(res) : MatchResult.EmptySequence<IMatchResult>()));
                                foreach (var mr3 in matches1)
                                {
                                    res = mr3;
                                    {
                                        // The innermost step; only here are results yielded, so
                                        // each one carries bindings from all four properties.
                                        foreach (var mr4 in this.BackSlashesPropMatcher.MultiMatch(0, cc.BackSlashes, res, ctxt))
                                        {
                                            res = mr4;
                                            yield return res;
                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            } else
            {
                yield break;
            }

        }
        
        /// <summary>
        /// Writes four "&amp;"-joined clauses, in the same order as the loops above, inside the
        /// PyFuncCall type header.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyFuncCall, we need an node of type PyFuncCall
            builder.Append("PyFuncCall _");
            builder.Append(": (");
            //Match 'Name' property
            builder.Append("(");
            builder.Append("@`_.Name` :");
            this.NamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            //Match 'BackSlash' optional option
            builder.Append("(");
            builder.Append("@`_.BackSlash` :");
            this.BackSlashPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            //Match 'Arguments' optional option
            builder.Append("(");
            builder.Append("@`_.Arguments` :");
            this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            //Match 'BackSlashes' sequence
            builder.Append("(");
            builder.Append("@`_.BackSlashes` :");
            this.BackSlashesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for trailing argument nodes; both of its properties, Arguments and BackSlash, are
    /// optional.
    /// </summary>
    public class PyTailArgumentsMatcher : BaseTypeMatcher
    {
        private OptionMatcher ArgumentsPropMatcher;
        private OptionMatcher BackSlashPropMatcher;
        
        public PyTailArgumentsMatcher(OptionMatcher ArgumentsPropMatcher, OptionMatcher BackSlashPropMatcher)
        {
            this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            this.BackSlashPropMatcher = BackSlashPropMatcher;
        }
        
        /// <summary>
        /// Arguments is checked first as a compound node, then BackSlash as an atom; each must
        /// agree in presence with its option.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyTailArguments)
            {
                IMatchResult mr;
                var cc = (PyTailArguments) compound;
                var result = new MatchResult(true);
                mr = (cc.Arguments.HasValue && this.ArgumentsPropMatcher.Specified ? this.ArgumentsPropMatcher.Matcher.MatchCompound(cc.Arguments.Value) : ((!cc.Arguments.HasValue && !this.ArgumentsPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                mr = (cc.BackSlash.HasValue && this.BackSlashPropMatcher.Specified ? this.BackSlashPropMatcher.Matcher.MatchAtom(cc.BackSlash.Value) : ((!cc.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail));
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// The first optional property is resolved with if statements and the second with a
        /// conditional expression; both follow the same three-case rule.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyTailArguments)
            {
                var cc = (PyTailArguments) compound;
                IEnumerable<IMatchResult> matches;
                if((cc.Arguments.HasValue && this.ArgumentsPropMatcher.Specified))
                {
                    matches = this.ArgumentsPropMatcher.Matcher.MultiMatchCompound(cc.Arguments.Value, res, ctxt);
                } else
                {
                    // A presence mismatch on Arguments ends the whole sequence before BackSlash is
                    // looked at.
                    if((cc.Arguments.HasValue || this.ArgumentsPropMatcher.Specified))
                    {
                        yield break;
                    } else
                    {
                        matches = MatchResult.SingleElementSequence(res);
                    }

                }

                foreach (var mr1 in matches)
                {
                    res = mr1;
                    {
                        IEnumerable<IMatchResult> matches1;
                        // For each Arguments result, BackSlash either matches its token, passes
                        // the result through when both sides are absent, or drops the branch.
                        matches1 = (cc.BackSlash.HasValue && this.BackSlashPropMatcher.Specified ? this.BackSlashPropMatcher.Matcher.MultiMatchAtom(cc.BackSlash.Value, res, ctxt) : ((!cc.BackSlash.HasValue && !this.BackSlashPropMatcher.Specified) ? MatchResult.SingleElementSequence(res) : MatchResult.EmptySequence<IMatchResult>()));
                        foreach (var mr2 in matches1)
                        {
                            res = mr2;
                            yield return res;
                        }

                    }

                }

            }

        }
        
        /// <summary>
        /// Two "&amp;"-joined clauses, Arguments then BackSlash.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyTailArguments, we need an node of type PyTailArguments
            builder.Append("PyTailArguments _");
            builder.Append(": (");
            //Match 'Arguments' optional option
            builder.Append("(");
            builder.Append("@`_.Arguments` :");
            this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            //Match 'BackSlash' optional option
            builder.Append("(");
            builder.Append("@`_.BackSlash` :");
            this.BackSlashPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matcher for nodes with a required BracedSlices child, checked by BracedSlicesPropMatcher.
    /// </summary>
    public class PyTailBSlicesMatcher : BaseTypeMatcher
    {
        private IMatcher BracedSlicesPropMatcher;
        
        public PyTailBSlicesMatcher(IMatcher BracedSlicesPropMatcher)
        {
            this.BracedSlicesPropMatcher = BracedSlicesPropMatcher;
        }
        
        /// <summary>
        /// Type check, then the single compound child; the child's failure is returned unchanged.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyTailBSlices)
            {
                IMatchResult mr;
                var cc = (PyTailBSlices) compound;
                var result = new MatchResult(true);
                mr = this.BracedSlicesPropMatcher.MatchCompound(cc.BracedSlices);
                if(!mr.Success) return mr;
                result = result.Combine(mr);
                return result;
            } else
            {
                return MatchResult.Fail;
            }
        }
        
        /// <summary>
        /// Yields each result of the BracedSlices matcher, started from the incoming bindings.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult res = currBs;
            if(compound is PyTailBSlices)
            {
                var cc = (PyTailBSlices) compound;
                foreach (var mr1 in this.BracedSlicesPropMatcher.MultiMatchCompound(cc.BracedSlices, res, ctxt))
                {
                    res = mr1;
                    yield return res;
                }

            }

        }
        
        /// <summary>
        /// The pattern has one BracedSlices clause.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            //To match a PyTailBSlices, we need an node of type PyTailBSlices
            builder.Append("PyTailBSlices _");
            builder.Append(": (");
            //Match 'BracedSlices' property
            builder.Append("(");
            builder.Append("@`_.BracedSlices` :");
            this.BracedSlicesPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    public partial class PyTailDotNameMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Option for the BackSlash token; whether it is specified decides if a node that has one
        /// can match.
        /// </summary>
        private OptionMatcher BackSlashPropMatcher;
        private IMatcher DotNamePropMatcher;
        
        /// <summary>
        /// The constructor only stores the two matchers; matching on PyTailDotName nodes goes
        /// through these fields.
        /// </summary>
        public PyTailDotNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher DotNamePropMatcher)
        {
            this.BackSlashPropMatcher = BackSlashPropMatcher;
            this.DotNamePropMatcher = DotNamePropMatcher;
        }
    }
}
}
