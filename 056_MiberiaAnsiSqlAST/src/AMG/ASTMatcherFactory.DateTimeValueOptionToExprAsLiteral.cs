/*
 * Builds matcher objects for SQL syntax-tree nodes, with one factory method per node kind. Each
 * method takes matchers that are already built for the node's child properties and passes them, in
 * the same order, to the constructor of the matching nested class in MatcherProcessor. It returns
 * the new instance typed only as IMatcher. None of these methods reads or writes a field or checks
 * its arguments, so a null is passed on unchanged. Because every method is virtual, a subclass can
 * override any one of them to return a different matcher for that node kind without touching the
 * rest.
 */
using Zenletia.Common.Tools.Matching;
using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
public partial class ASTMatcherFactory
{

	/// <summary>
	/// Each call constructs a new matcher instance, and none is cached. The concrete
	/// MatcherProcessor type is hidden behind IMatcher, so callers can use only what that interface
	/// exposes.
	/// </summary>
	public virtual IMatcher CreateSqlDateTimeValueOptionMatcher(IMatcher AliasPropMatcher)
	{
		return new MatcherProcessor.SqlDateTimeValueOptionMatcher(AliasPropMatcher);
	}

	/// <summary>
	/// Takes no child matchers, so each call yields a fresh instance with nothing to configure. The
	/// same holds for every other parameterless factory in this class.
	/// </summary>
	public virtual IMatcher CreateSqlAssignDefaultMatcher()
	{
		return new MatcherProcessor.SqlAssignDefaultMatcher();
	}

	/// <summary>
	/// The single assignment matcher goes straight to the constructor. Overriding this method is
	/// how a subclass changes what counts as a match for this node kind everywhere the factory is
	/// used.
	/// </summary>
	public virtual IMatcher CreateSqlAssignEqualMatcher(IMatcher AssignPropMatcher)
	{
		return new MatcherProcessor.SqlAssignEqualMatcher(AssignPropMatcher);
	}

	/// <summary>
	/// The sequence matcher is typed over ISqlDeclarationItem. The semicolon list below uses
	/// SqlDeclarationItemWithSemiColon instead, so the compiler rejects a sequence matcher built
	/// for one list if it is passed to the other.
	/// </summary>
	public virtual IMatcher CreateSqlDeclarationItemCommaListMatcher(ISeqMatcher<ISqlDeclarationItem> ListPropMatcher)
	{
		return new MatcherProcessor.SqlDeclarationItemCommaListMatcher(ListPropMatcher);
	}

	/// <summary>
	/// Elements are SqlDeclarationItemWithSemiColon. The matcher from
	/// CreateSqlDeclarationItemWithSemiColonMatcher is an IMatcher, not an ISeqMatcher, so it
	/// cannot be passed here directly.
	/// </summary>
	public virtual IMatcher CreateSqlDeclarationItemListMatcher(ISeqMatcher<SqlDeclarationItemWithSemiColon> ListPropMatcher)
	{
		return new MatcherProcessor.SqlDeclarationItemListMatcher(ListPropMatcher);
	}

	public virtual IMatcher CreateSqlDeclarationItemWithSemiColonMatcher(IMatcher ItemPropMatcher)
	{
		return new MatcherProcessor.SqlDeclarationItemWithSemiColonMatcher(ItemPropMatcher);
	}

	/// <summary>
	/// Both parameters have the same type, OptionMatcher. Swapping DeclarePropMatcher and
	/// ValuePropMatcher at a call site compiles without error but hands each matcher to the wrong
	/// property.
	/// </summary>
	public virtual IMatcher CreateSqlDeclareStatementMatcher(OptionMatcher DeclarePropMatcher,OptionMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.SqlDeclareStatementMatcher(DeclarePropMatcher, ValuePropMatcher);
	}

	/// <summary>
	/// The assignment matcher comes first and the value matcher second, which is also the order the
	/// constructor receives them.
	/// </summary>
	public virtual IMatcher CreateSqlLocalVariableAssignExpressionMatcher(IMatcher AssignmentPropMatcher,IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.SqlLocalVariableAssignExpressionMatcher(AssignmentPropMatcher, ValuePropMatcher);
	}

