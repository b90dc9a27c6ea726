using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	// Class that provides preparations for matching abstract syntax trees (ASTs).
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        // Prepares an IMatcher based on the type of ICompound extension WaitForStatementTypeMatcher.
        public virtual IMatcher PrepareWaitForMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast assumes the caller has already dispatched on node kind. Passing any other
            // ICompound throws InvalidCastException.
            var y = (TSqlWaitFor)xP;
            // The arguments follow the factory's parameter order, not the source order of the
            // clause. Reordering them would pair each matcher with the wrong part. For every
            // optional part, an absent value becomes a null inner matcher wrapped by
            // PrepareOptionTypeMatcher. The first argument is false when the inner matcher is
            // built from an Atom, and true when it is built from a compound node.
            return Factory.CreateTSqlWaitForMatcher(
                PrepareTypeMatcher(y.Item, ctxt),
                PrepareOptionTypeMatcher(false, y.Comma.HasValue ? PrepareAtomValueMatcher(y.Comma.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Timeout.HasValue ? PrepareAtomValueMatcher(y.Timeout.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.Expression.HasValue ? PrepareTypeMatcher(y.Expression.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension WaitForStatementGetConversationGroupTypeMatcher.
        public virtual IMatcher PrepareWaitForStatementGetConversationGroupMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Both parentheses are optional atoms. An absent Lpar or Rpar yields a null inner
            // matcher, so the group id and FROM clause still match without the parentheses.
            var y = (TSqlWaitForStatementGetConversationGroup)xP;
            return Factory.CreateTSqlWaitForStatementGetConversationGroupMatcher(
                PrepareOptionTypeMatcher(false, y.Lpar.HasValue ? PrepareAtomValueMatcher(y.Lpar.Value, ctxt) : null),
                PrepareTypeMatcher(y.GroupId, ctxt),
                PrepareTypeMatcher(y.FromClause, ctxt),
                PrepareOptionTypeMatcher(false, y.Rpar.HasValue ? PrepareAtomValueMatcher(y.Rpar.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension WaitForStatementReceiveTypeMatcher.
        public virtual IMatcher PrepareWaitForStatementReceiveMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlWaitForStatementReceive)xP;
            // Columns is a sequence and goes through PrepareCompoundSequenceTypeMatcher, so an
            // empty column list is handled by that helper. The top, into and where clauses are
            // optional compound parts, so they are flagged true.
            return Factory.CreateTSqlWaitForStatementReceiveMatcher(
                PrepareOptionTypeMatcher(false, y.Lpar.HasValue ? PrepareAtomValueMatcher(y.Lpar.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.TopClause.HasValue ? PrepareTypeMatcher(y.TopClause.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(y.Columns, ctxt),
                PrepareTypeMatcher(y.FromClause, ctxt),
                PrepareOptionTypeMatcher(true, y.IntoClause.HasValue ? PrepareTypeMatcher(y.IntoClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.WhereClause.HasValue ? PrepareTypeMatcher(y.WhereClause.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Rpar.HasValue ? PrepareAtomValueMatcher(y.Rpar.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension WaitForTimeOrDelayTypeMatcher.
        public virtual IMatcher PrepareWaitForTimeOrDelayMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlWaitForTimeOrDelay)xP;
            // Both parts are required, so no option wrapper is used. TimeOrDelay is an atom and
            // Expression is a compound node.
            return Factory.CreateTSqlWaitForTimeOrDelayMatcher(
                PrepareAtomValueMatcher(y.TimeOrDelay, ctxt),
                PrepareTypeMatcher(y.Expression, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension WithCleanupStatementMatcher.
        public virtual IMatcher PrepareWithCleanupStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlWithCleanupStatement)xP;
            return Factory.CreateTSqlWithCleanupStatementMatcher(
                PrepareTypeMatcher(y.Keyword, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ConnectionClauseMatcher.
        public virtual IMatcher PrepareConnectionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlConnectionClause)xP;
            return Factory.CreateTSqlConnectionClauseMatcher(
                PrepareTypeMatcher(y.NodeSource, ctxt),
                PrepareTypeMatcher(y.NodeTarget, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ConnectionConstraintMatcher.
        public virtual IMatcher PrepareConnectionConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlConnectionConstraint)xP;
            // An absent ON DELETE part gives a null inner matcher. The connection sequence is
            // always matched, even when empty.
            return Factory.CreateTSqlConnectionConstraintMatcher(
                PrepareCompoundSequenceTypeMatcher(y.Connections, ctxt),
                PrepareOptionTypeMatcher(true, y.OnDelete.HasValue ? PrepareTypeMatcher(y.OnDelete.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension DefaultConstraintDefinitionMatcher.
        public virtual IMatcher PrepareDefaultConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlDefaultConstraintDefinition)xP;
            return Factory.CreateTSqlDefaultConstraintDefinitionMatcher(
                PrepareTypeMatcher(y.DefaultClause, ctxt),
                PrepareTypeMatcher(y.ColumnName, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CreateOrAlterTriggerStartMatcher.
        public virtual IMatcher PrepareCreateOrAlterTriggerStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast is a direct cast, so a node of another kind throws InvalidCastException
            // instead of yielding a null matcher. Every Prepare method here has this precondition.
            var y = (TSqlCreateOrAlterTriggerStart)xP;
            // Name is read through SqlTriggerStart, not through the derived type. This picks the
            // member declared on the base trigger-start node, even if
            // TSqlCreateOrAlterTriggerStart declares a member with the same name.
            return Factory.CreateTSqlCreateOrAlterTriggerStartMatcher(
                PrepareTypeMatcher(y.Name, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension EnableDisableTriggerStatementMatcher.
        public virtual IMatcher PrepareEnableDisableTriggerStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlEnableDisableTriggerStatement)xP;
            return Factory.CreateTSqlEnableDisableTriggerStatementMatcher(
                PrepareAtomValueMatcher(y.Actions, ctxt),
                PrepareChoiceTypeMatcher((int)y.Triggers.Kind, y.Triggers.Kind == ChoiceKind.Kind1 ? PrepareAtomValueMatcher(y.Triggers.Value1, ctxt) : PrepareTypeMatcher(y.Triggers.Value2, ctxt)),
                PrepareTypeMatcher(y.OnClause, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ForActionTimeMatcher.
        public virtual IMatcher PrepareForActionTimeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlForActionTime)xP;
            // The factory takes no parts, so the resulting matcher depends only on the node kind.
            // The cast above still enforces that kind.
            return Factory.CreateTSqlForActionTimeMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension LogonTriggerClauseMatcher.
        public virtual IMatcher PrepareLogonTriggerClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlLogonTriggerClause)xP;
            // This has no child parts, so the matcher only checks the node kind.
            return Factory.CreateTSqlLogonTriggerClauseMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension MultipleTriggerEventMatcher.
        public virtual IMatcher PrepareMultipleTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlMultipleTriggerEvent)xP;
            return Factory.CreateTSqlMultipleTriggerEventMatcher(
                PrepareCompoundSequenceTypeMatcher(y.TriggerEvents, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension TriggerOnAllServerClauseMatcher.
        public virtual IMatcher PrepareTriggerOnAllServerClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlTriggerOnAllServerClause)xP;
            // This has no child parts, so the matcher only checks the node kind.
            return Factory.CreateTSqlTriggerOnAllServerClauseMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension TriggerOnDatabaseClauseMatcher.
        public virtual IMatcher PrepareTriggerOnDatabaseClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlTriggerOnDatabaseClause)xP;
            // This has no child parts, so the matcher only checks the node kind.
            return Factory.CreateTSqlTriggerOnDatabaseClauseMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension WithAppendMatcher.
        public virtual IMatcher PrepareWithAppendMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlWithAppend)xP;
            // This has no child parts, so the matcher only checks the node kind.
            return Factory.CreateTSqlWithAppendMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AsDataTypePostArgumentMatcher.
        public virtual IMatcher PrepareAsDataTypePostArgumentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAsDataTypePostArgument)xP;
            return Factory.CreateTSqlAsDataTypePostArgumentMatcher(
                PrepareTypeMatcher(y.Type, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AssignmentTypeMatcher.
        public virtual IMatcher PrepareAssignmentMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAssignment)xP;
            return Factory.CreateTSqlAssignmentMatcher(
                PrepareAtomValueMatcher(y.Assign, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AtomicBlockMatcher.
        public virtual IMatcher PrepareAtomicBlockMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAtomicBlock)xP;
            return Factory.CreateTSqlAtomicBlockMatcher(
                PrepareOptionTypeMatcher(false, y.Atomic.HasValue ? PrepareAtomValueMatcher(y.Atomic.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.Settings.HasValue ? PrepareTypeMatcher(y.Settings.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AtomicBlockWithMatcher.
        public virtual IMatcher PrepareAtomicBlockWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAtomicBlockWith)xP;
            return Factory.CreateTSqlAtomicBlockWithMatcher(
                PrepareTypeMatcher(y.ArgumentList, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AtomicLanguageSettingMatcher.
        public virtual IMatcher PrepareAtomicLanguageSettingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAtomicLanguageSetting)xP;
            // This has no child parts, so the matcher only checks the node kind.
            return Factory.CreateTSqlAtomicLanguageSettingMatcher(
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension AuthorizationNameMatcher.
        public virtual IMatcher PrepareAuthorizationNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlAuthorizationName)xP;
            return Factory.CreateTSqlAuthorizationNameMatcher(
                PrepareTypeMatcher(y.RoleName, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension BeginDialogStatementMatcher.
        public virtual IMatcher PrepareBeginDialogStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlBeginDialogStatement)xP;
            // Conversation is optional, but the handle, the service name and the target service
            // are required and are matched directly.
            return Factory.CreateTSqlBeginDialogStatementMatcher(
                PrepareOptionTypeMatcher(false, y.Conversation.HasValue ? PrepareAtomValueMatcher(y.Conversation.Value, ctxt) : null),
                PrepareTypeMatcher(y.DialogHandle, ctxt),
                PrepareTypeMatcher(y.ServiceName, ctxt),
                PrepareTypeMatcher(y.ToService, ctxt),
                PrepareOptionTypeMatcher(true, y.OnContract.HasValue ? PrepareTypeMatcher(y.OnContract.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.BeginDialogWith.HasValue ? PrepareTypeMatcher(y.BeginDialogWith.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension BeginDialogToServiceMatcher.
        public virtual IMatcher PrepareBeginDialogToServiceMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlBeginDialogToService)xP;
            // The comma and the second literal are optional independently. A missing comma with a
            // present second literal still produces two separate option matchers.
            return Factory.CreateTSqlBeginDialogToServiceMatcher(
                PrepareTypeMatcher(y.FirstLiteral, ctxt),
                PrepareOptionTypeMatcher(false, y.Comma.HasValue ? PrepareAtomValueMatcher(y.Comma.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.SecondLiteral.HasValue ? PrepareTypeMatcher(y.SecondLiteral.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension BeginDialogWithMatcher.
        public virtual IMatcher PrepareBeginDialogWithMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlBeginDialogWith)xP;
            return Factory.CreateTSqlBeginDialogWithMatcher(
                PrepareCompoundSequenceTypeMatcher(y.Elements, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension BeginDialogWithElementMatcher.
        public virtual IMatcher PrepareBeginDialogWithElementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlBeginDialogWithElement)xP;
            // The choice order here is the reverse of the trigger choice above: Kind1 is the
            // compound node and the other kind is the atom. The kind test and the Value1/Value2
            // reads have to stay paired.
            return Factory.CreateTSqlBeginDialogWithElementMatcher(
                PrepareOptionTypeMatcher(false, y.Comma.HasValue ? PrepareAtomValueMatcher(y.Comma.Value, ctxt) : null),
                PrepareTypeMatcher(y.Keyword, ctxt),
                PrepareChoiceTypeMatcher((int)y.LeftValue.Kind, y.LeftValue.Kind == ChoiceKind.Kind1 ? PrepareTypeMatcher(y.LeftValue.Value1, ctxt) : PrepareAtomValueMatcher(y.LeftValue.Value2, ctxt))
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension BeginTransactionMatcher.
        public virtual IMatcher PrepareBeginTransactionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlBeginTransaction)xP;
            // All six parts are optional. Keyword atoms use false and named or described parts use
            // true, so a bare BEGIN TRAN produces six option matchers with null inner matchers.
            return Factory.CreateTSqlBeginTransactionMatcher(
                PrepareOptionTypeMatcher(false, y.Distributed.HasValue ? PrepareAtomValueMatcher(y.Distributed.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Transaction.HasValue ? PrepareAtomValueMatcher(y.Transaction.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.TransactionName.HasValue ? PrepareTypeMatcher(y.TransactionName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.With.HasValue ? PrepareAtomValueMatcher(y.With.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Mark.HasValue ? PrepareAtomValueMatcher(y.Mark.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.Description.HasValue ? PrepareTypeMatcher(y.Description.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ChangeTableChangesArgumentsMatcher.
        public virtual IMatcher PrepareChangeTableChangesArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlChangeTableChangesArguments)xP;
            return Factory.CreateTSqlChangeTableChangesArgumentsMatcher(
                PrepareTypeMatcher(y.TableName, ctxt),
                PrepareTypeMatcher(y.LastSyncVersion, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ChangeTableFunctionCallMatcher.
        public virtual IMatcher PrepareChangeTableFunctionCallMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlChangeTableFunctionCall)xP;
            // Both branches of the choice are compound nodes, so both use PrepareTypeMatcher. The
            // int kind still records which branch matched.
            return Factory.CreateTSqlChangeTableFunctionCallMatcher(
                PrepareChoiceTypeMatcher((int)y.Arguments.Kind, y.Arguments.Kind == ChoiceKind.Kind1 ? PrepareTypeMatcher(y.Arguments.Value1, ctxt) : PrepareTypeMatcher(y.Arguments.Value2, ctxt)),
                PrepareCompoundSequenceTypeMatcher(y.Options, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ChangeTableVersionArgumentsMatcher.
        public virtual IMatcher PrepareChangeTableVersionArgumentsMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlChangeTableVersionArguments)xP;
            // Columns and Values are separate sequences and are matched independently. Their
            // lengths are not compared here.
            return Factory.CreateTSqlChangeTableVersionArgumentsMatcher(
                PrepareTypeMatcher(y.TableName, ctxt),
                PrepareCompoundSequenceTypeMatcher(y.Columns, ctxt),
                PrepareCompoundSequenceTypeMatcher(y.Values, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CheckConstraintDefinitionMatcher.
        public virtual IMatcher PrepareCheckConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCheckConstraintDefinition)xP;
            return Factory.CreateTSqlCheckConstraintDefinitionMatcher(
                PrepareOptionTypeMatcher(true, y.NotforReplication.HasValue ? PrepareTypeMatcher(y.NotforReplication.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.SearchCondition.HasValue ? PrepareTypeMatcher((ICompound)y.SearchCondition.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.EnableNoValidate.HasValue ? PrepareTypeMatcher(y.EnableNoValidate.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CheckEnableNoValidateMatcher.
        public virtual IMatcher PrepareCheckEnableNoValidateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCheckEnableNoValidate)xP;
            return Factory.CreateTSqlCheckEnableNoValidateMatcher(
                PrepareAtomValueMatcher(y.NoValidate, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CheckpointStatMatcher.
        public virtual IMatcher PrepareCheckpointStatMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCheckpointStat)xP;
            // Duration is the only part, and it is optional. A bare CHECKPOINT gives an option
            // matcher with a null inner matcher.
            return Factory.CreateTSqlCheckpointStatMatcher(
                PrepareOptionTypeMatcher(true, y.Duration.HasValue ? PrepareTypeMatcher(y.Duration.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ClusteredNonClusteredKeywordMatcher.
        public virtual IMatcher PrepareClusteredNonClusteredKeywordMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlClusteredNonClusteredKeyword)xP;
            return Factory.CreateTSqlClusteredNonClusteredKeywordMatcher(
                PrepareAtomValueMatcher(y.Keyword, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ColumnDefinitionTableHintMatcher.
        public virtual IMatcher PrepareColumnDefinitionTableHintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlColumnDefinitionTableHint)xP;
            // All three parts are required. Options is a sequence, so an empty option list is
            // still matched through the sequence helper.
            return Factory.CreateTSqlColumnDefinitionTableHintMatcher(
                PrepareTypeMatcher(y.ColumnName, ctxt),
                PrepareTypeMatcher(y.DataType, ctxt),
                PrepareCompoundSequenceTypeMatcher(y.Options, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ColumnJsonPathHintMatcher.
        public virtual IMatcher PrepareColumnJsonPathHintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlColumnJsonPathHint)xP;
            // Path is an optional compound part, and AS and JSON are optional atoms. The three are
            // wrapped separately, so any one of them may be absent on its own.
            return Factory.CreateTSqlColumnJsonPathHintMatcher(
                PrepareTypeMatcher(y.ColumnName, ctxt),
                PrepareTypeMatcher(y.ColumnType, ctxt),
                PrepareOptionTypeMatcher(true, y.Path.HasValue ? PrepareTypeMatcher(y.Path.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Aas.HasValue ? PrepareAtomValueMatcher(y.Aas.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Json.HasValue ? PrepareAtomValueMatcher(y.Json.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension ColumnPointerMatcher.
        public virtual IMatcher PrepareColumnPointerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlColumnPointer)xP;
            return Factory.CreateTSqlColumnPointerMatcher(
                PrepareTypeMatcher(y.ColumnName, ctxt),
                PrepareTypeMatcher(y.Pointer, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CommitTransactionMatcher.
        public virtual IMatcher PrepareCommitTransactionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCommitTransaction)xP;
            // DELAYED_DURABILITY, the equals sign and ON/OFF are three independent optional atoms.
            // Each one gets its own option matcher, even though they appear together in the
            // statement.
            return Factory.CreateTSqlCommitTransactionMatcher(
                PrepareOptionTypeMatcher(false, y.Transaction.HasValue ? PrepareAtomValueMatcher(y.Transaction.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.TransactionName.HasValue ? PrepareTypeMatcher(y.TransactionName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.With.HasValue ? PrepareAtomValueMatcher(y.With.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Delayed_Durability.HasValue ? PrepareAtomValueMatcher(y.Delayed_Durability.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.Equal.HasValue ? PrepareAtomValueMatcher(y.Equal.Value, ctxt) : null),
                PrepareOptionTypeMatcher(false, y.OnOff.HasValue ? PrepareAtomValueMatcher(y.OnOff.Value, ctxt) : null)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CompoundSetStatementMatcher.
        public virtual IMatcher PrepareCompoundSetStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCompoundSetStatement)xP;
            // Values is matched as a sequence before Argument, which is the order the factory
            // expects.
            return Factory.CreateTSqlCompoundSetStatementMatcher(
                PrepareCompoundSequenceTypeMatcher(y.Values, ctxt),
                PrepareTypeMatcher(y.Argument, ctxt)
            );
        }

        // Prepares an IMatcher based on the type of ICompound extension CreateStatisticsStatementMatcher.
        public virtual IMatcher PrepareCreateStatisticsStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var y = (TSqlCreateStatisticsStatement)xP;
            // StatisticsName, TableName and ColumnNameList are required, and WHERE and UPDATE WITH
            // are optional compound parts.
            return Factory.CreateTSqlCreateStatisticsStatementMatcher(
                PrepareTypeMatcher(y.StatisticsName, ctxt),
                PrepareTypeMatcher(y.TableName, ctxt),
                PrepareTypeMatcher(y.ColumnNameList, ctxt),
                PrepareOptionTypeMatcher(true, y.WhereFileterPredicate.HasValue ? PrepareTypeMatcher(y.WhereFileterPredicate.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, y.UpdateStatisticsWith.HasValue ? PrepareTypeMatcher(y.UpdateStatisticsWith.Value, ctxt) : null)
            );
        }
    }
}
