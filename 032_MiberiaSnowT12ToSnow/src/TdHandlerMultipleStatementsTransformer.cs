/*
 * Translates a multi-statement condition handler into JavaScript when the target slot collects
 * program elements or statements. It marks the shared translation context as inside an error
 * handler and sends the handler statements to that slot. The flag is cleared again in
 * AfterChildren, and any other target type throws NotImplementedException.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdHandlerMultipleStatementsTransformer : TdBaseTransformAstDelegate<TdHandlerMultipleStatements, T12ToJsTransformerContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return PriorityLevel.OptionalQueryConcern; }
        }

        protected override void Transform(TdHandlerMultipleStatements node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (target is ISequenceBuilder<IJSProgramElement> || target is ISequenceBuilder<JSStat>)
            {
                // Set before the handler statements are handed to the target, so the context
                // carries the flag while they are placed.
                ctx.IsErrorHandler = true;
                node.HandlerStatements.SetTarget(target, ctx);
                return;
            }
            throw new NotImplementedException("Not implemented transform for the target type " + target.GetType());
        }

        protected override void AfterChildren(TdHandlerMultipleStatements node, T12ToJsTransformerContext ctx)
        {
            // Clears the flag so it does not stay set on the shared context after this handler.
            ctx.IsErrorHandler = false;
            base.AfterChildren(node, ctx);
        }
    }
}
