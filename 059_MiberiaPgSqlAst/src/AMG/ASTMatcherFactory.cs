/*
 * Builds the matcher object for each node kind in the Pg syntax tree. Every method takes the
 * matchers for a node's parts, passes them to one matcher constructor in the order it received
 * them, and returns the result as IMatcher. The class has no fields, so calls share no state and
 * can come in any order. Each call creates a new instance, even when the arguments are the same.
 * Results can be passed back in as arguments, but only to parameters typed IMatcher; slots typed
 * OptionMatcher, ChoiceMatcher or ISeqMatcher<T> need those types. Every method is virtual, so a
 * subclass can replace the matcher for any single node kind without changing its callers.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using static Miberia.Pg.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Coverage tools skip this class, so its pass-through methods do not count toward coverage
    /// figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// All three parameters are plain IMatcher, so swapping the name and signature matchers at
        /// a call site still compiles; only the constructor position gives each argument its
        /// meaning.
        /// </summary>
        public virtual IMatcher CreatePgAlterAggregateMatcher(IMatcher NamePropMatcher, IMatcher AggregateSignaturePropMatcher, IMatcher AlterStatementActionPropMatcher)
        {
            return new PgAlterAggregateMatcher(NamePropMatcher, AggregateSignaturePropMatcher, AlterStatementActionPropMatcher);
        }

        /// <summary>
        /// IfExists must be an OptionMatcher and the actions an ISeqMatcher over
        /// ISqlAlterStatementAction. Only the name slot takes a plain IMatcher, so another factory
        /// result can go straight into that slot alone.
        /// </summary>
        public virtual IMatcher CreatePgAlterMaterializedViewMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlAlterStatementAction> AlterStatementActionPropMatcher)
        {
            return new PgAlterMaterializedViewMatcher(IfExistsPropMatcher, NamePropMatcher, AlterStatementActionPropMatcher);
        }

        /// <summary>
        /// Has the same shape as the materialized-view method, plus an Owned OptionMatcher inserted
        /// third, between the name and the action sequence. All four arguments are forwarded in
        /// that order.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewTablespaceStatementMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher OwnedPropMatcher, ISeqMatcher<ISqlAlterStatementAction> AlterStatementActionPropMatcher)
        {
            return new PgAlterViewTablespaceStatementMatcher(IfExistsPropMatcher, NamePropMatcher, OwnedPropMatcher, AlterStatementActionPropMatcher);
        }

        /// <summary>
        /// Options is a sequence matcher over ISqlRoutineCharacteristic. The designator and
        /// parameter list are both plain IMatcher, so mixing up those two compiles without warning.
        /// </summary>
        public virtual IMatcher CreatePgAlterRoutineStatementMatcher(IMatcher RoutineDesignatorPropMatcher, IMatcher ParameterListPropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> OptionsPropMatcher)
        {
            return new PgAlterRoutineStatementMatcher(RoutineDesignatorPropMatcher, ParameterListPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Takes two plain IMatcher arguments, schema name first and action second. The constructor
        /// receives them in that order, and nothing here checks them for null.
        /// </summary>
        public virtual IMatcher CreatePgAlterSchemaStatementMatcher(IMatcher SchemaNamePropMatcher, IMatcher ActionPropMatcher)
        {
            return new PgAlterSchemaStatementMatcher(SchemaNamePropMatcher, ActionPropMatcher);
        }

        /// <summary>
        /// The constraint slot accepts any IMatcher, including another factory result. NotValid
        /// must already be an OptionMatcher, so a bare IMatcher cannot be passed there without a
        /// cast.
        /// </summary>
        public virtual IMatcher CreatePgAddColumnTableConstraintMatcher(IMatcher TableConstraintPropMatcher, OptionMatcher NotValidPropMatcher)
        {
            return new PgAddColumnTableConstraintMatcher(TableConstraintPropMatcher, NotValidPropMatcher);
        }

        /// <summary>
        /// The constraint name comes first as an OptionMatcher, then two required IMatcher slots,
        /// then a sequence over ISqlConstraintCharacteristics.
        /// </summary>
        public virtual IMatcher CreatePgAddTableConstraintUsingIndexMatcher(OptionMatcher ConstraintNamePropMatcher, IMatcher ConstraintValuePropMatcher, IMatcher UsingIndexPropMatcher, ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher)
        {
            return new PgAddTableConstraintUsingIndexMatcher(ConstraintNamePropMatcher, ConstraintValuePropMatcher, UsingIndexPropMatcher, CharacteristicsPropMatcher);
        }

        /// <summary>
        /// Of the five arguments, four are OptionMatcher. The element sequence sits fourth, between
        /// the Lpar and Rpar options. Because Lpar and Rpar share a type, swapping them compiles
        /// silently.
        /// </summary>
        public virtual IMatcher CreatePgAddTableElementMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new PgAddTableElementMatcher(ColumnPropMatcher, IfExistsPropMatcher, LparPropMatcher, ElementsPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Wraps a single IMatcher. Whatever the caller passes becomes the only child of the
        /// returned matcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnAddGeneratedMatcher(IMatcher GeneratedPropMatcher)
        {
            return new PgAlterColumnAddGeneratedMatcher(GeneratedPropMatcher);
        }

        /// <summary>
        /// Only the third argument, the data type, is a plain IMatcher. The other four are
        /// OptionMatcher, so any two of them can be transposed without a compile error.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnDataTypeClauseMatcher(OptionMatcher SetPropMatcher, OptionMatcher DataPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new PgAlterColumnDataTypeClauseMatcher(SetPropMatcher, DataPropMatcher, DataTypePropMatcher, CollatePropMatcher, UsingPropMatcher);
        }

        /// <summary>
        /// Single-child wrapper. Any IMatcher, including another factory result, is accepted for
        /// the compression slot.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnSetCompressionMatcher(IMatcher CompressionPropMatcher)
        {
            return new PgAlterColumnSetCompressionMatcher(CompressionPropMatcher);
        }

        /// <summary>
        /// Single-child wrapper around the node value matcher, forwarded unchanged.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnSetResetAttributeMatcher(IMatcher NodeValuePropMatcher)
        {
            return new PgAlterColumnSetResetAttributeMatcher(NodeValuePropMatcher);
        }

        /// <summary>
        /// Takes one IMatcher for the expression value and forwards it unchanged.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnSetStatisticsMatcher(IMatcher ExprValuePropMatcher)
        {
            return new PgAlterColumnSetStatisticsMatcher(ExprValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the storage part.
        /// </summary>
        public virtual IMatcher CreatePgAlterColumnSetStorageMatcher(IMatcher StoragePropMatcher)
        {
            return new PgAlterColumnSetStorageMatcher(StoragePropMatcher);
        }

        /// <summary>
        /// Takes two plain IMatcher arguments, access first and with second. They are
        /// interchangeable to the compiler, so position alone fixes their roles.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableAccessMethodMatcher(IMatcher AccessPropMatcher, IMatcher WithPropMatcher)
        {
            return new PgAlterTableAccessMethodMatcher(AccessPropMatcher, WithPropMatcher);
        }

        /// <summary>
        /// The action is a required IMatcher and the trailing comma is an OptionMatcher. The order
        /// is action, then comma.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableActionElementMatcher(IMatcher ActionPropMatcher, OptionMatcher CommaPropMatcher)
        {
            return new PgAlterTableActionElementMatcher(ActionPropMatcher, CommaPropMatcher);
        }

        /// <summary>
        /// Reverses the pattern of the action element: the OptionMatcher partition name comes
        /// first, then the required IMatcher value.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableAttachPartitionMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher ValuePropMatcher)
        {
            return new PgAlterTableAttachPartitionMatcher(PartitionNamePropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the index name.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableClusterOnIndexMatcher(IMatcher IndexNamePropMatcher)
        {
            return new PgAlterTableClusterOnIndexMatcher(IndexNamePropMatcher);
        }

        /// <summary>
        /// Both arguments are OptionMatcher, so partition name and keyword can be swapped at a call
        /// site and still compile.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableDetachPartitionMatcher(OptionMatcher PartitionNamePropMatcher, OptionMatcher KeywordPropMatcher)
        {
            return new PgAlterTableDetachPartitionMatcher(PartitionNamePropMatcher, KeywordPropMatcher);
        }

        /// <summary>
        /// Takes two required IMatcher parts, the enable/disable part and the row-level part,
        /// forwarded in that order.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableEnableDisableRowLevelMatcher(IMatcher EnableDisablePropMatcher, IMatcher RowLevelPropMatcher)
        {
            return new PgAlterTableEnableDisableRowLevelMatcher(EnableDisablePropMatcher, RowLevelPropMatcher);
        }

        /// <summary>
        /// The middle argument is optional-typed (OptionMatcher); the first and last are plain
        /// IMatcher. The resulting order is enable/disable, replica/always, rule name.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableEnableDisableRuleMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher ReplicaAlwaysPropMatcher, IMatcher RuleNamePropMatcher)
        {
            return new PgAlterTableEnableDisableRuleMatcher(EnableDisablePropMatcher, ReplicaAlwaysPropMatcher, RuleNamePropMatcher);
        }

        /// <summary>
        /// Matches the rule variant except that the last slot, ValuePropMatcher, is an
        /// OptionMatcher rather than an IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableEnableDisableTriggerMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher ReplicaAlwaysPropMatcher, OptionMatcher ValuePropMatcher)
        {
            return new PgAlterTableEnableDisableTriggerMatcher(EnableDisablePropMatcher, ReplicaAlwaysPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Requires a ChoiceMatcher, so a plain IMatcher returned by another factory method does
        /// not fit without a cast.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableEnableDisableTriggerValueMatcher(ChoiceMatcher ValuePropMatcher)
        {
            return new PgAlterTableEnableDisableTriggerValueMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// OptionMatcher for the No part first, then the required row-level IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableForceRowLevelMatcher(OptionMatcher NoPropMatcher, IMatcher RowLevelPropMatcher)
        {
            return new PgAlterTableForceRowLevelMatcher(NoPropMatcher, RowLevelPropMatcher);
        }

        /// <summary>
        /// Same shape as the force-row-level method: an optional No part first, then a required
        /// parent table matcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableInheritTableMatcher(OptionMatcher NoPropMatcher, IMatcher ParentTablePropMatcher)
        {
            return new PgAlterTableInheritTableMatcher(NoPropMatcher, ParentTablePropMatcher);
        }

        /// <summary>
        /// Takes no arguments and returns a new instance on each call. An override is the only way
        /// to change what it produces.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableNotOfMatcher()
        {
            return new PgAlterTableNotOfMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher for the type name.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableOfTypeNameMatcher(IMatcher TypeNamePropMatcher)
        {
            return new PgAlterTableOfTypeNameMatcher(TypeNamePropMatcher);
        }

        /// <summary>
        /// OwnerToPropMatcher is a plain IMatcher, so results of the other owner-to methods, which
        /// return IMatcher, type-check here.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableOwnerToMatcher(IMatcher OwnerToPropMatcher)
        {
            return new PgAlterTableOwnerToMatcher(OwnerToPropMatcher);
        }

        /// <summary>
        /// Like the trigger value method, this takes a ChoiceMatcher rather than an arbitrary
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableReplicaIdentityMatcher(ChoiceMatcher ValuePropMatcher)
        {
            return new PgAlterTableReplicaIdentityMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the keyword.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableSetLoggedMatcher(IMatcher KeywordPropMatcher)
        {
            return new PgAlterTableSetLoggedMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the node value.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableSetResetStorageParameterMatcher(IMatcher NodeValuePropMatcher)
        {
            return new PgAlterTableSetResetStorageParameterMatcher(NodeValuePropMatcher);
        }

        /// <summary>
        /// Takes an IMatcher, so the IMatcher results of the set-schema methods fit this slot
        /// directly.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableSetSchemaMatcher(IMatcher SetSchemaPropMatcher)
        {
            return new PgAlterTableSetSchemaMatcher(SetSchemaPropMatcher);
        }

        /// <summary>
        /// The new name is required (IMatcher) and NoWait is an OptionMatcher; they are forwarded
        /// in that order.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableSetTablespaceMatcher(IMatcher NewNamePropMatcher, OptionMatcher NoWaitPropMatcher)
        {
            return new PgAlterTableSetTablespaceMatcher(NewNamePropMatcher, NoWaitPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher keyword matcher.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableSetWithoutMatcher(IMatcher KeywordPropMatcher)
        {
            return new PgAlterTableSetWithoutMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Five arguments. The table name is a sequence over SqlName and the actions a sequence
        /// over SqlAlterTableAction; the remaining three are OptionMatcher. None of them is a plain
        /// IMatcher, so no other factory result fits here without conversion.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableStatementMatcher(OptionMatcher IfExistsPropMatcher, OptionMatcher OnlyPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher PointerPropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher)
        {
            return new PgAlterTableStatementMatcher(IfExistsPropMatcher, OnlyPropMatcher, TableNamePropMatcher, PointerPropMatcher, AlterTableActionPropMatcher);
        }

        /// <summary>
        /// A reduced form of the alter table statement method: a name sequence, one Owned option
        /// and the action sequence, in that order.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableTablespaceStatementMatcher(ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher OwnedPropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher)
        {
            return new PgAlterTableTablespaceStatementMatcher(TableNamePropMatcher, OwnedPropMatcher, AlterTableActionPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the constraint name.
        /// </summary>
        public virtual IMatcher CreatePgAlterTableValidateConstraintMatcher(IMatcher ConstraintNamePropMatcher)
        {
            return new PgAlterTableValidateConstraintMatcher(ConstraintNamePropMatcher);
        }

        /// <summary>
        /// An optional No part, then the required extension name.
        /// </summary>
        public virtual IMatcher CreatePgDependsOnExtensionMatcher(OptionMatcher NoPropMatcher, IMatcher ExtensionNamePropMatcher)
        {
            return new PgDependsOnExtensionMatcher(NoPropMatcher, ExtensionNamePropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher, so this method accepts no plain IMatcher at all.
        /// </summary>
        public virtual IMatcher CreatePgDropGenerationExpressionClauseMatcher(OptionMatcher IfExistsPropMatcher)
        {
            return new PgDropGenerationExpressionClauseMatcher(IfExistsPropMatcher);
        }

        /// <summary>
        /// Same shape as the generation-expression clause: a single IfExists OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgDropIdentityPropertyClauseMatcher(OptionMatcher IfExistsPropMatcher)
        {
            return new PgDropIdentityPropertyClauseMatcher(IfExistsPropMatcher);
        }

        /// <summary>
        /// The constraint name is a SqlName sequence placed between two OptionMatcher arguments,
        /// IfExists and drop behaviour.
        /// </summary>
        public virtual IMatcher CreatePgDropTableConstraintDefinitionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ConstraintNamePropMatcher, OptionMatcher DropBehaviorPropMatcher)
        {
            return new PgDropTableConstraintDefinitionMatcher(IfExistsPropMatcher, ConstraintNamePropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Required enable/disable IMatcher, then an optional replica/always part.
        /// </summary>
        public virtual IMatcher CreatePgEnableDisableReplicaAlwaysMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher ReplicaAlwaysPropMatcher)
        {
            return new PgEnableDisableReplicaAlwaysMatcher(EnableDisablePropMatcher, ReplicaAlwaysPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher. Its result is an IMatcher and therefore fits the IMatcher
        /// owner-to slots of the table and view methods.
        /// </summary>
        public virtual IMatcher CreatePgOwnerToMatcher(ChoiceMatcher ValuePropMatcher)
        {
            return new PgOwnerToMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher value.
        /// </summary>
        public virtual IMatcher CreatePgOwnerToOptionMatcher(IMatcher ValuePropMatcher)
        {
            return new PgOwnerToOptionMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the new name.
        /// </summary>
        public virtual IMatcher CreatePgRenameToOptionMatcher(IMatcher NewNamePropMatcher)
        {
            return new PgRenameToOptionMatcher(NewNamePropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher, like the other single-choice wrappers here.
        /// </summary>
        public virtual IMatcher CreatePgResetOptionMatcher(ChoiceMatcher ValuePropMatcher)
        {
            return new PgResetOptionMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the new name.
        /// </summary>
        public virtual IMatcher CreatePgSetSchemaMatcher(IMatcher NewNamePropMatcher)
        {
            return new PgSetSchemaMatcher(NewNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher value.
        /// </summary>
        public virtual IMatcher CreatePgSetSchemaOptionMatcher(IMatcher ValuePropMatcher)
        {
            return new PgSetSchemaOptionMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// The AfterOrBefore slot is an OptionMatcher, so the IMatcher returned by the
        /// after-or-before method below cannot be passed here as it stands.
        /// </summary>
        public virtual IMatcher CreatePgAddValueMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher ExpressionPropMatcher, OptionMatcher AfterOrBeforeStatementPropMatcher)
        {
            return new PgAddValueMatcher(IfNotExistsPropMatcher, ExpressionPropMatcher, AfterOrBeforeStatementPropMatcher);
        }

        /// <summary>
        /// Two required IMatcher parts, after/before then expression; swapping them compiles.
        /// </summary>
        public virtual IMatcher CreatePgAfterOrBeforeStatementMatcher(IMatcher AfterOrBeforePropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new PgAfterOrBeforeStatementMatcher(AfterOrBeforePropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Five arguments alternate between required and optional: name (IMatcher), SetData
        /// (OptionMatcher), type specification (IMatcher), then two OptionMatcher for collate and
        /// cascade/restrict.
        /// </summary>
        public virtual IMatcher CreatePgAlterAttributeElementMatcher(IMatcher NamePropMatcher, OptionMatcher SetDataPropMatcher, IMatcher TypeSpecificationPropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            return new PgAlterAttributeElementMatcher(NamePropMatcher, SetDataPropMatcher, TypeSpecificationPropMatcher, CollatePropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// Old and new name are both IMatcher, so passing them in reverse order compiles and
        /// silently changes the meaning. The cascade/restrict option comes last.
        /// </summary>
        public virtual IMatcher CreatePgRenameAttributeToMatcher(IMatcher OldNamePropMatcher, IMatcher NewNamePropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            return new PgRenameAttributeToMatcher(OldNamePropMatcher, NewNamePropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// Old expression first, new expression second, both IMatcher, so their order at the call
        /// site matters.
        /// </summary>
        public virtual IMatcher CreatePgRenameValueMatcher(IMatcher OldExpressionPropMatcher, IMatcher NewExpressionPropMatcher)
        {
            return new PgRenameValueMatcher(OldExpressionPropMatcher, NewExpressionPropMatcher);
        }

        /// <summary>
        /// SetOrDrop is a plain IMatcher, so the IMatcher results of the two methods after this one
        /// type-check in that slot.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewAlterColumnMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher SetOrDropPropMatcher)
        {
            return new PgAlterViewAlterColumnMatcher(ColumnPropMatcher, ColumnNamePropMatcher, SetOrDropPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the drop-default part.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewAlterColumnDropMatcher(IMatcher DropDefaultPropMatcher)
        {
            return new PgAlterViewAlterColumnDropMatcher(DropDefaultPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the set-default part.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewAlterColumnSetMatcher(IMatcher SetDefaultPropMatcher)
        {
            return new PgAlterViewAlterColumnSetMatcher(SetDefaultPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the owner-to part.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewOwnerToMatcher(IMatcher OwnerToPropMatcher)
        {
            return new PgAlterViewOwnerToMatcher(OwnerToPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the rename part.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewRenameMatcher(IMatcher AlterRenamePropMatcher)
        {
            return new PgAlterViewRenameMatcher(AlterRenamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the set/reset expression.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewSetResetExpressionMatcher(IMatcher SetResetExprPropMatcher)
        {
            return new PgAlterViewSetResetExpressionMatcher(SetResetExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the set-schema part.
        /// </summary>
        public virtual IMatcher CreatePgAlterViewSetSchemaMatcher(IMatcher SetSchemaPropMatcher)
        {
            return new PgAlterViewSetSchemaMatcher(SetSchemaPropMatcher);
        }

        /// <summary>
        /// Parameterless; returns a new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgAnalyzeSkipLockedMatcher()
        {
            return new PgAnalyzeSkipLockedMatcher();
        }

        /// <summary>
        /// Its only argument is a sequence over IPgAnalyzeOption.
        /// </summary>
        public virtual IMatcher CreatePgAnalyzeSpecificationMatcher(ISeqMatcher<IPgAnalyzeOption> OptionsPropMatcher)
        {
            return new PgAnalyzeSpecificationMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// The analyze part is a plain IMatcher; options and table columns are sequences over
        /// IPgAnalyzeOption and IPgAnalyzeTableColumn respectively, since the two sequences hold
        /// different element types.
        /// </summary>
        public virtual IMatcher CreatePgAnalyzeStatementMatcher(IMatcher AnalyzePropMatcher, ISeqMatcher<IPgAnalyzeOption> AnalyzeOptionsPropMatcher, ISeqMatcher<IPgAnalyzeTableColumn> TableColumnPropMatcher)
        {
            return new PgAnalyzeStatementMatcher(AnalyzePropMatcher, AnalyzeOptionsPropMatcher, TableColumnPropMatcher);
        }

        /// <summary>
        /// Required name, then an optional column-name list.
        /// </summary>
        public virtual IMatcher CreatePgAnalyzeTableColumnMatcher(IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher)
        {
            return new PgAnalyzeTableColumnMatcher(NamePropMatcher, ColumnNameListPropMatcher);
        }

        /// <summary>
        /// Parameterless; a new instance on every call.
        /// </summary>
        public virtual IMatcher CreatePgAnalyzeVerboseMatcher()
        {
            return new PgAnalyzeVerboseMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher value.
        /// </summary>
        public virtual IMatcher CreatePgAggregateSignatureAllMatcher(IMatcher ValuePropMatcher)
        {
            return new PgAggregateSignatureAllMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Takes one sequence over SqlParameterDeclarationValue.
        /// </summary>
        public virtual IMatcher CreatePgAggregateSignatureArgTypeMatcher(ISeqMatcher<SqlParameterDeclarationValue> ArgTypePropMatcher)
        {
            return new PgAggregateSignatureArgTypeMatcher(ArgTypePropMatcher);
        }

        /// <summary>
        /// Both arguments are sequences of the same element type, so the argument types and the
        /// order-by argument types can be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreatePgAggregateSignatureOrderByMatcher(ISeqMatcher<SqlParameterDeclarationValue> ArgTypePropMatcher, ISeqMatcher<SqlParameterDeclarationValue> OrderByArgTypePropMatcher)
        {
            return new PgAggregateSignatureOrderByMatcher(ArgTypePropMatcher, OrderByArgTypePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the object name.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnAccessMatcher(IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnAccessMatcher(ObjectNamePropMatcher);
        }

        /// <summary>
        /// Two IMatcher arguments, aggregate name then signature. The signature slot accepts the
        /// IMatcher results of the aggregate-signature methods above.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnAggregateMatcher(IMatcher AggregateNamePropMatcher, IMatcher AggregateSignaturePropMatcher)
        {
            return new PgCommentOnAggregateMatcher(AggregateNamePropMatcher, AggregateSignaturePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the cast node.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnCastMatcher(IMatcher CastNodePropMatcher)
        {
            return new PgCommentOnCastMatcher(CastNodePropMatcher);
        }

        /// <summary>
        /// The required constraint name comes first, then an optional Domain, then the required
        /// target.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnConstraintMatcher(IMatcher ConstraintNamePropMatcher, OptionMatcher DomainPropMatcher, IMatcher TargetPropMatcher)
        {
            return new PgCommentOnConstraintMatcher(ConstraintNamePropMatcher, DomainPropMatcher, TargetPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the object name.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnEventMatcher(IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnEventMatcher(ObjectNamePropMatcher);
        }

        /// <summary>
        /// The keyword and object name are required and the Wrapper is an OptionMatcher; the order
        /// is keyword, wrapper, object name.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnForeignMatcher(IMatcher KeywordPropMatcher, OptionMatcher WrapperPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnForeignMatcher(KeywordPropMatcher, WrapperPropMatcher, ObjectNamePropMatcher);
        }

        /// <summary>
        /// An optional Procedural part, then the required object name.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnLanguageMatcher(OptionMatcher ProceduralPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnLanguageMatcher(ProceduralPropMatcher, ObjectNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the large-object identifier.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnLargeObjectMatcher(IMatcher LargeObjectOIDPropMatcher)
        {
            return new PgCommentOnLargeObjectMatcher(LargeObjectOIDPropMatcher);
        }

        /// <summary>
        /// Keyword then object name, both IMatcher, so their order is fixed only by position.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnObjectMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnObjectMatcher(KeywordPropMatcher, ObjectNamePropMatcher);
        }

        /// <summary>
        /// Three IMatcher in a row (keyword, object name, table name); any two can be transposed
        /// without the compiler noticing.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnObjectOnMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher TableNamePropMatcher)
        {
            return new PgCommentOnObjectOnMatcher(KeywordPropMatcher, ObjectNamePropMatcher, TableNamePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnOperatorMatcher()
        {
            return new PgCommentOnOperatorMatcher();
        }

        /// <summary>
        /// All three arguments are ChoiceMatcher. TypeOrNone and TypeOrNone2 have the same type and
        /// are told apart only by position, second and third.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnOperatorFunctionMatcher(ChoiceMatcher ObjectNamePropMatcher, ChoiceMatcher TypeOrNonePropMatcher, ChoiceMatcher TypeOrNone2PropMatcher)
        {
            return new PgCommentOnOperatorFunctionMatcher(ObjectNamePropMatcher, TypeOrNonePropMatcher, TypeOrNone2PropMatcher);
        }

        /// <summary>
        /// Three IMatcher: keyword, object name and index method, forwarded in that order.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnOperatorUsingMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher IndexMethodPropMatcher)
        {
            return new PgCommentOnOperatorUsingMatcher(KeywordPropMatcher, ObjectNamePropMatcher, IndexMethodPropMatcher);
        }

        /// <summary>
        /// Keyword then object name, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnTextMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new PgCommentOnTextMatcher(KeywordPropMatcher, ObjectNamePropMatcher);
        }

        /// <summary>
        /// Type name then language name, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgCommentOnTransformMatcher(IMatcher TypeNamePropMatcher, IMatcher LangNamePropMatcher)
        {
            return new PgCommentOnTransformMatcher(TypeNamePropMatcher, LangNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the column list.
        /// </summary>
        public virtual IMatcher CreatePgCopyCsvForceNotNullMatcher(IMatcher ColumnListPropMatcher)
        {
            return new PgCopyCsvForceNotNullMatcher(ColumnListPropMatcher);
        }

        /// <summary>
        /// Unlike the force-not-null variant, the column list here must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreatePgCopyCsvForceQuoteMatcher(ChoiceMatcher ColumnListPropMatcher)
        {
            return new PgCopyCsvForceQuoteMatcher(ColumnListPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the command.
        /// </summary>
        public virtual IMatcher CreatePgCopyFromProgramMatcher(IMatcher CommandPropMatcher)
        {
            return new PgCopyFromProgramMatcher(CommandPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCopyFromStdinMatcher()
        {
            return new PgCopyFromStdinMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCopyFromStdoutMatcher()
        {
            return new PgCopyFromStdoutMatcher();
        }

        /// <summary>
        /// An optional Aas part precedes the required delimiter expression.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithDelimiterMatcher(OptionMatcher AasPropMatcher, IMatcher DelimiterExprPropMatcher)
        {
            return new PgCopyWithDelimiterMatcher(AasPropMatcher, DelimiterExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the encoding expression.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithEncodingMatcher(IMatcher EncodingExprPropMatcher)
        {
            return new PgCopyWithEncodingMatcher(EncodingExprPropMatcher);
        }

        /// <summary>
        /// Same shape as the delimiter option: an optional Aas part, then the required escape
        /// expression.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithEscapeMatcher(OptionMatcher AasPropMatcher, IMatcher EscapeExprPropMatcher)
        {
            return new PgCopyWithEscapeMatcher(AasPropMatcher, EscapeExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the column list.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithForceNotNullMatcher(IMatcher ColumnListPropMatcher)
        {
            return new PgCopyWithForceNotNullMatcher(ColumnListPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the column list.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithForceNullMatcher(IMatcher ColumnListPropMatcher)
        {
            return new PgCopyWithForceNullMatcher(ColumnListPropMatcher);
        }

        /// <summary>
        /// Requires a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithForceQuoteMatcher(ChoiceMatcher OperatorOrColumnPropMatcher)
        {
            return new PgCopyWithForceQuoteMatcher(OperatorOrColumnPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the format name.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithFormatMatcher(IMatcher FormatNamePropMatcher)
        {
            return new PgCopyWithFormatMatcher(FormatNamePropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher, so a plain IMatcher cannot be passed.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithFreezeMatcher(OptionMatcher ValuePropMatcher)
        {
            return new PgCopyWithFreezeMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithHeaderMatcher()
        {
            return new PgCopyWithHeaderMatcher();
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithHeaderExprMatcher(ChoiceMatcher ExprOrKeywordPropMatcher)
        {
            return new PgCopyWithHeaderExprMatcher(ExprOrKeywordPropMatcher);
        }

        /// <summary>
        /// An optional Aas part, then the required value.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithNullMatcher(OptionMatcher AasPropMatcher, IMatcher ValuePropMatcher)
        {
            return new PgCopyWithNullMatcher(AasPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Same order as the null option: Aas option first, required value second.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithQuoteMatcher(OptionMatcher AasPropMatcher, IMatcher ValuePropMatcher)
        {
            return new PgCopyWithQuoteMatcher(AasPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCopyBinaryOptionMatcher()
        {
            return new PgCopyBinaryOptionMatcher();
        }

        /// <summary>
        /// One sequence over IPgCopyCsvOption.
        /// </summary>
        public virtual IMatcher CreatePgCopyCsvClauseOptionMatcher(ISeqMatcher<IPgCopyCsvOption> OptionsPropMatcher)
        {
            return new PgCopyCsvClauseOptionMatcher(OptionsPropMatcher);
        }

        /// <summary>
        /// An optional Using part, then the required expression.
        /// </summary>
        public virtual IMatcher CreatePgCopyDelimitersOptionMatcher(OptionMatcher UsingPropMatcher, IMatcher ExprPropMatcher)
        {
            return new PgCopyDelimitersOptionMatcher(UsingPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// The first argument is a plain IMatcher; the second must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreatePgCopyFromOrToClauseOptionMatcher(IMatcher FromOrToPropMatcher, ChoiceMatcher TargetOrSourcePropMatcher)
        {
            return new PgCopyFromOrToClauseOptionMatcher(FromOrToPropMatcher, TargetOrSourcePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the condition.
        /// </summary>
        public virtual IMatcher CreatePgCopyWhereClauseOptionMatcher(IMatcher ConditionPropMatcher)
        {
            return new PgCopyWhereClauseOptionMatcher(ConditionPropMatcher);
        }

        /// <summary>
        /// An optional With part, then a sequence over IPgCopyWithOption.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithClauseOptionMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<IPgCopyWithOption> ParametersPropMatcher)
        {
            return new PgCopyWithClauseOptionMatcher(WithPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgCopyWithOptionMatcher()
        {
            return new PgCopyWithOptionMatcher();
        }

        /// <summary>
        /// Required name, then an optional column-name list, the same shape as the analyze
        /// table-column method.
        /// </summary>
        public virtual IMatcher CreatePgCopyColumnOptionMatcher(IMatcher NamePropMatcher, OptionMatcher ColumnNameListPropMatcher)
        {
            return new PgCopyColumnOptionMatcher(NamePropMatcher, ColumnNameListPropMatcher);
        }

        /// <summary>
        /// One sequence over ISqlQuery.
        /// </summary>
        public virtual IMatcher CreatePgCopyQueryOptionMatcher(ISeqMatcher<ISqlQuery> QueryPropMatcher)
        {
            return new PgCopyQueryOptionMatcher(QueryPropMatcher);
        }

        /// <summary>
        /// BinaryPropMatcher is an OptionMatcher and the target/source a plain IMatcher. Options
        /// are a sequence over IPgCopyOption.
        /// </summary>
        public virtual IMatcher CreatePgCopyStatementMatcher(OptionMatcher BinaryPropMatcher, IMatcher TargetOrSourcePropMatcher, ISeqMatcher<IPgCopyOption> CopyOptionsPropMatcher)
        {
            return new PgCopyStatementMatcher(BinaryPropMatcher, TargetOrSourcePropMatcher, CopyOptionsPropMatcher);
        }

        /// <summary>
        /// Mode and name are both OptionMatcher and can be swapped without error. The type is
        /// required and comes third.
        /// </summary>
        public virtual IMatcher CreatePgAggregateArgumentMatcher(OptionMatcher ModePropMatcher, OptionMatcher NamePropMatcher, IMatcher TypePropMatcher)
        {
            return new PgAggregateArgumentMatcher(ModePropMatcher, NamePropMatcher, TypePropMatcher);
        }

        /// <summary>
        /// The argument list is a sequence over PgAggregateArgument, and the order-by part is an
        /// OptionMatcher placed last.
        /// </summary>
        public virtual IMatcher CreatePgAggregateArgumentListClauseMatcher(ISeqMatcher<PgAggregateArgument> ArgumentPropMatcher, OptionMatcher OrderByPropMatcher)
        {
            return new PgAggregateArgumentListClauseMatcher(ArgumentPropMatcher, OrderByPropMatcher);
        }

        /// <summary>
        /// The required keyword, the optional Equal part, then the expression, which must be a
        /// ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAggregateExpressionOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, ChoiceMatcher ExpressionPropMatcher)
        {
            return new PgAggregateExpressionOptionMatcher(KeywordPropMatcher, EqualPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Keyword, optional Equal, then a required IMatcher for the final-func-modify value. The
        /// first and third are both IMatcher and can be swapped silently.
        /// </summary>
        public virtual IMatcher CreatePgAggregateFinalFuncModifyOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher OptionFinalFuncModifyPropMatcher)
        {
            return new PgAggregateFinalFuncModifyOptionMatcher(KeywordPropMatcher, EqualPropMatcher, OptionFinalFuncModifyPropMatcher);
        }

        /// <summary>
        /// Keyword, optional Equal, then the required name.
        /// </summary>
        public virtual IMatcher CreatePgAggregateNameOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher NamePropMatcher)
        {
            return new PgAggregateNameOptionMatcher(KeywordPropMatcher, EqualPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// The shortest aggregate option form: keyword and optional Equal only.
        /// </summary>
        public virtual IMatcher CreatePgAggregateOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher)
        {
            return new PgAggregateOptionMatcher(KeywordPropMatcher, EqualPropMatcher);
        }

        /// <summary>
        /// Keyword, optional Equal, then the required parallel value.
        /// </summary>
        public virtual IMatcher CreatePgAggregateParallelOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher OptionParallelPropMatcher)
        {
            return new PgAggregateParallelOptionMatcher(KeywordPropMatcher, EqualPropMatcher, OptionParallelPropMatcher);
        }

        /// <summary>
        /// Keyword, optional Equal, then the required type.
        /// </summary>
        public virtual IMatcher CreatePgAggregateTypeOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher TypePropMatcher)
        {
            return new PgAggregateTypeOptionMatcher(KeywordPropMatcher, EqualPropMatcher, TypePropMatcher);
        }

        /// <summary>
        /// One sequence over IPgAggregateOption.
        /// </summary>
        public virtual IMatcher CreatePgAggregateOptionClauseMatcher(ISeqMatcher<IPgAggregateOption> AggregateOptionPropMatcher)
        {
            return new PgAggregateOptionClauseMatcher(AggregateOptionPropMatcher);
        }

        /// <summary>
        /// One sequence over PgAggregateArgument, the same element type as the argument-list
        /// clause.
        /// </summary>
        public virtual IMatcher CreatePgAggregateOrderByMatcher(ISeqMatcher<PgAggregateArgument> ArgumentPropMatcher)
        {
            return new PgAggregateOrderByMatcher(ArgumentPropMatcher);
        }

        /// <summary>
        /// Only the name is a plain IMatcher; OrReplace, the argument list and the options are
        /// OptionMatcher. The IMatcher results of the argument-list and option-clause methods
        /// therefore do not fit those slots directly.
        /// </summary>
        public virtual IMatcher CreatePgCreateAggregateStatementMatcher(OptionMatcher OrReplacePropMatcher, IMatcher NamePropMatcher, OptionMatcher ArgumentListPropMatcher, OptionMatcher AggregateOptionsPropMatcher)
        {
            return new PgCreateAggregateStatementMatcher(OrReplacePropMatcher, NamePropMatcher, ArgumentListPropMatcher, AggregateOptionsPropMatcher);
        }

        /// <summary>
        /// An optional Equal part, then the required encoding.
        /// </summary>
        public virtual IMatcher CreatePgEncodingAttributeMatcher(OptionMatcher EqualPropMatcher, IMatcher EncodePropMatcher)
        {
            return new PgEncodingAttributeMatcher(EqualPropMatcher, EncodePropMatcher);
        }

        /// <summary>
        /// An optional Equal part, then the required name.
        /// </summary>
        public virtual IMatcher CreatePgOwnerAttributeMatcher(OptionMatcher EqualPropMatcher, IMatcher NamePropMatcher)
        {
            return new PgOwnerAttributeMatcher(EqualPropMatcher, NamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the execution cost.
        /// </summary>
        public virtual IMatcher CreatePgCostClauseMatcher(IMatcher ExecutionCostPropMatcher)
        {
            return new PgCostClauseMatcher(ExecutionCostPropMatcher);
        }

        /// <summary>
        /// Eight arguments, forwarded in the same order. Specs and Characteristics are both
        /// sequences over ISqlRoutineCharacteristic, fifth and eighth, so swapping them compiles.
        /// The parameter list, returns clause, dispatch clause and body are all OptionMatcher and
        /// interchangeable to the compiler.
        /// </summary>
        public virtual IMatcher CreatePgCreateFunctionMatcher(IMatcher FunctionStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, OptionMatcher ReturnsClausePropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher, OptionMatcher DispathClausePropMatcher, OptionMatcher BodyPropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> CharacteristicsPropMatcher)
        {
            return new PgCreateFunctionMatcher(FunctionStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, SpecsPropMatcher, DispathClausePropMatcher, BodyPropMatcher, CharacteristicsPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the Not part.
        /// </summary>
        public virtual IMatcher CreatePgLeakproofClauseMatcher(OptionMatcher NotPropMatcher)
        {
            return new PgLeakproofClauseMatcher(NotPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the parallel mode.
        /// </summary>
        public virtual IMatcher CreatePgParallelClauseMatcher(OptionMatcher ParallelModePropMatcher)
        {
            return new PgParallelClauseMatcher(ParallelModePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgReturnBehaviorClauseMatcher()
        {
            return new PgReturnBehaviorClauseMatcher();
        }

        /// <summary>
        /// One sequence over ISqlStatement.
        /// </summary>
        public virtual IMatcher CreatePgRoutineBodyDollarTagMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher)
        {
            return new PgRoutineBodyDollarTagMatcher(StatementsPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the result rows.
        /// </summary>
        public virtual IMatcher CreatePgRowsClauseMatcher(IMatcher ResultRowsPropMatcher)
        {
            return new PgRowsClauseMatcher(ResultRowsPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the function name.
        /// </summary>
        public virtual IMatcher CreatePgSupportFunctionClauseMatcher(IMatcher FunctioNamePropMatcher)
        {
            return new PgSupportFunctionClauseMatcher(FunctioNamePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgWindowRoutineClauseMatcher()
        {
            return new PgWindowRoutineClauseMatcher();
        }

        /// <summary>
        /// A required name, then an optional role option. The create-user method below uses the
        /// same shape and types.
        /// </summary>
        public virtual IMatcher CreatePgCreateGroupMatcher(IMatcher NamePropMatcher, OptionMatcher WithRoleOptionPropMatcher)
        {
            return new PgCreateGroupMatcher(NamePropMatcher, WithRoleOptionPropMatcher);
        }

        /// <summary>
        /// Seven arguments: five OptionMatcher first, then the required index definition, then a
        /// sequence over ISqlCreateIndexOption. The five leading options share a type, so their
        /// order is checked only by position.
        /// </summary>
        public virtual IMatcher CreatePgCreateIndexMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher ConcurrentlyPropMatcher, OptionMatcher IfNotExistsPropMatcher, OptionMatcher IndexNamePropMatcher, OptionMatcher OnlyPropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
        {
            return new PgCreateIndexMatcher(PropertiesPropMatcher, ConcurrentlyPropMatcher, IfNotExistsPropMatcher, IndexNamePropMatcher, OnlyPropMatcher, IndexDefinitionPropMatcher, IndexOptionPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the Not part.
        /// </summary>
        public virtual IMatcher CreatePgNullsDistinctOptionMatcher(OptionMatcher NotPropMatcher)
        {
            return new PgNullsDistinctOptionMatcher(NotPropMatcher);
        }

        /// <summary>
        /// Required name, then optional arguments.
        /// </summary>
        public virtual IMatcher CreatePgOpClassMatcher(IMatcher NamePropMatcher, OptionMatcher ArgumentsPropMatcher)
        {
            return new PgOpClassMatcher(NamePropMatcher, ArgumentsPropMatcher);
        }

        /// <summary>
        /// The table name is required. Using, Lpar and Rpar are OptionMatcher, and the element
        /// list, a sequence over SqlIndexElement, sits fourth between Lpar and Rpar.
        /// </summary>
        public virtual IMatcher CreatePgTableIndexDefinitionMatcher(IMatcher TableNamePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlIndexElement> ElementListPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new PgTableIndexDefinitionMatcher(TableNamePropMatcher, UsingPropMatcher, LparPropMatcher, ElementListPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the unlogged part.
        /// </summary>
        public virtual IMatcher CreatePgUnloggedStartOptionMatcher(IMatcher UnloggedPropMatcher)
        {
            return new PgUnloggedStartOptionMatcher(UnloggedPropMatcher);
        }

        /// <summary>
        /// All three arguments are OptionMatcher: name definition, body and NoInherit, so none of
        /// them accepts a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgCheckColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher BodyPropMatcher, OptionMatcher NoInheritPropMatcher)
        {
            return new PgCheckColumnConstraintMatcher(NameDefinitionPropMatcher, BodyPropMatcher, NoInheritPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the Not part.
        /// </summary>
        public virtual IMatcher CreatePgColumnConstraintDeferrableMatcher(OptionMatcher NotPropMatcher)
        {
            return new PgColumnConstraintDeferrableMatcher(NotPropMatcher);
        }

        /// <summary>
        /// An optional name definition, then the required generated clause.
        /// </summary>
        public virtual IMatcher CreatePgColumnConstraintGeneratedMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher GeneratedClausePropMatcher)
        {
            return new PgColumnConstraintGeneratedMatcher(NameDefinitionPropMatcher, GeneratedClausePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the deferrable-or-immediate part.
        /// </summary>
        public virtual IMatcher CreatePgColumnConstraintInitiallyMatcher(IMatcher DeferrableOrImmediatePropMatcher)
        {
            return new PgColumnConstraintInitiallyMatcher(DeferrableOrImmediatePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the expression.
        /// </summary>
        public virtual IMatcher CreatePgGeneratedAsStoredMatcher(IMatcher ExprPropMatcher)
        {
            return new PgGeneratedAsStoredMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgNoInheritOptionMatcher()
        {
            return new PgNoInheritOptionMatcher();
        }

        /// <summary>
        /// The name definition is optional, the unique part required, and the index parameter
        /// optional again.
        /// </summary>
        public virtual IMatcher CreatePgUniqueColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher, OptionMatcher IndexParameterPropMatcher)
        {
            return new PgUniqueColumnConstraintMatcher(NameDefinitionPropMatcher, UniquePropMatcher, IndexParameterPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgDropCommitActionMatcher()
        {
            return new PgDropCommitActionMatcher();
        }

        /// <summary>
        /// One sequence over SqlName for the table names.
        /// </summary>
        public virtual IMatcher CreatePgInheritsMatcher(ISeqMatcher<SqlName> TableNamesPropMatcher)
        {
            return new PgInheritsMatcher(TableNamesPropMatcher);
        }

        /// <summary>
        /// The required by-option, then a sequence over ISqlPartitionByElement.
        /// </summary>
        public virtual IMatcher CreatePgPartitionByMatcher(IMatcher ByOptionPropMatcher, ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher)
        {
            return new PgPartitionByMatcher(ByOptionPropMatcher, ElementsPropMatcher);
        }

        /// <summary>
        /// The expression is required; collate and opclass are OptionMatcher, in that order.
        /// </summary>
        public virtual IMatcher CreatePgPartitionByElementMatcher(IMatcher ExprPropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher OpClassPropMatcher)
        {
            return new PgPartitionByElementMatcher(ExprPropMatcher, CollatePropMatcher, OpClassPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the tablespace name.
        /// </summary>
        public virtual IMatcher CreatePgTableSpaceMatcher(IMatcher TablespaceNamePropMatcher)
        {
            return new PgTableSpaceMatcher(TablespaceNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the method.
        /// </summary>
        public virtual IMatcher CreatePgUsingMatcher(IMatcher MethodPropMatcher)
        {
            return new PgUsingMatcher(MethodPropMatcher);
        }

        /// <summary>
        /// One sequence over SqlNameExprValue for the storage parameters.
        /// </summary>
        public virtual IMatcher CreatePgWithClauseMatcher(ISeqMatcher<SqlNameExprValue> StorageParametersPropMatcher)
        {
            return new PgWithClauseMatcher(StorageParametersPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgWithOutClauseMatcher()
        {
            return new PgWithOutClauseMatcher();
        }

        /// <summary>
        /// One sequence over SqlName for the column names.
        /// </summary>
        public virtual IMatcher CreatePgIncludeParameterMatcher(ISeqMatcher<SqlName> ColumnNamePropMatcher)
        {
            return new PgIncludeParameterMatcher(ColumnNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the tablespace clause.
        /// </summary>
        public virtual IMatcher CreatePgUsingParameterMatcher(IMatcher TableSpaceClausePropMatcher)
        {
            return new PgUsingParameterMatcher(TableSpaceClausePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the with part.
        /// </summary>
        public virtual IMatcher CreatePgWithParameterMatcher(IMatcher WithPropMatcher)
        {
            return new PgWithParameterMatcher(WithPropMatcher);
        }

        /// <summary>
        /// Five arguments. The column list, Aas and with/without-data are OptionMatcher; the table
        /// options are a sequence over ISqlCreateTableOption; the required table subquery is
        /// fourth.
        /// </summary>
        public virtual IMatcher CreatePgAsSubqueryTableContentMatcher(OptionMatcher ColumnNameListPropMatcher, ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher)
        {
            return new PgAsSubqueryTableContentMatcher(ColumnNameListPropMatcher, TableOptionsPropMatcher, AasPropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgBoundExprMatcher(ChoiceMatcher BoundExprPropMatcher)
        {
            return new PgBoundExprMatcher(BoundExprPropMatcher);
        }

        /// <summary>
        /// Body and Body2 are both IMatcher, so their positions alone decide which is first and
        /// which is second.
        /// </summary>
        public virtual IMatcher CreatePgBoundSpecFromToMatcher(IMatcher BodyPropMatcher, IMatcher Body2PropMatcher)
        {
            return new PgBoundSpecFromToMatcher(BodyPropMatcher, Body2PropMatcher);
        }

        /// <summary>
        /// One sequence over PgBoundExpr.
        /// </summary>
        public virtual IMatcher CreatePgBoundSpecFromToBodyMatcher(ISeqMatcher<PgBoundExpr> ExprPropMatcher)
        {
            return new PgBoundSpecFromToBodyMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the expressions.
        /// </summary>
        public virtual IMatcher CreatePgBoundSpecInMatcher(IMatcher ExprsPropMatcher)
        {
            return new PgBoundSpecInMatcher(ExprsPropMatcher);
        }

        /// <summary>
        /// NumLiteral1 and NumLiteral2 are both IMatcher. Passing them reversed compiles, and the
        /// constructor then sees them in the wrong slots.
        /// </summary>
        public virtual IMatcher CreatePgBoundSpecWithMatcher(IMatcher NumLiteral1PropMatcher, IMatcher NumLiteral2PropMatcher)
        {
            return new PgBoundSpecWithMatcher(NumLiteral1PropMatcher, NumLiteral2PropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgDefaultMatcher()
        {
            return new PgDefaultMatcher();
        }

        /// <summary>
        /// The element option must be a ChoiceMatcher. Opclass, asc/desc and nulls are three
        /// interchangeable OptionMatcher slots.
        /// </summary>
        public virtual IMatcher CreatePgExcludeElementMatcher(ChoiceMatcher ExcludeElementOptionPropMatcher, OptionMatcher OpclassPropMatcher, OptionMatcher AscOrDescPropMatcher, OptionMatcher NullsPropMatcher)
        {
            return new PgExcludeElementMatcher(ExcludeElementOptionPropMatcher, OpclassPropMatcher, AscOrDescPropMatcher, NullsPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the bound specification.
        /// </summary>
        public virtual IMatcher CreatePgForValuesMatcher(IMatcher BoundSpecPropMatcher)
        {
            return new PgForValuesMatcher(BoundSpecPropMatcher);
        }

        /// <summary>
        /// Keyword then like-option keyword, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgLikeOptionMatcher(IMatcher KeywordPropMatcher, IMatcher LikeOptionKeywordPropMatcher)
        {
            return new PgLikeOptionMatcher(KeywordPropMatcher, LikeOptionKeywordPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the first-or-last part.
        /// </summary>
        public virtual IMatcher CreatePgNullsClauseMatcher(IMatcher FirstOrLastPropMatcher)
        {
            return new PgNullsClauseMatcher(FirstOrLastPropMatcher);
        }

        /// <summary>
        /// A required type name, then optional elements.
        /// </summary>
        public virtual IMatcher CreatePgOfTypeNameMatcher(IMatcher UserDefinedTypeNamePropMatcher, OptionMatcher ElemetsPropMatcher)
        {
            return new PgOfTypeNameMatcher(UserDefinedTypeNamePropMatcher, ElemetsPropMatcher);
        }

        /// <summary>
        /// The table name and the for-values-or-default part are required; the optional elements
        /// sit between them.
        /// </summary>
        public virtual IMatcher CreatePgPartitionOfMatcher(IMatcher TableNamePropMatcher, OptionMatcher ElemetsPropMatcher, IMatcher ForValuesOrDefaultPropMatcher)
        {
            return new PgPartitionOfMatcher(TableNamePropMatcher, ElemetsPropMatcher, ForValuesOrDefaultPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgUnloggedTableScopeMatcher()
        {
            return new PgUnloggedTableScopeMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgWithOptionsMatcher()
        {
            return new PgWithOptionsMatcher();
        }

        /// <summary>
        /// Both arguments are OptionMatcher, search condition and NoInherit.
        /// </summary>
        public virtual IMatcher CreatePgCheckTableConstraintMatcher(OptionMatcher SearchConditionPropMatcher, OptionMatcher NoInheritPropMatcher)
        {
            return new PgCheckTableConstraintMatcher(SearchConditionPropMatcher, NoInheritPropMatcher);
        }

        /// <summary>
        /// Exclude element then operator, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExcludeBodyMatcher(IMatcher ExcludeElementPropMatcher, IMatcher OperatorPropMatcher)
        {
            return new PgExcludeBodyMatcher(ExcludeElementPropMatcher, OperatorPropMatcher);
        }

        /// <summary>
        /// The exclude body is a sequence over PgExcludeBody, second of four. The other three are
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExcludeConstraintDefinitionMatcher(OptionMatcher UsingIndexMethodPropMatcher, ISeqMatcher<PgExcludeBody> ExcludeBodyPropMatcher, OptionMatcher IndexParametersPropMatcher, OptionMatcher WherePredicatePropMatcher)
        {
            return new PgExcludeConstraintDefinitionMatcher(UsingIndexMethodPropMatcher, ExcludeBodyPropMatcher, IndexParametersPropMatcher, WherePredicatePropMatcher);
        }

        /// <summary>
        /// Six arguments: a required unique part, then Lpar, a sequence over SqlColumnNameElement,
        /// an overlaps option, Rpar and the index parameter. Every slot except the first and third
        /// is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgUniqueConstraintDefinitionMatcher(IMatcher UniquePropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher OverlapsSpecificationPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher IndexParameterPropMatcher)
        {
            return new PgUniqueConstraintDefinitionMatcher(UniquePropMatcher, LparPropMatcher, ColumnListPropMatcher, OverlapsSpecificationPropMatcher, RparPropMatcher, IndexParameterPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the index method.
        /// </summary>
        public virtual IMatcher CreatePgUsingIndexMethodMatcher(IMatcher IndexMethodPropMatcher)
        {
            return new PgUsingIndexMethodMatcher(IndexMethodPropMatcher);
        }

        /// <summary>
        /// A required name, then an optional role option, matching the create-group method.
        /// </summary>
        public virtual IMatcher CreatePgCreateUserMatcher(IMatcher NamePropMatcher, OptionMatcher WithRoleOptionPropMatcher)
        {
            return new PgCreateUserMatcher(NamePropMatcher, WithRoleOptionPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the argument list.
        /// </summary>
        public virtual IMatcher CreatePgWithViewParametersMatcher(IMatcher ArgumentListPropMatcher)
        {
            return new PgWithViewParametersMatcher(ArgumentListPropMatcher);
        }

        /// <summary>
        /// Eight arguments. Only the cursor name, second, is a plain IMatcher; the other seven are
        /// OptionMatcher and can be reordered without a compile error.
        /// </summary>
        public virtual IMatcher CreatePgCursorDeclareMatcher(OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher, OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ArgumentsPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher IsPropMatcher, OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
        {
            return new PgCursorDeclareMatcher(DeclarePropMatcher, CursorNamePropMatcher, CursorPropertiesPropMatcher, ArgumentsPropMatcher, ForPropMatcher, IsPropMatcher, SetQueryOrNamePropMatcher, UpdatabilityClausePropMatcher);
        }

        /// <summary>
        /// The cursor name and the for-query-or-execute part are required; scrollability and using
        /// are optional and sit second and fourth.
        /// </summary>
        public virtual IMatcher CreatePgCursorOpenMatcher(IMatcher CursorNamePropMatcher, OptionMatcher ScrollabilityPropMatcher, IMatcher ForQueryOrExecutePropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new PgCursorOpenMatcher(CursorNamePropMatcher, ScrollabilityPropMatcher, ForQueryOrExecutePropMatcher, UsingPropMatcher);
        }

        /// <summary>
        /// A required cursor name, then two OptionMatcher: cursor value and using.
        /// </summary>
        public virtual IMatcher CreatePgCursorOpenBoundMatcher(IMatcher CursorNamePropMatcher, OptionMatcher CursorValuePropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new PgCursorOpenBoundMatcher(CursorNamePropMatcher, CursorValuePropMatcher, UsingPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgCursorOpenBoundValueMatcher(ChoiceMatcher ExpressionPropMatcher)
        {
            return new PgCursorOpenBoundValueMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the alias.
        /// </summary>
        public virtual IMatcher CreatePgReferenceMatcher(IMatcher AliasPropMatcher)
        {
            return new PgReferenceMatcher(AliasPropMatcher);
        }

        /// <summary>
        /// The required action keyword, then an optional name list.
        /// </summary>
        public virtual IMatcher CreatePgActionValueMatcher(IMatcher ActionKeywordPropMatcher, OptionMatcher NameListPropMatcher)
        {
            return new PgActionValueMatcher(ActionKeywordPropMatcher, NameListPropMatcher);
        }

        /// <summary>
        /// The optional Privileges part comes first, then the required name list.
        /// </summary>
        public virtual IMatcher CreatePgAllPrivilegesMatcher(OptionMatcher PrivilegesPropMatcher, IMatcher NameListPropMatcher)
        {
            return new PgAllPrivilegesMatcher(PrivilegesPropMatcher, NameListPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the object.
        /// </summary>
        public virtual IMatcher CreatePgAllSchemaPrivilegesObjectMatcher(IMatcher ObjectPropMatcher)
        {
            return new PgAllSchemaPrivilegesObjectMatcher(ObjectPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgAlterSystemPrivilegeMatcher()
        {
            return new PgAlterSystemPrivilegeMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgForeignDataWrapperPrivilegesMatcher()
        {
            return new PgForeignDataWrapperPrivilegesMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgForeignServerPrivilegesMatcher()
        {
            return new PgForeignServerPrivilegesMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher for the role specification.
        /// </summary>
        public virtual IMatcher CreatePgGrantedByBodyMatcher(IMatcher RoleSpecificationPropMatcher)
        {
            return new PgGrantedByBodyMatcher(RoleSpecificationPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the role name.
        /// </summary>
        public virtual IMatcher CreatePgGroupRoleNameMatcher(IMatcher RoleNamePropMatcher)
        {
            return new PgGroupRoleNameMatcher(RoleNamePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgLargeObjectPrivilegesMatcher()
        {
            return new PgLargeObjectPrivilegesMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher for the role specification.
        /// </summary>
        public virtual IMatcher CreatePgRoleSpecificationMatcher(IMatcher RoleSpecificationPropMatcher)
        {
            return new PgRoleSpecificationMatcher(RoleSpecificationPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgWithAdminOptionMatcher()
        {
            return new PgWithAdminOptionMatcher();
        }

        /// <summary>
        /// All three arguments, Prepare, Name and All, are OptionMatcher, so this method accepts no
        /// plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgDeallocatePreparedMatcher(OptionMatcher PreparePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher AllPropMatcher)
        {
            return new PgDeallocatePreparedMatcher(PreparePropMatcher, NamePropMatcher, AllPropMatcher);
        }

        /// <summary>
        /// The statement name, first, and the statement, sixth, are required IMatcher. The four
        /// OptionMatcher between them are From, statement variable, data types and Aas.
        /// </summary>
        public virtual IMatcher CreatePgPrepareStatementMatcher(IMatcher StatementNamePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher StatementVariablePropMatcher, OptionMatcher DataTypesPropMatcher, OptionMatcher AasPropMatcher, IMatcher StatementPropMatcher)
        {
            return new PgPrepareStatementMatcher(StatementNamePropMatcher, FromPropMatcher, StatementVariablePropMatcher, DataTypesPropMatcher, AasPropMatcher, StatementPropMatcher);
        }

        /// <summary>
        /// Type then expression, both IMatcher; their order is fixed only by position.
        /// </summary>
        public virtual IMatcher CreatePgFunctionCastMatcher(IMatcher TypePropMatcher, IMatcher ExprPropMatcher)
        {
            return new PgFunctionCastMatcher(TypePropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// An optional Not part, then the required expression.
        /// </summary>
        public virtual IMatcher CreatePgIsDistinctFromMatcher(OptionMatcher NotPropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new PgIsDistinctFromMatcher(NotPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Lower then upper subscript, both IMatcher, so passing them reversed still compiles.
        /// </summary>
        public virtual IMatcher CreatePgLowerUpperSubscriptMatcher(IMatcher LowerSubcriptPropMatcher, IMatcher UpperSubcriptPropMatcher)
        {
            return new PgLowerUpperSubscriptMatcher(LowerSubcriptPropMatcher, UpperSubcriptPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the array.
        /// </summary>
        public virtual IMatcher CreatePgVariadicFunctionExprMatcher(IMatcher ArrayPropMatcher)
        {
            return new PgVariadicFunctionExprMatcher(ArrayPropMatcher);
        }

        /// <summary>
        /// A first-label option, a required target, a slice option, then the required expression
        /// and loop. Target, expression and loop are all IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgForeachMatcher(OptionMatcher FirstLabelPropMatcher, IMatcher TargetPropMatcher, OptionMatcher SliceClausePropMatcher, IMatcher ExpressionPropMatcher, IMatcher LoopPropMatcher)
        {
            return new PgForeachMatcher(FirstLabelPropMatcher, TargetPropMatcher, SliceClausePropMatcher, ExpressionPropMatcher, LoopPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the number.
        /// </summary>
        public virtual IMatcher CreatePgSliceClauseMatcher(IMatcher NumberPropMatcher)
        {
            return new PgSliceClauseMatcher(NumberPropMatcher);
        }

        /// <summary>
        /// Only and Multiply are OptionMatcher around the required table-or-query part, followed by
        /// a sequence over ISqlTableFactorOption.
        /// </summary>
        public virtual IMatcher CreatePgTableOrQueryFactorMatcher(OptionMatcher OnlyPropMatcher, IMatcher TableOrQueryPropMatcher, OptionMatcher MultiplyPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new PgTableOrQueryFactorMatcher(OnlyPropMatcher, TableOrQueryPropMatcher, MultiplyPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the column list.
        /// </summary>
        public virtual IMatcher CreatePgInsertValuesDefaultValuesMatcher(OptionMatcher ColumnListPropMatcher)
        {
            return new PgInsertValuesDefaultValuesMatcher(ColumnListPropMatcher);
        }

        /// <summary>
        /// The next eight methods are parameterless and each returns a new instance. Because they
        /// return IMatcher, any of them type-checks as the argument of the lock-mode method.
        /// </summary>
        public virtual IMatcher CreatePgAccessExclusiveMatcher()
        {
            return new PgAccessExclusiveMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgAccessShareMatcher()
        {
            return new PgAccessShareMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgExclusiveMatcher()
        {
            return new PgExclusiveMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgRowExclusiveMatcher()
        {
            return new PgRowExclusiveMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgRowShareMatcher()
        {
            return new PgRowShareMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgShareMatcher()
        {
            return new PgShareMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgShareRowExclusiveMatcher()
        {
            return new PgShareRowExclusiveMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgShareUpdateExclusiveMatcher()
        {
            return new PgShareUpdateExclusiveMatcher();
        }

        /// <summary>
        /// Takes a plain IMatcher, so the results of the parameterless methods above fit here
        /// without conversion.
        /// </summary>
        public virtual IMatcher CreatePgLockModeMatcher(IMatcher OptsModePropMatcher)
        {
            return new PgLockModeMatcher(OptsModePropMatcher);
        }

        /// <summary>
        /// Five arguments. The table names are a sequence over SqlName, third; the rest are
        /// OptionMatcher: table, only, lock mode and nowait. The lock-mode slot is an
        /// OptionMatcher, so the IMatcher from the lock-mode method does not fit it directly.
        /// </summary>
        public virtual IMatcher CreatePgLockTableMatcher(OptionMatcher TablePropMatcher, OptionMatcher OnlyPropMatcher, ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher LockModePropMatcher, OptionMatcher NowaitPropMatcher)
        {
            return new PgLockTableMatcher(TablePropMatcher, OnlyPropMatcher, TableNamePropMatcher, LockModePropMatcher, NowaitPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgMergeDoNothingSpecificationMatcher()
        {
            return new PgMergeDoNothingSpecificationMatcher();
        }

        /// <summary>
        /// Every binary-operator method from here through the user-defined operation takes Left
        /// then Right as two IMatcher. Swapping them compiles, so the call site alone keeps the
        /// operands in order.
        /// </summary>
        public virtual IMatcher CreatePgAdjacentOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgAdjacentOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAllTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgAllTopKeyOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAndQueryOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgAndQueryOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAnyTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgAnyTopKeyOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgArePararellOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgArePararellOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgArePerpendicularOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgArePerpendicularOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAreTheSameOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgAreTheSameOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgClosestPointOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgClosestPointOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgDeleteFieldOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgDeleteFieldOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgDistanceBetweenOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgDistanceBetweenOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExclusiveOrOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExclusiveOrOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher. For a non-commutative operator, a reversed call site
        /// changes which operand each child matcher checks.
        /// </summary>
        public virtual IMatcher CreatePgExponentiationOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExponentiationOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtendAboveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtendAboveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtendBelowOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtendBelowOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtendLeftOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtendLeftOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtendRightOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtendRightOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtractNOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtractNOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtractNTextOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtractNTextOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtractSubObjectOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtractSubObjectOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgExtractSubObjectTextOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgExtractSubObjectTextOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgIsAboveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgIsAboveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgIsBelowOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgIsBelowOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgIsTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgIsTopKeyOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgLeftContainedOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgLeftContainedOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgMatchInsensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgMatchInsensitiveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgMatchQueryOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgMatchQueryOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgMatchSensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgMatchSensitiveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgNotMatchInsensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgNotMatchInsensitiveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgNotMatchSensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgNotMatchSensitiveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgObjectIntersectOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgObjectIntersectOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgPathAnyItemOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgPathAnyItemOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgPathCheckOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgPathCheckOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgRightContainedOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgRightContainedOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgStrictAboveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgStrictAboveOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgStrictBelowOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgStrictBelowOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgSubNetLeftEqualOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgSubNetLeftEqualOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// Left then Right, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgSubNetRightEqualOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgSubNetRightEqualOperatorMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// The last of the two-operand methods, with the same Left-then-Right IMatcher pair.
        /// </summary>
        public virtual IMatcher CreatePgUserDefinedOperationMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new PgUserDefinedOperationMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// The methods from here through the total-length operator each take a single Expr IMatcher
        /// for their one operand.
        /// </summary>
        public virtual IMatcher CreatePgAbsoluteOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgAbsoluteOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgCenterPointOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgCenterPointOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgCubeRootOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgCubeRootOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgIsHorizontalOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgIsHorizontalOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgIsVerticalOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgIsVerticalOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgNegatesQueryOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgNegatesQueryOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgNumberOfPointsOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgNumberOfPointsOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgSquareRootOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgSquareRootOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher operand.
        /// </summary>
        public virtual IMatcher CreatePgTotalLengthOperatorMatcher(IMatcher ExprPropMatcher)
        {
            return new PgTotalLengthOperatorMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// A required name, then a variable name that must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAliasParameterMatcher(IMatcher NamePropMatcher, ChoiceMatcher VariableNamePropMatcher)
        {
            return new PgAliasParameterMatcher(NamePropMatcher, VariableNamePropMatcher);
        }

        /// <summary>
        /// Name then variable assignment, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgArgumentAssignmentMatcher(IMatcher NamePropMatcher, IMatcher VariableAssigmentPropMatcher)
        {
            return new PgArgumentAssignmentMatcher(NamePropMatcher, VariableAssigmentPropMatcher);
        }

        /// <summary>
        /// The assignment clause must be a ChoiceMatcher; the expression is a sequence over
        /// SqlExpr.
        /// </summary>
        public virtual IMatcher CreatePgAssignmentExpressionMatcher(ChoiceMatcher AssignmentClausePropMatcher, ISeqMatcher<SqlExpr> ExpressionPropMatcher)
        {
            return new PgAssignmentExpressionMatcher(AssignmentClausePropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Three IMatcher: variable, assign and value. Swapping the variable and the value compiles
        /// without error.
        /// </summary>
        public virtual IMatcher CreatePgAssignStatMatcher(IMatcher VariablePropMatcher, IMatcher AssignPropMatcher, IMatcher ValuePropMatcher)
        {
            return new PgAssignStatMatcher(VariablePropMatcher, AssignPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the compression method.
        /// </summary>
        public virtual IMatcher CreatePgColumnCompressionMatcher(IMatcher CompressionMethodPropMatcher)
        {
            return new PgColumnCompressionMatcher(CompressionMethodPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher keyword.
        /// </summary>
        public virtual IMatcher CreatePgColumnStorageMatcher(IMatcher KeywordPropMatcher)
        {
            return new PgColumnStorageMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Eight arguments. Query name, second, and query, sixth, are required IMatcher; the other
        /// six are OptionMatcher: recursive, column list, Aas, materialized, search and cycle.
        /// </summary>
        public virtual IMatcher CreatePgCommonTableExpressionMatcher(OptionMatcher RecursivePropMatcher, IMatcher QueryNamePropMatcher, OptionMatcher WithColumnNameListPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher MaterializedPropMatcher, IMatcher QueryPropMatcher, OptionMatcher SearchPropMatcher, OptionMatcher CyclePropMatcher)
        {
            return new PgCommonTableExpressionMatcher(RecursivePropMatcher, QueryNamePropMatcher, WithColumnNameListPropMatcher, AasPropMatcher, MaterializedPropMatcher, QueryPropMatcher, SearchPropMatcher, CyclePropMatcher);
        }

        /// <summary>
        /// A required name, then two OptionMatcher: assignment and from-current.
        /// </summary>
        public virtual IMatcher CreatePgConfigurationParameterClauseMatcher(IMatcher NamePropMatcher, OptionMatcher AssignmentPropMatcher, OptionMatcher FromCurrentPropMatcher)
        {
            return new PgConfigurationParameterClauseMatcher(NamePropMatcher, AssignmentPropMatcher, FromCurrentPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for the action.
        /// </summary>
        public virtual IMatcher CreatePgConflictActionMatcher(ChoiceMatcher ActionPropMatcher)
        {
            return new PgConflictActionMatcher(ActionPropMatcher);
        }

        /// <summary>
        /// All three arguments are OptionMatcher: index expression, where, and on-constraint
        /// clause.
        /// </summary>
        public virtual IMatcher CreatePgConflictTargetMatcher(OptionMatcher IndexExprPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher OnConstraintClausePropMatcher)
        {
            return new PgConflictTargetMatcher(IndexExprPropMatcher, WherePropMatcher, OnConstraintClausePropMatcher);
        }

        /// <summary>
        /// If-not-exists and With are optional around the required name; the options are a sequence
        /// over ISqlDdlOption.
        /// </summary>
        public virtual IMatcher CreatePgCreateDatabaseMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher WithPropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher)
        {
            return new PgCreateDatabaseMatcher(IfNotExistsPropMatcher, NamePropMatcher, WithPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// All six arguments are OptionMatcher. FromClause, UsingClause, WhereClause, Returning,
        /// Where and Using are forwarded in that order, and because the types are identical any
        /// transposition compiles.
        /// </summary>
        public virtual IMatcher CreatePgDeleteMatcher(OptionMatcher FromClausePropMatcher, OptionMatcher UsingClausePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher ReturningPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher)
        {
            return new PgDeleteMatcher(FromClausePropMatcher, UsingClausePropMatcher, WhereClausePropMatcher, ReturningPropMatcher, WherePropMatcher, UsingPropMatcher);
        }

        /// <summary>
        /// Two language-clause options surround the required routine body options; LanguageClause1
        /// is first and LanguageClause2 third.
        /// </summary>
        public virtual IMatcher CreatePgDoStatementMatcher(OptionMatcher LanguageClause1PropMatcher, IMatcher RoutineBodyOptionsPropMatcher, OptionMatcher LanguageClause2PropMatcher)
        {
            return new PgDoStatementMatcher(LanguageClause1PropMatcher, RoutineBodyOptionsPropMatcher, LanguageClause2PropMatcher);
        }

        /// <summary>
        /// Both the function names and the arguments are sequences, over SqlName and
        /// SqlParameterDeclarationValue, between two OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgDropFunctionMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> FunctionNamesPropMatcher, ISeqMatcher<SqlParameterDeclarationValue> ArgumentsPropMatcher, OptionMatcher DropBehaviorPropMatcher)
        {
            return new PgDropFunctionMatcher(IfExistsPropMatcher, FunctionNamesPropMatcher, ArgumentsPropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Concurrently and IfExists are optional, the index names a sequence over
        /// SqlIndexOnObject, and cascade/restrict an optional last argument.
        /// </summary>
        public virtual IMatcher CreatePgDropIndexMatcher(OptionMatcher ConcurrentlyPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            return new PgDropIndexMatcher(ConcurrentlyPropMatcher, IfExistsPropMatcher, IndexNamesPropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// Like the drop-function method but with a required procedure start placed first, giving
        /// five arguments.
        /// </summary>
        public virtual IMatcher CreatePgDropProcedureMatcher(IMatcher ProcedureStartPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> ProcedureNamesPropMatcher, ISeqMatcher<SqlParameterDeclarationValue> ArgumentsPropMatcher, OptionMatcher DropBehaviorPropMatcher)
        {
            return new PgDropProcedureMatcher(ProcedureStartPropMatcher, IfExistsPropMatcher, ProcedureNamesPropMatcher, ArgumentsPropMatcher, DropBehaviorPropMatcher);
        }

        /// <summary>
        /// Three IMatcher: keyword, subquery and as-clause.
        /// </summary>
        public virtual IMatcher CreatePgExprByQueryMatcher(IMatcher KeywordPropMatcher, IMatcher SubqueryPropMatcher, IMatcher AsClausePropMatcher)
        {
            return new PgExprByQueryMatcher(KeywordPropMatcher, SubqueryPropMatcher, AsClausePropMatcher);
        }

        /// <summary>
        /// The required lock strength is followed by the Of and Expr options, a sequence over
        /// SqlName, and a wait option.
        /// </summary>
        public virtual IMatcher CreatePgForLockingClauseMatcher(IMatcher LockStrengthPropMatcher, OptionMatcher OfPropMatcher, OptionMatcher ExprPropMatcher, ISeqMatcher<SqlName> NameSequencePropMatcher, OptionMatcher WaitOptionPropMatcher)
        {
            return new PgForLockingClauseMatcher(LockStrengthPropMatcher, OfPropMatcher, ExprPropMatcher, NameSequencePropMatcher, WaitOptionPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the for-query-or-execute part.
        /// </summary>
        public virtual IMatcher CreatePgForQueryOrExecuteMatcher(IMatcher ForQueryOrExecutePropMatcher)
        {
            return new PgForQueryOrExecuteMatcher(ForQueryOrExecutePropMatcher);
        }

        /// <summary>
        /// An optional Reverse part, then the required left and right expressions, then an optional
        /// by-expression. Left and right are both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher)
        {
            return new PgForRangeBodyMatcher(ReversePropMatcher, LeftExprPropMatcher, RightExprPropMatcher, ByExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the name.
        /// </summary>
        public virtual IMatcher CreatePgForTypeClauseMatcher(IMatcher NamePropMatcher)
        {
            return new PgForTypeClauseMatcher(NamePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgFromCurrentClauseMatcher()
        {
            return new PgFromCurrentClauseMatcher();
        }

        /// <summary>
        /// A required index expression, then an optional collate part.
        /// </summary>
        public virtual IMatcher CreatePgIndexExpressionNameMatcher(IMatcher IndexExprPropMatcher, OptionMatcher CollatePropMatcher)
        {
            return new PgIndexExpressionNameMatcher(IndexExprPropMatcher, CollatePropMatcher);
        }

        /// <summary>
        /// Only the insertion target, second, is required; the other five are OptionMatcher: into,
        /// correlation name, insert body, on-conflict clause and returning. The IMatcher from the
        /// on-conflict clause method therefore does not fit its slot here directly.
        /// </summary>
        public virtual IMatcher CreatePgInsertIntoBodyMatcher(OptionMatcher IntoPropMatcher, IMatcher InsertionTargetPropMatcher, OptionMatcher CorrelationNamePropMatcher, OptionMatcher InsertBodyPropMatcher, OptionMatcher OnConflictClausePropMatcher, OptionMatcher ReturningPropMatcher)
        {
            return new PgInsertIntoBodyMatcher(IntoPropMatcher, InsertionTargetPropMatcher, CorrelationNamePropMatcher, InsertBodyPropMatcher, OnConflictClausePropMatcher, ReturningPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher keyword.
        /// </summary>
        public virtual IMatcher CreatePgLanguageKeywordMatcher(IMatcher KeywordPropMatcher)
        {
            return new PgLanguageKeywordMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the language literal.
        /// </summary>
        public virtual IMatcher CreatePgLanguageLiteralMatcher(IMatcher LanguageLiteralPropMatcher)
        {
            return new PgLanguageLiteralMatcher(LanguageLiteralPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgLimitClauseAllMatcher()
        {
            return new PgLimitClauseAllMatcher();
        }

        /// <summary>
        /// Only the variable names, first, are a plain IMatcher; constant, data type, collate,
        /// not-null and assign expression follow as five OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher ConstantPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CollatePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AssignExpressionPropMatcher)
        {
            return new PgLocalVariableDeclareMatcher(VariablesNamesPropMatcher, ConstantPropMatcher, DataTypePropMatcher, CollatePropMatcher, NotNullPropMatcher, AssignExpressionPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgLockKeyShareMatcher()
        {
            return new PgLockKeyShareMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgLockNoKeyUpdateMatcher()
        {
            return new PgLockNoKeyUpdateMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgLockShareMatcher()
        {
            return new PgLockShareMatcher();
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the Not part.
        /// </summary>
        public virtual IMatcher CreatePgMaterializedStatementMatcher(OptionMatcher NotPropMatcher)
        {
            return new PgMaterializedStatementMatcher(NotPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgNotNullStatementMatcher()
        {
            return new PgNotNullStatementMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgNotValidMatcher()
        {
            return new PgNotValidMatcher();
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgNoWaitMatcher()
        {
            return new PgNoWaitMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher for the is-or-not part.
        /// </summary>
        public virtual IMatcher CreatePgNullPredicateIsOrNotNullMatcher(IMatcher PredicateIsOrNotPropMatcher)
        {
            return new PgNullPredicateIsOrNotNullMatcher(PredicateIsOrNotPropMatcher);
        }

        /// <summary>
        /// An optional conflict target, then the required conflict action. The action slot is an
        /// IMatcher, so the conflict-action method's result fits it.
        /// </summary>
        public virtual IMatcher CreatePgOnConflictClauseMatcher(OptionMatcher ConflictTargetPropMatcher, IMatcher ConflictActionPropMatcher)
        {
            return new PgOnConflictClauseMatcher(ConflictTargetPropMatcher, ConflictActionPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the constraint name.
        /// </summary>
        public virtual IMatcher CreatePgOnConstraintClauseMatcher(IMatcher ConstraintNamePropMatcher)
        {
            return new PgOnConstraintClauseMatcher(ConstraintNamePropMatcher);
        }

        /// <summary>
        /// Only and Multiply are OptionMatcher on either side of the required reference name.
        /// </summary>
        public virtual IMatcher CreatePgOnlyTableClauseMatcher(OptionMatcher OnlyPropMatcher, IMatcher ReferenceNamePropMatcher, OptionMatcher MultiplyPropMatcher)
        {
            return new PgOnlyTableClauseMatcher(OnlyPropMatcher, ReferenceNamePropMatcher, MultiplyPropMatcher);
        }

        /// <summary>
        /// One sequence over SqlExpr.
        /// </summary>
        public virtual IMatcher CreatePgOutputExpressionMatcher(ISeqMatcher<SqlExpr> OutputExpressionPropMatcher)
        {
            return new PgOutputExpressionMatcher(OutputExpressionPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgOwnedByNameMatcher(ChoiceMatcher NameOrNonePropMatcher)
        {
            return new PgOwnedByNameMatcher(NameOrNonePropMatcher);
        }

        /// <summary>
        /// Two parameter-mode options, first and third, surround an optional name. The column type
        /// is the only required slot, fourth, and the default value is optional, fifth.
        /// </summary>
        public virtual IMatcher CreatePgParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ParameterMode2PropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultValuePropMatcher)
        {
            return new PgParameterDeclarationValueMatcher(ParameterModePropMatcher, NamePropMatcher, ParameterMode2PropMatcher, ColumnTypePropMatcher, DefaultValuePropMatcher);
        }

        /// <summary>
        /// The default part must be a ChoiceMatcher; the expression is a plain IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgParameterDefaultExprMatcher(ChoiceMatcher DefaultPropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new PgParameterDefaultExprMatcher(DefaultPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// Name then type, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgPercRowTypeOrTypeAttributeMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher)
        {
            return new PgPercRowTypeOrTypeAttributeMatcher(NamePropMatcher, TypePropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgPerformQueryMatcher(ChoiceMatcher PerformValuePropMatcher)
        {
            return new PgPerformQueryMatcher(PerformValuePropMatcher);
        }

        /// <summary>
        /// Concurrently, with-data and cascade/restrict are OptionMatcher; the name, second, is the
        /// only required argument.
        /// </summary>
        public virtual IMatcher CreatePgRefreshMaterializedViewMatcher(OptionMatcher ConcurrentlyPropMatcher, IMatcher NamePropMatcher, OptionMatcher WithDataPropMatcher, OptionMatcher CascadeOrRestrictPropMatcher)
        {
            return new PgRefreshMaterializedViewMatcher(ConcurrentlyPropMatcher, NamePropMatcher, WithDataPropMatcher, CascadeOrRestrictPropMatcher);
        }

        /// <summary>
        /// A ChoiceMatcher output expression, then an optional into clause.
        /// </summary>
        public virtual IMatcher CreatePgReturningClauseMatcher(ChoiceMatcher OutputExprPropMatcher, OptionMatcher IntoClausePropMatcher)
        {
            return new PgReturningClauseMatcher(OutputExprPropMatcher, IntoClausePropMatcher);
        }

        /// <summary>
        /// SetOf and the locator indication are OptionMatcher on either side of the required data
        /// type.
        /// </summary>
        public virtual IMatcher CreatePgReturnsDataTypeMatcher(OptionMatcher SetOfPropMatcher, IMatcher DataTypePropMatcher, OptionMatcher LocatorIndicationPropMatcher)
        {
            return new PgReturnsDataTypeMatcher(SetOfPropMatcher, DataTypePropMatcher, LocatorIndicationPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgRowLevelSecurityMatcher()
        {
            return new PgRowLevelSecurityMatcher();
        }

        /// <summary>
        /// An optional Lateral part, the required table-valued function call, then a sequence over
        /// ISqlTableFactorOption, in the same order as the table-or-query factor method.
        /// </summary>
        public virtual IMatcher CreatePgRowsFromStatementMatcher(OptionMatcher LateralPropMatcher, IMatcher TableValuedFunctionCallPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new PgRowsFromStatementMatcher(LateralPropMatcher, TableValuedFunctionCallPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the configuration parameter.
        /// </summary>
        public virtual IMatcher CreatePgSetClauseMatcher(IMatcher ConfParameterPropMatcher)
        {
            return new PgSetClauseMatcher(ConfParameterPropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgSetDataMatcher()
        {
            return new PgSetDataMatcher();
        }

        /// <summary>
        /// Keyword then value, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgSetResetExpressionMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher)
        {
            return new PgSetResetExpressionMatcher(KeywordPropMatcher, ValuePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgSkipLockedMatcher()
        {
            return new PgSkipLockedMatcher();
        }

        /// <summary>
        /// A required statement, then an optional semicolon.
        /// </summary>
        public virtual IMatcher CreatePgStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
        {
            return new PgStatMatcher(StatPropMatcher, SemicolonPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the table argument.
        /// </summary>
        public virtual IMatcher CreatePgTableClauseMatcher(IMatcher TableArgumentPropMatcher)
        {
            return new PgTableClauseMatcher(TableArgumentPropMatcher);
        }

        /// <summary>
        /// The with/without-time-zone part comes first and the literal second, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgTimestampLiteralMatcher(IMatcher WithWithoutTimeZonePropMatcher, IMatcher LiteralPropMatcher)
        {
            return new PgTimestampLiteralMatcher(WithWithoutTimeZonePropMatcher, LiteralPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the expression.
        /// </summary>
        public virtual IMatcher CreatePgTriggerExecuteFunctionMatcher(IMatcher ExprPropMatcher)
        {
            return new PgTriggerExecuteFunctionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the index name.
        /// </summary>
        public virtual IMatcher CreatePgUsingIndexMatcher(IMatcher IndexNamePropMatcher)
        {
            return new PgUsingIndexMatcher(IndexNamePropMatcher);
        }

        /// <summary>
        /// A required argument, then an optional correlation name.
        /// </summary>
        public virtual IMatcher CreatePgUsingItemMatcher(IMatcher ArgumentPropMatcher, OptionMatcher CorrelationNamePropMatcher)
        {
            return new PgUsingItemMatcher(ArgumentPropMatcher, CorrelationNamePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the operator.
        /// </summary>
        public virtual IMatcher CreatePgUsingOperatorMatcher(IMatcher OperatorPropMatcher)
        {
            return new PgUsingOperatorMatcher(OperatorPropMatcher);
        }

        /// <summary>
        /// The table value constructor is a sequence over SqlExpr, first; order-by, limit, offset
        /// and fetch-first follow as four OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgValuesQueryMatcher(ISeqMatcher<SqlExpr> TableValueConstructorPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher LimitPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
        {
            return new PgValuesQueryMatcher(TableValueConstructorPropMatcher, OrderByPropMatcher, LimitPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher);
        }

        /// <summary>
        /// Parameterless; new instance per call.
        /// </summary>
        public virtual IMatcher CreatePgVariadicParameterModeMatcher()
        {
            return new PgVariadicParameterModeMatcher();
        }

        /// <summary>
        /// Wraps one IMatcher for the boolean expression.
        /// </summary>
        public virtual IMatcher CreatePgWhenClauseMatcher(IMatcher BooleanExpressionPropMatcher)
        {
            return new PgWhenClauseMatcher(BooleanExpressionPropMatcher);
        }

        /// <summary>
        /// Not and Symmetric are optional; Expr and Expr2 are both required IMatcher, so the two
        /// bounds can be swapped without error.
        /// </summary>
        public virtual IMatcher CreatePgBetweenPredicatePart2Matcher(OptionMatcher NotPropMatcher, OptionMatcher SymmetricPropMatcher, IMatcher ExprPropMatcher, IMatcher Expr2PropMatcher)
        {
            return new PgBetweenPredicatePart2Matcher(NotPropMatcher, SymmetricPropMatcher, ExprPropMatcher, Expr2PropMatcher);
        }

        /// <summary>
        /// Left expression, an optional Not, the like operator and the right expression, then an
        /// optional escape specifier. Left, operator and right are all IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgLikePredicateMatcher(IMatcher LeftExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher LikeOperatorPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
        {
            return new PgLikePredicateMatcher(LeftExprPropMatcher, NotPropMatcher, LikeOperatorPropMatcher, RightExprPropMatcher, EscapeSpecifierPropMatcher);
        }

        /// <summary>
        /// A required predicative part, an optional Not, then the required predicate.
        /// </summary>
        public virtual IMatcher CreatePgPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher, IMatcher PredicatePropMatcher)
        {
            return new PgPredicateMatcher(PredicativePropMatcher, NotPropMatcher, PredicatePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the atomic procedure.
        /// </summary>
        public virtual IMatcher CreatePgAtomicProcedureBodyMatcher(IMatcher AtomicProcedurePropMatcher)
        {
            return new PgAtomicProcedureBodyMatcher(AtomicProcedurePropMatcher);
        }

        /// <summary>
        /// An optional Atomic part, a sequence over ISqlStatement, then optional exception and
        /// end-label parts.
        /// </summary>
        public virtual IMatcher CreatePgCompoundStatMatcher(OptionMatcher AtomicPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, OptionMatcher EndLabelNamePropMatcher)
        {
            return new PgCompoundStatMatcher(AtomicPropMatcher, StatementsPropMatcher, ExceptionPropMatcher, EndLabelNamePropMatcher);
        }

        /// <summary>
        /// Routine characteristics appear twice, as sequences over ISqlRoutineCharacteristic at
        /// positions four and six, on either side of the required body. Swapping them compiles.
        /// </summary>
        public virtual IMatcher CreatePgCreateProcedureMatcher(IMatcher ProcedureStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher, IMatcher RoutineBodyPropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristics2PropMatcher)
        {
            return new PgCreateProcedureMatcher(ProcedureStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, RoutineCharacteristicsPropMatcher, RoutineBodyPropMatcher, RoutineCharacteristics2PropMatcher);
        }

        /// <summary>
        /// An optional External part, then the required security clause.
        /// </summary>
        public virtual IMatcher CreatePgExternalSecurityClauseMatcher(OptionMatcher ExternalPropMatcher, IMatcher SecurityClausePropMatcher)
        {
            return new PgExternalSecurityClauseMatcher(ExternalPropMatcher, SecurityClausePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the set clause.
        /// </summary>
        public virtual IMatcher CreatePgSetClauseRoutineCharacteristicMatcher(IMatcher SetClausePropMatcher)
        {
            return new PgSetClauseRoutineCharacteristicMatcher(SetClausePropMatcher);
        }

        /// <summary>
        /// One sequence over PgForTypeClause.
        /// </summary>
        public virtual IMatcher CreatePgTransformClauseMatcher(ISeqMatcher<PgForTypeClause> ForTypeClausePropMatcher)
        {
            return new PgTransformClauseMatcher(ForTypeClausePropMatcher);
        }

        /// <summary>
        /// An optional level, then a sequence over ISqlRaiseOption.
        /// </summary>
        public virtual IMatcher CreatePgRaiseStatMatcher(OptionMatcher LevelPropMatcher, ISeqMatcher<ISqlRaiseOption> OptionsPropMatcher)
        {
            return new PgRaiseStatMatcher(LevelPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The required command, an optional Using part, then a sequence over SqlExpr for the
        /// parameters.
        /// </summary>
        public virtual IMatcher CreatePgReturnExecuteCommandMatcher(IMatcher CommandPropMatcher, OptionMatcher UsingPropMatcher, ISeqMatcher<SqlExpr> ParametersPropMatcher)
        {
            return new PgReturnExecuteCommandMatcher(CommandPropMatcher, UsingPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the expression.
        /// </summary>
        public virtual IMatcher CreatePgReturnNextExpressionMatcher(IMatcher ExprPropMatcher)
        {
            return new PgReturnNextExpressionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the subquery.
        /// </summary>
        public virtual IMatcher CreatePgReturnQueryMatcher(IMatcher SubQueryPropMatcher)
        {
            return new PgReturnQueryMatcher(SubQueryPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the name list.
        /// </summary>
        public virtual IMatcher CreatePgAdminRoleOptionMatcher(IMatcher NameListPropMatcher)
        {
            return new PgAdminRoleOptionMatcher(NameListPropMatcher);
        }

        /// <summary>
        /// Takes a ChoiceMatcher for its only argument.
        /// </summary>
        public virtual IMatcher CreatePgConnectionLimitOptionMatcher(ChoiceMatcher ExprOrUnlimitedPropMatcher)
        {
            return new PgConnectionLimitOptionMatcher(ExprOrUnlimitedPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the name list.
        /// </summary>
        public virtual IMatcher CreatePgInGroupRoleOptionMatcher(IMatcher NameListPropMatcher)
        {
            return new PgInGroupRoleOptionMatcher(NameListPropMatcher);
        }

        /// <summary>
        /// An optional In part, then the required name list.
        /// </summary>
        public virtual IMatcher CreatePgInRoleRoleOptionMatcher(OptionMatcher InPropMatcher, IMatcher NameListPropMatcher)
        {
            return new PgInRoleRoleOptionMatcher(InPropMatcher, NameListPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher keyword.
        /// </summary>
        public virtual IMatcher CreatePgKeywordRoleOptionMatcher(IMatcher KeywordPropMatcher)
        {
            return new PgKeywordRoleOptionMatcher(KeywordPropMatcher);
        }

        /// <summary>
        /// An optional Encrypted part, then a ChoiceMatcher for the null-or-literal value.
        /// </summary>
        public virtual IMatcher CreatePgPasswordRoleOptionMatcher(OptionMatcher EncryptedPropMatcher, ChoiceMatcher NullOrLiteralPropMatcher)
        {
            return new PgPasswordRoleOptionMatcher(EncryptedPropMatcher, NullOrLiteralPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the expression.
        /// </summary>
        public virtual IMatcher CreatePgSysidRoleOptionMatcher(IMatcher ExprPropMatcher)
        {
            return new PgSysidRoleOptionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the name list.
        /// </summary>
        public virtual IMatcher CreatePgUserNameRoleOptionMatcher(IMatcher NameListPropMatcher)
        {
            return new PgUserNameRoleOptionMatcher(NameListPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the literal expression.
        /// </summary>
        public virtual IMatcher CreatePgValidUntilRoleOptionMatcher(IMatcher LiteralExprPropMatcher)
        {
            return new PgValidUntilRoleOptionMatcher(LiteralExprPropMatcher);
        }

        /// <summary>
        /// An optional With part, then a sequence over IPgRoleOption.
        /// </summary>
        public virtual IMatcher CreatePgWithRoleOptionMatcher(OptionMatcher WithPropMatcher, ISeqMatcher<IPgRoleOption> RoleOptionPropMatcher)
        {
            return new PgWithRoleOptionMatcher(WithPropMatcher, RoleOptionPropMatcher);
        }

        /// <summary>
        /// The as-and-alias name then the table element list, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgAsColumnDefinitionMatcher(IMatcher AsAndAliasNamePropMatcher, IMatcher TableElementListPropMatcher)
        {
            return new PgAsColumnDefinitionMatcher(AsAndAliasNamePropMatcher, TableElementListPropMatcher);
        }

        /// <summary>
        /// Table options and table are OptionMatcher; the arguments are a sequence over
        /// SqlArgumentBase.
        /// </summary>
        public virtual IMatcher CreatePgIntoClauseMatcher(OptionMatcher TableOptionsPropMatcher, OptionMatcher TablePropMatcher, ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
        {
            return new PgIntoClauseMatcher(TableOptionsPropMatcher, TablePropMatcher, ArgumentsPropMatcher);
        }

        /// <summary>
        /// The select is required; order-by, offset, fetch-first and a second order-by follow as
        /// four OptionMatcher. OrderBy and OrderBy2 are told apart only by position, second and
        /// fifth.
        /// </summary>
        public virtual IMatcher CreatePgNestedQueryMatcher(IMatcher SelectPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher, OptionMatcher OrderBy2PropMatcher)
        {
            return new PgNestedQueryMatcher(SelectPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher, OrderBy2PropMatcher);
        }

        /// <summary>
        /// One sequence over SqlExpr.
        /// </summary>
        public virtual IMatcher CreatePgOnExpressionMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
        {
            return new PgOnExpressionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Select then order-by, both required IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgSelectExprMatcher(IMatcher SelectPropMatcher, IMatcher OrderByPropMatcher)
        {
            return new PgSelectExprMatcher(SelectPropMatcher, OrderByPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the on-expression.
        /// </summary>
        public virtual IMatcher CreatePgSetQuantifierDistinctMatcher(OptionMatcher OnExpressionPropMatcher)
        {
            return new PgSetQuantifierDistinctMatcher(OnExpressionPropMatcher);
        }

        /// <summary>
        /// A required name, then an optional Multiply part.
        /// </summary>
        public virtual IMatcher CreatePgNameWithAsteriskMatcher(IMatcher NamePropMatcher, OptionMatcher MultiplyPropMatcher)
        {
            return new PgNameWithAsteriskMatcher(NamePropMatcher, MultiplyPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the revoke operation.
        /// </summary>
        public virtual IMatcher CreatePgRevokeOperationOptionMatcher(IMatcher RevokeOperationPropMatcher)
        {
            return new PgRevokeOperationOptionMatcher(RevokeOperationPropMatcher);
        }

        /// <summary>
        /// Table, Only, Lpar and Rpar are OptionMatcher. The names are a sequence over SqlName,
        /// fourth, and the options a sequence over ISqlTruncateTableOption, last.
        /// </summary>
        public virtual IMatcher CreatePgTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, OptionMatcher OnlyPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher)
        {
            return new PgTruncateTableStatementMatcher(TablePropMatcher, OnlyPropMatcher, LparPropMatcher, NamesPropMatcher, RparPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the expression.
        /// </summary>
        public virtual IMatcher CreatePgArraySizeTypeMatcher(OptionMatcher ExpressionPropMatcher)
        {
            return new PgArraySizeTypeMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// A required data type, then a sequence over PgArraySizeType.
        /// </summary>
        public virtual IMatcher CreatePgArrayTypeMatcher(IMatcher DataTypePropMatcher, ISeqMatcher<PgArraySizeType> ItemsPropMatcher)
        {
            return new PgArrayTypeMatcher(DataTypePropMatcher, ItemsPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the literal value.
        /// </summary>
        public virtual IMatcher CreatePgBitStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new PgBitStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        /// <summary>
        /// The only argument is an OptionMatcher for the size.
        /// </summary>
        public virtual IMatcher CreatePgBitVaryingTypeMatcher(OptionMatcher SizePropMatcher)
        {
            return new PgBitVaryingTypeMatcher(SizePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the literal value.
        /// </summary>
        public virtual IMatcher CreatePgDollarStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new PgDollarStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the literal value.
        /// </summary>
        public virtual IMatcher CreatePgEStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new PgEStringLiteralExprMatcher(LiteralValuePropMatcher);
        }

        /// <summary>
        /// All three arguments are OptionMatcher: Public, Dot and Parameters. The IMatcher from the
        /// geometry-parameters method therefore does not fit the Parameters slot directly.
        /// </summary>
        public virtual IMatcher CreatePgGeometryTypeMatcher(OptionMatcher PublicPropMatcher, OptionMatcher DotPropMatcher, OptionMatcher ParametersPropMatcher)
        {
            return new PgGeometryTypeMatcher(PublicPropMatcher, DotPropMatcher, ParametersPropMatcher);
        }

        /// <summary>
        /// Type then Srid, both IMatcher.
        /// </summary>
        public virtual IMatcher CreatePgGeometryTypeParametersMatcher(IMatcher TypePropMatcher, IMatcher SridPropMatcher)
        {
            return new PgGeometryTypeParametersMatcher(TypePropMatcher, SridPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the alias.
        /// </summary>
        public virtual IMatcher CreatePgObjectIdentifierTypeMatcher(IMatcher AliasPropMatcher)
        {
            return new PgObjectIdentifierTypeMatcher(AliasPropMatcher);
        }

        /// <summary>
        /// Wraps one IMatcher for the alias.
        /// </summary>
        public virtual IMatcher CreatePgPseudoTypesMatcher(IMatcher AliasPropMatcher)
        {
            return new PgPseudoTypesMatcher(AliasPropMatcher);
        }

        /// <summary>
        /// A required type alias, then an optional data type size.
        /// </summary>
        public virtual IMatcher CreatePgSimpleDataTypeMatcher(IMatcher TypeAliasPropMatcher, OptionMatcher DataTypeSizePropMatcher)
        {
            return new PgSimpleDataTypeMatcher(TypeAliasPropMatcher, DataTypeSizePropMatcher);
        }

        /// <summary>
        /// Like the bit-varying method: a single OptionMatcher for the size.
        /// </summary>
        public virtual IMatcher CreatePgVarbitTypeMatcher(OptionMatcher SizePropMatcher)
        {
            return new PgVarbitTypeMatcher(SizePropMatcher);
        }

        /// <summary>
        /// One sequence over SqlExpr.
        /// </summary>
        public virtual IMatcher CreatePgUpdateRowClauseMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
        {
            return new PgUpdateRowClauseMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// A required name target, then Multiply and the as-correlation name as OptionMatcher.
        /// </summary>
        public virtual IMatcher CreatePgUpdateTargetNameMatcher(IMatcher NameTargetPropMatcher, OptionMatcher MultiplyPropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
        {
            return new PgUpdateTargetNameMatcher(NameTargetPropMatcher, MultiplyPropMatcher, AsCorrelationNamePropMatcher);
        }

        /// <summary>
        /// The Only option comes first, then the required name and the optional as-correlation
        /// name. This reverses the leading order of the target-name method, where the required part
        /// comes first.
        /// </summary>
        public virtual IMatcher CreatePgUpdateTargetOnlyMatcher(OptionMatcher OnlyPropMatcher, IMatcher NamePropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
        {
            return new PgUpdateTargetOnlyMatcher(OnlyPropMatcher, NamePropMatcher, AsCorrelationNamePropMatcher);
        }
    }
}
