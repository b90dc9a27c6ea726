/*
 * Builds a TdsMaxError node. MaxError turns its optional flags into tokens and hands them to
 * CreateMaxError, which only calls the constructor. The same comments object is passed to every
 * Instance.Operator and Instance.Keyword call made in one MaxError call.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// A null point or set falls back to maxErrorPointDefaultValue or maxErrorSetDefaultValue.
        /// The MaxError keyword is created on every call, and value is wrapped by Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMaxError MaxError(bool? point = null, bool? set = null, TdsLiteral value = null, Comments comments = null)
        {
            return CreateMaxError((point ?? maxErrorPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? maxErrorSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.MaxError, comments), Option.New(value));
        }

        [ExcludeFromCodeCoverage]
        internal TdsMaxError CreateMaxError(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword maxError, Option<TdsLiteral> value)
        {
            return new TdsMaxError(point, set, maxError, value);
        }
    }
}
