/*
 * Emits JavaScript that destructures the result of an INTO call into an array of binding
 * expressions, optionally guarded by SQLCODE. With no bindings, neither method emits anything.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    public class SelectIntoTransformer
    {
        private static SelectIntoTransformer instance = new SelectIntoTransformer();

        public static SelectIntoTransformer Instance => instance;

        private SelectIntoTransformer()
        {
        }


        /// <summary>
        /// Emits `[b1, b2] = INTO(args);`. When the continue-handler counter on ctx is above 1, it
        /// emits `!SQLCODE &amp;&amp; [b1, b2] = INTO(args);` instead, so the assignment runs only
        /// while SQLCODE is falsy.
        /// </summary>
        public void TransformToInto(IBuilderSlot target, List<JSExpr> bindings, T12ToJsTransformerContext ctx, params JSExpr[] arguments)
        {
            if (bindings.Count <= 0)
            {
                return;
            }

            var js = JSEmit.Instance;
            var inputArgs = js.ArrayLiteral(bindings);
            var into = js.SingleAccess("INTO");
            var stringify = js.Call(into, arguments);

            var assig = JSEmit.Instance.Assign(inputArgs, AsgOperator.Assign, stringify);

            if (ctx.CounterForContinueHandler > 1)
            {
                var nots = js.Not(js.SingleAccess(js.Ident("SQLCODE")));
                target.Add(js.ExpressionStat(js.And(nots, assig)));
            }
            else
            {
                target.Add(js.ExpressionStat(assig));
            }

        }

        /// <summary>
        /// Always guarded: emits `!SQLCODE &amp;&amp; [b1, b2] = JSON.parse(INTO());`. Here INTO is
        /// called with no arguments and its result is parsed as JSON before destructuring.
        /// </summary>
        public void TransformToParsedInto(IBuilderSlot target, List<JSExpr> bindings)
        {
            if (bindings.Count <= 0)
            {
                return;
            }

            var js = JSEmit.Instance;
            var inputArgs = js.ArrayLiteral(bindings);
            var into = js.SingleAccess("INTO");
            var stringify = js.Call(into, js.ArgList());
            var access = js.ExprMemberAccess(js.SingleAccess("JSON"), js.Ident("parse"));

            var assig = JSEmit.Instance.Assign(inputArgs, AsgOperator.Assign, JSEmit.Instance.Call(access, stringify));

            var nots = js.Not(js.SingleAccess(js.Ident("SQLCODE")));
            target.Add(js.ExpressionStat(js.And(nots, assig)));
        }
    }
}
