/*
 * Builds DB2 syntax tree nodes from the parts that vary, adding the fixed keywords and punctuation
 * that each construct needs. Each public method gets ANSI tokens from SqlEmit.Instance and DB2
 * keywords or keyword wrappers from Instance. It turns nullable optional arguments into Option
 * values or empty Sequences and passes everything to a matching internal Create method, which only
 * calls the node constructor. One comments value is passed to every token built in a call.
 * Nullable bool switches fall back to the class's matching DefaultValue fields.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.DB2.Sql.Ast;

public partial class Db2Emit : Emit
{
    [ExcludeFromCodeCoverage]
    public Db2Stat Stat(ISqlStatement stat, bool? semicolon = default, Comments comments = default)
    {
        // The ?? binds tighter than ?:, so this reads (semicolon ?? statSemicolonDefaultValue) ?
        // token : empty. If semicolon is null and the default is true, a semicolon punctuator
        // carrying comments is attached. If semicolon is false, the Option stays empty whatever
        // the default is.
        return CreateStat(stat, semicolon ?? statSemicolonDefaultValue ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty);
    }
    /// <summary>
    /// Create methods take tokens and Options that are already built and apply no defaults. Callers
    /// that hold their own tokens can use them directly, and the public overloads funnel into them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2Stat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon) => new(stat, semicolon);
    [ExcludeFromCodeCoverage]
    public Db2StatementInformation StatementInformation(SqlName variableName, StatementInformationKeyword keyword, Comments comments = default)
    {
        // Produces the shape "variableName = keyword". The Equal operator comes from the ANSI
        // operator set, and the keyword enum is wrapped by Instance.StatementInformationKeyword,
        // which receives the same comments.
        return CreateStatementInformation(variableName, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), Instance.StatementInformationKeyword(keyword, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2StatementInformation CreateStatementInformation(SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword) => new(variableName, equal, keyword);
    [ExcludeFromCodeCoverage]
    public Db2StrictNumericOption StrictNumericOption(OnOffModeKeyword mode, Comments comments = default)
    {
        // Emits the DB2 STRICTNUMERIC keyword followed by the on/off mode token. Both get the same
        // comments.
        return CreateStrictNumericOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.STRICTNUMERIC, comments), Instance.OnOffModeKeyword(mode, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2StrictNumericOption CreateStrictNumericOption(Db2Keyword sTRICTNUMERIC, Db2OnOffModeKeyword mode) => new(sTRICTNUMERIC, mode);
    [ExcludeFromCodeCoverage]
    public Db2TableFunctionExpr TableFunctionExpr(SqlName functionName, Sequence<SqlExpr, SqlComma>? expr = null, Comments comments = default)
    {
        // Produces "functionName ( args )". A null argument list becomes an empty Sequence, so the
        // node still has both parentheses and prints as a call with no arguments.
        return CreateTableFunctionExpr(functionName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expr is null ? Sequence<SqlExpr, SqlComma>.Empty : expr, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2TableFunctionExpr CreateTableFunctionExpr(SqlName functionName, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expr, SqlPunctuator rpar) => new(functionName, lpar, expr, rpar);
    [ExcludeFromCodeCoverage]
    public Db2TableFunctionReference TableFunctionReference(Db2TableFunctionExpr functionExpression, Db2CardinalityClause? cardinalityClause = null, Sequence<ISqlTableFactorOption>? options = null, Comments comments = default)
    {
        // Token order is TABLE ( functionExpression [cardinality] ) followed by options. The
        // optional cardinality clause sits inside the parentheses, and the table factor options
        // come after the closing one. A null options argument becomes an empty Sequence, and the
        // clause is wrapped with Option.New.
        return CreateTableFunctionReference(SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), functionExpression, Option.New(cardinalityClause), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), options is null ? Sequence<ISqlTableFactorOption>.Empty : options);
    }
    [ExcludeFromCodeCoverage]
    internal Db2TableFunctionReference CreateTableFunctionReference(SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, Option<Db2CardinalityClause> cardinalityClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) => new(table, lpar, functionExpression, cardinalityClause, rpar, options);
    [ExcludeFromCodeCoverage]
    public Db2TimeDelimOption TimeDelimOption(SqlExpr value, Comments comments = default)
    {
        // Pairs the DB2 TIMEDELIM keyword with a caller-built value expression. Only the keyword
        // receives comments, because the value is passed through as given.
        return CreateTimeDelimOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TIMEDELIM, comments), value);
    }
    [ExcludeFromCodeCoverage]
    internal Db2TimeDelimOption CreateTimeDelimOption(Db2Keyword tIMEDELIM, SqlExpr value) => new(tIMEDELIM, value);
    [ExcludeFromCodeCoverage]
    public Db2TimeFormatOption TimeFormatOption(SqlExpr value, Comments comments = default)
    {
        // Same pattern as TimeDelimOption, but the leading keyword is TIME_FORMAT.
        return CreateTimeFormatOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TIME_FORMAT, comments), value);
    }
    [ExcludeFromCodeCoverage]
    internal Db2TimeFormatOption CreateTimeFormatOption(Db2Keyword tIME_FORMAT, SqlExpr value) => new(tIME_FORMAT, value);
    [ExcludeFromCodeCoverage]
    public Db2TimeRoundNanosOrTimeExtraZerosOption TimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, OnOffModeKeyword mode, Comments comments = default)
    {
        // The leading keyword arrives as an already-built node and is passed through unchanged, so
        // comments reach only the on/off mode token created here.
        return CreateTimeRoundNanosOrTimeExtraZerosOption(keyword, Instance.OnOffModeKeyword(mode, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2TimeRoundNanosOrTimeExtraZerosOption CreateTimeRoundNanosOrTimeExtraZerosOption(Db2TimeRoundNanosTimeExtraZerosKeyword keyword, Db2OnOffModeKeyword mode) => new(keyword, mode);
    [ExcludeFromCodeCoverage]
    public Db2TimestampFormatOption TimestampFormatOption(SqlExpr value, Comments comments = default)
    {
        // Same pattern as the other format options, with TIMESTAMPFORMAT as the leading keyword.
        return CreateTimestampFormatOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TIMESTAMPFORMAT, comments), value);
    }
    [ExcludeFromCodeCoverage]
    internal Db2TimestampFormatOption CreateTimestampFormatOption(Db2Keyword tIMESTAMPFORMAT, SqlExpr value) => new(tIMESTAMPFORMAT, value);
    [ExcludeFromCodeCoverage]
    public Db2TrimBlanksOption TrimBlanksOption(Db2LeadingTrailingBothNoneKeyword mode, Comments comments = default)
    {
        // Only TRIMBLANKS is created here. The mode is already a keyword node and is stored as
        // given.
        return CreateTrimBlanksOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TRIMBLANKS, comments), mode);
    }
    [ExcludeFromCodeCoverage]
    internal Db2TrimBlanksOption CreateTrimBlanksOption(Db2Keyword tRIMBLANKS, Db2LeadingTrailingBothNoneKeyword mode) => new(tRIMBLANKS, mode);
    [ExcludeFromCodeCoverage]
    public Db2TruncStringTrucateStringOption TruncStringTrucateStringOption(Db2TruncStringKeyword keyword, OnOffModeKeyword mode, Comments comments = default)
    {
        // Like the time-rounding option, the leading keyword is passed through and only the on/off
        // mode token is created, so comments reach only that token.
        return CreateTruncStringTrucateStringOption(keyword, Instance.OnOffModeKeyword(mode, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2TruncStringTrucateStringOption CreateTruncStringTrucateStringOption(Db2TruncStringKeyword keyword, Db2OnOffModeKeyword mode) => new(keyword, mode);
    [ExcludeFromCodeCoverage]
    public Db2TypedTableOption TypedTableOption(Db2TypedTableHierarchy? tableHierarchy = null, Db2TypedElement? typedElement = null)
    {
        // This method has no comments parameter because it creates no tokens of its own. Both
        // parts are only wrapped with Option.New.
        return CreateTypedTableOption(Option.New(tableHierarchy), Option.New(typedElement));
    }
    [ExcludeFromCodeCoverage]
    internal Db2TypedTableOption CreateTypedTableOption(Option<Db2TypedTableHierarchy> tableHierarchy, Option<Db2TypedElement> typedElement)
    {
        // When both Options are empty, the constructor overload that takes a LocationInfo by
        // reference is used, with a default location. Otherwise the two-argument overload is used.
        if (!tableHierarchy.HasValue && !typedElement.HasValue)
        {
            LocationInfo location = default;
            return new(tableHierarchy, typedElement, ref location);
        }
        return new(tableHierarchy, typedElement);
    }
    [ExcludeFromCodeCoverage]
    public Db2WaitForOutcome WaitForOutcome(Comments comments = default)
    {
        // Builds WAIT FOR OUTCOME. WAIT and OUTCOME come from the DB2 keyword set, while FOR comes
        // from the ANSI set.
        return CreateWaitForOutcome(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.WAIT, comments), SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OUTCOME, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2WaitForOutcome CreateWaitForOutcome(Db2Keyword wAIT, SqlKeyword @for, Db2Keyword oUTCOME) => new(wAIT, @for, oUTCOME);
    [ExcludeFromCodeCoverage]
    public Db2WaitTimeSec WaitTimeSec(SqlLiteralExpr timeSec, Comments comments = default)
    {
        // WAIT followed by a literal giving the time in seconds. The literal is caller-built and
        // gets none of the comments.
        return CreateWaitTimeSec(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.WAIT, comments), timeSec);
    }
    [ExcludeFromCodeCoverage]
    internal Db2WaitTimeSec CreateWaitTimeSec(Db2Keyword wAIT, SqlLiteralExpr timeSec) => new(wAIT, timeSec);
    [ExcludeFromCodeCoverage]
    public Db2WithEmptyTable WithEmptyTable(Comments comments = default)
    {
        // Builds WITH EMPTY TABLE, taking all three keywords from the ANSI set.
        return CreateWithEmptyTable(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Empty, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2WithEmptyTable CreateWithEmptyTable(SqlKeyword @with, SqlKeyword empty, SqlKeyword table) => new(@with, empty, table);
    [ExcludeFromCodeCoverage]
    public Db2WithIsolationLevel WithIsolationLevel(IsolationLevelKeyword keyword, Comments comments = default)
    {
        // WITH followed by the isolation level, which is converted from the enum through
        // Instance.IsolationLevelKeyword with the same comments.
        return CreateWithIsolationLevel(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), Instance.IsolationLevelKeyword(keyword, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2WithIsolationLevel CreateWithIsolationLevel(SqlKeyword @with, Db2IsolationLevelKeyword keyword) => new(@with, keyword);
    [ExcludeFromCodeCoverage]
    public Db2WithReturn WithReturn(bool? to = default, Db2CallerClientKeyword? callerClient = null, Comments comments = default)
    {
        // Produces WITH RETURN [TO] [callerClient]. A null `to` falls back to
        // withReturnToDefaultValue. For example, with to null and the default false, the output is
        // "WITH RETURN" plus any caller/client keyword.
        return CreateWithReturn(SqlEmit.Instance.Keyword(AnsiKeyword.With, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Return, comments), to ?? withReturnToDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.To, comments) : Option<SqlKeyword>.Empty, Option.New(callerClient));
    }
    [ExcludeFromCodeCoverage]
    internal Db2WithReturn CreateWithReturn(SqlKeyword @with, SqlKeyword @return, Option<SqlKeyword> to, Option<Db2CallerClientKeyword> callerClient) => new(@with, @return, to, callerClient);
    [ExcludeFromCodeCoverage]
    public Db2XmlPassingClauseExpr XmlPassingClauseExpr(SqlExpr expression, Db2ByRef? byRef = null)
    {
        // Builds no tokens, so there is no comments parameter. The optional by-ref part is wrapped
        // with Option.New after the expression.
        return CreateXmlPassingClauseExpr(expression, Option.New(byRef));
    }
    [ExcludeFromCodeCoverage]
    internal Db2XmlPassingClauseExpr CreateXmlPassingClauseExpr(SqlExpr expression, Option<Db2ByRef> byRef) => new(expression, byRef);
    [ExcludeFromCodeCoverage]
    public Db2XmlRegularColumnDefinition XmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Db2ByRef? byRef = null, Sequence<SqlXmlRegularColumnDefinitionOption>? element = null)
    {
        // The column definition comes first, then the optional by-ref part. A null option list
        // becomes an empty Sequence.
        return CreateXmlRegularColumnDefinition(columnDefinition, Option.New(byRef), element is null ? Sequence<SqlXmlRegularColumnDefinitionOption>.Empty : element);
    }
    [ExcludeFromCodeCoverage]
    internal Db2XmlRegularColumnDefinition CreateXmlRegularColumnDefinition(SqlColumnDefinition columnDefinition, Option<Db2ByRef> byRef, Sequence<SqlXmlRegularColumnDefinitionOption> element) => new(columnDefinition, byRef, element);
    [ExcludeFromCodeCoverage]
    public Db2AccordingToClause AccordingToClause(bool? @in = default, bool? lpar = default, Sequence<Db2XmlSchemaElement, SqlComma>? elements = null, bool? rpar = default, Comments comments = default)
    {
        // Produces ACCORDING TO XMLSCHEMA [IN] [(] elements [)]. IN, ( and ) each fall back to
        // their own DefaultValue field. The two parentheses are resolved separately, so setting
        // lpar does not set rpar. A null element list becomes an empty comma-separated Sequence.
        return CreateAccordingToClause(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ACCORDING, comments), SqlEmit.Instance.Keyword(AnsiKeyword.To, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.XMLSCHEMA, comments), @in ?? accordingToClauseInDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.In, comments) : Option<SqlKeyword>.Empty, lpar ?? accordingToClauseLparDefaultValue ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, elements is null ? Sequence<Db2XmlSchemaElement, SqlComma>.Empty : elements, rpar ?? accordingToClauseRparDefaultValue ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal Db2AccordingToClause CreateAccordingToClause(Db2Keyword aCCORDING, SqlKeyword to, Db2Keyword xMLSCHEMA, Option<SqlKeyword> @in, Option<SqlPunctuator> lpar, Sequence<Db2XmlSchemaElement, SqlComma> elements, Option<SqlPunctuator> rpar) => new(aCCORDING, to, xMLSCHEMA, @in, lpar, elements, rpar);
    [ExcludeFromCodeCoverage]
    public Db2ArrayFullSelect ArrayFullSelect(ISqlStatement fullSelect, Comments comments = default)
    {
        // Wraps a full select as ARRAY [ fullSelect ], using the bracket punctuators rather than
        // parentheses.
        return CreateArrayFullSelect(SqlEmit.Instance.Keyword(AnsiKeyword.Array, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments), fullSelect, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2ArrayFullSelect CreateArrayFullSelect(SqlKeyword array, SqlPunctuator lbracket, ISqlStatement fullSelect, SqlPunctuator rbracket) => new(array, lbracket, fullSelect, rbracket);
    [ExcludeFromCodeCoverage]
    public Db2AttributeAccess AttributeAccess(SqlIdent attributeName, Comments comments = default)
    {
        // The node holds only the ".." punctuator and the attribute name. The expression whose
        // attribute is read is not part of it.
        return CreateAttributeAccess(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.DoubleDot, comments), attributeName);
    }
    [ExcludeFromCodeCoverage]
    internal Db2AttributeAccess CreateAttributeAccess(SqlPunctuator doubleDot, SqlIdent attributeName) => new(doubleDot, attributeName);
    [ExcludeFromCodeCoverage]
    public Db2BooleanPredicate BooleanPredicate(SqlExpr expr, OnOffModeKeyword keyword, bool? not = default, Comments comments = default)
    {
        // Token order is expr IS [NOT] keyword. A null `not` falls back to
        // booleanPredicateNotDefaultValue, and the enum keyword is turned into a token through
        // Instance.OnOffModeKeyword.
        return CreateBooleanPredicate(expr, SqlEmit.Instance.Keyword(AnsiKeyword.Is, comments), not ?? booleanPredicateNotDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments) : Option<SqlKeyword>.Empty, Instance.OnOffModeKeyword(keyword, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2BooleanPredicate CreateBooleanPredicate(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> @not, Db2OnOffModeKeyword keyword) => new(expr, @is, @not, keyword);
    [ExcludeFromCodeCoverage]
    public Db2ConcatExpr ConcatExpr(SqlExpr expr, SqlExpr expr2, Comments comments = default)
    {
        // Joins two expressions with the DB2 CONCAT keyword, not with an operator token.
        return CreateConcatExpr(expr, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CONCAT, comments), expr2);
    }
    [ExcludeFromCodeCoverage]
    internal Db2ConcatExpr CreateConcatExpr(SqlExpr expr, Db2Keyword cONCAT, SqlExpr expr2) => new(expr, cONCAT, expr2);
    [ExcludeFromCodeCoverage]
    public Db2CurrentServerExpr CurrentServerExpr(Comments comments = default)
    {
        // Builds CURRENT SERVER from two ANSI keywords and takes no operands.
        return CreateCurrentServerExpr(SqlEmit.Instance.Keyword(AnsiKeyword.Current, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Server, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2CurrentServerExpr CreateCurrentServerExpr(SqlKeyword current, SqlKeyword server) => new(current, server);
    [ExcludeFromCodeCoverage]
    public Db2CursorPredicate CursorPredicate(SqlExpr expr, Db2FoundOpenKeyword keyword, bool? not = default, Comments comments = default)
    {
        // Same IS [NOT] shape as BooleanPredicate. Here the trailing keyword is already a node and
        // is stored unchanged, and the NOT default comes from cursorPredicateNotDefaultValue.
        return CreateCursorPredicate(expr, SqlEmit.Instance.Keyword(AnsiKeyword.Is, comments), not ?? cursorPredicateNotDefaultValue ? SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments) : Option<SqlKeyword>.Empty, keyword);
    }
    [ExcludeFromCodeCoverage]
    internal Db2CursorPredicate CreateCursorPredicate(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> @not, Db2FoundOpenKeyword keyword) => new(expr, @is, @not, keyword);
    [ExcludeFromCodeCoverage]
    public Db2FormatJsonBson FormatJsonBson(Db2JsonBsonKeyword keyword, Comments comments = default)
    {
        // FORMAT from the ANSI set, followed by the given keyword node unchanged.
        return CreateFormatJsonBson(SqlEmit.Instance.Keyword(AnsiKeyword.Format, comments), keyword);
    }
    [ExcludeFromCodeCoverage]
    internal Db2FormatJsonBson CreateFormatJsonBson(SqlKeyword format, Db2JsonBsonKeyword keyword) => new(format, keyword);
    [ExcludeFromCodeCoverage]
    public Db2FunctionCastExpr FunctionCastExpr(Db2TreatXmlcastKeyword functionName, SqlExpr expr, SqlDataType datatype, Comments comments = default)
    {
        // Produces functionName ( expr AS datatype ), with the AS keyword taken from
        // AnsiKeyword.Aas. The function name keyword node is passed through, while the parentheses
        // and AS get comments.
        return CreateFunctionCastExpr(functionName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expr, SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), datatype, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal Db2FunctionCastExpr CreateFunctionCastExpr(Db2TreatXmlcastKeyword functionName, SqlPunctuator lpar, SqlExpr expr, SqlKeyword aas, SqlDataType datatype, SqlPunctuator rpar) => new(functionName, lpar, expr, aas, datatype, rpar);
    [ExcludeFromCodeCoverage]
    public Db2HostParameterName HostParameterName(SqlExpr identifier, Db2IndicatorParameter? indicatorParameter = null, Comments comments = default)
    {
        // A colon punctuator comes before the identifier, and the optional indicator parameter
        // follows as an Option built by Option.New.
        return CreateHostParameterName(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments), identifier, Option.New(indicatorParameter));
    }
}
