/*
 * Builds matcher objects for T-SQL syntax nodes, one factory method per node kind. Each method
 * returns a newly constructed MatcherProcessor matcher whose name is the method name without its
 * Create prefix. Callers first build matchers for a node's properties and pass them in, and every
 * method hands its arguments to that constructor unchanged and in the same order. These methods
 * read no factory state and check nothing, so a null argument goes straight to the constructor.
 * Parameter types tell the property kinds apart: plain IMatcher, OptionMatcher, ChoiceMatcher, or
 * ISeqMatcher typed by the AST element of a list property.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Transact.Sql.Ast.AMG
{
	public partial class ASTMatcherFactory
	{
		/// <summary>
		/// Takes the database name as a plain IMatcher, pages and restore body as OptionMatcher,
		/// and the file-or-filegroup list as a sequence matcher over TSqlFileOrFilegroups. The
		/// constructor receives these four positionally, so parameter order here must stay in step
		/// with it.
		/// </summary>
		public virtual IMatcher CreateTSqlRestoreDatabasePagesMatcher(IMatcher DatabaseNamePropMatcher, OptionMatcher PagesPropMatcher, ISeqMatcher<TSqlFileOrFilegroups> FileOrFilegroupsPropMatcher, OptionMatcher RestoreDatabaseBodyPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreDatabasePagesMatcher(DatabaseNamePropMatcher, PagesPropMatcher, FileOrFilegroupsPropMatcher, RestoreDatabaseBodyPropMatcher);
		}
		/// <summary>
		/// The only property matcher here is the recovery option. The keyword, keyword-equals,
		/// stats and standby factories that follow take the same RecoveryOptionPropMatcher, but as
		/// their last argument.
		/// </summary>
		public virtual IMatcher CreateTSqlRestoreOptionMatcher(OptionMatcher RecoveryOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreOptionMatcher(RecoveryOptionPropMatcher);
		}
		/// <summary>
		/// Pairs a plain IMatcher for the option keyword with the OptionMatcher for the recovery
		/// option, keyword first.
		/// </summary>
		public virtual IMatcher CreateTSqlRestoreOptionKeywordMatcher(IMatcher OptionKeywordPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreOptionKeywordMatcher(OptionKeywordPropMatcher, RecoveryOptionPropMatcher);
		}
		public virtual IMatcher CreateTSqlRestoreOptionKeywordEqualsMatcher(IMatcher KeywordEqualsPropMatcher, OptionMatcher RecoveryOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreOptionKeywordEqualsMatcher(KeywordEqualsPropMatcher, RecoveryOptionPropMatcher);
		}
		/// <summary>
		/// All three arguments are OptionMatcher, so no property of this node is given as a plain
		/// IMatcher; the equals sign and percentage come before the recovery option.
		/// </summary>
		public virtual IMatcher CreateTSqlRestoreOptionStatsMatcher(OptionMatcher EqualPropMatcher, OptionMatcher PercentagePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreOptionStatsMatcher(EqualPropMatcher, PercentagePropMatcher, RecoveryOptionPropMatcher);
		}
		/// <summary>
		/// Wraps a single restore-body matcher. Any IMatcher is accepted, and no type ties it to
		/// the restore factories above.
		/// </summary>
		public virtual IMatcher CreateTSqlRestoreVerifyOnlyMatcher(IMatcher RestoreBodyPropMatcher)
		{
			return new MatcherProcessor.TSqlRestoreVerifyOnlyMatcher(RestoreBodyPropMatcher);
		}
		/// <summary>
		/// Unlike the neighbouring restore-option factories, the recovery option matcher comes
		/// first here and the service broker keyword second, so callers must pass them in that
		/// order.
		/// </summary>
		public virtual IMatcher CreateTSqlServiceBrokerWithOptionMatcher(OptionMatcher RecoveryOptionPropMatcher, IMatcher ServiceBrokerKeywordPropMatcher)
		{
			return new MatcherProcessor.TSqlServiceBrokerWithOptionMatcher(RecoveryOptionPropMatcher, ServiceBrokerKeywordPropMatcher);
		}
		public virtual IMatcher CreateTSqlStandByClauseMatcher(IMatcher ValuePropMatcher, OptionMatcher RecoveryOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlStandByClauseMatcher(ValuePropMatcher, RecoveryOptionPropMatcher);
		}
		/// <summary>
		/// Takes one sequence matcher typed by TSqlRestoreOption, so the whole list of restore
		/// options is handed over as one matcher and not element by element.
		/// </summary>
		public virtual IMatcher CreateTSqlWithRestoreOptionMatcher(ISeqMatcher<TSqlRestoreOption> RestoreOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlWithRestoreOptionMatcher(RestoreOptionPropMatcher);
		}
		/// <summary>
		/// This factory and the other parameterless ones in this class pass no property matchers at
		/// all. Each call still creates a new instance.
		/// </summary>
		public virtual IMatcher CreateTSqlDefaultCacheMatcher()
		{
			return new MatcherProcessor.TSqlDefaultCacheMatcher();
		}
		public virtual IMatcher CreateTSqlElseIfStartDefinitionMatcher()
		{
			return new MatcherProcessor.TSqlElseIfStartDefinitionMatcher();
		}
		public virtual IMatcher CreateTSqlAllSymmetricKeysMatcher()
		{
			return new MatcherProcessor.TSqlAllSymmetricKeysMatcher();
		}
		/// <summary>
		/// The certificate name is a plain IMatcher and the password part is an OptionMatcher. The
		/// symmetric-key mechanism factory below takes the same WithPasswordSetPropMatcher as its
		/// last argument.
		/// </summary>
		public virtual IMatcher CreateTSqlCertificateDecryptionMechanismMatcher(IMatcher CertificateNamePropMatcher, OptionMatcher WithPasswordSetPropMatcher)
		{
			return new MatcherProcessor.TSqlCertificateDecryptionMechanismMatcher(CertificateNamePropMatcher, WithPasswordSetPropMatcher);
		}
		public virtual IMatcher CreateTSqlCloseMasterKeyMatcher()
		{
			return new MatcherProcessor.TSqlCloseMasterKeyMatcher();
		}
		public virtual IMatcher CreateTSqlCloseSymmetricKeyMatcher(IMatcher CloseSymmetricOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlCloseSymmetricKeyMatcher(CloseSymmetricOptionPropMatcher);
		}
		public virtual IMatcher CreateTSqlOpenMasterKeyMatcher(IMatcher PasswordValuePropMatcher)
		{
			return new MatcherProcessor.TSqlOpenMasterKeyMatcher(PasswordValuePropMatcher);
		}
		/// <summary>
		/// The decryption mechanism parameter is a plain IMatcher, so the result of the
		/// certificate, password or symmetric-key decryption-mechanism factories can be passed
		/// here, as can any other matcher.
		/// </summary>
		public virtual IMatcher CreateTSqlOpenSymmetricKeyMatcher(IMatcher KeyNamePropMatcher, IMatcher DecryptionMechanismPropMatcher)
		{
			return new MatcherProcessor.TSqlOpenSymmetricKeyMatcher(KeyNamePropMatcher, DecryptionMechanismPropMatcher);
		}
		public virtual IMatcher CreateTSqlPasswordDecryptionMechanismMatcher(IMatcher PasswordValuePropMatcher)
		{
			return new MatcherProcessor.TSqlPasswordDecryptionMechanismMatcher(PasswordValuePropMatcher);
		}
		/// <summary>
		/// Takes three matchers in this order: the asymmetric-or-symmetric keyword, the key name,
		/// then the OptionMatcher for the password part.
		/// </summary>
		public virtual IMatcher CreateTSqlSymmetricKeyDecryptionMechanismMatcher(IMatcher AsymmetricSymmetricKeywordPropMatcher, IMatcher AsymKeyNamePropMatcher, OptionMatcher WithPasswordSetPropMatcher)
		{
			return new MatcherProcessor.TSqlSymmetricKeyDecryptionMechanismMatcher(AsymmetricSymmetricKeywordPropMatcher, AsymKeyNamePropMatcher, WithPasswordSetPropMatcher);
		}
		public virtual IMatcher CreateTSqlWithPasswordMatcher(IMatcher PasswordValuePropMatcher)
		{
			return new MatcherProcessor.TSqlWithPasswordMatcher(PasswordValuePropMatcher);
		}
		/// <summary>
		/// Arguments are matched as one IMatcher, while the WITH options part is an OptionMatcher.
		/// The with-raiserror factory below builds an IMatcher from a keyword sequence, and that
		/// result can be passed as any IMatcher argument.
		/// </summary>
		public virtual IMatcher CreateTSqlRaiserrorStatementMatcher(IMatcher ArgumentsPropMatcher, OptionMatcher WithRaiserrorOptionPropMatcher)
		{
			return new MatcherProcessor.TSqlRaiserrorStatementMatcher(ArgumentsPropMatcher, WithRaiserrorOptionPropMatcher);
		}
		/// <summary>
		/// The sequence matcher is typed by TSqlRaiserrorOptionKeyword, so it covers the keyword
		/// list of one WITH part.
		/// </summary>
		public virtual IMatcher CreateTSqlWithRaiserrorOptionMatcher(ISeqMatcher<TSqlRaiserrorOptionKeyword> RaiseErrorOptionsPropMatcher)
		{
			return new MatcherProcessor.TSqlWithRaiserrorOptionMatcher(RaiseErrorOptionsPropMatcher);
		}
		/// <summary>
		/// The securable is the only plain IMatcher. Class and scope resolution are OptionMatcher
		/// and come first.
		/// </summary>
		public virtual IMatcher CreateTSqlRevokeClassTypeMatcher(OptionMatcher ClassPropMatcher, OptionMatcher ScopeResolutionPropMatcher, IMatcher SecurablePropMatcher)
		{
			return new MatcherProcessor.TSqlRevokeClassTypeMatcher(ClassPropMatcher, ScopeResolutionPropMatcher, SecurablePropMatcher);
		}
		/// <summary>
		/// The conversation handle is a plain IMatcher, followed by two OptionMatcher arguments for
		/// the WITH part and the cleanup part, in that order.
		/// </summary>
		public virtual IMatcher CreateTSqlEndConversationStatementMatcher(IMatcher ConversationHandlePropMatcher, OptionMatcher EndConversationWithPropMatcher, OptionMatcher WithCleanupPropMatcher)
		{
			return new MatcherProcessor.TSqlEndConversationStatementMatcher(ConversationHandlePropMatcher, EndConversationWithPropMatcher, WithCleanupPropMatcher);
		}
		/// <summary>
		/// Keyword and value come first as plain IMatcher, and the description is an OptionMatcher
		/// in last place.
		/// </summary>
		public virtual IMatcher CreateTSqlEndConversationWithMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher, OptionMatcher DescriptionPropMatcher)
		{
			return new MatcherProcessor.TSqlEndConversationWithMatcher(KeywordPropMatcher, ValuePropMatcher, DescriptionPropMatcher);
		}
		public virtual IMatcher CreateTSqlErrorDescriptionMatcher(IMatcher DescriptionPropMatcher, IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.TSqlErrorDescriptionMatcher(DescriptionPropMatcher, ValuePropMatcher);
		}
		public virtual IMatcher CreateTSqlReceiveStatementMatcher(IMatcher ReceiveStatementPropMatcher)
		{
			return new MatcherProcessor.TSqlReceiveStatementMatcher(ReceiveStatementPropMatcher);
		}
		/// <summary>
		/// The item is a plain IMatcher, followed by three OptionMatcher arguments for comma,
		/// timeout and expression, in that order.
		/// </summary>
		public virtual IMatcher CreateTSqlWaitForMatcher(IMatcher ItemPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher TimeoutPropMatcher, OptionMatcher ExpressionPropMatcher)
		{
			return new MatcherProcessor.TSqlWaitForMatcher(ItemPropMatcher, CommaPropMatcher, TimeoutPropMatcher, ExpressionPropMatcher);
		}
		public virtual IMatcher CreateTSqlWaitForStatementGetConversationGroupMatcher(OptionMatcher LparPropMatcher, IMatcher GroupIdPropMatcher, IMatcher FromClausePropMatcher, OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.TSqlWaitForStatementGetConversationGroupMatcher(LparPropMatcher, GroupIdPropMatcher, FromClausePropMatcher, RparPropMatcher);
		}
		/// <summary>
		/// Seven arguments are forwarded positionally: parentheses wrap the rest, the column list
		/// is a sequence matcher over SqlExpr, and the from clause is the only other plain
		/// IMatcher.
		/// </summary>
		public virtual IMatcher CreateTSqlWaitForStatementReceiveMatcher(OptionMatcher LparPropMatcher, OptionMatcher TopClausePropMatcher, ISeqMatcher<SqlExpr> ColumnsPropMatcher, IMatcher FromClausePropMatcher, OptionMatcher IntoClausePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher RparPropMatcher)
		{
			return new MatcherProcessor.TSqlWaitForStatementReceiveMatcher(LparPropMatcher, TopClausePropMatcher, ColumnsPropMatcher, FromClausePropMatcher, IntoClausePropMatcher, WhereClausePropMatcher, RparPropMatcher);
		}
		public virtual IMatcher CreateTSqlWaitForTimeOrDelayMatcher(IMatcher TimeOrDelayPropMatcher, IMatcher ExpressionPropMatcher)
		{
			return new MatcherProcessor.TSqlWaitForTimeOrDelayMatcher(TimeOrDelayPropMatcher, ExpressionPropMatcher);
		}
		public virtual IMatcher CreateTSqlWithCleanupStatementMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.TSqlWithCleanupStatementMatcher(KeywordPropMatcher);
		}
		public virtual IMatcher CreateTSqlConnectionClauseMatcher(IMatcher NodeSourcePropMatcher, IMatcher NodeTargetPropMatcher)
		{
			return new MatcherProcessor.TSqlConnectionClauseMatcher(NodeSourcePropMatcher, NodeTargetPropMatcher);
		}
		/// <summary>
		/// The connection list is a sequence matcher typed by TSqlConnectionClause. The
		/// connection-clause factory above builds IMatcher values, and that type does not fit here
		/// as the sequence itself.
		/// </summary>
		public virtual IMatcher CreateTSqlConnectionConstraintMatcher(ISeqMatcher<TSqlConnectionClause> ConnectionsPropMatcher, OptionMatcher OnDeletePropMatcher)
		{
			return new MatcherProcessor.TSqlConnectionConstraintMatcher(ConnectionsPropMatcher, OnDeletePropMatcher);
		}
		public virtual IMatcher CreateTSqlDefaultConstraintDefinitionMatcher(IMatcher DefaultClausePropMatcher, IMatcher ColumnNamePropMatcher)
		{
			return new MatcherProcessor.TSqlDefaultConstraintDefinitionMatcher(DefaultClausePropMatcher, ColumnNamePropMatcher);
		}
		public virtual IMatcher CreateTSqlCreateOrAlterTriggerStartMatcher(IMatcher NamePropMatcher)
		{
			return new MatcherProcessor.TSqlCreateOrAlterTriggerStartMatcher(NamePropMatcher);
		}
		/// <summary>
		/// The triggers property is a ChoiceMatcher, while actions and the ON clause are plain
		/// IMatcher. This is the only ChoiceMatcher among the trigger factories here.
		/// </summary>
		public virtual IMatcher CreateTSqlEnableDisableTriggerStatementMatcher(IMatcher ActionsPropMatcher, ChoiceMatcher TriggersPropMatcher, IMatcher OnClausePropMatcher)
		{
			return new MatcherProcessor.TSqlEnableDisableTriggerStatementMatcher(ActionsPropMatcher, TriggersPropMatcher, OnClausePropMatcher);
		}
		public virtual IMatcher CreateTSqlForActionTimeMatcher()
		{
			return new MatcherProcessor.TSqlForActionTimeMatcher();
		}
		public virtual IMatcher CreateTSqlLogonTriggerClauseMatcher()
		{
			return new MatcherProcessor.TSqlLogonTriggerClauseMatcher();
		}
		/// <summary>
		/// Trigger events are matched as a sequence typed by SqlTriggerEvent, so the whole event
		/// list goes in as one argument.
		/// </summary>
		public virtual IMatcher CreateTSqlMultipleTriggerEventMatcher(ISeqMatcher<SqlTriggerEvent> TriggerEventsPropMatcher)
		{
			return new MatcherProcessor.TSqlMultipleTriggerEventMatcher(TriggerEventsPropMatcher);
		}
		public virtual IMatcher CreateTSqlTriggerOnAllServerClauseMatcher()
		{
			return new MatcherProcessor.TSqlTriggerOnAllServerClauseMatcher();
		}
		public virtual IMatcher CreateTSqlTriggerOnDatabaseClauseMatcher()
		{
			return new MatcherProcessor.TSqlTriggerOnDatabaseClauseMatcher();
		}
		public virtual IMatcher CreateTSqlWithAppendMatcher()
		{
			return new MatcherProcessor.TSqlWithAppendMatcher();
		}
		public virtual IMatcher CreateTSqlAsDataTypePostArgumentMatcher(IMatcher TypePropMatcher)
		{
			return new MatcherProcessor.TSqlAsDataTypePostArgumentMatcher(TypePropMatcher);
		}
		public virtual IMatcher CreateTSqlAssignmentMatcher(IMatcher AssignPropMatcher)
		{
			return new MatcherProcessor.TSqlAssignmentMatcher(AssignPropMatcher);
		}
		/// <summary>
		/// Both the atomic keyword and the settings are OptionMatcher; settings come second.
		/// </summary>
		public virtual IMatcher CreateTSqlAtomicBlockMatcher(OptionMatcher AtomicPropMatcher, OptionMatcher SettingsPropMatcher)
		{
			return new MatcherProcessor.TSqlAtomicBlockMatcher(AtomicPropMatcher, SettingsPropMatcher);
		}
		public virtual IMatcher CreateTSqlAtomicBlockWithMatcher(IMatcher ArgumentListPropMatcher)
		{
			return new MatcherProcessor.TSqlAtomicBlockWithMatcher(ArgumentListPropMatcher);
		}
		public virtual IMatcher CreateTSqlAtomicLanguageSettingMatcher()
		{
			return new MatcherProcessor.TSqlAtomicLanguageSettingMatcher();
		}
		public virtual IMatcher CreateTSqlAuthorizationNameMatcher(IMatcher RoleNamePropMatcher)
		{
			return new MatcherProcessor.TSqlAuthorizationNameMatcher(RoleNamePropMatcher);
		}
		/// <summary>
		/// Six arguments in this order: conversation, dialog handle, service name, target service,
		/// contract, then WITH part. Conversation, contract and WITH part are OptionMatcher, and
		/// the other three are plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateTSqlBeginDialogStatementMatcher(OptionMatcher ConversationPropMatcher, IMatcher DialogHandlePropMatcher, IMatcher ServiceNamePropMatcher, IMatcher ToServicePropMatcher, OptionMatcher OnContractPropMatcher, OptionMatcher BeginDialogWithPropMatcher)
		{
			return new MatcherProcessor.TSqlBeginDialogStatementMatcher(ConversationPropMatcher, DialogHandlePropMatcher, ServiceNamePropMatcher, ToServicePropMatcher, OnContractPropMatcher, BeginDialogWithPropMatcher);
		}
		public virtual IMatcher CreateTSqlBeginDialogToServiceMatcher(IMatcher FirstLiteralPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher SecondLiteralPropMatcher)
		{
			return new MatcherProcessor.TSqlBeginDialogToServiceMatcher(FirstLiteralPropMatcher, CommaPropMatcher, SecondLiteralPropMatcher);
		}
		public virtual IMatcher CreateTSqlBeginDialogWithMatcher(ISeqMatcher<TSqlBeginDialogWithElement> ElementsPropMatcher)
		{
			return new MatcherProcessor.TSqlBeginDialogWithMatcher(ElementsPropMatcher);
		}
		/// <summary>
		/// The left value is a ChoiceMatcher, the comma is an OptionMatcher, and the keyword is a
		/// plain IMatcher.
		/// </summary>
		public virtual IMatcher CreateTSqlBeginDialogWithElementMatcher(OptionMatcher CommaPropMatcher, IMatcher KeywordPropMatcher, ChoiceMatcher LeftValuePropMatcher)
		{
			return new MatcherProcessor.TSqlBeginDialogWithElementMatcher(CommaPropMatcher, KeywordPropMatcher, LeftValuePropMatcher);
		}
		/// <summary>
		/// All six arguments are OptionMatcher, so no property of this node is passed as a plain
		/// IMatcher or a sequence.
		/// </summary>
		public virtual IMatcher CreateTSqlBeginTransactionMatcher(OptionMatcher DistributedPropMatcher, OptionMatcher TransactionPropMatcher, OptionMatcher TransactionNamePropMatcher, OptionMatcher WithPropMatcher, OptionMatcher MarkPropMatcher, OptionMatcher DescriptionPropMatcher)
		{
			return new MatcherProcessor.TSqlBeginTransactionMatcher(DistributedPropMatcher, TransactionPropMatcher, TransactionNamePropMatcher, WithPropMatcher, MarkPropMatcher, DescriptionPropMatcher);
		}
		public virtual IMatcher CreateTSqlChangeTableChangesArgumentsMatcher(IMatcher TableNamePropMatcher, IMatcher LastSyncVersionPropMatcher)
		{
			return new MatcherProcessor.TSqlChangeTableChangesArgumentsMatcher(TableNamePropMatcher, LastSyncVersionPropMatcher);
		}
		/// <summary>
		/// The arguments are a ChoiceMatcher and the options a sequence typed by
		/// ISqlTableFactorOption. The changes-arguments and version-arguments factories beside it
		/// produce IMatcher values.
		/// </summary>
		public virtual IMatcher CreateTSqlChangeTableFunctionCallMatcher(ChoiceMatcher ArgumentsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
		{
			return new MatcherProcessor.TSqlChangeTableFunctionCallMatcher(ArgumentsPropMatcher, OptionsPropMatcher);
		}
		/// <summary>
		/// Columns and values are two separate sequence matchers, typed SqlName and SqlExpr.
		/// Nothing here relates their lengths.
		/// </summary>
		public virtual IMatcher CreateTSqlChangeTableVersionArgumentsMatcher(IMatcher TableNamePropMatcher, ISeqMatcher<SqlName> ColumnsPropMatcher, ISeqMatcher<SqlExpr> ValuesPropMatcher)
		{
			return new MatcherProcessor.TSqlChangeTableVersionArgumentsMatcher(TableNamePropMatcher, ColumnsPropMatcher, ValuesPropMatcher);
		}
		public virtual IMatcher CreateTSqlCheckConstraintDefinitionMatcher(OptionMatcher NotforReplicationPropMatcher, OptionMatcher SearchConditionPropMatcher, OptionMatcher EnableNoValidatePropMatcher)
		{
			return new MatcherProcessor.TSqlCheckConstraintDefinitionMatcher(NotforReplicationPropMatcher, SearchConditionPropMatcher, EnableNoValidatePropMatcher);
		}
		public virtual IMatcher CreateTSqlCheckEnableNoValidateMatcher(IMatcher NoValidatePropMatcher)
		{
			return new MatcherProcessor.TSqlCheckEnableNoValidateMatcher(NoValidatePropMatcher);
		}
		public virtual IMatcher CreateTSqlCheckpointStatMatcher(OptionMatcher DurationPropMatcher)
		{
			return new MatcherProcessor.TSqlCheckpointStatMatcher(DurationPropMatcher);
		}
		public virtual IMatcher CreateTSqlClusteredNonClusteredKeywordMatcher(IMatcher KeywordPropMatcher)
		{
			return new MatcherProcessor.TSqlClusteredNonClusteredKeywordMatcher(KeywordPropMatcher);
		}
		public virtual IMatcher CreateTSqlColumnDefinitionTableHintMatcher(IMatcher ColumnNamePropMatcher, IMatcher DataTypePropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> OptionsPropMatcher)
		{
			return new MatcherProcessor.TSqlColumnDefinitionTableHintMatcher(ColumnNamePropMatcher, DataTypePropMatcher, OptionsPropMatcher);
		}
		public virtual IMatcher CreateTSqlColumnJsonPathHintMatcher(IMatcher ColumnNamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher PathPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher JsonPropMatcher)
		{
			return new MatcherProcessor.TSqlColumnJsonPathHintMatcher(ColumnNamePropMatcher, ColumnTypePropMatcher, PathPropMatcher, AasPropMatcher, JsonPropMatcher);
		}
		public virtual IMatcher CreateTSqlColumnPointerMatcher(IMatcher ColumnNamePropMatcher, IMatcher PointerPropMatcher)
		{
			return new MatcherProcessor.TSqlColumnPointerMatcher(ColumnNamePropMatcher, PointerPropMatcher);
		}
		/// <summary>
		/// Six OptionMatcher arguments, forwarded positionally: transaction keyword, transaction
		/// name, WITH, Delayed_Durability, equals sign, then the on/off value.
		/// </summary>
		public virtual IMatcher CreateTSqlCommitTransactionMatcher(OptionMatcher TransactionPropMatcher, OptionMatcher TransactionNamePropMatcher, OptionMatcher WithPropMatcher, OptionMatcher Delayed_DurabilityPropMatcher, OptionMatcher EqualPropMatcher, OptionMatcher OnOffPropMatcher)
		{
			return new MatcherProcessor.TSqlCommitTransactionMatcher(TransactionPropMatcher, TransactionNamePropMatcher, WithPropMatcher, Delayed_DurabilityPropMatcher, EqualPropMatcher, OnOffPropMatcher);
		}
		/// <summary>
		/// The value list is a sequence typed by SqlName and comes before the single argument
		/// matcher.
		/// </summary>
		public virtual IMatcher CreateTSqlCompoundSetStatementMatcher(ISeqMatcher<SqlName> ValuesPropMatcher, IMatcher ArgumentPropMatcher)
		{
			return new MatcherProcessor.TSqlCompoundSetStatementMatcher(ValuesPropMatcher, ArgumentPropMatcher);
		}
		/// <summary>
		/// Statistics name, table name and column name list are plain IMatcher.
		/// WhereFileterPredicatePropMatcher and the update-statistics WITH part are OptionMatcher
		/// and come last.
		/// </summary>
		public virtual IMatcher CreateTSqlCreateStatisticsStatementMatcher(IMatcher StatisticsNamePropMatcher, IMatcher TableNamePropMatcher, IMatcher ColumnNameListPropMatcher, OptionMatcher WhereFileterPredicatePropMatcher, OptionMatcher UpdateStatisticsWithPropMatcher)
		{
			return new MatcherProcessor.TSqlCreateStatisticsStatementMatcher(StatisticsNamePropMatcher, TableNamePropMatcher, ColumnNameListPropMatcher, WhereFileterPredicatePropMatcher, UpdateStatisticsWithPropMatcher);
		}
		/// <summary>
		/// Only the cross-or-outer keyword is a plain IMatcher. The second table reference, right
		/// node and AS reference clause are all OptionMatcher, forwarded in that order.
		/// </summary>
		public virtual IMatcher CreateTSqlCrossOuterApplyClauseMatcher(IMatcher CrossOuterPropMatcher, OptionMatcher TableReference2PropMatcher, OptionMatcher RightNodePropMatcher, OptionMatcher AsReferenceClausePropMatcher)
		{
			return new MatcherProcessor.TSqlCrossOuterApplyClauseMatcher(CrossOuterPropMatcher, TableReference2PropMatcher, RightNodePropMatcher, AsReferenceClausePropMatcher);
		}
	}
}
