/*
 * Matches SQL syntax-tree nodes against structural patterns and writes those patterns back out as
 * text, with one nested matcher class per node type: three row-value special cases, the four set
 * operators, the limit clause and the nested query. Each class keeps one sub-matcher per node
 * property, given to it through its constructor, and visits the properties in the same fixed order
 * in every method. Match gives a single result: it tests the node's type, then each property in
 * turn, stops at the first failing property and otherwise folds each sub-result into one with
 * Combine. MultiMatchCompound instead yields every way the node can match, feeding each result for
 * one property into the matcher of the next property, while GenerateMatchinePattern writes the
 * same structure as nested parenthesized text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        ///     Represents a <see cref="SqlRowValueExpressionSpecialCase"/> matcher.
        /// </summary>
        public partial class SqlRowValueExpressionSpecialCaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Succeeds only when compound is a SqlRowValueExpressionSpecialCase and its
            /// RowValueSpecialCase value passes RowValueSpecialCasePropMatcher. A failing
            /// sub-result is returned unchanged, so the caller gets the sub-matcher's own failure
            /// object rather than a fresh Fail.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                // The type test seeds result with a success for the Combine call below to build
                // on; for any other type this line and the else branch both leave result as Fail.
                result = (compound is SqlRowValueExpressionSpecialCase) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlRowValueExpressionSpecialCase typed)
                {
                    IMatchResult auxResult;

                    auxResult = RowValueSpecialCasePropMatcher.MatchCompound(typed.RowValueSpecialCase);
                    // Returning early here skips the Combine, so a failed property never merges
                    // into the success built so far.
                    if (!auxResult.Success)
                        return auxResult;
                    // The sub-result is folded into the running result, so whatever the
                    // sub-matcher collected reaches the caller with the type check's success.
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields one result for each way the RowValueSpecialCase value matches, each built
                // by the sub-matcher starting from currBs. A compound of another type yields
                // nothing, not even currBs, so a caller enumerating the sequence sees no match at
                // all.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlRowValueExpressionSpecialCase typed)
                {
                    // The sub-matcher gets the incoming result and the shared context, so anything
                    // bound earlier in the surrounding match is carried into this property's
                    // candidates.
                    foreach (var lastResult_local in RowValueSpecialCasePropMatcher.MultiMatchCompound(typed.RowValueSpecialCase, lastResult, ctxt))
                    {
                        // With only one property, each candidate from the sub-matcher is the
                        // finished result and is yielded at once; lastResult just records the most
                        // recent one.
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// Writes the pattern for this node type with its sub-matcher's pattern inside. If the
            /// sub-matcher writes P, the output is "(SqlRowValueExpressionSpecialCase _:
            /// ((@`_.RowValueSpecialCase` :P)))": the type name with _, a colon, then the property
            /// pattern in its own parentheses inside the group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlRowValueExpressionSpecialCase _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.RowValueSpecialCase` :");
                // The sub-matcher appends straight into the same builder, so the closing
                // parentheses written after this call are what close its property group and the
                // node group.
                this.RowValueSpecialCasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlRowValuePredicandSpecialCase"/> matcher.
        /// </summary>
        public class SqlRowValuePredicandSpecialCaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the RowValueSpecialCase property; set once by the constructor and
            /// read by all three methods.
            /// </summary>
            private IMatcher RowValueSpecialCasePropMatcher;

            public SqlRowValuePredicandSpecialCaseMatcher(IMatcher RowValueSpecialCasePropMatcher)
            {
                this.RowValueSpecialCasePropMatcher = RowValueSpecialCasePropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlRowValuePredicandSpecialCase whose RowValueSpecialCase value
            /// passes the sub-matcher; a failing sub-result is returned as is instead of a new
            /// Fail.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlRowValuePredicandSpecialCase) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlRowValuePredicandSpecialCase typed)
                {
                    IMatchResult auxResult;

                    // Reached only once the type test has passed, so typed is never null here.
                    auxResult = RowValueSpecialCasePropMatcher.MatchCompound(typed.RowValueSpecialCase);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each result the sub-matcher produces for RowValueSpecialCase starting
                // from currBs; for any other node type the sequence is empty.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlRowValuePredicandSpecialCase typed)
                {
                    foreach (var lastResult_local in RowValueSpecialCasePropMatcher.MultiMatchCompound(typed.RowValueSpecialCase, lastResult, ctxt))
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern P the output is "(SqlRowValuePredicandSpecialCase _:
            /// ((@`_.RowValueSpecialCase` :P)))"; the sub-matcher writes P into the same builder
            /// between the property's parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlRowValuePredicandSpecialCase _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.RowValueSpecialCase` :");
                this.RowValueSpecialCasePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlRowValueSpecialCase"/> matcher.
        /// </summary>
        public class SqlRowValueSpecialCaseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the NonParenthesizedValueExpressionPrimary property, the only
            /// property this matcher checks.
            /// </summary>
            private IMatcher NonParenthesizedValueExpressionPrimaryPropMatcher;

            public SqlRowValueSpecialCaseMatcher(IMatcher NonParenthesizedValueExpressionPrimaryPropMatcher)
            {
                this.NonParenthesizedValueExpressionPrimaryPropMatcher = NonParenthesizedValueExpressionPrimaryPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlRowValueSpecialCase whose
            /// NonParenthesizedValueExpressionPrimary value passes the sub-matcher; on a failed
            /// property the sub-matcher's own result is returned.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlRowValueSpecialCase) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlRowValueSpecialCase typed)
                {
                    IMatchResult auxResult;

                    // The property value is handed to the sub-matcher as is; this method adds no
                    // check of its own on it.
                    auxResult = NonParenthesizedValueExpressionPrimaryPropMatcher.MatchCompound(typed.NonParenthesizedValueExpressionPrimary);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each match of NonParenthesizedValueExpressionPrimary starting from
                // currBs; a node of another type produces an empty sequence.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlRowValueSpecialCase typed)
                {
                    foreach (var lastResult_local in NonParenthesizedValueExpressionPrimaryPropMatcher.MultiMatchCompound(typed.NonParenthesizedValueExpressionPrimary, lastResult, ctxt))
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// With sub-pattern P the output is "(SqlRowValueSpecialCase _:
            /// ((@`_.NonParenthesizedValueExpressionPrimary` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlRowValueSpecialCase _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.NonParenthesizedValueExpressionPrimary` :");
                this.NonParenthesizedValueExpressionPrimaryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlExcept"/> matcher.
        /// </summary>
        public class SqlExceptMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the Quantifier property: Specified says whether the pattern
            /// expects a quantifier, and Matcher tests its value when one is present.
            /// </summary>
            private OptionMatcher QuantifierPropMatcher;

            public SqlExceptMatcher(OptionMatcher QuantifierPropMatcher)
            {
                this.QuantifierPropMatcher = QuantifierPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlExcept whose optional Quantifier agrees with
            /// QuantifierPropMatcher, as decided by the three-way check below.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlExcept) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlExcept typed)
                {
                    IMatchResult auxResult;

                    // Three cases: a quantifier that is present and expected is passed to the
                    // inner Matcher; one that is absent and not expected succeeds without any
                    // sub-matcher call; any other pairing fails. For example, a node with no
                    // quantifier against a matcher whose Specified is true gets Fail here.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      auxResult = QuantifierPropMatcher.Matcher.MatchCompound(typed.Quantifier.Value);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    // A failure from any of the three branches ends the match here, before
                    // Combine.
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields every way the Quantifier matches, starting from currBs; a node of another
                // type yields nothing.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlExcept typed)
                {
                    IEnumerable<IMatchResult> choicesEnum;
                    // Same three cases as in Match: a present and expected quantifier gives the
                    // inner Matcher's candidates, absent and not expected turns lastResult into
                    // the only choice, and a mismatch ends the sequence with nothing yielded.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      choicesEnum = QuantifierPropMatcher.Matcher.MultiMatchCompound(typed.Quantifier.Value, lastResult, ctxt);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      choicesEnum = MatchResult.SingleElementSequence(lastResult);
                    else
                      yield break;
                    // Each choice is already a finished result, since Quantifier is the only
                    // property, so each one is yielded as it arrives.
                    foreach (var lastResult_local in choicesEnum)
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlExcept _: ((@`_.Quantifier` :Q)))", where Q is the text the option
            /// wrapper writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlExcept _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.Quantifier` :");
                // Called on the OptionMatcher itself rather than on its inner Matcher, unlike
                // Match and MultiMatchCompound, so the wrapper writes this part whether or not a
                // quantifier is expected.
                this.QuantifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlIntersect"/> matcher.
        /// </summary>
        public class SqlIntersectMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the Quantifier property of SqlIntersect; Specified tells whether
            /// a quantifier is expected.
            /// </summary>
            private OptionMatcher QuantifierPropMatcher;

            public SqlIntersectMatcher(OptionMatcher QuantifierPropMatcher)
            {
                this.QuantifierPropMatcher = QuantifierPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlIntersect whose Quantifier presence agrees with
            /// QuantifierPropMatcher.Specified and, when both are present, whose value passes the
            /// inner Matcher.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlIntersect) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlIntersect typed)
                {
                    IMatchResult auxResult;

                    // Present and expected: match the value; absent and not expected: succeed;
                    // anything else: Fail.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      auxResult = QuantifierPropMatcher.Matcher.MatchCompound(typed.Quantifier.Value);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each Quantifier match starting from currBs, nothing for a node of another
                // type, and nothing when presence and Specified disagree.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlIntersect typed)
                {
                    IEnumerable<IMatchResult> choicesEnum;
                    // When no quantifier is expected and none is present, lastResult is the only
                    // choice, so exactly one result is yielded: the incoming one.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      choicesEnum = QuantifierPropMatcher.Matcher.MultiMatchCompound(typed.Quantifier.Value, lastResult, ctxt);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      choicesEnum = MatchResult.SingleElementSequence(lastResult);
                    else
                      yield break;
                    foreach (var lastResult_local in choicesEnum)
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlIntersect _: ((@`_.Quantifier` :Q)))", with Q supplied by the option
            /// wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlIntersect _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.Quantifier` :");
                this.QuantifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlMinusSet"/> matcher.
        /// </summary>
        public class SqlMinusSetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the Quantifier property of SqlMinusSet.
            /// </summary>
            private OptionMatcher QuantifierPropMatcher;

            public SqlMinusSetMatcher(OptionMatcher QuantifierPropMatcher)
            {
                this.QuantifierPropMatcher = QuantifierPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlMinusSet whose optional Quantifier agrees with the option
            /// wrapper in both presence and, when present, value.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlMinusSet) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlMinusSet typed)
                {
                    IMatchResult auxResult;

                    // The value is read through Quantifier.Value only after HasValue is checked,
                    // so an absent quantifier is never read.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      auxResult = QuantifierPropMatcher.Matcher.MatchCompound(typed.Quantifier.Value);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each Quantifier match from currBs; the sequence is empty for another node
                // type or for a presence mismatch.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlMinusSet typed)
                {
                    IEnumerable<IMatchResult> choicesEnum;
                    // A mismatch ends the iterator with yield break before any result is produced.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      choicesEnum = QuantifierPropMatcher.Matcher.MultiMatchCompound(typed.Quantifier.Value, lastResult, ctxt);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      choicesEnum = MatchResult.SingleElementSequence(lastResult);
                    else
                      yield break;
                    foreach (var lastResult_local in choicesEnum)
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlMinusSet _: ((@`_.Quantifier` :Q)))", with Q from the option wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlMinusSet _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.Quantifier` :");
                this.QuantifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlUnion"/> matcher.
        /// </summary>
        public class SqlUnionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the Quantifier property of SqlUnion.
            /// </summary>
            private OptionMatcher QuantifierPropMatcher;

            public SqlUnionMatcher(OptionMatcher QuantifierPropMatcher)
            {
                this.QuantifierPropMatcher = QuantifierPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlUnion whose Quantifier agrees with QuantifierPropMatcher; a
            /// failed quantifier check is returned as is.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlUnion) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlUnion typed)
                {
                    IMatchResult auxResult;

                    // Present and expected goes to the inner Matcher; both absent succeeds; a
                    // present value with nothing expected, or an expected value that is missing,
                    // fails.
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      auxResult = QuantifierPropMatcher.Matcher.MatchCompound(typed.Quantifier.Value);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each Quantifier match from currBs; another node type or a presence
                // mismatch yields nothing.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlUnion typed)
                {
                    IEnumerable<IMatchResult> choicesEnum;
                    if (typed.Quantifier.HasValue && this.QuantifierPropMatcher.Specified)
                      choicesEnum = QuantifierPropMatcher.Matcher.MultiMatchCompound(typed.Quantifier.Value, lastResult, ctxt);
                    else if (!typed.Quantifier.HasValue && !this.QuantifierPropMatcher.Specified)
                      choicesEnum = MatchResult.SingleElementSequence(lastResult);
                    else
                      yield break;
                    // Each choice is yielded straight away, since no other property follows
                    // Quantifier.
                    foreach (var lastResult_local in choicesEnum)
                    {
                        lastResult = lastResult_local;
                        yield return lastResult;
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlUnion _: ((@`_.Quantifier` :Q)))", with Q from the option wrapper.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlUnion _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.Quantifier` :");
                this.QuantifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlLimitClause"/> matcher.
        /// </summary>
        public class SqlLimitClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option wrapper for the optional OffsetWithin property; Specified says whether the
            /// pattern expects one.
            /// </summary>
            private OptionMatcher OffsetWithinPropMatcher;
            /// <summary>
            /// Sub-matcher for LimitValue, which is matched on every node of this type, with no
            /// presence check.
            /// </summary>
            private IMatcher LimitValuePropMatcher;

            public SqlLimitClauseMatcher(OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher)
            {
                this.OffsetWithinPropMatcher = OffsetWithinPropMatcher;
                this.LimitValuePropMatcher = LimitValuePropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlLimitClause whose OffsetWithin passes the three-way option
            /// check and whose LimitValue passes its sub-matcher, tested in that order.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlLimitClause) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlLimitClause typed)
                {
                    IMatchResult auxResult;

                    // OffsetWithin is checked first; a present and expected value is matched, both
                    // absent succeeds, and any other pairing fails.
                    if (typed.OffsetWithin.HasValue && this.OffsetWithinPropMatcher.Specified)
                      auxResult = OffsetWithinPropMatcher.Matcher.MatchCompound(typed.OffsetWithin.Value);
                    else if (!typed.OffsetWithin.HasValue && !this.OffsetWithinPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);

                    // Reached only when OffsetWithin succeeded, so LimitValue's matcher is never
                    // called for a clause that already failed on its offset.
                    auxResult = LimitValuePropMatcher.MatchCompound(typed.LimitValue);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields every pairing of an OffsetWithin choice with a LimitValue match built on
                // top of it, depth first. If OffsetWithin gives 2 choices and LimitValue gives 3
                // for each, six results come out: the three for the first choice, then the three
                // for the second.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlLimitClause typed)
                {
                    IEnumerable<IMatchResult> choicesEnum;
                    // A presence mismatch on OffsetWithin ends the sequence before LimitValue is
                    // tried.
                    if (typed.OffsetWithin.HasValue && this.OffsetWithinPropMatcher.Specified)
                      choicesEnum = OffsetWithinPropMatcher.Matcher.MultiMatchCompound(typed.OffsetWithin.Value, lastResult, ctxt);
                    else if (!typed.OffsetWithin.HasValue && !this.OffsetWithinPropMatcher.Specified)
                      choicesEnum = MatchResult.SingleElementSequence(lastResult);
                    else
                      yield break;
                    foreach (var lastResult_local in choicesEnum)
                    {
                        lastResult = lastResult_local;
                        // The LimitValue matcher starts from the current OffsetWithin result, read
                        // when the call is made. Reassigning lastResult inside the inner loop does
                        // not change that running enumeration, and the next outer pass sets
                        // lastResult to the next offset choice.
                        foreach (var lastResult_local1 in LimitValuePropMatcher.MultiMatchCompound(typed.LimitValue, lastResult, ctxt))
                        {
                            // Only results that have passed both properties reach the caller;
                            // offset choices on their own are never yielded.
                            lastResult = lastResult_local1;
                            yield return lastResult;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SqlLimitClause _: ((@`_.OffsetWithin` :A)&amp;(@`_.LimitValue` :B)))",
            /// where A comes from the option wrapper and B from the LimitValue sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append( "SqlLimitClause _");
                builder.Append( ": (");


                builder.Append("(");
                builder.Append( "@`_.OffsetWithin` :");
                this.OffsetWithinPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // The ampersand sits between the two property groups, in the same order as Match
                // and MultiMatchCompound visit them.
                builder.Append( "&");

                builder.Append("(");
                builder.Append( "@`_.LimitValue` :");
                this.LimitValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }


        /// <summary>
        ///     Represents a <see cref="SqlNestedQuery"/> matcher.
        /// </summary>
        public partial class SqlNestedQueryMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for Select, the one property that every nested query is matched on.
            /// </summary>
            private IMatcher SelectPropMatcher;
            /// <summary>
            /// Option wrapper for OrderBy; Specified says whether the pattern expects an ORDER BY
            /// part.
            /// </summary>
            private OptionMatcher OrderByPropMatcher;
            /// <summary>
            /// Option wrapper for ResultOffset, using the same presence rule as OrderBy.
            /// </summary>
            private OptionMatcher ResultOffsetPropMatcher;
            /// <summary>
            /// Option wrapper for FetchFirstClause, using the same presence rule.
            /// </summary>
            private OptionMatcher FetchFirstClausePropMatcher;

            /// <summary>
            /// The arguments are taken in the order the match methods test the properties: Select,
            /// OrderBy, ResultOffset, FetchFirstClause.
            /// </summary>
            public SqlNestedQueryMatcher(IMatcher SelectPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
            {
                this.SelectPropMatcher = SelectPropMatcher;
                this.OrderByPropMatcher = OrderByPropMatcher;
                this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
                this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
            }

            /// <summary>
            /// Succeeds only for a SqlNestedQuery that passes Select and then each of the three
            /// optional parts in order. Each check runs only after the ones before it have passed,
            /// and the first failure is returned as is.
            /// </summary>
            public override IMatchResult Match( ICompound compound)
            {
                IMatchResult result;
                result = (compound is SqlNestedQuery) ? new MatchResult(true) : MatchResult.Fail;
                if (compound is SqlNestedQuery typed)
                {
                    IMatchResult auxResult;

                    auxResult = SelectPropMatcher.MatchCompound(typed.Select);
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);

                    // Both present: match the value; both absent: succeed; presence mismatch:
                    // Fail. The same rule is repeated for ResultOffset and FetchFirstClause below.
                    if (typed.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
                      auxResult = OrderByPropMatcher.Matcher.MatchCompound(typed.OrderBy.Value);
                    else if (!typed.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    // result gathers one Combine per property, so a successful match holds the
                    // type check and all four property results.
                    result = result.Combine(auxResult);

                    if (typed.ResultOffset.HasValue && this.ResultOffsetPropMatcher.Specified)
                      auxResult = ResultOffsetPropMatcher.Matcher.MatchCompound(typed.ResultOffset.Value);
                    else if (!typed.ResultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);

                    if (typed.FetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified)
                      auxResult = FetchFirstClausePropMatcher.Matcher.MatchCompound(typed.FetchFirstClause.Value);
                    else if (!typed.FetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified)
                      auxResult = new MatchResult(true);
                    else
                      auxResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!auxResult.Success)
                        return auxResult;
                    result = result.Combine(auxResult);
                }
                else
                {
                    result =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

            //MultiMatch
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Yields each complete match as four nested loops, Select, then OrderBy,
                // ResultOffset and FetchFirstClause, each level starting from the result of the
                // level above. With 2 Select matches and one choice at each optional level, two
                // results are yielded; a node of another type yields none.
                Zenletia.Common.Tools.Matching.IMatchResult lastResult = currBs;
                if (compound is SqlNestedQuery typed)
                {
                    foreach (var lastResult_local in SelectPropMatcher.MultiMatchCompound(typed.Select, lastResult, ctxt))
                    {
                        lastResult = lastResult_local;
                        IEnumerable<IMatchResult> choicesEnum1;
                        // The optional checks depend only on the node and the wrappers, not on
                        // lastResult, so a mismatch shows up on the first Select result, before
                        // anything has been yielded.
                        if (typed.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
                          choicesEnum1 = OrderByPropMatcher.Matcher.MultiMatchCompound(typed.OrderBy.Value, lastResult, ctxt);
                        else if (!typed.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
                          choicesEnum1 = MatchResult.SingleElementSequence(lastResult);
                        else
                          break;
                        foreach (var lastResult_local1 in choicesEnum1)
                        {
                            // lastResult now holds a result that has passed Select and OrderBy,
                            // and it seeds the ResultOffset level.
                            lastResult = lastResult_local1;
                            IEnumerable<IMatchResult> choicesEnum2;
                            if (typed.ResultOffset.HasValue && this.ResultOffsetPropMatcher.Specified)
                              choicesEnum2 = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(typed.ResultOffset.Value, lastResult, ctxt);
                            else if (!typed.ResultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified)
                              choicesEnum2 = MatchResult.SingleElementSequence(lastResult);
                            else
                              yield break;
                            foreach (var lastResult_local2 in choicesEnum2)
                            {
                                // lastResult now carries matches for three properties into the
                                // FetchFirstClause level.
                                lastResult = lastResult_local2;
                                IEnumerable<IMatchResult> choicesEnum3;
                                if (typed.FetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified)
                                  choicesEnum3 = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(typed.FetchFirstClause.Value, lastResult, ctxt);
                                else if (!typed.FetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified)
                                  choicesEnum3 = MatchResult.SingleElementSequence(lastResult);
                                else
                                  yield break;
                                foreach (var lastResult_local3 in choicesEnum3)
                                {
                                    // Only a result that has passed all four properties is
                                    // yielded; intermediate results from the outer levels never
                                    // reach the caller.
                                    lastResult = lastResult_local3;
                                    yield return lastResult;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
