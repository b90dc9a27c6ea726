/*
 * Turns a parsed T-SQL pattern tree into a tree of matchers, one method per node kind, covering
 * insertion targets, names, legacy comparison operators, RESTORE, key and master-key handling,
 * RAISERROR, REVOKE classes, END CONVERSATION and RECEIVE. Each method casts the incoming compound
 * to its concrete node type, recursively prepares a matcher for every child part, and passes those
 * to the matching Factory method. Single children go through PrepareTypeMatcher (sub-nodes) or
 * PrepareAtomValueMatcher (leaf tokens); optional parts go through PrepareOptionTypeMatcher;
 * choices go through PrepareChoiceTypeMatcher; repeated parts go through the sequence helpers. The
 * same context is handed to every child call, and arguments are evaluated left to right, so
 * children are prepared in the order the factory receives them.
 */
using Zenletia.Common.AST;


using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		/// <summary>
		/// The cast throws InvalidCastException if a node of another type arrives, so callers must
		/// dispatch by node type; the name expression is the only child and is prepared as a full
		/// sub-node, not as an atom.
		/// </summary>
		public virtual IMatcher PrepareInsertionTargetVariableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlInsertionTargetVariable)xP;
			return Factory.CreateTSqlInsertionTargetVariableMatcher(PrepareTypeMatcher(mP.AtNameExpr, ctxt));
		}
		/// <summary>
		/// Builds a matcher for an @-name from a required leaf name plus two optional tails, a dot
		/// token and a right-hand name.
		/// </summary>
		public virtual IMatcher PrepareAtNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlAtName)xP;
			// Absent optional parts still produce an option matcher, holding null instead of an
			// inner matcher. For example, a name with a dot but no right part yields (Name atom,
			// option(false, dot atom), option(true, null)); the true or false flag follows whether
			// the inner part is a sub-node or a leaf token.
			return Factory.CreateTSqlAtNameMatcher(PrepareAtomValueMatcher(mP.Name, ctxt), PrepareOptionTypeMatcher(false, mP.Dot.HasValue ? PrepareAtomValueMatcher(mP.Dot.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.RightName.HasValue ? PrepareTypeMatcher(mP.RightName.Value, ctxt) : null));
		}
		/// <summary>
		/// Only the leaf name is carried over; the dot itself is not passed to the factory.
		/// </summary>
		public virtual IMatcher PrepareDotSimpleNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlDotSimpleName)xP;
			return Factory.CreateTSqlDotSimpleNameMatcher(PrepareAtomValueMatcher(mP.Name, ctxt));
		}
		/// <summary>
		/// Same shape as the dotted simple name: a single leaf-token child.
		/// </summary>
		public virtual IMatcher PrepareSysNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlSysName)xP;
			return Factory.CreateTSqlSysNameMatcher(PrepareAtomValueMatcher(mP.Name, ctxt));
		}
		/// <summary>
		/// Legacy not-greater operator: both operands are sub-nodes, and Left is prepared before
		/// Right because arguments run left to right with the shared context.
		/// </summary>
		public virtual IMatcher PrepareLegacyNotGtMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlLegacyNotGt)xP;
			return Factory.CreateTSqlLegacyNotGtMatcher(PrepareTypeMatcher(mP.Left, ctxt), PrepareTypeMatcher(mP.Right, ctxt));
		}
		/// <summary>
		/// Mirrors the not-greater case with the operands kept in the same left-then-right order.
		/// </summary>
		public virtual IMatcher PrepareLegacyNotLtMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlLegacyNotLt)xP;
			return Factory.CreateTSqlLegacyNotLtMatcher(PrepareTypeMatcher(mP.Left, ctxt), PrepareTypeMatcher(mP.Right, ctxt));
		}
		/// <summary>
		/// Identical in structure to the legacy form; only the node type and factory method differ.
		/// </summary>
		public virtual IMatcher PrepareNotGreaterThanMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlNotGreaterThan)xP;
			return Factory.CreateTSqlNotGreaterThanMatcher(PrepareTypeMatcher(mP.Left, ctxt), PrepareTypeMatcher(mP.Right, ctxt));
		}
		public virtual IMatcher PrepareNotLessThanMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlNotLessThan)xP;
			return Factory.CreateTSqlNotLessThanMatcher(PrepareTypeMatcher(mP.Left, ctxt), PrepareTypeMatcher(mP.Right, ctxt));
		}
		/// <summary>
		/// The two sides of the resolution are prepared as independent sub-nodes in left-then-right
		/// order.
		/// </summary>
		public virtual IMatcher PrepareScopeResolutionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlScopeResolution)xP;
			return Factory.CreateTSqlScopeResolutionMatcher(PrepareTypeMatcher(mP.Left, ctxt), PrepareTypeMatcher(mP.Right, ctxt));
		}
		/// <summary>
		/// The file or filegroup keyword is a leaf token while the value is a full expression
		/// sub-node.
		/// </summary>
		public virtual IMatcher PrepareFileFilegroupOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlFileFilegroupOption)xP;
			return Factory.CreateTSqlFileFilegroupOptionMatcher(PrepareAtomValueMatcher(mP.FileFilegroup, ctxt), PrepareTypeMatcher(mP.Expression, ctxt));
		}
		/// <summary>
		/// Builds a matcher for a two-way choice between a leaf token and a sub-node.
		/// </summary>
		public virtual IMatcher PrepareFileOrFilegroupsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlFileOrFilegroups)xP;
			// The kind is passed as its integer value so the choice matcher knows which branch was
			// taken. Only Value1 is tested: for Value1 the atom is prepared, and every other kind
			// falls through to Value2 as a sub-node.
			return Factory.CreateTSqlFileOrFilegroupsMatcher(PrepareChoiceTypeMatcher((int)mP.FileOrFileGroup.Kind, mP.FileOrFileGroup.Kind == ChoiceKind.Value1 ? PrepareAtomValueMatcher(mP.FileOrFileGroup.Value1, ctxt) : PrepareTypeMatcher(mP.FileOrFileGroup.Value2, ctxt)));
		}
		/// <summary>
		/// Keyword and value are required; the trailing recovery option may be absent and is then
		/// wrapped as option(true, null).
		/// </summary>
		public virtual IMatcher PrepareFilePasswordRestoreOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlFilePasswordRestoreOption)xP;
			return Factory.CreateTSqlFilePasswordRestoreOptionMatcher(PrepareAtomValueMatcher(mP.FileOrPasswordKeyword, ctxt), PrepareTypeMatcher(mP.Value, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareFilestreamWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlFilestreamWithOption)xP;
			return Factory.CreateTSqlFilestreamWithOptionMatcher(PrepareTypeMatcher(mP.DirectoryName, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Source for a restore: two optional leaf tokens, a device keyword and an equals sign,
		/// precede the required expression. With neither present the result is (option(false,
		/// null), option(false, null), expression matcher).
		/// </summary>
		public virtual IMatcher PrepareFromBackupDeviceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlFromBackupDevice)xP;
			return Factory.CreateTSqlFromBackupDeviceMatcher(PrepareOptionTypeMatcher(false, mP.BackupDeviceOption.HasValue ? PrepareAtomValueMatcher(mP.BackupDeviceOption.Value, ctxt) : null), PrepareOptionTypeMatcher(false, mP.Equal.HasValue ? PrepareAtomValueMatcher(mP.Equal.Value, ctxt) : null), PrepareTypeMatcher(mP.Expr, ctxt));
		}
		public virtual IMatcher PrepareMoveToMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlMoveTo)xP;
			return Factory.CreateTSqlMoveToMatcher(PrepareTypeMatcher(mP.Source, ctxt), PrepareTypeMatcher(mP.Target, ctxt));
		}
		/// <summary>
		/// The move pairs are a compound sequence, so each element is itself a sub-node prepared by
		/// the sequence helper rather than here; a trailing recovery option is optional.
		/// </summary>
		public virtual IMatcher PrepareMoveToSequenceMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlMoveToSequence)xP;
			return Factory.CreateTSqlMoveToSequenceMatcher(PrepareCompoundSequenceTypeMatcher(mP.MoveTo, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Point-in-time option with three optional parts after the required point: the AFTER token
		/// is a leaf, while the date-time expression and recovery option are sub-nodes.
		/// </summary>
		public virtual IMatcher PreparePointInTimeWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlPointInTimeWithOption)xP;
			return Factory.CreateTSqlPointInTimeWithOptionMatcher(PrepareTypeMatcher(mP.PointInTime, ctxt), PrepareOptionTypeMatcher(false, mP.After.HasValue ? PrepareAtomValueMatcher(mP.After.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.DateTimeExpression.HasValue ? PrepareTypeMatcher(mP.DateTimeExpression.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareRecoveryOptionKeywordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRecoveryOptionKeyword)xP;
			return Factory.CreateTSqlRecoveryOptionKeywordMatcher(PrepareAtomValueMatcher(mP.RecoveryKeyword, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Both halves of a restore body are optional, so a body with neither yields two option
		/// matchers holding null.
		/// </summary>
		public virtual IMatcher PrepareRestoreBodyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreBody)xP;
			return Factory.CreateTSqlRestoreBodyMatcher(PrepareOptionTypeMatcher(true, mP.FromBackupDevice.HasValue ? PrepareTypeMatcher(mP.FromBackupDevice.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.WithRestoreOption.HasValue ? PrepareTypeMatcher(mP.WithRestoreOption.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareRestoreDatabaseBaseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreDatabaseBase)xP;
			return Factory.CreateTSqlRestoreDatabaseBaseMatcher(PrepareTypeMatcher(mP.DatabaseName, ctxt), PrepareOptionTypeMatcher(true, mP.RestoreDatabaseBody.HasValue ? PrepareTypeMatcher(mP.RestoreDatabaseBody.Value, ctxt) : null));
		}
		/// <summary>
		/// Page restore: database name required, pages optional, the file or filegroup list a
		/// compound sequence, and the body optional, passed in that order.
		/// </summary>
		public virtual IMatcher PrepareRestoreDatabasePagesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreDatabasePages)xP;
			return Factory.CreateTSqlRestoreDatabasePagesMatcher(PrepareTypeMatcher(mP.DatabaseName, ctxt), PrepareOptionTypeMatcher(true, mP.Pages.HasValue ? PrepareTypeMatcher(mP.Pages.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(mP.FileOrFilegroups, ctxt), PrepareOptionTypeMatcher(true, mP.RestoreDatabaseBody.HasValue ? PrepareTypeMatcher(mP.RestoreDatabaseBody.Value, ctxt) : null));
		}
		/// <summary>
		/// The only child is the optional recovery option, so a bare option node matches with
		/// option(true, null).
		/// </summary>
		public virtual IMatcher PrepareRestoreOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreOption)xP;
			return Factory.CreateTSqlRestoreOptionMatcher(PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareRestoreOptionKeywordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreOptionKeyword)xP;
			return Factory.CreateTSqlRestoreOptionKeywordMatcher(PrepareAtomValueMatcher(mP.OptionKeyword, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Unlike the plain keyword form, the keyword-equals part is a sub-node rather than a leaf
		/// token.
		/// </summary>
		public virtual IMatcher PrepareRestoreOptionKeywordEqualsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreOptionKeywordEquals)xP;
			return Factory.CreateTSqlRestoreOptionKeywordEqualsMatcher(PrepareTypeMatcher(mP.KeywordEquals, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// STATS option: the equals sign is a leaf token and the percentage a sub-node, both
		/// optional, followed by the optional recovery option.
		/// </summary>
		public virtual IMatcher PrepareRestoreOptionStatsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreOptionStats)xP;
			return Factory.CreateTSqlRestoreOptionStatsMatcher(PrepareOptionTypeMatcher(false, mP.Equal.HasValue ? PrepareAtomValueMatcher(mP.Equal.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.Percentage.HasValue ? PrepareTypeMatcher(mP.Percentage.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Delegates everything to the nested restore body, whose own optional parts are handled by
		/// its own method.
		/// </summary>
		public virtual IMatcher PrepareRestoreVerifyOnlyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRestoreVerifyOnly)xP;
			return Factory.CreateTSqlRestoreVerifyOnlyMatcher(PrepareTypeMatcher(mP.RestoreBody, ctxt));
		}
		/// <summary>
		/// The factory receives the optional recovery option before the service broker keyword, so
		/// its parameter order must stay in step with this call.
		/// </summary>
		public virtual IMatcher PrepareServiceBrokerWithOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlServiceBrokerWithOption)xP;
			return Factory.CreateTSqlServiceBrokerWithOptionMatcher(PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null), PrepareAtomValueMatcher(mP.ServiceBrokerKeyword, ctxt));
		}
		public virtual IMatcher PrepareStandByClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlStandByClause)xP;
			return Factory.CreateTSqlStandByClauseMatcher(PrepareTypeMatcher(mP.Value, ctxt), PrepareOptionTypeMatcher(true, mP.RecoveryOption.HasValue ? PrepareTypeMatcher(mP.RecoveryOption.Value, ctxt) : null));
		}
		/// <summary>
		/// The restore options form a compound sequence; each element is dispatched to its own
		/// prepare method through the sequence helper.
		/// </summary>
		public virtual IMatcher PrepareWithRestoreOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlWithRestoreOption)xP;
			return Factory.CreateTSqlWithRestoreOptionMatcher(PrepareCompoundSequenceTypeMatcher(mP.RestoreOption, ctxt));
		}
		/// <summary>
		/// Node kinds with no child parts produce a factory matcher built with no arguments.
		/// </summary>
		public virtual IMatcher PrepareDefaultCacheMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlDefaultCache)xP;
			return Factory.CreateTSqlDefaultCacheMatcher();
		}
		public virtual IMatcher PrepareElseIfStartDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlElseIfStartDefinition)xP;
			return Factory.CreateTSqlElseIfStartDefinitionMatcher();
		}
		public virtual IMatcher PrepareAllSymmetricKeysMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlAllSymmetricKeys)xP;
			return Factory.CreateTSqlAllSymmetricKeysMatcher();
		}
		/// <summary>
		/// Certificate name is required; the password clause is optional and prepared as a sub-node
		/// when present.
		/// </summary>
		public virtual IMatcher PrepareCertificateDecryptionMechanismMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlCertificateDecryptionMechanism)xP;
			return Factory.CreateTSqlCertificateDecryptionMechanismMatcher(PrepareTypeMatcher(mP.CertificateName, ctxt), PrepareOptionTypeMatcher(true, mP.WithPasswordSet.HasValue ? PrepareTypeMatcher(mP.WithPasswordSet.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareCloseMasterKeyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlCloseMasterKey)xP;
			return Factory.CreateTSqlCloseMasterKeyMatcher();
		}
		public virtual IMatcher PrepareCloseSymmetricKeyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlCloseSymmetricKey)xP;
			return Factory.CreateTSqlCloseSymmetricKeyMatcher(PrepareTypeMatcher(mP.CloseSymmetricOption, ctxt));
		}
		public virtual IMatcher PrepareOpenMasterKeyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlOpenMasterKey)xP;
			return Factory.CreateTSqlOpenMasterKeyMatcher(PrepareTypeMatcher(mP.PasswordValue, ctxt));
		}
		public virtual IMatcher PrepareOpenSymmetricKeyMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlOpenSymmetricKey)xP;
			return Factory.CreateTSqlOpenSymmetricKeyMatcher(PrepareTypeMatcher(mP.KeyName, ctxt), PrepareTypeMatcher(mP.DecryptionMechanism, ctxt));
		}
		/// <summary>
		/// Same single-child shape as the password-based master key opening: only the password
		/// value is prepared.
		/// </summary>
		public virtual IMatcher PreparePasswordDecryptionMechanismMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlPasswordDecryptionMechanism)xP;
			return Factory.CreateTSqlPasswordDecryptionMechanismMatcher(PrepareTypeMatcher(mP.PasswordValue, ctxt));
		}
		/// <summary>
		/// The asymmetric-or-symmetric keyword is a leaf token, the key name a sub-node, and the
		/// password clause optional.
		/// </summary>
		public virtual IMatcher PrepareSymmetricKeyDecryptionMechanismMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlSymmetricKeyDecryptionMechanism)xP;
			return Factory.CreateTSqlSymmetricKeyDecryptionMechanismMatcher(PrepareAtomValueMatcher(mP.AsymmetricSymmetricKeyword, ctxt), PrepareTypeMatcher(mP.AsymKeyName, ctxt), PrepareOptionTypeMatcher(true, mP.WithPasswordSet.HasValue ? PrepareTypeMatcher(mP.WithPasswordSet.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareWithPasswordMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlWithPassword)xP;
			return Factory.CreateTSqlWithPasswordMatcher(PrepareTypeMatcher(mP.PasswordValue, ctxt));
		}
		/// <summary>
		/// Arguments are one required sub-node; the WITH options clause is optional.
		/// </summary>
		public virtual IMatcher PrepareRaiserrorStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRaiserrorStatement)xP;
			return Factory.CreateTSqlRaiserrorStatementMatcher(PrepareTypeMatcher(mP.Arguments, ctxt), PrepareOptionTypeMatcher(true, mP.WithRaiserrorOption.HasValue ? PrepareTypeMatcher(mP.WithRaiserrorOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Uses the plain sequence helper, not the compound one used for move pairs and restore
		/// options.
		/// </summary>
		public virtual IMatcher PrepareWithRaiserrorOptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlWithRaiserrorOption)xP;
			return Factory.CreateTSqlWithRaiserrorOptionMatcher(PrepareSequenceTypeMatcher(mP.RaiseErrorOptions, ctxt));
		}
		/// <summary>
		/// Both the class token and the scope-resolution token are optional leaves, while the
		/// securable is a required sub-node.
		/// </summary>
		public virtual IMatcher PrepareRevokeClassTypeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlRevokeClassType)xP;
			return Factory.CreateTSqlRevokeClassTypeMatcher(PrepareOptionTypeMatcher(false, mP.Class.HasValue ? PrepareAtomValueMatcher(mP.Class.Value, ctxt) : null), PrepareOptionTypeMatcher(false, mP.ScopeResolution.HasValue ? PrepareAtomValueMatcher(mP.ScopeResolution.Value, ctxt) : null), PrepareTypeMatcher(mP.Securable, ctxt));
		}
		/// <summary>
		/// Conversation handle is required; the WITH clause and the cleanup clause are independent
		/// options, either of which can be absent.
		/// </summary>
		public virtual IMatcher PrepareEndConversationStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlEndConversationStatement)xP;
			return Factory.CreateTSqlEndConversationStatementMatcher(PrepareTypeMatcher(mP.ConversationHandle, ctxt), PrepareOptionTypeMatcher(true, mP.EndConversationWith.HasValue ? PrepareTypeMatcher(mP.EndConversationWith.Value, ctxt) : null), PrepareOptionTypeMatcher(true, mP.WithCleanup.HasValue ? PrepareTypeMatcher(mP.WithCleanup.Value, ctxt) : null));
		}
		/// <summary>
		/// Keyword and value are required sub-nodes; the description is optional.
		/// </summary>
		public virtual IMatcher PrepareEndConversationWithMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlEndConversationWith)xP;
			return Factory.CreateTSqlEndConversationWithMatcher(PrepareTypeMatcher(mP.Keyword, ctxt), PrepareTypeMatcher(mP.Value, ctxt), PrepareOptionTypeMatcher(true, mP.Description.HasValue ? PrepareTypeMatcher(mP.Description.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareErrorDescriptionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlErrorDescription)xP;
			return Factory.CreateTSqlErrorDescriptionMatcher(PrepareTypeMatcher(mP.Description, ctxt), PrepareTypeMatcher(mP.Value, ctxt));
		}
		/// <summary>
		/// The only child is the wrapped receive statement, prepared as one sub-node.
		/// </summary>
		public virtual IMatcher PrepareReceiveStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var mP = (TSqlReceiveStatement)xP;
			return Factory.CreateTSqlReceiveStatementMatcher(PrepareTypeMatcher(mP.ReceiveStatement, ctxt));
		}
	}
}
