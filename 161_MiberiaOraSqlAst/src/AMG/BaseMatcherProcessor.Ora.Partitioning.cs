/*
 * Builds matcher objects for Oracle partitioning syntax nodes. Each virtual method casts the
 * incoming compound to one concrete node type, prepares a matcher for each of that node's
 * children, and passes those matchers, in order, to the corresponding Factory.Create...Matcher
 * call. Children are prepared through five helpers: PrepareTypeMatcher for nested nodes,
 * PrepareAtomValueMatcher for atoms, PrepareOptionTypeMatcher for parts that may be absent,
 * PrepareChoiceTypeMatcher for two-way alternatives and PrepareCompoundSequenceTypeMatcher for
 * lists. The same ctxt is threaded through every helper call. C# evaluates arguments left to
 * right, so child matchers are always prepared in the order the factory receives them.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		
        /// <summary>
        /// Expr is always prepared, while Store goes through the optional pattern used across this
        /// file: when Store.HasValue is false, null stands in for the inner matcher and Store.Value
        /// is never read. Either way PrepareOptionTypeMatcher still produces the second argument,
        /// so the factory is always called with two matchers.
        /// </summary>
        public virtual IMatcher PreparePartitionByIntervalMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // A direct cast, not "as": if xP is any other compound type this throws
            // InvalidCastException, so only OraPartitionByInterval nodes may be routed here. The
            // same holds for every cast below.
            var n = (OraPartitionByInterval)xP;
            return Factory.CreateOraPartitionByIntervalMatcher(PrepareTypeMatcher(n.Expr, ctxt), PrepareOptionTypeMatcher(true, n.Store.HasValue ? PrepareTypeMatcher(n.Store.Value, ctxt) : null));
        }

        /// <summary>
        /// Mirrors the interval method. Columns is required, and the interval part is wrapped as an
        /// option whose inner matcher is null when Interval has no value.
        /// </summary>
        public virtual IMatcher PreparePartitionByRangeMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraPartitionByRange)xP;
            return Factory.CreateOraPartitionByRangeMatcher(PrepareTypeMatcher(n.Columns, ctxt), PrepareOptionTypeMatcher(true, n.Interval.HasValue ? PrepareTypeMatcher(n.Interval.Value, ctxt) : null));
        }

        /// <summary>
        /// Produces four arguments. RangeValuesClause is the only required one. PartitionName,
        /// TablePartitionDesc and RangePartitionDescOptions are each wrapped as an option, with
        /// null inside when absent.
        /// </summary>
        public virtual IMatcher PrepareRangePartitionDescMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangePartitionDesc)xP;
            return Factory.CreateOraRangePartitionDescMatcher(PrepareOptionTypeMatcher(true, n.PartitionName.HasValue ? PrepareTypeMatcher(n.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(n.RangeValuesClause, ctxt), PrepareOptionTypeMatcher(true, n.TablePartitionDesc.HasValue ? PrepareTypeMatcher(n.TablePartitionDesc.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.RangePartitionDescOptions.HasValue ? PrepareTypeMatcher(n.RangePartitionDescOptions.Value, ctxt) : null));
        }

        /// <summary>
        /// Two-way choice. Kind is cast to int and sent along with the matcher of the selected
        /// branch only. For example, Kind 1 prepares Value1, while Kind 2 (or any other value)
        /// prepares Value2, and the unused branch is never read.
        /// </summary>
        public virtual IMatcher PreparePartitionDescOptionsMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraPartitionDescOptions)xP;
            return Factory.CreateOraPartitionDescOptionsMatcher(PrepareChoiceTypeMatcher((int)(n.RangePartitionDescOptions.Kind), n.RangePartitionDescOptions.Kind == 1 ? PrepareTypeMatcher(n.RangePartitionDescOptions.Value1, ctxt) : PrepareTypeMatcher(n.RangePartitionDescOptions.Value2, ctxt)));
        }

        public virtual IMatcher PrepareReadOnlyClauseMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraReadOnlyClause)xP;
            // OnlyOrWriteKeyword is prepared as an atom, not a nested node, so the factory
            // receives a single atom matcher.
            return Factory.CreateOraReadOnlyClauseMatcher(PrepareAtomValueMatcher(n.OnlyOrWriteKeyword, ctxt));
        }

        /// <summary>
        /// ConstraintName is required. The whole descriptor sequence is optional, and when
        /// ReferencePartitioningDescSequence has no value the option wraps null, not an empty
        /// sequence.
        /// </summary>
        public virtual IMatcher PrepareReferencePartitioningMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraReferencePartitioning)xP;
            return Factory.CreateOraReferencePartitioningMatcher(PrepareTypeMatcher(n.ConstraintName, ctxt), PrepareOptionTypeMatcher(true, n.ReferencePartitioningDescSequence.HasValue ? PrepareTypeMatcher(n.ReferencePartitioningDescSequence.Value, ctxt) : null));
        }

        /// <summary>
        /// Both children are optional, so a node with neither part present still yields two option
        /// matchers, each wrapping null.
        /// </summary>
        public virtual IMatcher PrepareReferencePartitioningDescMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraReferencePartitioningDesc)xP;
            return Factory.CreateOraReferencePartitioningDescMatcher(PrepareOptionTypeMatcher(true, n.PartitionName.HasValue ? PrepareTypeMatcher(n.PartitionName.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.TablePartitionDescription.HasValue ? PrepareTypeMatcher(n.TablePartitionDescription.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareReferencePartitioningDescSequenceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraReferencePartitioningDescSequence)xP;
            // The sequence is passed whole to PrepareCompoundSequenceTypeMatcher. How its elements
            // are visited, or how an empty list is handled, is left to that helper.
            return Factory.CreateOraReferencePartitioningDescSequenceMatcher(PrepareCompoundSequenceTypeMatcher(n.PartitioningDescSequence, ctxt));
        }

        public virtual IMatcher PrepareStoreInMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraStoreIn)xP;
            return Factory.CreateOraStoreInMatcher(PrepareTypeMatcher(n.Tablespaces, ctxt));
        }

        /// <summary>
        /// Same choice pattern as PreparePartitionDescOptionsMatcher. Kind 1 selects Value1 and
        /// every other Kind selects Value2.
        /// </summary>
        public virtual IMatcher PrepareSystemPartitioningMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSystemPartitioning)xP;
            return Factory.CreateOraSystemPartitioningMatcher(PrepareChoiceTypeMatcher((int)(n.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind), n.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 1 ? PrepareTypeMatcher(n.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1, ctxt) : PrepareTypeMatcher(n.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2, ctxt)));
        }

        /// <summary>
        /// Choice between Value1 (Kind 1) and Value2 (otherwise). Both branches are prepared as
        /// nested nodes.
        /// </summary>
        public virtual IMatcher PrepareTableOrIndexCompressionMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTableOrIndexCompression)xP;
            return Factory.CreateOraTableOrIndexCompressionMatcher(PrepareChoiceTypeMatcher((int)(n.TableOrIndexCompression.Kind), n.TableOrIndexCompression.Kind == 1 ? PrepareTypeMatcher(n.TableOrIndexCompression.Value1, ctxt) : PrepareTypeMatcher(n.TableOrIndexCompression.Value2, ctxt)));
        }

        /// <summary>
        /// The branch logic is identical to the compression choice above. Only the node and factory
        /// types differ, so a change to how Kind is tested belongs in both.
        /// </summary>
        public virtual IMatcher PrepareTableOrPrefixCompressionMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTableOrPrefixCompression)xP;
            return Factory.CreateOraTableOrPrefixCompressionMatcher(PrepareChoiceTypeMatcher((int)(n.TableOrPrefixCompression.Kind), n.TableOrPrefixCompression.Kind == 1 ? PrepareTypeMatcher(n.TableOrPrefixCompression.Value1, ctxt) : PrepareTypeMatcher(n.TableOrPrefixCompression.Value2, ctxt)));
        }
        /// <summary>
        /// Wraps one list. The factory receives only the sequence matcher built from
        /// TablePartitionDescriptionSequence.
        /// </summary>
        public virtual IMatcher PrepareTablePartitionDescriptionMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDescription)xP;
            return Factory.CreateOraTablePartitionDescriptionMatcher(PrepareCompoundSequenceTypeMatcher(n.TablePartitionDescriptionSequence, ctxt));
        }

        public virtual IMatcher PreparePartitioningStorageClauseMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraPartitioningStorageClause)xP;
            return Factory.CreateOraPartitioningStorageClauseMatcher(PrepareCompoundSequenceTypeMatcher(n.Items, ctxt));
        }

        /// <summary>
        /// This node's single child is optional. When Tablespace is absent, the factory gets an
        /// option matcher wrapping null.
        /// </summary>
        public virtual IMatcher PreparePartitioningStorageOverFlowMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraPartitioningStorageOverFlow)xP;
            return Factory.CreateOraPartitioningStorageOverFlowMatcher(PrepareOptionTypeMatcher(true, n.Tablespace.HasValue ? PrepareTypeMatcher(n.Tablespace.Value, ctxt) : null));
        }

        /// <summary>
        /// Unlike most choices here, the branches are of different kinds. Kind 1 prepares Value1 as
        /// an atom through PrepareAtomValueMatcher, while any other Kind prepares Value2 as a
        /// nested node.
        /// </summary>
        public virtual IMatcher PrepareLiteralOrMaxValueMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraLiteralOrMaxValue)xP;
            return Factory.CreateOraLiteralOrMaxValueMatcher(PrepareChoiceTypeMatcher((int)(n.MaxvalueOrLiteral.Kind), n.MaxvalueOrLiteral.Kind == 1 ? PrepareAtomValueMatcher(n.MaxvalueOrLiteral.Value1, ctxt) : PrepareTypeMatcher(n.MaxvalueOrLiteral.Value2, ctxt)));
        }

        /// <summary>
        /// Combines a required PartitionByRange node with the list of range partition items,
        /// prepared in that order.
        /// </summary>
        public virtual IMatcher PrepareRangePartitionsMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangePartitions)xP;
            return Factory.CreateOraRangePartitionsMatcher(PrepareTypeMatcher(n.PartitionByRange, ctxt), PrepareCompoundSequenceTypeMatcher(n.Items, ctxt));
        }

        /// <summary>
        /// Has the same shape as PrepareRangePartitionDescMatcher, with a required
        /// RangeValuesClause between optional parts. The last option here is
        /// ExternalParSubpartDataProps, so the two factories take different fourth children.
        /// </summary>
        public virtual IMatcher PrepareRangePartitionsItemFromSequenceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangePartitionsItemFromSequence)xP;
            return Factory.CreateOraRangePartitionsItemFromSequenceMatcher(PrepareOptionTypeMatcher(true, n.PartitionName.HasValue ? PrepareTypeMatcher(n.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(n.RangeValuesClause, ctxt), PrepareOptionTypeMatcher(true, n.TablePartitionDescription.HasValue ? PrepareTypeMatcher(n.TablePartitionDescription.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.ExternalParSubpartDataProps.HasValue ? PrepareTypeMatcher(n.ExternalParSubpartDataProps.Value, ctxt) : null));
        }

        /// <summary>
        /// The values of the clause arrive as one sequence. Each element is handled inside
        /// PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareRangeValuesClauseMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangeValuesClause)xP;
            return Factory.CreateOraRangeValuesClauseMatcher(PrepareCompoundSequenceTypeMatcher(n.Items, ctxt));
        }

        /// <summary>
        /// The next three methods each wrap one required child and hand its matcher straight to the
        /// factory.
        /// </summary>
        public virtual IMatcher PrepareTablePartitionDescriptionLobStorageMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDescriptionLobStorage)xP;
            return Factory.CreateOraTablePartitionDescriptionLobStorageMatcher(PrepareTypeMatcher(n.LobStorageClause, ctxt));
        }

        public virtual IMatcher PrepareTablePartitionDescriptionNestedTableMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDescriptionNestedTable)xP;
            return Factory.CreateOraTablePartitionDescriptionNestedTableMatcher(PrepareTypeMatcher(n.NestedTableColProperties, ctxt));
        }

        public virtual IMatcher PrepareTablePartitionDescriptionVarrayColPropertiesMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDescriptionVarrayColProperties)xP;
            return Factory.CreateOraTablePartitionDescriptionVarrayColPropertiesMatcher(PrepareTypeMatcher(n.VarrayColProperties, ctxt));
        }

        /// <summary>
        /// This is the only method here that passes false, not true, as the first
        /// PrepareOptionTypeMatcher argument. Both parenthesis parts are prepared as atoms, and
        /// either may be absent independently, with null wrapped in its place.
        /// </summary>
        public virtual IMatcher PrepareDirectoryLocationMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraDirectoryLocation)xP;
            return Factory.CreateOraDirectoryLocationMatcher(PrepareOptionTypeMatcher(false, n.Lpar.HasValue ? PrepareAtomValueMatcher(n.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(n.DirectoryLocationSequence, ctxt), PrepareOptionTypeMatcher(false, n.Rpar.HasValue ? PrepareAtomValueMatcher(n.Rpar.Value, ctxt) : null));
        }

        /// <summary>
        /// Passes the subpartition list through as a single sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareIndividualHashSubpartsSequenceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraIndividualHashSubpartsSequence)xP;
            return Factory.CreateOraIndividualHashSubpartsSequenceMatcher(PrepareCompoundSequenceTypeMatcher(n.IndividualHashSubpartsSequence, ctxt));
        }

        /// <summary>
        /// Produces six arguments in a fixed order: optional SubpartitionName, required
        /// ListValuesClause, then optional ReadOnlyClause, IndexingClause, PartitoningStorageClause
        /// and ExternalPartSubpartDataProps. Each absent option wraps null.
        /// </summary>
        public virtual IMatcher PrepareListSubpartitionDescMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraListSubpartitionDesc)xP;
            return Factory.CreateOraListSubpartitionDescMatcher(PrepareOptionTypeMatcher(true, n.SubpartitionName.HasValue ? PrepareTypeMatcher(n.SubpartitionName.Value, ctxt) : null), PrepareTypeMatcher(n.ListValuesClause, ctxt), PrepareOptionTypeMatcher(true, n.ReadOnlyClause.HasValue ? PrepareTypeMatcher(n.ReadOnlyClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.IndexingClause.HasValue ? PrepareTypeMatcher(n.IndexingClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.PartitoningStorageClause.HasValue ? PrepareTypeMatcher(n.PartitoningStorageClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.ExternalPartSubpartDataProps.HasValue ? PrepareTypeMatcher(n.ExternalPartSubpartDataProps.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareListSubpartitionDescSequenceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraListSubpartitionDescSequence)xP;
            return Factory.CreateOraListSubpartitionDescSequenceMatcher(PrepareCompoundSequenceTypeMatcher(n.ListSubpartitionDescSequence, ctxt));
        }

        /// <summary>
        /// This matches the list variant argument for argument, except that RangeValuesClause
        /// replaces ListValuesClause. The optional parts are handled identically in both.
        /// </summary>
        public virtual IMatcher PrepareRangeSubpartitionDescMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangeSubpartitionDesc)xP;
            return Factory.CreateOraRangeSubpartitionDescMatcher(PrepareOptionTypeMatcher(true, n.SubpartitionName.HasValue ? PrepareTypeMatcher(n.SubpartitionName.Value, ctxt) : null), PrepareTypeMatcher(n.RangeValuesClause, ctxt), PrepareOptionTypeMatcher(true, n.ReadOnlyClause.HasValue ? PrepareTypeMatcher(n.ReadOnlyClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.IndexingClause.HasValue ? PrepareTypeMatcher(n.IndexingClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.PartitoningStorageClause.HasValue ? PrepareTypeMatcher(n.PartitoningStorageClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, n.ExternalPartSubpartDataProps.HasValue ? PrepareTypeMatcher(n.ExternalPartSubpartDataProps.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareRangeSubpartitionDescSequenceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraRangeSubpartitionDescSequence)xP;
            return Factory.CreateOraRangeSubpartitionDescSequenceMatcher(PrepareCompoundSequenceTypeMatcher(n.RangeSubpartitionDescSequence, ctxt));
        }

        /// <summary>
        /// SubpartitioningClause is required and SubpartitionClause is optional. The range and list
        /// variants below take a SubpartitionTemplate as their optional part instead.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionByHashMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionByHash)xP;
            return Factory.CreateOraSubpartitionByHashMatcher(PrepareTypeMatcher(n.SubpartitioningClause, ctxt), PrepareOptionTypeMatcher(true, n.SubpartitionClause.HasValue ? PrepareTypeMatcher(n.SubpartitionClause.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSubpartitionByHashSubpartitionsMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionByHashSubpartitions)xP;
            // Integer is prepared as an atom, not a nested node. StoreInTablespace is optional and
            // wraps null when absent.
            return Factory.CreateOraSubpartitionByHashSubpartitionsMatcher(PrepareAtomValueMatcher(n.Integer, ctxt), PrepareOptionTypeMatcher(true, n.StoreInTablespace.HasValue ? PrepareTypeMatcher(n.StoreInTablespace.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSubpartitionByListMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionByList)xP;
            return Factory.CreateOraSubpartitionByListMatcher(PrepareTypeMatcher(n.SubpartitioningClause, ctxt), PrepareOptionTypeMatcher(true, n.SubpartitionTemplate.HasValue ? PrepareTypeMatcher(n.SubpartitionTemplate.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareSubpartitionByRangeMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionByRange)xP;
            return Factory.CreateOraSubpartitionByRangeMatcher(PrepareTypeMatcher(n.SubpartitioningClause, ctxt), PrepareOptionTypeMatcher(true, n.SubpartitionTemplate.HasValue ? PrepareTypeMatcher(n.SubpartitionTemplate.Value, ctxt) : null));
        }

        /// <summary>
        /// Kind 1 prepares Value1 and any other Kind prepares Value2. This is the selector between
        /// subpartitioning forms, and only the chosen form is prepared.
        /// </summary>
        public virtual IMatcher PrepareSubPartitionOptionMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubPartitionOption)xP;
            return Factory.CreateOraSubPartitionOptionMatcher(PrepareChoiceTypeMatcher((int)(n.SubPartitionByRangeOrListOrHash.Kind), n.SubPartitionByRangeOrListOrHash.Kind == 1 ? PrepareTypeMatcher(n.SubPartitionByRangeOrListOrHash.Value1, ctxt) : PrepareTypeMatcher(n.SubPartitionByRangeOrListOrHash.Value2, ctxt)));
        }

        public virtual IMatcher PrepareSubpartitionSequenceOptionsMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionSequenceOptions)xP;
            // SubpartsSequence is prepared with PrepareTypeMatcher, not the sequence helper, so it
            // is treated as a single nested node here.
            return Factory.CreateOraSubpartitionSequenceOptionsMatcher(PrepareTypeMatcher(n.SubpartsSequence, ctxt));
        }

        /// <summary>
        /// Standard two-way choice on SubpartitionByHashOptions.Kind. Both branches are nested
        /// nodes.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionsOrSubpartitionTemplateMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionsOrSubpartitionTemplate)xP;
            return Factory.CreateOraSubpartitionsOrSubpartitionTemplateMatcher(PrepareChoiceTypeMatcher((int)(n.SubpartitionByHashOptions.Kind), n.SubpartitionByHashOptions.Kind == 1 ? PrepareTypeMatcher(n.SubpartitionByHashOptions.Value1, ctxt) : PrepareTypeMatcher(n.SubpartitionByHashOptions.Value2, ctxt)));
        }

        /// <summary>
        /// This choice is the reverse of PrepareLiteralOrMaxValueMatcher. Kind 1 prepares Value1 as
        /// a nested node, while any other Kind prepares Value2 as an atom. Swapping the helpers
        /// would hand the wrong matcher kind to the factory.
        /// </summary>
        public virtual IMatcher PrepareSubpartitionTemplateMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraSubpartitionTemplate)xP;
            return Factory.CreateOraSubpartitionTemplateMatcher(PrepareChoiceTypeMatcher((int)(n.SubpartitonTemplateChoice.Kind), n.SubpartitonTemplateChoice.Kind == 1 ? PrepareTypeMatcher(n.SubpartitonTemplateChoice.Value1, ctxt) : PrepareAtomValueMatcher(n.SubpartitonTemplateChoice.Value2, ctxt)));
        }

        public virtual IMatcher PrepareTableSubpartitioningClauseMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTableSubpartitioningClause)xP;
            // Keyword is an atom and ColumnsList a nested node, and both are required, so neither
            // is wrapped as an option.
            return Factory.CreateOraTableSubpartitioningClauseMatcher(PrepareAtomValueMatcher(n.Keyword, ctxt), PrepareTypeMatcher(n.ColumnsList, ctxt));
        }

        public virtual IMatcher PrepareTablePartitionDeferredSegmentItemMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDeferredSegmentItem)xP;
            return Factory.CreateOraTablePartitionDeferredSegmentItemMatcher(PrepareTypeMatcher(n.DeferredSegmentCreation, ctxt));
        }

        /// <summary>
        /// The options of the partition description arrive as one sequence and are prepared through
        /// the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareTablePartitionDescriptionOptionItemMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionDescriptionOptionItem)xP;
            return Factory.CreateOraTablePartitionDescriptionOptionItemMatcher(PrepareCompoundSequenceTypeMatcher(n.TableDescriptionOptionsSequence, ctxt));
        }

        /// <summary>
        /// The remaining item methods each wrap exactly one required child: the ILM clause here,
        /// then the indexing and in-memory clauses.
        /// </summary>
        public virtual IMatcher PrepareTablePartitionIlmClauseItemMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionIlmClauseItem)xP;
            return Factory.CreateOraTablePartitionIlmClauseItemMatcher(PrepareTypeMatcher(n.IlmClause, ctxt));
        }

        public virtual IMatcher PrepareTablePartitionIndexingClauseItemMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionIndexingClauseItem)xP;
            return Factory.CreateOraTablePartitionIndexingClauseItemMatcher(PrepareTypeMatcher(n.IndexingClause, ctxt));
        }

        /// <summary>
        /// Like the two methods above, this one does not check for absence. InmemoryClause is
        /// handed straight to PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareTablePartitionInmemoryClauseItemMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var n = (OraTablePartitionInmemoryClauseItem)xP;
            return Factory.CreateOraTablePartitionInmemoryClauseItemMatcher(PrepareTypeMatcher(n.InmemoryClause, ctxt));
        }
    }
}
