/*
 * Builds a TdsNotify node from an optional point, an optional Set keyword, the Notify keyword, an
 * optional NotifyFirstParameter keyword and an optional TdsNotifyParameter. Notify decides which
 * optional tokens exist, and CreateNotify passes them to the constructor in that order.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;

    public partial class TdsEmit : Emit
    {
        /// <summary>
        /// Each bool? is resolved with ??. For example, Notify(set: false) yields an empty Set
        /// option even if notifySetDefaultValue is true, while an omitted point uses
        /// notifyPointDefaultValue. notifySecondParameter is an already built node wrapped by
        /// Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsNotify Notify(bool? point = null, bool? set = null, bool? notifyFirstParameter = null, TdsNotifyParameter notifySecondParameter = null, Comments comments = null)
        {
            return CreateNotify((point ?? notifyPointDefaultValue) ? (Option<TdsOperator>)Instance.Operator(Miberia.T12Data.Script.Ast.Operator.Point, comments) : Option<TdsOperator>.Empty, (set ?? notifySetDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Set, comments) : Option<TdsKeyword>.Empty, Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.Notify, comments), (notifyFirstParameter ?? notifyNotifyFirstParameterDefaultValue) ? (Option<TdsKeyword>)Instance.Keyword(Miberia.T12Data.Script.Ast.Keyword.NotifyFirstParameter, comments) : Option<TdsKeyword>.Empty, Option.New(notifySecondParameter));
        }

        [ExcludeFromCodeCoverage]
        internal TdsNotify CreateNotify(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword notify, Option<TdsKeyword> notifyFirstParameter, Option<TdsNotifyParameter> notifySecondParameter)
        {
            return new TdsNotify(point, set, notify, notifyFirstParameter, notifySecondParameter);
        }
    }
}
