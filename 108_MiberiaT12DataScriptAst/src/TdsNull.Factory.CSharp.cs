/*
 * Builds a TdsNull node from an optional point, an optional Set keyword, the Null keyword, an
 * optional As keyword and an optional literal argument. Null resolves the flags, and CreateNull
 * forwards the five values unchanged.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        [ExcludeFromCodeCoverage]
        public TdsNull Null(bool? point = null, bool? set = null, bool? @as = null, TdsLiteral argument = null, Comments comments = null)
        {
            return CreateNull((point ?? nullPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? nullSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Null, comments), (@as ?? nullAsDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.As, comments) : Option<TdsKeyword>.Empty, Option.New(argument));
        }

        [ExcludeFromCodeCoverage]
        internal TdsNull CreateNull(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword @null, Option<TdsKeyword> @as, Option<TdsLiteral> argument)
        {
            return new TdsNull(point, set, @null, @as, argument);
        }
    }
}
