/*
 * Builds a matcher tree for SQL syntax-tree nodes covering index, storage, segment, parallel,
 * varray, XML type and flashback archive clauses. Each method casts the incoming ICompound to its
 * concrete node type and prepares one child matcher per field through the shared helpers.
 * PrepareTypeMatcher handles compound children, PrepareAtomValueMatcher handles atoms,
 * PrepareOptionTypeMatcher wraps optional fields, PrepareChoiceTypeMatcher handles two-way
 * alternatives and PrepareCompoundSequenceTypeMatcher handles lists. The child matchers are then
 * passed to the matching Factory create method, and the same ctxt is handed unchanged to every
 * helper call.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.ComponentModel.Design;

namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Every method in this class follows the same shape: cast, prepare children, call Factory.
        /// The cast is a direct cast, so a node of the wrong concrete type throws
        /// InvalidCastException instead of returning null. Methods are virtual, so a subclass can
        /// replace the handling of a single node kind without touching the others.
        /// </summary>
        public virtual IMatcher PrepareIndexPropertySequenceMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraIndexPropertySequence)xP;
			// The Items list is handed whole to the sequence helper rather than being looped over
			// here; per-element preparation happens inside that helper.
			return Factory.CreateOraIndexPropertySequenceMatcher(
				    PrepareCompoundSequenceTypeMatcher(x.Items, ctxt)
			     );
		}
        /// <summary>
        /// DomainOrXmlClause is a two-way choice whose alternatives are both compound, so each
        /// branch goes through PrepareTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareIndexTypeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraIndexType)xP;
			// Only the branch selected by Kind is prepared. Kind 1 takes Value1, and any other
			// Kind value takes Value2. The raw Kind, cast to int, is also passed to the choice
			// matcher, so it knows which branch it holds.
			return Factory.CreateOraIndexTypeMatcher(
				    PrepareChoiceTypeMatcher((int)x.DomainOrXmlClause.Kind,
						x.DomainOrXmlClause.Kind==1 
						? PrepareTypeMatcher((ICompound)x.DomainOrXmlClause.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.DomainOrXmlClause.Value2,ctxt)
				)
			     );
		}
        /// <summary>
        /// A single keyword atom is the whole content of this clause, so the matcher wraps one atom
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareCacheNoCacheClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraCacheNoCacheClause)xP;
			return Factory.CreateOraCacheNoCacheClauseMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        /// <summary>
        /// Both parts of this clause are optional. The first argument to PrepareOptionTypeMatcher
        /// is false for the atom System and true for the compound ForClause. This pattern holds in
        /// every optional call in this class: false goes with atom children and true with compound
        /// children.
        /// </summary>
        public virtual IMatcher PrepareComputeStatisticsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraComputeStatistics)xP;
			// When HasValue is false, null is passed instead of a child matcher, and the option
			// helper receives the flag together with that null. For example, with System present
			// and ForClause absent, the calls become (false, atomMatcher) and (true, null).
			return Factory.CreateOraComputeStatisticsMatcher(
				    PrepareOptionTypeMatcher(false,
						x.System.HasValue 
						? PrepareAtomValueMatcher(x.System.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.ForClause.HasValue 
						? PrepareTypeMatcher((ICompound)x.ForClause.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// This wrapper node has a single compound child, CreateIndex, which is prepared as a type
        /// matcher.
        /// </summary>
        public virtual IMatcher PrepareCreateIndexWithParenthesisMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraCreateIndexWithParenthesis)xP;
			return Factory.CreateOraCreateIndexWithParenthesisMatcher(
				    PrepareTypeMatcher((ICompound)x.CreateIndex,ctxt)
			     );
		}
        public virtual IMatcher PrepareDeferredSegmentCreationMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraDeferredSegmentCreation)xP;
			return Factory.CreateOraDeferredSegmentCreationMatcher(
				    PrepareAtomValueMatcher(x.ImmediateOrDeffered,ctxt)
			     );
		}
        /// <summary>
        /// TableName is a compound node rather than an atom, so it goes through PrepareTypeMatcher
        /// after an ICompound cast.
        /// </summary>
        public virtual IMatcher PrepareExceptionsClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraExceptionsClause)xP;
			return Factory.CreateOraExceptionsClauseMatcher(
				    PrepareTypeMatcher((ICompound)x.TableName,ctxt)
			     );
		}
        public virtual IMatcher PrepareLoggingClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraLoggingClause)xP;
			return Factory.CreateOraLoggingClauseMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        /// <summary>
        /// Kind 1 is a compound size, prepared with PrepareTypeMatcher; any other Kind is an atom
        /// keyword, prepared with PrepareAtomValueMatcher. The two branches therefore call
        /// different helpers.
        /// </summary>
        public virtual IMatcher PrepareMaxSizeClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraMaxSizeClause)xP;
			return Factory.CreateOraMaxSizeClauseMatcher(
				    PrepareChoiceTypeMatcher((int)x.SizeOrKeyword.Kind,
						x.SizeOrKeyword.Kind==1 
						? PrepareTypeMatcher((ICompound)x.SizeOrKeyword.Value1,ctxt)
						: PrepareAtomValueMatcher(x.SizeOrKeyword.Value2,ctxt)
				)
			     );
		}
        public virtual IMatcher PrepareMonitoringNoMonitoringClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraMonitoringNoMonitoringClause)xP;
			return Factory.CreateOraMonitoringNoMonitoringClauseMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        public virtual IMatcher PrepareRowNoRowDependenciesClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraRowNoRowDependenciesClause)xP;
			return Factory.CreateOraRowNoRowDependenciesClauseMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        /// <summary>
        /// Integer is always required, while Keyword is optional. C# evaluates arguments left to
        /// right, so the Integer matcher is prepared before the Keyword option.
        /// </summary>
        public virtual IMatcher PrepareSizeClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraSizeClause)xP;
			return Factory.CreateOraSizeClauseMatcher(
				    PrepareAtomValueMatcher(x.Integer,ctxt),
				    PrepareOptionTypeMatcher(false,
						x.Keyword.HasValue 
						? PrepareAtomValueMatcher(x.Keyword.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// The whole clause content is optional; an absent IndexElement still yields a clause
        /// matcher wrapping an option built from null.
        /// </summary>
        public virtual IMatcher PrepareUsingIndexClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraUsingIndexClause)xP;
			return Factory.CreateOraUsingIndexClauseMatcher(
				    PrepareOptionTypeMatcher(true,
						x.IndexElement.HasValue 
						? PrepareTypeMatcher((ICompound)x.IndexElement.Value,ctxt)
						:null)
			     );
		}
        public virtual IMatcher PrepareUsingIndexNameMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraUsingIndexName)xP;
			return Factory.CreateOraUsingIndexNameMatcher(
				    PrepareTypeMatcher((ICompound)x.IndexName,ctxt)
			     );
		}
        /// <summary>
        /// The node carries no fields, so the factory is called with no arguments. The cast still
        /// throws if xP is some other node type.
        /// </summary>
        public virtual IMatcher PrepareNoParallelMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraNoParallel)xP;
			return Factory.CreateOraNoParallelMatcher(
			     );
		}
        /// <summary>
        /// Both the degree integer and the ParallelOptions compound are independent options, so any
        /// of the four present/absent combinations produce a matcher.
        /// </summary>
        public virtual IMatcher PrepareParallelMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraParallel)xP;
			return Factory.CreateOraParallelMatcher(
				    PrepareOptionTypeMatcher(false,
						x.Integer.HasValue 
						? PrepareAtomValueMatcher(x.Integer.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.ParallelOptions.HasValue 
						? PrepareTypeMatcher((ICompound)x.ParallelOptions.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// DegreeOrInstance is a required atom. IntegerOrDefault is a choice whose two branches are
        /// both atoms, so both sides use PrepareAtomValueMatcher; only Kind decides which value is
        /// read.
        /// </summary>
        public virtual IMatcher PrepareParallelOptionItemMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraParallelOptionItem)xP;
			return Factory.CreateOraParallelOptionItemMatcher(
				    PrepareAtomValueMatcher(x.DegreeOrInstance,ctxt),
				    PrepareChoiceTypeMatcher((int)x.IntegerOrDefault.Kind,
						x.IntegerOrDefault.Kind==1 
						? PrepareAtomValueMatcher(x.IntegerOrDefault.Value1,ctxt)
						: PrepareAtomValueMatcher(x.IntegerOrDefault.Value2,ctxt)
				)
			     );
		}
        /// <summary>
        /// ParallelOptionsSequence is passed to the sequence helper as one list.
        /// </summary>
        public virtual IMatcher PrepareParallelOptionsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraParallelOptions)xP;
			return Factory.CreateOraParallelOptionsMatcher(
				    PrepareCompoundSequenceTypeMatcher(x.ParallelOptionsSequence, ctxt)
			     );
		}
        /// <summary>
        /// Kind 1 is an atom, prepared directly. Any other Kind is a compound, prepared through
        /// PrepareTypeMatcher; in the shown code, OraSetNull is a compound node handled by
        /// PrepareSetNullMatcher.
        /// </summary>
        public virtual IMatcher PrepareOnDeleteMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraOnDelete)xP;
			return Factory.CreateOraOnDeleteMatcher(
				    PrepareChoiceTypeMatcher((int)x.CascadeOrSetNull.Kind,
						x.CascadeOrSetNull.Kind==1 
						? PrepareAtomValueMatcher(x.CascadeOrSetNull.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.CascadeOrSetNull.Value2,ctxt)
				)
			     );
		}
        /// <summary>
        /// The three children are prepared in order: the required compound table-and-columns
        /// reference, the Options list as a sequence, and the optional OnDelete compound.
        /// </summary>
        public virtual IMatcher PrepareReferencesClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraReferencesClause)xP;
			return Factory.CreateOraReferencesClauseMatcher(
				    PrepareTypeMatcher((ICompound)x.ReferencedTableAndColumns,ctxt),
				    PrepareCompoundSequenceTypeMatcher(x.Options, ctxt),
				    PrepareOptionTypeMatcher(true,
						x.OnDelete.HasValue 
						? PrepareTypeMatcher((ICompound)x.OnDelete.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// The node has no fields, so its matcher is created with no child matchers.
        /// </summary>
        public virtual IMatcher PrepareSetNullMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraSetNull)xP;
			return Factory.CreateOraSetNullMatcher(
			     );
		}
        /// <summary>
        /// Both Type and Number are required atoms, prepared in that order.
        /// </summary>
        public virtual IMatcher PreparePhysicalAttributeWithTypeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraPhysicalAttributeWithType)xP;
			return Factory.CreateOraPhysicalAttributeWithTypeMatcher(
				    PrepareAtomValueMatcher(x.Type,ctxt),
				    PrepareAtomValueMatcher(x.Number,ctxt)
			     );
		}
        /// <summary>
        /// Like the storage and index-property clauses, this node is just a list, so its single
        /// child is a sequence matcher over Items.
        /// </summary>
        public virtual IMatcher PrepareSegmentAttributesClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraSegmentAttributesClause)xP;
			return Factory.CreateOraSegmentAttributesClauseMatcher(
				    PrepareCompoundSequenceTypeMatcher(x.Items, ctxt)
			     );
		}
        /// <summary>
        /// Set is an optional atom and uses flag false. TablespaceName is required and compound, so
        /// it is prepared with PrepareTypeMatcher without an option wrapper.
        /// </summary>
        public virtual IMatcher PrepareTablespaceClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraTablespaceClause)xP;
			return Factory.CreateOraTablespaceClauseMatcher(
				    PrepareOptionTypeMatcher(false,
						x.Set.HasValue 
						? PrepareAtomValueMatcher(x.Set.Value,ctxt)
						:null),
				    PrepareTypeMatcher((ICompound)x.TablespaceName,ctxt)
			     );
		}
        public virtual IMatcher PrepareBufferPoolMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraBufferPool)xP;
			return Factory.CreateOraBufferPoolMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        public virtual IMatcher PrepareCellFlashCacheMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraCellFlashCache)xP;
			return Factory.CreateOraCellFlashCacheMatcher(
				    PrepareAtomValueMatcher(x.Default,ctxt)
			     );
		}
        /// <summary>
        /// The node has no fields; only the type check from the cast applies.
        /// </summary>
        public virtual IMatcher PrepareEncryptMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraEncrypt)xP;
			return Factory.CreateOraEncryptMatcher(
			     );
		}
        public virtual IMatcher PrepareFlashCacheMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraFlashCache)xP;
			return Factory.CreateOraFlashCacheMatcher(
				    PrepareAtomValueMatcher(x.Keyword,ctxt)
			     );
		}
        public virtual IMatcher PrepareFreeListMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraFreeList)xP;
			return Factory.CreateOraFreeListMatcher(
				    PrepareAtomValueMatcher(x.Integer,ctxt)
			     );
		}
        public virtual IMatcher PrepareFreeListsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraFreeLists)xP;
			return Factory.CreateOraFreeListsMatcher(
				    PrepareAtomValueMatcher(x.Integer,ctxt)
			     );
		}
        /// <summary>
        /// Size is compound, not a plain integer, so it goes through PrepareTypeMatcher.
        /// PrepareNextMatcher uses the same shape.
        /// </summary>
        public virtual IMatcher PrepareInitialMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraInitial)xP;
			return Factory.CreateOraInitialMatcher(
				    PrepareTypeMatcher((ICompound)x.Size,ctxt)
			     );
		}
        /// <summary>
        /// Both branches of IntegerOrKeyword are atoms, so only Kind tells the choice matcher
        /// whether an integer or a keyword was parsed.
        /// </summary>
        public virtual IMatcher PrepareMaxextentsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraMaxextents)xP;
			return Factory.CreateOraMaxextentsMatcher(
				    PrepareChoiceTypeMatcher((int)x.IntegerOrKeyword.Kind,
						x.IntegerOrKeyword.Kind==1 
						? PrepareAtomValueMatcher(x.IntegerOrKeyword.Value1,ctxt)
						: PrepareAtomValueMatcher(x.IntegerOrKeyword.Value2,ctxt)
				)
			     );
		}
        public virtual IMatcher PrepareMinextentsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraMinextents)xP;
			return Factory.CreateOraMinextentsMatcher(
				    PrepareAtomValueMatcher(x.Integer,ctxt)
			     );
		}
        public virtual IMatcher PrepareNextMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraNext)xP;
			return Factory.CreateOraNextMatcher(
				    PrepareTypeMatcher((ICompound)x.Size,ctxt)
			     );
		}
        /// <summary>
        /// Kind 1 is a compound size; any other Kind is an atom. The branch helpers differ in the
        /// same way as in PrepareMaxSizeClauseMatcher.
        /// </summary>
        public virtual IMatcher PrepareOptimalMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraOptimal)xP;
			return Factory.CreateOraOptimalMatcher(
				    PrepareChoiceTypeMatcher((int)x.SizeOrNull.Kind,
						x.SizeOrNull.Kind==1 
						? PrepareTypeMatcher((ICompound)x.SizeOrNull.Value1,ctxt)
						: PrepareAtomValueMatcher(x.SizeOrNull.Value2,ctxt)
				)
			     );
		}
        public virtual IMatcher PreparePctIncreaseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraPctIncrease)xP;
			return Factory.CreateOraPctIncreaseMatcher(
				    PrepareAtomValueMatcher(x.Integer,ctxt)
			     );
		}
        /// <summary>
        /// The storage parameters are kept as one Items list and passed to the sequence helper.
        /// </summary>
        public virtual IMatcher PrepareStorageClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraStorageClause)xP;
			return Factory.CreateOraStorageClauseMatcher(
				    PrepareCompoundSequenceTypeMatcher(x.Items, ctxt)
			     );
		}
        public virtual IMatcher PrepareStorageMaxSizeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraStorageMaxSize)xP;
			return Factory.CreateOraStorageMaxSizeMatcher(
				    PrepareTypeMatcher((ICompound)x.SizeClause,ctxt)
			     );
		}
        /// <summary>
        /// JsonColumns is a list and is prepared as a sequence. LobSegname and JsonParameters are
        /// each optional compounds with flag true, and they are prepared independently of each
        /// other.
        /// </summary>
        public virtual IMatcher PrepareJsonStorageClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraJsonStorageClause)xP;
			return Factory.CreateOraJsonStorageClauseMatcher(
				    PrepareCompoundSequenceTypeMatcher(x.JsonColumns, ctxt),
				    PrepareOptionTypeMatcher(true,
						x.LobSegname.HasValue 
						? PrepareTypeMatcher((ICompound)x.LobSegname.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.JsonParameters.HasValue 
						? PrepareTypeMatcher((ICompound)x.JsonParameters.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// Both children are required compounds, prepared in field order: column name first, then
        /// the substitutable column clause.
        /// </summary>
        public virtual IMatcher PrepareObjectTypeColPropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraObjectTypeColProperties)xP;
			return Factory.CreateOraObjectTypeColPropertiesMatcher(
				    PrepareTypeMatcher((ICompound)x.ColumnName,ctxt),
				    PrepareTypeMatcher((ICompound)x.SubstitutableColumnClause,ctxt)
			     );
		}
        /// <summary>
        /// Five child matchers are produced in this order: a choice between an atom and a compound
        /// for the varray or opaque type, optional atom Lpar, required compound VarrayName,
        /// optional atom Rpar, and a choice between two compound descriptions. Lpar and Rpar are
        /// optional on their own, so the matcher can hold one parenthesis without the other.
        /// </summary>
        public virtual IMatcher PrepareVarrayColPropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraVarrayColProperties)xP;
			return Factory.CreateOraVarrayColPropertiesMatcher(
				    PrepareChoiceTypeMatcher((int)x.VarrayOrOpaqueType.Kind,
						x.VarrayOrOpaqueType.Kind==1 
						? PrepareAtomValueMatcher(x.VarrayOrOpaqueType.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.VarrayOrOpaqueType.Value2,ctxt)
				),
				    PrepareOptionTypeMatcher(false,
						x.Lpar.HasValue 
						? PrepareAtomValueMatcher(x.Lpar.Value,ctxt)
						:null),
				    PrepareTypeMatcher((ICompound)x.VarrayName,ctxt),
				    PrepareOptionTypeMatcher(false,
						x.Rpar.HasValue 
						? PrepareAtomValueMatcher(x.Rpar.Value,ctxt)
						:null),
				    PrepareChoiceTypeMatcher((int)x.VarrayColumDescription.Kind,
						x.VarrayColumDescription.Kind==1 
						? PrepareTypeMatcher((ICompound)x.VarrayColumDescription.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.VarrayColumDescription.Value2,ctxt)
				)
			     );
		}
        /// <summary>
        /// SubstitutableColumn is an optional compound. VarrayStorageClause is required and is
        /// prepared after it.
        /// </summary>
        public virtual IMatcher PrepareVarrayColumnPropertyDescriptionMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraVarrayColumnPropertyDescription)xP;
			return Factory.CreateOraVarrayColumnPropertyDescriptionMatcher(
				    PrepareOptionTypeMatcher(true,
						x.SubstitutableColumn.HasValue 
						? PrepareTypeMatcher((ICompound)x.SubstitutableColumn.Value,ctxt)
						:null),
				    PrepareTypeMatcher((ICompound)x.VarrayStorageClause,ctxt)
			     );
		}
        /// <summary>
        /// Both alternatives of VarrayOrLob are compound, and the optional Partition is prepared
        /// only after the choice.
        /// </summary>
        public virtual IMatcher PrepareVarrayLobStorageMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraVarrayLobStorage)xP;
			return Factory.CreateOraVarrayLobStorageMatcher(
				    PrepareChoiceTypeMatcher((int)x.VarrayOrLob.Kind,
						x.VarrayOrLob.Kind==1 
						? PrepareTypeMatcher((ICompound)x.VarrayOrLob.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.VarrayOrLob.Value2,ctxt)
				),
				    PrepareOptionTypeMatcher(true,
						x.Partition.HasValue 
						? PrepareTypeMatcher((ICompound)x.Partition.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// SecureOrBasicFile is an optional atom and uses flag false. LobSegnameOrLobParameters is
        /// an optional compound and uses flag true. Either option may be absent independently of
        /// the other.
        /// </summary>
        public virtual IMatcher PrepareVarrayStorageClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraVarrayStorageClause)xP;
			return Factory.CreateOraVarrayStorageClauseMatcher(
				    PrepareOptionTypeMatcher(false,
						x.SecureOrBasicFile.HasValue 
						? PrepareAtomValueMatcher(x.SecureOrBasicFile.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.LobSegnameOrLobParameters.HasValue 
						? PrepareTypeMatcher((ICompound)x.LobSegnameOrLobParameters.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// The segment name is optional, while the LOB storage parameters that follow are required.
        /// </summary>
        public virtual IMatcher PrepareVarrayStorageLobSegmentMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraVarrayStorageLobSegment)xP;
			return Factory.CreateOraVarrayStorageLobSegmentMatcher(
				    PrepareOptionTypeMatcher(true,
						x.SegmentName.HasValue 
						? PrepareTypeMatcher((ICompound)x.SegmentName.Value,ctxt)
						:null),
				    PrepareTypeMatcher((ICompound)x.LobStorageParameters,ctxt)
			     );
		}
        /// <summary>
        /// Of the four children, only ColumnName is required. Column is an optional atom with flag
        /// false; XMLTypeStorage and XMLSchemaSpec are optional compounds with flag true.
        /// </summary>
        public virtual IMatcher PrepareXMLTypeColumnPropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraXMLTypeColumnProperties)xP;
			return Factory.CreateOraXMLTypeColumnPropertiesMatcher(
				    PrepareOptionTypeMatcher(false,
						x.Column.HasValue 
						? PrepareAtomValueMatcher(x.Column.Value,ctxt)
						:null),
				    PrepareTypeMatcher((ICompound)x.ColumnName,ctxt),
				    PrepareOptionTypeMatcher(true,
						x.XMLTypeStorage.HasValue 
						? PrepareTypeMatcher((ICompound)x.XMLTypeStorage.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.XMLSchemaSpec.HasValue 
						? PrepareTypeMatcher((ICompound)x.XMLSchemaSpec.Value,ctxt)
						:null)
			     );
		}
        /// <summary>
        /// StoreOptions is a choice whose two branches are both compound, so each branch goes
        /// through PrepareTypeMatcher and Kind alone decides which one is read.
        /// </summary>
        public virtual IMatcher PrepareXMLTypeStorageMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraXMLTypeStorage)xP;
			return Factory.CreateOraXMLTypeStorageMatcher(
				    PrepareChoiceTypeMatcher((int)x.StoreOptions.Kind,
						x.StoreOptions.Kind==1 
						? PrepareTypeMatcher((ICompound)x.StoreOptions.Value1,ctxt)
						: PrepareTypeMatcher((ICompound)x.StoreOptions.Value2,ctxt)
				)
			     );
		}
        /// <summary>
        /// TableSubquery is a single compound child, prepared as a type matcher.
        /// </summary>
        public virtual IMatcher PrepareAsSubqueryMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraAsSubquery)xP;
			return Factory.CreateOraAsSubqueryMatcher(
				    PrepareTypeMatcher((ICompound)x.TableSubquery,ctxt)
			     );
		}
        /// <summary>
        /// No is an optional atom with flag false and Name is an optional compound with flag true.
        /// With both absent, the factory receives two option matchers built from null.
        /// </summary>
        public virtual IMatcher PrepareFlashbackArchiveClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (OraFlashbackArchiveClause)xP;
			return Factory.CreateOraFlashbackArchiveClauseMatcher(
				    PrepareOptionTypeMatcher(false,
						x.No.HasValue 
						? PrepareAtomValueMatcher(x.No.Value,ctxt)
						:null),
				    PrepareOptionTypeMatcher(true,
						x.Name.HasValue 
						? PrepareTypeMatcher((ICompound)x.Name.Value,ctxt)
						:null)
			     );
		}
    }
}

#pragma warning restore 1591
