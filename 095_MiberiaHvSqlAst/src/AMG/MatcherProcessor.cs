/*
 * Turns Hv syntax-tree nodes into matcher trees. Each Prepare...Matcher method casts the ICompound
 * it receives to one node type and prepares one child matcher per field, in the order the fields
 * are listed. It then passes those matchers positionally to the matching Create...Matcher method
 * on Factory. Required fields go through PrepareTypeMatcher or PrepareAtomValueMatcher, and lists
 * go through PrepareCompoundSequenceTypeMatcher. Optional fields are wrapped by
 * PrepareOptionTypeMatcher around an inner matcher, or around null when the field has no value.
 * Every call passes the same ctxt down, and all methods are virtual so a subclass can replace the
 * matcher for one node kind.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Miberia.Hv.Sql.Ast;

namespace Miberia.Hv.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the HvDropPartition matcher from IfExists, PartitionClauses, IgnoreProtection and
        /// Purge, in that order. The factory takes its arguments by position, so this order must
        /// stay aligned with the parameters of CreateHvDropPartitionMatcher.
        /// </summary>
        public virtual IMatcher PrepareDropPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The direct cast throws InvalidCastException if a node of another type arrives here,
            // so callers must route only HvDropPartition nodes to this method.
            var hvDropPartition = (HvDropPartition)xP;
            // An optional field becomes null when HasValue is false and a prepared matcher
            // otherwise, and PrepareOptionTypeMatcher then wraps it. The flag is true for fields
            // prepared with PrepareTypeMatcher and false for those prepared with
            // PrepareAtomValueMatcher, and that pairing holds for every call in this file.
            // Example: with IfExists absent and Purge present, the first wrapper gets (true, null)
            // and the last gets (false, the atom matcher for Purge).
            return this.Factory.CreateHvDropPartitionMatcher(
                this.PrepareOptionTypeMatcher(true, hvDropPartition.IfExists.HasValue ? PrepareTypeMatcher(hvDropPartition.IfExists.Value, ctxt) : null),
                this.PrepareCompoundSequenceTypeMatcher(hvDropPartition.PartitionClauses, ctxt),
                this.PrepareOptionTypeMatcher(true, hvDropPartition.IgnoreProtection.HasValue ? PrepareTypeMatcher(hvDropPartition.IgnoreProtection.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, hvDropPartition.Purge.HasValue ? PrepareAtomValueMatcher(hvDropPartition.Purge.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// None of the node's content is passed to the factory, so the matcher is built with no
        /// arguments. The cast still throws InvalidCastException for any other node type.
        /// </summary>
        public virtual IMatcher PrepareIgnoreProtectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvIgnoreProtection = (HvIgnoreProtection)xP;
            return this.Factory.CreateHvIgnoreProtectionMatcher(
            );
        }

        /// <summary>
        /// Both fields are required, so neither is wrapped. SetUnsetKeyword is matched as an atom
        /// value and TableProperties through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareSetTablePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvSetTableProperties = (HvSetTableProperties)xP;
            return this.Factory.CreateHvSetTablePropertiesMatcher(
                this.PrepareAtomValueMatcher(hvSetTableProperties.SetUnsetKeyword, ctxt),
                this.PrepareTypeMatcher(hvSetTableProperties.TableProperties, ctxt)
            );
        }

        /// <summary>
        /// Name and ComputeStatistics are required. Only PartitionClause is optional, and it is
        /// wrapped with the flag set to true because its inner matcher comes from
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareAnalyzeTableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvAnalyzeTable = (HvAnalyzeTable)xP;
            return this.Factory.CreateHvAnalyzeTableMatcher(
                this.PrepareTypeMatcher(hvAnalyzeTable.Name, ctxt),
                this.PrepareOptionTypeMatcher(true, hvAnalyzeTable.PartitionClause.HasValue ? PrepareTypeMatcher(hvAnalyzeTable.PartitionClause.Value, ctxt) : null),
                this.PrepareTypeMatcher(hvAnalyzeTable.ComputeStatistics, ctxt)
            );
        }

        /// <summary>
        /// The single optional ForClause is always wrapped. When it is absent, the factory receives
        /// whatever PrepareOptionTypeMatcher returns for (true, null), not a bare null.
        /// </summary>
        public virtual IMatcher PrepareComputeStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvComputeStatistics = (HvComputeStatistics)xP;
            return this.Factory.CreateHvComputeStatisticsMatcher(
                this.PrepareOptionTypeMatcher(true, hvComputeStatistics.ForClause.HasValue ? PrepareTypeMatcher(hvComputeStatistics.ForClause.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Both fields are optional but of different kinds. All is an atom value and is wrapped
        /// with false, while ColumnNames is prepared with PrepareTypeMatcher and wrapped with true.
        /// </summary>
        public virtual IMatcher PrepareForClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvForClause = (HvForClause)xP;
            return this.Factory.CreateHvForClauseMatcher(
                this.PrepareOptionTypeMatcher(false, hvForClause.All.HasValue ? PrepareAtomValueMatcher(hvForClause.All.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, hvForClause.ColumnNames.HasValue ? PrepareTypeMatcher(hvForClause.ColumnNames.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The five arguments mix every helper: two optional type matchers, one sequence, one
        /// optional atom and the required TableSubquery. C# evaluates arguments left to right, so
        /// the child matchers are prepared in exactly this order against the shared ctxt.
        /// </summary>
        public virtual IMatcher PrepareAsSelectTableContentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvAsSelectTableContent = (HvAsSelectTableContent)xP;
            return this.Factory.CreateHvAsSelectTableContentMatcher(
                this.PrepareOptionTypeMatcher(true, hvAsSelectTableContent.ColumnNameList.HasValue ? PrepareTypeMatcher(hvAsSelectTableContent.ColumnNameList.Value, ctxt) : null),
                this.PrepareCompoundSequenceTypeMatcher(hvAsSelectTableContent.TableOptions, ctxt),
                this.PrepareOptionTypeMatcher(false, hvAsSelectTableContent.Aas.HasValue ? PrepareAtomValueMatcher(hvAsSelectTableContent.Aas.Value, ctxt) : null),
                this.PrepareTypeMatcher(hvAsSelectTableContent.TableSubquery, ctxt),
                this.PrepareOptionTypeMatcher(true, hvAsSelectTableContent.WithOrWithoutData.HasValue ? PrepareTypeMatcher(hvAsSelectTableContent.WithOrWithoutData.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Both fields are optional atom values, so both wrappers use false. A node with neither
        /// Novalidate nor RelyOrNorely set yields two (false, null) wrappers.
        /// </summary>
        public virtual IMatcher PrepareDisableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDisableOption = (HvDisableOption)xP;
            return this.Factory.CreateHvDisableOptionMatcher(
                this.PrepareOptionTypeMatcher(false, hvDisableOption.Novalidate.HasValue ? PrepareAtomValueMatcher(hvDisableOption.Novalidate.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, hvDisableOption.RelyOrNorely.HasValue ? PrepareAtomValueMatcher(hvDisableOption.RelyOrNorely.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// No field of the node reaches the factory, so the matcher takes no arguments. Only the
        /// cast's type check depends on the input.
        /// </summary>
        public virtual IMatcher PrepareEnableOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvEnableOption = (HvEnableOption)xP;
            return this.Factory.CreateHvEnableOptionMatcher(
            );
        }

        /// <summary>
        /// Properties is the only field and is required, so it goes straight through
        /// PrepareTypeMatcher without an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareWithSerdePropertiesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvWithSerdeProperties = (HvWithSerdeProperties)xP;
            return this.Factory.CreateHvWithSerdePropertiesMatcher(
                this.PrepareTypeMatcher(hvWithSerdeProperties.Properties, ctxt)
            );
        }

        /// <summary>
        /// SearchCondition and EnableOrDisableOption are both optional type matchers. A node with
        /// neither set produces a matcher built from two (true, null) wrappers.
        /// </summary>
        public virtual IMatcher PrepareCheckConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvCheckConstraintDefinition = (HvCheckConstraintDefinition)xP;
            return this.Factory.CreateHvCheckConstraintDefinitionMatcher(
                this.PrepareOptionTypeMatcher(true, hvCheckConstraintDefinition.SearchCondition.HasValue ? PrepareTypeMatcher(hvCheckConstraintDefinition.SearchCondition.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, hvCheckConstraintDefinition.EnableOrDisableOption.HasValue ? PrepareTypeMatcher(hvCheckConstraintDefinition.EnableOrDisableOption.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// ReferencingColumnList and ReferencesSpecification are required. Comma is an optional
        /// atom, and ReferencingPeriodSpecification and DisableOption are optional type matchers.
        /// The calls written without this resolve to the same instance methods as those with it.
        /// </summary>
        public virtual IMatcher PrepareReferentialConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvReferentialConstraintDefinition = (HvReferentialConstraintDefinition)xP;
            return this.Factory.CreateHvReferentialConstraintDefinitionMatcher(
                PrepareTypeMatcher(hvReferentialConstraintDefinition.ReferencingColumnList, ctxt),
                this.PrepareOptionTypeMatcher(false, hvReferentialConstraintDefinition.Comma.HasValue ? PrepareAtomValueMatcher(hvReferentialConstraintDefinition.Comma.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, hvReferentialConstraintDefinition.ReferencingPeriodSpecification.HasValue ? PrepareTypeMatcher(hvReferentialConstraintDefinition.ReferencingPeriodSpecification.Value, ctxt) : null),
                PrepareTypeMatcher(hvReferentialConstraintDefinition.ReferencesSpecification, ctxt),
                this.PrepareOptionTypeMatcher(true, hvReferentialConstraintDefinition.DisableOption.HasValue ? PrepareTypeMatcher(hvReferentialConstraintDefinition.DisableOption.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// ColumnList goes through PrepareCompoundSequenceTypeMatcher here, while SkewedBy's
        /// ColumnList uses PrepareTypeMatcher, so the helper follows each node's field type rather
        /// than the field name. Lpar and Rpar are wrapped independently, so this method accepts
        /// either one being absent on its own.
        /// </summary>
        public virtual IMatcher PrepareUniqueConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvUniqueConstraintDefinition = (HvUniqueConstraintDefinition)xP;
            return this.Factory.CreateHvUniqueConstraintDefinitionMatcher(
                this.PrepareTypeMatcher(hvUniqueConstraintDefinition.Unique, ctxt),
                this.PrepareOptionTypeMatcher(false, hvUniqueConstraintDefinition.Lpar.HasValue ? PrepareAtomValueMatcher(hvUniqueConstraintDefinition.Lpar.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(hvUniqueConstraintDefinition.ColumnList, ctxt),
                this.PrepareOptionTypeMatcher(true, hvUniqueConstraintDefinition.OverlapsSpecification.HasValue ? PrepareTypeMatcher(hvUniqueConstraintDefinition.OverlapsSpecification.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(false, hvUniqueConstraintDefinition.Rpar.HasValue ? PrepareAtomValueMatcher(hvUniqueConstraintDefinition.Rpar.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, hvUniqueConstraintDefinition.DisableOption.HasValue ? PrepareTypeMatcher(hvUniqueConstraintDefinition.DisableOption.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// The matcher is built with no arguments because nothing from the node is handed to the
        /// factory.
        /// </summary>
        public virtual IMatcher PrepareClusteredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvClustered = (HvClustered)xP;
            return this.Factory.CreateHvClusteredMatcher(
            );
        }

        /// <summary>
        /// ElementList is a sequence placed between the optional Lpar and Rpar atoms. NumBuckets is
        /// a required atom value that comes after the optional SortedBy, matching the factory's
        /// parameter order.
        /// </summary>
        public virtual IMatcher PrepareClusteredByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvClusteredBy = (HvClusteredBy)xP;
            return this.Factory.CreateHvClusteredByMatcher(
                this.PrepareTypeMatcher(hvClusteredBy.Cluster, ctxt),
                this.PrepareOptionTypeMatcher(false, hvClusteredBy.Lpar.HasValue ? PrepareAtomValueMatcher(hvClusteredBy.Lpar.Value, ctxt) : null),
                this.PrepareCompoundSequenceTypeMatcher(hvClusteredBy.ElementList, ctxt),
                this.PrepareOptionTypeMatcher(false, hvClusteredBy.Rpar.HasValue ? PrepareAtomValueMatcher(hvClusteredBy.Rpar.Value, ctxt) : null),
                this.PrepareOptionTypeMatcher(true, hvClusteredBy.SortedBy.HasValue ? PrepareTypeMatcher(hvClusteredBy.SortedBy.Value, ctxt) : null),
                this.PrepareAtomValueMatcher(hvClusteredBy.NumBuckets, ctxt)
            );
        }

        /// <summary>
        /// Both class names are required atom values, passed input first and output second.
        /// </summary>
        public virtual IMatcher PrepareInputFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvInputFormat = (HvInputFormat)xP;
            return this.Factory.CreateHvInputFormatMatcher(
                this.PrepareAtomValueMatcher(hvInputFormat.InputClassName, ctxt),
                this.PrepareAtomValueMatcher(hvInputFormat.OutputClassName, ctxt)
            );
        }

        /// <summary>
        /// Path is required and prepared as a type matcher, so the location matcher always has
        /// exactly one child.
        /// </summary>
        public virtual IMatcher PrepareLocationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvLocation = (HvLocation)xP;
            return this.Factory.CreateHvLocationMatcher(
                this.PrepareTypeMatcher(hvLocation.Path, ctxt)
            );
        }

        /// <summary>
        /// Columns is a sequence, so the child matcher is built by
        /// PrepareCompoundSequenceTypeMatcher over the whole list.
        /// </summary>
        public virtual IMatcher PreparePartitionedByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvPartitionedBy = (HvPartitionedBy)xP;
            return this.Factory.CreateHvPartitionedByMatcher(
                this.PrepareCompoundSequenceTypeMatcher(hvPartitionedBy.Columns, ctxt)
            );
        }

        /// <summary>
        /// ColumnList is a single compound and OnValues is a sequence. The optional StoredAs is
        /// wrapped with true because it is a type matcher.
        /// </summary>
        public virtual IMatcher PrepareSkewedByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvSkewedBy = (HvSkewedBy)xP;
            return this.Factory.CreateHvSkewedByMatcher(
                this.PrepareTypeMatcher(hvSkewedBy.ColumnList, ctxt),
                this.PrepareCompoundSequenceTypeMatcher(hvSkewedBy.OnValues, ctxt),
                this.PrepareOptionTypeMatcher(true, hvSkewedBy.StoredAs.HasValue ? PrepareTypeMatcher(hvSkewedBy.StoredAs.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Like PartitionedBy, this node passes only its Columns sequence to the factory.
        /// </summary>
        public virtual IMatcher PrepareSortedByMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvSortedBy = (HvSortedBy)xP;
            return this.Factory.CreateHvSortedByMatcher(
                this.PrepareCompoundSequenceTypeMatcher(hvSortedBy.Columns, ctxt)
            );
        }

        /// <summary>
        /// AsOrBy is a required atom, and StoredOption is a required compound prepared through
        /// PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareStoredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvStored = (HvStored)xP;
            return this.Factory.CreateHvStoredMatcher(
                this.PrepareAtomValueMatcher(hvStored.AsOrBy, ctxt),
                this.PrepareTypeMatcher(hvStored.StoredOption, ctxt)
            );
        }

        /// <summary>
        /// StoredAsKeyword is the node's only matched field and is prepared as an atom value.
        /// </summary>
        public virtual IMatcher PrepareStoredAsFileTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvStoredAsFileType = (HvStoredAsFileType)xP;
            return this.Factory.CreateHvStoredAsFileTypeMatcher(
                this.PrepareAtomValueMatcher(hvStoredAsFileType.StoredAsKeyword, ctxt)
            );
        }

        /// <summary>
        /// ClassName is a required atom. WithSerdeProperties is optional, and when present it is
        /// prepared by PrepareTypeMatcher, which is why its wrapper flag is true.
        /// </summary>
        public virtual IMatcher PrepareStoredByBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvStoredByBody = (HvStoredByBody)xP;
            return this.Factory.CreateHvStoredByBodyMatcher(
                this.PrepareAtomValueMatcher(hvStoredByBody.ClassName, ctxt),
                this.PrepareOptionTypeMatcher(true, hvStoredByBody.WithSerdeProperties.HasValue ? PrepareTypeMatcher(hvStoredByBody.WithSerdeProperties.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// TableComment is required and prepared as a type matcher, not an atom, even though it is
        /// a single value.
        /// </summary>
        public virtual IMatcher PrepareTableCommentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvTableComment = (HvTableComment)xP;
            return this.Factory.CreateHvTableCommentMatcher(
                this.PrepareTypeMatcher(hvTableComment.TableComment, ctxt)
            );
        }

        /// <summary>
        /// Body is the only field here, as it is for the Lines, MapKeys and Null variants below.
        /// DelimitedFields differs by adding the optional Escaped.
        /// </summary>
        public virtual IMatcher PrepareDelimitedCollectionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedCollection = (HvDelimitedCollection)xP;
            return this.Factory.CreateHvDelimitedCollectionMatcher(
                this.PrepareTypeMatcher(hvDelimitedCollection.Body, ctxt)
            );
        }

        /// <summary>
        /// Escaped is wrapped with true because it is an HvEscaped-style compound prepared through
        /// PrepareTypeMatcher, not an atom.
        /// </summary>
        public virtual IMatcher PrepareDelimitedFieldsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedFields = (HvDelimitedFields)xP;
            return this.Factory.CreateHvDelimitedFieldsMatcher(
                this.PrepareTypeMatcher(hvDelimitedFields.Body, ctxt),
                this.PrepareOptionTypeMatcher(true, hvDelimitedFields.Escaped.HasValue ? PrepareTypeMatcher(hvDelimitedFields.Escaped.Value, ctxt) : null)
            );
        }

        public virtual IMatcher PrepareDelimitedLinesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedLines = (HvDelimitedLines)xP;
            return this.Factory.CreateHvDelimitedLinesMatcher(
                this.PrepareTypeMatcher(hvDelimitedLines.Body, ctxt)
            );
        }

        public virtual IMatcher PrepareDelimitedMapKeysMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedMapKeys = (HvDelimitedMapKeys)xP;
            return this.Factory.CreateHvDelimitedMapKeysMatcher(
                this.PrepareTypeMatcher(hvDelimitedMapKeys.Body, ctxt)
            );
        }

        public virtual IMatcher PrepareDelimitedNullMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedNull = (HvDelimitedNull)xP;
            return this.Factory.CreateHvDelimitedNullMatcher(
                this.PrepareTypeMatcher(hvDelimitedNull.Body, ctxt)
            );
        }

        /// <summary>
        /// DefinedTerminated and AsOrBy are atom values, and Char is prepared as a compound. The
        /// argument order must match CreateHvDelimitedOptionBodyMatcher.
        /// </summary>
        public virtual IMatcher PrepareDelimitedOptionBodyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvDelimitedOptionBody = (HvDelimitedOptionBody)xP;
            return this.Factory.CreateHvDelimitedOptionBodyMatcher(
                this.PrepareAtomValueMatcher(hvDelimitedOptionBody.DefinedTerminated, ctxt),
                this.PrepareAtomValueMatcher(hvDelimitedOptionBody.AsOrBy, ctxt),
                this.PrepareTypeMatcher(hvDelimitedOptionBody.Char, ctxt)
            );
        }

        /// <summary>
        /// Char is required, so the escape matcher always wraps exactly one type matcher.
        /// </summary>
        public virtual IMatcher PrepareEscapedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvEscaped = (HvEscaped)xP;
            return this.Factory.CreateHvEscapedMatcher(
                this.PrepareTypeMatcher(hvEscaped.Char, ctxt)
            );
        }

        /// <summary>
        /// RowFormatOption is required and prepared through PrepareTypeMatcher, leaving the choice
        /// between delimited and serde forms to that call.
        /// </summary>
        public virtual IMatcher PrepareRowFormatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvRowFormat = (HvRowFormat)xP;
            return this.Factory.CreateHvRowFormatMatcher(
                this.PrepareTypeMatcher(hvRowFormat.RowFormatOption, ctxt)
            );
        }

        /// <summary>
        /// DelimitedBody is a sequence, so every delimited option on the node is matched in list
        /// order by one sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareRowFormatDelimitedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvRowFormatDelimited = (HvRowFormatDelimited)xP;
            return this.Factory.CreateHvRowFormatDelimitedMatcher(
                this.PrepareCompoundSequenceTypeMatcher(hvRowFormatDelimited.DelimitedBody, ctxt)
            );
        }

        /// <summary>
        /// SerdeName is a required atom. WithSerdeProperties is the same optional compound handled
        /// in PrepareStoredByBodyMatcher, wrapped with true.
        /// </summary>
        public virtual IMatcher PrepareRowFormatSerdeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvRowFormatSerde = (HvRowFormatSerde)xP;
            return this.Factory.CreateHvRowFormatSerdeMatcher(
                this.PrepareAtomValueMatcher(hvRowFormatSerde.SerdeName, ctxt),
                this.PrepareOptionTypeMatcher(true, hvRowFormatSerde.WithSerdeProperties.HasValue ? PrepareTypeMatcher(hvRowFormatSerde.WithSerdeProperties.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// All three fields are required compounds, so no option wrapper is involved and the
        /// factory receives three type matchers.
        /// </summary>
        public virtual IMatcher PrepareAllocateCursorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvAllocateCursor = (HvAllocateCursor)xP;
            return this.Factory.CreateHvAllocateCursorMatcher(
                this.PrepareTypeMatcher(hvAllocateCursor.CursorName, ctxt),
                this.PrepareTypeMatcher(hvAllocateCursor.ProcedureOrResult, ctxt),
                this.PrepareTypeMatcher(hvAllocateCursor.LocatorName, ctxt)
            );
        }

        /// <summary>
        /// The matcher is built with no arguments, so nothing beyond the cast depends on the node.
        /// </summary>
        public virtual IMatcher PrepareAllocateCursorProcedureMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvAllocateCursorProcedure = (HvAllocateCursorProcedure)xP;
            return this.Factory.CreateHvAllocateCursorProcedureMatcher(
            );
        }

        /// <summary>
        /// Like the procedure variant, this produces a matcher from no arguments.
        /// </summary>
        public virtual IMatcher PrepareAllocateCursorResultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var hvAllocateCursorResult = (HvAllocateCursorResult)xP;
            return this.Factory.CreateHvAllocateCursorResultMatcher(
            );
        }

    }
}
