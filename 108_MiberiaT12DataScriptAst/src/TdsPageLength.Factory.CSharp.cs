/*
 * Builds a TdsPageLength node from an optional point, an optional Set keyword, the PageLength
 * keyword and an optional literal value. PageLength resolves the flags, and CreatePageLength
 * passes the four values to the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// A null point or set takes pageLengthPointDefaultValue or pageLengthSetDefaultValue, and
        /// value is wrapped by Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPageLength PageLength(bool? point = null, bool? set = null, TdsLiteral value = null, Comments comments = null)
        {
            return CreatePageLength((point ?? pageLengthPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? pageLengthSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.PageLength, comments), Option.New(value));
        }

        [ExcludeFromCodeCoverage]
        internal TdsPageLength CreatePageLength(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageLength, Option<TdsLiteral> value)
        {
            return new TdsPageLength(point, set, pageLength, value);
        }
    }
}
