using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
namespace Miberia.SnowFlake.Sql.Ast;
/// <summary>
/// Emitter for the Snowflake AST
/// </summary>
public partial class SfEmit : Emit
{
	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfCursorDeclaration CreateCursorDeclaration(
		SqlName name, SqlKeyword cursor, Option<SqlArgumentList> arguments, SqlKeyword @for, SqlCursorSetQueryOrName queryOrResultsetName)
		=> new SfCursorDeclaration(
			name, cursor, arguments, @for, queryOrResultsetName);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDefaultDDLCollation DefaultDDLCollation(SqlLiteralExpr literal, Comments comments = default)
		=> CreateDefaultDDLCollation(Instance.Keyword(Ast.Keyword.DefaultDdlCollation, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), literal);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDefaultDDLCollation CreateDefaultDDLCollation(
		SfKeyword defaultDdlCollation, SqlOperator assign, SqlLiteralExpr literal)
		=> new SfDefaultDDLCollation(
			defaultDdlCollation, assign, literal);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDefaultMode DefaultMode(Comments comments = default)
		=> CreateDefaultMode(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDefaultMode CreateDefaultMode(
		SqlKeyword @default)
		=> new SfDefaultMode(
			@default);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDefaultSequenceColumnOption DefaultSequenceColumnOption(SqlName sequenceName, SqlGeneratedClause originalSpecification = null, Comments comments = default)
		=> CreateDefaultSequenceColumnOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), sequenceName, Option.New(originalSpecification));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDefaultSequenceColumnOption CreateDefaultSequenceColumnOption(
		SqlKeyword @default, SqlName sequenceName, Option<SqlGeneratedClause> originalSpecification)
		=> new SfDefaultSequenceColumnOption(
			@default, sequenceName, originalSpecification);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDollarCharacterExpression DollarCharacterExpression(Comments comments = default)
		=> CreateDollarCharacterExpression(Instance.Punctuator(Ast.Punctuator.DollarCharacter, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDollarCharacterExpression CreateDollarCharacterExpression(
		SfPunctuator dollarCharacter)
		=> new SfDollarCharacterExpression(
			dollarCharacter);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDoubleDollarSignBody DoubleDollarSignBody(Sequence<ISqlStatement> stats = null, Comments comments = default)
		=> CreateDoubleDollarSignBody(
			Instance.Punctuator(Ast.Punctuator.OpeningDoubleDollarSign, comments),
			stats is null ? Sequence<ISqlStatement>.Empty : stats,
			Instance.Punctuator(Ast.Punctuator.ClosingDoubleDollarSign, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDoubleDollarSignBody CreateDoubleDollarSignBody(
		SfPunctuator openingDoubleDollarSign, Sequence<ISqlStatement> stats, SfPunctuator closingDoubleDollarSign)
		=> new SfDoubleDollarSignBody(
			openingDoubleDollarSign, stats, closingDoubleDollarSign);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDropFunction DropFunction(SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> functionNames = null, Sequence<SqlDataType, SqlComma> datatypes = null, Comments comments = default)
		=> CreateDropFunction(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
			SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments),
			Option.New(ifExists),
			functionNames is null ? Sequence<SqlName, SqlComma>.Empty : functionNames,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
			datatypes is null ? Sequence<SqlDataType, SqlComma>.Empty : datatypes,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDropFunction CreateDropFunction(
		SqlKeyword drop, SqlKeyword function, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> functionNames,
		SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar)
		=> new SfDropFunction(drop, function, ifExists, functionNames,
		lpar, datatypes, rpar);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDropProcedure DropProcedure(SqlProcedureStart procedureStart, SqlIfNotExists ifExists = null, Sequence<SqlName, SqlComma> procedureNames = null, Sequence<SqlDataType, SqlComma> datatypes = null, Comments comments = default)
		=> CreateDropProcedure(procedureStart, Option.New(ifExists),
			procedureNames is null ? Sequence<SqlName, SqlComma>.Empty : procedureNames,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
			datatypes is null ? Sequence<SqlDataType, SqlComma>.Empty : datatypes,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDropProcedure CreateDropProcedure(
		SqlProcedureStart procedureStart, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> procedureNames,
		SqlPunctuator lpar, Sequence<SqlDataType, SqlComma> datatypes, SqlPunctuator rpar)
		=> new SfDropProcedure(procedureStart, ifExists, procedureNames,
		lpar, datatypes, rpar);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfDummyColumnDefinition DummyColumnDefinition(Comments comments = default)
		=> CreateDummyColumnDefinition(Instance.Keyword(Ast.Keyword.EmptyToken, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfDummyColumnDefinition CreateDummyColumnDefinition(
		SfKeyword emptyToken)
		=> new SfDummyColumnDefinition(
			emptyToken);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfElseIf ElseIf(ISqlElseIfStart elseIfStart, SqlExpr conditionalExpression, bool? then = default, Sequence<ISqlStatement> statements = null, Comments comments = default)
		=> CreateElseIf(elseIfStart, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), conditionalExpression, SqlEmit.Instance
		.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments), (then ?? elseIfThenDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then,
			comments) : default,
			statements is null ? Sequence<ISqlStatement>.Empty : statements);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfElseIf CreateElseIf(
		ISqlElseIfStart elseIfStart, SqlPunctuator lpar, SqlExpr conditionalExpression, SqlPunctuator rpar, Option<SqlKeyword> then, Sequence<ISqlStatement> statements)
		=> new SfElseIf(
			elseIfStart, lpar, conditionalExpression, rpar, then, statements);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfElseIntoStatement ElseIntoStatement(Sequence<SqlInsertIntoBody> insertIntoValues = null, Comments comments = default)
		=> CreateElseIntoStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Else, comments),
			insertIntoValues is null ? Sequence<SqlInsertIntoBody>.Empty : insertIntoValues);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfElseIntoStatement CreateElseIntoStatement(
		SqlKeyword @else, Sequence<SqlInsertIntoBody> insertIntoValues)
		=> new SfElseIntoStatement(
			@else, insertIntoValues);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfErrorStateCondition ErrorStateCondition(SqlExpr stateCode, bool? sqlState = default, bool? equal = default, SqlErrorStateOptionsKeyword value = null, Comments comments = default)
		=> CreateErrorStateCondition((sqlState ?? errorStateConditionSqlStateDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SqlState, comments) : default,
			(equal ?? errorStateConditionEqualDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments) : default, Option.New(value), stateCode);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfErrorStateCondition CreateErrorStateCondition(
		Option<SqlKeyword> sqlState, Option<SqlOperator> equal, Option<SqlErrorStateOptionsKeyword> value, SqlExpr stateCode)
		=> new SfErrorStateCondition(
			sqlState, equal, value, stateCode);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfErrorTableName ErrorTableName(SqlName name, Comments comments = default)
		=> CreateErrorTableName(Instance.Keyword(Ast.Keyword.ErrorTable, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), name,
			SqlEmit.Instance.Punctuator(
				global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfErrorTableName CreateErrorTableName(
		SfKeyword errorTable, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
		=> new SfErrorTableName(
			errorTable, lpar, name, rpar);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExceptionData ExceptionData(
		SqlLiteral code, SqlLiteral message, Comments comments = default)
		=> CreateExceptionData(
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
			code,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
			message,
			SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExceptionData CreateExceptionData(
		SqlPunctuator lpar, SqlLiteral code, SqlPunctuator comma, SqlLiteral message, SqlPunctuator rpar)
		=> new SfExceptionData(
			lpar,
			code,
			comma,
			message,
			rpar);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExceptionDeclaration ExceptionDeclaration(SqlName name, SfExceptionData data = null, Comments comments = default)
		=> CreateExceptionDeclaration(
			name, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Exception, comments), Option.New(data));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExceptionDeclaration CreateExceptionDeclaration(
	SqlName name, SqlKeyword exception, Option<SfExceptionData> data)
		=> new SfExceptionDeclaration(
			name,
			exception,
			data);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExceptionHandler ExceptionHandler(bool? when = default, Sequence<SqlExceptionCondition, SqlComma> condition = null, ISqlExceptionActionHandler continueOrExit = null, bool? then = default, Sequence<ISqlStatement> statements = null, Comments comments = default)
		=> CreateExceptionHandler((when ?? exceptionHandlerWhenDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.When, comments) : default,
			condition is null ? Sequence<SqlExceptionCondition, SqlComma>.Empty : condition, Option.New(continueOrExit),
			(then ?? exceptionHandlerThenDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments) : default,
			statements is null ? Sequence<ISqlStatement>.Empty : statements);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExceptionHandler CreateExceptionHandler(
		Option<SqlKeyword> when, Sequence<SqlExceptionCondition, SqlComma> condition, Option<ISqlExceptionActionHandler> continueOrExit, Option<SqlKeyword> then, Sequence<ISqlStatement> statements)
	{
		// Uses a separate constructor path when the handler has no parts at all: no WHEN keyword,
		// no conditions, no CONTINUE or EXIT action, no THEN keyword and no statements. Only this
		// all-empty case gets an explicitly supplied location. If any one part is present, the
		// regular constructor below is used. Any new part added to SfExceptionHandler has to be
		// added to this check as well. Otherwise a handler that holds only that new part would be
		// treated as empty.
		if (!when.HasValue
			&& condition.IsEmpty
			&& condition.IsEmpty
			&& !continueOrExit.HasValue
			&& !then.HasValue
			&& statements.IsEmpty)
		{
			// The location is passed by ref, and C# only accepts a variable for a ref argument, so
			// it is held in a local first. new LocationInfo() gives the default value of the type,
			// so the empty handler carries a default location rather than one taken from its
			// parts.
			var locationInfo = new LocationInfo();
			// This is the overload that takes a LocationInfo, reached only when every part checked
			// above is absent or empty.
			return new SfExceptionHandler(
				when, condition, continueOrExit, then, statements, ref locationInfo);
		}
		// At least one part is present here, so the constructor without an explicit location is
		// used.
		return new SfExceptionHandler(
			when, condition, continueOrExit, then, statements);
	}

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExceptionOther ExceptionOther(Comments comments = default)
		=> CreateExceptionOther(Instance.Keyword(Ast.Keyword.Other, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExceptionOther CreateExceptionOther(
		SfKeyword other)
		=> new SfExceptionOther(
			other);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExecuteDbtProjectStat ExecuteDbtProjectStat(ISqlName name, SfArgumentsClause argumentsClause, Comments comments = default)
		=> CreateExecuteDbtProjectStat(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments), Instance.Keyword(Ast.Keyword.Dbt, comments), Instance.Keyword(Ast.Keyword.Project, comments), name, argumentsClause);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExecuteDbtProjectStat CreateExecuteDbtProjectStat(
		SqlKeyword execute, SfKeyword dbt, SfKeyword project, ISqlName name, SfArgumentsClause argumentsClause)
		=> new SfExecuteDbtProjectStat(
			execute, dbt, project, name, argumentsClause);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExecuteDollarSignBody ExecuteDollarSignBody(SfDoubleDollarSignBody dollarSignBody = null, Sequence<SqlExecuteBodyOption> executeOptions = null)
		=> CreateExecuteDollarSignBody(dollarSignBody ?? Instance.DoubleDollarSignBody(), executeOptions is null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExecuteDollarSignBody CreateExecuteDollarSignBody(
		SfDoubleDollarSignBody dollarSignBody, Sequence<SqlExecuteBodyOption> executeOptions)
		=> new SfExecuteDollarSignBody(
			dollarSignBody, executeOptions);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExecuteImmediateFromBody ExecuteImmediateFromBody(SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions = null, Comments comments = default)
		=> CreateExecuteImmediateFromBody(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), stagePath, executeOptions is null ? Sequence<SqlExecuteBodyOption>.Empty : executeOptions);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExecuteImmediateFromBody CreateExecuteImmediateFromBody(
		SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions)
		=> new SfExecuteImmediateFromBody(
			from, stagePath, executeOptions);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExecuteTaskStatement ExecuteTaskStatement(ISqlName name, SfRetryLastClause retryLastClause = null, Comments comments = default)
		=> CreateExecuteTaskStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments), Instance.Keyword(Ast.Keyword.Task, comments), name, Option.New(retryLastClause));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExecuteTaskStatement CreateExecuteTaskStatement(
		SqlKeyword execute, SfKeyword task, ISqlName name, Option<SfRetryLastClause> retryLastClause)
		=> new SfExecuteTaskStatement(
			execute, task, name, retryLastClause);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfExprOuterJoin ExprOuterJoin(SqlExpr expression, Comments comments = default)
		=> CreateExprOuterJoin(expression, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Plus,
			comments),
			SqlEmit.Instance.Punctuator(
				global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfExprOuterJoin CreateExprOuterJoin(
		SqlExpr expression, SqlPunctuator lpar, SqlOperator plus, SqlPunctuator rpar)
		=> new SfExprOuterJoin(
			expression, lpar, plus, rpar);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfFile File(SqlIdent filePath, Comments comments = default)
		=> CreateFile(Instance.Keyword(Ast.Keyword.FileLowerCase, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments),
			SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Divide, comments),
			SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Divide, comments), filePath);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfFile CreateFile(
		 SfKeyword fileLowerCase, SqlPunctuator colon, SqlOperator divide, SqlOperator divide2, SqlIdent filePath)
		=> new SfFile(
			fileLowerCase, colon, divide, divide2, filePath);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfFileLiteral FileLiteral(SqlLiteral literalFilePath)
		=> CreateFileLiteral(literalFilePath);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfFileLiteral CreateFileLiteral(
		SqlLiteral literalFilePath)
		=> new SfFileLiteral(
			literalFilePath);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SfFileUri FileUri(SqlIdent uri)
		=> CreateFileUri(uri);

	/// <summary>
	/// Constructor of the Snowflake AST emitter
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SfFileUri CreateFileUri(
		SqlIdent uri)
		=> new SfFileUri(
			uri);
}