	/// <summary>
	/// The first argument is a plain IMatcher and the other two are OptionMatcher. The data-type
	/// and assign-expression matchers can be exchanged without a compile error, so keep them in the
	/// order shown.
	/// </summary>
	public virtual IMatcher CreateSqlLocalVariableDeclareMatcher(IMatcher VariablesNamesPropMatcher,OptionMatcher DataTypePropMatcher,OptionMatcher AssignExpressionPropMatcher)
	{
		return new MatcherProcessor.SqlLocalVariableDeclareMatcher(VariablesNamesPropMatcher, DataTypePropMatcher, AssignExpressionPropMatcher);
	}

	/// <summary>
	/// Same shape as the date-time option factory above: one alias matcher in, one new matcher out.
	/// </summary>
	public virtual IMatcher CreateSqlAdvancedFunctionValueOptionMatcher(IMatcher AliasPropMatcher)
	{
		return new MatcherProcessor.SqlAdvancedFunctionValueOptionMatcher(AliasPropMatcher);
	}

	public virtual IMatcher CreateSqlDefaultAdvancedFunctionMatcher(IMatcher AliasPropMatcher)
	{
		return new MatcherProcessor.SqlDefaultAdvancedFunctionMatcher(AliasPropMatcher);
	}

	/// <summary>
	/// Only this default-clause factory takes its single child as an OptionMatcher. The two
	/// default-option factories that follow take IMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlDefaultClauseMatcher(OptionMatcher DefaultOptionPropMatcher)
	{
		return new MatcherProcessor.SqlDefaultClauseMatcher(DefaultOptionPropMatcher);
	}

	public virtual IMatcher CreateSqlDefaultOptionDateTimeValueFunctionMatcher(IMatcher DateTimeValueFunctionPropMatcher)
	{
		return new MatcherProcessor.SqlDefaultOptionDateTimeValueFunctionMatcher(DateTimeValueFunctionPropMatcher);
	}

	public virtual IMatcher CreateSqlDefaultOptionExpressionMatcher(IMatcher ValueExpressionPropMatcher)
	{
		return new MatcherProcessor.SqlDefaultOptionExpressionMatcher(ValueExpressionPropMatcher);
	}

	/// <summary>
	/// Seven matchers are forwarded in declaration order. Four of them are OptionMatcher, so among
	/// ParameterList, ReturnsClause, DispathClause and Body, a misordered argument still compiles.
	/// SpecsPropMatcher is the only sequence and is typed over ISqlRoutineCharacteristic.
	/// </summary>
	public virtual IMatcher CreateSqlCreateFunctionMatcher(IMatcher FunctionStartPropMatcher,IMatcher SchemaQualifiedRoutineNamePropMatcher,OptionMatcher ParameterListPropMatcher,OptionMatcher ReturnsClausePropMatcher,ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher,OptionMatcher DispathClausePropMatcher,OptionMatcher BodyPropMatcher)
	{
		return new MatcherProcessor.SqlCreateFunctionMatcher(FunctionStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, ReturnsClausePropMatcher, SpecsPropMatcher, DispathClausePropMatcher, BodyPropMatcher);
	}

