/*
 * Builds a TdsOs node from an optional point operator and the Os keyword. Os resolves point
 * against osPointDefaultValue, and CreateOs forwards both tokens to the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// The comments object is passed to each token that is created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsOs Os(bool? point = null, Comments comments = null)
        {
            return CreateOs((point ?? osPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Os, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TdsOs CreateOs(Option<TdsOperator> point, TdsKeyword os)
        {
            return new TdsOs(point, os);
        }
    }
}
