/*
 * Builds syntax-tree nodes for script commands and clauses such as log-on, notify, release, route
 * messages, sessions, name lists and paths. Each node has a public builder and an internal Create
 * method: the builder turns flags and enum values into keyword, operator and punctuator tokens,
 * fills in defaults, and hands finished parts to Create, which only calls the node constructor.
 * When a nullable bool flag is null, the builder reads a per-instance default field; the comments
 * argument is attached to every token made in that call. Null sequences become Empty, and three
 * builders use a separate constructor path when the sequence is empty.
 */
namespace Miberia.T12Data.Script.Ast;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

public partial class TdsEmit
{
	/// <summary>
	/// When logOn is null, a common log-on is built through Instance.CommonLogOn with all seven
	/// arguments left at their defaults, so the node never wraps a null log-on; a supplied log-on
	/// goes through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLLogOn
	MLLogOn(
		TdsCommonLogOn? logOn = default)
	{
		var commonLogOn = logOn ?? Instance.CommonLogOn(default, default, default, default, default, default, default);
		return CreateMLLogOn(commonLogOn);
	}

	/// <summary>
	/// Like every Create method here, this only calls the constructor with already resolved parts;
	/// token creation and defaulting happen in the public builder.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdsMLLogOn
	CreateMLLogOn(
		TdsCommonLogOn logOn)
	{
		return new TdsMLLogOn(logOn);
	}
	
	/// <summary>
	/// No defaulting or token creation: the caller's common log table is wrapped as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLLogTable
	MLLogTable(
		TdsCommonLogTable logTable)
	{
		return CreateMLLogTable(logTable);
	}

	[ExcludeFromCodeCoverage]
	internal TdsMLLogTable
	CreateMLLogTable(
		TdsCommonLogTable logTable)
	{
		return new TdsMLLogTable(logTable);
	}

