/*
 * Builds SQL AST nodes for keywords. Each public method takes an enum value that names the keyword
 * variant, plus optional comments, and returns a new node whose type is the method name prefixed
 * with Sql. Every method takes the same two steps. First it calls CreateEmitMetadata with
 * SqlLanguageServices.Instance and the comments, which fills the local emitMetadata through its
 * out parameter. Then it hands the reference that call returns, by ref, to the node's constructor.
 * The methods keep no state and do not call one another, so any order and any number of calls are
 * fine, and each call yields a distinct object.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{
	public partial class SqlEmit : Emit
	{
		/// <summary>
		/// ExcludeFromCodeCoverage keeps this factory out of coverage reports, as it does every
		/// factory below. The kind value is passed to the node unchanged, so any enum value,
		/// including one outside the declared members, reaches the constructor without a check
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlBernoulliSystemKeyword BernoulliSystemKeyword(BernoulliSystemKeyword kind, Comments comments = null)
		{
			// Declared without a value because CreateEmitMetadata's out parameter must assign it
			// before returning. That is what lets the next line use it with no initializer.
			EmitMetadata emitMetadata;
			// CreateEmitMetadata returns by reference, so the constructor gets a ref to the
			// metadata rather than a copy of emitMetadata and may read or write through it. A null
			// comments argument, which is the default, is forwarded as is, and what null means is
			// left to CreateEmitMetadata.
			return new SqlBernoulliSystemKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a CascadeRestrictKeyword value in a new SqlCascadeRestrictKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCascadeRestrictKeyword CascadeRestrictKeyword(CascadeRestrictKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlCascadeRestrictKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a CharCharacterKeyword value in a new SqlCharCharacterKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCharCharacterKeyword CharCharacterKeyword(CharCharacterKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlCharCharacterKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter enum is the plural ColumnKeywords, while the node type is the singular
		/// SqlColumnKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlColumnKeyword ColumnKeyword(ColumnKeywords kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlColumnKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a ComputationalOperationKeyword value in a new SqlComputationalOperationKeyword
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlComputationalOperationKeyword ComputationalOperationKeyword(ComputationalOperationKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlComputationalOperationKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a ConditionalUnconditionalKeyword value in a new
		/// SqlConditionalUnconditionalKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionalUnconditionalKeyword ConditionalUnconditionalKeyword(ConditionalUnconditionalKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlConditionalUnconditionalKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is ConditionHandler, without the Keyword suffix that the method and
		/// node names carry.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionHandlerKeyword ConditionHandlerKeyword(ConditionHandler kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlConditionHandlerKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Takes a ConditionHandlerValue, which is a separate enum from the ConditionHandler used
		/// by the factory above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlConditionHandlerValueKeyword ConditionHandlerValueKeyword(ConditionHandlerValue kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlConditionHandlerValueKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a ContinueRestartKeyword value in a new SqlContinueRestartKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlContinueRestartKeyword ContinueRestartKeyword(ContinueRestartKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlContinueRestartKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is CrossOuter, without a Keyword suffix, and the node is
		/// SqlCrossOuterKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCrossOuterKeyword CrossOuterKeyword(CrossOuter kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlCrossOuterKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter enum is spelled DatetimeKeyword with a lowercase t, while the method and
		/// node use DateTime.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlDateTimeKeyword DateTimeKeyword(DatetimeKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlDateTimeKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a DeclareOrExceptionKeyword value in a new SqlDeclareOrExceptionKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlDeclareOrExceptionKeyword DeclareOrExceptionKeyword(DeclareOrExceptionKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlDeclareOrExceptionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a DeferredImmediateKeyword value in a new SqlDeferredImmediateKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlDeferredImmediateKeyword DeferredImmediateKeyword(DeferredImmediateKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlDeferredImmediateKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is DeletePreserve, without a Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlDeletePreserveKeyword DeletePreserveKeyword(DeletePreserve kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlDeletePreserveKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a DepthBreadthKeyword value in a new SqlDepthBreadthKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlDepthBreadthKeyword DepthBreadthKeyword(DepthBreadthKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlDepthBreadthKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an EmptyErrorKeyword value in a new SqlEmptyErrorKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEmptyErrorKeyword EmptyErrorKeyword(EmptyErrorKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlEmptyErrorKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Takes the EnabledDisabled enum, a different type from the EnableDisable taken by the
		/// next factory. Each yields its own node type, so callers must pick the factory whose enum
		/// they hold.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEnabledDisabledKeyword EnabledDisabledKeyword(EnabledDisabled kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlEnabledDisabledKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The counterpart of the factory above: it takes EnableDisable and yields
		/// SqlEnableDisableKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEnableDisableKeyword EnableDisableKeyword(EnableDisable kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlEnableDisableKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is ErrorStateOptions, and the node is SqlErrorStateOptionsKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlErrorStateOptionsKeyword ErrorStateOptionsKeyword(ErrorStateOptions kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlErrorStateOptionsKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an ExecuteExecKeyword value in a new SqlExecuteExecKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlExecuteExecKeyword ExecuteExecKeyword(ExecuteExecKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlExecuteExecKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a FinalInstantiableKeyword value in a new SqlFinalInstantiableKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlFinalInstantiableKeyword FinalInstantiableKeyword(FinalInstantiableKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlFinalInstantiableKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a FirstNextKeyword value in a new SqlFirstNextKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlFirstNextKeyword FirstNextKeyword(FirstNextKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlFirstNextKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The only factory here whose parameter is named action rather than kind. Its node type,
		/// SqlFlowInterruptionAction, has no Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlFlowInterruptionAction FlowInterruptionAction(FlowInterruptionAction action, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlFlowInterruptionAction(action, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a FromOrInKeyword value in a new SqlFromOrInKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlFromOrInKeyword FromOrInKeyword(FromOrInKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlFromOrInKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Takes FromToKeyword, a separate enum from the FromOrInKeyword used just above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlFromToKeyword FromToKeyword(FromToKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlFromToKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Takes IncludeExclude, which is distinct from the IncludingExcluding used by the next
		/// factory, and yields SqlIncludeExcludeKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlIncludeExcludeKeyword IncludeExcludeKeyword(IncludeExclude kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlIncludeExcludeKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is IncludingExcluding, while the method and node names read
		/// IncludingOrExcluding.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlIncludingOrExcludingKeyword IncludingOrExcludingKeyword(IncludingExcluding kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlIncludingOrExcludingKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is InstanceStaticConstructor, without a Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlInstanceStaticConstructorKeyword InstanceStaticConstructorKeyword(InstanceStaticConstructor kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlInstanceStaticConstructorKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a KeepOmitKeyword value in a new SqlKeepOmitKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlKeepOmitKeyword KeepOmitKeyword(KeepOmitKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlKeepOmitKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The general factory: it takes the Keyword enum and yields a SqlKeyword node, for
		/// keywords that no paired enum in this file covers.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlKeyword Keyword(Keyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is LanguageName, and the node is SqlLanguageNameKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLanguageNameKeyword LanguageNameKeyword(LanguageName kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlLanguageNameKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a LocalGlobalKeyword value in a new SqlLocalGlobalKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLocalGlobalKeyword LocalGlobalKeyword(LocalGlobalKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlLocalGlobalKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is LongAlias, without a Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlLongAliasKeyword LongAliasKeyword(LongAlias kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlLongAliasKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a MinMaxValueKeyword value in a new SqlMinMaxValueKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlMinMaxValueKeyword MinMaxValueKeyword(MinMaxValueKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlMinMaxValueKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is ModifiesOrReads, and the node is SqlModifiesOrReadsKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlModifiesOrReadsKeyword ModifiesOrReadsKeyword(ModifiesOrReads kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlModifiesOrReadsKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a NewOldKeyword value in a new SqlNewOldKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNewOldKeyword NewOldKeyword(NewOldKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlNewOldKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is NoOrContains, without a Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlNoOrContainsKeyword NoOrContainsKeyword(NoOrContains kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlNoOrContainsKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an ObjectNameKeyword value in a new SqlObjectNameKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlObjectNameKeyword ObjectNameKeyword(ObjectNameKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlObjectNameKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an OctetsCharactersKeyword value in a new SqlOctetsCharactersKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlOctetsCharactersKeyword OctetsCharactersKeyword(OctetsCharactersKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlOctetsCharactersKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an OnlyOuterKeyword value in a new SqlOnlyOuterKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlOnlyOuterKeyword OnlyOuterKeyword(OnlyOuterKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlOnlyOuterKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an OnOffKeyword value in a new SqlOnOffKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlOnOffKeyword OnOffKeyword(OnOffKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlOnOffKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is OuterJoinType, while the node adds Keyword:
		/// SqlOuterJoinTypeKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlOuterJoinTypeKeyword OuterJoinTypeKeyword(OuterJoinType kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlOuterJoinTypeKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The method shares its name with its parameter type, ParameterStyle, and the node is
		/// SqlParameterStyle, with no Keyword suffix.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlParameterStyle ParameterStyle(ParameterStyle kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlParameterStyle(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter enum is the plural PivotUnpivotKeywords, while the node is the singular
		/// SqlPivotUnpivotKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlPivotUnpivotKeyword PivotUnpivotKeyword(PivotUnpivotKeywords kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlPivotUnpivotKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a RefValueKeyword value in a new SqlRefValueKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRefValueKeyword RefValueKeyword(RefValueKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRefValueKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a RelyNorelyKeyword value in a new SqlRelyNorelyKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRelyNorelyKeyword RelyNorelyKeyword(RelyNorelyKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRelyNorelyKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a ReturnBehaviorKeyword value in a new SqlReturnBehaviorKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlReturnBehaviorKeyword ReturnBehaviorKeyword(ReturnBehaviorKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlReturnBehaviorKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The only parameter type in this file that already carries the Sql prefix. It is spelled
		/// SqlRollupCube with a lowercase u, while the node is SqlRollUpCubeKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRollUpCubeKeyword RollUpCubeKeyword(SqlRollupCube kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRollUpCubeKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is RoutineKeywordEnum, and the node is SqlRoutineKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRoutineKeyword RoutineKeyword(RoutineKeywordEnum kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRoutineKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a RowRowsKeyword value in a new SqlRowRowsKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRowRowsKeyword RowRowsKeyword(RowRowsKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRowRowsKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Takes RowStatementKeyword, a separate enum from the RowRowsKeyword used just above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRowStatementKeyword RowStatementKeyword(RowStatementKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlRowStatementKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a StartEndKeyword value in a new SqlStartEndKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlStartEndKeyword StartEndKeyword(StartEndKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlStartEndKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a SystemBusinessTimeKeyword value in a new SqlSystemBusinessTimeKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlSystemBusinessTimeKeyword SystemBusinessTimeKeyword(SystemBusinessTimeKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlSystemBusinessTimeKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a TargetSourceKeyword value in a new SqlTargetSourceKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTargetSourceKeyword TargetSourceKeyword(TargetSourceKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlTargetSourceKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a TempOrTemporaryKeyword value in a new SqlTempOrTemporaryKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTempOrTemporaryKeyword TempOrTemporaryKeyword(TempOrTemporaryKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlTempOrTemporaryKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is TrueFalse, without a Keyword suffix, and the node is
		/// SqlTrueFalseKeyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTrueFalseKeyword TrueFalseKeyword(TrueFalse kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlTrueFalseKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a TypeOrDomainKeyword value in a new SqlTypeOrDomainKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTypeOrDomainKeyword TypeOrDomainKeyword(TypeOrDomainKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlTypeOrDomainKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps an UpdateDeleteKeyword value in a new SqlUpdateDeleteKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUpdateDeleteKeyword UpdateDeleteKeyword(UpdateDeleteKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlUpdateDeleteKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// Wraps a UserSystemKeyword value in a new SqlUserSystemKeyword node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlUserSystemKeyword UserSystemKeyword(UserSystemKeyword kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlUserSystemKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
		/// <summary>
		/// The parameter type is WorkTransaction, without a Keyword suffix. Like every factory
		/// here, it builds fresh metadata from SqlLanguageServices.Instance for each call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlWorkTransactionKeyword WorkTransactionKeyword(WorkTransaction kind, Comments comments = null)
		{
			EmitMetadata emitMetadata;
			return new SqlWorkTransactionKeyword(kind, ref CreateEmitMetadata(SqlLanguageServices.Instance, comments, out emitMetadata));
		}
	}
}
