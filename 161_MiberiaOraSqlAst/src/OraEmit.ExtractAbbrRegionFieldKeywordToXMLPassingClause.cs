/*
 * Factory methods on the partial OraEmit class build Oracle SQL syntax-tree nodes for aggregate
 * and analytic functions, conversion functions, and XML clauses. Each public method creates the
 * fixed keyword and punctuator tokens, resolves optional arguments, then hands everything to an
 * internal Create method that only calls the node constructor. ANSI tokens come from
 * SqlEmit.Instance and Oracle-only keywords from Instance. A single Comments argument is passed to
 * every token factory call in one build. Nullable bool flags fall back to default-value fields and
 * decide whether an optional token is present at all.
 */
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.Linq;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
        /// <summary>
        /// ExcludeFromCodeCoverage keeps these one-line factories out of coverage measurement. This
        /// one wraps the given timezone abbreviation or region keyword in a new extract-field node,
        /// with no extra tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExtractAbbrRegionFieldKeyword CreateExtractAbbrRegionFieldKeyword(OraTimezoneAbbrRegionKeyword timezoneAbbrRegion) => new OraExtractAbbrRegionFieldKeyword(timezoneAbbrRegion);

        /// <summary>
        /// Children are passed in source order: the aggregate, then KEEP, "(", DENSE_RANK, the
        /// FIRST or LAST keyword, the order-by, ")", and finally the window partition clause. A
        /// null orderBy is replaced by a fresh SqlEmit.Instance.OrderBy(), so the node always holds
        /// one. The partition clause stays optional and is wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFirstOrLastFunction FirstOrLastFunction(SqlGeneralSetFunction aggregateGeneralFunction, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy = default, OraOverWindowPartitionClause overPartitionClause = default, Comments comments = default) => CreateFirstOrLastFunction(aggregateGeneralFunction, SqlEmit.Instance.Keyword(AnsiKeyword.Keep, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Dense_Rank, comments), keyword, orderBy ?? SqlEmit.Instance.OrderBy(), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), Option.New(overPartitionClause));

        /// <summary>
        /// Takes every token already built, so a caller can supply tokens that carry their own
        /// comments or spelling. Optional parts must already be wrapped in Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFirstOrLastFunction CreateFirstOrLastFunction(SqlGeneralSetFunction aggregateGeneralFunction, SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause) => new OraFirstOrLastFunction(aggregateGeneralFunction, keep, lpar, dense_Rank, keyword, orderBy, rpar, overPartitionClause);

        /// <summary>
        /// Builds keyword "(" [quantifier] value ")" [over]. The set quantifier and analytic clause
        /// are wrapped with Option.New. The value expression is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraGeneralSetFunction GeneralSetFunction(OraAggregateFuncKeyword keyword, SqlExpr valueExpression, SqlSetQuantifier setQuantifier = default, OraOverAnalyticClause overAnalyticClause = default, Comments comments = default) => CreateGeneralSetFunction(keyword, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), Option.New(setQuantifier), valueExpression, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), Option.New(overAnalyticClause));

        [ExcludeFromCodeCoverage]
        internal OraGeneralSetFunction CreateGeneralSetFunction(OraAggregateFuncKeyword keyword, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar, Option<OraOverAnalyticClause> overAnalyticClause) => new OraGeneralSetFunction(keyword, lpar, setQuantifier, valueExpression, rpar, overAnalyticClause);

        /// <summary>
        /// Produces the same KEEP ( DENSE_RANK FIRST|LAST order-by ) sequence as
        /// FirstOrLastFunction, but without a leading aggregate. Null orderBy gets the same default
        /// substitution.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraKeepDenseRank KeepDenseRank(OraFirstOrLastKeyword keyword, SqlOrderBy orderBy = default, OraOverWindowPartitionClause overPartitionClause = default, Comments comments = default) => CreateKeepDenseRank(SqlEmit.Instance.Keyword(AnsiKeyword.Keep, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Dense_Rank, comments), keyword, orderBy ?? SqlEmit.Instance.OrderBy(), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), Option.New(overPartitionClause));

        [ExcludeFromCodeCoverage]
        internal OraKeepDenseRank CreateKeepDenseRank(SqlKeyword keep, SqlPunctuator lpar, SqlKeyword dense_Rank, OraFirstOrLastKeyword keyword, SqlOrderBy orderBy, SqlPunctuator rpar, Option<OraOverWindowPartitionClause> overPartitionClause) => new OraKeepDenseRank(keep, lpar, dense_Rank, keyword, orderBy, rpar, overPartitionClause);

        /// <summary>
        /// Wraps an analytic-view window clause as OVER ( clause ). All three tokens are required,
        /// and only the inner clause comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOverAvWindowClause OverAvWindowClause(OraAvWindowClause windowsClause, Comments comments = default) => CreateOverAvWindowClause(SqlEmit.Instance.Keyword(AnsiKeyword.Over, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), windowsClause, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraOverAvWindowClause CreateOverAvWindowClause(SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar) => new OraOverAvWindowClause(over, lpar, windowsClause, rpar);

        /// <summary>
        /// The analytic clause is required by the node type rather than optional. A null overClause
        /// is therefore replaced by Instance.OverAnalyticClause() built with its own defaults.
        /// RATIO_TO_REPORT comes from the Oracle keyword set, while the parentheses come from
        /// SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRatioToReportFunction RatioToReportFunction(SqlExpr expr, OraOverAnalyticClause overClause = default, Comments comments = default) => CreateRatioToReportFunction(Instance.Keyword(Ast.Keyword.Ratio_to_report, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), expr, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments), overClause ?? Instance.OverAnalyticClause());

        [ExcludeFromCodeCoverage]
        internal OraRatioToReportFunction CreateRatioToReportFunction(OraKeyword ratio_to_report, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, OraOverAnalyticClause overClause) => new OraRatioToReportFunction(ratio_to_report, lpar, expr, rpar, overClause);

        /// <summary>
        /// A single Oracle keyword token makes up the whole function node. No parentheses are
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSysdateFunction SysdateFunction(Comments comments = default) => CreateSysdateFunction(Instance.Keyword(Ast.Keyword.Sysdate, comments));

        [ExcludeFromCodeCoverage]
        internal OraSysdateFunction CreateSysdateFunction(OraKeyword sysdate) => new OraSysdateFunction(sysdate);

        /// <summary>
        /// Builds TO_DATE ( expr [default-on-error] [format] ). The default and format clauses are
        /// independent options, so either, both or neither can appear between the expression and
        /// ")".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToDateFunction ToDateFunction(SqlExpr exprToConvert, OraToFunctionDefault defaultDate = default, OraToFunctionFormatNLSParam formatNlsparam = default, Comments comments = default) => CreateToDateFunction(Instance.Keyword(Ast.Keyword.To_date, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), exprToConvert, Option.New(defaultDate), Option.New(formatNlsparam), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraToDateFunction CreateToDateFunction(OraKeyword to_date, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultDate, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) => new OraToDateFunction(to_date, lpar, exprToConvert, defaultDate, formatNlsparam, rpar);

        /// <summary>
        /// Always emits all five parts in order: DEFAULT, the literal, ON, CONVERSION, ERROR.
        /// DEFAULT, ON and ERROR are ANSI keywords, but CONVERSION comes from the Oracle keyword
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToFunctionDefault ToFunctionDefault(SqlLiteral returnValue, Comments comments = default) => CreateToFunctionDefault(SqlEmit.Instance.Keyword(AnsiKeyword.Default, comments), returnValue, SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), Instance.Keyword(Ast.Keyword.Conversion, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Error, comments));

        /// <summary>
        /// The @ prefix lets the C# keyword default be used as a parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraToFunctionDefault CreateToFunctionDefault(SqlKeyword @default, SqlLiteral returnValue, SqlKeyword on, OraKeyword conversion, SqlKeyword error) => new OraToFunctionDefault(@default, returnValue, on, conversion, error);

        /// <summary>
        /// The leading comma is always created because this clause follows the converted expression
        /// inside the call. The second comma is present only when comma2, or the default field if
        /// comma2 is null, equals true. The nlsparam expression is wrapped separately with
        /// Option.New. For example, (fmt, true, nls) yields ", fmt , nls", while (fmt, false, null)
        /// yields ", fmt" plus no comma token. Whether the second comma appears does not depend on
        /// nlsparam.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToFunctionFormatNLSParam ToFunctionFormatNLSParam(SqlExpr format, bool? comma2 = default, SqlExpr nlsparam = default, Comments comments = default) => CreateToFunctionFormatNLSParam(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), format, (comma2 ?? toFunctionFormatNLSParamComma2DefaultValue) == true ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, Option.New(nlsparam));

        [ExcludeFromCodeCoverage]
        internal OraToFunctionFormatNLSParam CreateToFunctionFormatNLSParam(SqlPunctuator comma, SqlExpr format, Option<SqlPunctuator> comma2, Option<SqlExpr> nlsparam) => new OraToFunctionFormatNLSParam(comma, format, comma2, nlsparam);

        /// <summary>
        /// Built the same way as ToDateFunction, but with the TO_NUMBER keyword and a default value
        /// meant for numbers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToNumberFunction ToNumberFunction(SqlExpr exprToConvert, OraToFunctionDefault defaultNumber = default, OraToFunctionFormatNLSParam formatNlsparam = default, Comments comments = default) => CreateToNumberFunction(Instance.Keyword(Ast.Keyword.To_number, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), exprToConvert, Option.New(defaultNumber), Option.New(formatNlsparam), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraToNumberFunction CreateToNumberFunction(OraKeyword to_number, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultNumber, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) => new OraToNumberFunction(to_number, lpar, exprToConvert, defaultNumber, formatNlsparam, rpar);

        /// <summary>
        /// Unlike TO_DATE and TO_NUMBER, the function keyword comes from the caller as an
        /// OraToTimestampKeyword instead of being created here. The same factory can therefore emit
        /// the different timestamp conversion keywords that type allows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraToTimestampFunction ToTimestampFunction(OraToTimestampKeyword keyword, SqlExpr exprToConvert, OraToFunctionDefault defaultTimestamp = default, OraToFunctionFormatNLSParam formatNlsparam = default, Comments comments = default) => CreateToTimestampFunction(keyword, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), exprToConvert, Option.New(defaultTimestamp), Option.New(formatNlsparam), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraToTimestampFunction CreateToTimestampFunction(OraToTimestampKeyword keyword, SqlPunctuator lpar, SqlExpr exprToConvert, Option<OraToFunctionDefault> defaultTimestamp, Option<OraToFunctionFormatNLSParam> formatNlsparam, SqlPunctuator rpar) => new OraToTimestampFunction(keyword, lpar, exprToConvert, defaultTimestamp, formatNlsparam, rpar);

        /// <summary>
        /// A null argument list becomes an empty SqlEmit.Instance.ArgumentList(), so TRUNC always
        /// has an argument-list child. The parentheses presumably belong to that list, since no
        /// punctuators are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTruncFunction TruncFunction(SqlArgumentList arguments = default, Comments comments = default) => CreateTruncFunction(Instance.Keyword(Ast.Keyword.Trunc, comments), arguments ?? SqlEmit.Instance.ArgumentList());

        [ExcludeFromCodeCoverage]
        internal OraTruncFunction CreateTruncFunction(OraKeyword trunc, SqlArgumentList arguments) => new OraTruncFunction(trunc, arguments);

        /// <summary>
        /// A single Oracle keyword token makes up the whole UID function node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUidFunction UidFunction(Comments comments = default) => CreateUidFunction(Instance.Keyword(Ast.Keyword.Uid, comments));

        [ExcludeFromCodeCoverage]
        internal OraUidFunction CreateUidFunction(OraKeyword uid) => new OraUidFunction(uid);

        /// <summary>
        /// Pairs an expression with an optional AS clause. This is the element type of the XML
        /// PASSING sequence built below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExprAsIdentifier ExprAsIdentifier(SqlExpr expression, SqlAsClause aas = default) => CreateExprAsIdentifier(expression, Option.New(aas));

        [ExcludeFromCodeCoverage]
        internal OraExprAsIdentifier CreateExprAsIdentifier(SqlExpr expression, Option<SqlAsClause> aas) => new OraExprAsIdentifier(expression, aas);

        /// <summary>
        /// SEQUENCE, BY and REF are always present. RETURNING, "(" and ")" are each decided by
        /// their own flag, or by its default field when the flag is null. The parentheses are
        /// chosen independently, so flags such as lpar true and rpar false produce an unbalanced
        /// token list exactly as requested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReturningSequenceByRef ReturningSequenceByRef(bool? returning = default, bool? lpar = default, bool? rpar = default, Comments comments = default) => CreateReturningSequenceByRef((returning ?? returningSequenceByRefReturningDefaultValue) == true ? SqlEmit.Instance.Keyword(AnsiKeyword.Returning, comments) : Option<SqlKeyword>.Empty, (lpar ?? returningSequenceByRefLparDefaultValue) == true ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Sequence_, comments), (rpar ?? returningSequenceByRefRparDefaultValue) == true ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Ref, comments));

        /// <summary>
        /// The @ prefix allows ref, a C# keyword, to be used as the parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraReturningSequenceByRef CreateReturningSequenceByRef(Option<SqlKeyword> returning, Option<SqlPunctuator> lpar, SqlKeyword sequence_, Option<SqlPunctuator> rpar, SqlKeyword by, SqlKeyword @ref) => new OraReturningSequenceByRef(returning, lpar, sequence_, rpar, by, @ref);

        /// <summary>
        /// Builds XMLELEMENT ( name-form name [,] contents ). The comma between the name and the
        /// contents follows its flag or default field rather than whether contents is empty. A null
        /// contents becomes Sequence&lt;SqlExpr, SqlComma&gt;.Empty, so the node never holds a null
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXmlElement XmlElement(OraXmlElementNameFormKeyword nameForm, SqlExpr elementName, bool? comma = default, Sequence<SqlExpr, SqlComma> contents = default, Comments comments = default) => CreateXmlElement(Instance.Keyword(Ast.Keyword.XmlElement, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), nameForm, elementName, (comma ?? xmlElementCommaDefaultValue) == true ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, contents ?? Sequence<SqlExpr, SqlComma>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraXmlElement CreateXmlElement(OraKeyword xmlElement, SqlPunctuator lpar, OraXmlElementNameFormKeyword nameForm, SqlExpr elementName, Option<SqlPunctuator> comma, Sequence<SqlExpr, SqlComma> contents, SqlPunctuator rpar) => new OraXmlElement(xmlElement, lpar, nameForm, elementName, comma, contents, rpar);

        /// <summary>
        /// Wraps the namespace values in XMLNAMESPACES ( ... ). A null sequence becomes an empty
        /// one, giving "XMLNAMESPACES ( )" with no entries.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXMLNamespacesClause XMLNamespacesClause(Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence = default, Comments comments = default) => CreateXMLNamespacesClause(SqlEmit.Instance.Keyword(AnsiKeyword.Xmlnamespaces, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), namespacesSequence ?? Sequence<SqlXmlNamespacesValue, SqlComma>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));

        [ExcludeFromCodeCoverage]
        internal OraXMLNamespacesClause CreateXMLNamespacesClause(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesSequence, SqlPunctuator rpar) => new OraXMLNamespacesClause(xmlnamespaces, lpar, namespacesSequence, rpar);

        /// <summary>
        /// PASSING is always emitted, followed by BY and VALUE, each kept only when its flag
        /// resolves to true. The expression list follows, with no surrounding parentheses. For
        /// example, by true, value true and two items give PASSING BY VALUE e1 AS a, e2. A null
        /// list becomes an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraXMLPassingClause XMLPassingClause(bool? by = default, bool? value = default, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence = default, Comments comments = default) => CreateXMLPassingClause(SqlEmit.Instance.Keyword(AnsiKeyword.Passing, comments), (by ?? xMLPassingClauseByDefaultValue) == true ? SqlEmit.Instance.Keyword(AnsiKeyword.By, comments) : Option<SqlKeyword>.Empty, (value ?? xMLPassingClauseValueDefaultValue) == true ? SqlEmit.Instance.Keyword(AnsiKeyword.Value, comments) : Option<SqlKeyword>.Empty, expressionsSequence ?? Sequence<OraExprAsIdentifier, SqlComma>.Empty);

        /// <summary>
        /// BY and VALUE are independent options, so VALUE may appear without BY if the caller asks
        /// for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraXMLPassingClause CreateXMLPassingClause(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> value, Sequence<OraExprAsIdentifier, SqlComma> expressionsSequence) => new OraXMLPassingClause(passing, by, value, expressionsSequence);
    }
}
