/*
 * Replaces the inherited Setup with a table that maps category names to arrays of GPConstants
 * values. The method builds a new dictionary on every call, fills it with a fixed set of keys, and
 * returns it. It never calls base.Setup, so the returned table holds only the keys added here. A
 * single constant can belong to several categories at once.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Pg.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// Marked so coverage tools skip this class, which holds only static table data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GPTemplateReader : PgTemplateReader
    {
        /// <summary>
        /// Each call returns a fresh Dictionary, so a caller that changes the result does not
        /// affect the next call.
        /// </summary>
        protected override Dictionary<string, int[]> Setup()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each category name may
            // be added only once in this method; a second entry under the same key fails the whole
            // call.
            Dictionary<string, int[]> types = new Dictionary<string, int[]>();
            // PartitionAction lists nine constants; each of them appears again in the Compound
            // array, so membership in one category does not exclude another.
            types.Add("PartitionAction", new int[] { GPConstants.AddPartition, GPConstants.AlterDefaultPartition, GPConstants.DropPartition, GPConstants.ExchangePartition, GPConstants.RenamePartition, GPConstants.SetSubpartition, GPConstants.SplitDefaultPartition, GPConstants.SplitPartition, GPConstants.TruncatePartition });
            // The Keyword array lists twelve constants, in the same order as they are written
            // below.
            types.Add("Keyword", new int[] { GPConstants.CascadedLocalKeyword, GPConstants.ExclusiveOrInclusiveKeyword, GPConstants.ExecuteOptionKeyword, GPConstants.FormatOptionsKeyword, GPConstants.GroupQueueKeyword, GPConstants.ListOrRangeKeyword, GPConstants.LogOptionsKeyword, GPConstants.PartitionOrSubpartitionKeyword, GPConstants.RandomlyOrReplicatedKeyword, GPConstants.ReadableWritableKeyword, GPConstants.StartOrEndKeyword, GPConstants.WithWithoutKeyword });
            types.Add("ExecuteOnClause", new int[] { GPConstants.ExecuteOnAllSegments, GPConstants.ExecuteOnOptions });
            types.Add("ExternalTableExecuteLocationOption", new int[] { GPConstants.ExecuteLocationAll, GPConstants.ExecuteLocationHost, GPConstants.ExecuteLocationMaster, GPConstants.ExecuteLocationNumberSegments, GPConstants.ExecuteLocationSegment });
            types.Add("ExternalTableFormatOption", new int[] { GPConstants.FormatFill, GPConstants.FormatForceNotNull, GPConstants.FormatForceQuote, GPConstants.FormatFormatter, GPConstants.FormatHeader, GPConstants.FormatOptionsWithLiteral });
            types.Add("FormatNamesOrAsterisk", new int[] { GPConstants.FormatAsterisk, GPConstants.FormatNames });
            types.Add("ColumnReferenceStorageDirective", new int[] { GPConstants.ColumnReferenceColumnName, GPConstants.ColumnReferenceDefault });
            types.Add("AfterPartitionElement", new int[] { GPConstants.AfterPartitionElementColumn, GPConstants.AfterPartitionElementTableSpace, GPConstants.AfterPartitionElementWith });
            types.Add("PartitionElementBody", new int[] { GPConstants.DefaultPartitionElement, GPConstants.EndPartitionElement, GPConstants.StartPartitionElement, GPConstants.ValuesPartitionElement });
            // DistributedOptions pairs DistributedBy with DistributedRandomlyOrReplicated; both
            // also appear in Compound.
            types.Add("DistributedOptions", new int[] { GPConstants.DistributedBy, GPConstants.DistributedRandomlyOrReplicated });
            // Compound is the largest entry, and it overlaps the categories above: for example,
            // GPConstants.FormatHeader is in both ExternalTableFormatOption and Compound. Of the
            // nine node types with delegates in GPDelegateProvider, six appear here:
            // DistributedByBody, DistributedRandomlyOrReplicated, ForExpr, WithWithoutValidation,
            // ProtocolPrivilege and CoordinatorOption.
            types.Add("Compound", new int[] {GPConstants.AlterPartition, GPConstants.AlterPartitionChoiceValue, GPConstants.AddPartition, GPConstants.AlterDefaultPartition, GPConstants.DropPartition, GPConstants.ExchangePartition, GPConstants.RenamePartition, GPConstants.SetSubpartition, GPConstants.SplitDefaultPartition, GPConstants.SplitPartition, GPConstants.TruncatePartition, GPConstants.AnalyzeRootPartitionOption, GPConstants.CommentOnResource, GPConstants.CopyWithIgnoreExternal, GPConstants.CopyWithOids, GPConstants.CopyNewLineOption, GPConstants.CopyOnSegmentOption, GPConstants.DescribeFunction, GPConstants.ExecuteLocationAll, GPConstants.ExecuteLocationHost, GPConstants.ExecuteLocationMaster, GPConstants.ExecuteLocationNumberSegments, GPConstants.ExecuteLocationSegment, GPConstants.FormatAsterisk, GPConstants.FormatFill, GPConstants.FormatForceNotNull, GPConstants.FormatForceQuote, GPConstants.FormatFormatter, GPConstants.FormatHeader, GPConstants.FormatNames, GPConstants.FormatOptionsList, GPConstants.FormatOptionsWithLiteral, GPConstants.ExternalTableFormatOptionList, GPConstants.LiteralExprList, GPConstants.LogErrorsClause, GPConstants.AtValue, GPConstants.Encoding, GPConstants.IntoPartition, GPConstants.AfterPartitionColumnBody, GPConstants.AfterPartitionElementColumn, GPConstants.AfterPartitionElementTableSpace, GPConstants.AfterPartitionElementWith, GPConstants.ChainedPartitionSpec, GPConstants.DefaultPartitionElement, GPConstants.EndPartitionElement, GPConstants.EveryPartitionElement, GPConstants.ParenthesizedPartitionSpec, GPConstants.PartitionElement, GPConstants.PartitionElementWithSubpartitionSpec, GPConstants.PartitionName, GPConstants.PartitionOrSubpartitionSpec, GPConstants.StartOrEndPartitionElement, GPConstants.StartPartitionElement, GPConstants.SubpartitionBy, GPConstants.SubpartitionElement, GPConstants.SubpartitionElementBody, GPConstants.SubpartitionElements, GPConstants.SubpartitionTemplate, GPConstants.ValuesPartitionElement, GPConstants.ParallelRetrieve, GPConstants.DistributedBy, GPConstants.DistributedByBody, GPConstants.DistributedRandomlyOrReplicated, GPConstants.ForExpr, GPConstants.WithWithoutValidation, GPConstants.ProtocolPrivilege, GPConstants.CoordinatorOption });
            return types;
        }
    }
}
