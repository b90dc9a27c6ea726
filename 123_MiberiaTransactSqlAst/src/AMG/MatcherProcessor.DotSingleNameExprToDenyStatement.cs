/*
 * Provides pattern matchers for several T-SQL syntax tree node types, each able to test a node,
 * enumerate every way it can match, and print itself as a textual pattern. Each matcher first
 * checks the node's runtime type, then hands each property of the node to the sub-matcher supplied
 * for that property, in the fixed order the constructor takes them. Match stops at the first
 * failing property and returns that failure; otherwise it folds all partial results together with
 * Combine. MultiMatchCompound nests one loop per property, so the binding state from each earlier
 * property flows into the next, and a result is yielded only when the last property succeeds.
 * GenerateMatchinePattern writes the type name followed by "@`_.Prop` :" entries joined with "&",
 * delegating each entry's body to the property's sub-matcher.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;


namespace Miberia.Transact.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        
        public partial class TSqlDotSingleNameExprMatcher : BaseTypeMatcher {
            /// <summary>
            /// Writes this node's pattern around whatever NamePropMatcher prints; if that
            /// sub-matcher writes X, the builder receives "(TSqlDotSingleNameExpr _: ((@`_.Name`
            /// :X)))", one opening paren for the whole pattern, one after the colon and one for the
            /// property entry, each closed in reverse order at the end.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDotSingleNameExpr _");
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
        /// Matches a TSqlExprAlias by checking its Alias and then its Expr, both of which are
        /// compound children, with separately supplied matchers.
        /// </summary>
        public class TSqlExprAliasMatcher : BaseTypeMatcher {
            /// <summary>
            /// Applied to the node's Alias child; set once by the constructor and never reassigned.
            /// </summary>
            private IMatcher AliasPropMatcher;
            /// <summary>
            /// Applied to the node's Expr child, only after the Alias child has succeeded.
            /// </summary>
            private IMatcher ExprPropMatcher;
            public TSqlExprAliasMatcher(IMatcher AliasPropMatcher, IMatcher ExprPropMatcher) {
                this.AliasPropMatcher = AliasPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Produces a single result: a type mismatch gives Fail, a failing child gives that
            /// child's own result, and full success gives a seed result combined with both
            /// children's results in Alias, Expr order.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlExprAlias)) {
                    IMatchResult partialRes;
                    TSqlExprAlias concrete = ((TSqlExprAlias)(compound));
                    // Seeding with a successful result gives Combine something to accumulate into
                    // even before any child has been checked.
                    res = new MatchResult(true);
                    partialRes = this.AliasPropMatcher.MatchCompound(concrete.Alias);
                    // Returning the child's result itself, rather than a fresh Fail, keeps
                    // whatever the child matcher reported, and the Expr child is then never looked
                    // at.
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    partialRes = this.ExprPropMatcher.MatchCompound(concrete.Expr);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    // Any node that is not a TSqlExprAlias, including a null one since the is test
                    // is false for null, fails without consulting either child matcher.
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Enumerates every successful binding: each result from the Alias matcher is fed as
            /// the starting state to the Expr matcher, and each of its results is yielded; a node
            /// of the wrong type yields an empty sequence. For example, two Alias results each
            /// followed by one Expr result yield two bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlExprAlias)) {
                    TSqlExprAlias concrete = ((TSqlExprAlias)(compound));
                    // The Alias enumeration starts from the caller's binding currBs, so bindings
                    // made by an enclosing pattern stay visible to the children.
                    foreach (IMatchResult tmpBs1 in this.AliasPropMatcher.MultiMatchCompound(concrete.Alias, bs, ctxt)) {
                        // Reassigning bs here also undoes anything the inner loop wrote into it on
                        // the previous outer pass, so each Expr enumeration starts from exactly
                        // its own Alias result.
                        bs = tmpBs1;
                        // The Expr enumerable is requested with the value of bs at this moment, so
                        // later reassignments inside this loop do not change the state it was
                        // started from.
                        foreach (IMatchResult tmpBs2 in this.ExprPropMatcher.MultiMatchCompound(concrete.Expr, bs, ctxt)) {
                            bs = tmpBs2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Prints both property entries joined by "&amp;"; with sub-patterns A and E the text
            /// is "(TSqlExprAlias _: ((@`_.Alias` :A)&amp;(@`_.Expr` :E)))", in the same order that
            /// Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlExprAlias _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                this.AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                this.ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlQualifiedNameExpr by its Left compound, its Dot atom and its Right
        /// compound, in that order.
        /// </summary>
        public class TSqlQualifiedNameExprMatcher : BaseTypeMatcher {
            private IMatcher LeftPropMatcher;
            private IMatcher DotPropMatcher;
            private IMatcher RightPropMatcher;
            public TSqlQualifiedNameExprMatcher(IMatcher LeftPropMatcher, IMatcher DotPropMatcher, IMatcher RightPropMatcher) {
                this.LeftPropMatcher = LeftPropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks Left, Dot and Right in turn and returns the first failing child result
            /// unchanged, so a failure on Left leaves Dot and Right unexamined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlQualifiedNameExpr)) {
                    IMatchResult partialRes;
                    TSqlQualifiedNameExpr concrete = ((TSqlQualifiedNameExpr)(compound));
                    res = new MatchResult(true);
                    partialRes = this.LeftPropMatcher.MatchCompound(concrete.Left);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // Dot is matched as an atom, not a compound, so this child goes through
                    // MatchAtom while the two names on either side use MatchCompound.
                    partialRes = this.DotPropMatcher.MatchAtom(concrete.Dot);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    partialRes = this.RightPropMatcher.MatchCompound(concrete.Right);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    // A node of any other type fails immediately without touching the three child
                    // matchers.
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Threads the binding through three nested enumerations, Left then Dot then Right; the
            /// number of yielded bindings is the total over all paths where every level succeeds,
            /// e.g. 2 Left results, 1 Dot result each and 3 Right results each give 6.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlQualifiedNameExpr)) {
                    TSqlQualifiedNameExpr concrete = ((TSqlQualifiedNameExpr)(compound));
                    foreach (IMatchResult tmpBs1 in this.LeftPropMatcher.MultiMatchCompound(concrete.Left, bs, ctxt)) {
                        bs = tmpBs1;
                        // Dot again uses the atom form, MultiMatchAtom, so the atom matcher
                        // receives the binding produced by the current Left result.
                        foreach (IMatchResult tmpBs2 in this.DotPropMatcher.MultiMatchAtom(concrete.Dot, bs, ctxt)) {
                            bs = tmpBs2;
                            foreach (IMatchResult tmpBs3 in this.RightPropMatcher.MultiMatchCompound(concrete.Right, bs, ctxt)) {
                                bs = tmpBs3;
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits three property entries separated by "&amp;", in the same Left, Dot, Right
            /// order as matching, each wrapped in its own parentheses inside the outer type
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlQualifiedNameExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                this.LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dot` :");
                this.DotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Right` :");
                this.RightPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlSingleNameExpr, whose only checked property is the Name atom.
        /// </summary>
        public class TSqlSingleNameExprMatcher : BaseTypeMatcher {
            private IMatcher NamePropMatcher;
            public TSqlSingleNameExprMatcher(IMatcher NamePropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Returns Fail for other types, the Name matcher's failure if Name does not match, or
            /// the success seed combined with the Name result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlSingleNameExpr)) {
                    IMatchResult partialRes;
                    TSqlSingleNameExpr concrete = ((TSqlSingleNameExpr)(compound));
                    res = new MatchResult(true);
                    partialRes = this.NamePropMatcher.MatchAtom(concrete.Name);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields one binding per result of the Name atom matcher, each started from the
            /// caller's currBs; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlSingleNameExpr)) {
                    TSqlSingleNameExpr concrete = ((TSqlSingleNameExpr)(compound));
                    foreach (IMatchResult tmpBs1 in this.NamePropMatcher.MultiMatchAtom(concrete.Name, bs, ctxt)) {
                        bs = tmpBs1;
                        yield return bs;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlSingleNameExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlDmlTableFactor by its DmlTableFactorSource compound and then its Options
        /// sequence, the latter through a sequence matcher typed to table-factor options.
        /// </summary>
        public class TSqlDmlTableFactorMatcher : BaseTypeMatcher {
            private IMatcher DmlTableFactorSourcePropMatcher;
            /// <summary>
            /// Unlike the single-child matchers, this one receives the whole Options collection at
            /// once and decides how its elements line up with the pattern.
            /// </summary>
            private ISeqMatcher<AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;
            public TSqlDmlTableFactorMatcher(IMatcher DmlTableFactorSourcePropMatcher, ISeqMatcher<AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher) {
                this.DmlTableFactorSourcePropMatcher = DmlTableFactorSourcePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// The source child is checked first; only if it succeeds is the Options collection
            /// handed to the sequence matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlDmlTableFactor)) {
                    IMatchResult partialRes;
                    TSqlDmlTableFactor concrete = ((TSqlDmlTableFactor)(compound));
                    res = new MatchResult(true);
                    partialRes = this.DmlTableFactorSourcePropMatcher.MatchCompound(concrete.DmlTableFactorSource);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // The sequence matcher is given the full Options collection with 0 as its
                    // first argument, the same form used for every sequence property in this file.
                    partialRes = this.OptionsPropMatcher.Match(0, concrete.Options);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// For each binding from the source child, every binding the sequence matcher finds for
            /// Options is yielded, so several ways of matching the option list give several
            /// results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlDmlTableFactor)) {
                    TSqlDmlTableFactor concrete = ((TSqlDmlTableFactor)(compound));
                    foreach (IMatchResult tmpBs1 in this.DmlTableFactorSourcePropMatcher.MultiMatchCompound(concrete.DmlTableFactorSource, bs, ctxt)) {
                        bs = tmpBs1;
                        // MultiMatch also takes the 0 argument plus the current binding and
                        // context, matching the form of the single-shot Match call above.
                        foreach (IMatchResult tmpBs2 in this.OptionsPropMatcher.MultiMatch(0, concrete.Options, bs, ctxt)) {
                            bs = tmpBs2;
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// Prints the source entry and the Options entry joined by "&amp;"; the sequence
            /// matcher writes its own text for the Options body.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDmlTableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DmlTableFactorSource` :");
                this.DmlTableFactorSourcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlDmlTableFactorSource by its single Dml compound child.
        /// </summary>
        public class TSqlDmlTableFactorSourceMatcher : BaseTypeMatcher {
            private IMatcher DmlPropMatcher;
            public TSqlDmlTableFactorSourceMatcher(IMatcher DmlPropMatcher) {
                this.DmlPropMatcher = DmlPropMatcher;
            }
            /// <summary>
            /// Fails on any other node type; otherwise the result is the Dml child's failure or the
            /// success seed combined with the Dml child's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlDmlTableFactorSource)) {
                    IMatchResult partialRes;
                    TSqlDmlTableFactorSource concrete = ((TSqlDmlTableFactorSource)(compound));
                    res = new MatchResult(true);
                    partialRes = this.DmlPropMatcher.MatchCompound(concrete.Dml);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields exactly the bindings that the Dml matcher yields when started from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlDmlTableFactorSource)) {
                    TSqlDmlTableFactorSource concrete = ((TSqlDmlTableFactorSource)(compound));
                    foreach (IMatchResult tmpBs1 in this.DmlPropMatcher.MultiMatchCompound(concrete.Dml, bs, ctxt)) {
                        bs = tmpBs1;
                        yield return bs;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDmlTableFactorSource _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dml` :");
                this.DmlPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlTableSampleClause where SampleMethod, Unit and RepeatableClause are
        /// optional on the node and SampleNumber is required; optional properties use
        /// OptionMatcher, whose Specified flag says whether the pattern expects a value.
        /// </summary>
        public class TSqlTableSampleClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Optional SampleMethod; its inner Matcher is used only when the node has a value and
            /// the pattern specifies one.
            /// </summary>
            private OptionMatcher SampleMethodPropMatcher;
            private IMatcher SampleNumberPropMatcher;
            /// <summary>
            /// Optional Unit, handled with the same presence rules as SampleMethod.
            /// </summary>
            private OptionMatcher UnitPropMatcher;
            /// <summary>
            /// Optional RepeatableClause; its value is a compound, so its inner Matcher is called
            /// with MatchCompound rather than MatchAtom.
            /// </summary>
            private OptionMatcher RepeatableClausePropMatcher;
            public TSqlTableSampleClauseMatcher(OptionMatcher SampleMethodPropMatcher, IMatcher SampleNumberPropMatcher, OptionMatcher UnitPropMatcher, OptionMatcher RepeatableClausePropMatcher) {
                this.SampleMethodPropMatcher = SampleMethodPropMatcher;
                this.SampleNumberPropMatcher = SampleNumberPropMatcher;
                this.UnitPropMatcher = UnitPropMatcher;
                this.RepeatableClausePropMatcher = RepeatableClausePropMatcher;
            }
            /// <summary>
            /// Applies a four-way rule to each optional property: value present and Specified
            /// delegates to the inner matcher, absent and unspecified succeeds, and a present value
            /// with an unspecified pattern or an absent value with a specified pattern fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlTableSampleClause)) {
                    IMatchResult partialRes;
                    TSqlTableSampleClause concrete = ((TSqlTableSampleClause)(compound));
                    res = new MatchResult(true);
                    // Only when both sides agree that SampleMethod exists is .Value read, so an
                    // absent value is never dereferenced.
                    if ((concrete.SampleMethod.HasValue && this.SampleMethodPropMatcher.Specified)) {
                        partialRes = this.SampleMethodPropMatcher.Matcher.MatchAtom(concrete.SampleMethod.Value);
                    }
                    else {
                        // Absence is accepted only when the pattern also leaves SampleMethod
                        // unspecified; e.g. a node with no sample method against a pattern that
                        // names one falls to Fail below.
                        if (((concrete.SampleMethod.HasValue == false) 
                                    && (this.SampleMethodPropMatcher.Specified == false))) {
                            partialRes = new MatchResult(true);
                        }
                        else {
                            partialRes = MatchResult.Fail;
                        }
                    }
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // SampleNumber has no presence check and is passed straight to its matcher,
                    // after SampleMethod has already passed.
                    partialRes = this.SampleNumberPropMatcher.MatchCompound(concrete.SampleNumber);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // Unit gets the same presence test; it is reached only when SampleMethod and
                    // SampleNumber both succeeded.
                    if ((concrete.Unit.HasValue && this.UnitPropMatcher.Specified)) {
                        partialRes = this.UnitPropMatcher.Matcher.MatchAtom(concrete.Unit.Value);
                    }
                    else {
                        if (((concrete.Unit.HasValue == false) 
                                    && (this.UnitPropMatcher.Specified == false))) {
                            partialRes = new MatchResult(true);
                        }
                        else {
                            partialRes = MatchResult.Fail;
                        }
                    }
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // The RepeatableClause check is last, so it decides the outcome only when all
                    // three earlier properties matched.
                    if ((concrete.RepeatableClause.HasValue && this.RepeatableClausePropMatcher.Specified)) {
                        partialRes = this.RepeatableClausePropMatcher.Matcher.MatchCompound(concrete.RepeatableClause.Value);
                    }
                    else {
                        if (((concrete.RepeatableClause.HasValue == false) 
                                    && (this.RepeatableClausePropMatcher.Specified == false))) {
                            partialRes = new MatchResult(true);
                        }
                        else {
                            partialRes = MatchResult.Fail;
                        }
                    }
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Builds, for each optional property, a sequence of bindings to loop over: the inner
            /// matcher's results when value and pattern are both present, a one-element sequence
            /// holding the unchanged binding when both are absent, or no results at all when they
            /// disagree.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlTableSampleClause)) {
                    TSqlTableSampleClause concrete = ((TSqlTableSampleClause)(compound));
                    IEnumerable<IMatchResult> tmpBs1;
                    if ((concrete.SampleMethod.HasValue && this.SampleMethodPropMatcher.Specified)) {
                        tmpBs1 = this.SampleMethodPropMatcher.Matcher.MultiMatchAtom(concrete.SampleMethod.Value, bs, ctxt);
                    }
                    else {
                        if (((concrete.SampleMethod.HasValue == false) 
                                    && (this.SampleMethodPropMatcher.Specified == false))) {
                            // Wrapping the unchanged binding in a single-element sequence lets the
                            // loop below run exactly once, so an absent-and-unspecified property
                            // passes the state through without adding bindings.
                            tmpBs1 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            // Ends the whole enumeration with no results; nothing can have been
                            // yielded yet because this test runs before any loop.
                            yield break;
                        }
                    }
                    foreach (IMatchResult tmpBs2 in tmpBs1) {
                        IEnumerable<IMatchResult> tmpBs4;
                        // Each SampleMethod binding restarts bs, so state from a previous pass
                        // does not leak into the SampleNumber matching for this one.
                        bs = tmpBs2;
                        foreach (IMatchResult tmpBs3 in this.SampleNumberPropMatcher.MultiMatchCompound(concrete.SampleNumber, bs, ctxt)) {
                            bs = tmpBs3;
                            // This presence test depends only on the node and the pattern, not on
                            // the loop variables, so it gives the same answer on every pass of the
                            // enclosing loops.
                            if ((concrete.Unit.HasValue && this.UnitPropMatcher.Specified)) {
                                tmpBs4 = this.UnitPropMatcher.Matcher.MultiMatchAtom(concrete.Unit.Value, bs, ctxt);
                            }
                            else {
                                if (((concrete.Unit.HasValue == false) 
                                            && (this.UnitPropMatcher.Specified == false))) {
                                    tmpBs4 = MatchResult.SingleElementSequence(bs);
                                }
                                else {
                                    // Because that answer never changes between passes, a
                                    // disagreement is found on the very first pass, before any
                                    // binding has been yielded, and ending the iterator here
                                    // yields an empty sequence.
                                    yield break;
                                }
                            }
                            foreach (IMatchResult tmpBs5 in tmpBs4) {
                                IEnumerable<IMatchResult> tmpBs7;
                                bs = tmpBs5;
                                if ((concrete.RepeatableClause.HasValue && this.RepeatableClausePropMatcher.Specified)) {
                                    tmpBs7 = this.RepeatableClausePropMatcher.Matcher.MultiMatchCompound(concrete.RepeatableClause.Value, bs, ctxt);
                                }
                                else {
                                    if (((concrete.RepeatableClause.HasValue == false) 
                                                && (this.RepeatableClausePropMatcher.Specified == false))) {
                                        // Absent-and-unspecified RepeatableClause passes the
                                        // current binding through once, just like the other
                                        // optional properties.
                                        tmpBs7 = MatchResult.SingleElementSequence(bs);
                                    }
                                    else {
                                        // As with Unit, this disagreement is reached on the first
                                        // pass of the enclosing loops, so stopping here produces
                                        // no results at all.
                                        yield break;
                                    }
                                }
                                // Only bindings that survive all four property levels are yielded;
                                // each one carries the state built up through SampleMethod,
                                // SampleNumber, Unit and RepeatableClause.
                                foreach (IMatchResult tmpBs6 in tmpBs7) {
                                    bs = tmpBs6;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Prints all four property entries joined by "&amp;"; for optional properties the
            /// OptionMatcher writes its own text, so the printed form comes from it and not from
            /// the node.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlTableSampleClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SampleMethod` :");
                this.SampleMethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SampleNumber` :");
                this.SampleNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Unit` :");
                this.UnitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RepeatableClause` :");
                this.RepeatableClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches TSqlConnectSqlPermission nodes by type alone; the constructor takes no
        /// sub-matchers because no properties are checked.
        /// </summary>
        public class TSqlConnectSqlPermissionMatcher : BaseTypeMatcher {
            public TSqlConnectSqlPermissionMatcher() {
            }
            /// <summary>
            /// Succeeds with a fresh successful result for a TSqlConnectSqlPermission and fails for
            /// anything else; no child results are combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlConnectSqlPermission)) {
                    TSqlConnectSqlPermission concrete = ((TSqlConnectSqlPermission)(compound));
                    res = new MatchResult(true);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields the caller's binding unchanged, once, when the type matches, and nothing
            /// otherwise, so this matcher adds no bindings of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlConnectSqlPermission)) {
                    TSqlConnectSqlPermission concrete = ((TSqlConnectSqlPermission)(compound));
                    yield return bs;
                }
            }
            /// <summary>
            /// Prints only the type part, "(TSqlConnectSqlPermission _)", with no colon or property
            /// entries because nothing beyond the type is tested.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlConnectSqlPermission _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches a TSqlDenyStatement by Privileges (compound), FromTo (atom), Role (sequence of
        /// data-control roles) and Options (sequence of statement options), in that order.
        /// </summary>
        public class TSqlDenyStatementMatcher : BaseTypeMatcher {
            private IMatcher PrivilegesPropMatcher;
            private IMatcher FromToPropMatcher;
            /// <summary>
            /// Receives the whole Role collection and matches it with the sequence matcher's own
            /// element logic.
            /// </summary>
            private ISeqMatcher<AnsiSql.AST.ISqlDataControlRole> RolePropMatcher;
            /// <summary>
            /// Receives the whole Options collection, checked only after Privileges, FromTo and
            /// Role have all matched.
            /// </summary>
            private ISeqMatcher<AnsiSql.AST.ISqlDataControlStatementOption> OptionsPropMatcher;
            public TSqlDenyStatementMatcher(IMatcher PrivilegesPropMatcher, IMatcher FromToPropMatcher, ISeqMatcher<AnsiSql.AST.ISqlDataControlRole> RolePropMatcher, ISeqMatcher<AnsiSql.AST.ISqlDataControlStatementOption> OptionsPropMatcher) {
                this.PrivilegesPropMatcher = PrivilegesPropMatcher;
                this.FromToPropMatcher = FromToPropMatcher;
                this.RolePropMatcher = RolePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            /// <summary>
            /// Short-circuits at the first failing property and returns that result; on success the
            /// seed is combined with all four partial results in order.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult res;
                if ((compound is TSqlDenyStatement)) {
                    IMatchResult partialRes;
                    TSqlDenyStatement concrete = ((TSqlDenyStatement)(compound));
                    res = new MatchResult(true);
                    partialRes = this.PrivilegesPropMatcher.MatchCompound(concrete.Privileges);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // FromTo is an atom on the node, so it uses MatchAtom while Privileges uses
                    // MatchCompound.
                    partialRes = this.FromToPropMatcher.MatchAtom(concrete.FromTo);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    // Both sequence properties are matched with 0 as the first argument to the
                    // sequence matcher, like Options in the table factor matcher.
                    partialRes = this.RolePropMatcher.Match(0, concrete.Role);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                    partialRes = this.OptionsPropMatcher.Match(0, concrete.Options);
                    if ((partialRes.Success == false)) {
                        return partialRes;
                    }
                    res = res.Combine(partialRes);
                }
                else {
                    res = MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Nests four enumerations so that every binding from Privileges feeds FromTo, each of
            /// those feeds Role, and each of those feeds Options; only bindings that survive all
            /// four are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult bs = currBs;
                if ((compound is TSqlDenyStatement)) {
                    TSqlDenyStatement concrete = ((TSqlDenyStatement)(compound));
                    foreach (IMatchResult tmpBs1 in this.PrivilegesPropMatcher.MultiMatchCompound(concrete.Privileges, bs, ctxt)) {
                        bs = tmpBs1;
                        foreach (IMatchResult tmpBs2 in this.FromToPropMatcher.MultiMatchAtom(concrete.FromTo, bs, ctxt)) {
                            bs = tmpBs2;
                            // The Role sequence matcher may produce several bindings for one
                            // collection, each of which starts a separate Options enumeration.
                            foreach (IMatchResult tmpBs3 in this.RolePropMatcher.MultiMatch(0, concrete.Role, bs, ctxt)) {
                                bs = tmpBs3;
                                foreach (IMatchResult tmpBs4 in this.OptionsPropMatcher.MultiMatch(0, concrete.Options, bs, ctxt)) {
                                    bs = tmpBs4;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the four property entries joined by "&amp;" in the same order that Match and
            /// MultiMatchCompound examine them, so the printed pattern reads in matching order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("TSqlDenyStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Privileges` :");
                this.PrivilegesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromTo` :");
                this.FromToPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Role` :");
                this.RolePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
