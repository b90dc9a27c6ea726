/*
 * Builds a TdsQuiet node made only of tokens: an optional point, an optional Set keyword, the
 * Quiet keyword, and optional OnOrOff and All keywords. Quiet turns four bool? flags into options,
 * and CreateQuiet forwards them in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Each flag is resolved on its own against its own default field, such as
        /// quietAllDefaultValue. Quiet(all: true) emits the All keyword whatever onOrOff resolves
        /// to.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsQuiet Quiet(bool? point = null, bool? set = null, bool? onOrOff = null, bool? all = null, Comments comments = null)
        {
            return CreateQuiet((point ?? quietPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? quietSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Quiet, comments), (onOrOff ?? quietOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty, (all ?? quietAllDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.All, comments) : Option<TdsKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal TdsQuiet CreateQuiet(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword quiet, Option<TdsKeyword> onOrOff, Option<TdsKeyword> all)
        {
            return new TdsQuiet(point, set, quiet, onOrOff, all);
        }
    }
}
