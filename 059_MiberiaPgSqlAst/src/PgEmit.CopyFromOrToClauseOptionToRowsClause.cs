/*
 * Builds PostgreSQL COPY, CREATE AGGREGATE and CREATE FUNCTION syntax nodes through paired factory
 * methods on the emitter. Each public method takes the meaningful parts plus an optional Comments
 * value. It creates the fixed keyword, operator and punctuator tokens itself through
 * SqlEmit.Instance or PgEmit.Instance, replaces null sequences with the matching Empty sequence,
 * wraps optional children with Option.New, and turns bool? flags into a present or empty token. It
 * then passes the finished parts to an internal Create method, which only calls the node
 * constructor with them in the same order.
 */
using Zenletia.Common.AST;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast {        
    public partial class PgEmit: Zenletia.Common.AST.Emit {

        #region SqlEmit instance methods

        /// <summary>
        /// Converts the FromToKeyword enum value into a token that carries the comments. The Choice
        /// lets the other side be either an expression or a COPY source option, and it is forwarded
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyFromOrToClauseOption CopyFromOrToClauseOption(FromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource, Comments comments = default(Comments)) {
          return this.CreateCopyFromOrToClauseOption(SqlEmit.Instance.FromToKeyword(fromOrTo, comments), targetOrSource);
        }

        /// <summary>
        /// Takes an already built keyword token, so this method has no comments parameter.
        /// Enum-to-token conversion happens only in the public overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromOrToClauseOption CreateCopyFromOrToClauseOption(SqlFromToKeyword fromOrTo, Choice<SqlExpr, IPgCopyFromOption> targetOrSource) {
          return new PgCopyFromOrToClauseOption(fromOrTo, targetOrSource);
        }

        /// <summary>
        /// The WHERE keyword is created here and receives the comments. The condition is passed
        /// through without any check, so a null condition reaches the constructor as null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWhereClauseOption CopyWhereClauseOption(SqlExpr condition, Comments comments = default(Comments)) {
          return this.CreateCopyWhereClauseOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Where, comments), condition);
        }

        /// <summary>
        /// Takes the WHERE token and the condition already built and hands both straight to the
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWhereClauseOption CreateCopyWhereClauseOption(SqlKeyword where, SqlExpr condition) {
          return new PgCopyWhereClauseOption(where, condition);
        }

        /// <summary>
        /// When with is null, the instance default field decides: true yields a WITH token and
        /// false an empty Option, so both WITH ( ... ) and ( ... ) can be built. Lpar and Rpar are
        /// always created. A null parameters sequence becomes Sequence.Empty, so
        /// CopyWithClauseOption(false) gives ( ) with nothing inside and no WITH. The same comments
        /// value is handed to the WITH, Lpar and Rpar factories alike.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithClauseOption CopyWithClauseOption(bool? with = default(bool?), Sequence<IPgCopyWithOption, SqlComma> parameters = default(Sequence<IPgCopyWithOption, SqlComma>), Comments comments = default(Comments)) {
          return this.CreateCopyWithClauseOption( (with ?? this.copyWithClauseOptionWithDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (parameters == null ? Sequence<IPgCopyWithOption, SqlComma>.Empty : parameters), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Parameters follow token order (with, lpar, parameters, rpar), and the public overload
        /// forwards them positionally in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithClauseOption CreateCopyWithClauseOption(Option<SqlKeyword> with, SqlPunctuator lpar, Sequence<IPgCopyWithOption, SqlComma> parameters, SqlPunctuator rpar) {
          return new PgCopyWithClauseOption(with, lpar, parameters, rpar);
        }

        /// <summary>
        /// Builds an option that holds only a WITH keyword token, and the comments go to that
        /// token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithOption CopyWithOption(Comments comments = default(Comments)) {
          return this.CreateCopyWithOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgCopyWithOption CreateCopyWithOption(SqlKeyword with) {
          return new PgCopyWithOption(with);
        }

        /// <summary>
        /// No token is created here, so there is no comments parameter. The column list is wrapped
        /// with Option.New, while the name is forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyColumnOption CopyColumnOption(SqlName name, SqlColumnNameList columnNameList = default(SqlColumnNameList)) {
          return this.CreateCopyColumnOption(name, Option.New<SqlColumnNameList>(columnNameList));
        }

        [ExcludeFromCodeCoverage]
        internal PgCopyColumnOption CreateCopyColumnOption(SqlName name, Option<SqlColumnNameList> columnNameList) {
          return new PgCopyColumnOption(name, columnNameList);
        }

        /// <summary>
        /// The queries sit between a freshly created Lpar and Rpar. A null sequence becomes
        /// Sequence&lt;ISqlQuery&gt;.Empty, which leaves just the two parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyQueryOption CopyQueryOption(Sequence<ISqlQuery> query = default(Sequence<ISqlQuery>), Comments comments = default(Comments)) {
          return this.CreateCopyQueryOption(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (query == null ? Sequence<ISqlQuery>.Empty : query), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgCopyQueryOption CreateCopyQueryOption(SqlPunctuator lpar, Sequence<ISqlQuery> query, SqlPunctuator rpar) {
          return new PgCopyQueryOption(lpar, query, rpar);
        }

        /// <summary>
        /// The COPY keyword is always emitted first and gets the comments. BINARY is added only
        /// when binary is true, or when binary is null and the instance default is true. A null
        /// copyOptions becomes the empty sequence, so CopyStatement(target) with a false default
        /// gives COPY, then the target, with no options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyStatement CopyStatement(IPgCopyTargetOrSource targetOrSource, bool? binary = default(bool?), Sequence<IPgCopyOption> copyOptions = default(Sequence<IPgCopyOption>), Comments comments = default(Comments)) {
          return this.CreateCopyStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Copy_, comments), (binary ?? this.copyStatementBinaryDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Binary, comments) : Option<SqlKeyword>.Empty, targetOrSource, (copyOptions == null ? Sequence<IPgCopyOption>.Empty : copyOptions));
        }

        [ExcludeFromCodeCoverage]
        internal PgCopyStatement CreateCopyStatement(SqlKeyword copy_, Option<SqlKeyword> binary, IPgCopyTargetOrSource targetOrSource, Sequence<IPgCopyOption> copyOptions) {
          return new PgCopyStatement(copy_, binary, targetOrSource, copyOptions);
        }

        /// <summary>
        /// Mode and name are optional and are wrapped with Option.New. The Create call takes mode
        /// and name before type, unlike this parameter list, so keep the argument order in step
        /// when editing either method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateArgument AggregateArgument(SqlDataType type, PgInOrVariadicKeyword mode = default(PgInOrVariadicKeyword), SqlName name = default(SqlName)) {
          return this.CreateAggregateArgument(Option.New<PgInOrVariadicKeyword>(mode), Option.New<SqlName>(name), type);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateArgument CreateAggregateArgument(Option<PgInOrVariadicKeyword> mode, Option<SqlName> name, SqlDataType type) {
          return new PgAggregateArgument(mode, name, type);
        }

        /// <summary>
        /// Builds ( arguments [ORDER BY ...] ). The optional ORDER BY part is placed before Rpar,
        /// and a null argument sequence becomes the empty comma-separated sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateArgumentListClause AggregateArgumentListClause(Sequence<PgAggregateArgument, SqlComma> argument = default(Sequence<PgAggregateArgument, SqlComma>), PgAggregateOrderBy orderBy = default(PgAggregateOrderBy), Comments comments = default(Comments)) {
          return this.CreateAggregateArgumentListClause(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (argument == null ? Sequence<PgAggregateArgument, SqlComma>.Empty : argument), Option.New<PgAggregateOrderBy>(orderBy), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateArgumentListClause CreateAggregateArgumentListClause(SqlPunctuator lpar, Sequence<PgAggregateArgument, SqlComma> argument, Option<PgAggregateOrderBy> orderBy, SqlPunctuator rpar) {
          return new PgAggregateArgumentListClause(lpar, argument, orderBy, rpar);
        }

        /// <summary>
        /// The aggregate option builders below share this pattern. The keyword arrives ready-made,
        /// and equal decides whether an Equal operator token from PgEmit.Instance sits between
        /// keyword and value. If equal is null, this option's own default field decides: false
        /// gives KEYWORD value and true gives KEYWORD = value. Here the value may be an expression
        /// or an operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateExpressionOption AggregateExpressionOption(PgAggregateOptionKeyword keyword, Choice<SqlExpr, PgOperator> expression, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateExpressionOption(keyword, (equal ?? this.aggregateExpressionOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, expression);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateExpressionOption CreateAggregateExpressionOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, Choice<SqlExpr, PgOperator> expression) {
          return new PgAggregateExpressionOption(keyword, equal, expression);
        }

        /// <summary>
        /// Handles equal the same way as AggregateExpressionOption, with a final-function modify
        /// keyword as the value. The Equal option goes before the value in the Create call even
        /// though it follows it in this signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateFinalFuncModifyOption AggregateFinalFuncModifyOption(PgAggregateOptionKeyword keyword, PgFinalFuncModifyKeyword optionFinalFuncModify, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateFinalFuncModifyOption(keyword, (equal ?? this.aggregateFinalFuncModifyOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, optionFinalFuncModify);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateFinalFuncModifyOption CreateAggregateFinalFuncModifyOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, PgFinalFuncModifyKeyword optionFinalFuncModify) {
          return new PgAggregateFinalFuncModifyOption(keyword, equal, optionFinalFuncModify);
        }

        /// <summary>
        /// The value is a name. Each option type reads its own default field, so changing one
        /// default leaves the other options as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateNameOption AggregateNameOption(PgAggregateOptionKeyword keyword, SqlName name, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateNameOption(keyword, (equal ?? this.aggregateNameOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, name);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateNameOption CreateAggregateNameOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, SqlName name) {
          return new PgAggregateNameOption(keyword, equal, name);
        }

        /// <summary>
        /// Builds an option made only of the keyword and an optional Equal operator, with no value
        /// after it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateOption AggregateOption(PgAggregateOptionKeyword keyword, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateOption(keyword, (equal ?? this.aggregateOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateOption CreateAggregateOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal) {
          return new PgAggregateOption(keyword, equal);
        }

        /// <summary>
        /// The value is a parallel keyword, and equal is handled as for the other aggregate
        /// options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateParallelOption AggregateParallelOption(PgAggregateOptionKeyword keyword, PgParallelKeyword optionParallel, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateParallelOption(keyword, (equal ?? this.aggregateParallelOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, optionParallel);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateParallelOption CreateAggregateParallelOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, PgParallelKeyword optionParallel) {
          return new PgAggregateParallelOption(keyword, equal, optionParallel);
        }

        /// <summary>
        /// The value is a data type. The comments reach only the Equal token, because the keyword
        /// and the type arrive already built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateTypeOption AggregateTypeOption(PgAggregateOptionKeyword keyword, SqlDataType type, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateAggregateTypeOption(keyword, (equal ?? this.aggregateTypeOptionEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, type);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateTypeOption CreateAggregateTypeOption(PgAggregateOptionKeyword keyword, Option<PgOperator> equal, SqlDataType type) {
          return new PgAggregateTypeOption(keyword, equal, type);
        }

        /// <summary>
        /// Wraps the comma-separated aggregate options in parentheses. A null sequence gives an
        /// empty () list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateOptionClause AggregateOptionClause(Sequence<IPgAggregateOption, SqlComma> aggregateOption = default(Sequence<IPgAggregateOption, SqlComma>), Comments comments = default(Comments)) {
          return this.CreateAggregateOptionClause(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (aggregateOption == null ? Sequence<IPgAggregateOption, SqlComma>.Empty : aggregateOption), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateOptionClause CreateAggregateOptionClause(SqlPunctuator lpar, Sequence<IPgAggregateOption, SqlComma> aggregateOption, SqlPunctuator rpar) {
          return new PgAggregateOptionClause(lpar, aggregateOption, rpar);
        }

        /// <summary>
        /// Creates ORDER and BY as two separate keyword tokens, both given the comments, followed
        /// by the argument list, which is empty when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateOrderBy AggregateOrderBy(Sequence<PgAggregateArgument, SqlComma> argument = default(Sequence<PgAggregateArgument, SqlComma>), Comments comments = default(Comments)) {
          return this.CreateAggregateOrderBy(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), (argument == null ? Sequence<PgAggregateArgument, SqlComma>.Empty : argument));
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateOrderBy CreateAggregateOrderBy(SqlKeyword order, SqlKeyword by, Sequence<PgAggregateArgument, SqlComma> argument) {
          return new PgAggregateOrderBy(order, by, argument);
        }

        /// <summary>
        /// Emits CREATE, optional OR REPLACE, AGGREGATE, the name, then the optional argument list
        /// and option clause. CREATE comes from the ANSI keyword set through SqlEmit, while
        /// AGGREGATE comes from the Pg keyword set through PgEmit. The same comments value goes to
        /// both keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCreateAggregateStatement CreateAggregateStatement(SqlName name, SqlOrReplace orReplace = default(SqlOrReplace), PgAggregateArgumentListClause argumentList = default(PgAggregateArgumentListClause), PgAggregateOptionClause aggregateOptions = default(PgAggregateOptionClause), Comments comments = default(Comments)) {
          return this.CreateCreateAggregateStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New<SqlOrReplace>(orReplace), PgEmit.Instance.Keyword(Ast.Keyword.Aggregate, comments), name, Option.New<PgAggregateArgumentListClause>(argumentList), Option.New<PgAggregateOptionClause>(aggregateOptions));
        }

        [ExcludeFromCodeCoverage]
        internal PgCreateAggregateStatement CreateCreateAggregateStatement(SqlKeyword create, Option<SqlOrReplace> orReplace, PgKeyword aggregate, SqlName name, Option<PgAggregateArgumentListClause> argumentList, Option<PgAggregateOptionClause> aggregateOptions) {
          return new PgCreateAggregateStatement(create, orReplace, aggregate, name, argumentList, aggregateOptions);
        }

        /// <summary>
        /// ENCODING is a Pg keyword. The optional Equal sits between it and the literal, giving
        /// either ENCODING = literal or ENCODING literal depending on equal or its default field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgEncodingAttribute EncodingAttribute(SqlLiteral encode, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateEncodingAttribute(PgEmit.Instance.Keyword(Ast.Keyword.Encoding, comments), (equal ?? this.encodingAttributeEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, encode);
        }

        [ExcludeFromCodeCoverage]
        internal PgEncodingAttribute CreateEncodingAttribute(PgKeyword encoding, Option<PgOperator> equal, SqlLiteral encode) {
          return new PgEncodingAttribute(encoding, equal, encode);
        }

        /// <summary>
        /// Has the same shape as the encoding attribute, but uses the ANSI OWNER keyword and takes
        /// a name as the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgOwnerAttribute OwnerAttribute(SqlName name, bool? equal = default(bool?), Comments comments = default(Comments)) {
          return this.CreateOwnerAttribute(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Owner, comments), (equal ?? this.ownerAttributeEqualDefaultValue) ? PgEmit.Instance.Operator(Ast.Operator.Equal, comments) : Option<PgOperator>.Empty, name);
        }

        [ExcludeFromCodeCoverage]
        internal PgOwnerAttribute CreateOwnerAttribute(SqlKeyword owner, Option<PgOperator> equal, SqlName name) {
          return new PgOwnerAttribute(owner, equal, name);
        }

        /// <summary>
        /// The COST keyword gets the comments. executionCost is a signed numeric literal forwarded
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCostClause CostClause(SqlSignedNumericLiteral executionCost, Comments comments = default(Comments)) {
          return this.CreateCostClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cost, comments), executionCost);
        }

        [ExcludeFromCodeCoverage]
        internal PgCostClause CreateCostClause(SqlKeyword cost, SqlSignedNumericLiteral executionCost) {
          return new PgCostClause(cost, executionCost);
        }

        /// <summary>
        /// Creates no tokens and takes no comments. Optional clauses are wrapped with Option.New,
        /// and both characteristic sequences default to Empty when null. specs and characteristics
        /// are kept as separate sequences, passed before and after the dispatch clause and body, so
        /// swapping them changes where they appear in the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCreateFunction CreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, SqlParameterList parameterList = default(SqlParameterList), SqlReturnsClause returnsClause = default(SqlReturnsClause), Sequence<ISqlRoutineCharacteristic> specs = default(Sequence<ISqlRoutineCharacteristic>), SqlDispatchClause dispathClause = default(SqlDispatchClause), SqlRoutineBody body = default(SqlRoutineBody), Sequence<ISqlRoutineCharacteristic> characteristics = default(Sequence<ISqlRoutineCharacteristic>)) {
          return this.CreateCreateFunction(functionStart, schemaQualifiedRoutineName, Option.New<SqlParameterList>(parameterList), Option.New<SqlReturnsClause>(returnsClause), (specs == null ? Sequence<ISqlRoutineCharacteristic>.Empty : specs), Option.New<SqlDispatchClause>(dispathClause), Option.New<SqlRoutineBody>(body), (characteristics == null ? Sequence<ISqlRoutineCharacteristic>.Empty : characteristics));
        }

        [ExcludeFromCodeCoverage]
        internal PgCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body, Sequence<ISqlRoutineCharacteristic> characteristics) {
          return new PgCreateFunction(functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, dispathClause, body, characteristics);
        }

        /// <summary>
        /// NOT is included when not is true, or when not is null and the default field is true.
        /// LEAKPROOF is always emitted after it, so the result is either NOT LEAKPROOF or
        /// LEAKPROOF.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLeakproofClause LeakproofClause(bool? not = default(bool?), Comments comments = default(Comments)) {
          return this.CreateLeakproofClause((not ?? this.leakproofClauseNotDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments) : Option<SqlKeyword>.Empty, PgEmit.Instance.Keyword(Ast.Keyword.Leakproof, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgLeakproofClause CreateLeakproofClause(Option<SqlKeyword> not, PgKeyword leakproof) {
          return new PgLeakproofClause(not, leakproof);
        }

        /// <summary>
        /// The PARALLEL keyword is always present and gets the comments. The mode is optional and
        /// is wrapped with the fully qualified Zenletia.Common.AST.Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgParallelClause ParallelClause(PgParallelKeyword parallelMode = default(PgParallelKeyword), Comments comments = default(Comments)) {
          return this.CreateParallelClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parallel, comments), Zenletia.Common.AST.Option.New<PgParallelKeyword>(parallelMode));
        }

        [ExcludeFromCodeCoverage]
        internal PgParallelClause CreateParallelClause(SqlKeyword parallel, Option<PgParallelKeyword> parallelMode) {
          return new PgParallelClause(parallel, parallelMode);
        }

        /// <summary>
        /// Always builds the clause from the STABLE keyword, since no parameter selects another
        /// behaviour keyword. Only the comments can vary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgReturnBehaviorClause ReturnBehaviorClause(Comments comments = default(Comments)) {
          return this.CreateReturnBehaviorClause(PgEmit.Instance.Keyword(Ast.Keyword.Stable, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgReturnBehaviorClause CreateReturnBehaviorClause(PgKeyword stable) {
          return new PgReturnBehaviorClause(stable);
        }

        /// <summary>
        /// Both ends use the DollarTag punctuator, each created by a separate call with the same
        /// comments, and the statements sit between them. A null statement sequence yields an empty
        /// body between the two tags.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRoutineBodyDollarTag RoutineBodyDollarTag(Sequence<ISqlStatement> statements = default(Sequence<ISqlStatement>), Comments comments = default(Comments)) {
          return this.CreateRoutineBodyDollarTag(PgEmit.Instance.Punctuator(Ast.Punctuator.DollarTag, comments), (statements == null ? Sequence<ISqlStatement>.Empty : statements), PgEmit.Instance.Punctuator(Ast.Punctuator.DollarTag, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgRoutineBodyDollarTag CreateRoutineBodyDollarTag(PgPunctuator dollarTag, Sequence<ISqlStatement> statements, PgPunctuator dollarTag2) {
          return new PgRoutineBodyDollarTag(dollarTag, statements, dollarTag2);
        }

        /// <summary>
        /// Creates the ROWS keyword with the comments and passes it, together with the resultRows
        /// literal unchanged, to CreateRowsClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRowsClause RowsClause(SqlSignedNumericLiteral resultRows, Comments comments = default(Comments)) {
          return this.CreateRowsClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments), resultRows);
        }
        #endregion
    }
}
