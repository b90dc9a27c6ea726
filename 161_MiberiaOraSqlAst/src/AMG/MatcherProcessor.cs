/*
 * Builds matcher objects from parsed Oracle ALTER SESSION and ALTER TABLE syntax nodes, with one
 * virtual method per node type. Each method casts the incoming compound to its concrete node class
 * and prepares a sub-matcher for each of the node's fields using the inherited helpers. Atoms go
 * through PrepareAtomValueMatcher, nested nodes through PrepareTypeMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, optional fields through PrepareOptionTypeMatcher, and
 * two-way alternatives through PrepareChoiceTypeMatcher. The resulting sub-matchers are passed to
 * the matching Factory creation method. The same prepare context is handed to every nested call,
 * so one context is threaded through the preparation of a node and everything beneath it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST.AMG;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		/// <summary>
		/// Prepares two required keyword atoms and two optional atoms. The explicit cast throws
		/// InvalidCastException when the compound is a different node type. A null compound passes
		/// the cast but then fails with NullReferenceException on the first field access. Every
		/// method in this class follows that pattern.
		/// </summary>
		public virtual IMatcher PrepareAlterSessionParallelMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var alterSessioParalnX = (OraAlterSessionParallel)xP;
			var enableDisableForceAtomMatcher = PrepareAtomValueMatcher(alterSessioParalnX.EnableDisableForceKeyword, ctxt);
			var dmlDdlQueryKeywordMatcher = PrepareAtomValueMatcher(alterSessioParalnX.DmlDdlQueryKeyword, ctxt);
			// When the optional atom is absent, null is passed as the inner matcher. In this
			// class, optional atoms are always wrapped with the false flag, while optional nested
			// nodes are wrapped with true.
			var parallelKeywordMatcher = PrepareOptionTypeMatcher(
				false, alterSessioParalnX.Parallel2.HasValue ? this.PrepareAtomValueMatcher(alterSessioParalnX.Parallel2.Value, ctxt) : null);
			var numberKeywordMatcher = PrepareOptionTypeMatcher(
				false, alterSessioParalnX.Number.HasValue ? this.PrepareAtomValueMatcher(alterSessioParalnX.Number.Value, ctxt) : null);
			// The factory arguments are positional, so the order of the sub-matchers here must
			// follow the factory method's parameter list. That order is the same as the node's
			// field order.
			return Factory.CreateOraAlterSessionParallelMatcher(
				enableDisableForceAtomMatcher,
				dmlDdlQueryKeywordMatcher,
				parallelKeywordMatcher,
				numberKeywordMatcher);
		}

		/// <summary>
		/// The session option is a nested compound rather than an atom, so it goes through
		/// PrepareTypeMatcher. Its inner structure is prepared by that call, not here.
		/// </summary>
		public virtual IMatcher PrepareAlterSessionStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var alterSessionStatementX = (OraAlterSessionStatement)xP;
			var sessionOptionMatcher = PrepareTypeMatcher(alterSessionStatementX.SessionOption, ctxt);
			return Factory.CreateOraAlterSessionStatementMatcher(
				sessionOptionMatcher);
		}

		public virtual IMatcher PrepareAlterSessionSetClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var oraAlterSessionSetClauseX = (OraAlterSessionSetClause)xP;
			var setOptionMatcher = PrepareTypeMatcher(oraAlterSessionSetClauseX.SetOption, ctxt);
			return Factory.CreateOraAlterSessionSetClauseMatcher(
				setOptionMatcher);
		}

		/// <summary>
		/// The whole list of SET clauses is prepared as a single sequence matcher. The factory
		/// receives that one argument rather than a matcher per clause.
		/// </summary>
		public virtual IMatcher PrepareParameterAssignOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var oraParameterAssignOptionX = (OraParameterAssignOption)xP;
			var setClauseSequenceMatcher = PrepareCompoundSequenceTypeMatcher(oraParameterAssignOptionX.SetClauseList, ctxt);
			return Factory.CreateOraParameterAssignOptionMatcher(
				setClauseSequenceMatcher);
		}

		/// <summary>
		/// The factory receives no sub-matchers, so the node's only part in the result is passing
		/// the type check of the cast. Its field values are never read.
		/// </summary>
		public virtual IMatcher PrepareAllTriggersMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var allTriggersX = (OraAllTriggers)xP;
			return Factory.CreateOraAllTriggersMatcher(
				);
		}

		/// <summary>
		/// The table name, the action list and the item list are each prepared as compound
		/// sequences. Between them come two optional nested clauses. Five sub-matchers reach the
		/// factory in total.
		/// </summary>
		public virtual IMatcher PrepareAlterTableStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var alterTableStatementX = (OraAlterTableStatement)xP;
			var tableNameSequenceMatcher = PrepareCompoundSequenceTypeMatcher(alterTableStatementX.TableName, ctxt);
			// The read and write clauses are optional nested nodes, so their inner matcher comes
			// from PrepareTypeMatcher and the flag is true. A missing clause gives a null inner
			// matcher, and each clause is checked independently.
			var readClauseKeywordMatcher = PrepareOptionTypeMatcher(
				true, alterTableStatementX.ReadClause.HasValue ? this.PrepareTypeMatcher(alterTableStatementX.ReadClause.Value, ctxt) : null);
			var writeClauseKeywordMatcher = PrepareOptionTypeMatcher(
				true, alterTableStatementX.WriteClause.HasValue ? this.PrepareTypeMatcher(alterTableStatementX.WriteClause.Value, ctxt) : null);
			var alterTableActionSequenceMatcher = PrepareCompoundSequenceTypeMatcher(alterTableStatementX.AlterTableAction, ctxt);
			var itemsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(alterTableStatementX.Items, ctxt);
			return Factory.CreateOraAlterTableStatementMatcher(
				tableNameSequenceMatcher,
				readClauseKeywordMatcher,
				writeClauseKeywordMatcher,
				alterTableActionSequenceMatcher,
				itemsSequenceMatcher);
		}

		/// <summary>
		/// Takes a single required atom, which is read directly with no HasValue check.
		/// </summary>
		public virtual IMatcher PreparePostAlterTableAllConstraintsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var postAlterTableAllConstraintsX = (OraPostAlterTableAllConstraints)xP;
			var enableDisableAtomMatcher = PrepareAtomValueMatcher(postAlterTableAllConstraintsX.EnableDisable, ctxt);
			return Factory.CreateOraPostAlterTableAllConstraintsMatcher(
				enableDisableAtomMatcher);
		}

		public virtual IMatcher PreparePostAlterTableEnableDisableClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var postAlterTableEnableDisableClauseX = (OraPostAlterTableEnableDisableClause)xP;
			var enableDisableMatcher = PrepareTypeMatcher(postAlterTableEnableDisableClauseX.EnableDisable, ctxt);
			return Factory.CreateOraPostAlterTableEnableDisableClauseMatcher(
				enableDisableMatcher);
		}

		public virtual IMatcher PreparePostAlterTablePropertyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var postAlterTablePropertyX = (OraPostAlterTableProperty)xP;
			var enableDisableAtomMatcher = PrepareAtomValueMatcher(postAlterTablePropertyX.EnableDisable, ctxt);
			// The Kind value picks which branch is read. For example, Kind 1 reads Value1, casts
			// it to Atom and uses the atom path. Kind 2, or any kind other than 1, reads Value2
			// through PrepareTypeMatcher. Only the chosen branch is prepared, and the kind number
			// is forwarded alongside it.
			var propertyChoiceMatcher = PrepareChoiceTypeMatcher(
					(int)postAlterTablePropertyX.Property.Kind, postAlterTablePropertyX.Property.Kind == 1 
		? PrepareAtomValueMatcher((Atom)(postAlterTablePropertyX.Property.Value1), ctxt) 
		: PrepareTypeMatcher(postAlterTablePropertyX.Property.Value2, ctxt));
			return Factory.CreateOraPostAlterTablePropertyMatcher(
				enableDisableAtomMatcher,
				propertyChoiceMatcher);
		}

		/// <summary>
		/// As with the other field-free nodes, the factory is called with no arguments. The cast is
		/// the only use made of the compound.
		/// </summary>
		public virtual IMatcher PrepareTableLockMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var tableLockX = (OraTableLock)xP;
			return Factory.CreateOraTableLockMatcher(
				);
		}

		public virtual IMatcher PrepareAddAttributeClusteringClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var addAttributeClusteringClauseX = (OraAddAttributeClusteringClause)xP;
			var attributeMatcher = PrepareTypeMatcher(addAttributeClusteringClauseX.Attribute, ctxt);
			return Factory.CreateOraAddAttributeClusteringClauseMatcher(
				attributeMatcher);
		}

		/// <summary>
		/// The left and right parentheses are separate optional atoms, each tested on its own.
		/// Nothing here requires both to be present or both absent. A column list with or without
		/// parentheses goes through the same code path.
		/// </summary>
		public virtual IMatcher PrepareAddColumnClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var addColumnClauseX = (OraAddColumnClause)xP;
			var lPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, addColumnClauseX.Lpar.HasValue ? this.PrepareAtomValueMatcher(addColumnClauseX.Lpar.Value, ctxt) : null);
			var columnsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(addColumnClauseX.Columns, ctxt);
			var rPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, addColumnClauseX.Rpar.HasValue ? this.PrepareAtomValueMatcher(addColumnClauseX.Rpar.Value, ctxt) : null);
			var propertiesSequenceMatcher = PrepareCompoundSequenceTypeMatcher(addColumnClauseX.Properties, ctxt);
			// Out-of-line partition storage is an optional nested node, so it uses
			// PrepareTypeMatcher and the true flag. Null is passed when the field is absent.
			var outOfLinePartStorageOptionMatcher = PrepareOptionTypeMatcher(true, addColumnClauseX.OutOfLinePartStorage.HasValue ? this.PrepareTypeMatcher(addColumnClauseX.OutOfLinePartStorage.Value, ctxt) : null);
			return Factory.CreateOraAddColumnClauseMatcher(
				lPARSymbolMatcher,
				columnsSequenceMatcher,
				rPARSymbolMatcher,
				propertiesSequenceMatcher,
				outOfLinePartStorageOptionMatcher);
		}

		/// <summary>
		/// Produces a single choice matcher from whichever of the two nested constraint forms the
		/// node holds.
		/// </summary>
		public virtual IMatcher PrepareAddConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var addConstraintX = (OraAddConstraint)xP;
			// Both branches go through PrepareTypeMatcher, so the branches differ only in which
			// field is read. For example, Kind 1 prepares Value1, and any other kind prepares
			// Value2.
			var constraintChoiceMatcher = PrepareChoiceTypeMatcher(
					(int)addConstraintX.Constraint.Kind, addConstraintX.Constraint.Kind == 1 
		? PrepareTypeMatcher(addConstraintX.Constraint.Value1, ctxt) 
		: PrepareTypeMatcher(addConstraintX.Constraint.Value2, ctxt));
			return Factory.CreateOraAddConstraintMatcher(
				constraintChoiceMatcher);
		}

		/// <summary>
		/// The property list becomes one sequence matcher, which is the only factory argument.
		/// </summary>
		public virtual IMatcher PrepareAlterTablePropertiesSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var alterTablePropertiesSequenceX = (OraAlterTablePropertiesSequence)xP;
			var propertiesSequenceMatcher = PrepareCompoundSequenceTypeMatcher(alterTablePropertiesSequenceX.Properties, ctxt);
			return Factory.CreateOraAlterTablePropertiesSequenceMatcher(
				propertiesSequenceMatcher);
		}

		/// <summary>
		/// Both fields are required nested nodes and are prepared in field order. The name
		/// VarrrayItem is used as it stands.
		/// </summary>
		public virtual IMatcher PrepareAlterVarrayColPropertiesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var alterVarrayColPropertiesX = (OraAlterVarrayColProperties)xP;
			var varrrayItemMatcher = PrepareTypeMatcher(alterVarrayColPropertiesX.VarrrayItem, ctxt);
			var parametersMatcher = PrepareTypeMatcher(alterVarrayColPropertiesX.Parameters, ctxt);
			return Factory.CreateOraAlterVarrayColPropertiesMatcher(
				varrrayItemMatcher,
				parametersMatcher);
		}

		/// <summary>
		/// The action items are prepared as one sequence matcher.
		/// </summary>
		public virtual IMatcher PrepareColumnClausesActionSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var columnClausesActionSequenceX = (OraColumnClausesActionSequence)xP;
			var itemsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(columnClausesActionSequenceX.Items, ctxt);
			return Factory.CreateOraColumnClausesActionSequenceMatcher(
				itemsSequenceMatcher);
		}

		public virtual IMatcher PrepareDefaultCollationAlterTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var defaultCollationAlterTableX = (OraDefaultCollationAlterTable)xP;
			var clauseMatcher = PrepareTypeMatcher(defaultCollationAlterTableX.Clause, ctxt);
			return Factory.CreateOraDefaultCollationAlterTableMatcher(
				clauseMatcher);
		}

		/// <summary>
		/// No sub-matchers are built. The node contributes only through the type check of the cast.
		/// </summary>
		public virtual IMatcher PrepareDropClusteringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var dropClusteringX = (OraDropClustering)xP;
			return Factory.CreateOraDropClusteringMatcher(
				);
		}

		public virtual IMatcher PrepareDropConstraintClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var dropConstraintClauseX = (OraDropConstraintClause)xP;
			// The constraint target is a two-way choice. A kind of 1 reads Value1, and every other
			// kind reads Value2. The unread branch is never prepared.
			var nameOrPrimaryOrUniqueChoiceMatcher = PrepareChoiceTypeMatcher(
					(int)dropConstraintClauseX.NameOrPrimaryOrUnique.Kind, dropConstraintClauseX.NameOrPrimaryOrUnique.Kind == 1 
		? PrepareTypeMatcher(dropConstraintClauseX.NameOrPrimaryOrUnique.Value1, ctxt) 
		: PrepareTypeMatcher(dropConstraintClauseX.NameOrPrimaryOrUnique.Value2, ctxt));
			var cascadeKeywordMatcher = PrepareOptionTypeMatcher(
				false, dropConstraintClauseX.Cascade.HasValue ? this.PrepareAtomValueMatcher(dropConstraintClauseX.Cascade.Value, ctxt) : null);
			// The keep or drop index part is an optional nested node, so it uses the true flag.
			// The cascade and online parts around it are optional atoms, so they use false.
			var keepDropIndexOptionMatcher = PrepareOptionTypeMatcher(true, dropConstraintClauseX.KeepDropIndex.HasValue ? this.PrepareTypeMatcher(dropConstraintClauseX.KeepDropIndex.Value, ctxt) : null);
			var onlineKeywordMatcher = PrepareOptionTypeMatcher(
				false, dropConstraintClauseX.Online.HasValue ? this.PrepareAtomValueMatcher(dropConstraintClauseX.Online.Value, ctxt) : null);
			return Factory.CreateOraDropConstraintClauseMatcher(
				nameOrPrimaryOrUniqueChoiceMatcher,
				cascadeKeywordMatcher,
				keepDropIndexOptionMatcher,
				onlineKeywordMatcher);
		}

		public virtual IMatcher PrepareDropPeriodClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var dropPeriodClauseX = (OraDropPeriodClause)xP;
			var periodDefinitionMatcher = PrepareTypeMatcher(dropPeriodClauseX.PeriodDefinition, ctxt);
			return Factory.CreateOraDropPeriodClauseMatcher(
				periodDefinitionMatcher);
		}

		/// <summary>
		/// The keyword field is read directly with no HasValue check. It is always prepared as a
		/// required atom, with no option wrapper.
		/// </summary>
		public virtual IMatcher PrepareKeepDropIndexMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var keepDropIndexX = (OraKeepDropIndex)xP;
			var keepOrDropAtomMatcher = PrepareAtomValueMatcher(keepDropIndexX.KeepOrDrop, ctxt);
			return Factory.CreateOraKeepDropIndexMatcher(
				keepOrDropAtomMatcher);
		}

		public virtual IMatcher PrepareLOBParametersItemStorageClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var lOBParametersItemStorageClauseX = (OraLOBParametersItemStorageClause)xP;
			var clauseMatcher = PrepareTypeMatcher(lOBParametersItemStorageClauseX.Clause, ctxt);
			return Factory.CreateOraLOBParametersItemStorageClauseMatcher(
				clauseMatcher);
		}

		public virtual IMatcher PrepareModifyClusteringMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyClusteringX = (OraModifyClustering)xP;
			return Factory.CreateOraModifyClusteringMatcher(
				);
		}

		/// <summary>
		/// Pairs a required nested collection item with a required atom, in that order.
		/// </summary>
		public virtual IMatcher PrepareModifyCollectionRetrievalMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyCollectionRetrievalX = (OraModifyCollectionRetrieval)xP;
			var collectionItemMatcher = PrepareTypeMatcher(modifyCollectionRetrievalX.CollectionItem, ctxt);
			var locatorOrValueAtomMatcher = PrepareAtomValueMatcher(modifyCollectionRetrievalX.LocatorOrValue, ctxt);
			return Factory.CreateOraModifyCollectionRetrievalMatcher(
				collectionItemMatcher,
				locatorOrValueAtomMatcher);
		}

		/// <summary>
		/// The column name is required. Not and Force are independent optional atoms, so any
		/// combination of present and absent yields null or a real inner matcher for each. The name
		/// ColumName is used as it stands.
		/// </summary>
		public virtual IMatcher PrepareModifyColSubstituableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyColSubstituableX = (OraModifyColSubstituable)xP;
			var columNameMatcher = PrepareTypeMatcher(modifyColSubstituableX.ColumName, ctxt);
			var notKeywordMatcher = PrepareOptionTypeMatcher(
				false, modifyColSubstituableX.Not.HasValue ? this.PrepareAtomValueMatcher(modifyColSubstituableX.Not.Value, ctxt) : null);
			var forceKeywordMatcher = PrepareOptionTypeMatcher(
				false, modifyColSubstituableX.Force.HasValue ? this.PrepareAtomValueMatcher(modifyColSubstituableX.Force.Value, ctxt) : null);
			return Factory.CreateOraModifyColSubstituableMatcher(
				columNameMatcher,
				notKeywordMatcher,
				forceKeywordMatcher);
		}

		/// <summary>
		/// Prepares the required column name node and the required visibility atom, in field order.
		/// </summary>
		public virtual IMatcher PrepareModifyColVisibilityMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyColVisibilityX = (OraModifyColVisibility)xP;
			var nameMatcher = PrepareTypeMatcher(modifyColVisibilityX.Name, ctxt);
			var visibleOrInvisibleAtomMatcher = PrepareAtomValueMatcher(modifyColVisibilityX.VisibleOrInvisible, ctxt);
			return Factory.CreateOraModifyColVisibilityMatcher(
				nameMatcher,
				visibleOrInvisibleAtomMatcher);
		}

		/// <summary>
		/// Combines a two-way choice for the constraint target, a required state node and an
		/// optional cascade atom. The choice rule is the same as in the drop form: kind 1 reads
		/// Value1, and any other kind reads Value2.
		/// </summary>
		public virtual IMatcher PrepareModifyConstraintClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyConstraintClauseX = (OraModifyConstraintClause)xP;
			var nameOrPrimaryOrUniqueChoiceMatcher = PrepareChoiceTypeMatcher(
					(int)modifyConstraintClauseX.NameOrPrimaryOrUnique.Kind, modifyConstraintClauseX.NameOrPrimaryOrUnique.Kind == 1 
		? PrepareTypeMatcher(modifyConstraintClauseX.NameOrPrimaryOrUnique.Value1, ctxt) 
		: PrepareTypeMatcher(modifyConstraintClauseX.NameOrPrimaryOrUnique.Value2, ctxt));
			// Unlike the drop-constraint form, a state node is required here and is read without a
			// HasValue check.
			var stateMatcher = PrepareTypeMatcher(modifyConstraintClauseX.State, ctxt);
			var cascadeKeywordMatcher = PrepareOptionTypeMatcher(
				false, modifyConstraintClauseX.Cascade.HasValue ? this.PrepareAtomValueMatcher(modifyConstraintClauseX.Cascade.Value, ctxt) : null);
			return Factory.CreateOraModifyConstraintClauseMatcher(
				nameOrPrimaryOrUniqueChoiceMatcher,
				stateMatcher,
				cascadeKeywordMatcher);
		}

		/// <summary>
		/// The parameter list is prepared as a single sequence matcher.
		/// </summary>
		public virtual IMatcher PrepareModifyLOBParametersMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyLOBParametersX = (OraModifyLOBParameters)xP;
			var parametersSequenceMatcher = PrepareCompoundSequenceTypeMatcher(modifyLOBParametersX.Parameters, ctxt);
			return Factory.CreateOraModifyLOBParametersMatcher(
				parametersSequenceMatcher);
		}

		public virtual IMatcher PrepareModifyLobParametersItemMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyLobParametersItemX = (OraModifyLobParametersItem)xP;
			var itemMatcher = PrepareTypeMatcher(modifyLobParametersItemX.Item, ctxt);
			return Factory.CreateOraModifyLobParametersItemMatcher(
				itemMatcher);
		}

		/// <summary>
		/// Takes two required nested nodes, the LOB item and its parameters, prepared in that
		/// order.
		/// </summary>
		public virtual IMatcher PrepareModifyLOBStorageClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyLOBStorageClauseX = (OraModifyLOBStorageClause)xP;
			var lobItemMatcher = PrepareTypeMatcher(modifyLOBStorageClauseX.LobItem, ctxt);
			var paramsMatcher = PrepareTypeMatcher(modifyLOBStorageClauseX.Params, ctxt);
			return Factory.CreateOraModifyLOBStorageClauseMatcher(
				lobItemMatcher,
				paramsMatcher);
		}

		public virtual IMatcher PrepareModifyStorageClauseItemMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var modifyStorageClauseItemX = (OraModifyStorageClauseItem)xP;
			var storageMatcher = PrepareTypeMatcher(modifyStorageClauseItemX.Storage, ctxt);
			return Factory.CreateOraModifyStorageClauseItemMatcher(
				storageMatcher);
		}

		/// <summary>
		/// Has four optional parts. The leading online keyword is an atom (flag false). Segment
		/// attributes, compression and parallel are nested nodes (flag true). Each absent part
		/// gives a null inner matcher.
		/// </summary>
		public virtual IMatcher PrepareMoveTableClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var moveTableClauseX = (OraMoveTableClause)xP;
			var onlineKeywordMatcher = PrepareOptionTypeMatcher(
				false, moveTableClauseX.Online.HasValue ? this.PrepareAtomValueMatcher(moveTableClauseX.Online.Value, ctxt) : null);
			var segmentAttributesOptionMatcher = PrepareOptionTypeMatcher(true, moveTableClauseX.SegmentAttributes.HasValue ? this.PrepareTypeMatcher(moveTableClauseX.SegmentAttributes.Value, ctxt) : null);
			var compressionOptionMatcher = PrepareOptionTypeMatcher(true, moveTableClauseX.Compression.HasValue ? this.PrepareTypeMatcher(moveTableClauseX.Compression.Value, ctxt) : null);
			var parallelOptionMatcher = PrepareOptionTypeMatcher(true, moveTableClauseX.Parallel.HasValue ? this.PrepareTypeMatcher(moveTableClauseX.Parallel.Value, ctxt) : null);
			return Factory.CreateOraMoveTableClauseMatcher(
				onlineKeywordMatcher,
				segmentAttributesOptionMatcher,
				compressionOptionMatcher,
				parallelOptionMatcher);
		}

		/// <summary>
		/// Prepares the required partition name, then the options list as a sequence. The online
		/// keyword follows as a trailing optional atom.
		/// </summary>
		public virtual IMatcher PrepareMoveTablePartitionClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var moveTablePartitionClauseX = (OraMoveTablePartitionClause)xP;
			var partitionNameMatcher = PrepareTypeMatcher(moveTablePartitionClauseX.PartitionName, ctxt);
			var optionsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(moveTablePartitionClauseX.Options, ctxt);
			var onlineKeywordMatcher = PrepareOptionTypeMatcher(
				false, moveTablePartitionClauseX.Online.HasValue ? this.PrepareAtomValueMatcher(moveTablePartitionClauseX.Online.Value, ctxt) : null);
			return Factory.CreateOraMoveTablePartitionClauseMatcher(
				partitionNameMatcher,
				optionsSequenceMatcher,
				onlineKeywordMatcher);
		}

		/// <summary>
		/// Uses the same selection rule as the other choices in this class. A kind of 1 prepares
		/// Value1, and any other kind prepares Value2, both as nested nodes.
		/// </summary>
		public virtual IMatcher PrepareNestedTableOrLobStorageOrVarrayColPropMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var nestedTableOrLobStorageOrVarrayColPropX = (OraNestedTableOrLobStorageOrVarrayColProp)xP;
			var itemChoiceMatcher = PrepareChoiceTypeMatcher(
					(int)nestedTableOrLobStorageOrVarrayColPropX.Item.Kind, nestedTableOrLobStorageOrVarrayColPropX.Item.Kind == 1 
		? PrepareTypeMatcher(nestedTableOrLobStorageOrVarrayColPropX.Item.Value1, ctxt) 
		: PrepareTypeMatcher(nestedTableOrLobStorageOrVarrayColPropX.Item.Value2, ctxt));
			return Factory.CreateOraNestedTableOrLobStorageOrVarrayColPropMatcher(
				itemChoiceMatcher);
		}

		/// <summary>
		/// Optional parentheses bracket the constraint sequence, and each is checked independently.
		/// The three sub-matchers reach the factory in written order: open parenthesis,
		/// constraints, close parenthesis.
		/// </summary>
		public virtual IMatcher PrepareOutofLineConstraintSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var outofLineConstraintSequenceX = (OraOutofLineConstraintSequence)xP;
			var lPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, outofLineConstraintSequenceX.Lpar.HasValue ? this.PrepareAtomValueMatcher(outofLineConstraintSequenceX.Lpar.Value, ctxt) : null);
			var constraintsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(outofLineConstraintSequenceX.Constraints, ctxt);
			var rPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, outofLineConstraintSequenceX.Rpar.HasValue ? this.PrepareAtomValueMatcher(outofLineConstraintSequenceX.Rpar.Value, ctxt) : null);
			return Factory.CreateOraOutofLineConstraintSequenceMatcher(
				lPARSymbolMatcher,
				constraintsSequenceMatcher,
				rPARSymbolMatcher);
		}

		/// <summary>
		/// Arguments are passed as name, items, then the optional parentheses with the subpartition
		/// sequence between them. This order follows the node's fields.
		/// </summary>
		public virtual IMatcher PrepareOutOfLinePartStorageMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var outOfLinePartStorageX = (OraOutOfLinePartStorage)xP;
			var nameMatcher = PrepareTypeMatcher(outOfLinePartStorageX.Name, ctxt);
			var itemsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(outOfLinePartStorageX.Items, ctxt);
			// The parentheses here belong to the subpartition list, not to the item list prepared
			// just above.
			var lPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, outOfLinePartStorageX.Lpar.HasValue ? this.PrepareAtomValueMatcher(outOfLinePartStorageX.Lpar.Value, ctxt) : null);
			var subpartitionsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(outOfLinePartStorageX.Subpartitions, ctxt);
			var rPARSymbolMatcher = PrepareOptionTypeMatcher(
				false, outOfLinePartStorageX.Rpar.HasValue ? this.PrepareAtomValueMatcher(outOfLinePartStorageX.Rpar.Value, ctxt) : null);
			return Factory.CreateOraOutOfLinePartStorageMatcher(
				nameMatcher,
				itemsSequenceMatcher,
				lPARSymbolMatcher,
				subpartitionsSequenceMatcher,
				rPARSymbolMatcher);
		}

		/// <summary>
		/// Prepares the subpartition name as a nested node and its properties as a sequence.
		/// </summary>
		public virtual IMatcher PrepareOutOfLinePartStorageSubpartitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var outOfLinePartStorageSubpartitionX = (OraOutOfLinePartStorageSubpartition)xP;
			var nameMatcher = PrepareTypeMatcher(outOfLinePartStorageSubpartitionX.Name, ctxt);
			var propsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(outOfLinePartStorageSubpartitionX.Props, ctxt);
			return Factory.CreateOraOutOfLinePartStorageSubpartitionMatcher(
				nameMatcher,
				propsSequenceMatcher);
		}

		/// <summary>
		/// Takes the partition list as a single sequence, with no parenthesis atoms of its own.
		/// </summary>
		public virtual IMatcher PrepareParenthesizeOutOfLinePartStorageSeqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var parenthesizeOutOfLinePartStorageSeqX = (OraParenthesizeOutOfLinePartStorageSeq)xP;
			var partitionsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(parenthesizeOutOfLinePartStorageSeqX.Partitions, ctxt);
			return Factory.CreateOraParenthesizeOutOfLinePartStorageSeqMatcher(
				partitionsSequenceMatcher);
		}

		public virtual IMatcher PrepareParentheziseColVisiblitySeqMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var parentheziseColVisiblitySeqX = (OraParentheziseColVisiblitySeq)xP;
			var itemsSequenceMatcher = PrepareCompoundSequenceTypeMatcher(parentheziseColVisiblitySeqX.Items, ctxt);
			return Factory.CreateOraParentheziseColVisiblitySeqMatcher(
				itemsSequenceMatcher);
		}

		/// <summary>
		/// The WHERE part is a required nested node and is prepared through PrepareTypeMatcher.
		/// </summary>
		public virtual IMatcher PreparePartitionFilterConditionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var partitionFilterConditionX = (OraPartitionFilterCondition)xP;
			var whereMatcher = PrepareTypeMatcher(partitionFilterConditionX.Where, ctxt);
			return Factory.CreateOraPartitionFilterConditionMatcher(
				whereMatcher);
		}

		public virtual IMatcher PrepareReadOnlyAlterTablePropertyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var readOnlyAlterTablePropertyX = (OraReadOnlyAlterTableProperty)xP;
			var clauseMatcher = PrepareTypeMatcher(readOnlyAlterTablePropertyX.Clause, ctxt);
			return Factory.CreateOraReadOnlyAlterTablePropertyMatcher(
				clauseMatcher);
		}

		/// <summary>
		/// The encryption specification is a required nested node and the only factory argument.
		/// </summary>
		public virtual IMatcher PrepareRekeyAlterTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var rekeyAlterTableX = (OraRekeyAlterTable)xP;
			var encryptionSpecMatcher = PrepareTypeMatcher(rekeyAlterTableX.EncryptionSpec, ctxt);
			return Factory.CreateOraRekeyAlterTableMatcher(
				encryptionSpecMatcher);
		}

		/// <summary>
		/// The old name is passed first and the new name second. Since both are prepared the same
		/// way, swapping the arguments would not fail, but the two names would trade places in the
		/// resulting matcher.
		/// </summary>
		public virtual IMatcher PrepareRenameColumnClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var renameColumnClauseX = (OraRenameColumnClause)xP;
			var oldNameMatcher = PrepareTypeMatcher(renameColumnClauseX.OldName, ctxt);
			var newNameMatcher = PrepareTypeMatcher(renameColumnClauseX.NewName, ctxt);
			return Factory.CreateOraRenameColumnClauseMatcher(
				oldNameMatcher,
				newNameMatcher);
		}

		public virtual IMatcher PrepareRenameConstraintMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var renameConstraintX = (OraRenameConstraint)xP;
			var oldNameMatcher = PrepareTypeMatcher(renameConstraintX.OldName, ctxt);
			var newNameMatcher = PrepareTypeMatcher(renameConstraintX.NewName, ctxt);
			return Factory.CreateOraRenameConstraintMatcher(
				oldNameMatcher,
				newNameMatcher);
		}

		/// <summary>
		/// Only the new name is prepared, because this node carries no field for the old name.
		/// </summary>
		public virtual IMatcher PrepareRenameTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var renameTableX = (OraRenameTable)xP;
			var newNameMatcher = PrepareTypeMatcher(renameTableX.NewName, ctxt);
			return Factory.CreateOraRenameTableMatcher(
				newNameMatcher);
		}

		public virtual IMatcher PrepareRowArchivalAlterTableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var rowArchivalAlterTableX = (OraRowArchivalAlterTable)xP;
			// The NO keyword is an optional atom. When it is absent, a null inner matcher is
			// passed, so both forms of the clause are prepared by this one method.
			var noKeywordMatcher = PrepareOptionTypeMatcher(
				false, rowArchivalAlterTableX.No.HasValue ? this.PrepareAtomValueMatcher(rowArchivalAlterTableX.No.Value, ctxt) : null);
			return Factory.CreateOraRowArchivalAlterTableMatcher(
				noKeywordMatcher);
		}
	}
}
