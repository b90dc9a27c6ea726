/*
 * Matchers for SQL syntax-tree nodes: parameter declarations and modes, parameter style clauses
 * and keywords, parenthesized clause sequences and name lists, period specifications, and
 * aggregate expressions with aliases. Each matcher first tests the runtime type of the compound it
 * receives and fails for any other type. It then passes each property of the node, in a fixed
 * order, to a sub-matcher supplied through its constructor. Match returns one combined result and
 * stops at the first failing property. MultiMatchCompound lazily yields every result reached by
 * threading the incoming result through the property matchers in turn, and GenerateMatchinePattern
 * writes the matching textual pattern into a StringBuilder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlParameterDeclarationValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the three property sub-patterns joined by '&amp;' in the order ParameterMode,
            /// Name, ColumnType, each in its own parentheses behind an @`_.Prop` label. With
            /// sub-patterns A, B and C the output is (SqlParameterDeclarationValue _:
            /// ((@`_.ParameterMode` :A)&amp;(@`_.Name` :B)&amp;(@`_.ColumnType` :C))). Every
            /// sub-matcher appends into the same builder, so the Append calls must stay in this
            /// order for the parentheses to balance.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                // The '_' written after the type name is the same '_' that begins each property
                // label below.
                builder.Append("SqlParameterDeclarationValue _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParameterMode` :");
                ParameterModePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumnType` :");
                ColumnTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first of these two closers ends the property group opened by ': (', and the
                // second ends the outer group opened by the first Append.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlInParameterMode by type alone; the node has no properties to check, so the
        /// constructor takes no sub-matchers.
        /// </summary>
        public class SqlInParameterModeMatcher : BaseTypeMatcher
        {
            public SqlInParameterModeMatcher()
            {
            }
            /// <summary>
            /// Returns a new MatchResult(true) for any SqlInParameterMode, subclasses included
            /// because the test uses 'is', and returns the shared MatchResult.Fail for every other
            /// compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlInParameterMode)
                {
                    SqlInParameterMode target = (SqlInParameterMode)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// When the type matches, yields the incoming currBs unchanged exactly once, because no
            /// property can add to it. Otherwise it yields nothing. On this path an empty sequence
            /// is how failure is reported.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlInParameterMode)
                {
                    SqlInParameterMode target = (SqlInParameterMode)compound;
                    yield return lastBs;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }

            /// <summary>
            /// Writes only the type header with its placeholder, (SqlInParameterMode _), with no
            /// property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInParameterMode _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same type-only scheme as SqlInParameterModeMatcher, applied to SqlOutParameterMode.
        /// </summary>
        public class SqlOutParameterModeMatcher : BaseTypeMatcher
        {
            public SqlOutParameterModeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlOutParameterMode)
                {
                    SqlOutParameterMode target = (SqlOutParameterMode)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once for a SqlOutParameterMode and yields nothing for any other
            /// compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlOutParameterMode)
                {
                    SqlOutParameterMode target = (SqlOutParameterMode)compound;
                    yield return lastBs;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlOutParameterMode _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same type-only scheme as SqlInParameterModeMatcher, applied to SqlInOutParameterMode.
        /// </summary>
        public class SqlInOutParameterModeMatcher : BaseTypeMatcher
        {
            public SqlInOutParameterModeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlInOutParameterMode)
                {
                    SqlInOutParameterMode target = (SqlInOutParameterMode)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once for a SqlInOutParameterMode and yields nothing for any other
            /// compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlInOutParameterMode)
                {
                    SqlInOutParameterMode target = (SqlInOutParameterMode)compound;
                    yield return lastBs;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlInOutParameterMode _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlParameterStyleClause by type, then matches its StyleKeyword child as a
        /// compound through the injected matcher.
        /// </summary>
        public class SqlParameterStyleClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher for the StyleKeyword property. It is set once in the constructor and
            /// used by Match, MultiMatchCompound and pattern generation alike.
            /// </summary>
            IMatcher StyleKeywordPropMatcher;
            public SqlParameterStyleClauseMatcher(IMatcher StyleKeywordPropMatcher)
            {
                this.StyleKeywordPropMatcher = StyleKeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlParameterStyleClause)
                {
                    SqlParameterStyleClause target = (SqlParameterStyleClause)compound;
                    // Starts from success and folds in the child's result. A failing child result
                    // is returned as it is, so the caller sees the child's own failure rather than
                    // MatchResult.Fail.
                    var result = new MatchResult(true);
                    IMatchResult nextResult = StyleKeywordPropMatcher.MatchCompound(target.StyleKeyword);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes on each result the child matcher yields when started from lastBs. If the type
            /// differs, or the child yields nothing, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlParameterStyleClause)
                {
                    SqlParameterStyleClause target = (SqlParameterStyleClause)compound;
                    foreach (var newBs1 in StyleKeywordPropMatcher.MultiMatchCompound(target.StyleKeyword, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (SqlParameterStyleClause _: ((@`_.StyleKeyword`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlParameterStyleClause _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StyleKeyword` :");
                StyleKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same layout as SqlParameterStyleClauseMatcher, but StyleKeyword is checked through the
        /// atom entry points of the sub-matcher (MatchAtom and MultiMatchAtom) instead of the
        /// compound ones.
        /// </summary>
        public class SqlParameterStyleKeywordMatcher : BaseTypeMatcher
        {
            IMatcher StyleKeywordPropMatcher;
            public SqlParameterStyleKeywordMatcher(IMatcher StyleKeywordPropMatcher)
            {
                this.StyleKeywordPropMatcher = StyleKeywordPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlParameterStyleKeyword)
                {
                    SqlParameterStyleKeyword target = (SqlParameterStyleKeyword)compound;
                    var result = new MatchResult(true);
                    // The atom path is used here; a matcher that only handles compounds would not
                    // fit this property.
                    IMatchResult nextResult = StyleKeywordPropMatcher.MatchAtom(target.StyleKeyword);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlParameterStyleKeyword)
                {
                    SqlParameterStyleKeyword target = (SqlParameterStyleKeyword)compound;
                    // Every atom-level result is yielded in turn, starting from the incoming
                    // lastBs.
                    foreach (var newBs1 in StyleKeywordPropMatcher.MultiMatchAtom(target.StyleKeyword, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern P this writes (SqlParameterStyleKeyword _: ((@`_.StyleKeyword`
            /// :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlParameterStyleKeyword _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StyleKeyword` :");
                StyleKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches the Clauses list of a SqlParenthesizedClauseSequence with a sequence matcher
        /// over SqlClause elements, not a single-node matcher.
        /// </summary>
        public class SqlParenthesizedClauseSequenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher applied to the whole Clauses list. Its own pattern is spliced into
            /// this type's pattern.
            /// </summary>
            ISeqMatcher<SqlClause> ClausesPropMatcher;
            public SqlParenthesizedClauseSequenceMatcher(ISeqMatcher<SqlClause> ClausesPropMatcher)
            {
                this.ClausesPropMatcher = ClausesPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlParenthesizedClauseSequence)
                {
                    SqlParenthesizedClauseSequence target = (SqlParenthesizedClauseSequence)compound;
                    var result = new MatchResult(true);
                    // Passes 0 together with the Clauses list. MultiMatch below also receives 0,
                    // so both paths hand the list to the sequence matcher the same way.
                    IMatchResult nextResult = ClausesPropMatcher.Match(0, target.Clauses);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlParenthesizedClauseSequence)
                {
                    SqlParenthesizedClauseSequence target = (SqlParenthesizedClauseSequence)compound;
                    // The sequence matcher may yield more than one result for the same list, and
                    // each is passed on unchanged.
                    foreach (var newBs1 in ClausesPropMatcher.MultiMatch(0, target.Clauses, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            /// <summary>
            /// For a sequence pattern S this writes (SqlParenthesizedClauseSequence _:
            /// ((@`_.Clauses` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlParenthesizedClauseSequence _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Clauses` :");
                ClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlParenthesizedNameList by type, then matches its NameList child as a single
        /// compound.
        /// </summary>
        public class SqlParenthesizedNameListMatcher : BaseTypeMatcher
        {
            IMatcher NameListPropMatcher;
            public SqlParenthesizedNameListMatcher(IMatcher NameListPropMatcher)
            {
                this.NameListPropMatcher = NameListPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlParenthesizedNameList)
                {
                    SqlParenthesizedNameList target = (SqlParenthesizedNameList)compound;
                    var result = new MatchResult(true);
                    // NameList goes through MatchCompound as one node; it is not passed to a
                    // sequence matcher as Clauses is above.
                    IMatchResult nextResult = NameListPropMatcher.MatchCompound(target.NameList);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlParenthesizedNameList)
                {
                    SqlParenthesizedNameList target = (SqlParenthesizedNameList)compound;
                    // Each result from the NameList matcher, starting at lastBs, is yielded as is.
                    foreach (var newBs1 in NameListPropMatcher.MultiMatchCompound(target.NameList, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            /// <summary>
            /// For a child pattern N this writes (SqlParenthesizedNameList _: ((@`_.NameList`
            /// :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlParenthesizedNameList _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameList` :");
                NameListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlPeriodAsteriskedIdentifier by type, then matches its AsteriskedIdenfitier
        /// child as a compound.
        /// </summary>
        public class SqlPeriodAsteriskedIdentifierMatcher : BaseTypeMatcher
        {
            IMatcher AsteriskedIdenfitierPropMatcher;
            public SqlPeriodAsteriskedIdentifierMatcher(IMatcher AsteriskedIdenfitierPropMatcher)
            {
                this.AsteriskedIdenfitierPropMatcher = AsteriskedIdenfitierPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlPeriodAsteriskedIdentifier)
                {
                    SqlPeriodAsteriskedIdentifier target = (SqlPeriodAsteriskedIdentifier)compound;
                    var result = new MatchResult(true);
                    // A failing child result is returned directly, and a success is combined into
                    // the running result.
                    IMatchResult nextResult = AsteriskedIdenfitierPropMatcher.MatchCompound(target.AsteriskedIdenfitier);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlPeriodAsteriskedIdentifier)
                {
                    SqlPeriodAsteriskedIdentifier target = (SqlPeriodAsteriskedIdentifier)compound;
                    foreach (var newBs1 in AsteriskedIdenfitierPropMatcher.MultiMatchCompound(target.AsteriskedIdenfitier, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            /// <summary>
            /// The label written here uses the same property name that Match reads,
            /// AsteriskedIdenfitier.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlPeriodAsteriskedIdentifier _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AsteriskedIdenfitier` :");
                AsteriskedIdenfitierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches SqlPeriodSystemTime by type alone, with no sub-matchers, like the parameter mode
        /// matchers.
        /// </summary>
        public class SqlPeriodSystemTimeMatcher : BaseTypeMatcher
        {
            public SqlPeriodSystemTimeMatcher()
            {
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlPeriodSystemTime)
                {
                    SqlPeriodSystemTime target = (SqlPeriodSystemTime)compound;
                    return new MatchResult(true);
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields currBs once for a SqlPeriodSystemTime and nothing for any other compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlPeriodSystemTime)
                {
                    SqlPeriodSystemTime target = (SqlPeriodSystemTime)compound;
                    yield return lastBs;
                    yield break;
                }
                else
                {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlPeriodSystemTime _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlPeriodIdentifier by type, then matches its Ident child as a compound.
        /// </summary>
        public class SqlPeriodIdentifierMatcher : BaseTypeMatcher
        {
            IMatcher IdentPropMatcher;
            public SqlPeriodIdentifierMatcher(IMatcher IdentPropMatcher)
            {
                this.IdentPropMatcher = IdentPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlPeriodIdentifier)
                {
                    SqlPeriodIdentifier target = (SqlPeriodIdentifier)compound;
                    var result = new MatchResult(true);
                    IMatchResult nextResult = IdentPropMatcher.MatchCompound(target.Ident);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlPeriodIdentifier)
                {
                    SqlPeriodIdentifier target = (SqlPeriodIdentifier)compound;
                    // Every result of the Ident matcher started from lastBs is yielded; an empty
                    // child sequence leaves this one empty too.
                    foreach (var newBs1 in IdentPropMatcher.MultiMatchCompound(target.Ident, lastBs, ctxt))
                    {
                        lastBs = newBs1;
                        yield return lastBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlPeriodIdentifier _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Ident` :");
                IdentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a SqlAggregateExpressionAs in two steps. Function is a two-way choice value
        /// checked through a ChoiceMatcher, and the optional Aas alias is checked through an
        /// OptionMatcher.
        /// </summary>
        public class SqlAggregateExpressionAsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the Kind this matcher expects and one Matcher, which is applied to whichever
            /// value that Kind selects.
            /// </summary>
            ChoiceMatcher FunctionPropMatcher;
            /// <summary>
            /// Specified says whether the pattern expects an alias; its Matcher is used only when
            /// both the pattern and the node have one.
            /// </summary>
            OptionMatcher AasPropMatcher;
            public SqlAggregateExpressionAsMatcher(ChoiceMatcher FunctionPropMatcher, OptionMatcher AasPropMatcher)
            {
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlAggregateExpressionAs)
                {
                    SqlAggregateExpressionAs target = (SqlAggregateExpressionAs)compound;
                    var result = new MatchResult(true);
                    IMatchResult nextResult;
                    // The node's Kind must equal the choice matcher's Kind before any value is
                    // examined. For example, a node of Kind 2 against a matcher of Kind 1 fails
                    // without calling the sub-matcher.
                    if (target.Function.Kind == FunctionPropMatcher.Kind)
                    {
                        // Kind 1 selects Value1 and Kind 2 selects Value2, and both go through
                        // MatchCompound. Any other Kind fails even when the two Kinds agree.
                        if ((int)target.Function.Kind == 1)
                        {
                            IMatcher matcher = FunctionPropMatcher.Matcher;
                            nextResult = matcher.MatchCompound(target.Function.Value1);
                        }
                        else if ((int)target.Function.Kind == 2)
                        {
                            IMatcher matcher = FunctionPropMatcher.Matcher;
                            nextResult = matcher.MatchCompound(target.Function.Value2);
                        }
                        else
                        {
                            nextResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        nextResult = MatchResult.Fail;
                    }
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    // Presence rule for the alias. If both sides have one, the alias matcher runs
                    // on Aas.Value. If neither has one, the step succeeds with nothing to add. If
                    // only one side has one, it fails.
                    if (target.Aas.HasValue && AasPropMatcher.Specified)
                    {
                        nextResult = AasPropMatcher.Matcher.MatchCompound(target.Aas.Value);
                    }
                    else
                    {
                        if (!target.Aas.HasValue && !AasPropMatcher.Specified)
                        {
                            nextResult = new MatchResult(true);
                        }
                        else
                        {
                            nextResult = MatchResult.Fail;
                        }
                    }
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Uses nested loops. For each result of the Function step, the alias step runs
            /// starting from that result, and each alias result is yielded. The output is therefore
            /// every Function result extended by every alias result that follows from it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult lastBs = currBs;
                if (compound is SqlAggregateExpressionAs)
                {
                    SqlAggregateExpressionAs target = (SqlAggregateExpressionAs)compound;
                    // A Kind mismatch yields nothing, as in Match.
                    if (target.Function.Kind == FunctionPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> toIterate1;
                        if ((int)target.Function.Kind == 1)
                        {
                            toIterate1 = FunctionPropMatcher.Matcher.MultiMatchCompound(target.Function.Value1, lastBs, ctxt);
                        }
                        else
                        {
                            // Any Kind other than 1 or 2 ends the sequence before anything is
                            // yielded.
                            if ((int)target.Function.Kind != 2)
                            {
                                yield break;
                            }
                            toIterate1 = FunctionPropMatcher.Matcher.MultiMatchCompound(target.Function.Value2, lastBs, ctxt);
                        }
                        foreach (var newBs1 in toIterate1)
                        {
                            IEnumerable<IMatchResult> toIterate2;
                            lastBs = newBs1;
                            if (target.Aas.HasValue && AasPropMatcher.Specified)
                            {
                                toIterate2 = AasPropMatcher.Matcher.MultiMatchCompound(target.Aas.Value, lastBs, ctxt);
                            }
                            else
                            {
                                if (!target.Aas.HasValue && !AasPropMatcher.Specified)
                                {
                                    // When neither side has an alias, the Function result passes
                                    // on unchanged as a one-element sequence.
                                    toIterate2 = MatchResult.SingleElementSequence(lastBs);
                                }
                                else
                                {
                                    // When only one side has an alias, leaving the loop ends the
                                    // sequence. The presence test does not depend on the Function
                                    // result, so it fails on the first pass and nothing is yielded
                                    // at all.
                                    break;
                                }
                            }
                            foreach (var newBs2 in toIterate2)
                            {
                                lastBs = newBs2;
                                yield return lastBs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With sub-patterns F for the choice and A for the option, this writes
            /// (SqlAggregateExpressionAs _: ((@`_.Function` :F)&amp;(@`_.Aas` :A))). The option
            /// matcher writes its own text whether or not an alias is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SqlAggregateExpressionAs _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Function` :");
                FunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aas` :");
                AasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SqlAliasedAggregateFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the three properties of SqlAliasedAggregateFunction, applied in the
            /// order name, target, alias.
            /// </summary>
            IMatcher AggrFunctionNamePropMatcher;
            /// <summary>
            /// Choice over the aggregate target: Kind 1 carries an atom in Value1 and Kind 2 a
            /// compound in Value2.
            /// </summary>
            ChoiceMatcher AggrFunctionTargetPropMatcher;
            IMatcher AsAggrAliasPropMatcher;
            public SqlAliasedAggregateFunctionMatcher(IMatcher AggrFunctionNamePropMatcher, ChoiceMatcher AggrFunctionTargetPropMatcher, IMatcher AsAggrAliasPropMatcher)
            {
                this.AggrFunctionNamePropMatcher = AggrFunctionNamePropMatcher;
                this.AggrFunctionTargetPropMatcher = AggrFunctionTargetPropMatcher;
                this.AsAggrAliasPropMatcher = AsAggrAliasPropMatcher;
            }
            /// <summary>
            /// Checks AggrFunctionName, then AggrFunctionTarget, then AsAggrAlias. Each success is
            /// combined into the result and the first failure is returned as it is, so later
            /// properties are not examined once one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlAliasedAggregateFunction)
                {
                    SqlAliasedAggregateFunction target = (SqlAliasedAggregateFunction)compound;
                    var result = new MatchResult(true);
                    IMatchResult nextResult = AggrFunctionNamePropMatcher.MatchCompound(target.AggrFunctionName);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    // Same Kind agreement rule as in SqlAggregateExpressionAsMatcher, except that
                    // Value1 goes through MatchAtom here rather than MatchCompound.
                    if (target.AggrFunctionTarget.Kind == AggrFunctionTargetPropMatcher.Kind)
                    {
                        if ((int)target.AggrFunctionTarget.Kind == 1)
                        {
                            IMatcher matcher = AggrFunctionTargetPropMatcher.Matcher;
                            nextResult = matcher.MatchAtom(target.AggrFunctionTarget.Value1);
                        }
                        else if ((int)target.AggrFunctionTarget.Kind == 2)
                        {
                            IMatcher matcher = AggrFunctionTargetPropMatcher.Matcher;
                            nextResult = matcher.MatchCompound(target.AggrFunctionTarget.Value2);
                        }
                        else
                        {
                            // Kinds other than 1 and 2 fail even when the node and the matcher
                            // agree.
                            nextResult = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        nextResult = MatchResult.Fail;
                    }
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    // The alias is matched as a compound with no presence check first, unlike the
                    // optional Aas handled above.
                    nextResult = AsAggrAliasPropMatcher.MatchCompound(target.AsAggrAlias);
                    if (!nextResult.Success)
                    {
                        return nextResult;
                    }
                    result = result.Combine(nextResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        }
    }
}
