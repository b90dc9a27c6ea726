/*
 * Builds a TdsPageBreak node with the same shape as TdsOmit: an optional point, an optional Set
 * keyword, the PageBreak keyword, an optional OnOrOff keyword and optional TdsPageBreakParameters.
 * PageBreak creates the tokens, and CreatePageBreak forwards them in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Each flag is read with ??, so passing false suppresses a token even when its default
        /// field is true. For example, PageBreak(point: false) gives an empty point option whatever
        /// pageBreakPointDefaultValue holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsPageBreak PageBreak(bool? point = null, bool? set = null, bool? onOrOff = null, TdsPageBreakParameters parameters = null, Comments comments = null)
        {
            return CreatePageBreak((point ?? pageBreakPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? pageBreakSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.PageBreak, comments), (onOrOff ?? pageBreakOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty, Option.New(parameters));
        }

        [ExcludeFromCodeCoverage]
        internal TdsPageBreak CreatePageBreak(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword pageBreak, Option<TdsKeyword> onOrOff, Option<TdsPageBreakParameters> parameters)
        {
            return new TdsPageBreak(point, set, pageBreak, onOrOff, parameters);
        }
    }
}
