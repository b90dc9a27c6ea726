/*
 * Builds a TdsRepeat node from an optional point, the Repeat keyword, a loop argument, optional
 * pack and ReqBufLen configurations, and a sequence of top-level script elements separated by
 * TdsSemiColon. Repeat creates the tokens and fills omitted values, and CreateRepeat forwards the
 * six values in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using SnowFlake.Common.Script.Ast;
	using Miberia.AnsiSql.AST;
	using Miberia.T12Data.Sql.Ast;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// loopArg is required and may be a literal, an operator or a keyword with a numeric value.
        /// A null statementRequest is replaced by Sequence&lt;IScriptTopLevelElement,
        /// TdsSemiColon&gt;.Empty, so the constructor gets an empty sequence, while the two
        /// configurations are wrapped by Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRepeat Repeat(Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, bool? point = null, TdsKeywordWithNumericValue packConfiguration = null, TdsKeywordWithNumericValue reqBufLenConfiguration = null, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest = null, Comments comments = null)
        {
            return CreateRepeat((point ?? repeatPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Repeat, comments), loopArg, Option.New(packConfiguration), Option.New(reqBufLenConfiguration), statementRequest is null ? Sequence<IScriptTopLevelElement, TdsSemiColon>.Empty : statementRequest);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRepeat CreateRepeat(Option<TdsOperator> point, TdsKeyword repeat, Choice<TdsLiteral, TdsOperator, TdsKeywordWithNumericValue> loopArg, Option<TdsKeywordWithNumericValue> packConfiguration, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration, Sequence<IScriptTopLevelElement, TdsSemiColon> statementRequest)
        {
            return new TdsRepeat(point, repeat, loopArg, packConfiguration, reqBufLenConfiguration, statementRequest);
        }
    }
}
