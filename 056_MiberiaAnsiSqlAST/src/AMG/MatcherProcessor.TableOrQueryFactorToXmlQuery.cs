/*
 * Structural matchers for SQL syntax-tree nodes, one class per node type, each holding
 * sub-matchers for that node's properties. Match gives a single answer: it tests the node's
 * runtime type, runs the property matchers in declaration order, returns the first failure
 * unchanged, and otherwise folds every success into one combined result. MultiMatchCompound lazily
 * lists every way the node can match by nesting one loop per property. It threads the binding
 * result from each property into the next, so alternatives multiply and backtracking happens
 * through iteration. GenerateMatchinePattern writes a textual pattern that names the node type and
 * joins the property sub-patterns with &.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        
        public partial class SqlTableOrQueryFactorMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Lazily yields every binding under which a SqlTableOrQueryFactor matches: for each
            /// result of matching TableOrQuery from currBs, every Options result that continues
            /// from it. A node of another type yields an empty sequence rather than a failure
            /// result, and nothing runs, not even the type test, until the caller starts
            /// enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // nextBs carries the bindings gathered so far. Each loop level reassigns it from
                // its own loop variable, so a value set at a deeper level never carries over into
                // the next alternative at an outer level.
                IMatchResult nextBs = currBs;
                if ((compound is SqlTableOrQueryFactor))
                {
                    SqlTableOrQueryFactor tc = ((SqlTableOrQueryFactor)(compound));
                    // Each TableOrQuery result is a separate alternative; if it yields two and
                    // Options yields one for each, the caller receives two results.
                    foreach (IMatchResult bs1 in TableOrQueryPropMatcher.MultiMatchCompound(tc.TableOrQuery, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        // Options is matched as a sequence from index 0, with the TableOrQuery
                        // bindings as its starting state, so anything bound by TableOrQuery is
                        // visible while the options are matched.
                        foreach (IMatchResult bs2 in OptionsPropMatcher.MultiMatch(0, tc.Options, nextBs, ctxt))
                        {
                            nextBs = bs2;
                            yield return nextBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns T and O the text written is (SqlTableOrQueryFactor _:
            /// ((@`_.TableOrQuery` :T)&amp;(@`_.Options` :O))). The sub-patterns are appended
            /// between these fragments, so the parentheses only balance if every fragment stays in
            /// place.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // _ is the name that the @`_.…` property paths below refer back to.
                builder.Append("SqlTableOrQueryFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOrQuery` :");
                TableOrQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & joins the property sub-patterns, matching how the code requires every property
                // to succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SqlTableOrQueryFactorExpression nodes. It has the same property shape as the
        /// factor matcher above, a TableOrQuery child followed by a sequence of
        /// ISqlTableFactorOption, and differs only in the node type it accepts and names in its
        /// pattern.
        /// </summary>
        public class SqlTableOrQueryFactorExpressionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The parameters share the field names, so the this. qualifier is what makes these
            /// lines assign the fields rather than the parameters.
            /// </summary>
            public SqlTableOrQueryFactorExpressionMatcher(IMatcher TableOrQueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.TableOrQueryPropMatcher = TableOrQueryPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            /// <summary>
            /// Matches the single TableOrQuery child node.
            /// </summary>
            private IMatcher TableOrQueryPropMatcher;
            
            /// <summary>
            /// Matches the Options list as a sequence, always starting at index 0.
            /// </summary>
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            
            /// <summary>
            /// Returns MatchResult.Fail for a node of another type, and TableOrQuery's or Options'
            /// own failure if either fails. Otherwise it returns a success combining both
            /// sub-results. Options is never examined when TableOrQuery fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlTableOrQueryFactorExpression))
                {
                    IMatchResult matched;
                    SqlTableOrQueryFactorExpression tc = ((SqlTableOrQueryFactorExpression)(compound));
                    // Starts from a bare success so each property result can be folded in with
                    // Combine.
                    result = new MatchResult(true);
                    matched = TableOrQueryPropMatcher.MatchCompound(tc.TableOrQuery);
                    if (!(matched.Success))
                    {
                        // The sub-matcher's own failure is returned rather than MatchResult.Fail,
                        // so whatever that failure carries reaches the caller.
                        return matched;
                    }
                    result = result.Combine(matched);
                    // Index 0 applies the option sequence pattern from the first element of
                    // tc.Options.
                    matched = OptionsPropMatcher.Match(0, tc.Options);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    // Only a type mismatch produces MatchResult.Fail directly; every other failure
                    // comes from a sub-matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Same nested enumeration as in SqlTableOrQueryFactorMatcher: each TableOrQuery result
            /// combined with each Options continuation, and an empty sequence for any other node
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlTableOrQueryFactorExpression))
                {
                    SqlTableOrQueryFactorExpression tc = ((SqlTableOrQueryFactorExpression)(compound));
                    foreach (IMatchResult bs1 in TableOrQueryPropMatcher.MultiMatchCompound(tc.TableOrQuery, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        foreach (IMatchResult bs2 in OptionsPropMatcher.MultiMatch(0, tc.Options, nextBs, ctxt))
                        {
                            nextBs = bs2;
                            yield return nextBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns T and O this writes (SqlTableOrQueryFactorExpression _:
            /// ((@`_.TableOrQuery` :T)&amp;(@`_.Options` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableOrQueryFactorExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableOrQuery` :");
                TableOrQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SqlXmlTableFactor nodes, whose properties are a Function child and a list of
        /// ISqlTableFactorOption entries matched as a sequence.
        /// </summary>
        public class SqlXmlTableFactorMatcher : BaseTypeMatcher
        {

            public SqlXmlTableFactorMatcher(IMatcher FunctionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            private IMatcher FunctionPropMatcher;
            
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            
            /// <summary>
            /// Checks Function first and Options second and returns either failure at once. When
            /// both would fail, this order decides that the caller sees Function's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlXmlTableFactor))
                {
                    IMatchResult matched;
                    SqlXmlTableFactor tc = ((SqlXmlTableFactor)(compound));
                    result = new MatchResult(true);
                    matched = FunctionPropMatcher.MatchCompound(tc.Function);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    matched = OptionsPropMatcher.Match(0, tc.Options);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each way Function matches from currBs, yields every way Options then matches. If
            /// Function has no match, nothing is yielded and Options is never tried.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlXmlTableFactor))
                {
                    SqlXmlTableFactor tc = ((SqlXmlTableFactor)(compound));
                    foreach (IMatchResult bs1 in FunctionPropMatcher.MultiMatchCompound(tc.Function, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        foreach (IMatchResult bs2 in OptionsPropMatcher.MultiMatch(0, tc.Options, nextBs, ctxt))
                        {
                            nextBs = bs2;
                            yield return nextBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns F and O this writes (SqlXmlTableFactor _: ((@`_.Function`
            /// :F)&amp;(@`_.Options` :O))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlXmlTableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SqlAsNamePostArgument nodes, which are checked on the single property Name.
        /// </summary>
        public class SqlAsNamePostArgumentMatcher : BaseTypeMatcher
        {

            public SqlAsNamePostArgumentMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            private IMatcher NamePropMatcher;
            
            /// <summary>
            /// With one property the outcome is MatchResult.Fail for a wrong type, Name's own
            /// failure, or Name's result combined onto a bare success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlAsNamePostArgument))
                {
                    IMatchResult matched;
                    SqlAsNamePostArgument tc = ((SqlAsNamePostArgument)(compound));
                    result = new MatchResult(true);
                    matched = NamePropMatcher.MatchCompound(tc.Name);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields exactly the results of the Name matcher continuing from currBs; with no
            /// second property there is nothing to multiply the alternatives by.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlAsNamePostArgument))
                {
                    SqlAsNamePostArgument tc = ((SqlAsNamePostArgument)(compound));
                    foreach (IMatchResult bs in NamePropMatcher.MultiMatchCompound(tc.Name, nextBs, ctxt))
                    {
                        nextBs = bs;
                        yield return nextBs;
                    }
                }
            }
            
            /// <summary>
            /// With one property no &amp; is written: sub-pattern N gives (SqlAsNamePostArgument _:
            /// ((@`_.Name` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAsNamePostArgument _");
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
        /// Matcher for SqlForExprPostArgument nodes that checks only the Expr property;
        /// SqlFromExprPostArgumentMatcher below has the same shape for a different node type.
        /// </summary>
        public class SqlForExprPostArgumentMatcher : BaseTypeMatcher
        {

            public SqlForExprPostArgumentMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            private IMatcher ExprPropMatcher;
            
            /// <summary>
            /// Fails with MatchResult.Fail on a type mismatch, passes Expr's failure through
            /// unchanged, and otherwise returns Expr's result combined onto a bare success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlForExprPostArgument))
                {
                    IMatchResult matched;
                    SqlForExprPostArgument tc = ((SqlForExprPostArgument)(compound));
                    result = new MatchResult(true);
                    matched = ExprPropMatcher.MatchCompound(tc.Expr);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields each result of matching Expr from currBs, or nothing if the node is not a
            /// SqlForExprPostArgument.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlForExprPostArgument))
                {
                    SqlForExprPostArgument tc = ((SqlForExprPostArgument)(compound));
                    foreach (IMatchResult bs in ExprPropMatcher.MultiMatchCompound(tc.Expr, nextBs, ctxt))
                    {
                        nextBs = bs;
                        yield return nextBs;
                    }
                }
            }
            
            /// <summary>
            /// Sub-pattern E gives (SqlForExprPostArgument _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlForExprPostArgument _");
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
        /// Matcher for SqlFromExprPostArgument nodes with a single Expr property. The is test
        /// accepts SqlFromExprPostArgument and any type derived from it.
        /// </summary>
        public class SqlFromExprPostArgumentMatcher : BaseTypeMatcher
        {
            
            public SqlFromExprPostArgumentMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            
            private IMatcher ExprPropMatcher;
            
            /// <summary>
            /// Same single-property rule as the For matcher: type check, then Expr, with Expr's
            /// failure returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlFromExprPostArgument))
                {
                    IMatchResult matched;
                    SqlFromExprPostArgument tc = ((SqlFromExprPostArgument)(compound));
                    result = new MatchResult(true);
                    matched = ExprPropMatcher.MatchCompound(tc.Expr);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Passes every Expr alternative straight through as a result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlFromExprPostArgument))
                {
                    SqlFromExprPostArgument tc = ((SqlFromExprPostArgument)(compound));
                    foreach (IMatchResult bs in ExprPropMatcher.MultiMatchCompound(tc.Expr, nextBs, ctxt))
                    {
                        nextBs = bs;
                        yield return nextBs;
                    }
                }
            }
            
            /// <summary>
            /// Sub-pattern E gives (SqlFromExprPostArgument _: ((@`_.Expr` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFromExprPostArgument _");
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
        /// Matcher for SqlCompositeArgument nodes: a sequence of pre-arguments, an optional single
        /// Argument, and a sequence of post-arguments, checked in that order.
        /// </summary>
        public class SqlCompositeArgumentMatcher : BaseTypeMatcher
        {
            
            public SqlCompositeArgumentMatcher(ISeqMatcher<ISqlPreArgument> PreArgumentsPropMatcher, OptionMatcher ArgumentPropMatcher, ISeqMatcher<ISqlPostArgument> PostArgumentsPropMatcher)
            {
                this.PreArgumentsPropMatcher = PreArgumentsPropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
                this.PostArgumentsPropMatcher = PostArgumentsPropMatcher;
            }
            
            private ISeqMatcher<ISqlPreArgument> PreArgumentsPropMatcher;
            
            /// <summary>
            /// Describes the optional Argument: Specified says whether the pattern expects a value,
            /// and Matcher is used to match the value when both the pattern and the node have one.
            /// </summary>
            private OptionMatcher ArgumentPropMatcher;
            
            private ISeqMatcher<ISqlPostArgument> PostArgumentsPropMatcher;
            
            /// <summary>
            /// Short-circuits in order: pre-arguments, then the optional Argument, then
            /// post-arguments. The first failure is returned, and post-arguments are never checked
            /// if the Argument case fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCompositeArgument))
                {
                    IMatchResult matched;
                    SqlCompositeArgument tc = ((SqlCompositeArgument)(compound));
                    result = new MatchResult(true);
                    matched = PreArgumentsPropMatcher.Match(0, tc.PreArguments);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    // The optional property has three cases. A present value with a specified
                    // pattern runs the inner matcher. No value with no pattern counts as success.
                    // Any mismatch fails, for example a node that has an Argument matched against
                    // a pattern that specifies none.
                    if ((tc.Argument.HasValue && ArgumentPropMatcher.Specified))
                    {
                        matched = ArgumentPropMatcher.Matcher.MatchCompound(tc.Argument.Value);
                    }
                    else if ((!(tc.Argument.HasValue) && !(ArgumentPropMatcher.Specified)))
                    {
                        matched = new MatchResult(true);
                    }
                    else
                    {
                        matched = MatchResult.Fail;
                    }
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    matched = PostArgumentsPropMatcher.Match(0, tc.PostArguments);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Lists pre-argument alternatives, then the Argument alternatives for each, then
            /// post-argument alternatives for each of those, yielding the final bindings of every
            /// complete path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlCompositeArgument))
                {
                    SqlCompositeArgument tc = ((SqlCompositeArgument)(compound));
                    foreach (IMatchResult bs1 in PreArgumentsPropMatcher.MultiMatch(0, tc.PreArguments, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        IEnumerable<IMatchResult> matches2;
                        // The same three-case rule as in Match, but here it chooses the sequence
                        // of alternatives to continue with.
                        if ((tc.Argument.HasValue && ArgumentPropMatcher.Specified))
                        {
                            matches2 = ArgumentPropMatcher.Matcher.MultiMatchCompound(tc.Argument.Value, nextBs, ctxt);
                        }
                        else if ((!(tc.Argument.HasValue) && !(ArgumentPropMatcher.Specified)))
                        {
                            // With no Argument on either side, the current bindings pass through
                            // unchanged as a one-element sequence, so post-argument matching still
                            // runs once for this pre-argument result.
                            matches2 = MatchResult.SingleElementSequence(nextBs);
                        }
                        else
                        {
                            // The Argument case does not depend on bs1, so once it is a mismatch
                            // no other pre-argument alternative could match either; break ends the
                            // whole enumeration with no results.
                            break;
                        }
                        // Each Argument alternative starts its own post-argument enumeration from
                        // the bindings it produced.
                        foreach (IMatchResult bs2 in matches2)
                        {
                            nextBs = bs2;
                            foreach (IMatchResult bs3 in PostArgumentsPropMatcher.MultiMatch(0, tc.PostArguments, nextBs, ctxt))
                            {
                                nextBs = bs3;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Three property sub-patterns joined by &amp;. The OptionMatcher writes the Argument
            /// sub-pattern itself, so this method adds only the surrounding path and parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCompositeArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PreArguments` :");
                PreArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PostArguments` :");
                PostArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SqlCompositeFunction nodes, checking Name, ArgumentList and the
        /// PostFunctions sequence in that order.
        /// </summary>
        public class SqlCompositeFunctionMatcher : BaseTypeMatcher
        {
            
            public SqlCompositeFunctionMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher, ISeqMatcher<ISqlPostFunction> PostFunctionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
                this.PostFunctionsPropMatcher = PostFunctionsPropMatcher;
            }
            
            private IMatcher NamePropMatcher;
            
            private IMatcher ArgumentListPropMatcher;
            
            private ISeqMatcher<ISqlPostFunction> PostFunctionsPropMatcher;
            
            /// <summary>
            /// Three short-circuit steps: Name, then ArgumentList, then PostFunctions from index 0.
            /// The first failing sub-result is returned, and a full success combines all three.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlCompositeFunction))
                {
                    IMatchResult matched;
                    SqlCompositeFunction tc = ((SqlCompositeFunction)(compound));
                    result = new MatchResult(true);
                    matched = NamePropMatcher.MatchCompound(tc.Name);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    matched = ArgumentListPropMatcher.MatchCompound(tc.ArgumentList);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    matched = PostFunctionsPropMatcher.Match(0, tc.PostFunctions);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Three nested loops. With 1 Name result, 2 ArgumentList results and 3 PostFunctions
            /// results for each ArgumentList result, 1 × 2 × 3 = 6 bindings are yielded, ordered by
            /// Name first, then ArgumentList, then PostFunctions.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlCompositeFunction))
                {
                    SqlCompositeFunction tc = ((SqlCompositeFunction)(compound));
                    foreach (IMatchResult bs1 in NamePropMatcher.MultiMatchCompound(tc.Name, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        foreach (IMatchResult bs2 in ArgumentListPropMatcher.MultiMatchCompound(tc.ArgumentList, nextBs, ctxt))
                        {
                            nextBs = bs2;
                            foreach (IMatchResult bs3 in PostFunctionsPropMatcher.MultiMatch(0, tc.PostFunctions, nextBs, ctxt))
                            {
                                nextBs = bs3;
                                yield return nextBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns N, A and P this writes (SqlCompositeFunction _: ((@`_.Name`
            /// :N)&amp;(@`_.ArgumentList` :A)&amp;(@`_.PostFunctions` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCompositeFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PostFunctions` :");
                PostFunctionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for SqlFunctionExpr nodes with Name and ArgumentList properties, shaped like
        /// SqlCompositeFunctionMatcher but with no PostFunctions sequence.
        /// </summary>
        public class SqlFunctionExprMatcher : BaseTypeMatcher
        {
            
            public SqlFunctionExprMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            
            private IMatcher NamePropMatcher;
            
            private IMatcher ArgumentListPropMatcher;
            
            /// <summary>
            /// Name is checked before ArgumentList, and a failure of either is returned as is;
            /// success combines both results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if ((compound is SqlFunctionExpr))
                {
                    IMatchResult matched;
                    SqlFunctionExpr tc = ((SqlFunctionExpr)(compound));
                    result = new MatchResult(true);
                    matched = NamePropMatcher.MatchCompound(tc.Name);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                    matched = ArgumentListPropMatcher.MatchCompound(tc.ArgumentList);
                    if (!(matched.Success))
                    {
                        return matched;
                    }
                    result = result.Combine(matched);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Each Name alternative is followed by every ArgumentList alternative that continues
            /// from its bindings. For example, 2 and 2 give up to 4 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBs = currBs;
                if ((compound is SqlFunctionExpr))
                {
                    SqlFunctionExpr tc = ((SqlFunctionExpr)(compound));
                    foreach (IMatchResult bs1 in NamePropMatcher.MultiMatchCompound(tc.Name, nextBs, ctxt))
                    {
                        nextBs = bs1;
                        foreach (IMatchResult bs2 in ArgumentListPropMatcher.MultiMatchCompound(tc.ArgumentList, nextBs, ctxt))
                        {
                            nextBs = bs2;
                            yield return nextBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// With sub-patterns N and A this writes (SqlFunctionExpr _: ((@`_.Name`
            /// :N)&amp;(@`_.ArgumentList` :A))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlFunctionExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SqlXmlQueryMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Stores one matcher for the XQueryExpression child and OptionMatchers for the
            /// optional PassingClause and Returning properties.
            /// </summary>
            public SqlXmlQueryMatcher(IMatcher XQueryExpressionPropMatcher, OptionMatcher PassingClausePropMatcher, OptionMatcher ReturningPropMatcher)
            {
                this.XQueryExpressionPropMatcher = XQueryExpressionPropMatcher;
                this.PassingClausePropMatcher = PassingClausePropMatcher;
                this.ReturningPropMatcher = ReturningPropMatcher;
            }
            
            /// <summary>
            /// Matches the XQueryExpression child node.
            /// </summary>
            private IMatcher XQueryExpressionPropMatcher;
            
            /// <summary>
            /// OptionMatcher for PassingClause; as with the composite argument above, Specified
            /// tells whether the pattern expects a value.
            /// </summary>
            private OptionMatcher PassingClausePropMatcher;
            
            /// <summary>
            /// OptionMatcher for the optional Returning property, with the same Specified and
            /// Matcher pair.
            /// </summary>
            private OptionMatcher ReturningPropMatcher;
        }
    }
}