	/// <summary>
	/// Both the message keyword node and the literal come from the caller, so no tokens are made
	/// here and there is no comments parameter.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLMsg 
	MLMsg(
		TdsMLMsgKeyword exitKeyword, 
		TdsLiteral value)
	{
		return CreateMLMsg(exitKeyword, value);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLMsg
	CreateMLMsg(
		TdsMLMsgKeyword exitKeyword, 
		TdsLiteral value)
	{
		return new TdsMLMsg(exitKeyword, value);
	}
	
	/// <summary>
	/// The Notify keyword is created here with the caller's comments and placed first. The mode is
	/// either a plain keyword or a notify-mode node, as chosen by the caller.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLNotify
	MLNotify( 
		Choice<TdsKeyword, TdsMLNotifyMode> mode,
		Comments comments = default
	)
	{
		return CreateMLNotify(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Notify, comments),
			mode
			);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLNotify
	CreateMLNotify(
		TdsKeyword notify, 
		Choice<TdsKeyword, TdsMLNotifyMode> mode
	)
	{
		return new TdsMLNotify(notify, mode);
	}
	
	/// <summary>
	/// Unlike MLNotifyLow, this builder takes a prebuilt high-or-medium keyword node rather than
	/// creating its keyword. Its payload is an exit or a message.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLNotifyHighOrMedium
	MLNotifyHighOrMedium(
		TdsMLHighOrMediumKeyword highOrMediumKeyword, 
		Choice<TdsMLExit, TdsMLMsg> exitOrMsg)
	{
		return CreateMLNotifyHighOrMedium(highOrMediumKeyword, exitOrMsg);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLNotifyHighOrMedium
	CreateMLNotifyHighOrMedium(
		TdsMLHighOrMediumKeyword highOrMediumKeyword, 
		Choice<TdsMLExit, TdsMLMsg> exitOrMsg)
	{
		return new TdsMLNotifyHighOrMedium(highOrMediumKeyword, exitOrMsg);
	}

	/// <summary>
	/// Creates the Low keyword itself with the caller's comments. The payload choice has a queue
	/// node as a third option beside exit and message.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLNotifyLow
	MLNotifyLow(
		Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque,
		Comments comments = default
	)
	{
		return CreateMLNotifyLow(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Low,comments), exitOrMsgOrQueque);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLNotifyLow
	CreateMLNotifyLow(
		TdsKeyword low,
		Choice<TdsMLExit, TdsMLMsg, TdsMLQueue> exitOrMsgOrQueque)
	{
		return new TdsMLNotifyLow(low, exitOrMsgOrQueque);
	}
	
	/// <summary>
	/// The NullIf keyword is created with the caller's comments and placed ahead of the condition
	/// expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLNullIfExpression
	MLNullIfExpression(
		TdsExpr condition,
		Comments comments = default)
	{
		return 
		CreateMLNullIfExpression(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.NullIf, comments),
			condition
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLNullIfExpression
	CreateMLNullIfExpression(
		TdsKeyword nullIf,
		TdsExpr condition
	)
	{
		return new TdsMLNullIfExpression(nullIf, condition);
	}

	/// <summary>
	/// The enum value is turned into a keyword node through Instance.NullsOrBlanksKeyword with the
	/// comments, and that node alone is wrapped.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLNullsOrBlanks
	MLNullsOrBlanks(
		NullsOrBlanksKeyword nullsOrBlanksKeyword,
		Comments comments = default
	)
	{
		return CreateMLNullsOrBlanks(Instance.NullsOrBlanksKeyword(nullsOrBlanksKeyword, comments));
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLNullsOrBlanks
	CreateMLNullsOrBlanks(
		TdsNullsOrBlanksKeyword nullsOrBlanksKeyword
		)
	{
		return new TdsMLNullsOrBlanks(nullsOrBlanksKeyword);
	}

	/// <summary>
	/// A null statement sequence becomes Sequence.Empty, so CreateMloadUnit never receives null. An
	/// empty unit then takes the separate constructor path below.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMloadUnit 
	MloadUnit(
		Sequence<IScriptStat> stats = default)
	{
		return CreateMloadUnit(stats ?? Sequence<IScriptStat>.Empty);
	}

	[ExcludeFromCodeCoverage]
	[SuppressMessage("CodeQuality",
		"IDE0051:Remove unused private member",
		Justification = "<Pending>"
	)]
	internal TdsMloadUnit
	CreateMloadUnit(
		Sequence<IScriptStat> stats)
	{
		// Only an empty sequence takes this branch. It builds the unit with a freshly constructed
		// LocationInfo passed by reference. A non-empty sequence uses the constructor that takes
		// the statements alone.
		if (stats.IsEmpty
			&& stats.IsEmpty)
		{
			LocationInfo locationInfo = new();
			return new TdsMloadUnit(stats, ref locationInfo);
		}
		return new TdsMloadUnit(stats);
	}

	/// <summary>
	/// A null point falls back to mLPauseAcquisitionPointDefaultValue. True puts a Point operator
	/// ahead of the Pause and Acquisition keywords; false leaves that option empty. All three
	/// tokens share the one comments object.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLPauseAcquisition 
	MLPauseAcquisition(
		bool? point = default,
		Comments comments = default)
	{
		var point2 = point ?? this.mLPauseAcquisitionPointDefaultValue;
		return CreateMLPauseAcquisition(
			(point2 ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Pause, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Acquisition, comments)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLPauseAcquisition
	CreateMLPauseAcquisition(
		Option<TdsOperator> point,
		TdsKeyword pause,
		TdsKeyword acquisition
	)
	{
		return new TdsMLPauseAcquisition(point, pause, acquisition); 
	}
	
	/// <summary>
	/// The value is wrapped with Option.New even when left at its default, so the Queue keyword is
	/// always present and the literal expression is optional.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLQueue
	MLQueue(
		TdsLiteralExpr value = default,
		Comments comments= default 
	)
	{
		return CreateMLQueue(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Queue, comments),
			Option.New(value)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLQueue
	CreateMLQueue(
		TdsKeyword queue,
		Option<TdsLiteralExpr> value
	)
	{
		return new TdsMLQueue(queue, value);
	}

	/// <summary>
	/// The node consists of the Quit keyword alone, carrying the caller's comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLQuit
	MLQuit(
		Comments comments = default)
	{
		return CreateMLQuit(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Quit, comments)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLQuit
	CreateMLQuit(
		TdsKeyword quit)
	{
		return new TdsMLQuit(quit);
	}
	
	[ExcludeFromCodeCoverage]
	public TdsMLReleaseMLoad
	MLReleaseMLoad(
		bool? point = default, 
		Sequence<TdsTableName, TdsComma> tableNames = default,
		bool? @in = default,
		bool? apply = default,
		Comments comments = default
	)
	{
		var point2 = point ?? this.mLReleaseMLoadPointDefaultValue;
		var in2 = @in ?? this.mLReleaseMLoadInDefaultValue;
		var apply2 = apply ?? this.mLReleaseMLoadApplyDefaultValue;

		// The arguments follow the constructor's order: point, release, mload, table names, in,
		// apply. A null table list becomes Empty, so an omitted list yields zero names rather than
		// null.
		return CreateMLReleaseMLoad(
			(point2 ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Release, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Mload, comments),
			tableNames ?? Sequence<TdsTableName, TdsComma>.Empty,
			(in2 ? Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.In, comments) : Option<TdsKeyword>.Empty),
			(apply2 ? Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Apply, comments) : Option<TdsKeyword>.Empty)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLReleaseMLoad
	CreateMLReleaseMLoad(
		Option<TdsOperator> point,
		TdsKeyword release,
		TdsKeyword mload,
		Sequence<TdsTableName, TdsComma> tableNames,
		Option<TdsKeyword> @in,
		Option<TdsKeyword> apply
	)
	{
		return new TdsMLReleaseMLoad(point, release, mload, tableNames, @in, apply);
	}

	/// <summary>
	/// The optional Point follows mLRouteMessagesPointDefaultValue when point is null. The Route
	/// and Messages keywords are always created, and the to-file or echo choice is passed through
	/// untouched.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLRouteMessages
	MLRouteMessages(
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions,
		bool? point = default,
		Comments comments = default
	)
	{
		return
		CreateMLRouteMessages(
			(point ?? this.mLRouteMessagesPointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Route, comments),
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Messages, comments),
			toFileOrEchoOptions
		);
	}
		
	[ExcludeFromCodeCoverage]
	internal TdsMLRouteMessages
	CreateMLRouteMessages(
		Option<TdsOperator> point,
		TdsKeyword route,
		TdsKeyword messages,
		Choice<TdsMLToFileEchoOptions, TdsMLEchoOptions> toFileOrEchoOptions)
	{
		return new TdsMLRouteMessages(point, route, messages, toFileOrEchoOptions);
	}

	/// <summary>
	/// The Sessions keyword is created here. The maximum is either a literal expression or an
	/// operator token, and the minimum is optional through Option.New.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLSessions
	MLSessions(
		Choice<TdsLiteralExpr, TdsOperator> max,
		TdsMLSessionsMin min = default,
		Comments comments = default
	)
	{
		return CreateMLSessions(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Sessions, comments),
			max,
			Option.New(min)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLSessions
	CreateMLSessions(
		TdsKeyword sessions,
		Choice<TdsLiteralExpr, TdsOperator> max,
		Option<TdsMLSessionsMin> min
	)
	{
		return new TdsMLSessions(sessions, max, min);
	}
	
	/// <summary>
	/// Wraps the minimum choice, a literal expression or an operator, with no added tokens;
	/// MLSessions consumes the result as its optional minimum.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLSessionsMin 
	MLSessionsMin(
		Choice<TdsLiteralExpr, TdsOperator> min
	)
	{
		return CreateMLSessionsMin(min);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLSessionsMin
	CreateMLSessionsMin(
		Choice<TdsLiteralExpr, TdsOperator> min
	)
	{
		return new TdsMLSessionsMin(min);
	}
	
	/// <summary>
	/// A null concatenation list becomes Empty, so a lone initial variable yields a node with zero
	/// concatenation steps.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLSetVariableConcatenation  
	MLSetVariableConcatenation(
		TdsIdent initialVariable,
		Sequence<TdsMLVariableConcatenation> variableConcatenations = default
	)
	{
		return CreateMLSetVariableConcatenation(initialVariable, variableConcatenations ?? Sequence<TdsMLVariableConcatenation>.Empty);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLSetVariableConcatenation 
	CreateMLSetVariableConcatenation(
		TdsIdent initialVariable,
		Sequence<TdsMLVariableConcatenation> variableConcatenations
	)
	{
		return new TdsMLSetVariableConcatenation(initialVariable, variableConcatenations);
	}

	/// <summary>
	/// The common sleep node is wrapped as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLSleep
	MLSleep(
		TdsCommonSleep sleep)
	{
		return CreateMLSleep(sleep);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLSleep
	CreateMLSleep(
		TdsCommonSleep sleep)
	{
		return new TdsMLSleep(sleep);
	}
	
	/// <summary>
	/// The optional Point follows mLSystemPointDefaultValue when point is null, followed by the
	/// System keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLSystem 
	MLSystem(
		bool? point = default,
		Comments comments = default
	)
	{
		return CreateMLSystem(
			(point ?? this.mLSystemPointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point,comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.System, comments)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLSystem
	CreateMLSystem(
		Option<TdsOperator> point,
		TdsKeyword system)
	{
		return new TdsMLSystem(point, system);
	}

	/// <summary>
	/// The optional Point, resolved against mLTablePointDefaultValue, and the Table keyword come
	/// before the caller's table reference.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLTable
	MLTable(
		TdsSingleAccess tableRef,
		bool? point = default,
		Comments comments = default
	)
	{
		return (CreateMLTable(
			(point ?? this.mLTablePointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Table, comments),
			tableRef
		));
	}

	[ExcludeFromCodeCoverage]
	internal TdsMLTable
	CreateMLTable(
		Option<TdsOperator> point,
		TdsKeyword table,
		TdsSingleAccess tableRef)
	{
		return new TdsMLTable(point,table, tableRef);
	}

	/// <summary>
	/// The Tablewait keyword is created with the comments; hours is kept as a literal expression,
	/// not checked or converted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLTableWait 
	MLTableWait(
		TdsLiteralExpr hours,
		Comments comments = default)
	{
		return CreateMLTableWait(
				Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Tablewait, comments),
				hours
			);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLTableWait
	CreateMLTableWait(
		TdsKeyword tablewait,
		TdsLiteralExpr hours)
	{
		return new TdsMLTableWait(tablewait, hours);
	}

	/// <summary>
	/// The common tenacity node is wrapped as given.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLTenacity 
	MLTenacity(
		TdsCommonTenacity tenacity)
	{
		return CreateMLTenacity(tenacity);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLTenacity
	CreateMLTenacity(
		TdsCommonTenacity tenacity
	)
	{
		return new TdsMLTenacity(tenacity);
	}
	
	/// <summary>
	/// The Text keyword is created with the comments and placed ahead of the caller's literal.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLText 
	MLText(
		TdsLiteral value,
		Comments comments = default)
	{
		return CreateMLText(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Text, comments),
			value
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLText
	CreateMLText(
		TdsKeyword text,
		TdsLiteral value)
	{
		return new TdsMLText(text, value);
	}
	
	/// <summary>
	/// The to flag, or mLToFileToDefaultValue when it is null, decides whether an optional To
	/// keyword precedes the always-present File keyword. The file id is either a literal expression
	/// or an identifier.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLToFile
	MLToFile(
		Choice<TdsLiteralExpr, TdsIdent> fileId,
		bool? to = default,
		Comments comments = default)
	{
		return CreateMLToFile(
				(to ?? this.mLToFileToDefaultValue) ? Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.To, comments): Option<TdsKeyword>.Empty,
				Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.File, comments),
				fileId
			);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLToFile
	CreateMLToFile(
		Option<TdsKeyword> to,
		TdsKeyword file,
		Choice<TdsLiteralExpr, TdsIdent> fileId
	)
	{
		return new TdsMLToFile(to, file, fileId);
	}
	
	/// <summary>
	/// Echo options are optional through Option.New, so a to-file clause can stand without them.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLToFileEchoOptions
	MLToFileEchoOptions(
		TdsMLToFile toFile,
		TdsMLEchoOptions? echoOptions = default
	)
	{
		return
		CreateMLToFileEchoOptions(
			toFile,
			Option.New(echoOptions)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLToFileEchoOptions
	CreateMLToFileEchoOptions(
		TdsMLToFile toFile,
		Option<TdsMLEchoOptions> echoOptions
	)
	{
		return new TdsMLToFileEchoOptions(toFile, echoOptions);
	}

	/// <summary>
	/// The first Point operator is always created. A second one is added only when point2, or
	/// mLVariableConcatenationPoint2DefaultValue when it is null, is true. Example: point2 true
	/// gives two Point tokens before the variable, false gives one.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLVariableConcatenation
	MLVariableConcatenation(
		TdsIdent variable,
		bool? point2 = default,
		Comments comments = default
	)
	{
		return CreateMLVariableConcatenation(Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), (point2 ?? this.mLVariableConcatenationPoint2DefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, variable);
	}

	[ExcludeFromCodeCoverage]
	internal TdsMLVariableConcatenation 
	CreateMLVariableConcatenation(
		TdsOperator point,
		Option<TdsOperator> point2,
		TdsIdent variable
	)
	{
		return new TdsMLVariableConcatenation(point, point2, variable);
	}

	/// <summary>
	/// The optional Point follows mLVersionPointDefaultValue when point is null, followed by the
	/// Version keyword.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLVersion MLVersion(
		bool? point = default,
		Comments comments = default)
	{
		return CreateMLVersion(
			(point ?? this.mLVersionPointDefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty,
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Version, comments)
		);
		
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLVersion
	CreateMLVersion(
		Option<TdsOperator> point,
		TdsKeyword version
	)
	{
		return new TdsMLVersion(point, version);
	}

	/// <summary>
	/// The WorkTables keyword is created here. A null table list becomes Empty, giving the keyword
	/// with zero names.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsMLWorkTables 
	MLWorkTables(
		Sequence<TdsTableName, TdsComma> tablesName = default,
		Comments comments = default
	)
	{
		return CreateMLWorkTables(
			Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.WorkTables, comments),
			tablesName ?? Sequence<TdsTableName, TdsComma>.Empty
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsMLWorkTables 
	CreateMLWorkTables(
		TdsKeyword workTables,
		Sequence<TdsTableName, TdsComma> tablesName)
	{
		return new TdsMLWorkTables(workTables, tablesName);
	}

	/// <summary>
	/// The literal expression is wrapped as the position with no added tokens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsPosition 
	Position(
		TdsLiteralExpr position)
	{
		return CreatePosition(position);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsPosition
	CreatePosition(
		TdsLiteralExpr position)
	{
		return new TdsPosition(position);
	}
	
	/// <summary>
	/// The Star operator token is created with the comments and wrapped in its own node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsStar 
	Star(
		Comments comments = default)
	{
		return CreateStar(
			Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Star, comments)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsStar 
	CreateStar(
		TdsOperator star)
	{
		return new TdsStar(star);
	}
	
	/// <summary>
	/// Wraps a concatenation node from the ANSI SQL tree so it can appear in this script tree;
	/// DataType below does the same for a SQL data type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsConcatenation 
	Concatenation(
		SqlConcatenation dataType)
	{
		return CreateConcatenation(dataType);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsConcatenation 
	CreateConcatenation(
		SqlConcatenation dataType)
	{
		return new TdsConcatenation(dataType);
	}


	[ExcludeFromCodeCoverage]
	public TdsDataType 
	DataType(
		SqlDataType dataType)
	{
		return CreateDataType(dataType);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsDataType
	CreateDataType(
		SqlDataType dataType)
	{
		return new TdsDataType(dataType);
	}

	/// <summary>
	/// The identifier is followed by a mandatory Point and a second, optional Point. The second one
	/// is controlled by point2, or dBNameDotPoint2DefaultValue when it is null. Both operators
	/// carry the same comments.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsDBNameDot 
	DBNameDot(
		TdsIdent dBName,
		bool? point2 = default,
		Comments comments = default)
	{
		return CreateDBNameDot(dBName, 
			Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), (point2 ?? this.dBNameDotPoint2DefaultValue) ? Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsDBNameDot
	CreateDBNameDot(
		TdsIdent dBName,
		TdsOperator point,
		Option<TdsOperator> point2
	)
	{
		return new TdsDBNameDot(dBName, point, point2);
	}
	
	/// <summary>
	/// The Lbrack and Rbrack punctuators are both created with the same comments. A null list
	/// becomes Empty, giving a bracket pair with nothing between.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsExpressionList 
	ExpressionList(
		Sequence<TdsExpr, TdsComma> literal = default,
		Comments comments = default
	)
	{
		return CreateExpressionList(
			Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lbrack, comments),
			literal ?? Sequence<TdsExpr, TdsComma>.Empty,
			Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rbrack, comments)
		);
	}
	
	[ExcludeFromCodeCoverage]
	internal TdsExpressionList
	CreateExpressionList(
		TdsPunctuator lbrack,
		Sequence<TdsExpr, TdsComma> literal,
		TdsPunctuator rbrack)
	{
		return new TdsExpressionList(lbrack, literal, rbrack);
	}


	/// <summary>
	/// The Ignore keyword is created here. The range is either a thru clause with a character
	/// position or a plain thru clause, as supplied.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsIgnore
	Ignore(
		Choice<TdsThruWithCharposOne, TdsThru> thru,
		Comments comments = default
	)
	{
		return CreateIgnore(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Ignore, comments), thru);
	}

	[ExcludeFromCodeCoverage]
	internal TdsIgnore
	CreateIgnore(
		TdsKeyword ignore,
		Choice<TdsThruWithCharposOne, TdsThru> thru)
	{
		return new TdsIgnore(ignore, thru);
	}

	/// <summary>
	/// The literal is wrapped as a heading argument with no added tokens.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsLiteralHeadingArgument
	LiteralHeadingArgument(TdsLiteral literal)
	{
		return CreateLiteralHeadingArgument(literal);
	}

	[ExcludeFromCodeCoverage]
	internal TdsLiteralHeadingArgument
	CreateLiteralHeadingArgument(TdsLiteral literal)
	{
		return new TdsLiteralHeadingArgument(literal);
	}
	
	/// <summary>
	/// A null sequence becomes Empty before reaching CreateNameSequence, which then branches on
	/// emptiness the same way CreateMloadUnit does.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsNameSequence
	NameSequence(
		Sequence<TdsSingleAccess, TdsComma> nameSequence = default)
	{
		return CreateNameSequence(nameSequence ?? Sequence<TdsSingleAccess, TdsComma>.Empty);
	}

	[ExcludeFromCodeCoverage]
	[SuppressMessage("CodeQuality",
		"IDE0051:Remove unused private member",
		Justification = "<Pending>"
	)]
	internal TdsNameSequence
	CreateNameSequence(
		Sequence<TdsSingleAccess, TdsComma> nameSequence)
	{
		// An empty name sequence is built with a new LocationInfo passed by reference. A non-empty
		// one uses the constructor without it.
		if (nameSequence.IsEmpty
			&& nameSequence.IsEmpty)
		{
			LocationInfo locationInfo = new();
			return new TdsNameSequence(nameSequence, ref locationInfo);
		}
		return new TdsNameSequence(nameSequence);
	}
		
	/// <summary>
	/// The on/off enum value becomes a keyword node through Instance.OnOffKeywords with the
	/// comments, and that node is wrapped.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsOnOffArgument
	OnOffArgument(OnOffKeywords onOff, Comments comments = default)
	{
		return CreateOnOffArgument(Instance.OnOffKeywords(onOff, comments));
	}

	[ExcludeFromCodeCoverage]
	internal TdsOnOffArgument
	CreateOnOffArgument(TdsOnOffKeywords onOff)
	{
		return new TdsOnOffArgument(onOff);
	}
	
	/// <summary>
	/// The Lpar and Rpar punctuators share the caller's comments. A null name list becomes Empty,
	/// so the result is an empty parenthesized list.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsParenthesizedNameSequence
	ParenthesizedNameSequence(
		Sequence<TdsSingleAccess, TdsComma> names = default,
		Comments comments = default)
	{
		return CreateParenthesizedNameSequence(
			Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments),
			names ?? Sequence<TdsSingleAccess, TdsComma>.Empty,
			Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments)
		);
	}

	[ExcludeFromCodeCoverage]
	internal TdsParenthesizedNameSequence
	CreateParenthesizedNameSequence(
		TdsPunctuator lpar,
		Sequence<TdsSingleAccess, TdsComma> names,
		TdsPunctuator rpar)
	{
		return new TdsParenthesizedNameSequence(lpar, names, rpar);
	}

	/// <summary>
	/// A null part list becomes Empty before CreatePath, so the path node always receives a
	/// sequence.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdsPath
	Path(
		Sequence<TdsLiteral> parts = default)
	{
		return CreatePath(parts ?? Sequence<TdsLiteral>.Empty);
	}
	
	[ExcludeFromCodeCoverage]
	[SuppressMessage("CodeQuality",
		"IDE0051:Remove unused private member",
		Justification = "<Pending>"
	)]
	internal TdsPath
	CreatePath(
		Sequence<TdsLiteral> parts)
	{
		// An empty path is built with a new LocationInfo passed by reference. A path with one or
		// more literal parts uses the constructor that takes the parts alone.
		if (parts.IsEmpty
			&& parts.IsEmpty)
		{
			LocationInfo locationInfo = new();
			return new TdsPath(parts, ref locationInfo);
		}
		return new TdsPath(parts);
	}
}
