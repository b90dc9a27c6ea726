/*
 * Builds Snowflake-dialect syntax tree nodes, from PERIOD literals through PIVOT operations, as
 * one part of the partial SfEmit class. Each node has a public method that takes convenient
 * arguments and an internal Create method that receives finished children and only calls the node
 * constructor. The public method creates the fixed keyword and punctuator tokens. It turns
 * nullable flags into present or empty optional tokens, using per-node default fields on the
 * instance. It wraps nullable children with Option.New, and puts empty sequences or newly built
 * sub-nodes in place of missing required children.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    
    public partial class SfEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage is on every method here, so coverage tools skip these helpers.
        /// Both optional parentheses follow a three-way rule: null takes the instance default
        /// field, false gives an empty option, and true creates the token. For example,
        /// PeriodLiteral(lit, lpar: true) always gets an opening parenthesis, while its closing one
        /// depends on periodLiteralRparDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPeriodLiteral PeriodLiteral(SqlLiteral literal, bool? lpar = null, SqlDataType elementType = null, bool? rpar = null, Comments comments = null)
        {
            // The same comments argument goes to the PERIOD keyword and to both parenthesis
            // factories. The element type is never defaulted and reaches the node only as
            // Option.New(elementType).
            return this.CreatePeriodLiteral(period: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments), lpar: ((lpar == null) ? this.periodLiteralLparDefaultValue : lpar.Value) == false ? Option<SqlPunctuator>.Empty : SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), elementType: Option.New(elementType), rpar: ((rpar == null) ? this.periodLiteralRparDefaultValue : rpar.Value) == false ? Option<SqlPunctuator>.Empty : SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), literal: literal);
        }
        
        /// <summary>
        /// Takes children already in final form and creates no tokens or defaults, so internal
        /// callers must supply the PERIOD keyword and options themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfPeriodLiteral CreatePeriodLiteral(SqlKeyword period, Option<SqlPunctuator> lpar, Option<SqlDataType> elementType, Option<SqlPunctuator> rpar, SqlLiteral literal)
        {
            return new SfPeriodLiteral(period, lpar, elementType, rpar, literal);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSelectAsterisk SelectAsterisk(ISqlSelectAllColumns asterisk, SqlFunctionExpr excludeClause = null, SqlFunctionExpr replaceClause = null, SqlFunctionExpr renameClause = null)
        {
            // All three clauses are optional and go through Option.New as given. There is no
            // comments parameter because this method creates no token.
            return this.CreateSelectAsterisk(asterisk: asterisk, excludeClause: Option.New(excludeClause), replaceClause: Option.New(replaceClause), renameClause: Option.New(renameClause));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSelectAsterisk CreateSelectAsterisk(ISqlSelectAllColumns asterisk, Option<SqlFunctionExpr> excludeClause, Option<SqlFunctionExpr> replaceClause, Option<SqlFunctionExpr> renameClause)
        {
            return new SfSelectAsterisk(asterisk, excludeClause, replaceClause, renameClause);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSemiStructuredAccessExpression SemiStructuredAccessExpression(SqlExpr expression, SqlSimpleName memberName, Comments comments = null)
        {
            // Only the colon is created here; the node keeps expression, colon and member name in
            // that order.
            return this.CreateSemiStructuredAccessExpression(expression: expression, colon: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments), memberName: memberName);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSemiStructuredAccessExpression CreateSemiStructuredAccessExpression(SqlExpr expression, SqlPunctuator colon, SqlSimpleName memberName)
        {
            return new SfSemiStructuredAccessExpression(expression, colon, memberName);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSpreadExpression SpreadExpression(SqlExpr expression, Comments comments = null)
        {
            // The double-asterisk token comes from the unqualified Instance with this namespace's
            // Punctuator enum, which is why CreateSpreadExpression takes an SfPunctuator, not an
            // SqlPunctuator.
            return this.CreateSpreadExpression(Instance.Punctuator(Ast.Punctuator.DoubleAsterisk, comments), expression);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSpreadExpression CreateSpreadExpression(SfPunctuator doubleAsterisk, SqlExpr expression)
        {
            return new SfSpreadExpression(doubleAsterisk, expression);
        }
        
        [ExcludeFromCodeCoverage]
        public SfValueExpressionInterval ValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlIntervalQualifier intervalQualifier = null, Comments comments = null)
        {
            // A missing interval qualifier is not left empty. It is replaced by
            // SqlEmit.Instance.IntervalQualifier called with all four arguments null, so the node
            // always holds a qualifier.
            return this.CreateValueExpressionInterval(valueExpressionPrimary: valueExpressionPrimary, interval: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Interval, comments), intervalQualifier: intervalQualifier ?? SqlEmit.Instance.IntervalQualifier(null, null, null, null));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfValueExpressionInterval CreateValueExpressionInterval(SqlExpr valueExpressionPrimary, SqlKeyword interval, SqlIntervalQualifier intervalQualifier)
        {
            return new SfValueExpressionInterval(valueExpressionPrimary, interval, intervalQualifier);
        }
        
        [ExcludeFromCodeCoverage]
        public SfDataTypeSize DataTypeSize(SqlDataTypeSizeArgument precision)
        {
            // No tokens or defaults are added; the precision argument becomes the node's only
            // child.
            return this.CreateDataTypeSize(precision);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfDataTypeSize CreateDataTypeSize(SqlDataTypeSizeArgument precision)
        {
            return new SfDataTypeSize(precision);
        }
        
        [ExcludeFromCodeCoverage]
        public SfLtrim Ltrim(SqlExpr source, bool? comma = null, SqlLiteralExpr character = null, Comments comments = null)
        {
            // The LTRIM keyword comes from this dialect's Keyword enum through Instance, while the
            // parentheses and comma come from SqlEmit. The comma and the character are decided
            // separately: the comma depends only on the comma flag or ltrimCommaDefaultValue, and
            // the character only on whether one was passed.
            return this.CreateLtrim(ltrim: Instance.Keyword(Ast.Keyword.Ltrim, comments), lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), source: source, comma: ((comma == null) ? this.ltrimCommaDefaultValue : comma.Value) == false ? Option<SqlPunctuator>.Empty : SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), character: Option.New(character), rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfLtrim CreateLtrim(SfKeyword ltrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
        {
            return new SfLtrim(ltrim, lpar, source, comma, character, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfRtrim Rtrim(SqlExpr source, bool? comma = null, SqlLiteralExpr character = null, Comments comments = null)
        {
            // Mirrors Ltrim, using the RTRIM keyword and rtrimCommaDefaultValue instead.
            return this.CreateRtrim(rtrim: Instance.Keyword(Ast.Keyword.Rtrim, comments), lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), source: source, comma: ((comma == null) ? this.rtrimCommaDefaultValue : comma.Value) == false ? Option<SqlPunctuator>.Empty : SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), character: Option.New(character), rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfRtrim CreateRtrim(SfKeyword rtrim, SqlPunctuator lpar, SqlExpr source, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
        {
            return new SfRtrim(rtrim, lpar, source, comma, character, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSampleClause SampleClause(BernoulliSystemKeyword? samplingMethod = null, bool? with = null, bool? replacement = null, bool? randomized = null, bool? allocation = null, SfSampleSequence sampleValue = null, SfSampleSeed seed = null, Comments comments = null)
        {
            // The sampling method is present only when a value is passed, with no instance
            // default. WITH, REPLACEMENT, RANDOMIZED and ALLOCATION each follow the
            // null/false/true rule with their own default field, decided independently, so with:
            // true and replacement: false gives WITH without REPLACEMENT. A missing sample value
            // is built by SampleSequence(null, null, null), which adds parentheses, an empty
            // expression list, and ROWS only if sampleSequenceRowsDefaultValue is true.
            return this.CreateSampleClause(sample: Instance.Keyword(Ast.Keyword.Sample, comments), samplingMethod: (samplingMethod == null) ? Option<SqlBernoulliSystemKeyword>.Empty : SqlEmit.Instance.BernoulliSystemKeyword(samplingMethod.Value, comments), with: ((with == null) ? this.sampleClauseWithDefaultValue : with.Value) == false ? Option<SqlKeyword>.Empty : SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), replacement: ((replacement == null) ? this.sampleClauseReplacementDefaultValue : replacement.Value) == false ? Option<SfKeyword>.Empty : Instance.Keyword(Ast.Keyword.Replacement, comments), randomized: ((randomized == null) ? this.sampleClauseRandomizedDefaultValue : randomized.Value) == false ? Option<SfKeyword>.Empty : Instance.Keyword(Ast.Keyword.Randomized, comments), allocation: ((allocation == null) ? this.sampleClauseAllocationDefaultValue : allocation.Value) == false ? Option<SfKeyword>.Empty : Instance.Keyword(Ast.Keyword.Allocation, comments), sampleValue: sampleValue ?? Instance.SampleSequence(null, null, null), seed: Option.New(seed));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSampleClause CreateSampleClause(SfKeyword sample, Option<SqlBernoulliSystemKeyword> samplingMethod, Option<SqlKeyword> with, Option<SfKeyword> replacement, Option<SfKeyword> randomized, Option<SfKeyword> allocation, SfSampleSequence sampleValue, Option<SfSampleSeed> seed)
        {
            return new SfSampleClause(sample, samplingMethod, with, replacement, randomized, allocation, sampleValue, seed);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSampleSeed SampleSeed(SqlExpr value, Comments comments = null)
        {
            // SEED and both parentheses are always created; only the value expression comes from
            // the caller.
            return this.CreateSampleSeed(seed: Instance.Keyword(Ast.Keyword.Seed, comments), lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), value: value, rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSampleSeed CreateSampleSeed(SfKeyword seed, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar)
        {
            return new SfSampleSeed(seed, lpar, value, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfSampleSequence SampleSequence(Sequence<SqlExpr, SqlComma> expr = null, bool? rows = null, Comments comments = null)
        {
            // A null expression list becomes an empty sequence, so the node always holds a list,
            // possibly with zero items between the parentheses. ROWS appears only when rows is
            // true, or when rows is null and sampleSequenceRowsDefaultValue is true.
            return this.CreateSampleSequence(lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expr: expr ?? Sequence<SqlExpr, SqlComma>.Empty, rows: ((rows == null) ? this.sampleSequenceRowsDefaultValue : rows.Value) == false ? Option<SqlKeyword>.Empty : SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments), rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSampleSequence CreateSampleSequence(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, Option<SqlKeyword> rows, SqlPunctuator rpar)
        {
            return new SfSampleSequence(lpar, expr, rows, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfTrim Trim(SqlTrimOperands operands, bool? comma = null, SqlLiteralExpr character = null, Comments comments = null)
        {
            // Uses the SqlEmit TRIM keyword, unlike Ltrim and Rtrim, which use this dialect's
            // keywords. The operands node is passed in whole. The comma and character follow the
            // same separate rules as in Ltrim, using trimCommaDefaultValue.
            return this.CreateTrim(trim: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trim, comments), lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), operands: operands, comma: ((comma == null) ? this.trimCommaDefaultValue : comma.Value) == false ? Option<SqlPunctuator>.Empty : SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), character: Option.New(character), rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfTrim CreateTrim(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
        {
            return new SfTrim(trim, lpar, operands, comma, character, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfNestedProcedureBody NestedProcedureBody(Sequence<ISqlStatement> stats = null, Comments comments = null)
        {
            // The body starts with the Aas keyword from SqlEmit. A null statement list becomes an
            // empty sequence, so a body with no statements can still be built.
            return this.CreateNestedProcedureBody(aas: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), stats: stats ?? Sequence<ISqlStatement>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNestedProcedureBody CreateNestedProcedureBody(SqlKeyword aas, Sequence<ISqlStatement> stats)
        {
            return new SfNestedProcedureBody(aas, stats);
        }
        
        [ExcludeFromCodeCoverage]
        public SfNestedProcedureDefinition NestedProcedureDefinition(SfNestedProcedureHeading heading, SqlReturnsClause returnsClause, SqlRoutineBody routineBody)
        {
            // Heading, returns clause and body are all passed through unchanged. There is no
            // comments parameter because nothing is created.
            return this.CreateNestedProcedureDefinition(heading, returnsClause, routineBody);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNestedProcedureDefinition CreateNestedProcedureDefinition(SfNestedProcedureHeading heading, SqlReturnsClause returnsClause, SqlRoutineBody routineBody)
        {
            return new SfNestedProcedureDefinition(heading, returnsClause, routineBody);
        }
        
        [ExcludeFromCodeCoverage]
        public SfNestedProcedureHeading NestedProcedureHeading(SqlName name, SqlParameterList parametersList = null, Comments comments = null)
        {
            // The node stores the name ahead of the PROCEDURE keyword. A missing parameter list is
            // replaced with SqlEmit.Instance.ParameterList(null, null, null, null), so the heading
            // always holds one.
            return this.CreateNestedProcedureHeading(name: name, procedure: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments), parametersList: parametersList ?? SqlEmit.Instance.ParameterList(null, null, null, null));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNestedProcedureHeading CreateNestedProcedureHeading(SqlName name, SqlKeyword procedure, SqlParameterList parametersList)
        {
            return new SfNestedProcedureHeading(name, procedure, parametersList);
        }
        
        [ExcludeFromCodeCoverage]
        public SfPivotAnyOrderBy PivotAnyOrderBy(SqlOrderBy orderBy = null, Comments comments = null)
        {
            // ANY is always created; the ORDER BY after it is optional and goes through
            // Option.New.
            return this.CreatePivotAnyOrderBy(any: Instance.Keyword(Ast.Keyword.Any, comments), orderBy: Option.New(orderBy));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfPivotAnyOrderBy CreatePivotAnyOrderBy(SfKeyword any, Option<SqlOrderBy> orderBy)
        {
            return new SfPivotAnyOrderBy(any, orderBy);
        }
        
        [ExcludeFromCodeCoverage]
        public SfPivotDefaultOnNull PivotDefaultOnNull(SqlExpr value, Comments comments = null)
        {
            // Always builds DEFAULT ON NULL ( value ): three SqlEmit keywords and both parentheses
            // around the caller's expression, all sharing one comments argument.
            return this.CreatePivotDefaultOnNull(@default: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), @null: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), value: value, rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfPivotDefaultOnNull CreatePivotDefaultOnNull(SqlKeyword @default, SqlKeyword on, SqlKeyword @null, SqlPunctuator lpar, SqlExpr value, SqlPunctuator rpar)
        {
            return new SfPivotDefaultOnNull(@default, on, @null, lpar, value, rpar);
        }
        
        [ExcludeFromCodeCoverage]
        public SfPivotInItem PivotInItem(SqlLiteral columnNameLiteral)
        {
            // The column-name literal becomes the item's only child.
            return this.CreatePivotInItem(columnNameLiteral);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfPivotInItem CreatePivotInItem(SqlLiteral columnNameLiteral)
        {
            return new SfPivotInItem(columnNameLiteral);
        }
        
        [ExcludeFromCodeCoverage]
        public SfPivotOperation PivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList = null, SqlWithAggregateFunctionList withAggregateFunctionList = null, SfPivotDefaultOnNull defaultOnNull = null, SqlAsClause asDerivedTableName = null, SqlColumnNameList derivedColumnList = null, Comments comments = null)
        {
            // Both parentheses are always created. A null aggregate list becomes an empty
            // sequence, while the WITH aggregate list, DEFAULT ON NULL part, AS clause and derived
            // column list each go through Option.New. The pivot/unpivot keyword and FOR clause are
            // required and taken as given.
            return this.CreatePivotOperation(pivotUnpivot: pivotUnpivot, lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), aggregateFunctionList: aggregateFunctionList ?? Sequence<SqlAggregateExpressionAs, SqlComma>.Empty, @for: @for, withAggregateFunctionList: Option.New(withAggregateFunctionList), defaultOnNull: Option.New(defaultOnNull), rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), asDerivedTableName: Option.New(asDerivedTableName), derivedColumnList: Option.New(derivedColumnList));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfPivotOperation CreatePivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Sequence<SqlAggregateExpressionAs, SqlComma> aggregateFunctionList, SqlPivotForClause @for, Option<SqlWithAggregateFunctionList> withAggregateFunctionList, Option<SfPivotDefaultOnNull> defaultOnNull, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList)
        {
            // This argument order is the node's child order: keyword, opening parenthesis,
            // aggregates, FOR, WITH list, DEFAULT ON NULL, closing parenthesis, AS clause, column
            // list.
            return new SfPivotOperation(pivotUnpivot, lpar, aggregateFunctionList, @for, withAggregateFunctionList, defaultOnNull, rpar, asDerivedTableName, derivedColumnList);
        }
    }
}
