/*
 * Builds a TdsPack node from an optional point, an optional Set keyword, the Pack keyword, an
 * optional packFactor literal and an optional reqBufLenConfiguration keyword with a numeric value.
 * Pack creates the tokens, and CreatePack forwards all five in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Both trailing values are already built nodes wrapped by Option.New. A call such as
        /// Pack(packFactor: x) still resolves point and set from packPointDefaultValue and
        /// packSetDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPack Pack(bool? point = null, bool? set = null, TdsLiteral packFactor = null, TdsKeywordWithNumericValue reqBufLenConfiguration = null, Comments comments = null)
        {
            return CreatePack((point ?? packPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? packSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Pack, comments), Option.New(packFactor), Option.New(reqBufLenConfiguration));
        }

        [ExcludeFromCodeCoverage]
        internal TdsPack CreatePack(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pack, Option<TdsLiteral> packFactor, Option<TdsKeywordWithNumericValue> reqBufLenConfiguration)
        {
            return new TdsPack(point, set, pack, packFactor, reqBufLenConfiguration);
        }
    }
}
