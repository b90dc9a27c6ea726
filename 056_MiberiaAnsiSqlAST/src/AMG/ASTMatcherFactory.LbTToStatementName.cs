/*
 * Builds matcher objects for SQL syntax node types by delegating to the matching Sql…Matcher
 * constructor. Each virtual method takes the matchers for a node's parts, if it has any, and
 * forwards them unchanged and in the same order. The result is returned as an IMatcher, and a new
 * instance is allocated on every call. Larger matchers are composed by first creating matchers for
 * the parts and then passing them into these methods, since every return value fits any plain
 * IMatcher slot. The methods keep no state and do no argument checks, and because each is virtual
 * a derived factory can replace any one of them alone.
 */
namespace Miberia.AnsiSql.AST.AMG;

using static Miberia.AnsiSql.AST.AMG.MatcherProcessor;

public partial class ASTMatcherFactory
{

    /// <summary>
    /// Takes no part matchers, so the returned matcher's behaviour comes entirely from its own
    /// class; repeated calls never share an instance.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLbTMatcher()
    {
        return new SqlLbTMatcher();
    }
    /// <summary>
    /// The keyword matcher is forwarded as given; nothing here checks it for null, so whatever the
    /// constructor does with a null argument decides the outcome.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLengthUnitMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
    {
        return new SqlLengthUnitMatcher(KeywordPropMatcher);
    }

