/*
 * Builds tree matchers for SQL syntax nodes, one factory method per node kind. Each method takes
 * the matchers for that node's properties and passes them, unchanged and in the same order, to the
 * matching constructor, returning the result as an IMatcher. Callers compose a pattern bottom-up:
 * they first create the child matchers, often with other methods of this factory, then hand them
 * to the parent's method. The methods keep no state, so calls can come in any order. Every method
 * is virtual, so a subclass can replace how any single node kind is matched and leave the rest
 * unchanged.
 */
using Zenletia.Common.Tools.Matching;
using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;

namespace Miberia.AnsiSql.AST.AMG;

public partial class ASTMatcherFactory
{
    /// <summary>
    /// Returns a new SqlSelectExprMatcher on each call, so two calls never share an instance.
    /// SelectPropMatcher is typed only as IMatcher, so the compiler does not limit which matcher a
    /// caller passes here.
    /// </summary>
    public virtual IMatcher CreateSqlSelectExprMatcher(IMatcher SelectPropMatcher)
    {
        return new SqlSelectExprMatcher(SelectPropMatcher);
    }
    /// <summary>
    /// Takes no arguments because the node it matches is built with no property matchers. A
    /// subclass that overrides this can return any IMatcher in its place.
    /// </summary>
    public virtual IMatcher CreateSqlSetQuantifierAllMatcher()
    {
        return new SqlSetQuantifierAllMatcher();
    }
    /// <summary>
    /// Parameterless like the ALL variant above. Each call still allocates a fresh
    /// SqlSetQuantifierDistinctMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlSetQuantifierDistinctMatcher()
    {
        return new SqlSetQuantifierDistinctMatcher();
    }
    /// <summary>
    /// The two outer parameters require OptionMatcher and the middle one accepts any IMatcher.
    /// LparPropMatcher and RparPropMatcher have the same static type, so swapping them at the call
    /// site still compiles and changes which property each matcher is given.
    /// </summary>
    public virtual IMatcher CreateSqlSubQueryMatcher(OptionMatcher LparPropMatcher, IMatcher QueryExpressionPropMatcher, OptionMatcher RparPropMatcher)
    {
        return new SqlSubQueryMatcher(LparPropMatcher, QueryExpressionPropMatcher, RparPropMatcher);
    }
    public virtual IMatcher CreateSqlWhereClauseMatcher(IMatcher ConditionPropMatcher)
    {
        return new SqlWhereClauseMatcher(ConditionPropMatcher);
    }
    /// <summary>
    /// ValueExpressionPrimaryPropMatcher accepts any IMatcher, while AsAllFieldColumnPropMatcher
    /// must be an OptionMatcher. Both are forwarded in declaration order.
    /// </summary>
    public virtual IMatcher CreateSqlAllFieldsReferenceMatcher(IMatcher ValueExpressionPrimaryPropMatcher, OptionMatcher AsAllFieldColumnPropMatcher)
    {
        return new SqlAllFieldsReferenceMatcher(ValueExpressionPrimaryPropMatcher, AsAllFieldColumnPropMatcher);
    }
    public virtual IMatcher CreateSqlAlterRoleMatcher(IMatcher RoleNamePropMatcher, IMatcher BodyPropMatcher)
    {
        return new SqlAlterRoleMatcher(RoleNamePropMatcher, BodyPropMatcher);
    }
    /// <summary>
    /// Both parameters are OptionMatcher, so their order is the only thing that ties
    /// WithPropMatcher and RestartValuePropMatcher to their constructor slots.
    /// </summary>
    public virtual IMatcher CreateSqlAlterSequenceGeneratorRestartOptionMatcher(OptionMatcher WithPropMatcher, OptionMatcher RestartValuePropMatcher)
    {
        return new SqlAlterSequenceGeneratorRestartOptionMatcher(WithPropMatcher, RestartValuePropMatcher);
    }
    public virtual IMatcher CreateSqlArgumentMatcher(OptionMatcher ColonPropMatcher, IMatcher ExprPropMatcher)
    {
        return new SqlArgumentMatcher(ColonPropMatcher, ExprPropMatcher);
    }
    /// <summary>
    /// ArgumentsPropMatcher is a sequence matcher over SqlArgumentBase elements rather than a plain
    /// IMatcher. A caller must build a sequence matcher with that element type to use this method.
    /// </summary>
    public virtual IMatcher CreateSqlArgumentListMatcher(ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
    {
        return new SqlArgumentListMatcher(ArgumentsPropMatcher);
    }
    public virtual IMatcher CreateSqlArrayAccessMatcher(IMatcher ExprPropMatcher, IMatcher DimsExprPropMatcher)
    {
        return new SqlArrayAccessMatcher(ExprPropMatcher, DimsExprPropMatcher);
    }
    public virtual IMatcher CreateSqlArrayAggMatcher(IMatcher ExprPropMatcher, OptionMatcher OrderByPropMatcher)
    {
        return new SqlArrayAggMatcher(ExprPropMatcher, OrderByPropMatcher);
    }
    public virtual IMatcher CreateSqlAsAllFieldColumnNameListMatcher(IMatcher ColumnNameListPropMatcher)
    {
        return new SqlAsAllFieldColumnNameListMatcher(ColumnNameListPropMatcher);
    }
    public virtual IMatcher CreateSqlAscDescDirectionMatcher(IMatcher DirectionPropMatcher)
    {
        return new SqlAscDescDirectionMatcher(DirectionPropMatcher);
    }
    /// <summary>
    /// AasPropMatcher is an OptionMatcher and NamePropMatcher accepts any IMatcher. The constructor
    /// receives them in that order.
    /// </summary>
    public virtual IMatcher CreateSqlAsClauseMatcher(OptionMatcher AasPropMatcher, IMatcher NamePropMatcher)
    {
        return new SqlAsClauseMatcher(AasPropMatcher, NamePropMatcher);
    }
    public virtual IMatcher CreateSqlAsCorrelationNameMatcher(OptionMatcher AasPropMatcher, OptionMatcher CorrelationNamePropMatcher)
    {
        return new SqlAsCorrelationNameMatcher(AasPropMatcher, CorrelationNamePropMatcher);
    }
    public virtual IMatcher CreateSqlAsteriskedIdentifierMatcher(IMatcher IdentPropMatcher)
    {
        return new SqlAsteriskedIdentifierMatcher(IdentPropMatcher);
    }
    /// <summary>
    /// Combines a single-item matcher for the head of the chain with a sequence matcher whose
    /// elements are SqlPeriodAsteriskedIdentifier. The parameter name
    /// AsteristkedIdentifierPropMatcher is spelled as declared, and callers using named arguments
    /// must spell it that way too.
    /// </summary>
    public virtual IMatcher CreateSqlAsteriskedIdentifierChainMatcher(IMatcher AsteristkedIdentifierPropMatcher, ISeqMatcher<SqlPeriodAsteriskedIdentifier> PeriodAsteriskedPropMatcher)
    {
        return new SqlAsteriskedIdentifierChainMatcher(AsteristkedIdentifierPropMatcher, PeriodAsteriskedPropMatcher);
    }
    public virtual IMatcher CreateSqlBeginTransactionMatcher(IMatcher BeginStartPropMatcher, ISeqMatcher<SqlTransactionMode> TransactionModesPropMatcher)
    {
        return new SqlBeginTransactionMatcher(BeginStartPropMatcher, TransactionModesPropMatcher);
    }
    public virtual IMatcher CreateSqlByDefaultMatcher()
    {
        return new SqlByDefaultMatcher();
    }
    /// <summary>
    /// OperandPropMatcher must be a ChoiceMatcher, not just any IMatcher. Other single-argument
    /// methods in this class accept a plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlCastOperandMatcher(ChoiceMatcher OperandPropMatcher)
    {
        return new SqlCastOperandMatcher(OperandPropMatcher);
    }
    public virtual IMatcher CreateSqlCastTargetDomainNameMatcher(IMatcher DomainNamePropMatcher)
    {
        return new SqlCastTargetDomainNameMatcher(DomainNamePropMatcher);
    }
    public virtual IMatcher CreateSqlCastTargetExprMatcher(IMatcher TargetPropMatcher)
    {
        return new SqlCastTargetExprMatcher(TargetPropMatcher);
    }
    public virtual IMatcher CreateSqlCastTargetTypeMatcher(IMatcher TypeTargetPropMatcher)
    {
        return new SqlCastTargetTypeMatcher(TypeTargetPropMatcher);
    }
    public virtual IMatcher CreateSqlCharacterSetMatcher(IMatcher NamePropMatcher)
    {
        return new SqlCharacterSetMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateSqlCheckBodyMatcher(IMatcher SeachConditionPropMatcher)
    {
        return new SqlCheckBodyMatcher(SeachConditionPropMatcher);
    }
    public virtual IMatcher CreateSqlCloseStatementMatcher(IMatcher ValuePropMatcher)
    {
        return new SqlCloseStatementMatcher(ValuePropMatcher);
    }
    public virtual IMatcher CreateSqlCloseStatementNameMatcher(IMatcher NamePropMatcher)
    {
        return new SqlCloseStatementNameMatcher(NamePropMatcher);
    }
    public virtual IMatcher CreateSqlCollateMatcher(IMatcher CollationNamePropMatcher)
    {
        return new SqlCollateMatcher(CollationNamePropMatcher);
    }
    public virtual IMatcher CreateSqlColumnNameDataTypeMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher)
    {
        return new SqlColumnNameDataTypeMatcher(ColumnNamePropMatcher, DataTypePropMatcher);
    }
    public virtual IMatcher CreateSqlColumnNameListMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher)
    {
        return new SqlColumnNameListMatcher(ColumnNamesPropMatcher);
    }
    /// <summary>
    /// Seven matchers go to the constructor in this exact order. Five of them are OptionMatcher, so
    /// moving any two of those at the call site compiles and assigns them to the wrong properties.
    /// Only QueryNamePropMatcher and QueryPropMatcher accept any IMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlCommonTableExpressionMatcher(OptionMatcher RecursivePropMatcher, IMatcher QueryNamePropMatcher, OptionMatcher WithColumnNameListPropMatcher, OptionMatcher AasPropMatcher, IMatcher QueryPropMatcher, OptionMatcher SearchPropMatcher, OptionMatcher CyclePropMatcher)
    {
        return new SqlCommonTableExpressionMatcher(RecursivePropMatcher, QueryNamePropMatcher, WithColumnNameListPropMatcher, AasPropMatcher, QueryPropMatcher, SearchPropMatcher, CyclePropMatcher);
    }
    /// <summary>
    /// StatementsPropMatcher matches a sequence whose elements are typed as the
    /// ISqlTopLevelStatement interface, so the element type is an interface rather than a concrete
    /// node class.
    /// </summary>
    public virtual IMatcher CreateSqlCompilationUnitMatcher(ISeqMatcher<ISqlTopLevelStatement> StatementsPropMatcher)
    {
        return new SqlCompilationUnitMatcher(StatementsPropMatcher);
    }
    /// <summary>
    /// Both parameters are OptionMatcher. The parameter name ToConectionTargetPropMatcher is used
    /// as declared, which matters for callers using named arguments.
    /// </summary>
    public virtual IMatcher CreateSqlConnectMatcher(OptionMatcher ToConectionTargetPropMatcher, OptionMatcher UsingPropMatcher)
    {
        return new SqlConnectMatcher(ToConectionTargetPropMatcher, UsingPropMatcher);
    }
    public virtual IMatcher CreateSqlConnectToAliasMatcher(IMatcher ExprPropMatcher)
    {
        return new SqlConnectToAliasMatcher(ExprPropMatcher);
    }
    public virtual IMatcher CreateSqlConnectToServerMatcher(IMatcher ServerNamePropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher UserPropMatcher)
    {
        return new SqlConnectToServerMatcher(ServerNamePropMatcher, AliasPropMatcher, UserPropMatcher);
    }
    public virtual IMatcher CreateSqlConnectToUserMatcher(IMatcher ExprPropMatcher)
    {
        return new SqlConnectToUserMatcher(ExprPropMatcher);
    }
    public virtual IMatcher CreateSqlContainsOrNoSQLMatcher(IMatcher NoOrContainsPropMatcher)
    {
        return new SqlContainsOrNoSQLMatcher(NoOrContainsPropMatcher);
    }
    /// <summary>
    /// IfNotExistsPropMatcher is an OptionMatcher, NamePropMatcher is any IMatcher, and
    /// OptionsPropMatcher is a sequence matcher over ISqlDdlOption. The schema variant below has
    /// the same parameter types in the same order.
    /// </summary>
    public virtual IMatcher CreateSqlCreateDatabaseMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher)
    {
        return new SqlCreateDatabaseMatcher(IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateSqlCreateRoleMatcher(IMatcher RoleNamePropMatcher, ISeqMatcher<ISqlCreateRoleOption> OptionsPropMatcher)
    {
        return new SqlCreateRoleMatcher(RoleNamePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateSqlCreateSchemaMatcher(OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, ISeqMatcher<ISqlDdlOption> OptionsPropMatcher)
    {
        return new SqlCreateSchemaMatcher(IfNotExistsPropMatcher, NamePropMatcher, OptionsPropMatcher);
    }
    public virtual IMatcher CreateSqlCurrentOfMatcher(IMatcher ExprPropMatcher)
    {
        return new SqlCurrentOfMatcher(ExprPropMatcher);
    }
    /// <summary>
    /// Eight matchers go to the constructor in order. The first is a sequence matcher over SqlName,
    /// the second is any IMatcher, and the last six are all OptionMatcher. Those six can be
    /// reordered at the call site without a compile error, so their positions must match the
    /// constructor exactly.
    /// </summary>
    public virtual IMatcher CreateSqlCycleClauseMatcher(ISeqMatcher<SqlName> ColumnNamesPropMatcher, IMatcher CycleMarkColumnPropMatcher, OptionMatcher ToPropMatcher, OptionMatcher CycleMarkValuePropMatcher, OptionMatcher DefaultPropMatcher, OptionMatcher NonCycleMarkValuePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher PathColumnPropMatcher)
    {
        return new SqlCycleClauseMatcher(ColumnNamesPropMatcher, CycleMarkColumnPropMatcher, ToPropMatcher, CycleMarkValuePropMatcher, DefaultPropMatcher, NonCycleMarkValuePropMatcher, UsingPropMatcher, PathColumnPropMatcher);
    }
    public virtual IMatcher CreateSqlDataTypeAttributeMatcher(IMatcher DataTypePropMatcher)
    {
        return new SqlDataTypeAttributeMatcher(DataTypePropMatcher);
    }
    public virtual IMatcher CreateSqlDefaultKeywordExprMatcher()
    {
        return new SqlDefaultKeywordExprMatcher();
    }
    public virtual IMatcher CreateSqlDeferrableMatcher(OptionMatcher NotPropMatcher)
    {
        return new SqlDeferrableMatcher(NotPropMatcher);
    }
    public virtual IMatcher CreateSqlDeleteCommitActionMatcher()
    {
        return new SqlDeleteCommitActionMatcher();
    }
    /// <summary>
    /// Name0PropMatcher and Name1PropMatcher are both plain IMatcher. Only their position tells the
    /// constructor which is which, and swapping them compiles.
    /// </summary>
    public virtual IMatcher CreateSqlDescribeMatcher(IMatcher Name0PropMatcher, IMatcher Name1PropMatcher)
    {
        return new SqlDescribeMatcher(Name0PropMatcher, Name1PropMatcher);
    }
    /// <summary>
    /// The middle parameter, SqlPropMatcher, is an OptionMatcher. The matchers before and after it
    /// accept any IMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlDescriptorMatcher(IMatcher DescKeyPropMatcher, OptionMatcher SqlPropMatcher, IMatcher DescriptorNamePropMatcher)
    {
        return new SqlDescriptorMatcher(DescKeyPropMatcher, SqlPropMatcher, DescriptorNamePropMatcher);
    }
    public virtual IMatcher CreateSqlDeterministicCharacteristicMatcher(OptionMatcher NotPropMatcher)
    {
        return new SqlDeterministicCharacteristicMatcher(NotPropMatcher);
    }
    /// <summary>
    /// The first two arguments are required IMatcher values and the third, ArgumentListPropMatcher,
    /// is an OptionMatcher. They reach the constructor in that order.
    /// </summary>
    public virtual IMatcher CreateSqlDirectInvocationMatcher(IMatcher ValueExpressionPrimaryPropMatcher, IMatcher MethodNamePropMatcher, OptionMatcher ArgumentListPropMatcher)
    {
        return new SqlDirectInvocationMatcher(ValueExpressionPrimaryPropMatcher, MethodNamePropMatcher, ArgumentListPropMatcher);
    }
    public virtual IMatcher CreateSqlDisconnectMatcher(OptionMatcher DisconnectObjectPropMatcher, OptionMatcher UsingPropMatcher)
    {
        return new SqlDisconnectMatcher(DisconnectObjectPropMatcher, UsingPropMatcher);
    }
    /// <summary>
    /// Takes a ChoiceMatcher with the same parameter name, DisconnectObjectPropMatcher, as the
    /// OptionMatcher parameter of CreateSqlDisconnectMatcher just above. The two methods take
    /// different matcher types for that name.
    /// </summary>
    public virtual IMatcher CreateSqlDisconnectObjectMatcher(ChoiceMatcher DisconnectObjectPropMatcher)
    {
        return new SqlDisconnectObjectMatcher(DisconnectObjectPropMatcher);
    }
    public virtual IMatcher CreateSqlDynamicParameterSpecificationMatcher()
    {
        return new SqlDynamicParameterSpecificationMatcher();
    }
    public virtual IMatcher CreateSqlDynamicResultSetRoutineCharacteristicMatcher(OptionMatcher DynamicPropMatcher, IMatcher MaximumReturnedResultSetPropMatcher)
    {
        return new SqlDynamicResultSetRoutineCharacteristicMatcher(DynamicPropMatcher, MaximumReturnedResultSetPropMatcher);
    }
    /// <summary>
    /// LeftPunctuatorPropMatcher and RightPunctuatorPropMatcher share a type and are forwarded left
    /// then right. The multiset method that follows uses the same pair and the same order.
    /// </summary>
    public virtual IMatcher CreateSqlEmptyArrayMatcher(IMatcher LeftPunctuatorPropMatcher, IMatcher RightPunctuatorPropMatcher)
    {
        return new SqlEmptyArrayMatcher(LeftPunctuatorPropMatcher, RightPunctuatorPropMatcher);
    }
    public virtual IMatcher CreateSqlEmptyMultisetMatcher(IMatcher LeftPunctuatorPropMatcher, IMatcher RightPunctuatorPropMatcher)
    {
        return new SqlEmptyMultisetMatcher(LeftPunctuatorPropMatcher, RightPunctuatorPropMatcher);
    }
    public virtual IMatcher CreateSqlEmptySpecificationMatcher(ChoiceMatcher SpecificationPropMatcher)
    {
        return new SqlEmptySpecificationMatcher(SpecificationPropMatcher);
    }
    public virtual IMatcher CreateSqlEmptyStatMatcher()
    {
        return new SqlEmptyStatMatcher();
    }
    public virtual IMatcher CreateSqlEndTransactionMatcher()
    {
        return new SqlEndTransactionMatcher();
    }
    public virtual IMatcher CreateSqlExplainMatcher(IMatcher StatementPropMatcher)
    {
        return new SqlExplainMatcher(StatementPropMatcher);
    }
    public virtual IMatcher CreateSqlExtendedStatementNameMatcher(OptionMatcher ScopeOptionPropMatcher, IMatcher ValueSpecificationPropMatcher)
    {
        return new SqlExtendedStatementNameMatcher(ScopeOptionPropMatcher, ValueSpecificationPropMatcher);
    }
    /// <summary>
    /// Mixes three matcher kinds: FirstNextKeywordPropMatcher and RowRowsKeywordPropMatcher are any
    /// IMatcher, QuantityPropMatcher is an OptionMatcher, and OnlyPropMatcher is a ChoiceMatcher.
    /// All four are forwarded in declaration order.
    /// </summary>
    public virtual IMatcher CreateSqlFetchFirstClauseMatcher(IMatcher FirstNextKeywordPropMatcher, OptionMatcher QuantityPropMatcher, IMatcher RowRowsKeywordPropMatcher, ChoiceMatcher OnlyPropMatcher)
    {
        return new SqlFetchFirstClauseMatcher(FirstNextKeywordPropMatcher, QuantityPropMatcher, RowRowsKeywordPropMatcher, OnlyPropMatcher);
    }
    public virtual IMatcher CreateSqlFetchFirstQuantityMatcher(IMatcher RowCountPropMatcher, OptionMatcher PercentPropMatcher)
    {
        return new SqlFetchFirstQuantityMatcher(RowCountPropMatcher, PercentPropMatcher);
    }
    public virtual IMatcher CreateSqlFilterClauseMatcher(IMatcher WherePropMatcher)
    {
        return new SqlFilterClauseMatcher(WherePropMatcher);
    }
    /// <summary>
    /// The first parameter is a plain IMatcher and the other three are OptionMatcher, forwarded in
    /// the order ActionPropMatcher, LabelNamePropMatcher, WhenPropMatcher, ConditionPropMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlFlowInterruptionStatementMatcher(IMatcher ActionPropMatcher, OptionMatcher LabelNamePropMatcher, OptionMatcher WhenPropMatcher, OptionMatcher ConditionPropMatcher)
    {
        return new SqlFlowInterruptionStatementMatcher(ActionPropMatcher, LabelNamePropMatcher, WhenPropMatcher, ConditionPropMatcher);
    }
    public virtual IMatcher CreateSqlForUpdateMatcher(IMatcher LockStrengthPropMatcher, OptionMatcher OfPropMatcher, OptionMatcher ExprPropMatcher)
    {
        return new SqlForUpdateMatcher(LockStrengthPropMatcher, OfPropMatcher, ExprPropMatcher);
    }
    public virtual IMatcher CreateSqlGotoMatcher(IMatcher LabelPropMatcher)
    {
        return new SqlGotoMatcher(LabelPropMatcher);
    }
    /// <summary>
    /// Pairs a sequence matcher over SqlGroupingElement with an OptionMatcher for
    /// StrategyPropMatcher. CreateSqlGroupByWithStrategyMatcher just below builds a node from one
    /// keyword matcher, and a caller can supply its result here.
    /// </summary>
    public virtual IMatcher CreateSqlGroupByMatcher(ISeqMatcher<SqlGroupingElement> ColumnsPropMatcher, OptionMatcher StrategyPropMatcher)
    {
        return new SqlGroupByMatcher(ColumnsPropMatcher, StrategyPropMatcher);
    }
    public virtual IMatcher CreateSqlGroupByWithStrategyMatcher(IMatcher KeywordPropMatcher)
    {
        return new SqlGroupByWithStrategyMatcher(KeywordPropMatcher);
    }
    /// <summary>
    /// ConditionsPropMatcher is a sequence matcher over SqlExpr, so the having node is matched
    /// against a list of conditions rather than a single one.
    /// </summary>
    public virtual IMatcher CreateSqlHavingClauseMatcher(ISeqMatcher<SqlExpr> ConditionsPropMatcher)
    {
        return new SqlHavingClauseMatcher(ConditionsPropMatcher);
    }
    public virtual IMatcher CreateSqlHostParameterNameMatcher(IMatcher IdentifierPropMatcher)
    {
        return new SqlHostParameterNameMatcher(IdentifierPropMatcher);
    }
    public virtual IMatcher CreateSqlIdentifierPeriodAsteriskMatcher(IMatcher AsteriskedIdentPropMatcher)
    {
        return new SqlIdentifierPeriodAsteriskMatcher(AsteriskedIdentPropMatcher);
    }
    /// <summary>
    /// KeywPropMatcher is forwarded under that name as a plain IMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlIdentityColumnRestartOptionMatcher(IMatcher KeywPropMatcher)
    {
        return new SqlIdentityColumnRestartOptionMatcher(KeywPropMatcher);
    }
    public virtual IMatcher CreateSqlIfNotExistsMatcher(OptionMatcher NotPropMatcher)
    {
        return new SqlIfNotExistsMatcher(NotPropMatcher);
    }
    public virtual IMatcher CreateSqlImplicitlyTypedValueSpecificationMatcher(ChoiceMatcher SpecificationPropMatcher)
    {
        return new SqlImplicitlyTypedValueSpecificationMatcher(SpecificationPropMatcher);
    }
    public virtual IMatcher CreateSqlIncludeExcludeNullsMatcher(OptionMatcher IncludeExcludePropMatcher)
    {
        return new SqlIncludeExcludeNullsMatcher(IncludeExcludePropMatcher);
    }
    public virtual IMatcher CreateSqlIntervalFractionalPrecisionMatcher(IMatcher DigitPropMatcher)
    {
        return new SqlIntervalFractionalPrecisionMatcher(DigitPropMatcher);
    }
    /// <summary>
    /// StartPropMatcher accepts any IMatcher, while ToPropMatcher and EndPropMatcher are
    /// OptionMatcher. The constructor receives them as start, to, end.
    /// </summary>
    public virtual IMatcher CreateSqlIntervalQualifierMatcher(IMatcher StartPropMatcher, OptionMatcher ToPropMatcher, OptionMatcher EndPropMatcher)
    {
        return new SqlIntervalQualifierMatcher(StartPropMatcher, ToPropMatcher, EndPropMatcher);
    }
    /// <summary>
    /// Has the same parameter type and name as CreateSqlArgumentListMatcher, a sequence matcher
    /// over SqlArgumentBase, but constructs a SqlIntoMatcher instead.
    /// </summary>
    public virtual IMatcher CreateSqlIntoMatcher(ISeqMatcher<SqlArgumentBase> ArgumentsPropMatcher)
    {
        return new SqlIntoMatcher(ArgumentsPropMatcher);
    }
    /// <summary>
    /// ValueListPropMatcher matches a sequence of SqlRowValueExpression elements.
    /// </summary>
    public virtual IMatcher CreateSqlInValueListMatcher(ISeqMatcher<SqlRowValueExpression> ValueListPropMatcher)
    {
        return new SqlInValueListMatcher(ValueListPropMatcher);
    }
    public virtual IMatcher CreateSqlLanguageClauseMatcher(IMatcher LanguageNamePropMatcher)
    {
        return new SqlLanguageClauseMatcher(LanguageNamePropMatcher);
    }
    /// <summary>
    /// Forwards LanguagePropMatcher to SqlSpecificLanguageMatcher. CreateSqlLanguageClauseMatcher
    /// just above takes one IMatcher in the same way for SqlLanguageClauseMatcher.
    /// </summary>
    public virtual IMatcher CreateSqlSpecificLanguageMatcher(IMatcher LanguagePropMatcher)
    {
        return new SqlSpecificLanguageMatcher(LanguagePropMatcher);
    }
    /// <summary>
    /// Parameterless like the other property-less factories here, and it returns a new SqlLbMatcher
    /// on each call.
    /// </summary>
    public virtual IMatcher CreateSqlLbMatcher()
    {
        return new SqlLbMatcher();
    }
}
