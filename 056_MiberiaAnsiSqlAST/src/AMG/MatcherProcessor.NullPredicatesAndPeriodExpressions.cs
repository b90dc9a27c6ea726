/*
 * Pattern matchers for several SQL expression node kinds share one shape: each checks that a
 * compound is of its node type, then tests that node's properties with child matchers passed to
 * its constructor. Match gives a single pass or fail result and stops at the first failing
 * property. MultiMatchCompound lists every way the node can match, feeding each property's results
 * into the next property's matcher. GenerateMatchinePattern writes the same structure as text.
 * Optional properties such as Not and NormalForm match only when the node's value being present
 * agrees with the option matcher's Specified flag.
 */
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    /// <summary>
    /// Matcher Processor
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlNormalizedExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Lists all matches of a SqlNormalizedExpression by nesting one loop per property in
            /// the order Left, Not, NormalForm. The result produced by each level becomes the
            /// starting result for the next level, so later matchers see and extend the bindings
            /// made by earlier ones.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _currBs_fold=currBs;
            // A compound of any other type skips this block, so the sequence is empty rather than
            // a failure value.
            if ((compound is SqlNormalizedExpression)){var _ =((SqlNormalizedExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_currBs_fold,ctxt))
            {
// The running result is reset from the current Left match on every pass, so inner loops can
// overwrite it without affecting the next Left alternative.
_currBs_fold=_mr_1;
IEnumerable<IMatchResult> _mr_2;
            // Not is optional. If it is present and a matcher is specified, matching is delegated.
            // If it is absent and no matcher is specified, the current result passes through as a
            // one-element sequence. Any mismatch runs yield break, which ends the whole iterator.
            // This gives no results at all, because the test does not depend on which Left match
            // is current.
            if ( (_.Not.HasValue && NotPropMatcher.Specified) ){ _mr_2= NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value,_currBs_fold,ctxt); }else  if ( ((!_.Not.HasValue) && (!NotPropMatcher.Specified) ) ){ _mr_2= MatchResult.SingleElementSequence(_currBs_fold); }else { 
yield break;}

            foreach (IMatchResult _mr_3 in _mr_2)
            {
_currBs_fold=_mr_3;
IEnumerable<IMatchResult> _mr_4;
            // NormalForm goes to MultiMatchAtom rather than MultiMatchCompound, and it follows the
            // same presence-versus-Specified rule as Not.
            if ( (_.NormalForm.HasValue && NormalFormPropMatcher.Specified) ){ _mr_4= NormalFormPropMatcher.Matcher.MultiMatchAtom(_.NormalForm.Value,_currBs_fold,ctxt); }else  if ( ((!_.NormalForm.HasValue) && (!NormalFormPropMatcher.Specified) ) ){ _mr_4= MatchResult.SingleElementSequence(_currBs_fold); }else { 
yield break;}

            foreach (IMatchResult _mr_5 in _mr_4)
            {
_currBs_fold=_mr_5;
{
// Each yielded value is the fold over all three properties. For example, if Left yields 2 results
// and Not and NormalForm each yield 1, two results come out.
yield return _currBs_fold;
}
}
}
}
}
}

            /// <summary>
            /// Writes the textual pattern for this matcher. With child patterns L, N and F the
            /// output is "(SqlNormalizedExpression _: ((@`_.Left` :L)&amp;(@`_.Not`
            /// :N)&amp;(@`_.NormalForm` :F)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNormalizedExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                // The child matcher appends its own pattern straight after the label, so it must
                // be called between these two Append calls to land inside the right parentheses.
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                // "&" joins the clauses for the separate properties; none is written after the
                // last clause.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Not`" + " :");NotPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.NormalForm`" + " :");NormalFormPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                // These two closing parentheses balance the "(" written first and the one in ":
                // (", so the nesting stays valid.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlNullPredicate by applying one matcher to RowValuePredicand and another to
        /// NullPredicateOption; both must match.
        /// </summary>
        public class SqlNullPredicateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matchers supplied by the caller. They are stored as given and used by all
            /// three matching and pattern methods.
            /// </summary>
            private IMatcher RowValuePredicandPropMatcher;
            private IMatcher NullPredicateOptionPropMatcher;
            public SqlNullPredicateMatcher(IMatcher RowValuePredicandPropMatcher,IMatcher NullPredicateOptionPropMatcher)
            {
                this.RowValuePredicandPropMatcher = RowValuePredicandPropMatcher;
                this.NullPredicateOptionPropMatcher = NullPredicateOptionPropMatcher;
            }
            /// <summary>
            /// Begins with a successful result and combines each property's result into it in
            /// order. A compound of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlNullPredicate)){var _ =((SqlNullPredicate)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= RowValuePredicandPropMatcher.MatchCompound(_.RowValuePredicand);
            // The failing child result is returned as is, so NullPredicateOption is not tried when
            // RowValuePredicand fails, and the earlier combined result is dropped.
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            // Reached only after RowValuePredicand succeeded, so the final result carries both
            // properties' combined data.
            _mr1= NullPredicateOptionPropMatcher.MatchCompound(_.NullPredicateOption);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Nested enumeration: every RowValuePredicand match is extended by every
            /// NullPredicateOption match that starts from it. With 2 and 3 alternatives, up to 6
            /// results appear.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0=currBs;
            if ((compound is SqlNullPredicate)){var _ =((SqlNullPredicate)compound);
            foreach (IMatchResult _mr_1 in RowValuePredicandPropMatcher.MultiMatchCompound(_.RowValuePredicand,_cb_0,ctxt))
{_cb_0=_mr_1;
// The inner matcher is started from the outer loop's current result, so its bindings build on
// those of RowValuePredicand.
foreach (IMatchResult _mr_2 in NullPredicateOptionPropMatcher.MultiMatchCompound(_.NullPredicateOption,_cb_0,ctxt))
{_cb_0=_mr_2;
{
yield return _cb_0;
}
}
}
}
}
            /// <summary>
            /// Produces "(SqlNullPredicate _: ((@`_.RowValuePredicand`
            /// :R)&amp;(@`_.NullPredicateOption` :O)))", where R and O are the child patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNullPredicate " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.RowValuePredicand`" + " :");RowValuePredicandPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.NullPredicateOption`" + " :");NullPredicateOptionPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlNullPredicateIsNotNull on its single optional Not property, using an
        /// OptionMatcher whose Specified flag says whether a value is expected.
        /// </summary>
        public class SqlNullPredicateIsNotNullMatcher : BaseTypeMatcher
        {
            private OptionMatcher NotPropMatcher;
            public SqlNullPredicateIsNotNullMatcher(OptionMatcher NotPropMatcher)
            {
                this.NotPropMatcher = NotPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlNullPredicateIsNotNull)){var _ =((SqlNullPredicateIsNotNull)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            // Three cases: value present with a matcher specified delegates to the inner matcher,
            // both absent succeeds, and either mismatch fails.
            if ( ((_.Not.HasValue && NotPropMatcher.Specified) ) ){ _mr1= NotPropMatcher.Matcher.MatchCompound(_.Not.Value); }else  if ( ((!_.Not.HasValue) && (!NotPropMatcher.Specified) ) ){ _mr1= new MatchResult(true); }else { _mr1= MatchResult.Fail; }

            // A failed Not check is returned directly, without being combined with the starting
            // success.
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlNullPredicateIsNotNull)){var _ =((SqlNullPredicateIsNotNull)compound);
            IEnumerable<IMatchResult> _mr_1;
            // The same three cases applied to enumeration. Both absent passes the incoming result
            // through unchanged, and a mismatch ends the sequence with no results.
            if ( (_.Not.HasValue && NotPropMatcher.Specified) ){ _mr_1= NotPropMatcher.Matcher.MultiMatchCompound(_.Not.Value,_cb_0_inner,ctxt); }else  if ( ((!_.Not.HasValue) && (!NotPropMatcher.Specified) ) ){ _mr_1= MatchResult.SingleElementSequence(_cb_0_inner); }else { 
yield break;}

            foreach (IMatchResult _mr_2 in _mr_1)
            {_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
            /// <summary>
            /// The OptionMatcher writes its own pattern after the `_.Not` label, so how an
            /// unspecified option looks in text is decided there.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNullPredicateIsNotNull " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Not`" + " :");NotPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlOverlapsExpression by its Left and Right operands. The period-expression
        /// matchers below follow the same two-operand form with a different node type.
        /// </summary>
        public class SqlOverlapsExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlOverlapsExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Left is matched first and Right only if Left succeeds. The result is the combination
            /// of both, or the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlOverlapsExpression)){var _ =((SqlOverlapsExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            // Right is checked only after Left passed, so a Left failure never reaches this line.
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Yields one result for every pair of a Left match and a Right match that continues
            /// from it. A node of the wrong type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlOverlapsExpression)){var _ =((SqlOverlapsExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// Output has the form "(SqlOverlapsExpression _: ((@`_.Left` :L)&amp;(@`_.Right`
            /// :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOverlapsExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-operand matcher for SqlPeriodContainsExpression. Left and Right are matched in that
        /// order.
        /// </summary>
        public class SqlPeriodContainsExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlPeriodContainsExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Short-circuits on the first failing operand. A non-SqlPeriodContainsExpression
            /// compound gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodContainsExpression)){var _ =((SqlPeriodContainsExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Right's matcher starts from each Left result in turn, so the results come out
            /// grouped by Left alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlPeriodContainsExpression)){var _ =((SqlPeriodContainsExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// Only the node type name written here differs from the other two-operand pattern
            /// writers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodContainsExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-operand matcher for SqlPeriodEqualsExpression. Left and Right are checked by
        /// separate child matchers.
        /// </summary>
        public class SqlPeriodEqualsExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlPeriodEqualsExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Returns the first failing operand result unchanged, or the combination of both on
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodEqualsExpression)){var _ =((SqlPeriodEqualsExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// An empty sequence means no match. That covers a wrong node type or either operand
            /// having no matches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlPeriodEqualsExpression)){var _ =((SqlPeriodEqualsExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// Writes "(SqlPeriodEqualsExpression _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodEqualsExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-operand matcher for SqlPeriodImPrecedesExpression, built like the others in this
        /// file.
        /// </summary>
        public class SqlPeriodImPrecedesExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlPeriodImPrecedesExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// The type test decides between Fail and checking the operands. Left is evaluated
            /// before Right.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodImPrecedesExpression)){var _ =((SqlPeriodImPrecedesExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Results keep Left-then-Right binding order. For example, 1 Left match with 2 Right
            /// matches yields 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlPeriodImPrecedesExpression)){var _ =((SqlPeriodImPrecedesExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// The type name at the head of the pattern is the only part that differs for this node
            /// kind.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodImPrecedesExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-operand matcher for SqlPeriodImSucceedsExpression.
        /// </summary>
        public class SqlPeriodImSucceedsExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlPeriodImSucceedsExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Short-circuits on Left, and the first failing child result is what the caller
            /// receives.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodImSucceedsExpression)){var _ =((SqlPeriodImSucceedsExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Each yielded value is the running result after both operands have been matched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlPeriodImSucceedsExpression)){var _ =((SqlPeriodImSucceedsExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// Writes "(SqlPeriodImSucceedsExpression _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodImSucceedsExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-operand matcher for SqlPeriodPrecedesExpression.
        /// </summary>
        public class SqlPeriodPrecedesExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            public SqlPeriodPrecedesExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Gives Fail for other node types. Otherwise it gives the first failing operand
            /// result, or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodPrecedesExpression)){var _ =((SqlPeriodPrecedesExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}

            /// <summary>
            /// Nested enumeration over Left, then Right. A wrong node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {IMatchResult _cb_0_inner=currBs;
            if ((compound is SqlPeriodPrecedesExpression)){var _ =((SqlPeriodPrecedesExpression)compound);
            foreach (IMatchResult _mr_1 in LeftPropMatcher.MultiMatchCompound(_.Left,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_1;
foreach (IMatchResult _mr_2 in RightPropMatcher.MultiMatchCompound(_.Right,_cb_0_inner,ctxt))
{_cb_0_inner=_mr_2;
{
yield return _cb_0_inner;
}
}
}
}
}
            /// <summary>
            /// Pattern text puts the Left clause before the Right clause, in the order the operands
            /// are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodPrecedesExpression " + "_" );
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@" + "`_.Left`" + " :");LeftPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@" + "`_.Right`" + " :");RightPropMatcher.GenerateMatchinePattern(builder)
;
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SqlPeriodSucceedsExpressionMatcher : BaseTypeMatcher
        {
            private IMatcher LeftPropMatcher;
            private IMatcher RightPropMatcher;
            /// <summary>
            /// Stores the Left and Right matchers for SqlPeriodSucceedsExpression. They are used by
            /// the single-result Match below.
            /// </summary>
            public SqlPeriodSucceedsExpressionMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.RightPropMatcher = RightPropMatcher;
            }
            /// <summary>
            /// Checks the node type, then Left and then Right, returning the first failure or the
            /// combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult _mr;
            if ((compound is SqlPeriodSucceedsExpression)){var _ =((SqlPeriodSucceedsExpression)compound);
            _mr= new MatchResult(true);
            IMatchResult _mr1;
            _mr1= LeftPropMatcher.MatchCompound(_.Left);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
            _mr1= RightPropMatcher.MatchCompound(_.Right);
            if (!_mr1.Success){
            return _mr1;
}

            _mr= _mr.Combine(_mr1);
}
else{_mr= MatchResult.Fail;
}

            return _mr;
}
        }
    }
}
