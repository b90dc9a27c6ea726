/*
 * Translates SQL EXISTS predicates by running a fresh TdExistsTransformer on each node. That
 * subclass keeps the ExistsPredicateTransformer flow and replaces two steps with T12-specific
 * ones. The subquery is rewritten for Snow through TdToSnowTransformationUtilities, which also
 * yields the embedded-statement context. The code that runs inside the exec comes from
 * TdExecHelperGenerator.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow.Procedure
{
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdExistsPredicateTransformer : TdBaseTransformAstDelegate<SqlExistsPredicate, T12ToJsTransformerContext>
    {
        protected override void Transform(SqlExistsPredicate node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            new TdExistsTransformer().Transform(node, target, ctx);
        }
    }

    public class TdExistsTransformer : ExistsPredicateTransformer
    {
        public override JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out System.Collections.Generic.List<IComment> comments)
        {
            // The as-cast yields null for any context that is not a T12EmbeddedStatementContext,
            // and that null is passed on as is.
            return TdExecHelperGenerator.Instance.ObtainCodeToExecuteInsideExec(node, ctx as T12EmbeddedStatementContext, out comments);
        }

        public override IAst ApplyTransformToSnow(ToJsContext ctx, IAst newNode, out bool resolved, ref IEmbeddedStatementContext embeddedContext)
        {
            // The rewrite may replace newNode. The possibly new node is returned, and resolved
            // reports whether the rewrite succeeded.
            var t12ToSnowCtx = ctx as T12ToJsTransformerContext;
            resolved = TdToSnowTransformationUtilities.ApplyTransformToSnow(ref newNode, t12ToSnowCtx, out T12EmbeddedStatementContext embeddedStatementContext);
            embeddedContext = embeddedStatementContext;
            return newNode;
        }
    }
}
