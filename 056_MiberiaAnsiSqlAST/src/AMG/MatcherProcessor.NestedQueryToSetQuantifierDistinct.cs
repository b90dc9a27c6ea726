/*
 * Type-directed matchers that test SQL syntax tree nodes against pattern trees of nested property
 * matchers. Each matcher checks the node's concrete type, then checks its properties one by one
 * with the matchers passed to its constructor. Match returns one combined result and stops at the
 * first failing property. MultiMatchCompound lazily yields every way the properties can match,
 * threading the bindings found so far into each next property matcher. GenerateMatchinePattern
 * writes the matcher back out as pattern text of the form "(Type _: ((@`_.Prop` :sub)&...))".
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

using System.Collections.Generic;
using System.Linq;
using System.Text;

using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST.AMG{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class SqlNestedQueryMatcher : BaseTypeMatcher{
        /// <summary>
        /// Writes the nested-query pattern with four slots, Select, OrderBy, ResultOffset and
        /// FetchFirstClause, in that order. Each slot's text comes from the matching property
        /// matcher field, so the output depends on what those matchers write.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlNestedQuery _");
            builder.Append(": (");
            {
                // The first slot has no leading "&"; every later slot starts with one, so the
                // slots come out joined as "(...)&(...)&(...)&(...)".
                builder.Append("(");
                builder.Append("@`_.Select` :");
                SelectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ResultOffset` :");
                ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchFirstClause` :");
                FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            // These two closers pair with the "(" after ": " and the "(" before the type name.
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlOffsetWithinLimitClause node by checking its single OffsetValue property.
    /// </summary>
    public class SqlOffsetWithinLimitClauseMatcher : BaseTypeMatcher{
        /// <summary>
        /// Set once by the constructor and used by all three methods to check or print OffsetValue.
        /// </summary>
        private IMatcher OffsetValuePropMatcher ;
        
        public SqlOffsetWithinLimitClauseMatcher(IMatcher OffsetValuePropMatcher) : 
                base() {
            this.OffsetValuePropMatcher = OffsetValuePropMatcher;
        }
        
        /// <summary>
        /// Returns MatchResult.Fail for any node of another type. Otherwise it starts from a
        /// successful result and folds the OffsetValue submatch into it.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlOffsetWithinLimitClause) {
                SqlOffsetWithinLimitClause compound_cast = ((SqlOffsetWithinLimitClause)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    IMatchResult submatch = this.OffsetValuePropMatcher.MatchCompound(compound_cast.OffsetValue);
                    // A failing submatch is returned as it is, rather than being combined, so the
                    // caller sees that failure result.
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        /// <summary>
        /// Lazy enumerator: a node of another type yields nothing. Otherwise each binding set the
        /// OffsetValue matcher produces from currBs is yielded in turn.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlOffsetWithinLimitClause) {
                SqlOffsetWithinLimitClause compound_cast = ((SqlOffsetWithinLimitClause)(compound));
                foreach (IMatchResult _currBs3 in this.OffsetValuePropMatcher.MultiMatchCompound(compound_cast.OffsetValue, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    yield return _currBs;
                }
            }
        }
        
        /// <summary>
        /// With sub-pattern X this writes "(SqlOffsetWithinLimitClause _: ((@`_.OffsetValue`
        /// :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlOffsetWithinLimitClause _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.OffsetValue` :");
                OffsetValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlOrderBy node by running a sequence matcher over its Columns list.
    /// </summary>
    public class SqlOrderByMatcher : BaseTypeMatcher{
        /// <summary>
        /// Sequence matcher over the SqlOrderByValue items of Columns; it is always started at
        /// index 0 here.
        /// </summary>
        private ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher ;
        
        public SqlOrderByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher) : 
                base() {
            this.ColumnsPropMatcher = ColumnsPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlOrderBy) {
                SqlOrderBy compound_cast = ((SqlOrderBy)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    // Starting at index 0 hands the whole Columns list to the sequence matcher.
                    // How many items it must cover is up to that matcher.
                    IMatchResult submatch = this.ColumnsPropMatcher.Match(0, compound_cast.Columns);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlOrderBy) {
                SqlOrderBy compound_cast = ((SqlOrderBy)(compound));
                // Each binding set that the sequence matcher yields for the list, extended from
                // currBs, is passed straight through.
                foreach (IMatchResult _currBs3 in this.ColumnsPropMatcher.MultiMatch(0, compound_cast.Columns, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    yield return _currBs;
                }
            }
        }
        
        /// <summary>
        /// The Columns slot text comes from the sequence matcher's own pattern output.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlOrderBy _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlOrderDirection node on three properties. Expr is required; Direc and NullsDirec
    /// are optional on the node and are checked with OptionMatcher.
    /// </summary>
    public class SqlOrderDirectionMatcher : BaseTypeMatcher{
        private IMatcher ExprPropMatcher ;
        
        /// <summary>
        /// Option wrapper: Specified says whether the pattern expects a Direc value, and Matcher
        /// checks that value when it does.
        /// </summary>
        private OptionMatcher DirecPropMatcher ;
        
        private OptionMatcher NullsDirecPropMatcher ;
        
        public SqlOrderDirectionMatcher(IMatcher ExprPropMatcher, OptionMatcher DirecPropMatcher, OptionMatcher NullsDirecPropMatcher) : 
                base() {
            this.ExprPropMatcher = ExprPropMatcher;
            this.DirecPropMatcher = DirecPropMatcher;
            this.NullsDirecPropMatcher = NullsDirecPropMatcher;
        }
        
        /// <summary>
        /// Checks Expr, then Direc, then NullsDirec. The first failure ends the check, so later
        /// properties are never looked at once an earlier one fails.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlOrderDirection) {
                SqlOrderDirection compound_cast = ((SqlOrderDirection)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    IMatchResult submatch = this.ExprPropMatcher.MatchCompound(compound_cast.Expr);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = null;
                    // The optional rule has four cases. Value present and matcher specified: match
                    // the value. Both absent: succeed. Present but not specified, or specified but
                    // absent: fail. For example, a node with no Direc checked against a pattern
                    // that specifies one goes to the else branch.
                    if (compound_cast.Direc.HasValue && this.DirecPropMatcher.Specified) {
                        submatch = this.DirecPropMatcher.Matcher.MatchCompound(compound_cast.Direc.Value);
                    }
                    else if (!compound_cast.Direc.HasValue && !this.DirecPropMatcher.Specified) {
                        // An absent value that the pattern also leaves out counts as a success
                        // that adds nothing further to the result.
                        submatch = new MatchResult(true);
                    }
                    else {
                        // Presence mismatch returns Fail straight away, before the submatch check
                        // below.
                        return MatchResult.Fail;
                    }
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = null;
                    // Same four-way presence rule as Direc, applied to NullsDirec.
                    if (compound_cast.NullsDirec.HasValue && this.NullsDirecPropMatcher.Specified) {
                        submatch = this.NullsDirecPropMatcher.Matcher.MatchCompound(compound_cast.NullsDirec.Value);
                    }
                    else if (!compound_cast.NullsDirec.HasValue && !this.NullsDirecPropMatcher.Specified) {
                        submatch = new MatchResult(true);
                    }
                    else {
                        return MatchResult.Fail;
                    }
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        /// <summary>
        /// Nested lazy loops in property order. Each Expr binding set is fed to the Direc check,
        /// and each resulting set to the NullsDirec check. Only sets that pass all three are
        /// yielded, so the count is the product of the branch counts.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlOrderDirection) {
                SqlOrderDirection compound_cast = ((SqlOrderDirection)(compound));
                // _currBs is reassigned from each loop variable so that inner matchers extend the
                // bindings of the current outer branch.
                foreach (IMatchResult _currBs3 in this.ExprPropMatcher.MultiMatchCompound(compound_cast.Expr, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    {
                        IEnumerable<IMatchResult> _r = null;
                        // Presence does not depend on the bindings, so this test gives the same
                        // answer for every Expr branch.
                        if (compound_cast.Direc.HasValue && this.DirecPropMatcher.Specified) {
                            _r = this.DirecPropMatcher.Matcher.MultiMatchCompound(compound_cast.Direc.Value, _currBs, ctxt);
                        }
                        else if (!compound_cast.Direc.HasValue && !this.DirecPropMatcher.Specified) {
                            // An absent value on both sides passes the current bindings through
                            // unchanged as a one-element sequence.
                            _r = MatchResult.SingleElementSequence(_currBs);
                        }
                        else {
                            // break leaves the outer Expr loop, and nothing follows it, so the
                            // enumeration ends. Because presence is fixed, this happens on the
                            // first Expr branch and nothing is yielded.
                            break;
                        }
                        foreach (IMatchResult _currBs5 in _r) {
                            _currBs = _currBs5;
                            {
                                IEnumerable<IMatchResult> _r1 = null;
                                if (compound_cast.NullsDirec.HasValue && this.NullsDirecPropMatcher.Specified) {
                                    _r1 = this.NullsDirecPropMatcher.Matcher.MultiMatchCompound(compound_cast.NullsDirec.Value, _currBs, ctxt);
                                }
                                else if (!compound_cast.NullsDirec.HasValue && !this.NullsDirecPropMatcher.Specified) {
                                    _r1 = MatchResult.SingleElementSequence(_currBs);
                                }
                                else {
                                    // yield break ends the whole sequence. As with Direc, a
                                    // NullsDirec presence mismatch shows up on the first branch
                                    // that reaches here, before any result is yielded.
                                    yield break;
                                }
                                // Only here, after all three properties match, is a binding set
                                // handed out.
                                foreach (IMatchResult _currBs4 in _r1) {
                                    _currBs = _currBs4;
                                    yield return _currBs;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Emits three slots, Expr, Direc and NullsDirec. The two OptionMatcher fields write their
        /// own text, which covers both the specified and unspecified cases.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlOrderDirection _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Direc` :");
                DirecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NullsDirec` :");
                NullsDirecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlQualify node through its BooleanExpression property.
    /// </summary>
    public class SqlQualifyMatcher : BaseTypeMatcher{
        private IMatcher BooleanExpressionPropMatcher ;
        
        public SqlQualifyMatcher(IMatcher BooleanExpressionPropMatcher) : 
                base() {
            this.BooleanExpressionPropMatcher = BooleanExpressionPropMatcher;
        }
        
        /// <summary>
        /// Type test first; on a SqlQualify, the result is the BooleanExpression submatch folded
        /// into a fresh success, or that submatch itself if it failed.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlQualify) {
                SqlQualify compound_cast = ((SqlQualify)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    IMatchResult submatch = this.BooleanExpressionPropMatcher.MatchCompound(compound_cast.BooleanExpression);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        /// <summary>
        /// Each binding set yielded for BooleanExpression from currBs is passed straight through. A
        /// non-SqlQualify node yields an empty sequence.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlQualify) {
                SqlQualify compound_cast = ((SqlQualify)(compound));
                foreach (IMatchResult _currBs3 in this.BooleanExpressionPropMatcher.MultiMatchCompound(compound_cast.BooleanExpression, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    yield return _currBs;
                }
            }
        }
        
        /// <summary>
        /// Worked output: with sub-pattern X the builder gets "(SqlQualify _:
        /// ((@`_.BooleanExpression` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlQualify _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.BooleanExpression` :");
                BooleanExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlSelect node: a required SelectBody plus optional OrderBy, ResultOffset and
    /// FetchFirstClause, each checked with the same presence rule used for order directions.
    /// </summary>
    public class SqlSelectMatcher : BaseTypeMatcher{
        private IMatcher SelectBodyPropMatcher ;
        
        /// <summary>
        /// The three OptionMatcher fields each pair a Specified flag with an inner matcher for one
        /// optional clause.
        /// </summary>
        private OptionMatcher OrderByPropMatcher ;
        
        private OptionMatcher ResultOffsetPropMatcher ;
        
        private OptionMatcher FetchFirstClausePropMatcher ;
        
        public SqlSelectMatcher(IMatcher SelectBodyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher) : 
                base() {
            this.SelectBodyPropMatcher = SelectBodyPropMatcher;
            this.OrderByPropMatcher = OrderByPropMatcher;
            this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
            this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
        }
        
        /// <summary>
        /// Properties are checked in the order SelectBody, OrderBy, ResultOffset, FetchFirstClause.
        /// A failure in SelectBody returns before any optional clause is examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlSelect) {
                SqlSelect compound_cast = ((SqlSelect)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    IMatchResult submatch = this.SelectBodyPropMatcher.MatchCompound(compound_cast.SelectBody);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = null;
                    // Present on the node and specified in the pattern: match the OrderBy value
                    // with the inner matcher.
                    if (compound_cast.OrderBy.HasValue && this.OrderByPropMatcher.Specified) {
                        submatch = this.OrderByPropMatcher.Matcher.MatchCompound(compound_cast.OrderBy.Value);
                    }
                    else if (!compound_cast.OrderBy.HasValue && !this.OrderByPropMatcher.Specified) {
                        // OrderBy absent on both sides counts as a match.
                        submatch = new MatchResult(true);
                    }
                    else {
                        // A presence mismatch in either direction fails the whole SqlSelect.
                        return MatchResult.Fail;
                    }
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = null;
                    // Same four-way rule for ResultOffset.
                    if (compound_cast.ResultOffset.HasValue && this.ResultOffsetPropMatcher.Specified) {
                        submatch = this.ResultOffsetPropMatcher.Matcher.MatchCompound(compound_cast.ResultOffset.Value);
                    }
                    else if (!compound_cast.ResultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified) {
                        submatch = new MatchResult(true);
                    }
                    else {
                        return MatchResult.Fail;
                    }
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = null;
                    // Same four-way rule for FetchFirstClause. It is checked last, so a mismatch
                    // here is only reached after the earlier clauses pass.
                    if (compound_cast.FetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified) {
                        submatch = this.FetchFirstClausePropMatcher.Matcher.MatchCompound(compound_cast.FetchFirstClause.Value);
                    }
                    else if (!compound_cast.FetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified) {
                        submatch = new MatchResult(true);
                    }
                    else {
                        return MatchResult.Fail;
                    }
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        /// <summary>
        /// Four nested lazy loops, one per property, each feeding its binding sets into the next.
        /// For example, if SelectBody yields 2 sets, OrderBy 3 per set, and ResultOffset and
        /// FetchFirstClause 1 each, then 2 × 3 × 1 × 1 = 6 results are yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlSelect) {
                SqlSelect compound_cast = ((SqlSelect)(compound));
                foreach (IMatchResult _currBs3 in this.SelectBodyPropMatcher.MultiMatchCompound(compound_cast.SelectBody, _currBs, ctxt)) {
                    // The current binding set is updated at each level so that deeper property
                    // matchers extend the bindings of the branch now being explored.
                    _currBs = _currBs3;
                    {
                        IEnumerable<IMatchResult> _r = null;
                        if (compound_cast.OrderBy.HasValue && this.OrderByPropMatcher.Specified) {
                            _r = this.OrderByPropMatcher.Matcher.MultiMatchCompound(compound_cast.OrderBy.Value, _currBs, ctxt);
                        }
                        else if (!compound_cast.OrderBy.HasValue && !this.OrderByPropMatcher.Specified) {
                            // An OrderBy absent on both sides forwards the current bindings as a
                            // single-element sequence.
                            _r = MatchResult.SingleElementSequence(_currBs);
                        }
                        else {
                            // break exits the SelectBody loop and the method then ends. Presence
                            // does not vary between branches, so a mismatch here yields nothing at
                            // all.
                            break;
                        }
                        foreach (IMatchResult _currBs5 in _r) {
                            _currBs = _currBs5;
                            {
                                IEnumerable<IMatchResult> _r1 = null;
                                if (compound_cast.ResultOffset.HasValue && this.ResultOffsetPropMatcher.Specified) {
                                    _r1 = this.ResultOffsetPropMatcher.Matcher.MultiMatchCompound(compound_cast.ResultOffset.Value, _currBs, ctxt);
                                }
                                else if (!compound_cast.ResultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified) {
                                    _r1 = MatchResult.SingleElementSequence(_currBs);
                                }
                                else {
                                    // yield break ends the whole sequence on a ResultOffset
                                    // presence mismatch. It is reached on the first OrderBy
                                    // branch, before anything is yielded.
                                    yield break;
                                }
                                foreach (IMatchResult _currBs6 in _r1) {
                                    _currBs = _currBs6;
                                    {
                                        IEnumerable<IMatchResult> _r2 = null;
                                        if (compound_cast.FetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified) {
                                            _r2 = this.FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(compound_cast.FetchFirstClause.Value, _currBs, ctxt);
                                        }
                                        else if (!compound_cast.FetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified) {
                                            _r2 = MatchResult.SingleElementSequence(_currBs);
                                        }
                                        else {
                                            // Likewise ends the sequence on a FetchFirstClause
                                            // presence mismatch. With fixed presence this happens
                                            // before any result is yielded.
                                            yield break;
                                        }
                                        // Only binding sets that made it through all four
                                        // properties are yielded to the caller.
                                        foreach (IMatchResult _currBs7 in _r2) {
                                            _currBs = _currBs7;
                                            yield return _currBs;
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
        /// Emits four slots, SelectBody, OrderBy, ResultOffset and FetchFirstClause, the same slot
        /// names and order as the nested-query pattern, but headed "SqlSelect _".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlSelect _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.SelectBody` :");
                SelectBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OrderBy` :");
                OrderByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ResultOffset` :");
                ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FetchFirstClause` :");
                FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlSelectBody node with three sequence matchers over its StartOptions, Columns and
    /// SelectBodyClauses lists.
    /// </summary>
    public class SqlSelectBodyMatcher : BaseTypeMatcher{
        /// <summary>
        /// Each of the three fields is a sequence matcher over one list property, and each is
        /// started at index 0.
        /// </summary>
        private ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher ;
        
        private ISeqMatcher<SqlExpr> ColumnsPropMatcher ;
        
        private ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher ;
        
        public SqlSelectBodyMatcher(ISeqMatcher<ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, ISeqMatcher<SqlSelectBodyClause> SelectBodyClausesPropMatcher) : 
                base() {
            this.StartOptionsPropMatcher = StartOptionsPropMatcher;
            this.ColumnsPropMatcher = ColumnsPropMatcher;
            this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
        }
        
        /// <summary>
        /// The three lists are checked in order, StartOptions, Columns, then SelectBodyClauses, and
        /// the first failing list's result is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlSelectBody) {
                SqlSelectBody compound_cast = ((SqlSelectBody)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    // Index 0 starts each sequence matcher at the head of its list.
                    IMatchResult submatch = this.StartOptionsPropMatcher.Match(0, compound_cast.StartOptions);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = this.ColumnsPropMatcher.Match(0, compound_cast.Columns);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                {
                    IMatchResult submatch = this.SelectBodyClausesPropMatcher.Match(0, compound_cast.SelectBodyClauses);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlSelectBody) {
                SqlSelectBody compound_cast = ((SqlSelectBody)(compound));
                // Three nested sequence enumerations: every StartOptions binding set seeds the
                // Columns match, and every Columns set seeds the SelectBodyClauses match. A list
                // that yields nothing for a branch ends that branch quietly.
                foreach (IMatchResult _currBs3 in this.StartOptionsPropMatcher.MultiMatch(0, compound_cast.StartOptions, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    foreach (IMatchResult _currBs4 in this.ColumnsPropMatcher.MultiMatch(0, compound_cast.Columns, _currBs, ctxt)) {
                        _currBs = _currBs4;
                        foreach (IMatchResult _currBs5 in this.SelectBodyClausesPropMatcher.MultiMatch(0, compound_cast.SelectBodyClauses, _currBs, ctxt)) {
                            _currBs = _currBs5;
                            // A result is yielded only for a combination in which all three lists
                            // matched.
                            yield return _currBs;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Each list slot is written by its sequence matcher, so the element patterns and their
        /// notation come from those matchers.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlSelectBody _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.StartOptions` :");
                StartOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            {
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SelectBodyClauses` :");
                SelectBodyClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches a SqlSelectExpr node through its Select property.
    /// </summary>
    public class SqlSelectExprMatcher : BaseTypeMatcher{
        private IMatcher SelectPropMatcher ;
        
        public SqlSelectExprMatcher(IMatcher SelectPropMatcher) : 
                base() {
            this.SelectPropMatcher = SelectPropMatcher;
        }
        
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlSelectExpr) {
                SqlSelectExpr compound_cast = ((SqlSelectExpr)(compound));
                IMatchResult result = new MatchResult(true);
                {
                    // The Select property is checked with a plain matcher; its failure result is
                    // returned as it is.
                    IMatchResult submatch = this.SelectPropMatcher.MatchCompound(compound_cast.Select);
                    if (!submatch.Success) {
                        return submatch;
                    }
                    result = result.Combine(submatch);
                }
                return result;
            }
            return MatchResult.Fail;
        }
        
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlSelectExpr) {
                SqlSelectExpr compound_cast = ((SqlSelectExpr)(compound));
                // Passes through every binding set the Select matcher yields from currBs. A node
                // of another type yields nothing.
                foreach (IMatchResult _currBs3 in this.SelectPropMatcher.MultiMatchCompound(compound_cast.Select, _currBs, ctxt)) {
                    _currBs = _currBs3;
                    yield return _currBs;
                }
            }
        }
        
        /// <summary>
        /// With sub-pattern X this writes "(SqlSelectExpr _: ((@`_.Select` :X)))".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlSelectExpr _");
            builder.Append(": (");
            {
                builder.Append("(");
                builder.Append("@`_.Select` :");
                SelectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
            }
            builder.Append(")");
            builder.Append(")");
        }
    }
    
    /// <summary>
    /// Matches SqlSetQuantifierAll by node type alone; the matcher has no property matchers.
    /// </summary>
    public class SqlSetQuantifierAllMatcher : BaseTypeMatcher{
        public SqlSetQuantifierAllMatcher() : 
                base() {
        }
        
        /// <summary>
        /// Any SqlSetQuantifierAll succeeds with a fresh success result; anything else gets
        /// MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlSetQuantifierAll) {
                SqlSetQuantifierAll compound_cast = ((SqlSetQuantifierAll)(compound));
                IMatchResult result = new MatchResult(true);
                return result;
            }
            return MatchResult.Fail;
        }
        
        /// <summary>
        /// For a matching node, yields currBs exactly once without changing it; for any other node,
        /// yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, 
                IMatchContext ctxt) {
            IMatchResult _currBs = currBs;
            if (compound is SqlSetQuantifierAll) {
                SqlSetQuantifierAll compound_cast = ((SqlSetQuantifierAll)(compound));
                yield return _currBs;
            }
        }
        
        /// <summary>
        /// With no properties the pattern has no ": (...)" part and comes out as just
        /// "(SqlSetQuantifierAll _)".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder) {
            builder.Append("(");
            builder.Append("SqlSetQuantifierAll _");
            builder.Append(")");
        }
    }
    
    public partial class SqlSetQuantifierDistinctMatcher : BaseTypeMatcher{
        /// <summary>
        /// Takes no property matchers; matching depends only on the node's type.
        /// </summary>
        public SqlSetQuantifierDistinctMatcher() : 
                base() {
        }
        
        /// <summary>
        /// Succeeds for a SqlSetQuantifierDistinct node and returns MatchResult.Fail for every
        /// other node type.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            if (compound is SqlSetQuantifierDistinct) {
                SqlSetQuantifierDistinct compound_cast = ((SqlSetQuantifierDistinct)(compound));
                IMatchResult result = new MatchResult(true);
                return result;
            }
            return MatchResult.Fail;
        }
    }
}
}
