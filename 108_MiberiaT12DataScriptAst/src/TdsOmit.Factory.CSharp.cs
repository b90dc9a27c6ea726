/*
 * Builds a TdsOmit node from an optional point, an optional Set keyword, the Omit keyword, an
 * optional OnOrOff keyword and optional TdsOmitParameters. Omit turns its flags into tokens, and
 * CreateOmit only calls the constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// onOrOff only decides whether the OnOrOff keyword is present, not which value it carries;
        /// for example, Omit(onOrOff: true) emits Keyword.OnOrOff. parameters is a node built
        /// separately, for instance with OmitParameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsOmit Omit(bool? point = null, bool? set = null, bool? onOrOff = null, TdsOmitParameters parameters = null, Comments comments = null)
        {
            return CreateOmit((point ?? omitPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? omitSetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Omit, comments), (onOrOff ?? omitOnOrOffDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.OnOrOff, comments) : Option<TdsKeyword>.Empty, Option.New(parameters));
        }

        [ExcludeFromCodeCoverage]
        internal TdsOmit CreateOmit(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword omit, Option<TdsKeyword> onOrOff, Option<TdsOmitParameters> parameters)
        {
            return new TdsOmit(point, set, omit, onOrOff, parameters);
        }
    }
}
