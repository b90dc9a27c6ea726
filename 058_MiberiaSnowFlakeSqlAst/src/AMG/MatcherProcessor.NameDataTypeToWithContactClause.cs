/*
 * Matchers that test Snowflake SQL AST nodes against per-property sub-matchers: a name/data-type
 * pair, column masking, projection and tokenization policies, contact purpose pairs, a privacy
 * policy entity key, an aggregation policy and a contact clause. Each matcher first checks the
 * node's runtime type, then visits its properties in a fixed order. Match stops at the first
 * failing property and otherwise combines all property results. MultiMatchCompound threads a
 * running result through nested enumerations and yields one result per surviving combination of
 * property matches. GenerateMatchinePattern writes a textual pattern that nests each property
 * matcher's own pattern.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfNameDataTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way the ArgName and ArgType sub-matchers can jointly match,
            /// starting from currBs. A node of any other type yields an empty sequence rather than
            /// a failure result. Each ArgType enumeration starts from the ArgName result that the
            /// outer loop has just produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr is the state handed to the next sub-matcher, and it is overwritten at each
                // nesting level. The inner call reads curr when its foreach starts, so it receives
                // the current outer result.
                var curr = currBs;
                if (compound is SfNameDataType)
                {
                    var cc = (SfNameDataType)compound;
                    // Outer loop over the ArgName alternatives. If ArgName yields 2 results and
                    // ArgType yields 3 for each of them, up to 6 results are yielded.
                    foreach (var ArgNameResult in ArgNamePropMatcher.MultiMatchCompound(cc.ArgName, curr, ctxt))
                    {
                        curr = ArgNameResult;
                        // Runs ArgType once for each ArgName alternative, continuing from that
                        // alternative's result, so bindings made while matching ArgName carry
                        // forward.
                        foreach (var ArgTypeResult in ArgTypePropMatcher.MultiMatchCompound(cc.ArgType, curr, ctxt))
                        {
                            curr = ArgTypeResult;
                            // Only results that passed both properties reach this point. The
                            // sequence is lazy, so later alternatives are computed only when the
                            // caller keeps enumerating.
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a conjunction of the two property patterns. For sub-patterns X and Y the
            /// output is "(SfNameDataType _: ((@`_.ArgName` :X)&amp;(@`_.ArgType` :Y)))". The
            /// Append calls must stay in this order because the parentheses have to balance around
            /// the nested patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The outer "(" opened here is closed by the last Append in this method.
                builder.Append("(");
                builder.Append("SfNameDataType _");
                builder.Append(": (");
                builder.Append("(");
                // The @`_.ArgName` label ties the nested pattern that follows to the ArgName
                // property of the node bound to _.
                builder.Append("@`_.ArgName` :");
                ArgNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property sub-patterns, and the same separator appears between
                // properties in every pattern generator in this file.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgType` :");
                ArgTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a column masking policy node on three properties: an optional With atom, a
        /// required PolicyName compound and an optional UsingClause compound.
        /// </summary>
        public class SfColumnWithMaskingPolicyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The optional matchers decide presence as well as content. When Specified is false,
            /// the matching property must be absent.
            /// </summary>
            private OptionMatcher WithPropMatcher;
            private IMatcher PolicyNamePropMatcher;
            private OptionMatcher UsingClausePropMatcher;

            /// <summary>
            /// Stores the three property matchers. Nothing is checked here, so a null argument
            /// would fail only later, when a match or pattern method dereferences it.
            /// </summary>
            public SfColumnWithMaskingPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }

            /// <summary>
            /// Single-result match. It returns MatchResult.Fail for a node of another type. For the
            /// right type it returns the first failing property result itself, or else the
            /// combination of all property results.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfColumnWithMaskingPolicy)
                {
                    IMatchResult tmpResult;
                    var casted = (SfColumnWithMaskingPolicy)compound;
                    // Starts from a plain success so that each property result can be folded in
                    // with Combine.
                    result = new MatchResult(true);
                    // Presence rule for the optional With: if the node has a value and the matcher
                    // is specified, the atom is matched. If both are absent, the step succeeds
                    // trivially. If only one side is present, the step fails. A node without With
                    // and a matcher that requires one therefore gives Fail.
                    if (casted.With.HasValue && WithPropMatcher.Specified)
                        {
                            tmpResult = WithPropMatcher.Matcher.MatchAtom(casted.With.Value);
                        }
                        else if (!casted.With.HasValue && !WithPropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        // An early return hands back the sub-matcher's own failure, so the caller
                        // sees that result rather than a generic Fail.
                        if (!tmpResult.Success)
                            return tmpResult;
                        // Combine runs only on success, so result keeps accumulating passing
                        // results in property order.
                        result = result.Combine(tmpResult);
                    // PolicyName is required. Its matcher always runs, without any presence check.
                    tmpResult = PolicyNamePropMatcher.MatchCompound(casted.PolicyName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    // UsingClause follows the same presence rule as With, but is matched as a
                    // compound instead of an atom.
                    if (casted.UsingClause.HasValue && UsingClausePropMatcher.Specified)
                        {
                            tmpResult = UsingClausePropMatcher.Matcher.MatchCompound(casted.UsingClause.Value);
                        }
                        else if (!casted.UsingClause.HasValue && !UsingClausePropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                }
                else
                {
                    // Covers both a wrong node type and a null compound, since the type test is
                    // false for null.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Backtracking form of Match: With, then PolicyName, then UsingClause, each nested
            /// inside the previous one. A presence mismatch on an optional property ends the whole
            /// sequence through yield break, so nothing is yielded for this node.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfColumnWithMaskingPolicy)
                {
                    var cc = (SfColumnWithMaskingPolicy)compound;
                    // Holds the alternatives for With. A trivially satisfied absent property still
                    // contributes one element, which lets the nested loops below run unchanged.
                    IEnumerable<IMatchResult> WithResult;
                    // Presence rule as in Match: both present delegates to MultiMatchAtom, both
                    // absent passes curr through unchanged, and any mismatch stops the
                    // enumeration.
                    if (cc.With.HasValue && WithPropMatcher.Specified)
                    {
                        WithResult = WithPropMatcher.Matcher.MultiMatchAtom(cc.With.Value, curr, ctxt);
                    }
                    else if (!cc.With.HasValue && !WithPropMatcher.Specified)
                    {
                        // A one-element sequence containing the incoming state: an
                        // absent-and-unspecified With neither adds bindings nor removes them.
                        WithResult = MatchResult.SingleElementSequence(curr);
                    }
                    else yield break;
                    // Each With alternative becomes the starting state for the PolicyName matching
                    // below it.
                    foreach (var WithRegion in WithResult)
                    {
                        curr = WithRegion;
                        // PolicyName is matched once for each With alternative, beginning from
                        // that alternative's result.
                        foreach (var PolicyNameResult in PolicyNamePropMatcher.MultiMatchCompound(cc.PolicyName, curr, ctxt))
                        {
                            curr = PolicyNameResult;
                            {
                                IEnumerable<IMatchResult> UsingClauseResult;
                                // The UsingClause presence check repeats for every PolicyName
                                // result. A mismatch here still ends the whole sequence, including
                                // any alternatives the outer loops have not reached yet, although
                                // results yielded before that point remain with the caller.
                                if (cc.UsingClause.HasValue && UsingClausePropMatcher.Specified)
                                {
                                    UsingClauseResult = UsingClausePropMatcher.Matcher.MultiMatchCompound(cc.UsingClause.Value, curr, ctxt);
                                }
                                else if (!cc.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                                {
                                    UsingClauseResult = MatchResult.SingleElementSequence(curr);
                                }
                                else yield break;
                                // The final results are the UsingClause alternatives. If With
                                // gives 1 result, PolicyName gives 2 and UsingClause gives 2 for
                                // each, 4 results are yielded.
                                foreach (var UsingClauseRegion in UsingClauseResult)
                                {
                                    curr = UsingClauseRegion;
                                    yield return curr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes three labelled sub-patterns joined by "&amp;", giving
            /// "(SfColumnWithMaskingPolicy _: ((@`_.With` :W)&amp;(@`_.PolicyName`
            /// :P)&amp;(@`_.UsingClause` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfColumnWithMaskingPolicy _");
                builder.Append(": (");
                builder.Append("(");
                // The option matcher writes its own pattern here, so any representation of an
                // unspecified With comes from OptionMatcher itself.
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a column projection policy node: an optional With atom followed by a required
        /// PolicyName compound, using the same presence rule as the masking matcher.
        /// </summary>
        public class SfColumnWithProjectionPolicyMatcher : BaseTypeMatcher
        {
            private OptionMatcher WithPropMatcher;
            private IMatcher PolicyNamePropMatcher;

            public SfColumnWithProjectionPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for another node type. Otherwise it returns the first
            /// failing property result, or the combined success of With and PolicyName.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfColumnWithProjectionPolicy)
                {
                    IMatchResult tmpResult;
                    var casted = (SfColumnWithProjectionPolicy)compound;
                    result = new MatchResult(true);
                    if (casted.With.HasValue && WithPropMatcher.Specified)
                        {
                            tmpResult = WithPropMatcher.Matcher.MatchAtom(casted.With.Value);
                        }
                        else if (!casted.With.HasValue && !WithPropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                    // PolicyName is checked only after With has passed, so a With mismatch returns
                    // before this matcher runs.
                    tmpResult = PolicyNamePropMatcher.MatchCompound(casted.PolicyName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each With-then-PolicyName combination. A With presence mismatch ends the
            /// sequence with nothing yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfColumnWithProjectionPolicy)
                {
                    var cc = (SfColumnWithProjectionPolicy)compound;
                    IEnumerable<IMatchResult> WithResult;
                    if (cc.With.HasValue && WithPropMatcher.Specified)
                    {
                        WithResult = WithPropMatcher.Matcher.MultiMatchAtom(cc.With.Value, curr, ctxt);
                    }
                    else if (!cc.With.HasValue && !WithPropMatcher.Specified)
                    {
                        WithResult = MatchResult.SingleElementSequence(curr);
                    }
                    else yield break;
                    // Each With alternative seeds one PolicyName enumeration. Two With results and
                    // one PolicyName result for each give two yielded results.
                    foreach (var WithRegion in WithResult)
                    {
                        curr = WithRegion;
                        foreach (var PolicyNameResult in PolicyNamePropMatcher.MultiMatchCompound(cc.PolicyName, curr, ctxt))
                        {
                            curr = PolicyNameResult;
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns W and P the output is "(SfColumnWithProjectionPolicy _: ((@`_.With`
            /// :W)&amp;(@`_.PolicyName` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfColumnWithProjectionPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a column tokenization policy node. It has the same three properties and the same
        /// logic as the masking policy matcher: optional With atom, required PolicyName and
        /// optional UsingClause compound.
        /// </summary>
        public class SfColumnWithTokenizationPolicyMatcher : BaseTypeMatcher
        {
            private OptionMatcher WithPropMatcher;
            private IMatcher PolicyNamePropMatcher;
            private OptionMatcher UsingClausePropMatcher;

            public SfColumnWithTokenizationPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher, OptionMatcher UsingClausePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
                this.UsingClausePropMatcher = UsingClausePropMatcher;
            }

            /// <summary>
            /// Same steps as the masking policy Match: type check, then With presence rule, then
            /// PolicyName, then UsingClause presence rule. The first failing property result is
            /// returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfColumnWithTokenizationPolicy)
                {
                    IMatchResult tmpResult;
                    var casted = (SfColumnWithTokenizationPolicy)compound;
                    result = new MatchResult(true);
                    if (casted.With.HasValue && WithPropMatcher.Specified)
                        {
                            tmpResult = WithPropMatcher.Matcher.MatchAtom(casted.With.Value);
                        }
                        else if (!casted.With.HasValue && !WithPropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                    tmpResult = PolicyNamePropMatcher.MatchCompound(casted.PolicyName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    if (casted.UsingClause.HasValue && UsingClausePropMatcher.Specified)
                        {
                            tmpResult = UsingClausePropMatcher.Matcher.MatchCompound(casted.UsingClause.Value);
                        }
                        else if (!casted.UsingClause.HasValue && !UsingClausePropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Nested enumeration over With, PolicyName and UsingClause. Both optional-property
            /// mismatches end the sequence through yield break.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfColumnWithTokenizationPolicy)
                {
                    var cc = (SfColumnWithTokenizationPolicy)compound;
                    IEnumerable<IMatchResult> WithResult;
                    if (cc.With.HasValue && WithPropMatcher.Specified)
                    {
                        WithResult = WithPropMatcher.Matcher.MultiMatchAtom(cc.With.Value, curr, ctxt);
                    }
                    else if (!cc.With.HasValue && !WithPropMatcher.Specified)
                    {
                        WithResult = MatchResult.SingleElementSequence(curr);
                    }
                    else yield break;
                    foreach (var WithRegion in WithResult)
                    {
                        curr = WithRegion;
                        foreach (var PolicyNameResult in PolicyNamePropMatcher.MultiMatchCompound(cc.PolicyName, curr, ctxt))
                        {
                            curr = PolicyNameResult;
                            {
                                IEnumerable<IMatchResult> UsingClauseResult;
                                if (cc.UsingClause.HasValue && UsingClausePropMatcher.Specified)
                                {
                                    UsingClauseResult = UsingClausePropMatcher.Matcher.MultiMatchCompound(cc.UsingClause.Value, curr, ctxt);
                                }
                                else if (!cc.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
                                {
                                    UsingClauseResult = MatchResult.SingleElementSequence(curr);
                                }
                                else yield break;
                                foreach (var UsingClauseRegion in UsingClauseResult)
                                {
                                    curr = UsingClauseRegion;
                                    yield return curr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns W, P and U the output is "(SfColumnWithTokenizationPolicy _:
            /// ((@`_.With` :W)&amp;(@`_.PolicyName` :P)&amp;(@`_.UsingClause` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfColumnWithTokenizationPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsingClause` :");
                UsingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a contact purpose pair node on two required compound properties, Purpose and
        /// ContactName. There are no optional properties, so no presence checks are needed.
        /// </summary>
        public class SfContactPurposePairMatcher : BaseTypeMatcher
        {
            private IMatcher PurposePropMatcher;
            private IMatcher ContactNamePropMatcher;

            public SfContactPurposePairMatcher(IMatcher PurposePropMatcher, IMatcher ContactNamePropMatcher)
            {
                this.PurposePropMatcher = PurposePropMatcher;
                this.ContactNamePropMatcher = ContactNamePropMatcher;
            }

            /// <summary>
            /// Purpose is checked before ContactName, and the first failing result is returned as
            /// is. Another node type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfContactPurposePair)
                {
                    IMatchResult tmpResult;
                    var casted = (SfContactPurposePair)compound;
                    result = new MatchResult(true);
                    // Purpose is required and matched directly as a compound.
                    tmpResult = PurposePropMatcher.MatchCompound(casted.Purpose);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                    tmpResult = ContactNamePropMatcher.MatchCompound(casted.ContactName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields every Purpose/ContactName combination, with ContactName continuing from each
            /// Purpose result. Another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfContactPurposePair)
                {
                    var cc = (SfContactPurposePair)compound;
                    foreach (var PurposeResult in PurposePropMatcher.MultiMatchCompound(cc.Purpose, curr, ctxt))
                    {
                        curr = PurposeResult;
                        // Runs once for each Purpose alternative, so the number of yielded results
                        // is the sum of ContactName matches over all Purpose results.
                        foreach (var ContactNameResult in ContactNamePropMatcher.MultiMatchCompound(cc.ContactName, curr, ctxt))
                        {
                            curr = ContactNameResult;
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns P and C the output is "(SfContactPurposePair _: ((@`_.Purpose`
            /// :P)&amp;(@`_.ContactName` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfContactPurposePair _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Purpose` :");
                PurposePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ContactName` :");
                ContactNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a privacy policy entity key node by its single ColumnName compound property.
        /// </summary>
        public class SfPrivacyPolicyEntityKeyMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;

            public SfPrivacyPolicyEntityKeyMatcher(IMatcher ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }

            /// <summary>
            /// With a single property, the result is either that property's own failure or a
            /// success combined with its result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfPrivacyPolicyEntityKey)
                {
                    IMatchResult tmpResult;
                    var casted = (SfPrivacyPolicyEntityKey)compound;
                    result = new MatchResult(true);
                    tmpResult = ColumnNamePropMatcher.MatchCompound(casted.ColumnName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields exactly the ColumnName matcher's results, each taken as the new current
            /// state. Another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfPrivacyPolicyEntityKey)
                {
                    var cc = (SfPrivacyPolicyEntityKey)compound;
                    foreach (var ColumnNameResult in ColumnNamePropMatcher.MultiMatchCompound(cc.ColumnName, curr, ctxt))
                    {
                        curr = ColumnNameResult;
                        yield return curr;
                    }
                }
            }

            /// <summary>
            /// With a single property there is no "&amp;" separator, so the output is
            /// "(SfPrivacyPolicyEntityKey _: ((@`_.ColumnName` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfPrivacyPolicyEntityKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an aggregation policy node: an optional With atom followed by a required
        /// PolicyName compound. The logic is the same as the projection policy matcher.
        /// </summary>
        public class SfWithAggregationPolicyMatcher : BaseTypeMatcher
        {
            private OptionMatcher WithPropMatcher;
            private IMatcher PolicyNamePropMatcher;

            public SfWithAggregationPolicyMatcher(OptionMatcher WithPropMatcher, IMatcher PolicyNamePropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
            }

            /// <summary>
            /// Type check, then the With presence rule, then PolicyName. The first failing property
            /// result is returned, and otherwise the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfWithAggregationPolicy)
                {
                    IMatchResult tmpResult;
                    var casted = (SfWithAggregationPolicy)compound;
                    result = new MatchResult(true);
                    if (casted.With.HasValue && WithPropMatcher.Specified)
                        {
                            tmpResult = WithPropMatcher.Matcher.MatchAtom(casted.With.Value);
                        }
                        else if (!casted.With.HasValue && !WithPropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                    tmpResult = PolicyNamePropMatcher.MatchCompound(casted.PolicyName);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Nested With-then-PolicyName enumeration. A With presence mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfWithAggregationPolicy)
                {
                    var cc = (SfWithAggregationPolicy)compound;
                    IEnumerable<IMatchResult> WithResult;
                    if (cc.With.HasValue && WithPropMatcher.Specified)
                    {
                        WithResult = WithPropMatcher.Matcher.MultiMatchAtom(cc.With.Value, curr, ctxt);
                    }
                    else if (!cc.With.HasValue && !WithPropMatcher.Specified)
                    {
                        WithResult = MatchResult.SingleElementSequence(curr);
                    }
                    else yield break;
                    foreach (var WithRegion in WithResult)
                    {
                        curr = WithRegion;
                        foreach (var PolicyNameResult in PolicyNamePropMatcher.MultiMatchCompound(cc.PolicyName, curr, ctxt))
                        {
                            curr = PolicyNameResult;
                            yield return curr;
                        }
                    }
                }
            }

            /// <summary>
            /// For sub-patterns W and P the output is "(SfWithAggregationPolicy _: ((@`_.With`
            /// :W)&amp;(@`_.PolicyName` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfWithAggregationPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.With` :");
                WithPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfWithContactClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Optional With atom, checked with the same presence rule as the other matchers before
            /// the sequence is examined.
            /// </summary>
            private OptionMatcher WithPropMatcher;
            /// <summary>
            /// Matches the PurposePairs list as a sequence instead of one compound, and is called
            /// with a starting position.
            /// </summary>
            private ISeqMatcher<SfContactPurposePair> PurposePairsPropMatcher;

            /// <summary>
            /// Stores the option matcher and the sequence matcher without validating either.
            /// </summary>
            public SfWithContactClauseMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<SfContactPurposePair> PurposePairsPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
                this.PurposePairsPropMatcher = PurposePairsPropMatcher;
            }

            /// <summary>
            /// Checks the With presence rule first, then matches PurposePairs as a sequence
            /// starting at index 0. The first failing result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SfWithContactClause)
                {
                    IMatchResult tmpResult;
                    var casted = (SfWithContactClause)compound;
                    result = new MatchResult(true);
                    // A With value and a specified matcher lead to an atom match. Both absent
                    // succeeds, and a mismatch fails.
                    if (casted.With.HasValue && WithPropMatcher.Specified)
                        {
                            tmpResult = WithPropMatcher.Matcher.MatchAtom(casted.With.Value);
                        }
                        else if (!casted.With.HasValue && !WithPropMatcher.Specified) tmpResult = new MatchResult(true);
                        else tmpResult = MatchResult.Fail;
                        if (!tmpResult.Success)
                            return tmpResult;
                        result = result.Combine(tmpResult);
                    // The sequence matcher receives index 0 and the whole PurposePairs list, so
                    // matching begins at its first element.
                    tmpResult = PurposePairsPropMatcher.Match(0, casted.PurposePairs);
                    if(!tmpResult.Success)
                        return tmpResult;
                    result = result.Combine(tmpResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each combination of a With alternative and a PurposePairs sequence match. A
            /// With presence mismatch ends the sequence with nothing yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var curr = currBs;
                if (compound is SfWithContactClause)
                {
                    var cc = (SfWithContactClause)compound;
                    IEnumerable<IMatchResult> WithResult;
                    if (cc.With.HasValue && WithPropMatcher.Specified)
                    {
                        WithResult = WithPropMatcher.Matcher.MultiMatchAtom(cc.With.Value, curr, ctxt);
                    }
                    else if (!cc.With.HasValue && !WithPropMatcher.Specified)
                    {
                        WithResult = MatchResult.SingleElementSequence(curr);
                    }
                    else yield break;
                    // Each With alternative seeds a fresh sequence match of PurposePairs from
                    // index 0.
                    foreach (var WithRegion in WithResult)
                    {
                        curr = WithRegion;
                        // MultiMatch can produce several results for one list, and each of them is
                        // yielded as a separate final state.
                        foreach (var PurposePairsResult in PurposePairsPropMatcher.MultiMatch(0, cc.PurposePairs, curr, ctxt))
                        {
                            curr = PurposePairsResult;
                            yield return curr;
                        }
                    }
                }
            }
        }
    }
}
