/*
 * Builds syntax-tree nodes for dialect-specific clauses as factory methods on the partial TdEmit
 * class: RANGE_N partition expressions, constraint creation and alteration, query-band settings,
 * trace options, isolation acronyms and a family of SET SESSION variants. Most nodes have a public
 * method that creates the fixed keyword, operator and punctuator tokens itself and turns nullable
 * or boolean arguments into Option values or empty sequences. It then forwards everything to an
 * internal Create method that takes every token explicitly and only calls the node constructor.
 * ANSI tokens come from SqlEmit.Instance and dialect keywords from Instance.Keyword, and where a
 * method takes a Comments argument, that one value is passed to every token it builds. The methods
 * keep no state of their own; the only shared values are the per-flag default fields read when a
 * boolean argument is null.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using TdSql = Miberia.T12Data.Sql;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : Emit
{   
    /// <summary>
    /// Takes every part of a RANGE_N node already built: the keyword, both parentheses, the tested
    /// expression, the BETWEEN keyword, the comma-separated range expressions and the optional
    /// TdNoRangeUnknown part. Nothing is defaulted here, so callers must supply all tokens
    /// themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdRangeN CreateRangeN(TdKeyword range_N, SqlPunctuator lpar, SqlExpr testExpr, SqlKeyword between, Sequence<TdRangeNExpression, SqlComma> expression, Option<TdNoRangeUnknown> noRangeUnknown, SqlPunctuator rpar)
    {
        return new TdRangeN(range_N, lpar, testExpr, between, expression, noRangeUnknown, rpar);
    }
    /// <summary>
    /// Only the start is required, held as a Choice between an operator and an expression. The end
    /// and range-size parts default to null and are wrapped with Option.New before reaching
    /// CreateRangeNExpression, so the constructor receives Option values rather than raw nullable
    /// references.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRangeNExpression RangeNExpression(Choice<SqlOperator, SqlExpr> startExpression, TdAndEndExpression? andEndExpression = null, TdEachRangeSize? eachRangeSize = null)
    {
        return CreateRangeNExpression(startExpression, Option.New(andEndExpression), Option.New(eachRangeSize));
    }
    /// <summary>
    /// Internal counterpart that takes Option values directly, for callers that already hold them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdRangeNExpression CreateRangeNExpression(Choice<SqlOperator, SqlExpr> startExpression, Option<TdAndEndExpression> andEndExpression, Option<TdEachRangeSize> eachRangeSize)
    {
        return new TdRangeNExpression(startExpression, andEndExpression, eachRangeSize);
    }
    /// <summary>
    /// Builds ALTER, CONSTRAINT and the keyword named Aas from the same comments, with the caller's
    /// name passed between CONSTRAINT and Aas. The alter option is optional and goes through
    /// Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterConstraint AlterConstraint(SqlName name, TdAlterOption? alterOption = null, Comments comments = default)
    {
        return CreateAlterConstraint(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments), name, SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), Option.New(alterOption));
    }
    [ExcludeFromCodeCoverage]
    internal TdAlterConstraint CreateAlterConstraint(SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas, Option<TdAlterOption> alterOption)
    {
        return new TdAlterConstraint(alter, constraint, name, aas, alterOption);
    }
    /// <summary>
    /// Only the FUNCTION keyword is generated here; the actions and values keywords come from the
    /// caller, and the trailing name is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterFunctionAction AlterFunctionAction(TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, SqlName? name = null, Comments comments = default)
    {
        return CreateAlterFunctionAction(SqlEmit.Instance.Keyword(AnsiKeyword.Function, comments), functionActions, values, Option.New(name));
    }
    [ExcludeFromCodeCoverage]
    internal TdAlterFunctionAction CreateAlterFunctionAction(SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, Option<SqlName> name)
    {
        return new TdAlterFunctionAction(function, functionActions, values, name);
    }
    /// <summary>
    /// No tokens are built, so this method takes no comments argument and simply forwards both
    /// parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterFunctionValuesOption AlterFunctionValuesOption(TdFunctionValuesKeyword values, SqlName name)
    {
        return CreateAlterFunctionValuesOption(values, name);
    }
    [ExcludeFromCodeCoverage]
    internal TdAlterFunctionValuesOption CreateAlterFunctionValuesOption(TdFunctionValuesKeyword values, SqlName name)
    {
        return new TdAlterFunctionValuesOption(values, name);
    }
    /// <summary>
    /// VALUES and both parentheses are always generated. A null list is replaced with the empty
    /// sequence, so AlterValues() with no arguments yields a VALUES node with nothing between its
    /// parentheses rather than a null list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterValues AlterValues(Sequence<TdAlterValuesExpression, SqlComma>? expressionValues = null, Comments comments = default)
    {
        return CreateAlterValues(SqlEmit.Instance.Keyword(AnsiKeyword.Values, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), expressionValues ?? Sequence<TdAlterValuesExpression, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdAlterValues CreateAlterValues(SqlKeyword values, SqlPunctuator lpar, Sequence<TdAlterValuesExpression, SqlComma> expressionValues, SqlPunctuator rpar)
    {
        return new TdAlterValues(values, lpar, expressionValues, rpar);
    }
    /// <summary>
    /// The caller's name and value expressions are joined by a generated colon punctuator, giving
    /// name : value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdAlterValuesExpression AlterValuesExpression(SqlExpr name, SqlExpr value, Comments comments = default)
    {
        return CreateAlterValuesExpression(name, SqlEmit.Instance.Punctuator(Punctuator.Colon, comments), value);
    }
    [ExcludeFromCodeCoverage]
    internal TdAlterValuesExpression CreateAlterValuesExpression(SqlExpr name, SqlPunctuator colon, SqlExpr value)
    {
        return new TdAlterValuesExpression(name, colon, value);
    }
    /// <summary>
    /// When no attribute is given, a default one from Instance.NotNullAttribute() is used, and a
    /// comma punctuator is always created and passed after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdConstraintNotNull ConstraintNotNull(TdNotNullAttribute? notNull = null, Comments comments = default)
    {
        return CreateConstraintNotNull(notNull ?? Instance.NotNullAttribute(), SqlEmit.Instance.Punctuator(Punctuator.Comma, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdConstraintNotNull CreateConstraintNotNull(TdNotNullAttribute notNull, SqlPunctuator comma)
    {
        return new TdConstraintNotNull(notNull, comma);
    }
    /// <summary>
    /// Generates CREATE, CONSTRAINT and two comma punctuators from the same comments; both commas
    /// are created whether or not the not-null part or alter values are present. Both optional
    /// nodes go through Option.New, and a null list of function value options becomes the empty
    /// sequence. As a result, CreateConstraint(name, type) alone still yields a complete node with
    /// two commas and no options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCreateConstraint CreateConstraint(SqlName name, SqlDataType constraintDataType, TdConstraintNotNull? notNull = null, TdAlterOption? alterValues = null, Sequence<TdAlterFunctionValuesOption, SqlComma>? functionValuesOptions = null, Comments comments = default)
    {
        return CreateCreateConstraint(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments), name, constraintDataType, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), Option.New(notNull), Option.New(alterValues), SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), functionValuesOptions ?? Sequence<TdAlterFunctionValuesOption, SqlComma>.Empty);
    }
    /// <summary>
    /// comma and comma1 are two separate punctuator instances. In parameter order, the first
    /// follows the data type and the second precedes the function value options list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdCreateConstraint CreateCreateConstraint(SqlKeyword create, SqlKeyword constraint, SqlName name, SqlDataType constraintDataType, SqlPunctuator comma, Option<TdConstraintNotNull> notNull, Option<TdAlterOption> alterValues, SqlPunctuator comma1, Sequence<TdAlterFunctionValuesOption, SqlComma> functionValuesOptions)
    {
        return new TdCreateConstraint(create, constraint, name, constraintDataType, comma, notNull, alterValues, comma1, functionValuesOptions);
    }
    /// <summary>
    /// The volatile flag decides whether VOLATILE is present. A null argument falls back to
    /// forSessionSetQueryBandVolatileDefaultValue; true yields the keyword wrapped as an Option,
    /// and false yields the empty Option. For example, ForSessionSetQueryBand(true) gives FOR,
    /// SESSION and VOLATILE, while ForSessionSetQueryBand(false) gives only FOR and SESSION
    /// whatever the default field holds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdForSessionSetQueryBand ForSessionSetQueryBand(bool? @volatile = default, Comments comments = default)
    {
        return CreateForSessionSetQueryBand(SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments), (@volatile ?? forSessionSetQueryBandVolatileDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Volatile, comments) : Option<SqlKeyword>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal TdForSessionSetQueryBand CreateForSessionSetQueryBand(SqlKeyword @for, SqlKeyword session, Option<SqlKeyword> @volatile)
    {
        return new TdForSessionSetQueryBand(@for, session, @volatile);
    }
    /// <summary>
    /// The transaction form has no optional parts; it always holds just FOR and TRANSACTION.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdForTransactionSetQueryBand ForTransactionSetQueryBand(Comments comments = default)
    {
        return CreateForTransactionSetQueryBand(SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Transaction, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdForTransactionSetQueryBand CreateForTransactionSetQueryBand(SqlKeyword @for, SqlKeyword transaction)
    {
        return new TdForTransactionSetQueryBand(@for, transaction);
    }
    /// <summary>
    /// Mixes the ANSI keywords USING, FOR and TABLE with the dialect keyword TRACE. TRACE is
    /// included only when trace is true, or when trace is null and its default field is true. In
    /// parameter order, the mask string literal follows USING and the table name follows TABLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdFunctionTraceOptionEnabled FunctionTraceOptionEnabled(SqlLiteralExpr maskString, SqlName tableName, bool? trace = default, Comments comments = default)
    {
        return CreateFunctionTraceOptionEnabled(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), maskString, SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), (trace ?? functionTraceOptionEnabledTraceDefaultValue) ? Instance.Keyword(TdSql.Ast.Keyword.Trace, comments) : Option<TdKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), tableName);
    }
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionEnabled CreateFunctionTraceOptionEnabled(SqlKeyword @using, SqlLiteralExpr maskString, SqlKeyword @for, Option<TdKeyword> trace, SqlKeyword table, SqlName tableName)
    {
        return new TdFunctionTraceOptionEnabled(@using, maskString, @for, trace, table, tableName);
    }
    /// <summary>
    /// Holds just the OFF keyword, with no arguments beyond comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdFunctionTraceOptionOff FunctionTraceOptionOff(Comments comments = default)
    {
        return CreateFunctionTraceOptionOff(SqlEmit.Instance.Keyword(AnsiKeyword.Off, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdFunctionTraceOptionOff CreateFunctionTraceOptionOff(SqlKeyword off)
    {
        return new TdFunctionTraceOptionOff(off);
    }
    /// <summary>
    /// Wraps a single dialect keyword, Ru, built through Instance.Keyword rather than the ANSI
    /// emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdIsolationLevelReadUncommitedAcronym IsolationLevelReadUncommitedAcronym(Comments comments = default)
    {
        return CreateIsolationLevelReadUncommitedAcronym(Instance.Keyword(TdSql.Ast.Keyword.Ru, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdIsolationLevelReadUncommitedAcronym CreateIsolationLevelReadUncommitedAcronym(TdKeyword ru)
    {
        return new TdIsolationLevelReadUncommitedAcronym(ru);
    }
    /// <summary>
    /// Same shape as the read-uncommitted acronym, built from the Sr keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdIsolationLevelSerializableAcronym IsolationLevelSerializableAcronym(Comments comments = default)
    {
        return CreateIsolationLevelSerializableAcronym(Instance.Keyword(TdSql.Ast.Keyword.Sr, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdIsolationLevelSerializableAcronym CreateIsolationLevelSerializableAcronym(TdKeyword sr)
    {
        return new TdIsolationLevelSerializableAcronym(sr);
    }
    /// <summary>
    /// Request comes from the dialect keyword set, while the session wrapper below uses the ANSI
    /// set. The two keyword wrappers therefore build their tokens through different emitters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRequestKeyword RequestKeyword(Comments comments = default)
    {
        return CreateRequestKeyword(Instance.Keyword(TdSql.Ast.Keyword.Request, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdRequestKeyword CreateRequestKeyword(TdKeyword request)
    {
        return new TdRequestKeyword(request);
    }
    [ExcludeFromCodeCoverage]
    public TdSessionKeyword SessionKeyword(Comments comments = default)
    {
        return CreateSessionKeyword(SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdSessionKeyword CreateSessionKeyword(SqlKeyword session)
    {
        return new TdSessionKeyword(session);
    }
    /// <summary>
    /// Builds SET, QUERY_BAND and an assignment operator, then takes the specification expression,
    /// an optional UPDATE keyword and the caller's FOR clause in that parameter order. update
    /// follows the same rule as the other flags: null reads setQueryBandUpdateDefaultValue, and
    /// true includes UPDATE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetQueryBand SetQueryBand(SqlExpr queryBandSpecification, TdForSetQueryBand forSetQueryBand, bool? update = default, Comments comments = default)
    {
        return CreateSetQueryBand(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), Instance.Keyword(TdSql.Ast.Keyword.Query_Band, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), queryBandSpecification, (update ?? setQueryBandUpdateDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Update, comments) : Option<SqlKeyword>.Empty, forSetQueryBand);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetQueryBand CreateSetQueryBand(SqlKeyword @set, TdKeyword query_Band, SqlOperator assign, SqlExpr queryBandSpecification, Option<SqlKeyword> update, TdForSetQueryBand forSetQueryBand)
    {
        return new TdSetQueryBand(@set, query_Band, assign, queryBandSpecification, update, forSetQueryBand);
    }
    /// <summary>
    /// Each SetSession method below takes the leading set-session node from the caller and builds
    /// only the tokens after it. Here that is a single FOR placed between the account and the
    /// session-or-request keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionAccount SetSessionAccount(SqlSetSessionAbstract setSession, TdAccount account, TdSessionOrRequestKeyword sessionOrRequest, Comments comments = default)
    {
        return CreateSetSessionAccount(setSession, account, SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), sessionOrRequest);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionAccount CreateSetSessionAccount(SqlSetSessionAbstract setSession, TdAccount account, SqlKeyword @for, TdSessionOrRequestKeyword sessionOrRequest)
    {
        return new TdSetSessionAccount(setSession, account, @for, sessionOrRequest);
    }
    /// <summary>
    /// CALENDAR and an assignment operator are generated and the calendar value keyword is
    /// supplied, giving CALENDAR = value after the set-session head.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionCalendar SetSessionCalendar(SqlSetSessionAbstract setSession, TdCalendarValueKeyword calendarName, Comments comments = default)
    {
        return CreateSetSessionCalendar(setSession, Instance.Keyword(TdSql.Ast.Keyword.Calendar, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), calendarName);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionCalendar CreateSetSessionCalendar(SqlSetSessionAbstract setSession, TdKeyword calendar, SqlOperator assign, TdCalendarValueKeyword calendarName)
    {
        return new TdSetSessionCalendar(setSession, calendar, assign, calendarName);
    }
    /// <summary>
    /// No assignment operator is built here: COLLATION is followed directly by the collation value
    /// keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionCollation SetSessionCollation(SqlSetSessionAbstract setSession, TdCollationValueKeyword collationSequence, Comments comments = default)
    {
        return CreateSetSessionCollation(setSession, SqlEmit.Instance.Keyword(AnsiKeyword.Collation, comments), collationSequence);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionCollation CreateSetSessionCollation(SqlSetSessionAbstract setSession, SqlKeyword collation, TdCollationValueKeyword collationSequence)
    {
        return new TdSetSessionCollation(setSession, collation, collationSequence);
    }
    /// <summary>
    /// Unlike its neighbours, this takes a concrete SqlSetSession rather than the abstract type,
    /// both arguments are optional, and there is no comments parameter. A null head is replaced by
    /// SqlEmit.Instance.SetSession() called with no arguments, and a null list by the empty
    /// sequence, so SetSessionConstraint() yields a node with no constraints.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionConstraint SetSessionConstraint(SqlSetSession? setSession = null, Sequence<TdConstraint, SqlComma>? constraintExpression = null)
    {
        return CreateSetSessionConstraint(setSession ?? SqlEmit.Instance.SetSession(), constraintExpression ?? Sequence<TdConstraint, SqlComma>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionConstraint CreateSetSessionConstraint(SqlSetSession setSession, Sequence<TdConstraint, SqlComma> constraintExpression)
    {
        return new TdSetSessionConstraint(setSession, constraintExpression);
    }
    /// <summary>
    /// Builds only the DATABASE keyword; the name that follows it comes from the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionDataBase SetSessionDataBase(SqlSetSessionAbstract setSession, SqlName name, Comments comments = default)
    {
        return CreateSetSessionDataBase(setSession, SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments), name);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionDataBase CreateSetSessionDataBase(SqlSetSessionAbstract setSession, SqlKeyword database, SqlName name)
    {
        return new TdSetSessionDataBase(setSession, database, name);
    }
    /// <summary>
    /// Same shape as the calendar form, with DATEFORM, an assignment operator and the dateform
    /// value keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionDateform SetSessionDateform(SqlSetSessionAbstract setSession, TdDateformKeyword dateformValue, Comments comments = default)
    {
        return CreateSetSessionDateform(setSession, Instance.Keyword(TdSql.Ast.Keyword.Dateform, comments), SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments), dateformValue);
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionDateform CreateSetSessionDateform(SqlSetSessionAbstract setSession, TdKeyword dateform, SqlOperator assign, TdDateformKeyword dateformValue)
    {
        return new TdSetSessionDateform(setSession, dateform, assign, dateformValue);
    }
    /// <summary>
    /// The on/off choice arrives as an OnOffKeyword value and is turned into a token by
    /// SqlEmit.Instance.OnOffKeyword with the same comments, so the caller never builds that token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionDebugFunction SetSessionDebugFunction(SqlSetSessionAbstract setSession, TdSessionDebugTypeKeyword debugType, SqlName name, OnOffKeyword onOrOff, Comments comments = default)
    {
        return CreateSetSessionDebugFunction(setSession, SqlEmit.Instance.Keyword(AnsiKeyword.Debug, comments), debugType, name, SqlEmit.Instance.OnOffKeyword(onOrOff, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionDebugFunction CreateSetSessionDebugFunction(SqlSetSessionAbstract setSession, SqlKeyword debug, TdSessionDebugTypeKeyword debugType, SqlName name, SqlOnOffKeyword onOrOff)
    {
        return new TdSetSessionDebugFunction(setSession, debug, debugType, name, onOrOff);
    }
    /// <summary>
    /// Builds the dialect keywords DotKeyword and Notation before the caller's notation value, and
    /// always ends with ON and ERROR from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionDotNotation SetSessionDotNotation(SqlSetSessionAbstract setSession, TdNotationValueKeyword notationSequence, Comments comments = default)
    {
        return CreateSetSessionDotNotation(setSession, Instance.Keyword(TdSql.Ast.Keyword.DotKeyword, comments), Instance.Keyword(TdSql.Ast.Keyword.Notation, comments), notationSequence, SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Error, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdSetSessionDotNotation CreateSetSessionDotNotation(SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error)
    {
        return new TdSetSessionDotNotation(setSession, dotKeyword, notation, notationSequence, on, error);
    }
    /// <summary>
    /// Two independent flags, each resolved as the flag or, when it is null, its default field. For
    /// example, no: true with concurrent: false gives FOR, NO, ISOLATED, LOADING, while both null
    /// reads setSessionForIsolatedLoadingNoDefaultValue and
    /// setSessionForIsolatedLoadingConcurrentDefaultValue. NO is an ANSI keyword, whereas
    /// CONCURRENT, ISOLATED and LOADING are dialect keywords, which is why the two optional parts
    /// have different Option types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSetSessionForIsolatedLoading SetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, bool? no = default, bool? concurrent = default, Comments comments = default)
    {
        return CreateSetSessionForIsolatedLoading(setSession, SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), (no ?? setSessionForIsolatedLoadingNoDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.No, comments) : Option<SqlKeyword>.Empty, (concurrent ?? setSessionForIsolatedLoadingConcurrentDefaultValue) ? Instance.Keyword(TdSql.Ast.Keyword.Concurrent, comments) : Option<TdKeyword>.Empty, Instance.Keyword(TdSql.Ast.Keyword.Isolated, comments), Instance.Keyword(TdSql.Ast.Keyword.Loading, comments));
    }
    /// <summary>
    /// Keeps the two optional keywords as Option values of different types, matching the ANSI and
    /// dialect emitters they were built with.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdSetSessionForIsolatedLoading CreateSetSessionForIsolatedLoading(SqlSetSessionAbstract setSession, SqlKeyword @for, Option<SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading)
    {
        return new TdSetSessionForIsolatedLoading(setSession, @for, no, concurrent, isolated, loading);
    }
}
