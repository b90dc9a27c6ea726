/*
 * Builds dialect syntax-tree nodes for isolated-loading endings, local declarations, logging
 * limits and options, log-access targets and query-capture options. Each node has a pair of
 * methods: a public builder turns flags, enum values and optional arguments into keyword,
 * punctuator and operator tokens, then hands them to an internal Create method that passes them
 * straight to the node constructor. ANSI keywords come from SqlEmit.Instance and dialect keywords
 * from Instance, and one call's comments object is attached to every token that call builds. A
 * null bool switch falls back to a per-instance default field, and optional children travel as
 * Option values.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{

    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Has no public builder alongside it, so the caller supplies every token ready built;
        /// concurrent and overrideSession are the only optional parts, and the node keeps the given
        /// order from END through the override-session clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndIsolatedLoading CreateEndIsolatedLoading(SqlKeyword end_, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, SqlKeyword @for, TdKeyword query_Band, SqlLiteralExpr queryBandValue, Option<TdOverrideSession> overrideSession)
        {
            return new TdEndIsolatedLoading(end_, concurrent, isolated, loading, @for, query_Band, queryBandValue, overrideSession);
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingInSession IsolatedLoadingInSession(SingleOrMultipleKeyword singleOrMultiple, bool? @in = null, Comments comments = null)
        {
            return CreateIsolatedLoadingInSession((!@in.HasValue ? this.isolatedLoadingInSessionInDefaultValue : @in.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments) : Option<SqlKeyword>.Empty, Instance.SingleOrMultipleKeyword(singleOrMultiple, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInSession CreateIsolatedLoadingInSession(Option<SqlKeyword> @in, TdSingleOrMultipleKeyword singleOrMultiple, SqlKeyword session)
        {
            return new TdIsolatedLoadingInSession(@in, singleOrMultiple, session);
        }

        /// <summary>
        /// OVERRIDE is a dialect keyword taken from Instance, while SESSION comes from the ANSI
        /// SqlEmit, so the two tokens of this clause are built by different emitters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOverrideSession OverrideSession(Comments comments = null)
        {
            return CreateOverrideSession(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Override, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdOverrideSession CreateOverrideSession(TdKeyword @override, SqlKeyword session)
        {
            return new TdOverrideSession(@override, session);
        }

        /// <summary>
        /// Only the closing semicolon is built here; the declaration itself must already exist,
        /// typically from LocalConditionDeclaration, and the comments go on the semicolon token
        /// alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDeclareStamentBody DeclareStamentBody(TdLocalConditionDeclaration body, Comments comments = null)
        {
            return CreateDeclareStamentBody(body, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdDeclareStamentBody CreateDeclareStamentBody(TdLocalConditionDeclaration body, SqlPunctuator semicolon)
        {
            return new TdDeclareStamentBody(body, semicolon);
        }

        [ExcludeFromCodeCoverage]
        public TdLocalConditionDeclaration LocalConditionDeclaration(ISqlExceptionActionHandler conditionName, bool? @for = null, SqlExceptionCondition forValue = null, Comments comments = null)
        {
            return CreateLocalConditionDeclaration(conditionName, (!@for.HasValue ? this.localConditionDeclarationForDefaultValue : @for.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Option<SqlKeyword>.Empty, Option.New(forValue));
        }

        [ExcludeFromCodeCoverage]
        internal TdLocalConditionDeclaration CreateLocalConditionDeclaration(ISqlExceptionActionHandler conditionName, Option<SqlKeyword> @for, Option<SqlExceptionCondition> forValue)
        {
            return new TdLocalConditionDeclaration(conditionName, @for, forValue);
        }

        /// <summary>
        /// Every argument may be omitted; a null variablesNames is replaced by a fresh list from
        /// SqlEmit.Instance.NameList(), and the four attribute arguments are wrapped with
        /// Option.New before the internal factory sees them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLocalVariableDeclare LocalVariableDeclare(SqlNameList variablesNames = null, SqlTypeAttribute dataType = null, TdProcedureParameterCharacterSetAttribute characterSetAttribute = null, TdProcedureParameterCaseSpecificAttribute caseAttribute = null, SqlLocalVariableAssignExpression assignExpression = null)
        {
            return CreateLocalVariableDeclare(variablesNames ?? SqlEmit.Instance.NameList(), Option.New(dataType), Option.New(characterSetAttribute), Option.New(caseAttribute), Option.New(assignExpression));
        }

        /// <summary>
        /// Chooses between two constructors according to whether the node has any content to start
        /// from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocalVariableDeclare CreateLocalVariableDeclare(SqlNameList variablesNames, Option<SqlTypeAttribute> dataType, Option<TdProcedureParameterCharacterSetAttribute> characterSetAttribute, Option<TdProcedureParameterCaseSpecificAttribute> caseAttribute, Option<SqlLocalVariableAssignExpression> assignExpression)
        {
            // This branch runs only when the name list's GetStart() returns null and all four
            // Options are empty; for example, calling LocalVariableDeclare() with no arguments can
            // reach it if the fresh list reports a null start. In that case a new default
            // LocationInfo is passed by ref to the constructor overload that takes one. A single
            // present option, such as a data type, sends the call to the other constructor
            // instead.
            if (variablesNames.GetStart() == null && !dataType.HasValue && !characterSetAttribute.HasValue && !caseAttribute.HasValue && !assignExpression.HasValue)
            {
                var location = new Zenletia.Common.AST.LocationInfo();
                return new TdLocalVariableDeclare(variablesNames, dataType, characterSetAttribute, caseAttribute, assignExpression, ref location);
            }
            return new TdLocalVariableDeclare(variablesNames, dataType, characterSetAttribute, caseAttribute, assignExpression);
        }

        [ExcludeFromCodeCoverage]
        public TdLoggingLimitSqlText LoggingLimitSqlText(bool? @and = null, TdAssignNumber assignNumber = null, Comments comments = null)
        {
            return CreateLoggingLimitSqlText((!@and.HasValue ? this.loggingLimitSqlTextAndDefaultValue : @and.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.SqlText, comments), Option.New(assignNumber));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingLimitSqlText CreateLoggingLimitSqlText(Option<SqlKeyword> @and, TdKeyword sqlText, Option<TdAssignNumber> assignNumber)
        {
            return new TdLoggingLimitSqlText(@and, sqlText, assignNumber);
        }

        /// <summary>
        /// Produces [AND] SUMMARY = n1, n2, n3 [units]. Two separate comma punctuators are created
        /// so each sits between its own pair of literals. The three literals are required and taken
        /// as given. A null units yields an empty Option; otherwise Instance.IOUnitsKeyword builds
        /// the token and the cast lifts it to Option&lt;TdIOUnitsKeyword&gt; so both branches of
        /// the conditional share one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingLimitSummary LoggingLimitSummary(SqlLiteral number1, SqlLiteral number2, SqlLiteral number3, bool? @and = null, IOUnitsKeyword? units = null, Comments comments = null)
        {
            return CreateLoggingLimitSummary((!@and.HasValue ? this.loggingLimitSummaryAndDefaultValue : @and.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Summary, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), number1, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), number2, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), number3, !units.HasValue ? Option<TdIOUnitsKeyword>.Empty : (Option<TdIOUnitsKeyword>)Instance.IOUnitsKeyword(units.Value, comments));
        }

        /// <summary>
        /// Argument order mirrors the source order of the clause, punctuation included, so callers
        /// building tokens by hand must place comma1 and comma2 between the matching literals.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingLimitSummary CreateLoggingLimitSummary(Option<SqlKeyword> @and, TdKeyword summary, SqlOperator assign, SqlLiteral number1, SqlPunctuator comma1, SqlLiteral number2, SqlPunctuator comma2, SqlLiteral number3, Option<TdIOUnitsKeyword> units)
        {
            return new TdLoggingLimitSummary(@and, summary, assign, number1, comma1, number2, comma2, number3, units);
        }

        /// <summary>
        /// Like the summary limit but with a single optional number: [AND] THRESHOLD
        /// [assign-number] [units]. AND falls back to loggingLimitThresholdAndDefaultValue, and
        /// units uses the same null-to-empty conversion as LoggingLimitSummary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingLimitThreshold LoggingLimitThreshold(bool? @and = null, TdAssignNumber assignNumber = null, IOUnitsKeyword? units = null, Comments comments = null)
        {
            return CreateLoggingLimitThreshold((!@and.HasValue ? this.loggingLimitThresholdAndDefaultValue : @and.Value) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Threshold, comments), Option.New(assignNumber), !units.HasValue ? Option<TdIOUnitsKeyword>.Empty : (Option<TdIOUnitsKeyword>)Instance.IOUnitsKeyword(units.Value, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingLimitThreshold CreateLoggingLimitThreshold(Option<SqlKeyword> @and, TdKeyword threshold, Option<TdAssignNumber> assignNumber, Option<TdIOUnitsKeyword> units)
        {
            return new TdLoggingLimitThreshold(@and, threshold, assignNumber, units);
        }

        /// <summary>
        /// The LogAccess builders that follow share one shape: a leading object-kind keyword
        /// followed by the caller's name. Most take the keyword from the ANSI set; MACRO and the
        /// MAPPING of a function mapping are the dialect keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLogAccessAuthorization LogAccessAuthorization(SqlName name, Comments comments = null)
        {
            return CreateLogAccessAuthorization(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Authorization, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessAuthorization CreateLogAccessAuthorization(SqlKeyword authorization, SqlName name)
        {
            return new TdLogAccessAuthorization(authorization, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessDatabase LogAccessDatabase(SqlName name, Comments comments = null)
        {
            return CreateLogAccessDatabase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessDatabase CreateLogAccessDatabase(SqlKeyword database, SqlName name)
        {
            return new TdLogAccessDatabase(database, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessFunction LogAccessFunction(SqlName name, Comments comments = null)
        {
            return CreateLogAccessFunction(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessFunction CreateLogAccessFunction(SqlKeyword function, SqlName name)
        {
            return new TdLogAccessFunction(function, name);
        }

        /// <summary>
        /// The only two-keyword target in this group: FUNCTION from SqlEmit and MAPPING from
        /// Instance, both carrying the same comments, then the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLogAccessFunctionMapping LogAccessFunctionMapping(SqlName name, Comments comments = null)
        {
            return CreateLogAccessFunctionMapping(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Mapping, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessFunctionMapping CreateLogAccessFunctionMapping(SqlKeyword function, TdKeyword mapping, SqlName name)
        {
            return new TdLogAccessFunctionMapping(function, mapping, name);
        }

        /// <summary>
        /// MACRO is built by Instance rather than SqlEmit, unlike the neighbouring targets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLogAccessMacro LogAccessMacro(SqlName name, Comments comments = null)
        {
            return CreateLogAccessMacro(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Macro, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessMacro CreateLogAccessMacro(TdKeyword macro, SqlName name)
        {
            return new TdLogAccessMacro(macro, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessProcedure LogAccessProcedure(SqlName name, Comments comments = null)
        {
            return CreateLogAccessProcedure(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessProcedure CreateLogAccessProcedure(SqlKeyword procedure, SqlName name)
        {
            return new TdLogAccessProcedure(procedure, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessTable LogAccessTable(SqlName name, Comments comments = null)
        {
            return CreateLogAccessTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessTable CreateLogAccessTable(SqlKeyword table, SqlName name)
        {
            return new TdLogAccessTable(table, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessType LogAccessType(SqlName name, Comments comments = null)
        {
            return CreateLogAccessType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessType CreateLogAccessType(SqlKeyword type, SqlName name)
        {
            return new TdLogAccessType(type, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessUser LogAccessUser(SqlName name, Comments comments = null)
        {
            return CreateLogAccessUser(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.User, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessUser CreateLogAccessUser(SqlKeyword user, SqlName name)
        {
            return new TdLogAccessUser(user, name);
        }

        [ExcludeFromCodeCoverage]
        public TdLogAccessView LogAccessView(SqlName name, Comments comments = null)
        {
            return CreateLogAccessView(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments), name);
        }

        [ExcludeFromCodeCoverage]
        internal TdLogAccessView CreateLogAccessView(SqlKeyword view, SqlName name)
        {
            return new TdLogAccessView(view, name);
        }

        /// <summary>
        /// The LoggingFrecuency builders each yield a node made only of fixed keywords: EACH,
        /// FIRST, FIRST AND LAST, or LAST. None takes a flag, so the only input is the comments
        /// object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyEach LoggingFrecuencyEach(Comments comments = null)
        {
            return CreateLoggingFrecuencyEach(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Each, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyEach CreateLoggingFrecuencyEach(SqlKeyword each)
        {
            return new TdLoggingFrecuencyEach(each);
        }

        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyFirst LoggingFrecuencyFirst(Comments comments = null)
        {
            return CreateLoggingFrecuencyFirst(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.First, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirst CreateLoggingFrecuencyFirst(SqlKeyword first)
        {
            return new TdLoggingFrecuencyFirst(first);
        }

        /// <summary>
        /// Three ANSI keywords are built in order FIRST, AND, LAST, and the internal factory keeps
        /// that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyFirstAndLast LoggingFrecuencyFirstAndLast(Comments comments = null)
        {
            return CreateLoggingFrecuencyFirstAndLast(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.First, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Last, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirstAndLast CreateLoggingFrecuencyFirstAndLast(SqlKeyword first, SqlKeyword @and, SqlKeyword last)
        {
            return new TdLoggingFrecuencyFirstAndLast(first, @and, last);
        }

        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyLast LoggingFrecuencyLast(Comments comments = null)
        {
            return CreateLoggingFrecuencyLast(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Last, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyLast CreateLoggingFrecuencyLast(SqlKeyword last)
        {
            return new TdLoggingFrecuencyLast(last);
        }

        /// <summary>
        /// Builds [DETAILED] STATSUSAGE. With detailed null the field
        /// loggingDetailedStatsUsageOptionDetailedDefaultValue decides; the cast to
        /// Option&lt;TdKeyword&gt; gives the true branch the same type as the empty one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingDetailedStatsUsageOption LoggingDetailedStatsUsageOption(bool? detailed = null, Comments comments = null)
        {
            return CreateLoggingDetailedStatsUsageOption((!detailed.HasValue ? this.loggingDetailedStatsUsageOptionDetailedDefaultValue : detailed.Value) ? (Option<TdKeyword>)Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Detailed, comments) : Option<TdKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.StatsUsage, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingDetailedStatsUsageOption CreateLoggingDetailedStatsUsageOption(Option<TdKeyword> detailed, TdKeyword statsUsage)
        {
            return new TdLoggingDetailedStatsUsageOption(detailed, statsUsage);
        }

        /// <summary>
        /// The enum value is mapped to its token by Instance.LoggingOptionKeyword; no other token
        /// is added, so the node wraps exactly that one keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingKeywordOption LoggingKeywordOption(LoggingOptionKeyword value, Comments comments = null)
        {
            return CreateLoggingKeywordOption(Instance.LoggingOptionKeyword(value, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingKeywordOption CreateLoggingKeywordOption(TdLoggingOptionKeyword value)
        {
            return new TdLoggingKeywordOption(value);
        }

        /// <summary>
        /// Builds LOCK = number with the ANSI assign operator; the literal is taken as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingLockOption LoggingLockOption(SqlLiteral number, Comments comments = null)
        {
            return CreateLoggingLockOption(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Lock, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), number);
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingLockOption CreateLoggingLockOption(TdKeyword @lock, SqlOperator assign, SqlLiteral number)
        {
            return new TdLoggingLockOption(@lock, assign, number);
        }

        /// <summary>
        /// The optional NO COLUMNS prefix must be built by the caller, for example with
        /// NoColumns(), and is wrapped with Option.New before OBJECTS is appended.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingObjectsOption LoggingObjectsOption(TdNoColumns noColumns = null, Comments comments = null)
        {
            return CreateLoggingObjectsOption(Option.New(noColumns), Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Objects, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingObjectsOption CreateLoggingObjectsOption(Option<TdNoColumns> noColumns, TdKeyword objects)
        {
            return new TdLoggingObjectsOption(noColumns, objects);
        }

        /// <summary>
        /// Builds [VERBOSE] XMLPLAN. When verbose is null the field
        /// loggingXmlPlanOptionVerboseDefaultValue decides, and the cast gives both branches the
        /// Option type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingXmlPlanOption LoggingXmlPlanOption(bool? verbose = null, Comments comments = null)
        {
            return CreateLoggingXmlPlanOption((!verbose.HasValue ? this.loggingXmlPlanOptionVerboseDefaultValue : verbose.Value) ? (Option<TdKeyword>)Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Verbose, comments) : Option<TdKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlPlan, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdLoggingXmlPlanOption CreateLoggingXmlPlanOption(Option<TdKeyword> verbose, TdKeyword xmlPlan)
        {
            return new TdLoggingXmlPlanOption(verbose, xmlPlan);
        }

        /// <summary>
        /// Both NO and COLUMNS are ANSI keywords, and both carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNoColumns NoColumns(Comments comments = null)
        {
            return CreateNoColumns(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdNoColumns CreateNoColumns(SqlKeyword no, SqlKeyword columns)
        {
            return new TdNoColumns(no, columns);
        }

        /// <summary>
        /// Takes no comments argument. When detailedStatUsage is null, a default option is built
        /// with LoggingDetailedStatsUsageOption() and no arguments, so its tokens get no comments
        /// and DETAILED appears only if loggingDetailedStatsUsageOptionDetailedDefaultValue is
        /// true. For example, with that field false the node wraps STATSUSAGE alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryCaptureDetailedStatUsageOption QueryCaptureDetailedStatUsageOption(TdLoggingDetailedStatsUsageOption detailedStatUsage = null)
        {
            var bt = detailedStatUsage ?? Instance.LoggingDetailedStatsUsageOption();
            return CreateQueryCaptureDetailedStatUsageOption(bt);
        }

        [ExcludeFromCodeCoverage]
        internal TdQueryCaptureDetailedStatUsageOption CreateQueryCaptureDetailedStatUsageOption(TdLoggingDetailedStatsUsageOption detailedStatUsage)
        {
            return new TdQueryCaptureDetailedStatUsageOption(detailedStatUsage);
        }

        /// <summary>
        /// Wraps one dialect VERBOSE keyword; unlike LoggingXmlPlanOption there is no flag, so
        /// VERBOSE is always present here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdQueryCaptureVerboseOption QueryCaptureVerboseOption(Comments comments = null)
        {
            return CreateQueryCaptureVerboseOption(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Verbose, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdQueryCaptureVerboseOption CreateQueryCaptureVerboseOption(TdKeyword verbose)
        {
            return new TdQueryCaptureVerboseOption(verbose);
        }
    }

}
