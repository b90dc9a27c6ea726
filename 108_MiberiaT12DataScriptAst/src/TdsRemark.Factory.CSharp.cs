/*
 * Builds a TdsRemark node from an optional point operator, the Remark keyword and a required
 * literal. Remark resolves point against remarkPointDefaultValue, and CreateRemark forwards the
 * three values.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// remarkParameters comes first because C# requires required parameters before optional
        /// ones. It is passed as is rather than wrapped in an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsRemark Remark(TdsLiteral remarkParameters, bool? point = null, Comments comments = null)
        {
            return CreateRemark((point ?? remarkPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Remark, comments), remarkParameters);
        }

        [ExcludeFromCodeCoverage]
        internal TdsRemark CreateRemark(Option<TdsOperator> point, TdsKeyword remark, TdsLiteral remarkParameters)
        {
            return new TdsRemark(point, remark, remarkParameters);
        }
    }
}
