/*
 * Pattern matchers for several SQL syntax-tree node kinds: index creation, index elements and
 * table index definitions, and the cache, cycle and min/max value nodes. Each matcher first tests
 * a compound's runtime type and then tests its properties against child matchers in a fixed order.
 * Match gives one answer: it stops at the first failing property, or else folds every property's
 * result into a seed success result. MultiMatchCompound chains lazy enumerations instead. The
 * incoming result goes to the first property's matcher, each result it yields goes to the next,
 * and every complete chain is yielded, so one node can give several matches or none.
 * GenerateMatchinePattern writes a text pattern of the same shape, recursing into the child
 * matchers.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SqlCreateIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks Properties, IndexName, IndexDefinition and IndexOption in that order. The
            /// first failing result is returned as is, so the child matchers after it never run. A
            /// compound of any other type fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlCreateIndex)
                {
                    var castedElement = (SqlCreateIndex)compound;

                    // Seed result; each passing property's result is folded into it with Combine.
                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    // Rule for optional properties: a present value needs a specified matcher and
                    // is matched by it. An absent value needs an unspecified matcher and counts as
                    // success. Any mix fails, so a node with no Properties fails against a matcher
                    // that specifies them.
                    if (castedElement.Properties.HasValue && this.PropertiesPropMatcher.Specified)
                    {
                        result = this.PropertiesPropMatcher.Matcher.MatchCompound(castedElement.Properties.Value);
                    }
                    else if (!castedElement.Properties.HasValue && !PropertiesPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    // The child's failing result, not a fresh Fail, goes back to the caller.
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    // IndexName follows the same optional rule, checked on its own, so its
                    // presence must agree with its own matcher.
                    if (castedElement.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                    {
                        result = this.IndexNamePropMatcher.Matcher.MatchCompound(castedElement.IndexName.Value);
                    }
                    else if (!castedElement.IndexName.HasValue && !IndexNamePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    // IndexDefinition has no optional wrapper: its matcher is applied straight to
                    // the property.
                    result = IndexDefinitionPropMatcher.MatchCompound(castedElement.IndexDefinition);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    // IndexOption is matched as a sequence, starting at position 0 of its list.
                    result = IndexOptionPropMatcher.Match(0, castedElement.IndexOption);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                // Wrong node type: fail without running any child matcher.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every way the node can match, each one built on currBs. Each property
            /// matcher's results are fed one at a time into the next property's matcher, so the
            /// counts multiply. Two Properties results, each giving one IndexName result, three
            /// IndexDefinition results and one IndexOption result, yield 2×1×3×1 = 6 results.
            /// Nothing is yielded for another node type or for an optional mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlCreateIndex)
                {
                    var castedElement = (SqlCreateIndex)compound;
                    IEnumerable<IMatchResult> matchResultIterator;
                    if (castedElement.Properties.HasValue && this.PropertiesPropMatcher.Specified)
                    {
                        matchResultIterator = PropertiesPropMatcher.Matcher.MultiMatchCompound(castedElement.Properties.Value, res, ctxt);
                    }
                    else if (!castedElement.Properties.HasValue && !PropertiesPropMatcher.Specified)
                    {
                        // Both absent: the current result passes through unchanged as a
                        // one-element sequence, so the loop below still runs once.
                        matchResultIterator = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // An optional mismatch ends the enumeration with nothing yielded.
                        yield break;
                    }

                    // The foreach already holds its own enumerator, so reassigning
                    // matchResultIterator inside the loop for IndexName does not disturb this
                    // outer iteration.
                    foreach (var result in matchResultIterator)
                    {
                        // res carries the previous stage's result into the next matcher call. Each
                        // outer iteration sets it again, so the next alternative starts from that
                        // stage's own result, not from a deeper one.
                        res = result;
                        if (castedElement.IndexName.HasValue && this.IndexNamePropMatcher.Specified)
                        {
                            matchResultIterator = IndexNamePropMatcher.Matcher.MultiMatchCompound(castedElement.IndexName.Value, res, ctxt);
                        }
                        else if (!castedElement.IndexName.HasValue && !IndexNamePropMatcher.Specified)
                        {
                            matchResultIterator = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // This test does not depend on the current result, so a mismatch stops
                            // on the first pass, before anything is yielded.
                            yield break;
                        }

                        foreach (var prevResult in matchResultIterator)
                        {
                            res = prevResult;
                            // Each call receives res as it stands at that moment; later changes to
                            // res do not alter the arguments already passed.
                            foreach (var prevResult1 in IndexDefinitionPropMatcher.MultiMatchCompound(castedElement.IndexDefinition, res, ctxt))
                            {
                                res = prevResult1;
                                // Innermost stage: each IndexOption result is a complete match of
                                // the node and is yielded at once.
                                foreach (var prevResult2 in IndexOptionPropMatcher.MultiMatch(0, castedElement.IndexOption, res, ctxt))
                                {
                                    res = prevResult2;
                                    yield return res;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For child patterns A, B, C and D the text written is (SqlCreateIndex _:
            /// ((@`_.Properties` :A)&amp;(@`_.IndexName` :B)&amp;(@`_.IndexDefinition`
            /// :C)&amp;(@`_.IndexOption` :D))). The groups follow the same order as the checks in
            /// Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCreateIndex _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexName` :");
                IndexNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexDefinition` :");
                IndexDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexOption` :");
                IndexOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group and then the node's own parenthesis, matching the two
                // opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlIndexElement by its optional Value, then its OptionList.
        /// </summary>
        public class SqlIndexElementMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matcher for the optional Value; its Specified flag must agree with whether the node
            /// has a Value.
            /// </summary>
            private OptionMatcher ValuePropMatcher;

            /// <summary>
            /// Sequence matcher applied to the element's OptionList from position 0.
            /// </summary>
            private ISeqMatcher<ISqlIndexElementOption> OptionListPropMatcher;

            public SqlIndexElementMatcher(OptionMatcher ValuePropMatcher, ISeqMatcher<ISqlIndexElementOption> OptionListPropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
                this.OptionListPropMatcher = OptionListPropMatcher;
            }

            /// <summary>
            /// Value is checked first under the optional rule, then OptionList. The first failure
            /// is returned and the later check is skipped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlIndexElement)
                {
                    var castedElement = (SqlIndexElement)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    if (castedElement.Value.HasValue && this.ValuePropMatcher.Specified)
                    {
                        result = this.ValuePropMatcher.Matcher.MatchCompound(castedElement.Value.Value);
                    }
                    else if (!castedElement.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    result = OptionListPropMatcher.Match(0, castedElement.OptionList);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Each Value result, or currBs itself when Value is absent on both sides, goes into
            /// the OptionList sequence matcher. Every result that comes back is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlIndexElement)
                {
                    var castedElement = (SqlIndexElement)compound;
                    IEnumerable<IMatchResult> matchResultIterator;
                    if (castedElement.Value.HasValue && this.ValuePropMatcher.Specified)
                    {
                        matchResultIterator = ValuePropMatcher.Matcher.MultiMatchCompound(castedElement.Value.Value, res, ctxt);
                    }
                    else if (!castedElement.Value.HasValue && !ValuePropMatcher.Specified)
                    {
                        matchResultIterator = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // Value present on one side only: no results at all.
                        yield break;
                    }

                    foreach (var result in matchResultIterator)
                    {
                        res = result;
                        foreach (var prevResult in OptionListPropMatcher.MultiMatch(0, castedElement.OptionList, res, ctxt))
                        {
                            res = prevResult;
                            yield return res;
                        }
                    }
                }
            }

            /// <summary>
            /// For child patterns V and L the text written is (SqlIndexElement _: ((@`_.Value`
            /// :V)&amp;(@`_.OptionList` :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIndexElement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionList` :");
                OptionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches any SqlIndexOption node with no property checks; the type test is the whole
        /// match.
        /// </summary>
        public class SqlIndexOptionMatcher : BaseTypeMatcher
        {


            public SqlIndexOptionMatcher()
            {
            }

            /// <summary>
            /// Success is a fresh MatchResult(true) with nothing combined into it, so it adds
            /// nothing beyond the type test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlIndexOption)
                {
                    var castedElement = (SqlIndexOption)compound;

                    var success = new MatchResult(true);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming result once, unchanged, for a SqlIndexOption and nothing for any
            /// other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlIndexOption)
                {
                    var castedElement = (SqlIndexOption)compound;
                    yield return res;
                }
            }

            /// <summary>
            /// No property group is written, only (SqlIndexOption _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlIndexOption _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlTableIndexDefinition by TableName, optional Lpar, ElementList and optional
        /// Rpar, in that order.
        /// </summary>
        public class SqlTableIndexDefinitionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Matcher for TableName, used directly with no Specified check, so the property is
            /// always tested.
            /// </summary>
            private IMatcher TableNamePropMatcher;

            /// <summary>
            /// Lpar and Rpar are matched as atoms, through MatchAtom and MultiMatchAtom, rather
            /// than as compounds.
            /// </summary>
            private OptionMatcher LparPropMatcher;

            /// <summary>
            /// Sequence matcher over the index elements, applied from position 0.
            /// </summary>
            private ISeqMatcher<SqlIndexElement> ElementListPropMatcher;

            private OptionMatcher RparPropMatcher;

            public SqlTableIndexDefinitionMatcher(IMatcher TableNamePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlIndexElement> ElementListPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementListPropMatcher = ElementListPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// TableName is matched first without any condition. Lpar and Rpar are then each
            /// checked on their own under the optional rule, so each side's presence must agree
            /// with its own matcher. A node with Lpar but no Rpar matches only a matcher that
            /// specifies Lpar and not Rpar.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlTableIndexDefinition)
                {
                    var castedElement = (SqlTableIndexDefinition)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    result = this.TableNamePropMatcher.MatchCompound(castedElement.TableName);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    if (castedElement.Lpar.HasValue && this.LparPropMatcher.Specified)
                    {
                        result = this.LparPropMatcher.Matcher.MatchAtom(castedElement.Lpar.Value);
                    }
                    else if (!castedElement.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    result = ElementListPropMatcher.Match(0, castedElement.ElementList);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    if (castedElement.Rpar.HasValue && this.RparPropMatcher.Specified)
                    {
                        result = this.RparPropMatcher.Matcher.MatchAtom(castedElement.Rpar.Value);
                    }
                    else if (!castedElement.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Four nested stages: TableName results feed Lpar, each Lpar result feeds ElementList,
            /// and each ElementList result feeds Rpar, whose results are yielded. If any stage
            /// produces nothing for a given input, that branch simply yields no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlTableIndexDefinition)
                {
                    var castedElement = (SqlTableIndexDefinition)compound;
                    foreach (var result in TableNamePropMatcher.MultiMatchCompound(castedElement.TableName, res, ctxt))
                    {
                        res = result;
                        IEnumerable<IMatchResult> matchResultIterator;
                        if (castedElement.Lpar.HasValue && this.LparPropMatcher.Specified)
                        {
                            matchResultIterator = LparPropMatcher.Matcher.MultiMatchAtom(castedElement.Lpar.Value, res, ctxt);
                        }
                        else if (!castedElement.Lpar.HasValue && !LparPropMatcher.Specified)
                        {
                            matchResultIterator = MatchResult.SingleElementSequence(res);
                        }
                        else
                        {
                            // Lpar mismatch ends the enumeration. If TableName gave no results,
                            // this point is never reached and nothing is yielded either.
                            yield break;
                        }

                        foreach (var prevResult in matchResultIterator)
                        {
                            res = prevResult;
                            foreach (var prevResult1 in ElementListPropMatcher.MultiMatch(0, castedElement.ElementList, res, ctxt))
                            {
                                res = prevResult1;
                                if (castedElement.Rpar.HasValue && this.RparPropMatcher.Specified)
                                {
                                    // Reuses matchResultIterator. The Lpar loop above already
                                    // holds its own enumerator, so this assignment affects only
                                    // the Rpar loop below.
                                    matchResultIterator = RparPropMatcher.Matcher.MultiMatchAtom(castedElement.Rpar.Value, res, ctxt);
                                }
                                else if (!castedElement.Rpar.HasValue && !RparPropMatcher.Specified)
                                {
                                    matchResultIterator = MatchResult.SingleElementSequence(res);
                                }
                                else
                                {
                                    // The Rpar test does not depend on the current result, so a
                                    // mismatch stops on the first pass through these loops, before
                                    // anything is yielded.
                                    yield break;
                                }

                                foreach (var prevResult2 in matchResultIterator)
                                {
                                    res = prevResult2;
                                    yield return res;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes four property groups joined by '&amp;': TableName, Lpar, ElementList and
            /// Rpar, each filled in by its child matcher, inside (SqlTableIndexDefinition _: ( ...
            /// )).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlTableIndexDefinition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ElementList` :");
                ElementListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCache node by its single NumericConstant property.
        /// </summary>
        public class SqlCacheMatcher : BaseTypeMatcher
        {

            private IMatcher NumericConstantPropMatcher;

            public SqlCacheMatcher(IMatcher NumericConstantPropMatcher)
            {
                this.NumericConstantPropMatcher = NumericConstantPropMatcher;
            }

            /// <summary>
            /// A failing NumericConstant result is returned directly. Otherwise it is combined into
            /// the seed success and that is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlCache)
                {
                    var castedElement = (SqlCache)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    result = this.NumericConstantPropMatcher.MatchCompound(castedElement.NumericConstant);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes currBs to the NumericConstant matcher and yields each of its results as they
            /// come; no result means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlCache)
                {
                    var castedElement = (SqlCache)compound;
                    foreach (var result in NumericConstantPropMatcher.MultiMatchCompound(castedElement.NumericConstant, res, ctxt))
                    {
                        res = result;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// For child pattern N the text written is (SqlCache _: ((@`_.NumericConstant` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCache _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NumericConstant` :");
                NumericConstantPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlCycle node by its optional No token.
        /// </summary>
        public class SqlCycleMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Its Specified flag must agree with whether the node has a No value; when both do,
            /// the token is matched as an atom.
            /// </summary>
            private OptionMatcher NoPropMatcher;

            public SqlCycleMatcher(OptionMatcher NoPropMatcher)
            {
                this.NoPropMatcher = NoPropMatcher;
            }

            /// <summary>
            /// A node without No matches an unspecified matcher. The same node fails against a
            /// specified matcher, and a node with No fails against an unspecified one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlCycle)
                {
                    var castedElement = (SqlCycle)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    if (castedElement.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        result = this.NoPropMatcher.Matcher.MatchAtom(castedElement.No.Value);
                    }
                    else if (!castedElement.No.HasValue && !NoPropMatcher.Specified)
                    {
                        result = new MatchResult(true);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }

                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// When No is absent on both sides, the incoming result is yielded once unchanged. When
            /// No is present on both sides, each atom match result is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlCycle)
                {
                    var castedElement = (SqlCycle)compound;
                    IEnumerable<IMatchResult> matchResultIterator;
                    if (castedElement.No.HasValue && this.NoPropMatcher.Specified)
                    {
                        matchResultIterator = NoPropMatcher.Matcher.MultiMatchAtom(castedElement.No.Value, res, ctxt);
                    }
                    else if (!castedElement.No.HasValue && !NoPropMatcher.Specified)
                    {
                        matchResultIterator = MatchResult.SingleElementSequence(res);
                    }
                    else
                    {
                        // No present on one side only: nothing is yielded.
                        yield break;
                    }

                    foreach (var result in matchResultIterator)
                    {
                        res = result;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// For child pattern P the text written is (SqlCycle _: ((@`_.No` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlCycle _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlMaxValueSequence by its GeneratorMaxValue property, which has no optional
        /// wrapper.
        /// </summary>
        public class SqlMaxValueSequenceMatcher : BaseTypeMatcher
        {

            private IMatcher GeneratorMaxValuePropMatcher;

            public SqlMaxValueSequenceMatcher(IMatcher GeneratorMaxValuePropMatcher)
            {
                this.GeneratorMaxValuePropMatcher = GeneratorMaxValuePropMatcher;
            }

            /// <summary>
            /// Type test, then the GeneratorMaxValue matcher. Its failure is returned as is, and
            /// its success is combined into the seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlMaxValueSequence)
                {
                    var castedElement = (SqlMaxValueSequence)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    result = this.GeneratorMaxValuePropMatcher.MatchCompound(castedElement.GeneratorMaxValue);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each result of the GeneratorMaxValue matcher started from currBs, and nothing
            /// for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlMaxValueSequence)
                {
                    var castedElement = (SqlMaxValueSequence)compound;
                    foreach (var result in GeneratorMaxValuePropMatcher.MultiMatchCompound(castedElement.GeneratorMaxValue, res, ctxt))
                    {
                        res = result;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// For child pattern G the text written is (SqlMaxValueSequence _:
            /// ((@`_.GeneratorMaxValue` :G))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMaxValueSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.GeneratorMaxValue` :");
                GeneratorMaxValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlMinValueSequence by its MinValue property, which has no optional wrapper.
        /// </summary>
        public class SqlMinValueSequenceMatcher : BaseTypeMatcher
        {

            private IMatcher MinValuePropMatcher;

            public SqlMinValueSequenceMatcher(IMatcher MinValuePropMatcher)
            {
                this.MinValuePropMatcher = MinValuePropMatcher;
            }

            /// <summary>
            /// Type test, then the MinValue matcher. Its failure is returned as is, and its success
            /// is combined into the seed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlMinValueSequence)
                {
                    var castedElement = (SqlMinValueSequence)compound;

                    var success = new MatchResult(true);
                    IMatchResult result = null;
                    result = this.MinValuePropMatcher.MatchCompound(castedElement.MinValue);
                    if (!result.Success)
                    {
                        return result;
                    }
                    success = success.Combine(result);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each result of the MinValue matcher started from currBs, and nothing for any
            /// other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlMinValueSequence)
                {
                    var castedElement = (SqlMinValueSequence)compound;
                    foreach (var result in MinValuePropMatcher.MultiMatchCompound(castedElement.MinValue, res, ctxt))
                    {
                        res = result;
                        yield return res;
                    }
                }
            }

            /// <summary>
            /// For child pattern M the text written is (SqlMinValueSequence _: ((@`_.MinValue`
            /// :M))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlMinValueSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.MinValue` :");
                MinValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlNoCache node purely by type, with no property checks.
        /// </summary>
        public class SqlNoCacheMatcher : BaseTypeMatcher
        {


            public SqlNoCacheMatcher()
            {
            }

            /// <summary>
            /// Any SqlNoCache succeeds with a fresh MatchResult(true); every other compound gets
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlNoCache)
                {
                    var castedElement = (SqlNoCache)compound;

                    var success = new MatchResult(true);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs once for a SqlNoCache and nothing for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlNoCache)
                {
                    var castedElement = (SqlNoCache)compound;
                    yield return res;
                }
            }

            /// <summary>
            /// Writes only (SqlNoCache _), with no property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoCache _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlNoCacheNoSpaces node purely by type, with no property checks.
        /// </summary>
        public class SqlNoCacheNoSpacesMatcher : BaseTypeMatcher
        {


            public SqlNoCacheNoSpacesMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlNoCacheNoSpaces)
                {
                    var castedElement = (SqlNoCacheNoSpaces)compound;

                    var success = new MatchResult(true);
                    return success;
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields currBs once for a SqlNoCacheNoSpaces and nothing for any other node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var res = currBs;
                if (compound is SqlNoCacheNoSpaces)
                {
                    var castedElement = (SqlNoCacheNoSpaces)compound;
                    yield return res;
                }
            }

            /// <summary>
            /// Writes only (SqlNoCacheNoSpaces _), with no property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlNoCacheNoSpaces _");
                builder.Append(")");
            }
        }

        public partial class SqlNoCycleNoSpacesMatcher : BaseTypeMatcher
        {


            /// <summary>
            /// Takes no child matchers as arguments.
            /// </summary>
            public SqlNoCycleNoSpacesMatcher()
            {
            }
        }
    }
}
