using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPrefixCompressionNoCompressMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraPrefixCompressionNoCompress))
                {
                    return MatchResult.Fail;
                }
                var c = (OraPrefixCompressionNoCompress)compound;
                IMatchResult currBs = new MatchResult(true);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraPrefixCompressionNoCompress))
                {
                    yield break;
                }
                var c = (OraPrefixCompressionNoCompress)compound;
                yield return currBs;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPrefixCompressionNoCompress _");
                builder.Append(")");
            }
        }

        public partial class OraColumnNameUsingItemMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnNamePropMatcher;
            private IMatcher PolicyNamePropMatcher;

            public OraColumnNameUsingItemMatcher(IMatcher ColumnNamePropMatcher, IMatcher PolicyNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.PolicyNamePropMatcher = PolicyNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraColumnNameUsingItem))
                {
                    return MatchResult.Fail;
                }
                var c = (OraColumnNameUsingItem)compound;
                IMatchResult currBs = new MatchResult(true);
                var tempMatch = ColumnNamePropMatcher.MatchCompound(c.ColumnName);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                tempMatch = PolicyNamePropMatcher.MatchCompound(c.PolicyName);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraColumnNameUsingItem))
                {
                    yield break;
                }
                var c = (OraColumnNameUsingItem)compound;
                foreach (var bs_1 in ColumnNamePropMatcher.MultiMatchCompound(c.ColumnName, currBs, ctxt))
                {
                    currBs = bs_1;
                    foreach (var bs_2 in PolicyNamePropMatcher.MultiMatchCompound(c.PolicyName, currBs, ctxt))
                    {
                        currBs = bs_2;
                        yield return currBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraColumnNameUsingItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ColumnName` :");
                this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PolicyName` :");
                this.PolicyNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraColumnNameUsingSequenceMatcher : BaseTypeMatcher
        {
            private ISeqMatcher<OraColumnNameUsingItem> ItemsPropMatcher;

            public OraColumnNameUsingSequenceMatcher(ISeqMatcher<OraColumnNameUsingItem> ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraColumnNameUsingSequence))
                {
                    return MatchResult.Fail;
                }
                var c = (OraColumnNameUsingSequence)compound;
                IMatchResult currBs = new MatchResult(true);
                var tempMatch = ItemsPropMatcher.Match(0, c.Items);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraColumnNameUsingSequence))
                {
                    yield break;
                }
                var c = (OraColumnNameUsingSequence)compound;
                foreach (var bs_1 in ItemsPropMatcher.MultiMatch(0, c.Items, currBs, ctxt))
                {
                    currBs = bs_1;
                    yield return currBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraColumnNameUsingSequence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraInmemoryClauseMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher ItemPropMatcher;

            public OraInmemoryClauseMatcher(ChoiceMatcher ItemPropMatcher)
            {
                this.ItemPropMatcher = ItemPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraInmemoryClause))
                {
                    return MatchResult.Fail;
                }
                var c = (OraInmemoryClause)compound;
                IMatchResult currBs = new MatchResult(true);
                IMatchResult tempMatch;
                if (c.Item.Kind == ItemPropMatcher.Kind)
                {
                    if (c.Item.Kind == 1)
                    {
                        tempMatch = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value1);
                    }
                    else if (c.Item.Kind == 2)
                    {
                        tempMatch = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value2);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraInmemoryClause))
                {
                    yield break;
                }
                var c = (OraInmemoryClause)compound;
                if (c.Item.Kind != ItemPropMatcher.Kind)
                {
                    yield break;
                }
                IEnumerable<IMatchResult> tempResult;
                if (c.Item.Kind == 1)
                {
                    tempResult = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value1, currBs, ctxt);
                }
                else if (c.Item.Kind == 2)
                {
                    tempResult = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value2, currBs, ctxt);
                }
                else
                {
                    yield break;
                }
                foreach (var bs_1 in tempResult)
                {
                    currBs = bs_1;
                    yield return currBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraInmemoryClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Item` :");
                this.ItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraInmemoryClauseChildMatcher : BaseTypeMatcher
        {
            private IMatcher AttributesPropMatcher;
            private OptionMatcher InmemoryTextPropMatcher;

            public OraInmemoryClauseChildMatcher(IMatcher AttributesPropMatcher, OptionMatcher InmemoryTextPropMatcher)
            {
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.InmemoryTextPropMatcher = InmemoryTextPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraInmemoryClauseChild))
                {
                    return MatchResult.Fail;
                }
                var c = (OraInmemoryClauseChild)compound;
                IMatchResult currBs = new MatchResult(true);
                var tempMatch = AttributesPropMatcher.MatchCompound(c.Attributes);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                if (c.InmemoryText.HasValue && InmemoryTextPropMatcher.Specified)
                {
                    tempMatch = InmemoryTextPropMatcher.Matcher.MatchCompound(c.InmemoryText.Value);
                }
                else if (!c.InmemoryText.HasValue && !InmemoryTextPropMatcher.Specified)
                {
                    tempMatch = new MatchResult(true);
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraInmemoryClauseChild))
                {
                    yield break;
                }
                var c = (OraInmemoryClauseChild)compound;
                foreach (var bs_1 in AttributesPropMatcher.MultiMatchCompound(c.Attributes, currBs, ctxt))
                {
                    currBs = bs_1;
                    IEnumerable<IMatchResult> tempResult;
                    if (c.InmemoryText.HasValue && InmemoryTextPropMatcher.Specified)
                    {
                        tempResult = InmemoryTextPropMatcher.Matcher.MultiMatchCompound(c.InmemoryText.Value, currBs, ctxt);
                    }
                    else if (!c.InmemoryText.HasValue && !InmemoryTextPropMatcher.Specified)
                    {
                        tempResult = MatchResult.SingleElementSequence(currBs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var bs_2 in tempResult)
                    {
                        currBs = bs_2;
                        yield return currBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraInmemoryClauseChild _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InmemoryText` :");
                this.InmemoryTextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraInmemoryTextMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher ItemsPropMatcher;

            public OraInmemoryTextMatcher(ChoiceMatcher ItemsPropMatcher)
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraInmemoryText))
                {
                    return MatchResult.Fail;
                }
                var c = (OraInmemoryText)compound;
                IMatchResult currBs = new MatchResult(true);
                IMatchResult tempMatch;
                if (c.Items.Kind == ItemsPropMatcher.Kind)
                {
                    if (c.Items.Kind == 1)
                    {
                        tempMatch = ItemsPropMatcher.Matcher.MatchCompound(c.Items.Value1);
                    }
                    else if (c.Items.Kind == 2)
                    {
                        tempMatch = ItemsPropMatcher.Matcher.MatchCompound(c.Items.Value2);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraInmemoryText))
                {
                    yield break;
                }
                var c = (OraInmemoryText)compound;
                if (c.Items.Kind != ItemsPropMatcher.Kind)
                {
                    yield break;
                }
                IEnumerable<IMatchResult> tempResult;
                if (c.Items.Kind == 1)
                {
                    tempResult = ItemsPropMatcher.Matcher.MultiMatchCompound(c.Items.Value1, currBs, ctxt);
                }
                else if (c.Items.Kind == 2)
                {
                    tempResult = ItemsPropMatcher.Matcher.MultiMatchCompound(c.Items.Value2, currBs, ctxt);
                }
                else
                {
                    yield break;
                }
                foreach (var bs_1 in tempResult)
                {
                    currBs = bs_1;
                    yield return currBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraInmemoryText _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                this.ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraAutomaticStoreInMatcher : BaseTypeMatcher
        {
            private OptionMatcher StoreInPropMatcher;

            public OraAutomaticStoreInMatcher(OptionMatcher StoreInPropMatcher)
            {
                this.StoreInPropMatcher = StoreInPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraAutomaticStoreIn))
                {
                    return MatchResult.Fail;
                }
                var c = (OraAutomaticStoreIn)compound;
                IMatchResult currBs = new MatchResult(true);
                IMatchResult tempMatch;
                if (c.StoreIn.HasValue && StoreInPropMatcher.Specified)
                {
                    tempMatch = StoreInPropMatcher.Matcher.MatchCompound(c.StoreIn.Value);
                }
                else if (!c.StoreIn.HasValue && !StoreInPropMatcher.Specified)
                {
                    tempMatch = new MatchResult(true);
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraAutomaticStoreIn))
                {
                    yield break;
                }
                var c = (OraAutomaticStoreIn)compound;
                IEnumerable<IMatchResult> tempResult;
                if (c.StoreIn.HasValue && StoreInPropMatcher.Specified)
                {
                    tempResult = StoreInPropMatcher.Matcher.MultiMatchCompound(c.StoreIn.Value, currBs, ctxt);
                }
                else if (!c.StoreIn.HasValue && !StoreInPropMatcher.Specified)
                {
                    tempResult = MatchResult.SingleElementSequence(currBs);
                }
                else
                {
                    yield break;
                }
                foreach (var bs_1 in tempResult)
                {
                    currBs = bs_1;
                    yield return currBs;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraAutomaticStoreIn _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StoreIn` :");
                this.StoreInPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraCommonListPartitionMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnsPropMatcher;
            private OptionMatcher AutomaticPropMatcher;

            public OraCommonListPartitionMatcher(IMatcher ColumnsPropMatcher, OptionMatcher AutomaticPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.AutomaticPropMatcher = AutomaticPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraCommonListPartition))
                {
                    return MatchResult.Fail;
                }
                var c = (OraCommonListPartition)compound;
                IMatchResult currBs = new MatchResult(true);
                var tempMatch = ColumnsPropMatcher.MatchCompound(c.Columns);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                if (c.Automatic.HasValue && AutomaticPropMatcher.Specified)
                {
                    tempMatch = AutomaticPropMatcher.Matcher.MatchCompound(c.Automatic.Value);
                }
                else if (!c.Automatic.HasValue && !AutomaticPropMatcher.Specified)
                {
                    tempMatch = new MatchResult(true);
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is OraCommonListPartition))
                {
                    yield break;
                }
                var c = (OraCommonListPartition)compound;
                foreach (var bs_1 in ColumnsPropMatcher.MultiMatchCompound(c.Columns, currBs, ctxt))
                {
                    currBs = bs_1;
                    IEnumerable<IMatchResult> tempResult;
                    if (c.Automatic.HasValue && AutomaticPropMatcher.Specified)
                    {
                        tempResult = AutomaticPropMatcher.Matcher.MultiMatchCompound(c.Automatic.Value, currBs, ctxt);
                    }
                    else if (!c.Automatic.HasValue && !AutomaticPropMatcher.Specified)
                    {
                        tempResult = MatchResult.SingleElementSequence(currBs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (var bs_2 in tempResult)
                    {
                        currBs = bs_2;
                        yield return currBs;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCommonListPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Columns` :");
                this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Automatic` :");
                this.AutomaticPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraCompositeHashPartitionMatcher : BaseTypeMatcher
        {
            private IMatcher ColumnsPropMatcher;
            private OptionMatcher SubPartitionByRangeOrListOrHashPropMatcher;
            private ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher;

            public OraCompositeHashPartitionMatcher(IMatcher ColumnsPropMatcher, OptionMatcher SubPartitionByRangeOrListOrHashPropMatcher, ChoiceMatcher IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher)
            {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
                this.SubPartitionByRangeOrListOrHashPropMatcher = SubPartitionByRangeOrListOrHashPropMatcher;
                this.IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is OraCompositeHashPartition))
                {
                    return MatchResult.Fail;
                }
                var c = (OraCompositeHashPartition)compound;
                IMatchResult currBs = new MatchResult(true);
                var tempMatch = ColumnsPropMatcher.MatchCompound(c.Columns);
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                if (c.SubPartitionByRangeOrListOrHash.HasValue && SubPartitionByRangeOrListOrHashPropMatcher.Specified)
                {
                    tempMatch = SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MatchCompound(c.SubPartitionByRangeOrListOrHash.Value);
                }
                else if (!c.SubPartitionByRangeOrListOrHash.HasValue && !SubPartitionByRangeOrListOrHashPropMatcher.Specified)
                {
                    tempMatch = new MatchResult(true);
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Kind)
                {
                    if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 1)
                    {
                        tempMatch = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1);
                    }
                    else if (c.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 2)
                    {
                        tempMatch = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MatchCompound(c.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2);
                    }
                    else
                    {
                        tempMatch = MatchResult.Fail;
                    }
                }
                else
                {
                    tempMatch = MatchResult.Fail;
                }
                if (!tempMatch.Success)
                {
                    return tempMatch;
                }
                currBs = currBs.Combine(tempMatch);
                return currBs;
            }
        }
    }
}
