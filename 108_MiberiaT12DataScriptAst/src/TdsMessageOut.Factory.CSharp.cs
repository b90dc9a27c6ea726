/*
 * Builds a TdsMessageOut node whose tokens run in this order: optional point, MessageOut keyword,
 * optional BOM keyword, File keyword, Equals operator and path. MessageOut creates the tokens, and
 * CreateMessageOut passes them unchanged to the constructor, so both argument lists must keep that
 * order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// The File keyword and Equals operator are emitted on every call. When file is null, a
        /// path built by Instance.Path(null) is passed in its place, so this method never forwards
        /// the null argument itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMessageOut MessageOut(bool? point = null, bool? bOM = null, TdsPath file = null, Comments comments = null)
        {
            return CreateMessageOut((point ?? messageOutPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.MessageOut, comments), (bOM ?? messageOutBOMDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.BOM, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.FileKeyword, comments), Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Equals, comments), file ?? Instance.Path(null));
        }

        [ExcludeFromCodeCoverage]
        internal TdsMessageOut CreateMessageOut(Option<TdsOperator> point, TdsKeyword messageOut, Option<TdsKeyword> bOM, TdsKeyword fileKeyword, TdsOperator equals, TdsPath file)
        {
            return new TdsMessageOut(point, messageOut, bOM, fileKeyword, equals, file);
        }
    }
}
