/*
 * Holds matchers that each test whether an AST node (an ICompound) has one particular node type
 * and then match that node's properties, in a fixed order, with sub-matchers passed to the
 * constructor. Match returns a single result: it starts from a success, folds each property's
 * result in with Combine, and returns the first failing property result unchanged.
 * MultiMatchCompound is a lazy generator that passes a running result state (currBs) down through
 * nested loops, one loop per property, and yields every combination that gets through all of them.
 * GenerateMatchinePattern writes the same property order as text into a shared StringBuilder. The
 * last class only stores its three sub-matchers here.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using static Zenletia.Common.Tools.Matching.MatchResult;
namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a node with a two-way AssignmentClause, whose Kind selects Value1 or Value2,
        /// followed by an Expression that is checked with a sequence matcher.
        /// </summary>
        public class PgAssignmentExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds a Kind and one Matcher; the node's clause is checked only when its Kind is
            /// equal to this Kind.
            /// </summary>
            private ChoiceMatcher AssignmentClausePropMatcher;
            private ISeqMatcher<SqlExpr> ExpressionPropMatcher;
            /// <summary>
            /// Stores both sub-matchers without checks; a null reaches Match or MultiMatchCompound
            /// and throws there on first use.
            /// </summary>
            public PgAssignmentExpressionMatcher(ChoiceMatcher AssignmentClausePropMatcher, ISeqMatcher<SqlExpr> ExpressionPropMatcher)
            {
                this.AssignmentClausePropMatcher = AssignmentClausePropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            /// <summary>
            /// Returns Fail for any other node type. Otherwise the clause is matched first and the
            /// expression second, and the first failing result is returned as is, so earlier
            /// combined results are discarded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult RESULT;
                if (compound is PgAssignmentExpression)
                {
                    PgAssignmentExpression c = (PgAssignmentExpression)compound;
                    // Success is the starting value so each property's result can be folded in
                    // with Combine.
                    RESULT = new MatchResult(true);
                    IMatchResult is_;
                    // The Kind test guards the switch, so a mismatched Kind never calls the
                    // sub-matcher. When the Kinds agree, Kind 1 reads Value1 and Kind 2 reads
                    // Value2, and any other Kind fails: if both sides have Kind 3, the default
                    // branch returns Fail.
                    if (c.AssignmentClause.Kind == AssignmentClausePropMatcher.Kind)
                        switch (c.AssignmentClause.Kind)
                        {
                            case 1:
                                is_ = AssignmentClausePropMatcher.Matcher.MatchAtom(c.AssignmentClause.Value1);
                                break;
                            case 2:
                                is_ = AssignmentClausePropMatcher.Matcher.MatchAtom(c.AssignmentClause.Value2);
                                break;
                            default:
                                is_ = Fail;
                                break;
                        }
                    else
                        is_ = Fail;
                    // Stops at the clause so the expression matcher never runs on a node that has
                    // already failed.
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    // The sequence matcher gets 0 as its first argument, the same value
                    // MultiMatchCompound passes.
                    is_ = ExpressionPropMatcher.Match(0, c.Expression);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                }
                else
                    RESULT = Fail;
                return RESULT;
            }
            /// <summary>
            /// Nothing runs until the caller enumerates. A node of another type, or a Kind
            /// mismatch, gives an empty sequence. Each clause result seeds the expression matcher,
            /// so the output count is the sum of the expression results for each clause result. For
            /// example, 2 clause results that produce 3 expression results each give 6 yielded
            /// states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // ms is the state that the next inner matcher builds on. It is reassigned at each
                // level so the inner call sees the bindings made by the outer one.
                IMatchResult ms = currBs;
                if (compound is PgAssignmentExpression)
                {
                    PgAssignmentExpression c = (PgAssignmentExpression)compound;
                    if (c.AssignmentClause.Kind == AssignmentClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> it;
                        switch (c.AssignmentClause.Kind)
                        {
                            case 1:
                                it = AssignmentClausePropMatcher.Matcher.MultiMatchAtom(c.AssignmentClause.Value1, ms, ctxt);
                                break;
                            case 2:
                                it = AssignmentClausePropMatcher.Matcher.MultiMatchAtom(c.AssignmentClause.Value2, ms, ctxt);
                                break;
                            // An unknown Kind ends the sequence with no results, which matches
                            // Match returning Fail.
                            default: yield break;
                        }
                        foreach (IMatchResult im in it)
                        {
                            ms = im;
                            // The expression matcher starts from the state of the current clause
                            // result, not from currBs.
                            foreach (IMatchResult c1 in ExpressionPropMatcher.MultiMatch(0, c.Expression, ms, ctxt))
                            {
                                ms = c1;
                                yield return ms;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(PgAssignmentExpression _: ((@`_.AssignmentClause` :X)&amp;(@`_.Expression`
            /// :Y)))", where X and Y are appended by the sub-matchers in place. The properties come
            /// in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAssignmentExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AssignmentClause` :");
                AssignmentClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with three properties in a fixed order: Variable and Value as compounds,
        /// Assign as an atom.
        /// </summary>
        public class PgAssignStatMatcher : BaseTypeMatcher
        {
            private IMatcher VariablePropMatcher;
            private IMatcher AssignPropMatcher;
            private IMatcher ValuePropMatcher;
            public PgAssignStatMatcher(IMatcher VariablePropMatcher, IMatcher AssignPropMatcher, IMatcher ValuePropMatcher)
            {
                this.VariablePropMatcher = VariablePropMatcher;
                this.AssignPropMatcher = AssignPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Checks Variable, then Assign, then Value, and stops at the first failure. If
            /// Variable fails, the Assign and Value matchers are never called and Variable's
            /// failing result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult RESULT;
                if (compound is PgAssignStat)
                {
                    PgAssignStat c = (PgAssignStat)compound;
                    RESULT = new MatchResult(true);
                    IMatchResult is_;
                    is_ = VariablePropMatcher.MatchCompound(c.Variable);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    is_ = AssignPropMatcher.MatchAtom(c.Assign);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    is_ = ValuePropMatcher.MatchCompound(c.Value);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                }
                else
                    RESULT = Fail;
                return RESULT;
            }
            /// <summary>
            /// Three nested loops. Each yielded state is a Value result built on an Assign result,
            /// which is built on a Variable result. If any level yields nothing, no state comes out
            /// for that branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ms = currBs;
                if (compound is PgAssignStat)
                {
                    PgAssignStat c = (PgAssignStat)compound;
                    foreach (IMatchResult im in VariablePropMatcher.MultiMatchCompound(c.Variable, ms, ctxt))
                    {
                        ms = im;
                        // Assign is an atom, so the atom form of the multi-match is used here,
                        // while the other two levels use the compound form.
                        foreach (IMatchResult c1 in AssignPropMatcher.MultiMatchAtom(c.Assign, ms, ctxt))
                        {
                            ms = c1;
                            foreach (IMatchResult c2 in ValuePropMatcher.MultiMatchCompound(c.Value, ms, ctxt))
                            {
                                ms = c2;
                                yield return ms;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits the three properties joined by "&amp;" inside the type header, in the same
            /// order Match uses, with each sub-matcher writing its own text between the label and
            /// the closing parenthesis.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAssignStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Assign` :");
                AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node that has a single compound property, CompressionMethod.
        /// </summary>
        public class PgColumnCompressionMatcher : BaseTypeMatcher
        {
            private IMatcher CompressionMethodPropMatcher;
            public PgColumnCompressionMatcher(IMatcher CompressionMethodPropMatcher)
            {
                this.CompressionMethodPropMatcher = CompressionMethodPropMatcher;
            }
            /// <summary>
            /// On the right type the result is a success combined with CompressionMethod's result.
            /// If that property fails, its own failing result is returned in place of the combined
            /// one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult RESULT;
                if (compound is PgColumnCompression)
                {
                    PgColumnCompression c = (PgColumnCompression)compound;
                    RESULT = new MatchResult(true);
                    IMatchResult is_;
                    is_ = CompressionMethodPropMatcher.MatchCompound(c.CompressionMethod);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                }
                else
                    RESULT = Fail;
                return RESULT;
            }
            /// <summary>
            /// Yields each CompressionMethod result in turn, starting from currBs. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ms = currBs;
                if (compound is PgColumnCompression)
                {
                    PgColumnCompression c = (PgColumnCompression)compound;
                    foreach (IMatchResult im in CompressionMethodPropMatcher.MultiMatchCompound(c.CompressionMethod, ms, ctxt))
                    {
                        ms = im;
                        yield return ms;
                    }
                }
            }
            /// <summary>
            /// Emits "(PgColumnCompression _: ((@`_.CompressionMethod` :X)))", with X written by
            /// the sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgColumnCompression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CompressionMethod` :");
                CompressionMethodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as the compression matcher, but its single property, Keyword, is an atom, so
        /// the atom variants of match and multi-match are used.
        /// </summary>
        public class PgColumnStorageMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            public PgColumnStorageMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            /// <summary>
            /// Fail for other types. Otherwise Keyword's failing result, or a success combined with
            /// Keyword's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult RESULT;
                if (compound is PgColumnStorage)
                {
                    PgColumnStorage c = (PgColumnStorage)compound;
                    RESULT = new MatchResult(true);
                    IMatchResult is_;
                    is_ = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                }
                else
                    RESULT = Fail;
                return RESULT;
            }
            /// <summary>
            /// Each Keyword result is yielded as a new state built on currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ms = currBs;
                if (compound is PgColumnStorage)
                {
                    PgColumnStorage c = (PgColumnStorage)compound;
                    foreach (IMatchResult im in KeywordPropMatcher.MultiMatchAtom(c.Keyword, ms, ctxt))
                    {
                        ms = im;
                        yield return ms;
                    }
                }
            }
            /// <summary>
            /// Emits "(PgColumnStorage _: ((@`_.Keyword` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgColumnStorage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a node with eight properties. QueryName and Query are always present and use
        /// plain matchers; the other six are optional and use OptionMatchers.
        /// </summary>
        public class PgCommonTableExpressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher carries a Specified flag and a Matcher. Presence in the node must
            /// agree with Specified, as the Match and multi-match code below shows.
            /// </summary>
            private OptionMatcher RecursivePropMatcher;
            private IMatcher QueryNamePropMatcher;
            private OptionMatcher WithColumnNameListPropMatcher;
            private OptionMatcher AasPropMatcher;
            private OptionMatcher MaterializedPropMatcher;
            private IMatcher QueryPropMatcher;
            private OptionMatcher SearchPropMatcher;
            private OptionMatcher CyclePropMatcher;
            /// <summary>
            /// Stores all eight matchers as given, without null checks.
            /// </summary>
            public PgCommonTableExpressionMatcher(OptionMatcher RecursivePropMatcher, IMatcher QueryNamePropMatcher, OptionMatcher WithColumnNameListPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher MaterializedPropMatcher, IMatcher QueryPropMatcher, OptionMatcher SearchPropMatcher, OptionMatcher CyclePropMatcher)
            {
                this.RecursivePropMatcher = RecursivePropMatcher;
                this.QueryNamePropMatcher = QueryNamePropMatcher;
                this.WithColumnNameListPropMatcher = WithColumnNameListPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.MaterializedPropMatcher = MaterializedPropMatcher;
                this.QueryPropMatcher = QueryPropMatcher;
                this.SearchPropMatcher = SearchPropMatcher;
                this.CyclePropMatcher = CyclePropMatcher;
            }
            /// <summary>
            /// Checks the properties in the order Recursive, QueryName, WithColumnNameList, Aas,
            /// Materialized, Query, Search, Cycle. The first failure is returned as is, so later
            /// matchers never run.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult RESULT;
                if (compound is PgCommonTableExpression)
                {
                    PgCommonTableExpression c = (PgCommonTableExpression)compound;
                    RESULT = new MatchResult(true);
                    IMatchResult is_;
                    // Three-way rule used for every optional property: value present and Specified
                    // runs the matcher, both absent counts as success without a call, and any
                    // other pairing fails. For example, a node with no Recursive checked against a
                    // Specified option fails. Recursive and Aas are atoms; the other optional
                    // properties are compounds.
                    if (c.Recursive.HasValue && RecursivePropMatcher.Specified)
                        is_ = RecursivePropMatcher.Matcher.MatchAtom(c.Recursive.Value);
                    else if (!c.Recursive.HasValue && !RecursivePropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    // QueryName is required, so it is matched unconditionally.
                    is_ = QueryNamePropMatcher.MatchCompound(c.QueryName);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    if (c.WithColumnNameList.HasValue && WithColumnNameListPropMatcher.Specified)
                        is_ = WithColumnNameListPropMatcher.Matcher.MatchCompound(c.WithColumnNameList.Value);
                    else if (!c.WithColumnNameList.HasValue && !WithColumnNameListPropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    if (c.Aas.HasValue && AasPropMatcher.Specified)
                        is_ = AasPropMatcher.Matcher.MatchAtom(c.Aas.Value);
                    else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    if (c.Materialized.HasValue && MaterializedPropMatcher.Specified)
                        is_ = MaterializedPropMatcher.Matcher.MatchCompound(c.Materialized.Value);
                    else if (!c.Materialized.HasValue && !MaterializedPropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    // Query is required as well, and it sits between Materialized and Search in
                    // the check order.
                    is_ = QueryPropMatcher.MatchCompound(c.Query);
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    if (c.Search.HasValue && SearchPropMatcher.Specified)
                        is_ = SearchPropMatcher.Matcher.MatchCompound(c.Search.Value);
                    else if (!c.Search.HasValue && !SearchPropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                    if (c.Cycle.HasValue && CyclePropMatcher.Specified)
                        is_ = CyclePropMatcher.Matcher.MatchCompound(c.Cycle.Value);
                    else if (!c.Cycle.HasValue && !CyclePropMatcher.Specified)
                        is_ = new MatchResult(true);
                    else
                        is_ = Fail;
                    if (!is_.Success)
                        return is_;
                    RESULT = RESULT.Combine(is_);
                }
                else
                    RESULT = Fail;
                return RESULT;
            }
            /// <summary>
            /// Eight nested levels, each seeded with the previous level's state. For a property
            /// absent on both sides, SingleElementSequence wraps the current ms so the next level
            /// continues from it without a sub-matcher call.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult ms = currBs;
                if (compound is PgCommonTableExpression)
                {
                    PgCommonTableExpression c = (PgCommonTableExpression)compound;
                    IEnumerable<IMatchResult> id;
                    // On a presence mismatch, yield break ends the whole enumeration, not just one
                    // branch. The test depends only on the node and the option, never on ms, so it
                    // comes out the same on every branch and is reached before any deeper yield.
                    // The sequence is therefore empty, which matches Match returning Fail.
                    if (c.Recursive.HasValue && RecursivePropMatcher.Specified)
                        id = RecursivePropMatcher.Matcher.MultiMatchAtom(c.Recursive.Value, ms, ctxt);
                    else if (!c.Recursive.HasValue && !RecursivePropMatcher.Specified)
                        id = MatchResult.SingleElementSequence(ms);
                    else
                        yield break;
                    foreach (IMatchResult im in id)
                    {
                        IEnumerable<IMatchResult> id1;
                        // Each Recursive result becomes the starting state for QueryName.
                        ms = im;
                        foreach (IMatchResult c1 in QueryNamePropMatcher.MultiMatchCompound(c.QueryName, ms, ctxt))
                        {
                            ms = c1;
                            // Chosen again for each QueryName result, because ms, which the
                            // matcher is seeded with, changes per iteration.
                            if (c.WithColumnNameList.HasValue && WithColumnNameListPropMatcher.Specified)
                                id1 = WithColumnNameListPropMatcher.Matcher.MultiMatchCompound(c.WithColumnNameList.Value, ms, ctxt);
                            else if (!c.WithColumnNameList.HasValue && !WithColumnNameListPropMatcher.Specified)
                                id1 = MatchResult.SingleElementSequence(ms);
                            else
                                yield break;
                            foreach (IMatchResult im1 in id1)
                            {
                                // These sequences are declared inside their enclosing loops, so
                                // each branch gets its own.
                                IEnumerable<IMatchResult> id2, id3;
                                ms = im1;
                                if (c.Aas.HasValue && AasPropMatcher.Specified)
                                    id2 = AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, ms, ctxt);
                                else if (!c.Aas.HasValue && !AasPropMatcher.Specified)
                                    id2 = MatchResult.SingleElementSequence(ms);
                                else
                                    yield break;
                                foreach (IMatchResult im2 in id2)
                                {
                                    ms = im2;
                                    if (c.Materialized.HasValue && MaterializedPropMatcher.Specified)
                                        id3 = MaterializedPropMatcher.Matcher.MultiMatchCompound(c.Materialized.Value, ms, ctxt);
                                    else if (!c.Materialized.HasValue && !MaterializedPropMatcher.Specified)
                                        id3 = MatchResult.SingleElementSequence(ms);
                                    else
                                        yield break;
                                    foreach (IMatchResult im3 in id3)
                                    {
                                        IEnumerable<IMatchResult> id4, id5;
                                        ms = im3;
                                        // Query is matched without a presence check, since it is
                                        // required.
                                        foreach (IMatchResult c2 in QueryPropMatcher.MultiMatchCompound(c.Query, ms, ctxt))
                                        {
                                            ms = c2;
                                            if (c.Search.HasValue && SearchPropMatcher.Specified)
                                                id4 = SearchPropMatcher.Matcher.MultiMatchCompound(c.Search.Value, ms, ctxt);
                                            else if (!c.Search.HasValue && !SearchPropMatcher.Specified)
                                                id4 = MatchResult.SingleElementSequence(ms);
                                            else
                                                yield break;
                                            foreach (IMatchResult im4 in id4)
                                            {
                                                ms = im4;
                                                // Cycle is the innermost level, so a state reaches
                                                // the yield only after all eight properties have
                                                // matched along this path.
                                                if (c.Cycle.HasValue && CyclePropMatcher.Specified)
                                                    id5 = CyclePropMatcher.Matcher.MultiMatchCompound(c.Cycle.Value, ms, ctxt);
                                                else if (!c.Cycle.HasValue && !CyclePropMatcher.Specified)
                                                    id5 = MatchResult.SingleElementSequence(ms);
                                                else
                                                    yield break;
                                                foreach (IMatchResult im5 in id5)
                                                {
                                                    ms = im5;
                                                    // The yielded state carries every binding
                                                    // accumulated from currBs down through Cycle.
                                                    yield return ms;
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
            /// Writes all eight properties joined by "&amp;", including the optional ones, whose
            /// OptionMatchers append their own text. The order is the same as in Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCommonTableExpression _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Recursive` :");
                RecursivePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.QueryName` :");
                QueryNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.WithColumnNameList` :");
                WithColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Materialized` :");
                MaterializedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Search` :");
                SearchPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Cycle` :");
                CyclePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class PgConfigurationParameterClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name uses a plain matcher, so it is always matched, while Assignment and FromCurrent
            /// are OptionMatchers that carry a Specified flag.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher AssignmentPropMatcher;
            private OptionMatcher FromCurrentPropMatcher;
            /// <summary>
            /// Stores the three sub-matchers without checks, keeping the constructor shape of the
            /// other matchers here.
            /// </summary>
            public PgConfigurationParameterClauseMatcher(IMatcher NamePropMatcher, OptionMatcher AssignmentPropMatcher, OptionMatcher FromCurrentPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.AssignmentPropMatcher = AssignmentPropMatcher;
                this.FromCurrentPropMatcher = FromCurrentPropMatcher;
            }
        }
    }
}
