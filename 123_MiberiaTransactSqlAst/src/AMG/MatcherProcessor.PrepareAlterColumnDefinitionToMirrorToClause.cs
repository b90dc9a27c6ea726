/*
 * Turns T-SQL syntax tree nodes into matchers: ALTER TABLE and column actions, constraints,
 * generated-always columns, low-priority waits and BACKUP DATABASE clauses. Each method casts the
 * incoming ICompound to one concrete node type and prepares a child matcher for each of that
 * node's members in a fixed order. It then passes the child matchers positionally to the matching
 * Factory.Create…Matcher call. Atoms go through PrepareAtomValueMatcher, nested nodes through
 * PrepareTypeMatcher and lists through PrepareCompoundSequenceTypeMatcher. Optional members are
 * wrapped by PrepareOptionTypeMatcher, and two-way choices by PrepareChoiceTypeMatcher. The same
 * ctxt is passed unchanged into every nested preparation, and every method is virtual, so each
 * node type's preparation can be overridden on its own.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
    /// <summary>
    /// Define a proccessor member for some tree elements.
    /// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        /// <summary>
        /// Prepare element of type TSqlAlterColumnDefinition in a matcher.
        /// </summary>
		public virtual IMatcher PrepareAlterColumnDefinitionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			// The explicit cast throws InvalidCastException when xP is a different node type, and
			// a null xP fails at the first member access, so only TSqlAlterColumnDefinition nodes
			// may be routed here; every method below has the same precondition for its own type.
			var element = (TSqlAlterColumnDefinition)xP;
			// Children are built left to right: the AlterModify atom, the optional Column atom,
			// the column name, the action, then the optional Online node. An absent optional
			// becomes null inside PrepareOptionTypeMatcher rather than dropping the slot, so the
			// factory always gets five arguments. The Boolean is false when the wrapped value is
			// an atom and true when it is a nested node, a pairing held by every optional member
			// in this class.
			return Factory.CreateTSqlAlterColumnDefinitionMatcher (
PrepareAtomValueMatcher (element.AlterModify, ctxt),
PrepareOptionTypeMatcher (false, element.Column.HasValue ? 
                PrepareAtomValueMatcher (element.Column.Value, ctxt) : 
                null),
PrepareTypeMatcher (element.ColumnName, ctxt),
PrepareTypeMatcher (element.AlterColumnAction, ctxt),
PrepareOptionTypeMatcher (true, element.Online.HasValue ? 
                PrepareTypeMatcher (element.Online.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWithOnlineClause in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWithOnlineClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlWithOnlineClause)xP;
			// One child only: the Online member, prepared as a nested node with the shared
			// context.
			return Factory.CreateTSqlWithOnlineClauseMatcher (
PrepareTypeMatcher (element.Online, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlDataDeletionBody in a matcher.
        /// </summary>
		public virtual IMatcher PrepareDataDeletionBodyMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlDataDeletionBody)xP;
			// The whole DeletionOptions list goes to PrepareCompoundSequenceTypeMatcher as one
			// argument, so the factory receives a single matcher for the list rather than one per
			// option.
			return Factory.CreateTSqlDataDeletionBodyMatcher (
PrepareCompoundSequenceTypeMatcher (element.DeletionOptions, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlDeletionRetentionPeriod in a matcher.
        /// </summary>
		public virtual IMatcher PrepareDeletionRetentionPeriodMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlDeletionRetentionPeriod)xP;
			// The choice Kind is cast to int and passed with the matcher for the chosen side. When
			// Kind is Value1 the atom Value1 is prepared; any other Kind falls to the else branch
			// and prepares Value2 as a nested node. For example, an atom value yields
			// PrepareChoiceTypeMatcher((int)ChoiceKind.Value1, atom matcher). Only the selected
			// side is read, so the other side is never prepared.
			return Factory.CreateTSqlDeletionRetentionPeriodMatcher (
PrepareChoiceTypeMatcher ((int)element.RetentionValue.Kind, element.RetentionValue.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher (element.RetentionValue.Value1, ctxt) : PrepareTypeMatcher (element.RetentionValue.Value2, ctxt))        );
		}

        /// <summary>
        /// Prepare element of type TSqlFilterColumn in a matcher.
        /// </summary>
		public virtual IMatcher PrepareFilterColumnMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlFilterColumn)xP;
			// The filter column's name is its only child, prepared as a nested node.
			return Factory.CreateTSqlFilterColumnMatcher (
PrepareTypeMatcher (element.ColumnName, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlHistoryRetentionPeriod in a matcher.
        /// </summary>
		public virtual IMatcher PrepareHistoryRetentionPeriodMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlHistoryRetentionPeriod)xP;
			// Uses the same choice handling as the deletion retention period, with only the node
			// type and factory call changed, so an edit to one usually belongs in both.
			return Factory.CreateTSqlHistoryRetentionPeriodMatcher (
PrepareChoiceTypeMatcher ((int)element.RetentionValue.Kind, element.RetentionValue.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher (element.RetentionValue.Value1, ctxt) : PrepareTypeMatcher (element.RetentionValue.Value2, ctxt))        );
		}

        /// <summary>
        /// Prepare element of type TSqlSystemVersioningBody in a matcher.
        /// </summary>
		public virtual IMatcher PrepareSystemVersioningBodyMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlSystemVersioningBody)xP;
			// HistoryTableOptions is passed as one sequence, in the same way as the deletion
			// options above.
			return Factory.CreateTSqlSystemVersioningBodyMatcher (
PrepareCompoundSequenceTypeMatcher (element.HistoryTableOptions, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlAddTableElement in a matcher.
        /// </summary>
		public virtual IMatcher PrepareAddTableElementMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlAddTableElement)xP;
			// Five slots in source order: the optional Column atom, the optional check node, the
			// optional Lpar atom, the Elements list, and the optional Rpar atom. Lpar and Rpar are
			// tested separately, so each gets its own slot, null or not, independently of the
			// other.
			return Factory.CreateTSqlAddTableElementMatcher (
PrepareOptionTypeMatcher (false, element.Column.HasValue ? 
                PrepareAtomValueMatcher (element.Column.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.WithCheckNoCheck.HasValue ? 
                PrepareTypeMatcher (element.WithCheckNoCheck.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (false, element.Lpar.HasValue ? 
                PrepareAtomValueMatcher (element.Lpar.Value, ctxt) : 
                null),
PrepareCompoundSequenceTypeMatcher (element.Elements, ctxt),
PrepareOptionTypeMatcher (false, element.Rpar.HasValue ? 
                PrepareAtomValueMatcher (element.Rpar.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlAlterTableEnableDisableTracking in a matcher.
        /// </summary>
		public virtual IMatcher PrepareAlterTableEnableDisableTrackingMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlAlterTableEnableDisableTracking)xP;
			// EnableDisable is a required atom; TrackColumnsClause is an optional nested node that
			// becomes a null option slot when absent.
			return Factory.CreateTSqlAlterTableEnableDisableTrackingMatcher (
PrepareAtomValueMatcher (element.EnableDisable, ctxt),
PrepareOptionTypeMatcher (true, element.TrackColumnsClause.HasValue ? 
                PrepareTypeMatcher (element.TrackColumnsClause.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlCheckConstraintAction in a matcher.
        /// </summary>
		public virtual IMatcher PrepareCheckConstraintActionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlCheckConstraintAction)xP;
			// The optional check node comes first and the required CheckNoCheck atom second.
			// AllOrNames is a choice whose Value1 side is an atom and whose other side is a nested
			// node, chosen by Kind as in the retention periods.
			return Factory.CreateTSqlCheckConstraintActionMatcher (
PrepareOptionTypeMatcher (true, element.WithCheckNoCheck.HasValue ? 
                PrepareTypeMatcher (element.WithCheckNoCheck.Value, ctxt) : 
                null),
PrepareAtomValueMatcher (element.CheckNoCheck, ctxt),
PrepareChoiceTypeMatcher ((int)element.AllOrNames.Kind, element.AllOrNames.Kind == ChoiceKind.Value1 ? 
                                    PrepareAtomValueMatcher (element.AllOrNames.Value1, ctxt) :
                                    PrepareTypeMatcher (element.AllOrNames.Value2, ctxt))        );
		}

        /// <summary>
        /// Prepare element of type TSqlDefaultColumnConstraint in a matcher.
        /// </summary>
		public virtual IMatcher PrepareDefaultColumnConstraintMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlDefaultColumnConstraint)xP;
			// The required DefaultClause sits between two optional nested nodes, NameDefinition
			// and WithValues, so the argument positions stay fixed whichever of those is present.
			return Factory.CreateTSqlDefaultColumnConstraintMatcher (
PrepareOptionTypeMatcher (true, element.NameDefinition.HasValue ? 
                PrepareTypeMatcher (element.NameDefinition.Value, ctxt) : 
                null),
PrepareTypeMatcher (element.DefaultClause, ctxt),
PrepareOptionTypeMatcher (true, element.WithValues.HasValue ? 
                PrepareTypeMatcher (element.WithValues.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlDropColumnDefinition in a matcher.
        /// </summary>
		public virtual IMatcher PrepareDropColumnDefinitionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlDropColumnDefinition)xP;
			// ColumnName is a list here and goes through the sequence preparer. The optional
			// Column atom comes before it, and the optional IfExists and DropBehavior nodes come
			// before and after it.
			return Factory.CreateTSqlDropColumnDefinitionMatcher (
PrepareOptionTypeMatcher (false, element.Column.HasValue ? 
                PrepareAtomValueMatcher (element.Column.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.IfExists.HasValue ? 
                PrepareTypeMatcher (element.IfExists.Value, ctxt) : 
                null),
PrepareCompoundSequenceTypeMatcher (element.ColumnName, ctxt),
PrepareOptionTypeMatcher (true, element.DropBehavior.HasValue ? 
                PrepareTypeMatcher (element.DropBehavior.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlDropTableConstraintDefinition in a matcher.
        /// </summary>
		public virtual IMatcher PrepareDropTableConstraintDefinitionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlDropTableConstraintDefinition)xP;
			// Only the ConstraintName list is required. IfExists, WithIndexOption and DropBehavior
			// are optional nested nodes, each producing its own slot.
			return Factory.CreateTSqlDropTableConstraintDefinitionMatcher (
PrepareOptionTypeMatcher (true, element.IfExists.HasValue ? 
                PrepareTypeMatcher (element.IfExists.Value, ctxt) : 
                null),
PrepareCompoundSequenceTypeMatcher (element.ConstraintName, ctxt),
PrepareOptionTypeMatcher (true, element.WithIndexOption.HasValue ? 
                PrepareTypeMatcher (element.WithIndexOption.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.DropBehavior.HasValue ? 
                PrepareTypeMatcher (element.DropBehavior.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlEnableDisableFileTableNamespaceAction in a matcher.
        /// </summary>
		public virtual IMatcher PrepareEnableDisableFileTableNamespaceActionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlEnableDisableFileTableNamespaceAction)xP;
			// The Actions atom is the only child.
			return Factory.CreateTSqlEnableDisableFileTableNamespaceActionMatcher (
PrepareAtomValueMatcher (element.Actions, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlEnableDisableTrigger in a matcher.
        /// </summary>
		public virtual IMatcher PrepareEnableDisableTriggerMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlEnableDisableTrigger)xP;
			// The Actions atom comes first. Triggers is a choice: an atom when Kind is Value1,
			// otherwise a nested node, with Kind passed as int beside it.
			return Factory.CreateTSqlEnableDisableTriggerMatcher (
PrepareAtomValueMatcher (element.Actions, ctxt),
PrepareChoiceTypeMatcher ((int)element.Triggers.Kind, element.Triggers.Kind == ChoiceKind.Value1 ? 
                                    PrepareAtomValueMatcher (element.Triggers.Value1, ctxt) :
                                    PrepareTypeMatcher (element.Triggers.Value2, ctxt))        );
		}

        /// <summary>
        /// Prepare element of type TSqlGeneratedAlwaysAddClause in a matcher.
        /// </summary>
		public virtual IMatcher PrepareGeneratedAlwaysAddClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlGeneratedAlwaysAddClause)xP;
			// ColumnData and ColumnValues are required nested nodes. The optional
			// ColumnConstraints node lies between them, and the ColumnOptions list comes last.
			return Factory.CreateTSqlGeneratedAlwaysAddClauseMatcher (
PrepareTypeMatcher (element.ColumnData, ctxt),
PrepareOptionTypeMatcher (true, element.ColumnConstraints.HasValue ? 
                PrepareTypeMatcher (element.ColumnConstraints.Value, ctxt) : 
                null),
PrepareTypeMatcher (element.ColumnValues, ctxt),
PrepareCompoundSequenceTypeMatcher (element.ColumnOptions, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlGeneratedAlwaysColumnConstraints in a matcher.
        /// </summary>
		public virtual IMatcher PrepareGeneratedAlwaysColumnConstraintsMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlGeneratedAlwaysColumnConstraints)xP;
			// All four children are optional and alternate atom (flag false) and nested node (flag
			// true): Hidden, NullColumnConstraint, Constraint, ConstraintName. Each is tested on
			// its own, so any mix of present and absent is accepted.
			return Factory.CreateTSqlGeneratedAlwaysColumnConstraintsMatcher (
PrepareOptionTypeMatcher (false, element.Hidden.HasValue ? 
                PrepareAtomValueMatcher (element.Hidden.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.NullColumnConstraint.HasValue ? 
                PrepareTypeMatcher (element.NullColumnConstraint.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (false, element.Constraint.HasValue ? 
                PrepareAtomValueMatcher (element.Constraint.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.ConstraintName.HasValue ? 
                PrepareTypeMatcher (element.ConstraintName.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlGeneratedAlwaysColumnData in a matcher.
        /// </summary>
		public virtual IMatcher PrepareGeneratedAlwaysColumnDataMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlGeneratedAlwaysColumnData)xP;
			// No member is optional here: two nested nodes, the column name and the data type, are
			// followed by two keyword atoms.
			return Factory.CreateTSqlGeneratedAlwaysColumnDataMatcher (
PrepareTypeMatcher (element.ColumnName, ctxt),
PrepareTypeMatcher (element.DataType, ctxt),
PrepareAtomValueMatcher (element.GeneratedAlwaysAssKeyword, ctxt),
PrepareAtomValueMatcher (element.StartEndKeyword, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlGeneratedAlwaysColumnValues in a matcher.
        /// </summary>
		public virtual IMatcher PrepareGeneratedAlwaysColumnValuesMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlGeneratedAlwaysColumnValues)xP;
			// ConstantExpression is a required nested node; With and Values are optional atoms,
			// each tested separately.
			return Factory.CreateTSqlGeneratedAlwaysColumnValuesMatcher (
PrepareTypeMatcher (element.ConstantExpression, ctxt),
PrepareOptionTypeMatcher (false, element.With.HasValue ? 
                PrepareAtomValueMatcher (element.With.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (false, element.Values.HasValue ? 
                PrepareAtomValueMatcher (element.Values.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlNameSequence in a matcher.
        /// </summary>
		public virtual IMatcher PrepareNameSequenceMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlNameSequence)xP;
			// The Names list is the only child, passed as one sequence.
			return Factory.CreateTSqlNameSequenceMatcher (
PrepareCompoundSequenceTypeMatcher (element.Names, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlPartitionAlterTableClause in a matcher.
        /// </summary>
		public virtual IMatcher PreparePartitionAlterTableClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlPartitionAlterTableClause)xP;
			// PartitionNumber is prepared as a nested node.
			return Factory.CreateTSqlPartitionAlterTableClauseMatcher (
PrepareTypeMatcher (element.PartitionNumber, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlRebuildAlterCompound in a matcher.
        /// </summary>
		public virtual IMatcher PrepareRebuildAlterCompoundMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlRebuildAlterCompound)xP;
			// Both children are optional, so a rebuild with neither Partition nor With still
			// yields a matcher with two option slots wrapping null.
			return Factory.CreateTSqlRebuildAlterCompoundMatcher (
PrepareOptionTypeMatcher (true, element.Partition.HasValue ? 
                PrepareTypeMatcher (element.Partition.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.With.HasValue ? 
                PrepareTypeMatcher (element.With.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlRebuildAlterTableAction in a matcher.
        /// </summary>
		public virtual IMatcher PrepareRebuildAlterTableActionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlRebuildAlterTableAction)xP;
			// The single nested RebuildAlterAction node is prepared with the shared context.
			return Factory.CreateTSqlRebuildAlterTableActionMatcher (
PrepareTypeMatcher (element.RebuildAlterAction, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlSetAlterTableAction in a matcher.
        /// </summary>
		public virtual IMatcher PrepareSetAlterTableActionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlSetAlterTableAction)xP;
			// The single nested AlterOption node is prepared with the shared context.
			return Factory.CreateTSqlSetAlterTableActionMatcher (
PrepareTypeMatcher (element.AlterOption, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlSwitchAlterTableAction in a matcher.
        /// </summary>
		public virtual IMatcher PrepareSwitchAlterTableActionMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlSwitchAlterTableAction)xP;
			// Only TargetName is required. The source partition, target partition and low-priority
			// wait are optional nested nodes, kept in that order around it.
			return Factory.CreateTSqlSwitchAlterTableActionMatcher (
PrepareOptionTypeMatcher (true, element.SourcePartitionClause.HasValue ? 
                PrepareTypeMatcher (element.SourcePartitionClause.Value, ctxt) : 
                null),
PrepareTypeMatcher (element.TargetName, ctxt),
PrepareOptionTypeMatcher (true, element.TargetPartitionClause.HasValue ? 
                PrepareTypeMatcher (element.TargetPartitionClause.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (true, element.WithLowPriority.HasValue ? 
                PrepareTypeMatcher (element.WithLowPriority.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlTableOptionLockEscalation in a matcher.
        /// </summary>
		public virtual IMatcher PrepareTableOptionLockEscalationMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlTableOptionLockEscalation)xP;
			// The lock escalation keyword is an atom and the only child.
			return Factory.CreateTSqlTableOptionLockEscalationMatcher (
PrepareAtomValueMatcher (element.LockEscalationMethodKeyword, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWaitAtLowPriority in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWaitAtLowPriorityMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlWaitAtLowPriority)xP;
			// Two required nested nodes, MaxDuration then AbortAfterWait, in that positional
			// order.
			return Factory.CreateTSqlWaitAtLowPriorityMatcher (
PrepareTypeMatcher (element.MaxDuration, ctxt),
PrepareTypeMatcher (element.AbortAfterWait, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWithCheckNoCheck in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWithCheckNoCheckMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlWithCheckNoCheck)xP;
			// The CheckNoCheck atom is the only child.
			return Factory.CreateTSqlWithCheckNoCheckMatcher (
PrepareAtomValueMatcher (element.CheckNoCheck, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWithLowPriorityLockWait in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWithLowPriorityLockWaitMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlWithLowPriorityLockWait)xP;
			// The WaitAtLowPriority member is prepared as a nested node.
			return Factory.CreateTSqlWithLowPriorityLockWaitMatcher (
PrepareTypeMatcher (element.WaitAtLowPriority, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWithTrackColumnsClause in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWithTrackColumnsClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlWithTrackColumnsClause)xP;
			// The OnOff atom is the only child.
			return Factory.CreateTSqlWithTrackColumnsClauseMatcher (
PrepareAtomValueMatcher (element.OnOff, ctxt)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlWithValues in a matcher.
        /// </summary>
		public virtual IMatcher PrepareWithValuesMatcher (ICompound xP, IPrepareContext ctxt)
		{
			// Beyond the type check made by the cast, no member of the element is read.
			var element = (TSqlWithValues)xP;
			// The factory is called with no child matchers.
			return Factory.CreateTSqlWithValuesMatcher (
)
;
		}

        /// <summary>
        /// Prepare element of type TSqlBackupDatabase in a matcher.
        /// </summary>
		public virtual IMatcher PrepareBackupDatabaseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlBackupDatabase)xP;
			// There are eight positional slots: the Database atom and DatabaseName node, two
			// optional atoms (Read_Write_Filegroups and Comma), the FileOrFilegroups list, the
			// optional ToBackupDevice node, the MirrorToClause list, and the optional
			// BackupWithClause node. The two lists are passed whole through the sequence preparer.
			return Factory.CreateTSqlBackupDatabaseMatcher (
PrepareAtomValueMatcher (element.Database, ctxt),
PrepareTypeMatcher (element.DatabaseName, ctxt),
PrepareOptionTypeMatcher (false, element.Read_Write_Filegroups.HasValue ? 
                PrepareAtomValueMatcher (element.Read_Write_Filegroups.Value, ctxt) : 
                null),
PrepareOptionTypeMatcher (false, element.Comma.HasValue ? 
                PrepareAtomValueMatcher (element.Comma.Value, ctxt) : 
                null),
PrepareCompoundSequenceTypeMatcher (element.FileOrFilegroups, ctxt),
PrepareOptionTypeMatcher (true, element.ToBackupDevice.HasValue ? 
                PrepareTypeMatcher (element.ToBackupDevice.Value, ctxt) : 
                null),
PrepareCompoundSequenceTypeMatcher (element.MirrorToClause, ctxt),
PrepareOptionTypeMatcher (true, element.BackupWithClause.HasValue ? 
                PrepareTypeMatcher (element.BackupWithClause.Value, ctxt) : 
                null)
        );
		}

        /// <summary>
        /// Prepare element of type TSqlBackupWithClause in a matcher.
        /// </summary>
		public virtual IMatcher PrepareBackupWithClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlBackupWithClause)xP;
			// Both sides of the WithBackupOption choice are nested nodes, so each branch goes
			// through PrepareTypeMatcher. Unlike the other choices here, no atom branch exists.
			// Kind still picks which side is read.
			return Factory.CreateTSqlBackupWithClauseMatcher (
PrepareChoiceTypeMatcher ((int)element.WithBackupOption.Kind, element.WithBackupOption.Kind == ChoiceKind.Value1 ? 
                                    PrepareTypeMatcher (element.WithBackupOption.Value1, ctxt) :
                                    PrepareTypeMatcher (element.WithBackupOption.Value2, ctxt))        );
		}

        /// <summary>
        /// Prepare element of type TSqlMirrorToClause in a matcher.
        /// </summary>
		public virtual IMatcher PrepareMirrorToClauseMatcher (ICompound xP, IPrepareContext ctxt)
		{
			var element = (TSqlMirrorToClause)xP;
			// ToBackupDevice is required on this node and prepared directly, whereas
			// TSqlBackupDatabase holds its ToBackupDevice inside an optional slot.
			return Factory.CreateTSqlMirrorToClauseMatcher (
PrepareTypeMatcher (element.ToBackupDevice, ctxt)
        );
		}
	}
}
