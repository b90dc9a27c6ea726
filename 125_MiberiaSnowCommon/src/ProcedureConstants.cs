/*
 * Holds the fixed strings that procedure translation code shares. These include JavaScript names
 * such as Proxy, Reflect and parseInt, Snowflake SQL fragments, source-dialect keywords and @@
 * variable names, and error-handling names. Every member is a const except
 * DynamicSqlPlaceholderPattern, a static readonly Regex built once when the class is initialized.
 * Some values are templates. Those written with tripled braces, such as ${{{0}}}, become ${value}
 * after string.Format. Those with a bare ${name} are JavaScript template-literal text, and
 * string.Format would throw FormatException on them because the brace content is not a numeric
 * index.
 */
using System.Text.RegularExpressions;

namespace Miberia.Snow.Common
{
    public static class ProcedureConstants
    {
        public const string GetColumnValueConst = "getColumnValue";
        public const string SubQueryVariable = "subQueryVariable";
        public const string NextConst = "next";
        /// <summary>
        /// There is no trailing space here. SelectCountAsteriskFromConst + "T" yields "SELECT
        /// COUNT(*) FROMT", so a separator must be added before a table name.
        /// SelectAsteriskFromConst, by contrast, ends with a space.
        /// </summary>
        public const string SelectCountAsteriskFromConst = "SELECT COUNT(*) FROM";
        /// <summary>
        /// ${stmt} is JavaScript template syntax, so this text has to be inserted as it is and not
        /// passed to string.Format. LIMIT 0 makes the query return no rows.
        /// </summary>
        public const string SelectAllFromStmtLimitZeroConst = "SELECT * FROM (${stmt}) LIMIT 0";
        public const string ResConst = "res";
        public const string JavascriptConst = "JAVASCRIPT";
        /// <summary>
        /// The two delimiters wrap a number to form a placeholder such as
        /// StartSnowExpression3EndSnowExpression. DynamicSqlPlaceholderPattern repeats both words
        /// literally, so changing either constant leaves the regex matching the old text.
        /// </summary>
        public const string DynamicSqlStartDelimiter = "StartSnowExpression";
        public const string DynamicSqlEndDelimiter = "EndSnowExpression";
        /// <summary>
        /// Requires one or more digits between the delimiters and ignores case. For example,
        /// "startsnowexpression12endsnowexpression" matches, but
        /// "StartSnowExpressionEndSnowExpression" with no digits does not.
        /// </summary>
        public static readonly Regex DynamicSqlPlaceholderPattern = new Regex(@"StartSnowExpression\d+EndSnowExpression", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public const string SysExecSqlConst = "DBC.SYSEXECSQL";
        public const string SessionIdConst = "sessionid";
        public const string SnowflakeObjectConst = "snowflake";
        public const string CreateStatementFunctionCallConst = "createStatement";
        public const string ExecuteFunctionCallConst = "execute";
        public const string SqlTextConst = "sqlText";
        public const string SqlStmtConst = "sql_stmt";
        public const string SqlCommandConst = "sql_command";
        public const string StmtConst = "stmt";
        public const string Fmode = "fmode";
        public const string ToUpperCase = "toUpperCase";
        public const string UpperConst = "UPPER";
        public const string Arguments = "arguments";
        public const string TrimStart = "trimStart";
        public const string SelectConst = "SELECT";
        public const string StartsWith = "startsWith";

        /// <summary>
        /// This and QueryConst fit the placeholders of CreateTemporaryTableConst below.
        /// string.Format(CreateTemporaryTableConst, "tablename", "query") gives "CREATE OR REPLACE
        /// TEMPORARY TABLE ${tablename} AS ${query}", because each doubled brace collapses to one.
        /// </summary>
        public const string TableNameConst = "tablename";
        public const string QueryConst = "query";
        //Execute Immediate (temp table creation)
        public const string CreateTemporaryTableConst = "CREATE OR REPLACE TEMPORARY TABLE ${{{0}}} AS ${{{1}}}";
        public const string TableListConst = "tablelist";
        public const string TableConst = "TABLE";
        public const string PushConst = "push";
        //EXCEPTION HANDLERS
        public const string IfExistsConst = "IF_EXISTS";
        public const string CountConst = "COUNT";
        public const string ErrorObjectConst = "Error";
        /// <summary>
        /// Both handler prefixes end with an underscore, so a suffix can be appended directly. For
        /// example, ExitHandlerCons + "1" gives "exit_handler_1".
        /// </summary>
        public const string ContinueHandlerCons = "continue_handler_";
        public const string ExitHandlerCons = "exit_handler_";
        public const string ErrorHandlers = "ERROR_HANDLERS";
        public const string DefaultConst = "DEFAULT";
        public const string Other = "OTHER";
        public const string Others = "OTHERS";
        public const string SqlException = "SQLEXCEPTION";
        /// <summary>
        /// In a LIKE pattern, % matches any remaining characters, so any value starting with 01,
        /// such as 01000, matches and anything else does not.
        /// </summary>
        public const string SqlStateWarningPattern = "01%";
        public const string SqlWarning = "SQLWARNING";
        /// <summary>
        /// This has the same text as ErrorObjectConst. ErrorLowerCaps differs only by case, so an
        /// ordinal comparison treats it as a different string.
        /// </summary>
        public const string Error = "Error";
        public const string ErrorLowerCaps = "error";
        public const string IsSelect = "isSelect";
        public const string SqlState = "SQLSTATE";
        public const string SqlRowCount = "SQLROWCOUNT";
        public const string SqlFound = "SQLFOUND";
        public const string SqlNotFound = "SQLNOTFOUND";
        public const string SqlId = "SQLID";
        public const string CodeConst = "code";
        public const string StateConst = "state";
        public const string NameConst = "name";
        public const string NotRowsInResponseConst = "There are not rows in the response";
        public const string FetchError = "fetchError";
        /// <summary>
        /// Begins with a space so it can follow another message. NotRowsInResponseConst +
        /// HandlerSqlNotFound gives "There are not rows in the response and Handler for state not
        /// found".
        /// </summary>
        public const string HandlerSqlNotFound = " and Handler for state not found";
        public const string BindingsConst = "binds";
        public const string SqlCodeConst = "SQLCODE";
        public const string SqlErrorMessageConst = "SQLERRM";
        public const string StatementErrorConditionConst = "STATEMENT_ERROR";
        public const string SQLERRMDefaultMessageConst = "normal, successful completion";
        public const string NoCatchConst = "noCatch";
        public const string MessageTextConst = "MESSAGE_TEXT";
        //END EXCEPTION HANDLERS
        public const string RsConst = "_RS";
        public const string RowCountConst = "ROW_COUNT";
        public const string RowCountVariableName = "_ROW_COUNT";
        public const string Rows = "_ROWS";
        public const string Opts = "opts";
        public const string Vars = "vars";
        public const string Rec = "rec";
        public const string Keys = "keys";
        public const string GetRow = "getRow";
        public const string Row = "row";
        public const string GetObj = "getObj";
        public const string Element = "element";
        public const string Index = "Index";
        public const string RecordKeys = "recordKeys";
        public const string Into = "INTO";
        public const string ActivityCount = "ACTIVITY_COUNT";
        public const string NumRowsAffected = "NUM_ROWS_AFFECTED";
        public const string Fetch = "fetch";
        public const string ExecConstUpper = "EXEC";
        public const string ExecConstLower = "exec";
        public const string ArrayConst = "Array";
        public const string GetColumnCount = "getColumnCount";
        public const string GetColumnNameConst = "getColumnName";
        public const string GetRowCount = "getRowCount";
        public const string GetNumRowsAffected = "getNumRowsAffected";
        public const string MapConst = "map";
        public const string InsertTempConst = "INSERT_TEMP";
        public const string ParametersConst = "parameters";
        /// <summary>
        /// This Snowflake SQL joins current_session() and the current timestamp formatted as
        /// 'yyyymmddhh24missss' with an underscore, producing one text value from both.
        /// </summary>
        public const string SelectCurrentSessionConst = "select current_session() || '_' || to_varchar(current_timestamp, 'yyyymmddhh24missss')";
        public const string TempTablePrefixConst = "temptable_prefix";
        public const string ProcnameConst = "procname";
        public const string TempConstUpper = "_TEMP_";
        public const string TempConstLower = "temp";
        public const string LengthConst = "length";
        public const string CursorConst = "CURSOR";
        public const string UsingParamsConst = "usingParams";
        public const string FunctionConst = "Function";
        public const string OpenConst = "OPEN";
        public const string FixBindConst = "fixBind";

        //Cursor constants
        public const string WithReturnConst = "withReturn";
        public const string RecordSetConst = "rs";
        public const string FetchFunctionConst = "FETCH";
        public const string FetchNextFunctionConst = "FETCH_NEXT";
        public const string FetchStatusFunctionConst = "FETCH_STATUS";
        /// <summary>
        /// The @@ prefix is part of each string in this group and of ProcId below. A name compared
        /// without it, such as FETCH_STATUS, is not equal to FetchStatusGlobalVariable.
        /// </summary>
        public const string FetchStatusGlobalVariable = "@@FETCH_STATUS";
        public const string TranCountGlobalVariable = "@@TRANCOUNT";
        public const string ErrorGlobalVariable = "@@ERROR";
        public const string SpidGlobalVariable = "@@SPID";
        public const string VersionGlobalVariable = "@@VERSION";
        public const string MicrosoftVersionGlobalVariable = "@@MICROSOFTVERSION";
        public const string OptionsGlobalVariable = "@@OPTIONS";
        public const string NestLevelGlobalVariable = "@@NESTLEVEL";
        public const string RowCountGlobalVariable = "@@ROWCOUNT";
        public const string DeallocateFunctionConst = "DEALLOCATE";
        public const string CursorRowsFunctionConst = "CURSOR_ROWS";
        public const string CloseFunctionConst = "CLOSE";
        public const string LocalVarRowsConst = "rows";
        public const string LocalVarRowCountConst = "row_count";
        public const string SelfConst = "self";
        public const string OpenedConst = "opened";
        public const string FinalBindsConst = "finalBinds";
        public const string FinalStmtConst = "finalStmt";
        public const string ResultSetTableConst = "resultsetTable";
        /// <summary>
        /// Ends with a space, so SelectAsteriskFromConst + "T" gives "SELECT * FROM T".
        /// DropTableConst below works the same way.
        /// </summary>
        public const string SelectAsteriskFromConst = "SELECT * FROM ";
        /// <summary>
        /// Format template: string.Format(SelectAsteriskFromTableConst, "rs") gives "SELECT * FROM
        /// TABLE(RESULT_SCAN('${rs}'))". The result is a JavaScript template placeholder inside the
        /// quoted argument to Snowflake's RESULT_SCAN.
        /// </summary>
        public const string SelectAsteriskFromTableConst = "SELECT * FROM TABLE(RESULT_SCAN('${{{0}}}'))";
        public const string DropTableConst = "DROP TABLE ";
        public const string IndexOfConst = "indexOf";
        public const string SpliceConst = "splice";
        public const string DefaultSqlStateValueConst = "00000";
        /// <summary>
        /// This constant and DefaultActivityCountConst are the only int members of the class. Every
        /// other const here is a string, including DefaultSqlStateValueConst.
        /// </summary>
        public const int DefaultSqlCodeValueConst = 0;
        public const int DefaultActivityCountConst = 0;
        public const string CurrentConst = "CURRENT";
        public const string CatchFunction = "catchFunction";
        public const string IncludesFunction = "includes";

        public const string ProcedureBody = "PROCEDURE BODY";
        public const string OutCursorResultNumber = "outCursorResultNumber";
        public const string IsRefCursor = "isRefCursor";
        public const string OpenStmt = "openStmt";
        public const string OpenParameters = "openParameters";
        public const string Record = "record";
        public const string RaiseFunction = "RAISE";
        public const string Message = "message";
        public const string Position = "position";
        public const string FetchBulkCollectIntoFunction = "FETCH_BULK_COLLECT_INTO";
        public const string SaveStateFunction = "SAVE_STATE";
        public const string RestoreStateFunction = "RESTORE_STATE";
        public const string FoundFunction = "FOUND";
        public const string Rowtype = "ROWTYPE";
        public const string AffectedRows = "affectedRows";

        //Cursor Attributes
        public const string NotFoundFunction = "NOTFOUND";
        public const string RowCountFunction = "ROWCOUNT";
        public const string IsOpenFunction = "ISOPEN";
        public const string FetchIntoCollections = "FETCH_INTO_COLLECTIONS";
        public const string TempTable = "tempTable";
        public const string IsOut = "isOut";

        public const string Limit = "limit";
        public const string Variables = "variables";
        public const string TypeOfConst = "typeof";
        public const string ColumnDefinition = "columnDefinition";
        public const string BooleanConst = "boolean";
        public const string CollectionsConst = "collections";
        public const string FetchValuesConst = "fetchValues";
        public const string Values = "values";
        /// <summary>
        /// Same value as IConst further down. Both hold the single letter i.
        /// </summary>
        public const string IChar = "i";
        public const string UndefinedConst = "undefined";
        public const string ArgConst = "arg";
        public const string DateConst = "Date";
        public const string DateFormat = "MM-DD-YYYY";
        public const string ToIsoStringConst = "toISOString";
        public const string Apply = "apply";
        public const string UnderscoreConst = "_";
        public const string Assign = "assign";
        public const string SQL = "SQL";
        public const string SqlLower = "sql";
        public const string ObjConst = "obj";
        public const string Object = "Object";
        public const string FromEntriesConst = "fromEntries";
        public const string BulkIntoCollection = "BULK_INTO_COLLECTION";
        public const string Constructor = "constructor";
        public const string BetweenFunction = "BetweenFunc";
        public const string Expression = "expression";
        public const string StartExpr = "startExpr";
        public const string EndExpr = "endExpr";
        public const string Some = "some";
        public const string CompareDates = "CompareDates";
        public const string Args = "args";
        public const string Result = "result";
        public const string CurrentValue = "currentValue";
        public const string NextValue = "nextValue";
        public const string FormatDate = "formatDate";
        public const string Slice = "slice";
        public const string GetTimezoneOffset = "getTimezoneOffset";
        public const string ValueConst = "value";
        public const string ProxyConst = "Proxy";
        public const string GetConst = "get";
        public const string SetConst = "set";
        public const string ParseConst = "parse";
        public const string ParseIntConst = "parseInt";
        public const string ParseFloatConst = "parseFloat";
        public const string SubstrConst = "substr";
        public const string NumberConst = "Number";
        public const string ReflectConst = "Reflect";
        public const string TargetConst = "target";
        public const string PropConst = "prop";
        public const string ReceiverConst = "receiver";
        public const string NumberSignConst = "#";
        public const string TUnderScoreConst = "T_";

        public const string SqlExprTransformed = "SqlExprTransformed";
        public const string HandleNotFound = "HANDLE_NOTFOUND";
        public const string IsNotFound = "IS_NOT_FOUND";
        public const string GetSqlText = "getSqlText";
        public const string NotFoundCode = "020000";

        //Helper functions for Like and RLike functions
        public const string RegExp = "RegExp";
        public const string Replace = "replace";
        public const string JsonConst = "JSON";
        public const string StringifyConst = "stringify";
        public const string ExitHandlerEx = "EXIT_HANDLER_EX";
        public const string ExitHandlerLiteral = "EXIT_HANDLER";
        public const string SpecialsConst = "specials";
        public const string LIKEConst = "LIKE";
        public const string CallConst = "CALL";
        public const string ExprConst = "expr";
        public const string PatternConst = "pattern";
        public const string EscConst = "esc";
        public const string CsConst = "cs";
        public const string IConst = "i";
        public const string FixPatternConst = "fixPattern";
        public const string NewPatternConst = "newPattern";
        public const string FixConst = "fix";
        public const string CConst = "c";
        public const string SplitConst = "split";

        /// <summary>
        /// JavaScript template text. ${fixPattern(pattern,esc)} is evaluated inside the template
        /// literal, and ^ and $ anchor the result so the whole input must match. Like
        /// SelectAllFromStmtLimitZeroConst, it cannot go through string.Format.
        /// </summary>
        public const string RegExpPatternConst = "^${fixPattern(pattern,esc)}$";
        /// <summary>
        /// After C# escape processing the string holds / . * + ? | ( ) { } [ ] followed by two
        /// backslash characters. DoubleBackSlashConst likewise holds two backslashes, not four.
        /// </summary>
        public const string SpecialLiteralsConst = "/.*+?|(){}[]\\\\";
        public const string PercentSignConst = "%";
        public const string QuestionSignConst = "?";
        public const string DotConst = ".";
        /// <summary>
        /// In a JavaScript regex, .*? matches any run of characters, taking as few as possible.
        /// </summary>
        public const string DotAsteriskInterrogationConst = ".*?";
        public const string BracketLConst = "[";
        public const string BracketRConst = "]";
        public const string DoubleBackSlashConst = "\\\\";

        /// <summary>
        /// Both region markers begin with a space. Prefixing "//" to EndRegion gives "// END
        /// REGION".
        /// </summary>
        public const string StartRegion = " REGION SnowConvert Helpers Code";
        public const string EndRegion = " END REGION";
        public const string OutQueries = "_OUTQUERIES";
        public const string DynamicResults = "DYNAMIC_RESULTS";
        public const string Procresults = "PROCRESULTS";
        public const string Outparams = "OUTPARAMS";
        public const string ResultsetConst = "resultset";
        public const string GetQueryId = "getQueryId";
        public const string IsNull = "IS_NULL";
        public const string ConcatValue = "concatValue";

        public const string RStack = "rStack";
        public const string StackTraceTxt = "stackTraceTxt";
        public const string Match = "match";
        public const string StackLine = "stackLine";
        public const string ToStringTextValue = "toString";

        //Dynamic proc constants
        public const string ProcUnderScoreNameConst = "PROC_NAME";
        public const string ObjectSchemaName = "OBJECT_SCHEMA_NAME ";
        public const string CalleeConst = "callee";
        public const string ForEach = "forEach";
        public const string Reducers = "reducers";
        public const string ColCount = "colCount";
        public const string Cols = "cols";
        public const string From = "from";
        public const string Filter = "filter";

        /// <summary>
        /// Holds six ? bind markers, so a call has to supply exactly six bind values, in order.
        /// </summary>
        public const string UpdateErrorVarsCall = "SELECT UPDATE_ERROR_VARS_UDF(?,?,?,?,?,?)";

        public const string IdentityHelper = "IdentityHelper";
        public const string Raiserror = "RAISERROR";

        //To_Timestamp
        public const string Part = "part";
        public const string Sqlsplit = "sqlsplit";
        public const string IsMark = "ismark";
        public const string Trim = "trim";
        public const string DollarUnderScoreDollar = "DOLLAR_DOLLAR";
        public const string Severity = "severity";
        public const string SixteenLiteral = "16";
        public const string CustomErrorMessage = "CUSTOM_SQLERRM";
        public const string Forall = "FORALL";
        public const string ArraySize = "ARRAY_SIZE";
        public const string ProcId = "@@PROCID";
        public const string dbo = "dbo";
        public const string ProcedureResultSet = "ProcedureResultSet";
        public const string SysRefCursor = "SYS_REFCURSOR";
    }
}
