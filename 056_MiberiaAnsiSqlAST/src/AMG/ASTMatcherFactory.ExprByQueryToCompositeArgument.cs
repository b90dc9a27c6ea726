/*
 * Builds matcher objects for SQL syntax-tree nodes. Each public virtual method takes the matchers
 * for one node's properties and passes them unchanged, in the same order, to the constructor of
 * the like-named nested type in MatcherProcessor. It then returns the new object typed only as
 * IMatcher. Callers build a larger pattern bottom-up: they create the property matchers first and
 * hand them to the method for the enclosing node. The methods keep no state and share none, so
 * they can be called in any order, and each call allocates a fresh matcher. Because every method
 * is virtual, a derived factory can replace the matcher for any single node kind and inherit the
 * rest.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.Tools.Matching;
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Both parameters are plain IMatcher, with the keyword first and the subquery second.
        /// Swapping them, at a call site or in the constructor call, would still compile but would
        /// test each property against the other's matcher.
        /// </summary>
        public virtual IMatcher CreateSqlExprByQueryMatcher(IMatcher KeywordPropMatcher, IMatcher SubqueryPropMatcher)
        {
            return new MatcherProcessor.SqlExprByQueryMatcher(KeywordPropMatcher, SubqueryPropMatcher);
        }

        /// <summary>
        /// No argument is checked here: a null value or collate matcher reaches the constructor as
        /// given, so null handling rests entirely with the constructed type.
        /// </summary>
        public virtual IMatcher CreateSqlExprCollateMatcher(IMatcher ValuePropMatcher, IMatcher CollatePropMatcher)
        {
            return new MatcherProcessor.SqlExprCollateMatcher(ValuePropMatcher, CollatePropMatcher);
        }

        /// <summary>
        /// A new object is allocated on every call, even for the same ExpressionPropMatcher. Two
        /// results are therefore distinct references, and reference comparison between them is
        /// false unless the nested type defines its own equality.
        /// </summary>
        public virtual IMatcher CreateSqlExprOuterJoinMatcher(IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.SqlExprOuterJoinMatcher(ExpressionPropMatcher);
        }

        /// <summary>
        /// To change how this node kind is matched without touching the callers that go through the
        /// factory, override this method in a derived factory.
        /// </summary>
        public virtual IMatcher CreateSqlExprSMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlExprSMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// SetQuantifierPropMatcher is typed OptionMatcher rather than IMatcher, so only an
        /// OptionMatcher fits that slot, while the value expression accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreateSqlGeneralSetFunctionMatcher(OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher)
        {
            return new MatcherProcessor.SqlGeneralSetFunctionMatcher(SetQuantifierPropMatcher, ValueExpressionPropMatcher);
        }

        /// <summary>
        /// Same shape as the previous method, plus a leading matcher for the computational
        /// operation. The three arguments keep their positions, so the OptionMatcher stays in the
        /// middle slot in both the signature and the constructor call.
        /// </summary>
        public virtual IMatcher CreateSqlGeneralSetFunctionAnsiMatcher(IMatcher ComputationalOperationPropMatcher, OptionMatcher SetQuantifierPropMatcher, IMatcher ValueExpressionPropMatcher)
        {
            return new MatcherProcessor.SqlGeneralSetFunctionAnsiMatcher(ComputationalOperationPropMatcher, SetQuantifierPropMatcher, ValueExpressionPropMatcher);
        }

        public virtual IMatcher CreateSqlInterpolationExprMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlInterpolationExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The expression matcher comes first and the interval qualifier second. Both are IMatcher,
        /// so position alone ties each one to its property.
        /// </summary>
        public virtual IMatcher CreateSqlIntervalExprMatcher(IMatcher ExprPropMatcher, IMatcher IntervalQualifierPropMatcher)
        {
            return new MatcherProcessor.SqlIntervalExprMatcher(ExprPropMatcher, IntervalQualifierPropMatcher);
        }

        /// <summary>
        /// The NOT part is the only OptionMatcher among the three; the predicand and the TrueFalse
        /// property both take plain IMatcher arguments.
        /// </summary>
        public virtual IMatcher CreateSqlIsTrueFalsePredicateMatcher(IMatcher PredicandPropMatcher, OptionMatcher NotPropMatcher, IMatcher TrueFalsePropMatcher)
        {
            return new MatcherProcessor.SqlIsTrueFalsePredicateMatcher(PredicandPropMatcher, NotPropMatcher, TrueFalsePropMatcher);
        }

        public virtual IMatcher CreateSqlMemberAccessExprMatcher(IMatcher OwnerPropMatcher, IMatcher MemberPropMatcher)
        {
            return new MatcherProcessor.SqlMemberAccessExprMatcher(OwnerPropMatcher, MemberPropMatcher);
        }

        /// <summary>
        /// The array elements are matched by an ISeqMatcher&lt;SqlExpr&gt; rather than an IMatcher.
        /// It sits between the two punctuator matchers in the same left, elements, right order the
        /// constructor receives.
        /// </summary>
        public virtual IMatcher CreateSqlMultiSetExpressionMatcher(IMatcher LeftPunctuatorPropMatcher, ISeqMatcher<SqlExpr> ArrayElementsPropMatcher, IMatcher RightPunctuatorPropMatcher)
        {
            return new MatcherProcessor.SqlMultiSetExpressionMatcher(LeftPunctuatorPropMatcher, ArrayElementsPropMatcher, RightPunctuatorPropMatcher);
        }

        public virtual IMatcher CreateSqlNameReplacementExprMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlNameReplacementExprMatcher(NamePropMatcher);
        }

        /// <summary>
        /// The argument list is passed as a single IMatcher, not as an ISeqMatcher like the array
        /// elements above, so any IMatcher can stand for the whole list.
        /// </summary>
        public virtual IMatcher CreateSqlNewExprMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher)
        {
            return new MatcherProcessor.SqlNewExprMatcher(NamePropMatcher, ArgumentListPropMatcher);
        }

        /// <summary>
        /// Only the qualified name is matched here; the factory adds nothing around it.
        /// </summary>
        public virtual IMatcher CreateSqlNextValueExprMatcher(IMatcher QualifiedNamePropMatcher)
        {
            return new MatcherProcessor.SqlNextValueExprMatcher(QualifiedNamePropMatcher);
        }

        public virtual IMatcher CreateSqlNLiteralExprMatcher(IMatcher LiteralValuePropMatcher)
        {
            return new MatcherProcessor.SqlNLiteralExprMatcher(LiteralValuePropMatcher);
        }

        public virtual IMatcher CreateSqlOnOffExprMatcher(IMatcher KeywordValuePropMatcher)
        {
            return new MatcherProcessor.SqlOnOffExprMatcher(KeywordValuePropMatcher);
        }

        /// <summary>
        /// Wraps exactly one expression matcher, like the other single-property methods. The
        /// returned IMatcher exposes none of its constructor arguments through this signature.
        /// </summary>
        public virtual IMatcher CreateSqlExprOutMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlExprOutMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSqlOverExpressionMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlOverExpressionMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Takes five matchers: text, substring and start position as IMatcher, then the FOR and
        /// USING clause matchers as OptionMatcher. Example: passing a, b, c, d, e constructs
        /// SqlOverlayFunctionMatcher(a, b, c, d, e). An IMatcher argument cannot land in the last
        /// two slots without compile errors, but d and e could be swapped with each other
        /// unnoticed.
        /// </summary>
        public virtual IMatcher CreateSqlOverlayFunctionMatcher(IMatcher TextPropMatcher, IMatcher SubStringPropMatcher, IMatcher StartPositionPropMatcher, OptionMatcher ForClausePropMatcher, OptionMatcher UsingClausePropMatcher)
        {
            return new MatcherProcessor.SqlOverlayFunctionMatcher(TextPropMatcher, SubStringPropMatcher, StartPositionPropMatcher, ForClausePropMatcher, UsingClausePropMatcher);
        }

        public virtual IMatcher CreateSqlOverlayUsingExpressionMatcher(IMatcher LengthUnitPropMatcher)
        {
            return new MatcherProcessor.SqlOverlayUsingExpressionMatcher(LengthUnitPropMatcher);
        }

        /// <summary>
        /// The single parameter here is an ISeqMatcher&lt;SqlExpr&gt;, not an IMatcher. A
        /// parenthesized node is therefore described by the same matcher kind used for multiset
        /// elements and value lists.
        /// </summary>
        public virtual IMatcher CreateSqlParenthesizedExprMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
        {
            return new MatcherProcessor.SqlParenthesizedExprMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// Only Expr1PropMatcher is a plain IMatcher. UsingPropMatcher and
        /// CharLenghtUnitPropMatcher are both OptionMatcher and sit next to each other, so
        /// exchanging them would compile silently.
        /// </summary>
        public virtual IMatcher CreateSqlPositionExpressionMatcher(IMatcher Expr1PropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher CharLenghtUnitPropMatcher)
        {
            return new MatcherProcessor.SqlPositionExpressionMatcher(Expr1PropMatcher, UsingPropMatcher, CharLenghtUnitPropMatcher);
        }

        /// <summary>
        /// Left precedes right in both the parameters and the constructor arguments. Since both are
        /// IMatcher, keeping that order is what matches the owner side and the member side
        /// correctly.
        /// </summary>
        public virtual IMatcher CreateSqlQualifiedNameExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.SqlQualifiedNameExprMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSqlRowValueExpressionLiteralMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.SqlRowValueExpressionLiteralMatcher(LiteralPropMatcher);
        }

        public virtual IMatcher CreateSqlSingleNameExprMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlSingleNameExprMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateSqlTreatExprMatcher(IMatcher ExprPropMatcher, IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlTreatExprMatcher(ExprPropMatcher, NamePropMatcher);
        }

        public virtual IMatcher CreateSqlTrimFunctionMatcher(IMatcher OperandsPropMatcher)
        {
            return new MatcherProcessor.SqlTrimFunctionMatcher(OperandsPropMatcher);
        }

        /// <summary>
        /// The specification is an OptionMatcher and the source is a plain IMatcher, so only the
        /// source slot accepts an arbitrary matcher.
        /// </summary>
        public virtual IMatcher CreateSqlTrimOperandsMatcher(OptionMatcher SpecificationPropMatcher, IMatcher SourcePropMatcher)
        {
            return new MatcherProcessor.SqlTrimOperandsMatcher(SpecificationPropMatcher, SourcePropMatcher);
        }

        /// <summary>
        /// All three parameters are OptionMatcher, so the compiler cannot detect a reordering among
        /// specification, character and FROM.
        /// </summary>
        public virtual IMatcher CreateSqlTrimOperandsSpecMatcher(OptionMatcher SpecificationPropMatcher, OptionMatcher CharacterPropMatcher, OptionMatcher FromPropMatcher)
        {
            return new MatcherProcessor.SqlTrimOperandsSpecMatcher(SpecificationPropMatcher, CharacterPropMatcher, FromPropMatcher);
        }

        /// <summary>
        /// Takes no arguments, so the constructed matcher is given no sub-matchers. Each call still
        /// allocates a new instance rather than reusing a shared one.
        /// </summary>
        public virtual IMatcher CreateSqlLeadingTrimSpecificationMatcher()
        {
            return new MatcherProcessor.SqlLeadingTrimSpecificationMatcher();
        }

        public virtual IMatcher CreateSqlTrailingTrimSpecificationMatcher()
        {
            return new MatcherProcessor.SqlTrailingTrimSpecificationMatcher();
        }

        public virtual IMatcher CreateSqlBothTrimSpecificationMatcher()
        {
            return new MatcherProcessor.SqlBothTrimSpecificationMatcher();
        }

        /// <summary>
        /// The argument list is one IMatcher and WITH ORDINALITY is an OptionMatcher, passed in
        /// that order.
        /// </summary>
        public virtual IMatcher CreateSqlUnnestFunctionMatcher(IMatcher ArgListPropMatcher, OptionMatcher WithOrdinalityPropMatcher)
        {
            return new MatcherProcessor.SqlUnnestFunctionMatcher(ArgListPropMatcher, WithOrdinalityPropMatcher);
        }

        public virtual IMatcher CreateSqlUsingExpressionMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlUsingExpressionMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSqlValueExpressionIntervalMatcher(IMatcher ValueExpressionPrimaryPropMatcher, IMatcher IntervalQualifierPropMatcher)
        {
            return new MatcherProcessor.SqlValueExpressionIntervalMatcher(ValueExpressionPrimaryPropMatcher, IntervalQualifierPropMatcher);
        }

        /// <summary>
        /// Both parameters are OptionMatcher, so orientation and FROM/IN must stay in these
        /// positions to reach the right properties.
        /// </summary>
        public virtual IMatcher CreateSqlCursorFetchOrientationMatcher(OptionMatcher OrientationPropMatcher, OptionMatcher FromOrInPropMatcher)
        {
            return new MatcherProcessor.SqlCursorFetchOrientationMatcher(OrientationPropMatcher, FromOrInPropMatcher);
        }

        public virtual IMatcher CreateSqlFetchAllMatcher()
        {
            return new MatcherProcessor.SqlFetchAllMatcher();
        }

        public virtual IMatcher CreateSqlFetchFirstMatcher()
        {
            return new MatcherProcessor.SqlFetchFirstMatcher();
        }

        public virtual IMatcher CreateSqlFetchLastMatcher()
        {
            return new MatcherProcessor.SqlFetchLastMatcher();
        }

        /// <summary>
        /// Unlike the neighbouring fetch-orientation methods, which take no arguments, this one
        /// carries a name matcher.
        /// </summary>
        public virtual IMatcher CreateSqlFetchNameMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlFetchNameMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateSqlFetchNextMatcher()
        {
            return new MatcherProcessor.SqlFetchNextMatcher();
        }

        public virtual IMatcher CreateSqlFetchPriorMatcher()
        {
            return new MatcherProcessor.SqlFetchPriorMatcher();
        }

        /// <summary>
        /// The reference is a plain IMatcher and the simple value specification an OptionMatcher,
        /// forwarded in the same order.
        /// </summary>
        public virtual IMatcher CreateSqlFetchReferenceMatcher(IMatcher ReferencePropMatcher, OptionMatcher SimpleValueSpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlFetchReferenceMatcher(ReferencePropMatcher, SimpleValueSpecificationPropMatcher);
        }

        /// <summary>
        /// The fetch target is the only plain IMatcher, sitting between two OptionMatcher arguments
        /// for orientation and action.
        /// </summary>
        public virtual IMatcher CreateSqlFetchStatementMatcher(OptionMatcher OrientationFromPropMatcher, IMatcher FetchTargetPropMatcher, OptionMatcher ActionPropMatcher)
        {
            return new MatcherProcessor.SqlFetchStatementMatcher(OrientationFromPropMatcher, FetchTargetPropMatcher, ActionPropMatcher);
        }

        public virtual IMatcher CreateSqlFetchStatementIntoMatcher(IMatcher IntoPropMatcher)
        {
            return new MatcherProcessor.SqlFetchStatementIntoMatcher(IntoPropMatcher);
        }

        public virtual IMatcher CreateSqlForKeywordPeriodAsMatcher(IMatcher SystemTimePropMatcher, IMatcher PointInTimePropMatcher)
        {
            return new MatcherProcessor.SqlForKeywordPeriodAsMatcher(SystemTimePropMatcher, PointInTimePropMatcher);
        }

        /// <summary>
        /// SystemTime and Expression are plain IMatcher, with the keyword OptionMatcher between
        /// them, mirroring the constructor's parameter order.
        /// </summary>
        public virtual IMatcher CreateSqlForKeywordPeriodBetweenMatcher(IMatcher SystemTimePropMatcher, OptionMatcher KeywordPropMatcher, IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.SqlForKeywordPeriodBetweenMatcher(SystemTimePropMatcher, KeywordPropMatcher, ExpressionPropMatcher);
        }

        /// <summary>
        /// The two point-in-time matchers share the IMatcher type, so PointInTime1 must stay before
        /// PointInTime2 or the bounds would be matched the wrong way round.
        /// </summary>
        public virtual IMatcher CreateSqlForKeywordPeriodFromMatcher(IMatcher SystemTimePropMatcher, IMatcher PointInTime1PropMatcher, IMatcher PointInTime2PropMatcher)
        {
            return new MatcherProcessor.SqlForKeywordPeriodFromMatcher(SystemTimePropMatcher, PointInTime1PropMatcher, PointInTime2PropMatcher);
        }

        /// <summary>
        /// FROM is an OptionMatcher, and the tables are matched through an
        /// ISeqMatcher&lt;SqlFromElement&gt;, whose element type differs from the SqlExpr sequences
        /// used for expressions.
        /// </summary>
        public virtual IMatcher CreateSqlFromClauseMatcher(OptionMatcher FromPropMatcher, ISeqMatcher<SqlFromElement> TablesPropMatcher)
        {
            return new MatcherProcessor.SqlFromClauseMatcher(FromPropMatcher, TablesPropMatcher);
        }

        /// <summary>
        /// Table-factor methods like this one take their trailing options as an
        /// ISeqMatcher&lt;ISqlTableFactorOption&gt; in the last position. The same pattern recurs
        /// for the derived, lateral, values, function, only/outer and XML factors below.
        /// </summary>
        public virtual IMatcher CreateSqlCollectionDerivedTableFactorMatcher(IMatcher UnnestFunctionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlCollectionDerivedTableFactorMatcher(UnnestFunctionPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// The second table reference is the only input and is an OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateSqlCrossJoinMatcher(OptionMatcher TableReference2PropMatcher)
        {
            return new MatcherProcessor.SqlCrossJoinMatcher(TableReference2PropMatcher);
        }

        /// <summary>
        /// The CROSS/OUTER matcher is a plain IMatcher, followed by two OptionMatcher arguments
        /// that share a type and must not be exchanged.
        /// </summary>
        public virtual IMatcher CreateSqlCrossOuterApplyClauseMatcher(IMatcher CrossOuterPropMatcher, OptionMatcher TableReference2PropMatcher, OptionMatcher RightNodePropMatcher)
        {
            return new MatcherProcessor.SqlCrossOuterApplyClauseMatcher(CrossOuterPropMatcher, TableReference2PropMatcher, RightNodePropMatcher);
        }

        public virtual IMatcher CreateSqlDataChangeDeltaTableMatcher(IMatcher ResultOptionPropMatcher, IMatcher StatementPropMatcher)
        {
            return new MatcherProcessor.SqlDataChangeDeltaTableMatcher(ResultOptionPropMatcher, StatementPropMatcher);
        }

        public virtual IMatcher CreateSqlDataChangeFactorMatcher(IMatcher DataChangePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlDataChangeFactorMatcher(DataChangePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Each data-change statement method, here and in the next three, wraps exactly one matcher
        /// for its statement.
        /// </summary>
        public virtual IMatcher CreateSqlDataDeleteStatementMatcher(IMatcher DeletePropMatcher)
        {
            return new MatcherProcessor.SqlDataDeleteStatementMatcher(DeletePropMatcher);
        }

        public virtual IMatcher CreateSqlDataInsertStatementMatcher(IMatcher InsertPropMatcher)
        {
            return new MatcherProcessor.SqlDataInsertStatementMatcher(InsertPropMatcher);
        }

        public virtual IMatcher CreateSqlDataMergeStatementMatcher(IMatcher MergePropMatcher)
        {
            return new MatcherProcessor.SqlDataMergeStatementMatcher(MergePropMatcher);
        }

        public virtual IMatcher CreateSqlDataUpdateStatementMatcher(IMatcher UpdatePropMatcher)
        {
            return new MatcherProcessor.SqlDataUpdateStatementMatcher(UpdatePropMatcher);
        }

        public virtual IMatcher CreateSqlDerivedTableFactorMatcher(IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlDerivedTableFactorMatcher(DerivedTablePropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Two ISeqMatcher arguments with different element types: SqlExpr for the value arguments,
        /// then ISqlTableFactorOption for the options.
        /// </summary>
        public virtual IMatcher CreateSqlFromValuesMatcher(ISeqMatcher<SqlExpr> ArgumentsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlFromValuesMatcher(ArgumentsPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Takes no arguments; like the other argument-free methods, it returns a new instance per
        /// call.
        /// </summary>
        public virtual IMatcher CreateSqlInnerMatcher()
        {
            return new MatcherProcessor.SqlInnerMatcher();
        }

        /// <summary>
        /// The column references are matched through an ISeqMatcher&lt;SqlName&gt;.
        /// </summary>
        public virtual IMatcher CreateSqlJoinColumnReferenceListMatcher(ISeqMatcher<SqlName> ColumnsReferencePropMatcher)
        {
            return new MatcherProcessor.SqlJoinColumnReferenceListMatcher(ColumnsReferencePropMatcher);
        }

        public virtual IMatcher CreateSqlJoinedTableMatcher(IMatcher TableReferencePropMatcher, IMatcher JoinPropMatcher)
        {
            return new MatcherProcessor.SqlJoinedTableMatcher(TableReferencePropMatcher, JoinPropMatcher);
        }

        public virtual IMatcher CreateSqlJoinTypeOuterMatcher(IMatcher TypePropMatcher, OptionMatcher OuterPropMatcher)
        {
            return new MatcherProcessor.SqlJoinTypeOuterMatcher(TypePropMatcher, OuterPropMatcher);
        }

        /// <summary>
        /// Unlike the other table factors, this one takes a leading OptionMatcher for LATERAL
        /// before the derived table and the options sequence.
        /// </summary>
        public virtual IMatcher CreateSqlLateralTableFactorMatcher(OptionMatcher LateralPropMatcher, IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlLateralTableFactorMatcher(LateralPropMatcher, DerivedTablePropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlNamedColumnsJoinMatcher(IMatcher ColumnsPropMatcher, OptionMatcher CorrelationNamePropMatcher)
        {
            return new MatcherProcessor.SqlNamedColumnsJoinMatcher(ColumnsPropMatcher, CorrelationNamePropMatcher);
        }

        /// <summary>
        /// Takes six parameters, all OptionMatcher. Because they share one type, the compiler
        /// cannot catch a reordering, so PartitionBy (first) and PartitionBy2 (fifth) must keep
        /// these positions to reach their properties.
        /// </summary>
        public virtual IMatcher CreateSqlNaturalQualifiedJoinMatcher(OptionMatcher PartitionByPropMatcher, OptionMatcher NaturalPropMatcher, OptionMatcher TypePropMatcher, OptionMatcher TableReference2PropMatcher, OptionMatcher PartitionBy2PropMatcher, OptionMatcher SpecificationPropMatcher)
        {
            return new MatcherProcessor.SqlNaturalQualifiedJoinMatcher(PartitionByPropMatcher, NaturalPropMatcher, TypePropMatcher, TableReference2PropMatcher, PartitionBy2PropMatcher, SpecificationPropMatcher);
        }

        public virtual IMatcher CreateSqlOnConditionMatcher(IMatcher ConditionPropMatcher)
        {
            return new MatcherProcessor.SqlOnConditionMatcher(ConditionPropMatcher);
        }

        public virtual IMatcher CreateSqlOnlyOuterSpecMatcher(IMatcher KeywordPropMatcher, IMatcher TableOrQueryNamePropMatcher)
        {
            return new MatcherProcessor.SqlOnlyOuterSpecMatcher(KeywordPropMatcher, TableOrQueryNamePropMatcher);
        }

        public virtual IMatcher CreateSqlOnlyOuterSpecFactorMatcher(IMatcher OnlySpecPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlOnlyOuterSpecFactorMatcher(OnlySpecPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlParenthesizedJoinedTableMatcher(IMatcher ElementPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlParenthesizedJoinedTableMatcher(ElementPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlPartitionedJoinTableMatcher(IMatcher ColumnsPropMatcher)
        {
            return new MatcherProcessor.SqlPartitionedJoinTableMatcher(ColumnsPropMatcher);
        }

        public virtual IMatcher CreateSqlTableFunctionFactorMatcher(IMatcher TableArgumentsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlTableFunctionFactorMatcher(TableArgumentsPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// This method and the next have identical parameter lists but construct different nested
        /// types. Calling the wrong one compiles fine and yields a matcher for the other node kind.
        /// </summary>
        public virtual IMatcher CreateSqlTableOrQueryFactorMatcher(IMatcher TableOrQueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlTableOrQueryFactorMatcher(TableOrQueryPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlTableOrQueryFactorExpressionMatcher(IMatcher TableOrQueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlTableOrQueryFactorExpressionMatcher(TableOrQueryPropMatcher, OptionsPropMatcher);
        }

        public virtual IMatcher CreateSqlXmlTableFactorMatcher(IMatcher FunctionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
        {
            return new MatcherProcessor.SqlXmlTableFactorMatcher(FunctionPropMatcher, OptionsPropMatcher);
        }

        /// <summary>
        /// Each post-argument method, here and in the next two, wraps a single matcher for the name
        /// or expression that follows the argument.
        /// </summary>
        public virtual IMatcher CreateSqlAsNamePostArgumentMatcher(IMatcher NamePropMatcher)
        {
            return new MatcherProcessor.SqlAsNamePostArgumentMatcher(NamePropMatcher);
        }

        public virtual IMatcher CreateSqlForExprPostArgumentMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlForExprPostArgumentMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSqlFromExprPostArgumentMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.SqlFromExprPostArgumentMatcher(ExprPropMatcher);
        }

        /// <summary>
        /// The pre-arguments and post-arguments are separate ISeqMatcher types, ISqlPreArgument and
        /// ISqlPostArgument, around the central argument as an OptionMatcher. The constructor
        /// receives them in this same order.
        /// </summary>
        public virtual IMatcher CreateSqlCompositeArgumentMatcher(ISeqMatcher<ISqlPreArgument> PreArgumentsPropMatcher, OptionMatcher ArgumentPropMatcher, ISeqMatcher<ISqlPostArgument> PostArgumentsPropMatcher)
        {
            return new MatcherProcessor.SqlCompositeArgumentMatcher(PreArgumentsPropMatcher, ArgumentPropMatcher, PostArgumentsPropMatcher);
        }
    }
}
