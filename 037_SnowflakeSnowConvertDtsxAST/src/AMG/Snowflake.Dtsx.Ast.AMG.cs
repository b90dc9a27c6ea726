/*
 * Matchers that test DTSX syntax-tree nodes (input column lists, external metadata column lists
 * and single input columns) against a pattern built from one sub-matcher per property, and write
 * that pattern back out as text. Each type matcher first checks the node's runtime type, then
 * checks properties in a fixed order, returning the first failing sub-result and otherwise folding
 * every success into one combined result with Combine. Optional properties follow one rule
 * throughout: a value present in both node and pattern is delegated to the inner matcher, absent
 * in both succeeds, and any mismatch fails. List properties go to a sequence matcher starting at
 * index 0, and MultiMatchCompound lazily enumerates every combination of alternative results.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class DtsxInputColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes this matcher's pattern into the shared builder, with the Columns sub-pattern
            /// nested inside, e.g. "(DtsxInputColumns _: ((@`_.Columns` :" followed by the column
            /// pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxInputColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                // The sub-matcher appends straight into the same builder rather than returning a
                // string, so its text lands exactly between the label above and the closing
                // parentheses below.
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Closes the three groups opened by the first, third and fourth appends; any added
                // property group must keep the opens and closes balanced or the pattern text
                // becomes malformed.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a DtsxMetadataColumns node by checking its optional IsUsed value and then its
        /// Columns list, both in single-result form (Match) and in all-alternatives form
        /// (MultiMatchCompound).
        /// </summary>
        public class DtsxMetadataColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Wraps the IsUsed check; its Specified flag says whether the pattern expects IsUsed
            /// to have a value at all, and Matcher is only consulted when both sides have one.
            /// </summary>
            private OptionMatcher IsUsedPropMatcher;
            /// <summary>
            /// Matches the Columns list as a sequence; it is always started at index 0, so the
            /// pattern must account for the list from its first element.
            /// </summary>
            private ISeqMatcher<DtsxExternalMetadataColumn> ColumnsPropMatcher;



            /// <summary>
            /// Stores both sub-matchers as given; they are never replaced afterwards, so one
            /// instance can be reused across many Match calls.
            /// </summary>
            public DtsxMetadataColumnsMatcher(OptionMatcher IsUsedPropMatcher, ISeqMatcher<DtsxExternalMetadataColumn> ColumnsPropMatcher)
            {
                this.IsUsedPropMatcher = IsUsedPropMatcher;
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            /// <summary>
            /// Returns a failed result for any other node type; otherwise checks IsUsed before
            /// Columns and stops at the first failure, so Columns is never examined when IsUsed
            /// does not match.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is DtsxMetadataColumns cast)
                {
                    // Starts from an empty success so each passing property can be folded in with
                    // Combine, and a node whose checks all pass returns the merged result.
                    result = new MatchResult(true);

                    IMatchResult propResult;

                    // Optional-property rule: only when the node has a value and the pattern
                    // expects one is the value handed to the inner matcher.
                    if (cast.IsUsed.HasValue && IsUsedPropMatcher.Specified)
                    {
                        propResult = IsUsedPropMatcher.Matcher.MatchCompound(cast.IsUsed.Value);
                    }
                    else if (!cast.IsUsed.HasValue && !IsUsedPropMatcher.Specified)
                    {
                        // Node has no IsUsed and the pattern asks for none, which counts as a
                        // match with nothing to add.
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        // One side has a value and the other does not, e.g. IsUsed set on the node
                        // while the pattern leaves it unspecified, so the whole node fails.
                        propResult = MatchResult.Fail;
                    }

                    // The failing sub-result itself is returned rather than a generic failure, so
                    // the caller sees exactly what the property matcher produced.
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // Runs the sequence matcher over the entire Columns list from position 0; an
                    // empty list is passed through unchanged and the sequence matcher decides
                    // whether that matches.
                    propResult = ColumnsPropMatcher.Match(0, cast.Columns);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);
                } else
                {
                    // Any node that is not a DtsxMetadataColumns, including null, falls here
                    // because the type pattern test fails.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields every way this node can match, continuing from the caller's accumulated
            /// result currBs and sharing the context ctxt with the sub-matchers; a wrong node type
            /// or an IsUsed mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {


                // Alternatives are built on top of the caller's current bindings rather than a
                // fresh success, so each yielded result carries everything matched before this
                // node.
                IMatchResult result = currBs;
                // For other node types the iterator simply ends, giving the caller an empty
                // sequence instead of a failed result.
                if (compound is DtsxMetadataColumns cast)
                {

                    IEnumerable<IMatchResult> IsUsedMultiMatch;

                    if (cast.IsUsed.HasValue && IsUsedPropMatcher.Specified)
                    {
                        // The inner matcher may produce zero, one or several alternatives for
                        // IsUsed, each extending the current result.
                        IsUsedMultiMatch = IsUsedPropMatcher.Matcher.MultiMatchCompound(cast.IsUsed.Value, result, ctxt);
                    }
                    else if (!cast.IsUsed.HasValue && !IsUsedPropMatcher.Specified)
                    {
                        // Wraps the unchanged result as a one-item sequence so the loop below
                        // handles the both-absent case exactly like a delegated match.
                        IsUsedMultiMatch = MatchResult.SingleElementSequence(result);
                    }
                    else
                    {
                        // A present/absent mismatch ends the iterator with no alternatives
                        // yielded.
                        yield break;
                    }

                    // Nested loops form the cross product: for example two IsUsed alternatives
                    // each allowing three Columns alternatives yield six results, in IsUsed-major
                    // order.
                    foreach (var IsUsedResult in IsUsedMultiMatch)
                    {
                        // Resets the running result per IsUsed alternative so one alternative's
                        // Columns bindings never leak into the next.
                        result = IsUsedResult;

                        // The argument result is evaluated once when MultiMatch is called, so
                        // reassigning result inside this loop does not change the starting point
                        // of the Columns enumeration.
                        foreach (var ColumnsResult in ColumnsPropMatcher.MultiMatch(0, cast.Columns, result, ctxt))
                        {
                            result = ColumnsResult;

                            // Results are produced lazily; a caller that stops after the first one
                            // never runs the remaining Columns or IsUsed alternatives.
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(DtsxMetadataColumns _: ((@`_.IsUsed` :" plus the IsUsed pattern,
            /// ")&amp;(@`_.Columns` :" plus the Columns pattern, then ")))", in the same property
            /// order that Match checks.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxMetadataColumns _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IsUsed` :");
                IsUsedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The ampersand joins the two property groups, so the written pattern requires
                // both IsUsed and Columns to match, as Match does.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class DtsxInputColumnMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// RefId and LineageId use plain IMatcher and are always matched, while every
            /// OptionMatcher field below covers a property the node may lack and follows the
            /// present-in-both, absent-in-both rule.
            /// </summary>
            private IMatcher RefIdPropMatcher;
            private OptionMatcher NamePropMatcher;
            private OptionMatcher DescriptionPropMatcher;
            private IMatcher LineageIdPropMatcher;
            private OptionMatcher ErrorOrTruncationOperationPropMatcher;
            private OptionMatcher ErrorRowDispositionPropMatcher;
            private OptionMatcher TruncationRowDispositionPropMatcher;
            private OptionMatcher ExternalMetadataColumnIdPropMatcher;
            private OptionMatcher UsageTypePropMatcher;
            private OptionMatcher CachedNamePropMatcher;
            private OptionMatcher CachedSortKeyPositionPropMatcher;
            private OptionMatcher CachedPrecisionPropMatcher;
            private OptionMatcher CachedScalePropMatcher;
            private OptionMatcher CachedLengthPropMatcher;
            private OptionMatcher CachedDataTypePropMatcher;
            private OptionMatcher CachedCodepagePropMatcher;
            private OptionMatcher CachedComparisonFlagsPropMatcher;
            /// <summary>
            /// Matches the Properties list as a sequence starting at index 0, checked last after
            /// all scalar properties.
            /// </summary>
            private ISeqMatcher<DtsxProperty> PropertiesPropMatcher;



            /// <summary>
            /// Arguments are positional and most share the OptionMatcher type, so swapping two of
            /// them still compiles but silently checks the wrong properties; the order here mirrors
            /// the order Match uses.
            /// </summary>
            public DtsxInputColumnMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher LineageIdPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExternalMetadataColumnIdPropMatcher, OptionMatcher UsageTypePropMatcher, OptionMatcher CachedNamePropMatcher, OptionMatcher CachedSortKeyPositionPropMatcher, OptionMatcher CachedPrecisionPropMatcher, OptionMatcher CachedScalePropMatcher, OptionMatcher CachedLengthPropMatcher, OptionMatcher CachedDataTypePropMatcher, OptionMatcher CachedCodepagePropMatcher, OptionMatcher CachedComparisonFlagsPropMatcher, ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
            {
                this.RefIdPropMatcher = RefIdPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.LineageIdPropMatcher = LineageIdPropMatcher;
                this.ErrorOrTruncationOperationPropMatcher = ErrorOrTruncationOperationPropMatcher;
                this.ErrorRowDispositionPropMatcher = ErrorRowDispositionPropMatcher;
                this.TruncationRowDispositionPropMatcher = TruncationRowDispositionPropMatcher;
                this.ExternalMetadataColumnIdPropMatcher = ExternalMetadataColumnIdPropMatcher;
                this.UsageTypePropMatcher = UsageTypePropMatcher;
                this.CachedNamePropMatcher = CachedNamePropMatcher;
                this.CachedSortKeyPositionPropMatcher = CachedSortKeyPositionPropMatcher;
                this.CachedPrecisionPropMatcher = CachedPrecisionPropMatcher;
                this.CachedScalePropMatcher = CachedScalePropMatcher;
                this.CachedLengthPropMatcher = CachedLengthPropMatcher;
                this.CachedDataTypePropMatcher = CachedDataTypePropMatcher;
                this.CachedCodepagePropMatcher = CachedCodepagePropMatcher;
                this.CachedComparisonFlagsPropMatcher = CachedComparisonFlagsPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
            }
            /// <summary>
            /// Returns a failed result for other node types; otherwise checks eighteen properties
            /// in declaration order and returns the first failing sub-result, so cheaper or more
            /// selective matchers placed earlier cut the work for non-matching nodes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is DtsxInputColumn cast)
                {
                    // Empty success seed; each passing property below is merged into it with
                    // Combine, so the final result holds the bindings of all eighteen checks.
                    result = new MatchResult(true);

                    IMatchResult propResult;

                    // RefId is checked unconditionally, with no HasValue test, so its matcher
                    // receives the value directly.
                    propResult = RefIdPropMatcher.MatchCompound(cast.RefId);

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // Same optional rule as elsewhere: a Name on the node with no Name in the
                    // pattern, or the reverse, fails the whole column.
                    if (cast.Name.HasValue && NamePropMatcher.Specified)
                    {
                        propResult = NamePropMatcher.Matcher.MatchCompound(cast.Name.Value);
                    }
                    else if (!cast.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        propResult = DescriptionPropMatcher.Matcher.MatchCompound(cast.Description.Value);
                    }
                    else if (!cast.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // LineageId, like RefId, is required and matched directly without a presence
                    // check.
                    propResult = LineageIdPropMatcher.MatchCompound(cast.LineageId);

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // Each optional block from here on repeats the three-way rule, so adding a
                    // property means copying one block and its Combine step in the matching
                    // position.
                    if (cast.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)
                    {
                        propResult = ErrorOrTruncationOperationPropMatcher.Matcher.MatchCompound(cast.ErrorOrTruncationOperation.Value);
                    }
                    else if (!cast.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
                    {
                        propResult = ErrorRowDispositionPropMatcher.Matcher.MatchCompound(cast.ErrorRowDisposition.Value);
                    }
                    else if (!cast.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)
                    {
                        propResult = TruncationRowDispositionPropMatcher.Matcher.MatchCompound(cast.TruncationRowDisposition.Value);
                    }
                    else if (!cast.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.ExternalMetadataColumnId.HasValue && ExternalMetadataColumnIdPropMatcher.Specified)
                    {
                        propResult = ExternalMetadataColumnIdPropMatcher.Matcher.MatchCompound(cast.ExternalMetadataColumnId.Value);
                    }
                    else if (!cast.ExternalMetadataColumnId.HasValue && !ExternalMetadataColumnIdPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // UsageType follows the same rule; an unspecified pattern matcher therefore
                    // only matches columns whose UsageType has no value, not any value.
                    if (cast.UsageType.HasValue && UsageTypePropMatcher.Specified)
                    {
                        propResult = UsageTypePropMatcher.Matcher.MatchCompound(cast.UsageType.Value);
                    }
                    else if (!cast.UsageType.HasValue && !UsageTypePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // The Cached properties are checked one after another in the constructor's
                    // order, stopping at the first mismatch.
                    if (cast.CachedName.HasValue && CachedNamePropMatcher.Specified)
                    {
                        propResult = CachedNamePropMatcher.Matcher.MatchCompound(cast.CachedName.Value);
                    }
                    else if (!cast.CachedName.HasValue && !CachedNamePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedSortKeyPosition.HasValue && CachedSortKeyPositionPropMatcher.Specified)
                    {
                        propResult = CachedSortKeyPositionPropMatcher.Matcher.MatchCompound(cast.CachedSortKeyPosition.Value);
                    }
                    else if (!cast.CachedSortKeyPosition.HasValue && !CachedSortKeyPositionPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedPrecision.HasValue && CachedPrecisionPropMatcher.Specified)
                    {
                        propResult = CachedPrecisionPropMatcher.Matcher.MatchCompound(cast.CachedPrecision.Value);
                    }
                    else if (!cast.CachedPrecision.HasValue && !CachedPrecisionPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedScale.HasValue && CachedScalePropMatcher.Specified)
                    {
                        propResult = CachedScalePropMatcher.Matcher.MatchCompound(cast.CachedScale.Value);
                    }
                    else if (!cast.CachedScale.HasValue && !CachedScalePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedLength.HasValue && CachedLengthPropMatcher.Specified)
                    {
                        propResult = CachedLengthPropMatcher.Matcher.MatchCompound(cast.CachedLength.Value);
                    }
                    else if (!cast.CachedLength.HasValue && !CachedLengthPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedDataType.HasValue && CachedDataTypePropMatcher.Specified)
                    {
                        propResult = CachedDataTypePropMatcher.Matcher.MatchCompound(cast.CachedDataType.Value);
                    }
                    else if (!cast.CachedDataType.HasValue && !CachedDataTypePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    if (cast.CachedCodepage.HasValue && CachedCodepagePropMatcher.Specified)
                    {
                        propResult = CachedCodepagePropMatcher.Matcher.MatchCompound(cast.CachedCodepage.Value);
                    }
                    else if (!cast.CachedCodepage.HasValue && !CachedCodepagePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // CachedComparisonFlags is the last optional scalar; once it passes, only the
                    // Properties list remains.
                    if (cast.CachedComparisonFlags.HasValue && CachedComparisonFlagsPropMatcher.Specified)
                    {
                        propResult = CachedComparisonFlagsPropMatcher.Matcher.MatchCompound(cast.CachedComparisonFlags.Value);
                    }
                    else if (!cast.CachedComparisonFlags.HasValue && !CachedComparisonFlagsPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }

                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);

                    // The Properties list is matched from index 0 as a whole sequence; a failing
                    // sequence result is returned as is, just like a failing scalar property.
                    propResult = PropertiesPropMatcher.Match(0, cast.Properties);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }

                    result = result.Combine(propResult);
                } else
                {
                    // Reached for any node that is not a DtsxInputColumn, including null, since
                    // the type pattern test fails for it.
                    result = MatchResult.Fail;
                }

                // Either the failed result from the type test or the combination of all property
                // results; early property failures return before this line.
                return result;
            }
        }
    }
}
