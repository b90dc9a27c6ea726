/*
 * Builds matcher objects for syntax-tree node kinds, one factory method per kind, as one part of
 * the partial ASTMatcherFactory class. Every method here passes its arguments unchanged, in
 * declaration order, to the constructor of the same-named type nested in MatcherProcessor and
 * returns the result as IMatcher. The methods keep no state of their own and share none: each call
 * allocates a fresh matcher, so two calls never return the same instance. Every method is virtual,
 * so a derived factory can swap in another matcher for one node kind while keeping the rest.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG;

public partial class ASTMatcherFactory
{
	/// <summary>
	/// Each argument is stored positionally, so the order dot, double-dot, name must stay aligned
	/// with the MatcherProcessor constructor. The two dot arguments are typed OptionMatcher, while
	/// the name argument accepts any IMatcher. No argument is checked here, so a null reaches the
	/// constructor as it is.
	/// </summary>
	public virtual IMatcher CreateTdJsonObjectMemberAccessMatcher(OptionMatcher DotPropMatcher, OptionMatcher DoubleDotPropMatcher, IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdJsonObjectMemberAccessMatcher(DotPropMatcher, DoubleDotPropMatcher, NamePropMatcher);
	}
	/// <summary>
	/// Same shape as the member-access factory above, minus the name argument: only the dot and
	/// double-dot OptionMatcher values are forwarded.
	/// </summary>
	public virtual IMatcher CreateTdJsonWildcardAccessMatcher(OptionMatcher DotPropMatcher, OptionMatcher DoubleDotPropMatcher)
	{
		return new MatcherProcessor.TdJsonWildcardAccessMatcher(DotPropMatcher, DoubleDotPropMatcher);
	}
	/// <summary>
	/// The sign slot is an OptionMatcher, while the literal and exponent slots take plain IMatcher
	/// values. They are passed on as sign, literal, exponent.
	/// </summary>
	public virtual IMatcher CreateTdApproximateNumericLiteralMatcher(OptionMatcher SignPropMatcher, IMatcher LiteralPropMatcher, IMatcher ExponentPropMatcher)
	{
		return new MatcherProcessor.TdApproximateNumericLiteralMatcher(SignPropMatcher, LiteralPropMatcher, ExponentPropMatcher);
	}
	public virtual IMatcher CreateTdCharsetSuffixedCharacterLiteralMatcher(OptionMatcher CharacterSetPropMatcher, IMatcher LiteralPropMatcher)
	{
		return new MatcherProcessor.TdCharsetSuffixedCharacterLiteralMatcher(CharacterSetPropMatcher, LiteralPropMatcher);
	}
	public virtual IMatcher CreateTdCurrentTimestampLiteralMatcher(IMatcher LiteralPropMatcher)
	{
		return new MatcherProcessor.TdCurrentTimestampLiteralMatcher(LiteralPropMatcher);
	}
	public virtual IMatcher CreateTdHexadecimalByteLiteralMatcher(IMatcher LiteralPropMatcher, IMatcher LiteralTypePropMatcher)
	{
		return new MatcherProcessor.TdHexadecimalByteLiteralMatcher(LiteralPropMatcher, LiteralTypePropMatcher);
	}
	public virtual IMatcher CreateTdHexadecimalCharacterLiteralMatcher(OptionMatcher CharacterSetPropMatcher, IMatcher LiteralPropMatcher, IMatcher LiteralTypePropMatcher)
	{
		return new MatcherProcessor.TdHexadecimalCharacterLiteralMatcher(CharacterSetPropMatcher, LiteralPropMatcher, LiteralTypePropMatcher);
	}
	public virtual IMatcher CreateTdHexadecimalIntegerLiteralMatcher(IMatcher LiteralPropMatcher, IMatcher LiteralTypePropMatcher)
	{
		return new MatcherProcessor.TdHexadecimalIntegerLiteralMatcher(LiteralPropMatcher, LiteralTypePropMatcher);
	}
	/// <summary>
	/// Of the four matchers, only TablesPropMatcher is a sequence matcher, fixed at compile time to
	/// SqlName elements. Concurrent and in-session are OptionMatcher values, and the query band
	/// value is a plain IMatcher. The order concurrent, tables, query band, in-session is kept when
	/// forwarding.
	/// </summary>
	public virtual IMatcher CreateTdBeginIsolatedLoadingMatcher(OptionMatcher ConcurrentPropMatcher, ISeqMatcher<SqlName> TablesPropMatcher, IMatcher QueryBandValuePropMatcher, OptionMatcher InSessionPropMatcher)
	{
		return new MatcherProcessor.TdBeginIsolatedLoadingMatcher(ConcurrentPropMatcher, TablesPropMatcher, QueryBandValuePropMatcher, InSessionPropMatcher);
	}
	public virtual IMatcher CreateTdCheckpointIsolatedLoadingMatcher(OptionMatcher ConcurrentPropMatcher, IMatcher QueryBandValuePropMatcher)
	{
		return new MatcherProcessor.TdCheckpointIsolatedLoadingMatcher(ConcurrentPropMatcher, QueryBandValuePropMatcher);
	}
	public virtual IMatcher CreateTdEndIsolatedLoadingMatcher(OptionMatcher ConcurrentPropMatcher, IMatcher QueryBandValuePropMatcher, OptionMatcher OverrideSessionPropMatcher)
	{
		return new MatcherProcessor.TdEndIsolatedLoadingMatcher(ConcurrentPropMatcher, QueryBandValuePropMatcher, OverrideSessionPropMatcher);
	}
	public virtual IMatcher CreateTdIsolatedLoadingInSessionMatcher(OptionMatcher InPropMatcher, IMatcher SingleOrMultiplePropMatcher)
	{
		return new MatcherProcessor.TdIsolatedLoadingInSessionMatcher(InPropMatcher, SingleOrMultiplePropMatcher);
	}
	/// <summary>
	/// Takes no property matchers and simply returns a new argument-less MatcherProcessor matcher.
	/// Overriding it is the only way to change what gets built for this kind.
	/// </summary>
	public virtual IMatcher CreateTdOverrideSessionMatcher()
	{
		return new MatcherProcessor.TdOverrideSessionMatcher();
	}
	/// <summary>
	/// Wraps one body matcher. The name is spelled as it stands in MatcherProcessor, and renaming
	/// either side alone would stop this from compiling.
	/// </summary>
	public virtual IMatcher CreateTdDeclareStamentBodyMatcher(IMatcher BodyPropMatcher)
	{
		return new MatcherProcessor.TdDeclareStamentBodyMatcher(BodyPropMatcher);
	}
	/// <summary>
	/// The condition name is a required IMatcher, and both "for" slots are OptionMatcher values
	/// passed in the order name, for, for-value.
	/// </summary>
	public virtual IMatcher CreateTdLocalConditionDeclarationMatcher(IMatcher ConditionNamePropMatcher, OptionMatcher ForPropMatcher, OptionMatcher ForValuePropMatcher)
	{
		return new MatcherProcessor.TdLocalConditionDeclarationMatcher(ConditionNamePropMatcher, ForPropMatcher, ForValuePropMatcher);
	}
	/// <summary>
	/// This is the widest literal-declaration factory here. The variable-names matcher is a plain
	/// IMatcher, and the data type, character set, case and assignment slots are all OptionMatcher.
	/// The five are forwarded strictly by position.
	/// </summary>
	public virtual IMatcher CreateTdLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CharacterSetAttributePropMatcher, OptionMatcher CaseAttributePropMatcher, OptionMatcher AssignExpressionPropMatcher)
	{
		return new MatcherProcessor.TdLocalVariableDeclareMatcher(VariablesNamesPropMatcher, DataTypePropMatcher, CharacterSetAttributePropMatcher, CaseAttributePropMatcher, AssignExpressionPropMatcher);
	}
	public virtual IMatcher CreateTdLoggingLimitSqlTextMatcher(OptionMatcher AndPropMatcher, OptionMatcher AssignNumberPropMatcher)
	{
		return new MatcherProcessor.TdLoggingLimitSqlTextMatcher(AndPropMatcher, AssignNumberPropMatcher);
	}
	/// <summary>
	/// The three numbered matchers are plain IMatcher values placed between the "and" option and
	/// the units option. Swapping Number1 to Number3 at a call site compiles silently, because they
	/// share one type.
	/// </summary>
	public virtual IMatcher CreateTdLoggingLimitSummaryMatcher(OptionMatcher AndPropMatcher, IMatcher Number1PropMatcher, IMatcher Number2PropMatcher, IMatcher Number3PropMatcher, OptionMatcher UnitsPropMatcher)
	{
		return new MatcherProcessor.TdLoggingLimitSummaryMatcher(AndPropMatcher, Number1PropMatcher, Number2PropMatcher, Number3PropMatcher, UnitsPropMatcher);
	}
	public virtual IMatcher CreateTdLoggingLimitThresholdMatcher(OptionMatcher AndPropMatcher, OptionMatcher AssignNumberPropMatcher, OptionMatcher UnitsPropMatcher)
	{
		return new MatcherProcessor.TdLoggingLimitThresholdMatcher(AndPropMatcher, AssignNumberPropMatcher, UnitsPropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessAuthorizationMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessAuthorizationMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessDatabaseMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessDatabaseMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessFunctionMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessFunctionMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessFunctionMappingMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessFunctionMappingMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessMacroMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessMacroMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessProcedureMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessProcedureMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessTableMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessTableMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessTypeMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessTypeMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessUserMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessUserMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdLogAccessViewMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdLogAccessViewMatcher(NamePropMatcher);
	}
	/// <summary>
	/// The four logging-frequency factories up to the first-and-last and last variants all take no
	/// arguments. Each returns a new, distinct MatcherProcessor instance per call.
	/// </summary>
	public virtual IMatcher CreateTdLoggingFrecuencyEachMatcher()
	{
		return new MatcherProcessor.TdLoggingFrecuencyEachMatcher();
	}
	public virtual IMatcher CreateTdLoggingFrecuencyFirstMatcher()
	{
		return new MatcherProcessor.TdLoggingFrecuencyFirstMatcher();
	}
	public virtual IMatcher CreateTdLoggingFrecuencyFirstAndLastMatcher()
	{
		return new MatcherProcessor.TdLoggingFrecuencyFirstAndLastMatcher();
	}
	public virtual IMatcher CreateTdLoggingFrecuencyLastMatcher()
	{
		return new MatcherProcessor.TdLoggingFrecuencyLastMatcher();
	}
	public virtual IMatcher CreateTdLoggingDetailedStatsUsageOptionMatcher(OptionMatcher DetailedPropMatcher)
	{
		return new MatcherProcessor.TdLoggingDetailedStatsUsageOptionMatcher(DetailedPropMatcher);
	}
	public virtual IMatcher CreateTdLoggingKeywordOptionMatcher(IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.TdLoggingKeywordOptionMatcher(ValuePropMatcher);
	}
	public virtual IMatcher CreateTdLoggingLockOptionMatcher(IMatcher NumberPropMatcher)
	{
		return new MatcherProcessor.TdLoggingLockOptionMatcher(NumberPropMatcher);
	}
	public virtual IMatcher CreateTdLoggingObjectsOptionMatcher(OptionMatcher NoColumnsPropMatcher)
	{
		return new MatcherProcessor.TdLoggingObjectsOptionMatcher(NoColumnsPropMatcher);
	}
	public virtual IMatcher CreateTdLoggingXmlPlanOptionMatcher(OptionMatcher VerbosePropMatcher)
	{
		return new MatcherProcessor.TdLoggingXmlPlanOptionMatcher(VerbosePropMatcher);
	}
	public virtual IMatcher CreateTdNoColumnsMatcher()
	{
		return new MatcherProcessor.TdNoColumnsMatcher();
	}
	public virtual IMatcher CreateTdQueryCaptureDetailedStatUsageOptionMatcher(IMatcher DetailedStatUsagePropMatcher)
	{
		return new MatcherProcessor.TdQueryCaptureDetailedStatUsageOptionMatcher(DetailedStatUsagePropMatcher);
	}
	public virtual IMatcher CreateTdQueryCaptureVerboseOptionMatcher()
	{
		return new MatcherProcessor.TdQueryCaptureVerboseOptionMatcher();
	}
	/// <summary>
	/// Accepts a sequence matcher over TdBeginQueryLoggingOption elements. The method name keeps
	/// the spelling "Beging" used by the MatcherProcessor type it constructs.
	/// </summary>
	public virtual IMatcher CreateTdBegingQueryLoggingWithOptionsMatcher(ISeqMatcher<TdBeginQueryLoggingOption> OptionsPropMatcher)
	{
		return new MatcherProcessor.TdBegingQueryLoggingWithOptionsMatcher(OptionsPropMatcher);
	}
	/// <summary>
	/// This factory forwards the most arguments in the file: eight, of which seven are
	/// OptionMatcher and only OperationsPropMatcher is a plain IMatcher. Because most share one
	/// type, reordering them at a call site is not caught by the compiler.
	/// </summary>
	public virtual IMatcher CreateTdBeginLoggingMatcher(OptionMatcher DenialsPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher TextPropMatcher, OptionMatcher LoggingFrecuencyPropMatcher, OptionMatcher ForConstraintPropMatcher, IMatcher OperationsPropMatcher, OptionMatcher ByUsersPropMatcher, OptionMatcher ObjectsLogAccessPropMatcher)
	{
		return new MatcherProcessor.TdBeginLoggingMatcher(DenialsPropMatcher, WithPropMatcher, TextPropMatcher, LoggingFrecuencyPropMatcher, ForConstraintPropMatcher, OperationsPropMatcher, ByUsersPropMatcher, ObjectsLogAccessPropMatcher);
	}
	/// <summary>
	/// The three leading slots are OptionMatcher values, and the workload-name matcher is required
	/// as a plain IMatcher. The names are used exactly as they stand in the nested type.
	/// </summary>
	public virtual IMatcher CreateTdBeginQueryCaptureMatcher(OptionMatcher ForIndezalnoTiaisPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher IntoPropMatcher, IMatcher AsWorkloadPropMatcher)
	{
		return new MatcherProcessor.TdBeginQueryCaptureMatcher(ForIndezalnoTiaisPropMatcher, WithPropMatcher, IntoPropMatcher, AsWorkloadPropMatcher);
	}
	public virtual IMatcher CreateTdBeginQueryLoggingMatcher(OptionMatcher WithOptionsPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher LimitPropMatcher, IMatcher OnPropMatcher)
	{
		return new MatcherProcessor.TdBeginQueryLoggingMatcher(WithOptionsPropMatcher, ModePropMatcher, LimitPropMatcher, OnPropMatcher);
	}
	public virtual IMatcher CreateTdByUsersMatcher(ISeqMatcher<SqlName> UserNamesPropMatcher)
	{
		return new MatcherProcessor.TdByUsersMatcher(UserNamesPropMatcher);
	}
	/// <summary>
	/// The parameter order differs from the begin-logging factory above. Operations comes before
	/// ForConstraint here, and there is no frequency slot, so call sites cannot be copied between
	/// the two without reordering.
	/// </summary>
	public virtual IMatcher CreateTdEndLoggingMatcher(OptionMatcher DenialsPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher TextPropMatcher, IMatcher OperationsPropMatcher, OptionMatcher ForConstraintPropMatcher, OptionMatcher ByUsersPropMatcher, OptionMatcher ObjectsLogAccessPropMatcher)
	{
		return new MatcherProcessor.TdEndLoggingMatcher(DenialsPropMatcher, WithPropMatcher, TextPropMatcher, OperationsPropMatcher, ForConstraintPropMatcher, ByUsersPropMatcher, ObjectsLogAccessPropMatcher);
	}
	public virtual IMatcher CreateTdEndQueryCaptureMatcher()
	{
		return new MatcherProcessor.TdEndQueryCaptureMatcher();
	}
	public virtual IMatcher CreateTdEndQueryLoggingMatcher(IMatcher OnPropMatcher)
	{
		return new MatcherProcessor.TdEndQueryLoggingMatcher(OnPropMatcher);
	}
	public virtual IMatcher CreateTdFlushQueryLoggingMatcher(IMatcher FlushOptionsPropMatcher)
	{
		return new MatcherProcessor.TdFlushQueryLoggingMatcher(FlushOptionsPropMatcher);
	}
	public virtual IMatcher CreateTdForConstraintMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdForConstraintMatcher(NamePropMatcher);
	}
	/// <summary>
	/// The sequence matcher is constrained to TdLogAccessObject elements, which ties it to the
	/// per-object log-access matchers built by the factories above.
	/// </summary>
	public virtual IMatcher CreateTdOnLogAccessObjectsMatcher(ISeqMatcher<TdLogAccessObject> LogAccessObjectPropMatcher)
	{
		return new MatcherProcessor.TdOnLogAccessObjectsMatcher(LogAccessObjectPropMatcher);
	}
	public virtual IMatcher CreateTdQueryCaptureAsWorkloadMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdQueryCaptureAsWorkloadMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdQueryCaptureForIndezalnoTiaisMatcher()
	{
		return new MatcherProcessor.TdQueryCaptureForIndezalnoTiaisMatcher();
	}
	public virtual IMatcher CreateTdQueryCaptureIntoMatcher(IMatcher QcdNamePropMatcher)
	{
		return new MatcherProcessor.TdQueryCaptureIntoMatcher(QcdNamePropMatcher);
	}
	public virtual IMatcher CreateTdQueryCaptureWithMatcher(ISeqMatcher<TdQueryCaptureWithOption> OptionsPropMatcher)
	{
		return new MatcherProcessor.TdQueryCaptureWithMatcher(OptionsPropMatcher);
	}
	/// <summary>
	/// The first condition is required and the second is an OptionMatcher, forwarded as first, then
	/// second.
	/// </summary>
	public virtual IMatcher CreateTdQueryLoggingLimitMatcher(IMatcher Condition1PropMatcher, OptionMatcher Condition2PropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingLimitMatcher(Condition1PropMatcher, Condition2PropMatcher);
	}
	public virtual IMatcher CreateTdQueryLoggingModeMatcher(IMatcher AssignNumberPropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingModeMatcher(AssignNumberPropMatcher);
	}
	/// <summary>
	/// This is the first factory here to take a ChoiceMatcher, for the all-or-user-name slot,
	/// followed by an optional account matcher. The two accounts and application-name factories
	/// below also take a single ChoiceMatcher.
	/// </summary>
	public virtual IMatcher CreateTdQueryLoggingOnAllUserMatcher(ChoiceMatcher AllOrUserNamePropMatcher, OptionMatcher AccountPropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingOnAllUserMatcher(AllOrUserNamePropMatcher, AccountPropMatcher);
	}
	public virtual IMatcher CreateTdQueryLoggingOnAllUserAccountMatcher(ChoiceMatcher UserAccountsPropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingOnAllUserAccountMatcher(UserAccountsPropMatcher);
	}
	public virtual IMatcher CreateTdQueryLoggingOnApplNameMatcher(ChoiceMatcher ApplicationNamesPropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingOnApplNameMatcher(ApplicationNamesPropMatcher);
	}
	/// <summary>
	/// Accepts a sequence matcher over SqlName elements. The parameter name is spelled as it
	/// stands.
	/// </summary>
	public virtual IMatcher CreateTdQueryLoggingOnUserOrDatabaseMatcher(ISeqMatcher<SqlName> UserOrDabataseNamesPropMatcher)
	{
		return new MatcherProcessor.TdQueryLoggingOnUserOrDatabaseMatcher(UserOrDabataseNamesPropMatcher);
	}
	public virtual IMatcher CreateTdReplaceQueryLoggingMatcher(OptionMatcher WithOptionsPropMatcher, OptionMatcher ModePropMatcher, OptionMatcher LimitPropMatcher, IMatcher OnPropMatcher)
	{
		return new MatcherProcessor.TdReplaceQueryLoggingMatcher(WithOptionsPropMatcher, ModePropMatcher, LimitPropMatcher, OnPropMatcher);
	}
	public virtual IMatcher CreateTdShowQueryLoggingMatcher(IMatcher OnPropMatcher)
	{
		return new MatcherProcessor.TdShowQueryLoggingMatcher(OnPropMatcher);
	}
	public virtual IMatcher CreateTdDropProcedureStatementMatcher(IMatcher ProcedureNamePropMatcher)
	{
		return new MatcherProcessor.TdDropProcedureStatementMatcher(ProcedureNamePropMatcher);
	}
	public virtual IMatcher CreateTdBashTemplatedNameMatcher(IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.TdBashTemplatedNameMatcher(NamePropMatcher);
	}
	public virtual IMatcher CreateTdAllOperationsMatcher()
	{
		return new MatcherProcessor.TdAllOperationsMatcher();
	}
	public virtual IMatcher CreateTdGrantOperationMatcher()
	{
		return new MatcherProcessor.TdGrantOperationMatcher();
	}
	/// <summary>
	/// The two operation factories differ only in element type. This one takes a sequence over
	/// SqlIdent, and the list variant below takes a sequence over ISqlGrant.
	/// </summary>
	public virtual IMatcher CreateTdOperationMatcher(ISeqMatcher<SqlIdent> OperationsPropMatcher)
	{
		return new MatcherProcessor.TdOperationMatcher(OperationsPropMatcher);
	}
	/// <summary>
	/// Forwards a sequence matcher over ISqlGrant elements, so each element it sees is typed as
	/// that interface.
	/// </summary>
	public virtual IMatcher CreateTdOperationsListMatcher(ISeqMatcher<ISqlGrant> OperationsPropMatcher)
	{
		return new MatcherProcessor.TdOperationsListMatcher(OperationsPropMatcher);
	}
	/// <summary>
	/// This factory and the five comparison factories through CreateTdNeMatcher share one
	/// signature: left, optional alias, right. Each forwards in that order to its own
	/// MatcherProcessor type.
	/// </summary>
	public virtual IMatcher CreateTdEqlMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdEqlMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	public virtual IMatcher CreateTdGtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdGtMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	public virtual IMatcher CreateTdGtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdGtEqMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	public virtual IMatcher CreateTdLtMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdLtMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	public virtual IMatcher CreateTdLtEqMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdLtEqMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	public virtual IMatcher CreateTdNeMatcher(IMatcher LeftPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdNeMatcher(LeftPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	/// <summary>
	/// Unlike the other comparison factories, this one inserts a ChoiceMatcher between left and
	/// alias. Its arguments are forwarded as left, not, alias, right.
	/// </summary>
	public virtual IMatcher CreateTdNotEqMatcher(IMatcher LeftPropMatcher, ChoiceMatcher NotPropMatcher, OptionMatcher AliasPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdNotEqMatcher(LeftPropMatcher, NotPropMatcher, AliasPropMatcher, RightPropMatcher);
	}
	/// <summary>
	/// This is a plain two-operand factory with no alias slot; left and right are forwarded in that
	/// order.
	/// </summary>
	public virtual IMatcher CreateTdConcatenationMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdConcatenationMatcher(LeftPropMatcher, RightPropMatcher);
	}
	/// <summary>
	/// Forwards left and right matchers to the MatcherProcessor type of the same name. It is the
	/// last factory in this part of the class.
	/// </summary>
	public virtual IMatcher CreateTdPIntersectExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.TdPIntersectExprMatcher(LeftPropMatcher, RightPropMatcher);
	}
}
