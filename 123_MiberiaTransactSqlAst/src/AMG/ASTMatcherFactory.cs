namespace Miberia.Transact.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using static MatcherProcessor;
    /// <summary>
    /// A factory that creates matchers for AST nodes
    /// </summary>
    public partial class ASTMatcherFactory
    {

        /// <summary>
        /// Creates a matcher for TSqlSetPassword
        /// </summary>
        /// <returns>A matcher for TSqlSetPassword</returns>
        /// <remarks>ValuePropMatcher:IMatcher, HashedPropMatcher:OptionMatcher, PasswordOptionPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlSetPasswordMatcher(IMatcher ValuePropMatcher, OptionMatcher HashedPropMatcher, OptionMatcher PasswordOptionPropMatcher)
        {
            // A new matcher is built on every call and nothing is cached here, so callers never
            // share an instance between two calls. The arguments go through unchanged, with no
            // null check in this method.
            return new TSqlSetPasswordMatcher(ValuePropMatcher, HashedPropMatcher, PasswordOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlStatusOption
        /// </summary>
        /// <returns>A matcher for TSqlStatusOption</returns>
        /// <remarks>KeywordPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlStatusOptionMatcher(IMatcher KeywordPropMatcher)
        {
            return new TSqlStatusOptionMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithAlterLoginOption
        /// </summary>
        /// <returns>A matcher for TSqlWithAlterLoginOption</returns>
        /// <remarks>SetOptionPropMatcher:ISeqMatcher`1_ISqlSetOption</remarks>
        public virtual IMatcher CreateTSqlWithAlterLoginOptionMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlSetOption> SetOptionPropMatcher)
        {
            return new TSqlWithAlterLoginOptionMatcher(SetOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterRoleMember
        /// </summary>
        /// <returns>A matcher for TSqlAlterRoleMember</returns>
        /// <remarks>AddOrDropPropMatcher:IMatcher, DatabasePrincipalPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterRoleMemberMatcher(IMatcher AddOrDropPropMatcher, IMatcher DatabasePrincipalPropMatcher)
        {
            // The two IMatcher arguments are forwarded positionally.
            return new TSqlAlterRoleMemberMatcher(AddOrDropPropMatcher, DatabasePrincipalPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterRoleWithName
        /// </summary>
        /// <returns>A matcher for TSqlAlterRoleWithName</returns>
        /// <remarks>NewNamePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterRoleWithNameMatcher(IMatcher NewNamePropMatcher)
        {
            return new TSqlAlterRoleWithNameMatcher(NewNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAddClusteredBody
        /// </summary>
        /// <returns>A matcher for TSqlAddClusteredBody</returns>
        /// <remarks>DelayPropMatcher:OptionMatcher, FileGroupDefaultPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAddClusteredBodyMatcher(OptionMatcher DelayPropMatcher, OptionMatcher FileGroupDefaultPropMatcher)
        {
            // Both arguments are OptionMatcher and are forwarded by position.
            return new TSqlAddClusteredBodyMatcher(DelayPropMatcher, FileGroupDefaultPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAddFileGroupBody
        /// </summary>
        /// <returns>A matcher for TSqlAddFileGroupBody</returns>
        /// <remarks>NonclusteredPropMatcher:OptionMatcher, ColumnsPropMatcher:ISeqMatcher`1_SqlColumnNameElement, FilegroupDefaultPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAddFileGroupBodyMatcher(OptionMatcher NonclusteredPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> ColumnsPropMatcher, OptionMatcher FilegroupDefaultPropMatcher)
        {
            // The sequence matcher sits between two OptionMatchers and is passed positionally.
            return new TSqlAddFileGroupBodyMatcher(NonclusteredPropMatcher, ColumnsPropMatcher, FilegroupDefaultPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAddIndexClause
        /// </summary>
        /// <returns>A matcher for TSqlAddIndexClause</returns>
        /// <remarks>IndexNamePropMatcher:IMatcher, IndexBodyPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAddIndexClauseMatcher(IMatcher IndexNamePropMatcher, OptionMatcher IndexBodyPropMatcher)
        {
            // The arguments are forwarded in declared order.
            return new TSqlAddIndexClauseMatcher(IndexNamePropMatcher, IndexBodyPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAddNonClusteredBody
        /// </summary>
        /// <returns>A matcher for TSqlAddNonClusteredBody</returns>
        /// <remarks>NonClusteredClausePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlAddNonClusteredBodyMatcher(IMatcher NonClusteredClausePropMatcher)
        {
            return new TSqlAddNonClusteredBodyMatcher(NonClusteredClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlBucketClause
        /// </summary>
        /// <returns>A matcher for TSqlBucketClause</returns>
        /// <remarks>CountPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlBucketClauseMatcher(IMatcher CountPropMatcher)
        {
            return new TSqlBucketClauseMatcher(CountPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlHashBucketClause
        /// </summary>
        /// <returns>A matcher for TSqlHashBucketClause</returns>
        /// <remarks>ColumnsPropMatcher:OptionMatcher, BucketCountPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlHashBucketClauseMatcher(OptionMatcher ColumnsPropMatcher, IMatcher BucketCountPropMatcher)
        {
            // The OptionMatcher comes first and the IMatcher second, as declared.
            return new TSqlHashBucketClauseMatcher(ColumnsPropMatcher, BucketCountPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlNonClusteredClause
        /// </summary>
        /// <returns>A matcher for TSqlNonClusteredClause</returns>
        /// <remarks>NonclusteredPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlNonClusteredClauseMatcher(OptionMatcher NonclusteredPropMatcher)
        {
            return new TSqlNonClusteredClauseMatcher(NonclusteredPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlNonClusteredHashBucketClause
        /// </summary>
        /// <returns>A matcher for TSqlNonClusteredHashBucketClause</returns>
        /// <remarks>NonclusteredPropMatcher:OptionMatcher, HashBucketClausePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlNonClusteredHashBucketClauseMatcher(OptionMatcher NonclusteredPropMatcher, OptionMatcher HashBucketClausePropMatcher)
        {
            // Both arguments are OptionMatcher, so their order is the only thing distinguishing
            // them.
            return new TSqlNonClusteredHashBucketClauseMatcher(NonclusteredPropMatcher, HashBucketClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterColumnAddDropColumnMaskedOption
        /// </summary>
        /// <returns>A matcher for TSqlAlterColumnAddDropColumnMaskedOption</returns>
        /// <remarks>AddOrDropPropMatcher:IMatcher, MaskedPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterColumnAddDropColumnMaskedOptionMatcher(IMatcher AddOrDropPropMatcher, IMatcher MaskedPropMatcher)
        {
            // The two IMatcher arguments are forwarded positionally.
            return new TSqlAlterColumnAddDropColumnMaskedOptionMatcher(AddOrDropPropMatcher, MaskedPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterColumnAddDropColumnProperty
        /// </summary>
        /// <returns>A matcher for TSqlAlterColumnAddDropColumnProperty</returns>
        /// <remarks>AddOrDropPropMatcher:IMatcher, PropertyPropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterColumnAddDropColumnPropertyMatcher(IMatcher AddOrDropPropMatcher, ChoiceMatcher PropertyPropMatcher)
        {
            // The ChoiceMatcher is passed second, as declared.
            return new TSqlAlterColumnAddDropColumnPropertyMatcher(AddOrDropPropMatcher, PropertyPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterColumnDataType
        /// </summary>
        /// <returns>A matcher for TSqlAlterColumnDataType</returns>
        /// <remarks>TypePropMatcher:IMatcher, CollationPropMatcher:OptionMatcher, NotPropMatcher:OptionMatcher, NullPropMatcher:OptionMatcher, SparsePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterColumnDataTypeMatcher(IMatcher TypePropMatcher, OptionMatcher CollationPropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher, OptionMatcher SparsePropMatcher)
        {
            // The four OptionMatcher arguments are positional and interchangeable by type.
            // NotPropMatcher and NullPropMatcher are distinct arguments and must stay in this
            // order.
            return new TSqlAlterColumnDataTypeMatcher(TypePropMatcher, CollationPropMatcher, NotPropMatcher, NullPropMatcher, SparsePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterColumnDefinition
        /// </summary>
        /// <returns>A matcher for TSqlAlterColumnDefinition</returns>
        /// <remarks>AlterModifyPropMatcher:IMatcher, ColumnPropMatcher:OptionMatcher, ColumnNamePropMatcher:IMatcher, AlterColumnActionPropMatcher:IMatcher, OnlinePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterColumnDefinitionMatcher(IMatcher AlterModifyPropMatcher, OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnActionPropMatcher, OptionMatcher OnlinePropMatcher)
        {
            // Argument order follows the parameter list exactly. ColumnPropMatcher and
            // OnlinePropMatcher are both OptionMatcher, so a transposition there would go
            // unnoticed by the compiler.
            return new TSqlAlterColumnDefinitionMatcher(AlterModifyPropMatcher, ColumnPropMatcher, ColumnNamePropMatcher, AlterColumnActionPropMatcher, OnlinePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithOnlineClause
        /// </summary>
        /// <returns>A matcher for TSqlWithOnlineClause</returns>
        /// <remarks>OnlinePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlWithOnlineClauseMatcher(IMatcher OnlinePropMatcher)
        {
            return new TSqlWithOnlineClauseMatcher(OnlinePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDataDeletionBody
        /// </summary>
        /// <returns>A matcher for TSqlDataDeletionBody</returns>
        /// <remarks>DeletionOptionsPropMatcher:ISeqMatcher`1_TSqlDataDeletionOption</remarks>
        public virtual IMatcher CreateTSqlDataDeletionBodyMatcher(ISeqMatcher<TSqlDataDeletionOption> DeletionOptionsPropMatcher)
        {
            return new TSqlDataDeletionBodyMatcher(DeletionOptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDeletionRetentionPeriod
        /// </summary>
        /// <returns>A matcher for TSqlDeletionRetentionPeriod</returns>
        /// <remarks>RetentionValuePropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlDeletionRetentionPeriodMatcher(ChoiceMatcher RetentionValuePropMatcher)
        {
            return new TSqlDeletionRetentionPeriodMatcher(RetentionValuePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlFilterColumn
        /// </summary>
        /// <returns>A matcher for TSqlFilterColumn</returns>
        /// <remarks>ColumnNamePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlFilterColumnMatcher(IMatcher ColumnNamePropMatcher)
        {
            return new TSqlFilterColumnMatcher(ColumnNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlHistoryRetentionPeriod
        /// </summary>
        /// <returns>A matcher for TSqlHistoryRetentionPeriod</returns>
        /// <remarks>RetentionValuePropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlHistoryRetentionPeriodMatcher(ChoiceMatcher RetentionValuePropMatcher)
        {
            return new TSqlHistoryRetentionPeriodMatcher(RetentionValuePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlSystemVersioningBody
        /// </summary>
        /// <returns>A matcher for TSqlSystemVersioningBody</returns>
        /// <remarks>HistoryTableOptionsPropMatcher:ISeqMatcher`1_TSqlHistoryTableOption</remarks>
        public virtual IMatcher CreateTSqlSystemVersioningBodyMatcher(ISeqMatcher<TSqlHistoryTableOption> HistoryTableOptionsPropMatcher)
        {
            return new TSqlSystemVersioningBodyMatcher(HistoryTableOptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAddTableElement
        /// </summary>
        /// <returns>A matcher for TSqlAddTableElement</returns>
        /// <remarks>WithCheckNoCheckPropMatcher:OptionMatcher, ColumnPropMatcher:OptionMatcher, LparPropMatcher:OptionMatcher, ElementsPropMatcher:ISeqMatcher`1_SqlAddColumnElement, RparPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAddTableElementMatcher(OptionMatcher WithCheckNoCheckPropMatcher, OptionMatcher ColumnPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
        {
            // All five arguments are forwarded in parameter order, and four of them share the
            // OptionMatcher type. Swapping two of them in an override would still compile but
            // would test the wrong properties.
            return new TSqlAddTableElementMatcher(WithCheckNoCheckPropMatcher, ColumnPropMatcher, LparPropMatcher, ElementsPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAlterTableEnableDisableTracking
        /// </summary>
        /// <returns>A matcher for TSqlAlterTableEnableDisableTracking</returns>
        /// <remarks>EnableDisablePropMatcher:IMatcher, TrackColumnsClausePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlAlterTableEnableDisableTrackingMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher TrackColumnsClausePropMatcher)
        {
            // The arguments are forwarded in declared order.
            return new TSqlAlterTableEnableDisableTrackingMatcher(EnableDisablePropMatcher, TrackColumnsClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlCheckConstraintAction
        /// </summary>
        /// <returns>A matcher for TSqlCheckConstraintAction</returns>
        /// <remarks>WithCheckNoCheckPropMatcher:OptionMatcher, CheckNoCheckPropMatcher:IMatcher, AllOrNamesPropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlCheckConstraintActionMatcher(OptionMatcher WithCheckNoCheckPropMatcher, IMatcher CheckNoCheckPropMatcher, ChoiceMatcher AllOrNamesPropMatcher)
        {
            // The arguments are passed through in declared order, with no defaulting applied to
            // the optional parts here.
            return new TSqlCheckConstraintActionMatcher(WithCheckNoCheckPropMatcher, CheckNoCheckPropMatcher, AllOrNamesPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDefaultColumnConstraint
        /// </summary>
        /// <returns>A matcher for TSqlDefaultColumnConstraint</returns>
        /// <remarks>NameDefinitionPropMatcher:OptionMatcher, DefaultClausePropMatcher:IMatcher, WithValuesPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlDefaultColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher DefaultClausePropMatcher, OptionMatcher WithValuesPropMatcher)
        {
            return new TSqlDefaultColumnConstraintMatcher(NameDefinitionPropMatcher, DefaultClausePropMatcher, WithValuesPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDropColumnDefinition
        /// </summary>
        /// <returns>A matcher for TSqlDropColumnDefinition</returns>
        /// <remarks>ColumnPropMatcher:OptionMatcher, IfExistsPropMatcher:OptionMatcher, ColumnNamePropMatcher:ISeqMatcher`1_SqlName, DropBehaviorPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlDropColumnDefinitionMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher, OptionMatcher DropBehaviorPropMatcher)
        {
            // The two OptionMatchers before the sequence matcher, and the one after it, are each
            // forwarded in place. Moving the sequence matcher in the signature would not by itself
            // catch a swap of the OptionMatchers.
            return new TSqlDropColumnDefinitionMatcher(ColumnPropMatcher, IfExistsPropMatcher, ColumnNamePropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDropTableConstraintDefinition
        /// </summary>
        /// <returns>A matcher for TSqlDropTableConstraintDefinition</returns>
        /// <remarks>IfExistsPropMatcher:OptionMatcher, ConstraintNamePropMatcher:ISeqMatcher`1_SqlName, WithIndexOptionPropMatcher:OptionMatcher, DropBehaviorPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlDropTableConstraintDefinitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ConstraintNamePropMatcher, OptionMatcher WithIndexOptionPropMatcher, OptionMatcher DropBehaviorPropMatcher)
        {
            // Three of the four arguments are OptionMatcher, and they are passed positionally.
            // Their order here has to track the parameter list.
            return new TSqlDropTableConstraintDefinitionMatcher(IfExistsPropMatcher, ConstraintNamePropMatcher, WithIndexOptionPropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlEnableDisableFileTableNamespaceAction
        /// </summary>
        /// <returns>A matcher for TSqlEnableDisableFileTableNamespaceAction</returns>
        /// <remarks>ActionsPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlEnableDisableFileTableNamespaceActionMatcher(IMatcher ActionsPropMatcher)
        {
            return new TSqlEnableDisableFileTableNamespaceActionMatcher(ActionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlEnableDisableTrigger
        /// </summary>
        /// <returns>A matcher for TSqlEnableDisableTrigger</returns>
        /// <remarks>ActionsPropMatcher:IMatcher, TriggersPropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlEnableDisableTriggerMatcher(IMatcher ActionsPropMatcher, ChoiceMatcher TriggersPropMatcher)
        {
            // The ChoiceMatcher for the triggers is passed second, as declared.
            return new TSqlEnableDisableTriggerMatcher(ActionsPropMatcher, TriggersPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlGeneratedAlwaysAddClause
        /// </summary>
        /// <returns>A matcher for TSqlGeneratedAlwaysAddClause</returns>
        /// <remarks>ColumnDataPropMatcher:IMatcher, ColumnConstraintsPropMatcher:OptionMatcher, ColumnValuesPropMatcher:IMatcher, ColumnOptionsPropMatcher:ISeqMatcher`1_ISqlColumnDefinitionOption</remarks>
        public virtual IMatcher CreateTSqlGeneratedAlwaysAddClauseMatcher(IMatcher ColumnDataPropMatcher, OptionMatcher ColumnConstraintsPropMatcher, IMatcher ColumnValuesPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
        {
            // The sequence matcher comes last here, following the parameter list.
            return new TSqlGeneratedAlwaysAddClauseMatcher(ColumnDataPropMatcher, ColumnConstraintsPropMatcher, ColumnValuesPropMatcher, ColumnOptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlGeneratedAlwaysColumnConstraints
        /// </summary>
        /// <returns>A matcher for TSqlGeneratedAlwaysColumnConstraints</returns>
        /// <remarks>HiddenPropMatcher:OptionMatcher, NullColumnConstraintPropMatcher:OptionMatcher, ConstraintPropMatcher:OptionMatcher, ConstraintNamePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlGeneratedAlwaysColumnConstraintsMatcher(OptionMatcher HiddenPropMatcher, OptionMatcher NullColumnConstraintPropMatcher, OptionMatcher ConstraintPropMatcher, OptionMatcher ConstraintNamePropMatcher)
        {
            // All four arguments share the OptionMatcher type, so only their position tells them
            // apart. Keep this call in step with the parameter order.
            return new TSqlGeneratedAlwaysColumnConstraintsMatcher(HiddenPropMatcher, NullColumnConstraintPropMatcher, ConstraintPropMatcher, ConstraintNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlGeneratedAlwaysColumnData
        /// </summary>
        /// <returns>A matcher for TSqlGeneratedAlwaysColumnData</returns>
        /// <remarks>ColumnNamePropMatcher:IMatcher, DataTypePropMatcher:IMatcher, GeneratedAlwaysAssKeywordPropMatcher:IMatcher, StartEndKeywordPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlGeneratedAlwaysColumnDataMatcher(IMatcher ColumnNamePropMatcher, IMatcher DataTypePropMatcher, IMatcher GeneratedAlwaysAssKeywordPropMatcher, IMatcher StartEndKeywordPropMatcher)
        {
            // All four sub-matchers are IMatcher and are passed by position. A reorder in an
            // override would compile and silently match the wrong properties.
            return new TSqlGeneratedAlwaysColumnDataMatcher(ColumnNamePropMatcher, DataTypePropMatcher, GeneratedAlwaysAssKeywordPropMatcher, StartEndKeywordPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlGeneratedAlwaysColumnValues
        /// </summary>
        /// <returns>A matcher for TSqlGeneratedAlwaysColumnValues</returns>
        /// <remarks>ConstantExpressionPropMatcher:IMatcher, WithPropMatcher:OptionMatcher, ValuesPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlGeneratedAlwaysColumnValuesMatcher(IMatcher ConstantExpressionPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher ValuesPropMatcher)
        {
            // The two OptionMatchers follow the required constant-expression matcher in declared
            // order.
            return new TSqlGeneratedAlwaysColumnValuesMatcher(ConstantExpressionPropMatcher, WithPropMatcher, ValuesPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlNameSequence
        /// </summary>
        /// <returns>A matcher for TSqlNameSequence</returns>
        /// <remarks>NamesPropMatcher:ISeqMatcher`1_SqlName</remarks>
        public virtual IMatcher CreateTSqlNameSequenceMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> NamesPropMatcher)
        {
            return new TSqlNameSequenceMatcher(NamesPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlPartitionAlterTableClause
        /// </summary>
        /// <returns>A matcher for TSqlPartitionAlterTableClause</returns>
        /// <remarks>PartitionNumberPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlPartitionAlterTableClauseMatcher(IMatcher PartitionNumberPropMatcher)
        {
            return new TSqlPartitionAlterTableClauseMatcher(PartitionNumberPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlRebuildAlterCompound
        /// </summary>
        /// <returns>A matcher for TSqlRebuildAlterCompound</returns>
        /// <remarks>PartitionPropMatcher:OptionMatcher, WithPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlRebuildAlterCompoundMatcher(OptionMatcher PartitionPropMatcher, OptionMatcher WithPropMatcher)
        {
            // Both OptionMatcher arguments are distinguished only by position.
            return new TSqlRebuildAlterCompoundMatcher(PartitionPropMatcher, WithPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlRebuildAlterTableAction
        /// </summary>
        /// <returns>A matcher for TSqlRebuildAlterTableAction</returns>
        /// <remarks>RebuildAlterActionPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlRebuildAlterTableActionMatcher(IMatcher RebuildAlterActionPropMatcher)
        {
            return new TSqlRebuildAlterTableActionMatcher(RebuildAlterActionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlSetAlterTableAction
        /// </summary>
        /// <returns>A matcher for TSqlSetAlterTableAction</returns>
        /// <remarks>AlterOptionPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlSetAlterTableActionMatcher(IMatcher AlterOptionPropMatcher)
        {
            return new TSqlSetAlterTableActionMatcher(AlterOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlSwitchAlterTableAction
        /// </summary>
        /// <returns>A matcher for TSqlSwitchAlterTableAction</returns>
        /// <remarks>SourcePartitionClausePropMatcher:OptionMatcher, TargetNamePropMatcher:IMatcher, TargetPartitionClausePropMatcher:OptionMatcher, WithLowPriorityPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlSwitchAlterTableActionMatcher(OptionMatcher SourcePartitionClausePropMatcher, IMatcher TargetNamePropMatcher, OptionMatcher TargetPartitionClausePropMatcher, OptionMatcher WithLowPriorityPropMatcher)
        {
            // The source and target partition clauses are both OptionMatcher and are forwarded
            // positionally. Swapping them would still compile.
            return new TSqlSwitchAlterTableActionMatcher(SourcePartitionClausePropMatcher, TargetNamePropMatcher, TargetPartitionClausePropMatcher, WithLowPriorityPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlTableOptionLockEscalation
        /// </summary>
        /// <returns>A matcher for TSqlTableOptionLockEscalation</returns>
        /// <remarks>LockEscalationMethodKeywordPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlTableOptionLockEscalationMatcher(IMatcher LockEscalationMethodKeywordPropMatcher)
        {
            return new TSqlTableOptionLockEscalationMatcher(LockEscalationMethodKeywordPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWaitAtLowPriority
        /// </summary>
        /// <returns>A matcher for TSqlWaitAtLowPriority</returns>
        /// <remarks>MaxDurationPropMatcher:IMatcher, AbortAfterWaitPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlWaitAtLowPriorityMatcher(IMatcher MaxDurationPropMatcher, IMatcher AbortAfterWaitPropMatcher)
        {
            // The duration and abort matchers are both IMatcher and are passed in declared order.
            return new TSqlWaitAtLowPriorityMatcher(MaxDurationPropMatcher, AbortAfterWaitPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithCheckNoCheck
        /// </summary>
        /// <returns>A matcher for TSqlWithCheckNoCheck</returns>
        /// <remarks>CheckNoCheckPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlWithCheckNoCheckMatcher(IMatcher CheckNoCheckPropMatcher)
        {
            return new TSqlWithCheckNoCheckMatcher(CheckNoCheckPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithLowPriorityLockWait
        /// </summary>
        /// <returns>A matcher for TSqlWithLowPriorityLockWait</returns>
        /// <remarks>WaitAtLowPriorityPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlWithLowPriorityLockWaitMatcher(IMatcher WaitAtLowPriorityPropMatcher)
        {
            return new TSqlWithLowPriorityLockWaitMatcher(WaitAtLowPriorityPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithTrackColumnsClause
        /// </summary>
        /// <returns>A matcher for TSqlWithTrackColumnsClause</returns>
        /// <remarks>OnOffPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlWithTrackColumnsClauseMatcher(IMatcher OnOffPropMatcher)
        {
            return new TSqlWithTrackColumnsClauseMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithValues
        /// </summary>
        /// <returns>A matcher for TSqlWithValues</returns>
        public virtual IMatcher CreateTSqlWithValuesMatcher()
        {
            // This takes no sub-matcher, so the node is matched by its type alone. A fresh
            // instance is still returned on every call.
            return new TSqlWithValuesMatcher();
        }

        /// <summary>
        /// Creates a matcher for TSqlBackupDatabase
        /// </summary>
        /// <returns>A matcher for TSqlBackupDatabase</returns>
        /// <remarks>DatabasePropMatcher:IMatcher, DatabaseNamePropMatcher:IMatcher, Read_Write_FilegroupsPropMatcher:OptionMatcher, CommaPropMatcher:OptionMatcher, FileOrFilegroupsPropMatcher:ISeqMatcher`1_TSqlFileOrFilegroups, ToBackupDevicePropMatcher:OptionMatcher, MirrorToClausePropMatcher:ISeqMatcher`1_TSqlMirrorToClause, BackupWithClausePropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlBackupDatabaseMatcher(IMatcher DatabasePropMatcher, IMatcher DatabaseNamePropMatcher, OptionMatcher Read_Write_FilegroupsPropMatcher, OptionMatcher CommaPropMatcher, ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher, OptionMatcher ToBackupDevicePropMatcher, ISeqMatcher<TSqlMirrorToClause> MirrorToClausePropMatcher, OptionMatcher BackupWithClausePropMatcher)
        {
            // Eight sub-matchers are passed in the same order as the parameters, and the two
            // sequence matchers sit apart from each other. Reordering the parameters in an
            // override without also reordering these arguments would give a mismatched matcher
            // with no compile error. The risk is greatest where neighbouring arguments share a
            // type (OptionMatcher next to OptionMatcher).
            return new TSqlBackupDatabaseMatcher(DatabasePropMatcher, DatabaseNamePropMatcher, Read_Write_FilegroupsPropMatcher, CommaPropMatcher, FileOrFilegroupsPropMatcher, ToBackupDevicePropMatcher, MirrorToClausePropMatcher, BackupWithClausePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlBackupWithClause
        /// </summary>
        /// <returns>A matcher for TSqlBackupWithClause</returns>
        /// <remarks>WithBackupOptionPropMatcher:ChoiceMatcher</remarks>
        public virtual IMatcher CreateTSqlBackupWithClauseMatcher(ChoiceMatcher WithBackupOptionPropMatcher)
        {
            return new TSqlBackupWithClauseMatcher(WithBackupOptionPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlMirrorToClause
        /// </summary>
        /// <returns>A matcher for TSqlMirrorToClause</returns>
        /// <remarks>ToBackupDevicePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlMirrorToClauseMatcher(IMatcher ToBackupDevicePropMatcher)
        {
            return new TSqlMirrorToClauseMatcher(ToBackupDevicePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlToBackupDevice
        /// </summary>
        /// <returns>A matcher for TSqlToBackupDevice</returns>
        /// <remarks>BackupDevicePropMatcher:ISeqMatcher`1_SqlExpr</remarks>
        public virtual IMatcher CreateTSqlToBackupDeviceMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> BackupDevicePropMatcher)
        {
            return new TSqlToBackupDeviceMatcher(BackupDevicePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlWithDifferential
        /// </summary>
        /// <returns>A matcher for TSqlWithDifferential</returns>
        public virtual IMatcher CreateTSqlWithDifferentialMatcher()
        {
            // This is parameterless like the TSqlWithValues factory, so the node is matched by
            // type alone with no property checks. Each call returns a new instance.
            return new TSqlWithDifferentialMatcher();
        }

        /// <summary>
        /// Creates a matcher for TSqlBitwiseExclusiveOr
        /// </summary>
        /// <returns>A matcher for TSqlBitwiseExclusiveOr</returns>
        /// <remarks>LeftPropMatcher:IMatcher, RightPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlBitwiseExclusiveOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            // The left and right matchers share a type and are forwarded positionally.
            return new TSqlBitwiseExclusiveOrMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlIs
        /// </summary>
        /// <returns>A matcher for TSqlIs</returns>
        /// <remarks>LeftPropMatcher:IMatcher, NotPropMatcher:OptionMatcher, RightPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlIsMatcher(IMatcher LeftPropMatcher, OptionMatcher NotPropMatcher, IMatcher RightPropMatcher)
        {
            // NotPropMatcher sits between the left and right matchers, and both of those are
            // IMatcher. Swapping left and right would compile.
            return new TSqlIsMatcher(LeftPropMatcher, NotPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlBulkInsert
        /// </summary>
        /// <returns>A matcher for TSqlBulkInsert</returns>
        /// <remarks>ObjectNamePropMatcher:IMatcher, DataFilePropMatcher:IMatcher, WithPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlBulkInsertMatcher(IMatcher ObjectNamePropMatcher, IMatcher DataFilePropMatcher, OptionMatcher WithPropMatcher)
        {
            // Three arguments are forwarded in declared order, and the first two are both
            // IMatcher.
            return new TSqlBulkInsertMatcher(ObjectNamePropMatcher, DataFilePropMatcher, WithPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlBulkWith
        /// </summary>
        /// <returns>A matcher for TSqlBulkWith</returns>
        /// <remarks>OptionsPropMatcher:ISeqMatcher`1_TSqlBulkOption</remarks>
        public virtual IMatcher CreateTSqlBulkWithMatcher(ISeqMatcher<TSqlBulkOption> OptionsPropMatcher)
        {
            return new TSqlBulkWithMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlNameExprBulkOption
        /// </summary>
        /// <returns>A matcher for TSqlNameExprBulkOption</returns>
        /// <remarks>ValuePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlNameExprBulkOptionMatcher(IMatcher ValuePropMatcher)
        {
            return new TSqlNameExprBulkOptionMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlOrderBulkOption
        /// </summary>
        /// <returns>A matcher for TSqlOrderBulkOption</returns>
        /// <remarks>OptionsPropMatcher:ISeqMatcher`1_SqlColumnNameElement</remarks>
        public virtual IMatcher CreateTSqlOrderBulkOptionMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlColumnNameElement> OptionsPropMatcher)
        {
            return new TSqlOrderBulkOptionMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlAssemblyPermissionSet
        /// </summary>
        /// <returns>A matcher for TSqlAssemblyPermissionSet</returns>
        /// <remarks>LevelPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlAssemblyPermissionSetMatcher(IMatcher LevelPropMatcher)
        {
            return new TSqlAssemblyPermissionSetMatcher(LevelPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlCreateAssembly
        /// </summary>
        /// <returns>A matcher for TSqlCreateAssembly</returns>
        /// <remarks>NamePropMatcher:IMatcher, AuthorizationPropMatcher:OptionMatcher, SourcesPropMatcher:ISeqMatcher`1_SqlExpr, PermissionSetPropMatcher:OptionMatcher</remarks>
        public virtual IMatcher CreateTSqlCreateAssemblyMatcher(IMatcher NamePropMatcher, OptionMatcher AuthorizationPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> SourcesPropMatcher, OptionMatcher PermissionSetPropMatcher)
        {
            // The arguments are forwarded in parameter order, and the sequence matcher for the
            // sources sits third.
            return new TSqlCreateAssemblyMatcher(NamePropMatcher, AuthorizationPropMatcher, SourcesPropMatcher, PermissionSetPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDatabaseFileSpec
        /// </summary>
        /// <returns>A matcher for TSqlDatabaseFileSpec</returns>
        /// <remarks>LogicalFileNamePropMatcher:IMatcher, OsFileNamePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlDatabaseFileSpecMatcher(IMatcher LogicalFileNamePropMatcher, IMatcher OsFileNamePropMatcher)
        {
            // The logical and OS file-name matchers are both IMatcher and are distinguished only
            // by position.
            return new TSqlDatabaseFileSpecMatcher(LogicalFileNamePropMatcher, OsFileNamePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlDatabaseSnapshotClause
        /// </summary>
        /// <returns>A matcher for TSqlDatabaseSnapshotClause</returns>
        /// <remarks>FileSpecsPropMatcher:ISeqMatcher`1_TSqlDatabaseFileSpec, SourceDatabasePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlDatabaseSnapshotClauseMatcher(ISeqMatcher<TSqlDatabaseFileSpec> FileSpecsPropMatcher, IMatcher SourceDatabasePropMatcher)
        {
            // The sequence matcher comes first and the source-database matcher second, matching
            // the parameter order.
            return new TSqlDatabaseSnapshotClauseMatcher(FileSpecsPropMatcher, SourceDatabasePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlCreateExternalDataSource
        /// </summary>
        /// <returns>A matcher for TSqlCreateExternalDataSource</returns>
        /// <remarks>NamePropMatcher:IMatcher, OptionsPropMatcher:ISeqMatcher`1_ITSqlExternalDataSourceOption</remarks>
        public virtual IMatcher CreateTSqlCreateExternalDataSourceMatcher(IMatcher NamePropMatcher, ISeqMatcher<ITSqlExternalDataSourceOption> OptionsPropMatcher)
        {
            // The name matcher comes first and the options sequence second.
            return new TSqlCreateExternalDataSourceMatcher(NamePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlCreateExternalFileFormat
        /// </summary>
        /// <returns>A matcher for TSqlCreateExternalFileFormat</returns>
        /// <remarks>NamePropMatcher:IMatcher, OptionsPropMatcher:ISeqMatcher`1_ISqlCreateTableOption</remarks>
        public virtual IMatcher CreateTSqlCreateExternalFileFormatMatcher(IMatcher NamePropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlCreateTableOption> OptionsPropMatcher)
        {
            // The name matcher comes first and the options sequence second.
            return new TSqlCreateExternalFileFormatMatcher(NamePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlExternalDataSourceCredential
        /// </summary>
        /// <returns>A matcher for TSqlExternalDataSourceCredential</returns>
        /// <remarks>ValuePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlExternalDataSourceCredentialMatcher(IMatcher ValuePropMatcher)
        {
            return new TSqlExternalDataSourceCredentialMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlExternalDataSourceLocation
        /// </summary>
        /// <returns>A matcher for TSqlExternalDataSourceLocation</returns>
        /// <remarks>ValuePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlExternalDataSourceLocationMatcher(IMatcher ValuePropMatcher)
        {
            return new TSqlExternalDataSourceLocationMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlExternalDataSourcePushdown
        /// </summary>
        /// <returns>A matcher for TSqlExternalDataSourcePushdown</returns>
        /// <remarks>OnOffPropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlExternalDataSourcePushdownMatcher(IMatcher OnOffPropMatcher)
        {
            return new TSqlExternalDataSourcePushdownMatcher(OnOffPropMatcher);
        }

        /// <summary>
        /// Creates a matcher for TSqlExternalDataSourceType
        /// </summary>
        /// <returns>A matcher for TSqlExternalDataSourceType</returns>
        /// <remarks>ValuePropMatcher:IMatcher</remarks>
        public virtual IMatcher CreateTSqlExternalDataSourceTypeMatcher(IMatcher ValuePropMatcher)
        {
            return new TSqlExternalDataSourceTypeMatcher(ValuePropMatcher);
        }
    }
}
