/*
 * Builds the Snowflake-specific syntax tree nodes for the parser from matched tokens and from
 * child nodes that were already built. Each method wraps its raw tokens with ToAtom under the
 * keyword, operator or punctuator kind the grammar position implies, then hands them with the
 * children to a node constructor. Lists become sequences through ToSeq, and ToCommaSeq pairs items
 * with their separator tokens. Some methods defer to base-class factories when an optional token
 * is absent, and the five-argument compound-statement override forwards to the six-argument one.
 * None of these methods reads or writes fields, so each call only builds and returns a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using SfKeywords = Miberia.SnowFlake.Sql.Ast.Keyword;
using SfPunctuators = Miberia.SnowFlake.Sql.Ast.Punctuator;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// A null token or null text carries through the ?. chain as a null switch value, which
        /// only the discard arm matches, so the result is Csv. Any text that no named arm matches
        /// also yields Csv.
        /// </summary>
        static FileType ToFileType(Token tk)
        {
            return tk?.val?.ToUpperInvariant() switch
            {
                nameof(FileType.Avro) => FileType.Avro,
                nameof(FileType.Json) => FileType.Json,
                nameof(FileType.Orc) => FileType.Orc,
                nameof(FileType.Parquet) => FileType.Parquet,
                nameof(FileType.Xml) => FileType.Xml,
                _ => FileType.Csv
            };
        }
        SfCopyIntoOnError CreateCopyIntoOnError(Token onErrorToken, Token assignToken, SqlExpr value)
        {
            // The assignment token is stored as the equal operator atom, and the value expression
            // is kept exactly as parsed.
            var onError = ToAtom(onErrorToken, SfKeywords.OnError);
            var assignAtom = ToAtom(assignToken, Operator.Equal);
            return new SfCopyIntoOnError(onError, assignAtom, value);
        }
        protected override SqlSelectBody CreateSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart, IList<SqlExpr> columns, IList<Token> commas, IList<SqlSelectBodyClause> selectBodyClauses)
        {
            // The Snowflake select body keeps the start options, the comma-separated column list
            // with its separators, and the trailing clauses, in that order.
            return new SfSelectBody(selectBodyStart.ToSeq(), ToCommaSeq(columns, commas), selectBodyClauses.ToSeq());
        }
        protected virtual SfSampleClause CreateSampleClause(Token tks, Token tkSamplingMethod, Token tkw, Token tkr, Token tkra, Token tka, SfSampleSequence ss)
        {
            // The sampling-method token goes through ToBernoulliSystemKeyword rather than ToAtom.
            // The seed slot is always given an empty option by this method.
            return new SfSampleClause(ToAtom(tks, SfKeywords.Sample), ToBernoulliSystemKeyword(tkSamplingMethod),
                ToAtom(tkw, Keyword.With), ToAtom(tkr, SfKeywords.Replacement), ToAtom(tkra, SfKeywords.Randomized), ToAtom(tka, SfKeywords.Allocation),
                ss, Option<SfSampleSeed>.Empty);
        }
        SfSampleSequence CreateSampleSequence(Token lPar, IList<SqlExpr> expr, IList<Token> c, Token rPar, Token? rowsToken = null)
        {
            // The ROWS atom is passed before the right parenthesis. When rowsToken is left at its
            // default of null, it is still forwarded to ToAtom.
            return new SfSampleSequence(
                ToAtom(lPar, Punctuator.Lpar), ToCommaSeq(expr, c),
                ToAtom(rowsToken, Keyword.Rows), ToAtom(rPar, Punctuator.Rpar));
        }
        SfTop CreateTop(Token topToken, Token numberToken)
        {
            var fromKeyword = ToAtom(topToken, SfKeywords.Top);
            // The number token is used twice: ToLiteral derives the literal value, and ToAtom
            // attaches that value to the token's position. The result is then wrapped as an
            // expression for SfTop.
            var literal = ToAtom(numberToken, ToLiteral(numberToken));
            var literalExpression = CreateLiteralExpression(literal);
            return new SfTop(fromKeyword, literalExpression);
        }
        SfLambdaExpression CreateSingleParamLambdaExpression(SqlExpr param, Token arrow, SqlExpr body)
        {
            // An unparenthesised lambda such as x -> x + 1 has exactly one parameter and zero
            // commas. For that reason both parenthesis slots below are empty options.
            var parameters = new List<SqlExpr> { param };
            var commas = new List<Token>();
            var arrowAtom = ToAtom(arrow, SfPunctuators.LambdaArrow);
            return new SfLambdaExpression(
                Option.Empty,
                ToCommaSeq(parameters, commas),
                Option.Empty,
                arrowAtom,
                body
            );
        }
        SfLambdaExpression CreateMultiParamLambdaExpression(
            Token lpar,
            IList<SqlExpr> parameters,
            IList<Token> commas,
            Token rpar,
            Token arrow,
            SqlExpr body
        )
        {
            // Unlike the single-parameter form, both parentheses are recorded, and the caller
            // supplies the parameter and comma lists as parsed.
            var arrowAtom = ToAtom(arrow, SfPunctuators.LambdaArrow);
            return new SfLambdaExpression(
                ToAtom(lpar, Punctuator.Lpar),
                ToCommaSeq(parameters, commas),
                ToAtom(rpar, Punctuator.Rpar),
                arrowAtom,
                body
            );
        }
        SfSemiStructuredAccessExpression CreateSfSemiStructuredAccessExpression(SqlExpr expression, Token colon, Token member)
        {
            // The member token after the colon becomes a simple name node, so expr:member is
            // stored as a base expression, a colon atom and a name.
            return new SfSemiStructuredAccessExpression(expression, ToAtom(colon, Punctuator.Colon), CreateSimpleName(member));
        }
        SfSpreadExpression CreateSpreadExpression(Token doubleAsterisk, SqlExpr expression)
        {
            // The double-asterisk token is stored as the spread punctuator in front of the
            // expression it expands.
            return new SfSpreadExpression(ToAtom(doubleAsterisk, SfPunctuators.DoubleAsterisk), expression);
        }
        SfValueExpressionInterval CreateSfValueExpressionInterval(SqlExpr left, Token interval, SqlIntervalQualifier intq)
        {
            // The interval node keeps the left operand first, then the INTERVAL keyword, then the
            // qualifier.
            return new SfValueExpressionInterval(left, ToAtom(interval, Keyword.Interval), intq);
        }
        SfTryCastFunction CreateSfTryCastFunction(Token tryCast, Token lpar, SqlExpr expr, Token aas, SqlDataType dataType, Token rpar)
        {
            // The atoms follow the source order TRY_CAST ( expr AS type ), with the data type node
            // placed between AS and the closing parenthesis.
            return new SfTryCastFunction(ToAtom(tryCast, SfKeywords.Try_Cast), ToAtom(lpar, Punctuator.Lpar), expr, ToAtom(aas, Keyword.Aas), dataType, ToAtom(rpar, Punctuator.Rpar));
        }
        SqlStat CreateInLineDeclaration(Token let, ISqlDeclarationItem declarationItem)
        {
            // A LET declaration is returned as a general statement so that it can sit among other
            // statements.
            return new SfInlineDeclaration(ToAtom(let, SfKeywords.Let), declarationItem);
        }

        protected virtual SfStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
        {
            // Pairs any parsed statement with its terminating semicolon atom, which gives one
            // SfStat per semicolon-ended statement.
            var semicolonPunct = ToAtom(semicolon, Punctuator.Semicolon);
            return new SfStat(stat, semicolonPunct);
        }

        SfRaise CreateRaise(Token raise, SqlName name)
        {
            // The exception name is always wrapped with Option.New, so this factory always places
            // it in the optional slot.
            return new SfRaise(ToAtom(raise, SfKeywords.Raise), Option.New(name));
        }
        SfAssignStat CreateAssignStat(SqlName variable, Token tkColonAssign, SqlExpr expr)
        {
            return new SfAssignStat(variable, ToAtom(tkColonAssign, Operator.ColonAssign), expr);
        }
        SfCursorDeclaration CreateCursorDeclarationItem(SqlName name, Token cursorToken, SqlArgumentList args, Token forToken, SqlCursorSetQueryOrName queryOrName)
        {
            return new SfCursorDeclaration(name, ToAtom(cursorToken, Keyword.Cursor), args, ToAtom(forToken, Keyword.For), queryOrName);
        }
        SfExceptionDeclaration CreateExceptionDeclarationItem(SqlName name, Token exceptionToken, SfExceptionData data)
        {
            return new SfExceptionDeclaration(name, ToAtom(exceptionToken, Keyword.Exception), data);
        }
        SfExceptionData CreateExceptionData(Token lpar, SqlLiteralExpr code, Token comma, SqlLiteral message, Token rpar)
        {
            // Only the Literal inside the code expression is stored, and the expression wrapper is
            // dropped. The message is taken as a literal directly.
            return new SfExceptionData(ToAtom(lpar, Punctuator.Lpar), code.Literal, ToAtom(comma, Punctuator.Comma), message, ToAtom(rpar, Punctuator.Rpar));
        }
        SfInlineOption CreateInlineOption(Token inline)
        {
            return new SfInlineOption(ToAtom(inline, Keyword.Inline));
        }
        SfTableDataType CreateFunctionReturnsTable(Token table, SqlParameterList tableSignature)
        {
            return new SfTableDataType(ToAtom(table, Keyword.Table), tableSignature);
        }
        SfNestedProcedureDefinition CreateNestedProcedureDefinition(SfNestedProcedureHeading heading, SqlReturnsClause returnsClause, Token asToken, SqlDeclareStatement declareStatement, SqlCompoundStat compoundStat)
        {
            var statements = new List<ISqlStatement>();
            // The body lists the declare section first when it is present, and then the compound
            // statement, so it holds one or two statements in that order.
            if (declareStatement is not null)
            {
                statements.Add(declareStatement);
            }
            statements.Add(compoundStat);
            var body = new SfNestedProcedureBody(ToAtom(asToken, Keyword.Aas), statements.ToSeq());
            return new SfNestedProcedureDefinition(heading, returnsClause, body);
        }
        SfNestedProcedureDefinition CreateNestedFunctionDefinition(SqlName name, Token functionToken, SqlParameterList parameterList, SqlReturnsClause returnsClause, Token asToken, Token body)
        {
            // Functions reuse the procedure heading node with FUNCTION as its keyword. Their body
            // comes from CreateRoutineBody applied to the AS token and the raw body token.
            var heading = new SfNestedProcedureHeading(name, ToAtom(functionToken, Keyword.Function), parameterList);
            var definition = CreateRoutineBody(asToken, body);
            return new SfNestedProcedureDefinition(heading, returnsClause, definition);
        }
        SfNestedProcedureHeading CreateNestedProcedureHeading(SqlName name, Token procedure, SqlParameterList parameterList)
        {
            return new SfNestedProcedureHeading(name, ToAtom(procedure, Keyword.Procedure), parameterList);
        }
        SfForCursorBody CreateForCursorBody(SqlName cursorName)
        {
            return new SfForCursorBody(cursorName);
        }
        SfForRangeBody CreateForRangeBody(Token tkReverse, SqlExpr leftExpr, Token tkTo, SqlExpr rightExpr, SqlByExpr byExpr)
        {
            return new SfForRangeBody(ToAtom(tkReverse, Keyword.Reverse), leftExpr, ToAtom(tkTo, Keyword.To), rightExpr, byExpr);
        }
        SqlCall CreateSnowCallStatement(Token call, SqlRoutineInvocation ri, Token into, IList<SqlExpr> targets, IList<Token> commas)
        {
            // Without INTO, this defers to the base CALL factory, and targets and commas are not
            // used at all.
            if (into is null)
            {
                return CreateCallStatement(call, ri);
            }
            return new SfCall(ToAtom(call, Keyword.Call), ri, ToAtom(into, Keyword.Into), ToCommaSeq(targets, commas));
        }
        SqlRoutineBody CreateDoubleDollarBody(Token asToken, Token openDollar, IList<ISqlStatement> stats, Token closeDollar)
        {
            var asAtom = ToAtom(asToken, Keyword.Aas);
            var open = ToAtom(openDollar, SfPunctuators.OpeningDoubleDollarSign);
            var close = ToAtom(closeDollar, SfPunctuators.ClosingDoubleDollarSign);
            // The statements between the two double-dollar markers are wrapped first, and that
            // block is then attached to the AS keyword as the routine body.
            var body = new SfDoubleDollarSignBody(open, stats.ToSeq(), close);
            return new SfRoutineBody(asAtom, body);
        }
        SfExecuteDollarSignBody CreateSfExecuteDollarSignBody(Token openDollar, IList<ISqlStatement> stats, Token closeDollar)
        {
            var open = ToAtom(openDollar, SfPunctuators.OpeningDoubleDollarSign);
            var close = ToAtom(closeDollar, SfPunctuators.ClosingDoubleDollarSign);
            var doubleDollar = new SfDoubleDollarSignBody(open, stats.ToSeq(), close);
            // The execute body carries no execute options, so this method always passes an empty
            // option sequence.
            return new SfExecuteDollarSignBody(doubleDollar, Sequence<SqlExecuteBodyOption>.Empty);
        }
        protected virtual SqlCompoundStat CreateCompoundStat(
            SqlDeclareStatement declareSection,
            Token begin,
            IList<ISqlStatement> stats,
            SqlExceptionHandlerSection exception,
            Token end,
            SqlName endLabelName)
        {
            // The declare section is passed through Option.New as given. The keyword slot between
            // BEGIN and the statements is always empty here.
            return new SfCompoundStat(
                Option.New(declareSection), ToAtom(begin, Keyword.Begin),
                Option<SqlKeyword>.Empty, stats.ToSeq(),
                exception, ToAtom(end, Keyword.End_), endLabelName);
        }

        protected override SqlCompoundStat CreateCompoundStat(
            Token begin,
            IList<ISqlStatement> stats,
            SqlExceptionHandlerSection exception,
            Token end,
            SqlName endLabelName)
        {
            // Forwards with a null declare section, so blocks parsed without DECLARE are still
            // built by the Snowflake compound-statement factory.
            return CreateCompoundStat(null, begin, stats, exception, end, endLabelName);
        }
        protected override ConditionHandlerValue ToConditionHandlerValueKind(Token tk)
        {
            // The OTHER token kind maps to ConditionHandlerValue.Other, and every other kind is
            // resolved by the base mapping.
            if (tk.kind == Tokens._OTHER)
                return ConditionHandlerValue.Other;
            return base.ToConditionHandlerValueKind(tk);
        }
        protected virtual SqlExceptionHandler CreateSfExceptionHandler(Token tkwhen, IList<SqlExceptionCondition> values, IList<Token> commas, Token handlerType, Token tkthen, IList<ISqlStatement> stat)
        {
            // With no CONTINUE or EXIT token, the base factory builds a handler without an action.
            // Otherwise the action is built from that token with a null second argument and stored
            // as an optional handler action.
            if (handlerType == null)
                return CreateExceptionHandler(tkwhen, values, commas, tkthen, stat);
            var handlerAction = Option.New((ISqlExceptionActionHandler)CreateContinueOrExitHandler(handlerType, null));
            return new SfExceptionHandler(
                ToAtom(tkwhen, Keyword.When), ToCommaSeq(values, commas),
                handlerAction, ToAtom(tkthen, Keyword.Then), stat.ToSeq());
        }
        protected virtual SfPivotAnyOrderBy CreateSfPivotAnyOrderBy(Token any, SqlOrderBy orderBy)
        {
            // Wraps the ANY keyword atom together with the ORDER BY node that follows it in a
            // pivot value list.
            return new SfPivotAnyOrderBy(ToAtom(any, SfKeywords.Any), orderBy);
        }
    }
}
