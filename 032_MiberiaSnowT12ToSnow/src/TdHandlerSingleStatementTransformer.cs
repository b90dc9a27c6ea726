/*
 * Translates a single-statement condition handler into JavaScript when the target slot collects
 * program elements or statements. It flags the shared context as inside an error handler and sends
 * the one handler statement to that slot, while any other target type throws
 * NotImplementedException.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdHandlerSingleStatementTransformer : TdBaseTransformAstDelegate<TdHandlerSingleStatement, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override void Transform(TdHandlerSingleStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (target is ISequenceBuilder<IJSProgramElement> || target is ISequenceBuilder<JSStat>)
            {
                // Set before the handler statement is handed to the target, so the context carries
                // the flag while it is placed.
                ctx.IsErrorHandler = true;
                TargetUtils.SetTarget(node.HandlerStatement, target, ctx);
                return;
            }
            throw new NotImplementedException("Not implemented transform for the target type " + target.GetType());
        }

        protected override void AfterChildren(TdHandlerSingleStatement node, T12ToJsTransformerContext ctx)
        {
            // Clears the flag that Transform set, so the shared context does not stay marked as an
            // error handler after this node.
            ctx.IsErrorHandler = false;
            base.AfterChildren(node, ctx);
        }
    }
}
