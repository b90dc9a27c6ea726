/*
 * Matchers for several Teradata SQL syntax-tree node types, where each matcher tests whether a
 * node is of its type and whether its properties satisfy the sub-matchers it was built with. Each
 * matcher has up to three entry points. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound is a lazy iterator: it threads a running result through
 * the property matchers in a fixed order and yields every combination that succeeds.
 * GenerateMatchinePattern writes a textual pattern whose property order is the same order that
 * Match and MultiMatchCompound use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
                public partial class TdCharacterStringLiteralMatcher : BaseTypeMatcher
                {
                        /// <summary>
                        /// Checks CharacterSet first and then Literal, and stops at the first one
                        /// that fails. On success the return value is a success seed combined with
                        /// each property's result in that order.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            // The "as" test also rejects a null compound, because null as any type
                            // is null, so a null or foreign node gives MatchResult.Fail rather
                            // than an exception.
                            if ((compound as TdCharacterStringLiteral) != null)
                            {

                                TdCharacterStringLiteral matchingValue = (TdCharacterStringLiteral)compound;


                                // Success seed that each property result is folded into with
                                // Combine; if every check passes, the returned value is this seed
                                // combined with each property's result.
                                result = new MatchResult(true);
                                IMatchResult matchResult;
                                // Optional-property rule: a present value is matched only when the
                                // sub-matcher is Specified, and an absent value matches only when
                                // it is not Specified. For example, a literal with a character set
                                // against an unspecified CharacterSet matcher falls to the Fail
                                // branch.
                                if ((matchingValue.CharacterSet.HasValue) && (CharacterSetPropMatcher.Specified))
                                {
                                    matchResult = CharacterSetPropMatcher.Matcher.MatchAtom(
                                       matchingValue.CharacterSet.Value);
                                }
                                else if (!(matchingValue.CharacterSet.HasValue) && (!CharacterSetPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                // Returns the failing property result itself rather than the seed,
                                // so the caller sees that result and the Literal matcher is never
                                // invoked.
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);


                                // Literal is not optional here, so it is always handed to
                                // LiteralPropMatcher through MatchAtom, with no presence check.
                                matchResult = LiteralPropMatcher.MatchAtom(
                                   matchingValue.Literal);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Lazy backtracking matcher: nothing runs until the sequence is
                        /// enumerated. It yields one result for each pair of a CharacterSet result
                        /// and a Literal result that extends it. A null or foreign node ends with
                        /// no results.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            // currBs is the result accumulated by enclosing matchers; each
                            // property matcher receives the latest value and may yield several
                            // extended versions of it.
                            IMatchResult result = currBs;
                            if ((compound as TdCharacterStringLiteral) != null)
                            {

                                TdCharacterStringLiteral matchingValue = (TdCharacterStringLiteral)compound;


                                IEnumerable<IMatchResult> mrs;
                                // Same presence-versus-Specified rule as in Match, but each branch
                                // produces a sequence of candidate results instead of a single
                                // result.
                                if ((matchingValue.CharacterSet.HasValue) && (CharacterSetPropMatcher.Specified))
                                {
                                    mrs = CharacterSetPropMatcher.Matcher.MultiMatchAtom(
                                        matchingValue.CharacterSet.Value,
                                         result, ctxt);
                                }
                                else if (!(matchingValue.CharacterSet.HasValue) && (!CharacterSetPropMatcher.Specified))
                                {
                                    // When both the value and the pattern are absent, the incoming
                                    // result passes through unchanged as the only candidate, so
                                    // Literal matching still runs once.
                                    mrs = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // A presence mismatch ends the iterator before anything is
                                    // yielded, which means no way to match exists.
                                    yield break;
                                }
                                // For each CharacterSet candidate, every Literal extension is
                                // tried. If CharacterSet yields 2 results and Literal yields 3 for
                                // each, up to 6 results are produced.
                                foreach (IMatchResult mr1 in mrs)
                                {
                                    // result is reassigned from the outer candidate before the
                                    // inner call, so each inner search starts from its own
                                    // CharacterSet outcome and not from a value left behind by a
                                    // previous inner iteration.
                                    result = mr1;
                                    foreach (IMatchResult mr2 in LiteralPropMatcher.MultiMatchAtom(
                                       matchingValue.Literal,
                                        result, ctxt))
                                    {
                                        result = mr2;
                                        yield return result;
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Writes "(TdCharacterStringLiteral _: ((@`_.CharacterSet`
                        /// :C)&amp;(@`_.Literal` :L)))", where C and L are the texts the two
                        /// sub-matchers append. Every opening parenthesis is closed in the final
                        /// two Appends.
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCharacterStringLiteral _");
                            builder.Append(": (");
                            builder.Append("(");
                            builder.Append("@`_.CharacterSet` " + ":");
                            CharacterSetPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.Literal` " + ":");
                            LiteralPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append(")");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Matches any TdCircumflexOperator node without looking at its contents, because
                /// it holds no property matchers.
                /// </summary>
                public class TdCircumflexOperatorMatcher : BaseTypeMatcher
                {
                        public TdCircumflexOperatorMatcher()
                        {
                        }

                        /// <summary>
                        /// Succeeds with a fresh MatchResult(true) for any TdCircumflexOperator and
                        /// fails for everything else, including null.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCircumflexOperator) != null)
                            {

                                TdCircumflexOperator matchingValue = (TdCircumflexOperator)compound;


                                result = new MatchResult(true);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Yields the incoming result unchanged exactly once for a
                        /// TdCircumflexOperator, and yields nothing otherwise. Nothing is added to
                        /// the result because no properties are checked.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCircumflexOperator) != null)
                            {

                                TdCircumflexOperator matchingValue = (TdCircumflexOperator)compound;



                                yield return result;
                            }
                        }

                        /// <summary>
                        /// Emits just "(TdCircumflexOperator _)", with no property section,
                        /// matching the fact that no properties are checked.
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCircumflexOperator _");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Type-only matcher for TdCM nodes; any TdCM matches and nothing inside it is
                /// inspected.
                /// </summary>
                public class TdCMMatcher : BaseTypeMatcher
                {
                        public TdCMMatcher()
                        {
                        }

                        /// <summary>
                        /// Success for any TdCM instance; a null or other node type fails.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCM) != null)
                            {

                                TdCM matchingValue = (TdCM)compound;


                                result = new MatchResult(true);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Passes currBs through once for a TdCM, and yields no results for any
                        /// other input.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCM) != null)
                            {

                                TdCM matchingValue = (TdCM)compound;



                                yield return result;
                            }
                        }

                        /// <summary>
                        /// Produces "(TdCM _)".
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCM _");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Matches a TdCollect node through seven property matchers, checked in the order
                /// Summary, Statistics, CollectUsing, CollectStat, CollectOnTemporary,
                /// CollectStat2, FromOption. Match, MultiMatchCompound and the generated pattern
                /// all keep that order.
                /// </summary>
                public class TdCollectMatcher : BaseTypeMatcher
                {
                        /// <summary>
                        /// The OptionMatcher fields (Summary, CollectUsing, FromOption) go with
                        /// nullable node properties and use the presence-versus-Specified rule. The
                        /// plain IMatcher fields are applied unconditionally, and the ISeqMatcher
                        /// fields match the two TdCollectExpr sequences.
                        /// </summary>
                        private OptionMatcher SummaryPropMatcher;
                        private IMatcher StatisticsPropMatcher;
                        private OptionMatcher CollectUsingPropMatcher;
                        private ISeqMatcher<TdCollectExpr> CollectStatPropMatcher;
                        private IMatcher CollectOnTemporaryPropMatcher;
                        private ISeqMatcher<TdCollectExpr> CollectStat2PropMatcher;
                        private OptionMatcher FromOptionPropMatcher;

                        /// <summary>
                        /// Only stores the seven sub-matchers; the matching methods call them
                        /// without null checks, so each sub-matcher must be non-null before
                        /// matching.
                        /// </summary>
                        public TdCollectMatcher(OptionMatcher SummaryPropMatcher, IMatcher StatisticsPropMatcher, OptionMatcher CollectUsingPropMatcher, ISeqMatcher<TdCollectExpr> CollectStatPropMatcher, IMatcher CollectOnTemporaryPropMatcher, ISeqMatcher<TdCollectExpr> CollectStat2PropMatcher, OptionMatcher FromOptionPropMatcher)
                        {
                            this.SummaryPropMatcher = SummaryPropMatcher;
                            this.StatisticsPropMatcher = StatisticsPropMatcher;
                            this.CollectUsingPropMatcher = CollectUsingPropMatcher;
                            this.CollectStatPropMatcher = CollectStatPropMatcher;
                            this.CollectOnTemporaryPropMatcher = CollectOnTemporaryPropMatcher;
                            this.CollectStat2PropMatcher = CollectStat2PropMatcher;
                            this.FromOptionPropMatcher = FromOptionPropMatcher;
                        }

                        /// <summary>
                        /// Runs the seven property checks in order, returns the first failing
                        /// result immediately, and otherwise returns the seed combined with all
                        /// seven results.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollect) != null)
                            {

                                TdCollect matchingValue = (TdCollect)compound;


                                result = new MatchResult(true);
                                IMatchResult matchResult;
                                // Summary is optional and its value goes through MatchAtom. A node
                                // without Summary matches only an unspecified Summary matcher, and
                                // the reverse also holds.
                                if ((matchingValue.Summary.HasValue) && (SummaryPropMatcher.Specified))
                                {
                                    matchResult = SummaryPropMatcher.Matcher.MatchAtom(
                                       matchingValue.Summary.Value);
                                }
                                else if (!(matchingValue.Summary.HasValue) && (!SummaryPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                // The Summary result is folded in only after it is known to
                                // succeed, so failing results are never combined into the seed.
                                result = result.Combine(matchResult);


                                // Statistics has no presence check and is always passed to
                                // StatisticsPropMatcher as a compound.
                                matchResult = StatisticsPropMatcher.MatchCompound(
                                   matchingValue.Statistics);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);

                                // CollectUsing follows the same optional rule as Summary, but its
                                // value is matched with MatchCompound rather than MatchAtom.
                                if ((matchingValue.CollectUsing.HasValue) && (CollectUsingPropMatcher.Specified))
                                {
                                    matchResult = CollectUsingPropMatcher.Matcher.MatchCompound(
                                       matchingValue.CollectUsing.Value);
                                }
                                else if (!(matchingValue.CollectUsing.HasValue) && (!CollectUsingPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);


                                // Sequence matching starts at index 0 of CollectStat; the
                                // ISeqMatcher decides how the elements are consumed.
                                matchResult = CollectStatPropMatcher.Match(0,
                                   matchingValue.CollectStat);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);


                                // CollectOnTemporary is matched unconditionally, like Statistics.
                                matchResult = CollectOnTemporaryPropMatcher.MatchCompound(
                                   matchingValue.CollectOnTemporary);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);


                                // CollectStat2 is matched from index 0 in the same way as
                                // CollectStat, but with its own sequence matcher.
                                matchResult = CollectStat2PropMatcher.Match(0,
                                   matchingValue.CollectStat2);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);

                                // FromOption is the last optional property; the same three
                                // branches decide between delegating, passing through, or failing.
                                if ((matchingValue.FromOption.HasValue) && (FromOptionPropMatcher.Specified))
                                {
                                    matchResult = FromOptionPropMatcher.Matcher.MatchCompound(
                                       matchingValue.FromOption.Value);
                                }
                                else if (!(matchingValue.FromOption.HasValue) && (!FromOptionPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                // Reaching this line means all seven checks succeeded, so the
                                // returned result carries every property's contribution in
                                // declaration order.
                                result = result.Combine(matchResult);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Seven nested generators explore every combination of property results in
                        /// the same order as Match. Each loop level starts from the result produced
                        /// by the level above, and only results that have passed all seven
                        /// properties are yielded.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCollect) != null)
                            {

                                TdCollect matchingValue = (TdCollect)compound;


                                IEnumerable<IMatchResult> mrs;
                                // The Summary candidates seed the outermost loop. A presence
                                // mismatch here ends the sequence before any work is done.
                                if ((matchingValue.Summary.HasValue) && (SummaryPropMatcher.Specified))
                                {
                                    mrs = SummaryPropMatcher.Matcher.MultiMatchAtom(
                                        matchingValue.Summary.Value,
                                         result, ctxt);
                                }
                                else if (!(matchingValue.Summary.HasValue) && (!SummaryPropMatcher.Specified))
                                {
                                    mrs = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                // result is overwritten at each level so that the next property
                                // matcher extends the current path rather than the original
                                // currBs.
                                foreach (IMatchResult mr0 in mrs)
                                {
                                    result = mr0;
                                    // For each Summary candidate, every Statistics result that
                                    // extends it is explored.
                                    foreach (IMatchResult mr1 in StatisticsPropMatcher.MultiMatchCompound(
                                       matchingValue.Statistics,
                                        result, ctxt))
                                    {
                                        result = mr1;
                                        IEnumerable<IMatchResult> mrs2;
                                        // The CollectUsing presence test depends only on the node
                                        // and the matcher, never on result, so it gives the same
                                        // outcome on every iteration.
                                        if ((matchingValue.CollectUsing.HasValue) && (CollectUsingPropMatcher.Specified))
                                        {
                                            mrs2 = CollectUsingPropMatcher.Matcher.MultiMatchCompound(
                                               matchingValue.CollectUsing.Value,
                                                result, ctxt);
                                        }
                                        else if (!(matchingValue.CollectUsing.HasValue) && (!CollectUsingPropMatcher.Specified))
                                        {
                                            mrs2 = MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            // yield break ends the whole iterator, not just this
                                            // loop. Because the condition is fixed for the node,
                                            // the first iteration that reaches this point is also
                                            // the first that could yield, so no partial results
                                            // have been produced.
                                            yield break;
                                        }
                                        foreach (IMatchResult mr3 in mrs2)
                                        {
                                            result = mr3;
                                            // CollectStat sequence alternatives starting at index
                                            // 0 branch from each CollectUsing candidate.
                                            foreach (IMatchResult mr4 in CollectStatPropMatcher.MultiMatch(0,
                                               matchingValue.CollectStat,
                                                result, ctxt))
                                            {
                                                result = mr4;
                                                // Each CollectStat path is extended by the
                                                // CollectOnTemporary matcher.
                                                foreach (IMatchResult mr5 in CollectOnTemporaryPropMatcher.MultiMatchCompound(
                                                   matchingValue.CollectOnTemporary,
                                                    result, ctxt))
                                                {
                                                    result = mr5;
                                                    // CollectStat2 is explored from index 0 for every
                                                    // path that has passed CollectOnTemporary.
                                                    foreach (IMatchResult mr6 in CollectStat2PropMatcher.MultiMatch(0,
                                                       matchingValue.CollectStat2,
                                                        result, ctxt))
                                                    {
                                                        result = mr6;
                                                        IEnumerable<IMatchResult> mrs7;
                                                        // FromOption uses the same three-way rule, applied
                                                        // to the result of the whole path so far.
                                                        if ((matchingValue.FromOption.HasValue) && (FromOptionPropMatcher.Specified))
                                                        {
                                                            mrs7 = FromOptionPropMatcher.Matcher.MultiMatchCompound(
                                                               matchingValue.FromOption.Value,
                                                                result, ctxt);
                                                        }
                                                        else if (!(matchingValue.FromOption.HasValue) && (!FromOptionPropMatcher.Specified))
                                                        {
                                                            mrs7 = MatchResult.SingleElementSequence(result);
                                                        }
                                                        else
                                                        {
                                                            // Like the CollectUsing case, this mismatch is fixed
                                                            // for the node, so ending the iterator here cannot
                                                            // cut off results that would otherwise succeed.
                                                            yield break;
                                                        }
                                                        foreach (IMatchResult mr8 in mrs7)
                                                        {
                                                            result = mr8;
                                                            // Each yielded value is one complete way of matching
                                                            // all seven properties. With 1, 2, 1, 3, 1, 1 and 1
                                                            // alternatives per level, 6 results come out.
                                                            yield return result;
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
                        /// Emits "(TdCollect _: ((@`_.Summary` :S)&amp;(@`_.Statistics`
                        /// :T)&amp;...&amp;(@`_.FromOption` :F)))". Seven parenthesised property
                        /// clauses are joined by "&amp;" in the same order that Match uses.
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCollect _");
                            builder.Append(": (");
                            builder.Append("(");
                            builder.Append("@`_.Summary` " + ":");
                            SummaryPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.Statistics` " + ":");
                            StatisticsPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.CollectUsing` " + ":");
                            CollectUsingPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.CollectStat` " + ":");
                            CollectStatPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.CollectOnTemporary` " + ":");
                            CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.CollectStat2` " + ":");
                            CollectStat2PropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.FromOption` " + ":");
                            FromOptionPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append(")");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Matches a TdCollectColumn by handing its ColumnOptions to a single required
                /// sub-matcher.
                /// </summary>
                public class TdCollectColumnMatcher : BaseTypeMatcher
                {
                        private IMatcher ColumnOptionsPropMatcher;

                        public TdCollectColumnMatcher(IMatcher ColumnOptionsPropMatcher)
                        {
                            this.ColumnOptionsPropMatcher = ColumnOptionsPropMatcher;
                        }

                        /// <summary>
                        /// The result is the seed combined with the ColumnOptions result, or the
                        /// ColumnOptions failure itself when that sub-matcher rejects the value.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollectColumn) != null)
                            {

                                TdCollectColumn matchingValue = (TdCollectColumn)compound;


                                result = new MatchResult(true);
                                IMatchResult matchResult;

                                // ColumnOptions is matched with no presence check, so any handling
                                // of an empty value falls to ColumnOptionsPropMatcher.
                                matchResult = ColumnOptionsPropMatcher.MatchCompound(
                                   matchingValue.ColumnOptions);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Yields exactly what ColumnOptionsPropMatcher yields when it starts from
                        /// currBs, one for one. A null or foreign node yields nothing.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCollectColumn) != null)
                            {

                                TdCollectColumn matchingValue = (TdCollectColumn)compound;



                                foreach (IMatchResult mr in ColumnOptionsPropMatcher.MultiMatchCompound(
                                   matchingValue.ColumnOptions,
                                    result, ctxt))
                                {
                                    result = mr;
                                    yield return result;
                                }
                            }
                        }

                        /// <summary>
                        /// For a sub-pattern P this writes "(TdCollectColumn _:
                        /// ((@`_.ColumnOptions` :P)))".
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCollectColumn _");
                            builder.Append(": (");
                            builder.Append("(");
                            builder.Append("@`_.ColumnOptions` " + ":");
                            ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append(")");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Matches TdCollectColumnAsStatistics nodes on an optional Aas value and a
                /// required StatiticsName compound, in that order.
                /// </summary>
                public class TdCollectColumnAsStatisticsMatcher : BaseTypeMatcher
                {
                        /// <summary>
                        /// Optional-property matcher for Aas; its Specified flag must agree with
                        /// whether the node has an Aas value.
                        /// </summary>
                        private OptionMatcher AasPropMatcher;

                        private IMatcher StatiticsNamePropMatcher;

                        public TdCollectColumnAsStatisticsMatcher(OptionMatcher AasPropMatcher, IMatcher StatiticsNamePropMatcher)
                        {
                            this.AasPropMatcher = AasPropMatcher;
                            this.StatiticsNamePropMatcher = StatiticsNamePropMatcher;
                        }

                        /// <summary>
                        /// Checks Aas under the presence rule and then StatiticsName, and returns
                        /// the first failure unchanged.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollectColumnAsStatistics) != null)
                            {

                                TdCollectColumnAsStatistics matchingValue = (TdCollectColumnAsStatistics)compound;


                                result = new MatchResult(true);
                                IMatchResult matchResult;
                                // If Aas is present and the matcher is Specified, the value goes
                                // through MatchAtom. If both are absent, the check succeeds
                                // without effect. Any other combination fails.
                                if ((matchingValue.Aas.HasValue) && (AasPropMatcher.Specified))
                                {
                                    matchResult = AasPropMatcher.Matcher.MatchAtom(
                                       matchingValue.Aas.Value);
                                }
                                else if (!(matchingValue.Aas.HasValue) && (!AasPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);


                                // StatiticsName is required and is always passed to its matcher as
                                // a compound.
                                matchResult = StatiticsNamePropMatcher.MatchCompound(
                                   matchingValue.StatiticsName);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Lazy enumeration of every StatiticsName result that extends an Aas
                        /// candidate. With 1 Aas candidate and 2 StatiticsName results, two results
                        /// are yielded.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCollectColumnAsStatistics) != null)
                            {

                                TdCollectColumnAsStatistics matchingValue = (TdCollectColumnAsStatistics)compound;


                                IEnumerable<IMatchResult> mrs;
                                if ((matchingValue.Aas.HasValue) && (AasPropMatcher.Specified))
                                {
                                    mrs = AasPropMatcher.Matcher.MultiMatchAtom(
                                        matchingValue.Aas.Value,
                                         result, ctxt);
                                }
                                else if (!(matchingValue.Aas.HasValue) && (!AasPropMatcher.Specified))
                                {
                                    // An absent Aas matched against an unspecified pattern
                                    // contributes currBs unchanged as the single candidate.
                                    mrs = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    // An Aas presence mismatch produces an empty sequence, which
                                    // means no match.
                                    yield break;
                                }
                                foreach (IMatchResult mr1 in mrs)
                                {
                                    result = mr1;
                                    foreach (IMatchResult mr2 in StatiticsNamePropMatcher.MultiMatchCompound(
                                       matchingValue.StatiticsName,
                                        result, ctxt))
                                    {
                                        result = mr2;
                                        yield return result;
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Writes "(TdCollectColumnAsStatistics _: ((@`_.Aas`
                        /// :A)&amp;(@`_.StatiticsName` :N)))".
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCollectColumnAsStatistics _");
                            builder.Append(": (");
                            builder.Append("(");
                            builder.Append("@`_.Aas` " + ":");
                            AasPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.StatiticsName` " + ":");
                            StatiticsNamePropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append(")");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Matches a TdCollectColumnMultipleData node on its SequenceData list and then on
                /// its optional AsStatistic.
                /// </summary>
                public class TdCollectColumnMultipleDataMatcher : BaseTypeMatcher
                {
                        /// <summary>
                        /// Sequence matcher over the node's TdCollectColumnSequenceData elements,
                        /// always started at index 0.
                        /// </summary>
                        private ISeqMatcher<TdCollectColumnSequenceData> SequenceDataPropMatcher;
                        /// <summary>
                        /// Optional-property matcher for AsStatistic, checked after SequenceData.
                        /// </summary>
                        private OptionMatcher AsStatisticPropMatcher;

                        public TdCollectColumnMultipleDataMatcher(ISeqMatcher<TdCollectColumnSequenceData> SequenceDataPropMatcher, OptionMatcher AsStatisticPropMatcher)
                        {
                            this.SequenceDataPropMatcher = SequenceDataPropMatcher;
                            this.AsStatisticPropMatcher = AsStatisticPropMatcher;
                        }

                        /// <summary>
                        /// SequenceData is checked first and AsStatistic second; the first failing
                        /// result is returned as is, otherwise both are combined into the seed.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollectColumnMultipleData) != null)
                            {

                                TdCollectColumnMultipleData matchingValue = (TdCollectColumnMultipleData)compound;


                                result = new MatchResult(true);
                                IMatchResult matchResult;

                                // Sequence matching starts at position 0 of SequenceData; the
                                // ISeqMatcher handles how many elements the pattern consumes.
                                matchResult = SequenceDataPropMatcher.Match(0,
                                   matchingValue.SequenceData);
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);

                                // AsStatistic is optional and, when present and Specified, is
                                // matched as a compound.
                                if ((matchingValue.AsStatistic.HasValue) && (AsStatisticPropMatcher.Specified))
                                {
                                    matchResult = AsStatisticPropMatcher.Matcher.MatchCompound(
                                       matchingValue.AsStatistic.Value);
                                }
                                else if (!(matchingValue.AsStatistic.HasValue) && (!AsStatisticPropMatcher.Specified))
                                {
                                    matchResult = new MatchResult(true);
                                }
                                else
                                {
                                    matchResult = MatchResult.Fail;
                                }

                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Unlike the other matchers, the sequence alternatives form the outer loop
                        /// and the optional check runs inside it, once for each sequence result.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCollectColumnMultipleData) != null)
                            {

                                TdCollectColumnMultipleData matchingValue = (TdCollectColumnMultipleData)compound;


                                // Each way SequenceDataPropMatcher can match the list from index 0
                                // becomes a starting point for the AsStatistic check.
                                foreach (IMatchResult mr0 in SequenceDataPropMatcher.MultiMatch(0,
                                   matchingValue.SequenceData,
                                    result, ctxt))
                                {
                                    result = mr0;
                                    IEnumerable<IMatchResult> mrs1;
                                    // The presence test depends only on the node and the matcher,
                                    // so it passes or fails the same way for every sequence
                                    // candidate.
                                    if ((matchingValue.AsStatistic.HasValue) && (AsStatisticPropMatcher.Specified))
                                    {
                                        mrs1 = AsStatisticPropMatcher.Matcher.MultiMatchCompound(
                                           matchingValue.AsStatistic.Value,
                                            result, ctxt);
                                    }
                                    else if (!(matchingValue.AsStatistic.HasValue) && (!AsStatisticPropMatcher.Specified))
                                    {
                                        mrs1 = MatchResult.SingleElementSequence(result);
                                    }
                                    else
                                    {
                                        // break leaves the outer foreach, and since no code
                                        // follows the loop, the iterator ends. This has the same
                                        // effect as the yield break used by the other matchers,
                                        // and no result has been yielded by then.
                                        break;
                                    }
                                    foreach (IMatchResult mr2 in mrs1)
                                    {
                                        result = mr2;
                                        // Each yielded result covers both SequenceData and
                                        // AsStatistic.
                                        yield return result;
                                    }
                                }
                            }
                        }

                        /// <summary>
                        /// Writes "(TdCollectColumnMultipleData _: ((@`_.SequenceData`
                        /// :Q)&amp;(@`_.AsStatistic` :S)))".
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCollectColumnMultipleData _");
                            builder.Append(": (");
                            builder.Append("(");
                            builder.Append("@`_.SequenceData` " + ":");
                            SequenceDataPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append("&");
                            builder.Append("(");
                            builder.Append("@`_.AsStatistic` " + ":");
                            AsStatisticPropMatcher.GenerateMatchinePattern(builder);
                            builder.Append(")");
                            builder.Append(")");
                            builder.Append(")");
                        }
                    }

                /// <summary>
                /// Type-only matcher: any TdCollectColumnPartition node matches, and it adds
                /// nothing to the result.
                /// </summary>
                public class TdCollectColumnPartitionMatcher : BaseTypeMatcher
                {
                        public TdCollectColumnPartitionMatcher()
                        {
                        }

                        /// <summary>
                        /// Returns a fresh success for any TdCollectColumnPartition and
                        /// MatchResult.Fail for any other input, including null.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollectColumnPartition) != null)
                            {

                                TdCollectColumnPartition matchingValue = (TdCollectColumnPartition)compound;


                                result = new MatchResult(true);
                            }
                            else
                            {
                                result = MatchResult.Fail;
                            }

                            return result;

                        }

                        /// <summary>
                        /// Yields currBs once, unchanged, for a TdCollectColumnPartition; otherwise
                        /// the sequence is empty.
                        /// </summary>
                        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                        {
                            IMatchResult result = currBs;
                            if ((compound as TdCollectColumnPartition) != null)
                            {

                                TdCollectColumnPartition matchingValue = (TdCollectColumnPartition)compound;



                                yield return result;
                            }
                        }

                        /// <summary>
                        /// Produces "(TdCollectColumnPartition _)".
                        /// </summary>
                        public override void GenerateMatchinePattern(StringBuilder builder)
                        {
                            builder.Append("(");
                            builder.Append("TdCollectColumnPartition _");
                            builder.Append(")");
                        }
                    }

                public partial class TdCollectColumnSequenceDataMatcher : BaseTypeMatcher
                {
                        /// <summary>
                        /// Choice matcher whose Kind selects one alternative of the node's
                        /// SequenceData; only the kinds 1 and 2 are handled below.
                        /// </summary>
                        private ChoiceMatcher SequenceDataPropMatcher;

                        /// <summary>
                        /// Stores the choice matcher; Match reads both its Kind and its Matcher.
                        /// </summary>
                        public TdCollectColumnSequenceDataMatcher(ChoiceMatcher SequenceDataPropMatcher)
                        {
                            this.SequenceDataPropMatcher = SequenceDataPropMatcher;
                        }

                        /// <summary>
                        /// Succeeds only when the node's SequenceData has the same Kind as the
                        /// choice matcher and that alternative's value passes the inner matcher.
                        /// </summary>
                        public override IMatchResult Match(ICompound compound)
                        {

                            IMatchResult result;

                            if ((compound as TdCollectColumnSequenceData) != null)
                            {

                                TdCollectColumnSequenceData matchingValue = (TdCollectColumnSequenceData)compound;


                                result = new MatchResult(true);
                                IMatchResult matchResult;
                                // Kinds are compared before any value is looked at. For example, a
                                // node of Kind 2 against a matcher of Kind 1 fails at once,
                                // whatever the values are.
                                if (matchingValue.SequenceData.Kind == SequenceDataPropMatcher.Kind)
                                {
                                    // Kind 1 takes Value1 and matches it as a compound.
                                    if (matchingValue.SequenceData.Kind == 1)
                                    {
                                        matchResult = SequenceDataPropMatcher.Matcher.MatchCompound(
                                           matchingValue.SequenceData.Value1);
                                    }
                                    else if (matchingValue.SequenceData.Kind == 2)
                                    {
                                        // Kind 2 takes Value2 and matches it through MatchAtom
                                        // instead.
                                        matchResult = SequenceDataPropMatcher.Matcher.MatchAtom(
                                           matchingValue.SequenceData.Value2);
                                    }
                                    else
                                    {
                                        // Agreeing kinds other than 1 or 2 still fail, because no
                                        // branch exists to read a value for them.
                                        matchResult = MatchResult.Fail;
                                    }
                                }
                                else
                                {
                                    // Failure for differing kinds; it goes through the same
                                    // early-return test below.
                                    matchResult = MatchResult.Fail;
                                }

                                // A failure is returned unchanged; only a success is combined into
                                // the seed.
                                if (!matchResult.Success)
                                {
                                    return matchResult;
                                }

                                result = result.Combine(matchResult);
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