	/// <summary>
	/// The start options are matched as a sequence of SqlStartOption, followed by an OptionMatcher
	/// for the if-not-exists part.
	/// </summary>
	public virtual IMatcher CreateSqlCreateFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher,OptionMatcher IfNotExistsPropMatcher)
	{
		return new MatcherProcessor.SqlCreateFunctionStartMatcher(OptionsPropMatcher, IfNotExistsPropMatcher);
	}

	/// <summary>
	/// Parameter list and order are identical to CreateSqlCreateViewMatcher. Only the constructed
	/// class differs, so a matcher set built for one can be passed to the other unchanged.
	/// </summary>
	public virtual IMatcher CreateSqlCreateMaterializedViewMatcher(IMatcher ViewStartPropMatcher,IMatcher ViewNamePropMatcher,ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher,OptionMatcher AasPropMatcher,OptionMatcher QueryExpressionPropMatcher,ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher)
	{
		return new MatcherProcessor.SqlCreateMaterializedViewMatcher(ViewStartPropMatcher, ViewNamePropMatcher, ViewSpecificationPropMatcher, AasPropMatcher, QueryExpressionPropMatcher, ViewOptionsPropMatcher);
	}

	/// <summary>
	/// The first argument is an OptionMatcher and the parameter declarations are a sequence of
	/// SqlParameterDeclaration. The schema-resolved type name comes after the returns clause, and
	/// that is the order the constructor expects.
	/// </summary>
	public virtual IMatcher CreateSqlCreateMethodMatcher(OptionMatcher InstanceStaticConstructorPropMatcher,IMatcher MethodNamePropMatcher,ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher,OptionMatcher ReturnsClausePropMatcher,IMatcher SchemaResolvedUserDefinedTypeNamePropMatcher,OptionMatcher BodyPropMatcher)
	{
		return new MatcherProcessor.SqlCreateMethodMatcher(InstanceStaticConstructorPropMatcher, MethodNamePropMatcher, ParametersDeclarionListPropMatcher, ReturnsClausePropMatcher, SchemaResolvedUserDefinedTypeNamePropMatcher, BodyPropMatcher);
	}

	/// <summary>
	/// Unlike the function factory, the routine body here is a plain IMatcher. The characteristics
	/// use the same ISqlRoutineCharacteristic sequence type.
	/// </summary>
	public virtual IMatcher CreateSqlCreateProcedureMatcher(IMatcher ProcedureStartPropMatcher,IMatcher SchemaQualifiedRoutineNamePropMatcher,OptionMatcher ParameterListPropMatcher,ISeqMatcher<ISqlRoutineCharacteristic> RoutineCharacteristicsPropMatcher,IMatcher RoutineBodyPropMatcher)
	{
		return new MatcherProcessor.SqlCreateProcedureMatcher(ProcedureStartPropMatcher, SchemaQualifiedRoutineNamePropMatcher, ParameterListPropMatcher, RoutineCharacteristicsPropMatcher, RoutineBodyPropMatcher);
	}

	public virtual IMatcher CreateSqlCreateProcedureStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher)
	{
		return new MatcherProcessor.SqlCreateProcedureStartMatcher(StartOptionsPropMatcher);
	}
	
	/// <summary>
	/// See the materialized-view factory: the same six arguments in the same positions, with
	/// AasPropMatcher and QueryExpressionPropMatcher both typed OptionMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlCreateViewMatcher(IMatcher ViewStartPropMatcher,IMatcher ViewNamePropMatcher,ISeqMatcher<ISqlViewSpecification> ViewSpecificationPropMatcher,OptionMatcher AasPropMatcher,OptionMatcher QueryExpressionPropMatcher,ISeqMatcher<ISqlViewOption> ViewOptionsPropMatcher)
	{
		return new MatcherProcessor.SqlCreateViewMatcher(ViewStartPropMatcher, ViewNamePropMatcher, ViewSpecificationPropMatcher, AasPropMatcher, QueryExpressionPropMatcher, ViewOptionsPropMatcher);
	}

	public virtual IMatcher CreateSqlCreateViewStartMatcher(ISeqMatcher<SqlStartOption> OptionalStartPropMatcher,OptionMatcher IfNotExistsPropMatcher)
	{
		return new MatcherProcessor.SqlCreateViewStartMatcher(OptionalStartPropMatcher, IfNotExistsPropMatcher);
	}

	/// <summary>
	/// Parameterless: the dispatch-clause matcher carries no child matchers.
	/// </summary>
	public virtual IMatcher CreateSqlDispatchClauseMatcher()
	{
		return new MatcherProcessor.SqlDispatchClauseMatcher();
	}

	public virtual IMatcher CreateSqlMaterializedOptionMatcher()
	{
		return new MatcherProcessor.SqlMaterializedOptionMatcher();
	}

	/// <summary>
	/// The left and right parenthesis matchers share the OptionMatcher type, and the declaration
	/// sequence sits between them. Swapping the two parenthesis arguments still compiles.
	/// </summary>
	public virtual IMatcher CreateSqlParameterListMatcher(OptionMatcher LparPropMatcher,ISeqMatcher<SqlParameterDeclaration> ParametersDeclarionListPropMatcher,OptionMatcher RparPropMatcher)
	{
		return new MatcherProcessor.SqlParameterListMatcher(LparPropMatcher, ParametersDeclarionListPropMatcher, RparPropMatcher);
	}

	/// <summary>
	/// Passes through one security-clause matcher, which can be a result of
	/// CreateSqlSecurityClauseMatcher because that method returns IMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlRightClauseMatcher(IMatcher SecurityClausePropMatcher)
	{
		return new MatcherProcessor.SqlRightClauseMatcher(SecurityClausePropMatcher);
	}

	public virtual IMatcher CreateSqlSecurityClauseMatcher(IMatcher SecurityPrivilegePropMatcher)
	{
		return new MatcherProcessor.SqlSecurityClauseMatcher(SecurityPrivilegePropMatcher);
	}

	/// <summary>
	/// The invoker and definer factories below both take no arguments. Each returns a distinct
	/// concrete matcher type.
	/// </summary>
	public virtual IMatcher CreateSqlSecurityInvokerMatcher()
	{
		return new MatcherProcessor.SqlSecurityInvokerMatcher();
	}

	public virtual IMatcher CreateSqlSecurityDefinerMatcher()
	{
		return new MatcherProcessor.SqlSecurityDefinerMatcher();
	}

	/// <summary>
	/// StartOptionPropMatcher and IfNotExistsPropMatcher are both OptionMatcher and appear first.
	/// The generator name follows as IMatcher, then the options as a sequence of
	/// ISqlCommonSequenceGeneratorOption.
	/// </summary>
	public virtual IMatcher CreateSqlSequenceGeneratorDefinitionMatcher(OptionMatcher StartOptionPropMatcher,OptionMatcher IfNotExistsPropMatcher,IMatcher SequenceGeneratorNamePropMatcher,ISeqMatcher<ISqlCommonSequenceGeneratorOption> OptionsPropMatcher)
	{
		return new MatcherProcessor.SqlSequenceGeneratorDefinitionMatcher(StartOptionPropMatcher, IfNotExistsPropMatcher, SequenceGeneratorNamePropMatcher, OptionsPropMatcher);
	}

	public virtual IMatcher CreateSqlDummyDdlStartMatcher()
	{
		return new MatcherProcessor.SqlDummyDdlStartMatcher();
	}

	/// <summary>
	/// Three OptionMatcher arguments of the same type, in the order From, Where, Using. The
	/// compiler cannot catch a mix-up among them.
	/// </summary>
	public virtual IMatcher CreateSqlDeleteStatementMatcher(OptionMatcher FromClausePropMatcher,OptionMatcher WherePropMatcher,OptionMatcher UsingPropMatcher)
	{
		return new MatcherProcessor.SqlDeleteStatementMatcher(FromClausePropMatcher, WherePropMatcher, UsingPropMatcher);
	}

	/// <summary>
	/// The condition number comes first and the item second, and the constructor receives them in
	/// that order.
	/// </summary>
	public virtual IMatcher CreateSqlConditionInformationMatcher(IMatcher ConditionNumberPropMatcher,IMatcher ItemPropMatcher)
	{
		return new MatcherProcessor.SqlConditionInformationMatcher(ConditionNumberPropMatcher, ItemPropMatcher);
	}

	public virtual IMatcher CreateSqlConditionNameMatcher(IMatcher ConditionNamePropMatcher)
	{
		return new MatcherProcessor.SqlConditionNameMatcher(ConditionNamePropMatcher);
	}

	public virtual IMatcher CreateSqlConditionSqlStateMatcher(IMatcher StateCodePropMatcher)
	{
		return new MatcherProcessor.SqlConditionSqlStateMatcher(StateCodePropMatcher);
	}

	/// <summary>
	/// Same two-argument shape as the condition-information factory, except that the second matcher
	/// is named InformationItemPropMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlGetDiagnosticsExceptionMatcher(IMatcher ConditionNumberPropMatcher,IMatcher InformationItemPropMatcher)
	{
		return new MatcherProcessor.SqlGetDiagnosticsExceptionMatcher(ConditionNumberPropMatcher, InformationItemPropMatcher);
	}

	/// <summary>
	/// The diagnostics entries are matched as a sequence of SqlDiagnosticsInformation, after an
	/// optional current-marker matcher.
	/// </summary>
	public virtual IMatcher CreateSqlGetDiagnosticsStatementMatcher(OptionMatcher CurrentPropMatcher,ISeqMatcher<SqlDiagnosticsInformation> DiagnosticsInformationPropMatcher)
	{
		return new MatcherProcessor.SqlGetDiagnosticsStatementMatcher(CurrentPropMatcher, DiagnosticsInformationPropMatcher);
	}

	/// <summary>
	/// Three IMatcher arguments, for the left side, the equals sign and the right side. Since all
	/// three share a type, the order at call sites is the only guard.
	/// </summary>
	public virtual IMatcher CreateSqlInformationItemMatcher(IMatcher LeftPropMatcher,IMatcher EqualsPropMatcher,IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.SqlInformationItemMatcher(LeftPropMatcher, EqualsPropMatcher, RightPropMatcher);
	}

	/// <summary>
	/// Both arguments are OptionMatcher. The signal factory below instead takes its condition as a
	/// plain IMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlResignalMatcher(OptionMatcher ConditionNameOrSqlStatePropMatcher,OptionMatcher SignalSetPropMatcher)
	{
		return new MatcherProcessor.SqlResignalMatcher(ConditionNameOrSqlStatePropMatcher, SignalSetPropMatcher);
	}

	public virtual IMatcher CreateSqlSignalMatcher(IMatcher ConditionPropMatcher,OptionMatcher SignalSetPropMatcher)
	{
		return new MatcherProcessor.SqlSignalMatcher(ConditionPropMatcher, SignalSetPropMatcher);
	}

	public virtual IMatcher CreateSqlSignalConditionInformationItemMatcher(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
	{
		return new MatcherProcessor.SqlSignalConditionInformationItemMatcher(LeftPropMatcher, RightPropMatcher);
	}

	/// <summary>
	/// Items are a sequence of SqlSignalConditionInformationItem. A single matcher from
	/// CreateSqlSignalConditionInformationItemMatcher is an IMatcher, not an ISeqMatcher, so it
	/// cannot be passed here directly.
	/// </summary>
	public virtual IMatcher CreateSqlSignalSetMatcher(ISeqMatcher<SqlSignalConditionInformationItem> ItemsPropMatcher)
	{
		return new MatcherProcessor.SqlSignalSetMatcher(ItemsPropMatcher);
	}

	public virtual IMatcher CreateSqlDeallocatePreparedMatcher(OptionMatcher PreparePropMatcher,OptionMatcher NamePropMatcher)
	{
		return new MatcherProcessor.SqlDeallocatePreparedMatcher(PreparePropMatcher, NamePropMatcher);
	}

	/// <summary>
	/// The statement name is an IMatcher, while the from and statement-variable matchers are both
	/// OptionMatcher and come in that order.
	/// </summary>
	public virtual IMatcher CreateSqlPrepareStatementMatcher(IMatcher StatementNamePropMatcher,OptionMatcher FromPropMatcher,OptionMatcher StatementVariablePropMatcher)
	{
		return new MatcherProcessor.SqlPrepareStatementMatcher(StatementNamePropMatcher, FromPropMatcher, StatementVariablePropMatcher);
	}

	/// <summary>
	/// The branches are matched as a sequence of ICompound elements.
	/// </summary>
	public virtual IMatcher CreateSqlDynamicSqlBlockExprMatcher(ISeqMatcher<ICompound> BranchesPropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlBlockExprMatcher(BranchesPropMatcher);
	}

	public virtual IMatcher CreateSqlDynamicSqlVarRefMatcher(IMatcher VariableNamePropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlVarRefMatcher(VariableNamePropMatcher);
	}

	public virtual IMatcher CreateSqlDynamicSqlVarRefExprMatcher(IMatcher VarRefPropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlVarRefExprMatcher(VarRefPropMatcher);
	}

	/// <summary>
	/// The variable-reference matcher comes first, then a sequence of ISqlTableFactorOption for the
	/// table-factor options.
	/// </summary>
	public virtual IMatcher CreateSqlDynamicSqlVarRefFactorMatcher(IMatcher VarRefPropMatcher,ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlVarRefFactorMatcher(VarRefPropMatcher, OptionsPropMatcher);
	}

	public virtual IMatcher CreateSqlDynamicSqlVarRefNameMatcher(IMatcher VarRefPropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlVarRefNameMatcher(VarRefPropMatcher);
	}

	public virtual IMatcher CreateSqlDynamicSqlVarRefTypeMatcher(IMatcher VarRefPropMatcher)
	{
		return new MatcherProcessor.SqlDynamicSqlVarRefTypeMatcher(VarRefPropMatcher);
	}

	/// <summary>
	/// The start and body matchers are forwarded in that order. The results of
	/// CreateSqlExecuteStartMatcher and of the body factories below are IMatcher values, so they
	/// fit these parameters.
	/// </summary>
	public virtual IMatcher CreateSqlExecuteMatcher(IMatcher ExecuteStartPropMatcher,IMatcher ExecuteBodyPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteMatcher(ExecuteStartPropMatcher, ExecuteBodyPropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteBodyArgumentListMatcher(IMatcher ArgumentListPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyArgumentListMatcher(ArgumentListPropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteBodyDescriptorMatcher(IMatcher DescriptorPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyDescriptorMatcher(DescriptorPropMatcher);
	}

	/// <summary>
	/// The expression matcher comes first, then a sequence of SqlExecuteBodyOption.
	/// CreateSqlExecuteBodyNameMatcher uses the same option sequence type.
	/// </summary>
	public virtual IMatcher CreateSqlExecuteBodyExprMatcher(IMatcher ExprPropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyExprMatcher(ExprPropMatcher, ExecuteOptionsPropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteBodyIntoMatcher(IMatcher IntoPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyIntoMatcher(IntoPropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteBodyNameMatcher(IMatcher NamePropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyNameMatcher(NamePropMatcher, ExecuteOptionsPropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteBodyUsingMatcher(IMatcher UsingClausePropMatcher)
	{
		return new MatcherProcessor.SqlExecuteBodyUsingMatcher(UsingClausePropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteImmediateMatcher(IMatcher ExecutePropMatcher)
	{
		return new MatcherProcessor.SqlExecuteImmediateMatcher(ExecutePropMatcher);
	}

	public virtual IMatcher CreateSqlExecuteStartMatcher(IMatcher ExecutePropMatcher)
	{
		return new MatcherProcessor.SqlExecuteStartMatcher(ExecutePropMatcher);
	}

	/// <summary>
	/// The elements are a sequence of SqlRowValueConstructorElement, each of which can be described
	/// by the matcher from CreateSqlRowValueConstructorElementMatcher.
	/// </summary>
	public virtual IMatcher CreateSqlExplicitRowValueConstructorListMatcher(ISeqMatcher<SqlRowValueConstructorElement> RowValueConstructorElementListPropMatcher)
	{
		return new MatcherProcessor.SqlExplicitRowValueConstructorListMatcher(RowValueConstructorElementListPropMatcher);
	}

	public virtual IMatcher CreateSqlRowValueConstructorElementMatcher(IMatcher ValueExpressionPropMatcher)
	{
		return new MatcherProcessor.SqlRowValueConstructorElementMatcher(ValueExpressionPropMatcher);
	}

	/// <summary>
	/// Only the leading array matcher is OptionMatcher. The two punctuator matchers are required
	/// IMatchers around a sequence of SqlExpr elements.
	/// </summary>
	public virtual IMatcher CreateSqlArrayExpressionMatcher(OptionMatcher ArrayPropMatcher,IMatcher LeftPunctuatorPropMatcher,ISeqMatcher<SqlExpr> ArrayElementsPropMatcher,IMatcher RightPunctuatorPropMatcher)
	{
		return new MatcherProcessor.SqlArrayExpressionMatcher(ArrayPropMatcher, LeftPunctuatorPropMatcher, ArrayElementsPropMatcher, RightPunctuatorPropMatcher);
	}

	public virtual IMatcher CreateSqlAsExpressionColumnOptionMatcher(IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.SqlAsExpressionColumnOptionMatcher(ValuePropMatcher);
	}

	/// <summary>
	/// Here the Aas part is an OptionMatcher. In CreateSqlExprAsLiteralMatcher the second argument
	/// is a plain IMatcher named AliasPropMatcher instead.
	/// </summary>
	public virtual IMatcher CreateSqlAsLiteralMatcher(OptionMatcher AasPropMatcher,IMatcher LiteralValuePropMatcher)
	{
		return new MatcherProcessor.SqlAsLiteralMatcher(AasPropMatcher, LiteralValuePropMatcher);
	}

	public virtual IMatcher CreateSqlCaseElseMatcher(IMatcher ExprPropMatcher)
	{
		return new MatcherProcessor.SqlCaseElseMatcher(ExprPropMatcher);
	}

	/// <summary>
	/// The leading expression is an OptionMatcher, followed by a sequence of SqlCaseOption. The
	/// when and else matchers built below are IMatcher values, not sequence matchers.
	/// </summary>
	public virtual IMatcher CreateSqlCaseExprMatcher(OptionMatcher ExprPropMatcher,ISeqMatcher<SqlCaseOption> CaseOptionPropMatcher)
	{
		return new MatcherProcessor.SqlCaseExprMatcher(ExprPropMatcher, CaseOptionPropMatcher);
	}

	public virtual IMatcher CreateSqlCaseWhenMatcher(IMatcher ConditionPropMatcher,IMatcher ExprPropMatcher)
	{
		return new MatcherProcessor.SqlCaseWhenMatcher(ConditionPropMatcher, ExprPropMatcher);
	}

	public virtual IMatcher CreateSqlCastSpecificationMatcher(IMatcher CastOperandPropMatcher,IMatcher TargetPropMatcher)
	{
		return new MatcherProcessor.SqlCastSpecificationMatcher(CastOperandPropMatcher, TargetPropMatcher);
	}

	/// <summary>
	/// Four matchers in order: character value and start position as IMatcher, then the for part
	/// and string length as OptionMatcher. Those last two can be swapped without a compile error.
	/// </summary>
	public virtual IMatcher CreateSqlCharacterSubstringFunctionExprMatcher(IMatcher CharacterValueExprPropMatcher,IMatcher StartPositionPropMatcher,OptionMatcher ForPropMatcher,OptionMatcher StringLengthPropMatcher)
	{
		return new MatcherProcessor.SqlCharacterSubstringFunctionExprMatcher(CharacterValueExprPropMatcher, StartPositionPropMatcher, ForPropMatcher, StringLengthPropMatcher);
	}

	public virtual IMatcher CreateSqlDimsExprMatcher(IMatcher ExprPropMatcher)
	{
		return new MatcherProcessor.SqlDimsExprMatcher(ExprPropMatcher);
	}

	public virtual IMatcher CreateSqlDollarExpressionMatcher(IMatcher NumberPropMatcher)
	{
		return new MatcherProcessor.SqlDollarExpressionMatcher(NumberPropMatcher);
	}

	/// <summary>
	/// The expression comes before the data type. The literal-cast factory below has the same shape
	/// but takes an identifier matcher second.
	/// </summary>
	public virtual IMatcher CreateSqlExplicitCastMatcher(IMatcher ExprPropMatcher,IMatcher DataTypePropMatcher)
	{
		return new MatcherProcessor.SqlExplicitCastMatcher(ExprPropMatcher, DataTypePropMatcher);
	}

	public virtual IMatcher CreateSqlExplicitLiteralCastMatcher(IMatcher ExprPropMatcher,IMatcher IdentPropMatcher)
	{
		return new MatcherProcessor.SqlExplicitLiteralCastMatcher(ExprPropMatcher, IdentPropMatcher);
	}

	/// <summary>
	/// The alias here is an OptionMatcher, while CreateSqlExprAsLiteralMatcher takes its alias as a
	/// plain IMatcher. Pick the factory whose parameter type matches the matcher you have.
	/// </summary>
	public virtual IMatcher CreateSqlExprAliasMatcher(IMatcher ExprPropMatcher,OptionMatcher AliasPropMatcher)
	{
		return new MatcherProcessor.SqlExprAliasMatcher(ExprPropMatcher, AliasPropMatcher);
	}

	/// <summary>
	/// Both arguments are IMatcher, so swapping the expression and alias matchers compiles. The
	/// constructor receives them expression first.
	/// </summary>
	public virtual IMatcher CreateSqlExprAsLiteralMatcher(IMatcher ExprPropMatcher,IMatcher AliasPropMatcher)
	{
		return new MatcherProcessor.SqlExprAsLiteralMatcher(ExprPropMatcher, AliasPropMatcher);
	}
}
}