    /// <summary>
    /// Parameterless; a subclass overriding this changes only this node kind, since no other
    /// factory in this class calls it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLocatorIndicationMatcher()
    {
        return new SqlLocatorIndicationMatcher();
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlLockUpdateMatcher()
    {
        return new SqlLockUpdateMatcher();
    }
    /// <summary>
    /// The single slot is a plain IMatcher, so any matcher, including one built by another factory
    /// here, is accepted without conversion.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlModifiesOrReadsSQLMatcher(Zenletia.Common.Tools.Matching.IMatcher ModifiesOrReadsPropMatcher)
    {
        return new SqlModifiesOrReadsSQLMatcher(ModifiesOrReadsPropMatcher);
    }
    /// <summary>
    /// Argument order is part of the contract: the parameter-name matcher goes first and the
    /// expression matcher second, and both slots are plain IMatcher, so swapping them still
    /// compiles.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNamedArgumentMatcher(Zenletia.Common.Tools.Matching.IMatcher ParameterNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
    {
        return new SqlNamedArgumentMatcher(ParameterNamePropMatcher, ExprPropMatcher);
    }
    /// <summary>
    /// Only the name slot is a plain IMatcher; the equals and value slots are typed OptionMatcher,
    /// so a bare IMatcher must be converted by the caller before it fits there.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNameExprValueMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher)
    {
        return new SqlNameExprValueMatcher(NamePropMatcher, EqualPropMatcher, ValuePropMatcher);
    }
    /// <summary>
    /// The sequence matcher is typed over SqlName, so its element type is fixed at compile time; a
    /// sequence matcher over another element type is rejected by the compiler.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNameListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> NamesPropMatcher)
    {
        return new SqlNameListMatcher(NamesPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNotKeywordMatcher()
    {
        return new SqlNotKeywordMatcher();
    }
    /// <summary>
    /// The single slot is typed OptionMatcher rather than IMatcher, which narrows what a caller may
    /// pass.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNotNullClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher NotPropMatcher)
    {
        return new SqlNotNullClauseMatcher(NotPropMatcher);
    }
    /// <summary>
    /// Requires a ChoiceMatcher for its only slot; an ordinary IMatcher is not accepted here.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNullCallClauseMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ReturnsNullOrCalledPropMatcher)
    {
        return new SqlNullCallClauseMatcher(ReturnsNullOrCalledPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot, forwarded unchanged.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNullsFirstLastMatcher(Zenletia.Common.Tools.Matching.IMatcher NullDirecPropMatcher)
    {
        return new SqlNullsFirstLastMatcher(NullDirecPropMatcher);
    }

    /// <summary>
    /// Parameterless, like the factory after it; each still allocates its own instance per call.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNullStatementMatcher()
    {
        return new SqlNullStatementMatcher();
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNullStrictClauseMatcher()
    {
        return new SqlNullStrictClauseMatcher();

    }

    /// <summary>
    /// This and the two factories after it take no arguments; overriding one does not affect the
    /// others, because each constructs a different class.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlNullTreatmentMatcher()
    {
        return new SqlNullTreatmentMatcher();
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRespectNullsMatcher()
    {
        return new SqlRespectNullsMatcher();
    }

    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlIgnoreNullsMatcher()
    {
        return new SqlIgnoreNullsMatcher();
    }
    /// <summary>
    /// Three slots in order: an OptionMatcher, an ISeqMatcher over SqlName, then another
    /// OptionMatcher; the two outer slots share a type, so swapping them compiles silently.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlOfColumnsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> ColumnNamesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher)
    {
        return new SqlOfColumnsMatcher(LparPropMatcher, ColumnNamesPropMatcher, RparPropMatcher);
    }
    /// <summary>
    /// Parameterless factory; the returned matcher carries no part matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlOrReplaceMatcher()
    {
        return new SqlOrReplaceMatcher();
    }
    /// <summary>
    /// The single keyword slot is a plain IMatcher passed straight through.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlOverrideClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher UserSystemKeywordPropMatcher)
    {
        return new SqlOverrideClauseMatcher(UserSystemKeywordPropMatcher);
    }
    /// <summary>
    /// The mode and name slots are OptionMatcher while the column type slot is a plain IMatcher;
    /// the constructor receives them in exactly this order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParameterDeclarationValueMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ParameterModePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ColumnTypePropMatcher)
    {
        return new SqlParameterDeclarationValueMatcher(ParameterModePropMatcher, NamePropMatcher, ColumnTypePropMatcher);
    }
    /// <summary>
    /// First of three parameterless factories, each building a separate class, so each one can be
    /// overridden on its own.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInParameterModeMatcher()
    {
        return new SqlInParameterModeMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlOutParameterModeMatcher()
    {
        return new SqlOutParameterModeMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlInOutParameterModeMatcher()
    {
        return new SqlInOutParameterModeMatcher();
    }
    /// <summary>
    /// Same parameter list as the factory below it but a different constructed class; since both
    /// return IMatcher, calling the wrong one is not caught by the compiler.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParameterStyleClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher StyleKeywordPropMatcher)
    {
        return new SqlParameterStyleClauseMatcher(StyleKeywordPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParameterStyleKeywordMatcher(Zenletia.Common.Tools.Matching.IMatcher StyleKeywordPropMatcher)
    {
        return new SqlParameterStyleKeywordMatcher(StyleKeywordPropMatcher);
    }
    /// <summary>
    /// The sequence matcher must be typed over SqlClause.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParenthesizedClauseSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlClause> ClausesPropMatcher)
    {
        return new SqlParenthesizedClauseSequenceMatcher(ClausesPropMatcher);
    }
    /// <summary>
    /// Unlike the name-list factory, which takes an ISeqMatcher, this slot is a plain IMatcher, so
    /// it also accepts a matcher returned by CreateSqlNameListMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlParenthesizedNameListMatcher(Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher)
    {
        return new SqlParenthesizedNameListMatcher(NameListPropMatcher);
    }
    /// <summary>
    /// The parameter name is kept as spelled; only its position matters to the constructor call.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPeriodAsteriskedIdentifierMatcher(Zenletia.Common.Tools.Matching.IMatcher AsteriskedIdenfitierPropMatcher)
    {
        return new SqlPeriodAsteriskedIdentifierMatcher(AsteriskedIdenfitierPropMatcher);
    }
    /// <summary>
    /// Parameterless; holds no part matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPeriodSystemTimeMatcher()
    {
        return new SqlPeriodSystemTimeMatcher();
    }
    /// <summary>
    /// One plain IMatcher slot forwarded unchanged.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPeriodIdentifierMatcher(Zenletia.Common.Tools.Matching.IMatcher IdentPropMatcher)
    {
        return new SqlPeriodIdentifierMatcher(IdentPropMatcher);
    }

    /// <summary>
    /// The function slot must be a ChoiceMatcher and the second slot an OptionMatcher, so neither
    /// accepts a bare IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAggregateExpressionAsMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher FunctionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher)
    {
        return new SqlAggregateExpressionAsMatcher(FunctionPropMatcher, AasPropMatcher);
    }
    /// <summary>
    /// Slots in order: IMatcher, ChoiceMatcher, IMatcher; the first and third share a type, so
    /// exchanging them would compile.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlAliasedAggregateFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher AggrFunctionNamePropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher AggrFunctionTargetPropMatcher, Zenletia.Common.Tools.Matching.IMatcher AsAggrAliasPropMatcher)
    {
        return new SqlAliasedAggregateFunctionMatcher(AggrFunctionNamePropMatcher, AggrFunctionTargetPropMatcher, AsAggrAliasPropMatcher);
    }

    /// <summary>
    /// Both slots are plain IMatcher, so results of other factories here, such as the pivot column
    /// or in-clause factories, can be passed in directly.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotForClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InClausePropMatcher)
    {
        return new SqlPivotForClauseMatcher(ColumnsPropMatcher, InClausePropMatcher);
    }
    /// <summary>
    /// Requires a ChoiceMatcher for its only slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotInClauseMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ItemsOrSubqueryPropMatcher)
    {
        return new SqlPivotInClauseMatcher(ItemsOrSubqueryPropMatcher);
    }
    /// <summary>
    /// An IMatcher for the expression followed by an OptionMatcher, in that order.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotInItemMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher)
    {
        return new SqlPivotInItemMatcher(ExprPropMatcher, AasPropMatcher);
    }
    /// <summary>
    /// The sequence element type is the interface ISqlPivotInItem rather than a concrete class.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotInItemSequenceMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlPivotInItem> ItemsPropMatcher)
    {
        return new SqlPivotInItemSequenceMatcher(ItemsPropMatcher);
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotNameColumnListMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnsPropMatcher)
    {
        return new SqlPivotNameColumnListMatcher(ColumnsPropMatcher);
    }
    /// <summary>
    /// Six slots in order: IMatcher, ISeqMatcher over SqlAggregateExpressionAs, IMatcher, then
    /// three OptionMatcher; the last three share one type, so their order is checked only by
    /// position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotOperationMatcher(Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlAggregateExpressionAs> AggregateFunctionListPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ForPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WithAggregateFunctionListPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsDerivedTableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DerivedColumnListPropMatcher)
    {
        return new SqlPivotOperationMatcher(PivotUnpivotPropMatcher, AggregateFunctionListPropMatcher, ForPropMatcher, WithAggregateFunctionListPropMatcher, AsDerivedTableNamePropMatcher, DerivedColumnListPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotSingleColumnMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnPropMatcher)
    {
        return new SqlPivotSingleColumnMatcher(ColumnPropMatcher);
    }
    /// <summary>
    /// Two plain IMatcher slots, table reference first and pivot/unpivot second; swapping them
    /// compiles.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPivotUnpivotTableReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher TableReferencePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotPropMatcher)
    {
        return new SqlPivotUnpivotTableReferenceMatcher(TableReferencePropMatcher, PivotUnpivotPropMatcher);
    }
    /// <summary>
    /// Also six slots, but laid out differently from the pivot factory: IMatcher, OptionMatcher,
    /// ChoiceMatcher, IMatcher, then two OptionMatcher, so argument lists cannot be reused between
    /// the two.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlUnpivotOperationMatcher(Zenletia.Common.Tools.Matching.IMatcher PivotUnpivotPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IncludeExcludePropMatcher, Zenletia.Common.Tools.Matching.ChoiceMatcher UnpivotedColumnsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ForPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsDerivedTableNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DerivedColumnListPropMatcher)
    {
        return new SqlUnpivotOperationMatcher(PivotUnpivotPropMatcher, IncludeExcludePropMatcher, UnpivotedColumnsPropMatcher, ForPropMatcher, AsDerivedTableNamePropMatcher, DerivedColumnListPropMatcher);
    }
    /// <summary>
    /// The sequence matcher must be typed over SqlAliasedAggregateFunction.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlWithAggregateFunctionListMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlAliasedAggregateFunction> AggrFunctionListPropMatcher)
    {
        return new SqlWithAggregateFunctionListMatcher(AggrFunctionListPropMatcher);
    }
    /// <summary>
    /// Parameterless, like the factory after it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPreserveCommitActionMatcher()
    {
        return new SqlPreserveCommitActionMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlPrimaryKeyMatcher()
    {
        return new SqlPrimaryKeyMatcher();
    }
    /// <summary>
    /// Takes a ChoiceMatcher as its only argument.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlQualifiedAsteriskMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher QualifiedAsteriskPropMatcher)
    {
        return new SqlQualifiedAsteriskMatcher(QualifiedAsteriskPropMatcher);
    }
    /// <summary>
    /// The owner matcher comes first and the member matcher second; both are plain IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlQualifiedExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher OwnerPropMatcher, Zenletia.Common.Tools.Matching.IMatcher MemberPropMatcher)
    {
        return new SqlQualifiedExpressionMatcher(OwnerPropMatcher, MemberPropMatcher);
    }
    /// <summary>
    /// Parameterless; this and the next factory differ only in the class they construct.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRbMatcher()
    {
        return new SqlRbMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRbtMatcher()
    {
        return new SqlRbtMatcher();
    }
    /// <summary>
    /// Parameterless, as is the factory after it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReadOnlyMatcher()
    {
        return new SqlReadOnlyMatcher();
    }
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRecursiveMatcher()
    {
        return new SqlRecursiveMatcher();
    }

    /// <summary>
    /// A plain IMatcher for the keyword, then a sequence matcher typed over SqlSearchOderName, the
    /// element class as it is spelled.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRecursiveSearchOrderMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<SqlSearchOderName> ColumnNamesPropMatcher)
    {
        return new SqlRecursiveSearchOrderMatcher(KeywordPropMatcher, ColumnNamesPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSearchOderNameMatcher(Zenletia.Common.Tools.Matching.IMatcher ColumnNamePropMatcher)
    {
        return new SqlSearchOderNameMatcher(ColumnNamePropMatcher);
    }
    /// <summary>
    /// The single argument slot is a plain IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRepeatableClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgumentPropMatcher)
    {
        return new SqlRepeatableClauseMatcher(ArgumentPropMatcher);
    }
    /// <summary>
    /// Parameterless factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRestrictOptionMatcher()
    {
        return new SqlRestrictOptionMatcher();
    }
    /// <summary>
    /// The row-count slot is required as an IMatcher, while the keyword slot must be an
    /// OptionMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlResultOffsetClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher OffsetRowCountPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher)
    {
        return new SqlResultOffsetClauseMatcher(OffsetRowCountPropMatcher, KeywordPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReturnBehaviorClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ReturnBehaviorKeywordPropMatcher)
    {
        return new SqlReturnBehaviorClauseMatcher(ReturnBehaviorKeywordPropMatcher);
    }
    /// <summary>
    /// Parameterless factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReturningContentMatcher()
    {
        return new SqlReturningContentMatcher();
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReturnsClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher ReturnsTypePropMatcher)
    {
        return new SqlReturnsClauseMatcher(ReturnsTypePropMatcher);
    }
    /// <summary>
    /// A plain IMatcher for the data type, then an OptionMatcher; a result of
    /// CreateSqlLocatorIndicationMatcher is an IMatcher, so it needs converting before it fits the
    /// second slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReturnsDataTypeMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LocatorIndicationPropMatcher)
    {
        return new SqlReturnsDataTypeMatcher(DataTypePropMatcher, LocatorIndicationPropMatcher);
    }
    /// <summary>
    /// Parameterless factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlReturnsNullMatcher()
    {
        return new SqlReturnsNullMatcher();
    }

    /// <summary>
    /// An OptionMatcher first, then a sequence matcher whose elements are typed by the interface
    /// ISqlRollbackOption.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRollbackMatcher(Zenletia.Common.Tools.Matching.OptionMatcher WorkOrTransactionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlRollbackOption> OptionsPropMatcher)
    {
        return new SqlRollbackMatcher(WorkOrTransactionPropMatcher, OptionsPropMatcher);
    }
    /// <summary>
    /// An OptionMatcher for the start, then a plain IMatcher for the options.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineBodyDefinitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher RoutineStartPropMatcher, Zenletia.Common.Tools.Matching.IMatcher RoutineOptionsPropMatcher)
    {
        return new SqlRoutineBodyDefinitionMatcher(RoutineStartPropMatcher, RoutineOptionsPropMatcher);
    }
    /// <summary>
    /// The sequence element type is ISqlStatement, so this matcher nests statement-level matchers.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineBodyDollarQuoteMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlStatement> StatementsPropMatcher)
    {
        return new SqlRoutineBodyDollarQuoteMatcher(StatementsPropMatcher);
    }
    /// <summary>
    /// The sequence matcher must be typed over SqlExpr.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineBodyLiteralMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlExpr> LiteralsPropMatcher)
    {
        return new SqlRoutineBodyLiteralMatcher(LiteralsPropMatcher);
    }
    /// <summary>
    /// Parameterless factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineBodyStartAsMatcher()
    {
        return new SqlRoutineBodyStartAsMatcher();
    }
    /// <summary>
    /// The name slot is a plain IMatcher and the argument-list slot an OptionMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineInvocationMatcher(Zenletia.Common.Tools.Matching.IMatcher RoutineNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ArgumentListPropMatcher)
    {
        return new SqlRoutineInvocationMatcher(RoutineNamePropMatcher, ArgumentListPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlRoutineSpecMatcher(Zenletia.Common.Tools.Matching.IMatcher ProcedureStatementPropMatcher)
    {
        return new SqlRoutineSpecMatcher(ProcedureStatementPropMatcher);
    }
    /// <summary>
    /// The first slot is an OptionMatcher and the second a plain IMatcher; the parameter names
    /// differ in casing but are forwarded by position.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSavepointClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SavepointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SavePointSpecifierPropMatcher)
    {
        return new SqlSavepointClauseMatcher(SavepointPropMatcher, SavePointSpecifierPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSavepointLevelIndicationMatcher(Zenletia.Common.Tools.Matching.IMatcher NewOrOldPropMatcher)
    {
        return new SqlSavepointLevelIndicationMatcher(NewOrOldPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot, forwarded unchanged.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSavepointStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher SavepointSpecifierPropMatcher)
    {
        return new SqlSavepointStatementMatcher(SavepointSpecifierPropMatcher);
    }
    /// <summary>
    /// Character slot first and path slot second, with only the second optional; the factory
    /// further down reverses both the order and which slot is optional.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaCharacterPathMatcher(Zenletia.Common.Tools.Matching.IMatcher CharacterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PathPropMatcher)
    {
        return new SqlSchemaCharacterPathMatcher(CharacterPropMatcher, PathPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaCharacterSetSpecificationMatcher(Zenletia.Common.Tools.Matching.IMatcher CharacterSetPropMatcher)
    {
        return new SqlSchemaCharacterSetSpecificationMatcher(CharacterSetPropMatcher);
    }
    /// <summary>
    /// The schema-name slot is an OptionMatcher and the authorization slot a plain IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaNameAuthorizationClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SchemaNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher AuthorizationIdentifierPropMatcher)
    {
        return new SqlSchemaNameAuthorizationClauseMatcher(SchemaNamePropMatcher, AuthorizationIdentifierPropMatcher);
    }
    /// <summary>
    /// The same optional schema-name slot as above, without the authorization part.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaNameClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SchemaNamePropMatcher)
    {
        return new SqlSchemaNameClauseMatcher(SchemaNamePropMatcher);
    }
    /// <summary>
    /// Mirrors the character-path factory: path first as a plain IMatcher and character second as
    /// an OptionMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaPathCharacterMatcher(Zenletia.Common.Tools.Matching.IMatcher PathPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CharacterPropMatcher)
    {
        return new SqlSchemaPathCharacterMatcher(PathPropMatcher, CharacterPropMatcher);
    }
    /// <summary>
    /// The sequence matcher is typed over SqlName, like the name-list factory.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSchemaPathSpecificationMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<SqlName> SchemaSequencePropMatcher)
    {
        return new SqlSchemaPathSpecificationMatcher(SchemaSequencePropMatcher);
    }
    /// <summary>
    /// Two plain IMatcher slots, search order first and sequence column second.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSearchClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher RecursiveSearchOrderPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SequenceColumnPropMatcher)
    {
        return new SqlSearchClauseMatcher(RecursiveSearchOrderPropMatcher, SequenceColumnPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSearchConditionMatcher(Zenletia.Common.Tools.Matching.IMatcher BooleanValueExpressionPropMatcher)
    {
        return new SqlSearchConditionMatcher(BooleanValueExpressionPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSequenceGeneratorDataTypeOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher)
    {
        return new SqlSequenceGeneratorDataTypeOptionMatcher(DataTypePropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSetBasicSequenceGeneratorOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher SequenceGeneratorPropMatcher)
    {
        return new SqlSetBasicSequenceGeneratorOptionMatcher(SequenceGeneratorPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSetFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher ArgListPropMatcher)
    {
        return new SqlSetFunctionMatcher(ArgListPropMatcher);
    }
    /// <summary>
    /// Requires a ChoiceMatcher for its only slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSetIdentityColumnGenerationClauseMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher AlwaysOrDefaultPropMatcher)
    {
        return new SqlSetIdentityColumnGenerationClauseMatcher(AlwaysOrDefaultPropMatcher);
    }
    /// <summary>
    /// Five slots: IMatcher, an ISeqMatcher typed over ISqlQuery, then three OptionMatcher; the
    /// last three share a type, so their order rests on position alone.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSetOperationMatcher(Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlQuery> PartsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher)
    {
        return new SqlSetOperationMatcher(LeftPropMatcher, PartsPropMatcher, OrderByPropMatcher, ResultOffsetPropMatcher, FetchFirstClausePropMatcher);
    }
    /// <summary>
    /// The operator matcher comes first and the query matcher second, both plain IMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSetOperationPartMatcher(Zenletia.Common.Tools.Matching.IMatcher OperatorPropMatcher, Zenletia.Common.Tools.Matching.IMatcher QueryPropMatcher)
    {
        return new SqlSetOperationPartMatcher(OperatorPropMatcher, QueryPropMatcher);
    }
    /// <summary>
    /// This and the three simple-value-specification factories after it build separate classes;
    /// only the keyword variant takes no argument.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSimpleValueSpecificationHostParameterNameMatcher(Zenletia.Common.Tools.Matching.IMatcher HostParameterNamePropMatcher)
    {
        return new SqlSimpleValueSpecificationHostParameterNameMatcher(HostParameterNamePropMatcher);
    }
    /// <summary>
    /// Parameterless, unlike the other simple-value-specification factories around it.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSimpleValueSpecificationKeywordMatcher()
    {
        return new SqlSimpleValueSpecificationKeywordMatcher();
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSimpleValueSpecificationLiteralMatcher(Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher)
    {
        return new SqlSimpleValueSpecificationLiteralMatcher(LiteralPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSimpleValueSpecificationNameMatcher(Zenletia.Common.Tools.Matching.IMatcher ParameterReferencePropMatcher)
    {
        return new SqlSimpleValueSpecificationNameMatcher(ParameterReferencePropMatcher);
    }
    /// <summary>
    /// Both slots are OptionMatcher, so swapping keyword and precision compiles.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSingleDateTimeFieldMatcher(Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IntervalPrecisionPropMatcher)
    {
        return new SqlSingleDateTimeFieldMatcher(KeywordPropMatcher, IntervalPrecisionPropMatcher);
    }
    /// <summary>
    /// One plain IMatcher slot.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlSpecificNameMatcher(Zenletia.Common.Tools.Matching.IMatcher SpecificNamePropMatcher)
    {
        return new SqlSpecificNameMatcher(SpecificNamePropMatcher);
    }
    /// <summary>
    /// The only slot must be a ChoiceMatcher.
    /// </summary>
    public virtual Zenletia.Common.Tools.Matching.IMatcher CreateSqlStatementNameMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher StNamePropMatcher)
    {
        return new SqlStatementNameMatcher(StNamePropMatcher);
    }
}
