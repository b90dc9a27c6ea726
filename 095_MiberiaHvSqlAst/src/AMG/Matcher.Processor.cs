/*
 * Tree-pattern matchers for AST node kinds, with one matcher class per node type. Each matcher
 * first checks the runtime type of the compound it is given. It then tests the node's properties
 * in a fixed order using the sub-matchers it holds: plain matchers for required properties, option
 * matchers whose Specified flag must agree with whether the property is present, and sequence
 * matchers for lists. Match returns one combined result and stops at the first failing property.
 * MultiMatchCompound threads a match state through nested enumerations so that every combination
 * of sub-matches is yielded lazily, and GenerateMatchinePattern writes the same property order
 * back out as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Hv.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class HvColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks ColumnName, Colon, ColumnType and ColumnOptions in that order, combining each
            /// success into Result. The first failure is returned as it is, so the caller sees the
            /// failing sub-result rather than the combined one. A compound of any other type fails
            /// at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvColumnDefinition)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvColumnDefinition)compound;
                    // Seed result that each property's successful result is combined into.
                    var Result = new MatchResult(true);
                    MatchResult = ColumnNamePropMatcher.MatchCompound(Cast.ColumnName);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    // Colon is optional on both sides. A present value is matched only when the
                    // option matcher is specified, and an absent value matches only when it is not
                    // specified. A present value with an unspecified matcher, or an absent value
                    // with a specified matcher, fails.
                    if (Cast.Colon.HasValue && ColonPropMatcher.Specified)
                        MatchResult = ColonPropMatcher.Matcher.MatchAtom(Cast.Colon.Value);
                    else if (!Cast.Colon.HasValue && !ColonPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    // Same presence rule as Colon, but ColumnType holds a compound, so
                    // MatchCompound is used instead of MatchAtom.
                    if (Cast.ColumnType.HasValue && ColumnTypePropMatcher.Specified)
                        MatchResult = ColumnTypePropMatcher.Matcher.MatchCompound(Cast.ColumnType.Value);
                    else if (!Cast.ColumnType.HasValue && !ColumnTypePropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    // ColumnOptions is a list, handed whole to the sequence matcher together with
                    // 0, and its result is folded in like the others.
                    MatchResult = ColumnOptionsPropMatcher.Match(0, Cast.ColumnOptions);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    // Reached only when all four properties succeeded in order.
                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// Backtracking form of Match. currBs is the incoming match state, and each nested
            /// foreach extends the state produced by the previous property, so one state is yielded
            /// per combination of sub-results. For example, two ColumnName results, one Colon, one
            /// ColumnType and two ColumnOptions results for each state give four yielded states.
            /// Nothing is yielded for another compound type, and sub-matchers run only as the
            /// caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // pss holds the state of the level currently being extended; each loop overwrites
                // it with its current sub-result before passing it deeper.
                var pss = currBs;
                if (compound is HvColumnDefinition)
                {
                    var Cast = (HvColumnDefinition)compound;
                    foreach (var ColumnNamePropMatchResult in ColumnNamePropMatcher.MultiMatchCompound(Cast.ColumnName, pss, ctxt))
                    {
                        pss = ColumnNamePropMatchResult;
                        IEnumerable<IMatchResult> ColonPropMatcherResult;
                        // A presence mismatch between Colon and its option matcher leaves the
                        // outer loop, so the enumeration ends with nothing further yielded. When
                        // both are absent, the current state is passed through as a one-element
                        // sequence, which keeps the nesting uniform.
                        if (Cast.Colon.HasValue && ColonPropMatcher.Specified)
                            ColonPropMatcherResult = ColonPropMatcher.Matcher.MultiMatchAtom(Cast.Colon.Value, pss, ctxt);
                        else if (!Cast.Colon.HasValue && !ColonPropMatcher.Specified)
                            ColonPropMatcherResult = MatchResult.SingleElementSequence(pss);
                        else
                            break;
                        foreach (var CPropMatchResult in ColonPropMatcherResult)
                        {
                            pss = CPropMatchResult;
                            IEnumerable<IMatchResult> ColumnTypePropMatcherResult;
                            // Same presence rule for ColumnType; here a mismatch ends the whole
                            // iterator with yield break.
                            if (Cast.ColumnType.HasValue && ColumnTypePropMatcher.Specified)
                                ColumnTypePropMatcherResult = ColumnTypePropMatcher.Matcher.MultiMatchCompound(Cast.ColumnType.Value, pss, ctxt);
                            else if (!Cast.ColumnType.HasValue && !ColumnTypePropMatcher.Specified)
                                ColumnTypePropMatcherResult = MatchResult.SingleElementSequence(pss);
                            else
                                yield break;
                            foreach (var CTPropMatchResult in ColumnTypePropMatcherResult)
                            {
                                pss = CTPropMatchResult;
                                foreach (var COPropMatchResult in ColumnOptionsPropMatcher.MultiMatch(0, Cast.ColumnOptions, pss, ctxt))
                                {
                                    pss = COPropMatchResult;
                                    // Each complete combination is yielded as the final state, so
                                    // a caller that stops enumerating skips the remaining
                                    // combinations.
                                    yield return pss;
                                }
                            }
                        }
                    }

                }
            }
            /// <summary>
            /// Writes the pattern text: the node type name bound to _, then one @`_.Property` :
            /// sub-pattern group per property, joined by &amp;, in the same order Match tests them.
            /// Each sub-matcher appends its own text in place, so the output nests. With
            /// sub-patterns A, B, C and D the result is (HvColumnDefinition _: ((@`_.ColumnName`
            /// :A)&amp;(@`_.Colon` :B)&amp;(@`_.ColumnType` :C)&amp;(@`_.ColumnOptions` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvColumnDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Colon` :");
                ColonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnType` :");
                ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnOptions` :");
                ColumnOptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened by ": (", then the outer group on the next
                // line.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for HvComment nodes, treated as having a single compound property, Literal.
        /// </summary>
        public class HvCommentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the Literal compound, fixed at construction.
            /// </summary>
            private IMatcher LiteralPropMatcher;
            public HvCommentMatcher(IMatcher LiteralPropMatcher)
            {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }
            /// <summary>
            /// A type check followed by one property check. The Literal sub-result is returned
            /// directly on failure and otherwise combined into the seed result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvComment)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvComment)compound;
                    var Result = new MatchResult(true);
                    MatchResult = LiteralPropMatcher.MatchCompound(Cast.Literal);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// Yields one state per result of the Literal matcher, each built on currBs. Nothing is
            /// yielded for other compound types or when the Literal matcher yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvComment)
                {
                    var Cast = (HvComment)compound;
                    foreach (var LiteralPropMatchResult in LiteralPropMatcher.MultiMatchCompound(Cast.Literal, pss, ctxt))
                    {
                        pss = LiteralPropMatchResult;
                        yield return pss;
                    }
                }
            }
            /// <summary>
            /// With a Literal sub-pattern P, this writes (HvComment _: ((@`_.Literal` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvComment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches HvDistributeBy nodes by their Columns list of SqlOrderByValue elements, using a
        /// sequence matcher.
        /// </summary>
        public class HvDistributeByMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole Columns list, rather than to single elements.
            /// </summary>
            private ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher;
            public HvDistributeByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvDistributeBy)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvDistributeBy)compound;
                    var Result = new MatchResult(true);
                    // The whole Columns list goes to the sequence matcher with 0 as its first
                    // argument; how the elements are consumed is up to that matcher.
                    MatchResult = ColumnsPropMatcher.Match(0, Cast.Columns);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// Passes currBs into the sequence matcher and yields each state it produces, one by
            /// one, without further checks.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvDistributeBy)
                {
                    var Cast = (HvDistributeBy)compound;
                    foreach (var ColumnsPropMatchResult in ColumnsPropMatcher.MultiMatch(0, Cast.Columns, pss, ctxt))
                    {
                        pss = ColumnsPropMatchResult;
                        yield return pss;
                    }
                }
            }
            /// <summary>
            /// For a sequence pattern S this writes (HvDistributeBy _: ((@`_.Columns` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvDistributeBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same shape as the DistributeBy matcher, but over the ArgumentList sequence of
        /// SqlArgumentBase elements.
        /// </summary>
        public class HvExecuteBodyArgumentListMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher for the whole argument list.
            /// </summary>
            private ISeqMatcher<SqlArgumentBase> ArgumentListPropMatcher;
            public HvExecuteBodyArgumentListMatcher(ISeqMatcher<SqlArgumentBase> ArgumentListPropMatcher)
            {
                this.ArgumentListPropMatcher = ArgumentListPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvExecuteBodyArgumentList)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvExecuteBodyArgumentList)compound;
                    var Result = new MatchResult(true);
                    // A failing sequence result is returned unchanged; a success is combined into
                    // the seed result.
                    MatchResult = ArgumentListPropMatcher.Match(0, Cast.ArgumentList);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// One yielded state per result of the argument-list sequence matcher, each extending
            /// currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvExecuteBodyArgumentList)
                {
                    var Cast = (HvExecuteBodyArgumentList)compound;
                    foreach (var ArgumentListPropMatchResult in ArgumentListPropMatcher.MultiMatch(0, Cast.ArgumentList, pss, ctxt))
                    {
                        pss = ArgumentListPropMatchResult;
                        yield return pss;
                    }
                }
            }
            /// <summary>
            /// For a sequence pattern S this writes (HvExecuteBodyArgumentList _:
            /// ((@`_.ArgumentList` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvExecuteBodyArgumentList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArgumentList` :");
                ArgumentListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for a node kind with no properties to test. The constructor takes no
        /// sub-matchers, and the type check alone decides the outcome.
        /// </summary>
        public class HvInAndOutParameterModeMatcher : BaseTypeMatcher
        {
            public HvInAndOutParameterModeMatcher()
            {
            }
            /// <summary>
            /// Any HvInAndOutParameterMode instance matches with a fresh successful result, and any
            /// other type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvInAndOutParameterMode)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvInAndOutParameterMode)compound;
                    var Result = new MatchResult(true);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// For a matching type, yields the incoming state exactly once, since there are no
            /// properties to bind; otherwise yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvInAndOutParameterMode)
                {
                    var Cast = (HvInAndOutParameterMode)compound;
                    yield return pss;
                }
                else yield break;
            }
            /// <summary>
            /// The pattern text is just (HvInAndOutParameterMode _) because there is no property
            /// group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvInAndOutParameterMode _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches HvLateralView nodes on three properties in order: the required compound Expr,
        /// the optional compound TableAlias, and the Columns sequence of SqlAsClause.
        /// </summary>
        public class HvLateralViewMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            /// <summary>
            /// Option matcher whose Specified flag must agree with whether the node has a
            /// TableAlias.
            /// </summary>
            private OptionMatcher TableAliasPropMatcher;
            private ISeqMatcher<SqlAsClause> ColumnsPropMatcher;
            public HvLateralViewMatcher(IMatcher ExprPropMatcher, OptionMatcher TableAliasPropMatcher, ISeqMatcher<SqlAsClause> ColumnsPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.TableAliasPropMatcher = TableAliasPropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            /// <summary>
            /// Tests Expr first, then TableAlias under the presence rule (a value only with a
            /// specified option matcher, absence only with an unspecified one), then Columns. The
            /// first failing sub-result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvLateralView)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvLateralView)compound;
                    var Result = new MatchResult(true);
                    MatchResult = ExprPropMatcher.MatchCompound(Cast.Expr);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    if (Cast.TableAlias.HasValue && TableAliasPropMatcher.Specified)
                        MatchResult = TableAliasPropMatcher.Matcher.MatchCompound(Cast.TableAlias.Value);
                    else if (!Cast.TableAlias.HasValue && !TableAliasPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    MatchResult = ColumnsPropMatcher.Match(0, Cast.Columns);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// Three nested levels: each Expr state, then its TableAlias states, then each Columns
            /// state. A TableAlias presence mismatch leaves the outer loop, so nothing is yielded.
            /// For example, with one Expr state, TableAlias absent and unspecified, and three
            /// Columns states, three states are yielded, all built on the single Expr state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvLateralView)
                {
                    var Cast = (HvLateralView)compound;
                    foreach (var ExprPropMatchResult in ExprPropMatcher.MultiMatchCompound(Cast.Expr, pss, ctxt))
                    {
                        pss = ExprPropMatchResult;
                        IEnumerable<IMatchResult> TableAliasPropMatcherResult;
                        if (Cast.TableAlias.HasValue && TableAliasPropMatcher.Specified)
                            TableAliasPropMatcherResult = TableAliasPropMatcher.Matcher.MultiMatchCompound(Cast.TableAlias.Value, pss, ctxt);
                        else if (!Cast.TableAlias.HasValue && !TableAliasPropMatcher.Specified)
                            TableAliasPropMatcherResult = MatchResult.SingleElementSequence(pss);
                        else
                            break;
                        // When TableAlias is absent on both sides, this loop runs once with the
                        // Expr state unchanged.
                        foreach (var TPropMatchResult in TableAliasPropMatcherResult)
                        {
                            pss = TPropMatchResult;
                            foreach (var ColumnsPropMatchResult in ColumnsPropMatcher.MultiMatch(0, Cast.Columns, pss, ctxt))
                            {
                                pss = ColumnsPropMatchResult;
                                yield return pss;
                            }
                        }
                    }

                }
            }
            /// <summary>
            /// With sub-patterns E, T and C this writes (HvLateralView _: ((@`_.Expr`
            /// :E)&amp;(@`_.TableAlias` :T)&amp;(@`_.Columns` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvLateralView _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableAlias` :");
                TableAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches HvLeftSemiOrAntiJoin nodes on an optional Left and a required SemiAnti. Both are
        /// atoms, so the atom forms of the sub-matcher calls are used rather than the compound
        /// forms.
        /// </summary>
        public class HvLeftSemiOrAntiJoinMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for Left; its Specified flag must agree with Cast.Left.HasValue.
            /// </summary>
            private OptionMatcher LeftPropMatcher;
            /// <summary>
            /// Required matcher for the SemiAnti atom.
            /// </summary>
            private IMatcher SemiAntiPropMatcher;
            public HvLeftSemiOrAntiJoinMatcher(OptionMatcher LeftPropMatcher, IMatcher SemiAntiPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                this.SemiAntiPropMatcher = SemiAntiPropMatcher;
            }
            /// <summary>
            /// Left is checked first under the option presence rule, before SemiAnti. A node with
            /// Left set, checked against an unspecified Left matcher, fails without SemiAnti being
            /// looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvLeftSemiOrAntiJoin)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvLeftSemiOrAntiJoin)compound;
                    var Result = new MatchResult(true);
                    if (Cast.Left.HasValue && LeftPropMatcher.Specified)
                        MatchResult = LeftPropMatcher.Matcher.MatchAtom(Cast.Left.Value);
                    else if (!Cast.Left.HasValue && !LeftPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    MatchResult = SemiAntiPropMatcher.MatchAtom(Cast.SemiAnti);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
            /// <summary>
            /// The Left presence check happens before any loop, so a mismatch ends the iterator
            /// immediately. Otherwise, each Left state is extended by every SemiAnti state; when
            /// Left is absent on both sides, the Left sequence holds just currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var pss = currBs;
                if (compound is HvLeftSemiOrAntiJoin)
                {
                    var Cast = (HvLeftSemiOrAntiJoin)compound;
                    IEnumerable<IMatchResult> LeftPropMatcherResult;
                    if (Cast.Left.HasValue && LeftPropMatcher.Specified)
                        LeftPropMatcherResult = LeftPropMatcher.Matcher.MultiMatchAtom(Cast.Left.Value, pss, ctxt);
                    else if (!Cast.Left.HasValue && !LeftPropMatcher.Specified)
                        LeftPropMatcherResult = MatchResult.SingleElementSequence(pss);
                    else
                        yield break;
                    foreach (var LPropMatchResult in LeftPropMatcherResult)
                    {
                        pss = LPropMatchResult;
                        foreach (var SemiAntiPropMatchResult in SemiAntiPropMatcher.MultiMatchAtom(Cast.SemiAnti, pss, ctxt))
                        {
                            pss = SemiAntiPropMatchResult;
                            yield return pss;
                        }
                    }
                }
            }
            /// <summary>
            /// With sub-patterns L and S this writes (HvLeftSemiOrAntiJoin _: ((@`_.Left`
            /// :L)&amp;(@`_.SemiAnti` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("HvLeftSemiOrAntiJoin _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Left` :");
                LeftPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SemiAnti` :");
                SemiAntiPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class HvLocalVariableDeclareMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the required VariablesNames compound, which is always tested first.
            /// </summary>
            private IMatcher VariablesNamesPropMatcher;
            /// <summary>
            /// The four option matchers below each carry a Specified flag that must agree with
            /// whether the node has that property.
            /// </summary>
            private OptionMatcher ConstantPropMatcher;
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher NotNullPropMatcher;
            private OptionMatcher AssignExpressionPropMatcher;
            /// <summary>
            /// Takes the five sub-matchers in the same order Match tests them.
            /// </summary>
            public HvLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher ConstantPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AssignExpressionPropMatcher)
            {
                this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
                this.ConstantPropMatcher = ConstantPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.NotNullPropMatcher = NotNullPropMatcher;
                this.AssignExpressionPropMatcher = AssignExpressionPropMatcher;
            }
            /// <summary>
            /// Tests VariablesNames, then Constant, DataType, NotNull and AssignExpression, each
            /// optional one under the presence rule. For example, a node with no DataType, checked
            /// against a specified DataType option, fails at that step, and the later two
            /// properties are not tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is HvLocalVariableDeclare)
                {
                    IMatchResult MatchResult;
                    var Cast = (HvLocalVariableDeclare)compound;
                    var Result = new MatchResult(true);
                    MatchResult = VariablesNamesPropMatcher.MatchCompound(Cast.VariablesNames);
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    // Constant is matched with MatchAtom because its value is an atom, unlike the
                    // three optional compound properties after it.
                    if (Cast.Constant.HasValue && ConstantPropMatcher.Specified)
                        MatchResult = ConstantPropMatcher.Matcher.MatchAtom(Cast.Constant.Value);
                    else if (!Cast.Constant.HasValue && !ConstantPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    if (Cast.DataType.HasValue && DataTypePropMatcher.Specified)
                        MatchResult = DataTypePropMatcher.Matcher.MatchCompound(Cast.DataType.Value);
                    else if (!Cast.DataType.HasValue && !DataTypePropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    if (Cast.NotNull.HasValue && NotNullPropMatcher.Specified)
                        MatchResult = NotNullPropMatcher.Matcher.MatchCompound(Cast.NotNull.Value);
                    else if (!Cast.NotNull.HasValue && !NotNullPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);
                    // Last optional step; reaching the return below means all five properties
                    // matched and their results were combined in order.
                    if (Cast.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                        MatchResult = AssignExpressionPropMatcher.Matcher.MatchCompound(Cast.AssignExpression.Value);
                    else if (!Cast.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                        MatchResult = new MatchResult(true);
                    else
                        MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    if (!MatchResult.Success)
                        return MatchResult;
                    Result = Result.Combine(MatchResult);

                    return Result;

                }
                else return MatchResult.Fail;
            }
        }
    }
}
