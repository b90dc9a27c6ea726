/*
 * During preprocessing, keeps a stack of the names of the package procedures being visited. A
 * procedure definition's name is pushed before its embedded context is visited and popped after
 * its children, so nested definitions see the innermost name on top.
 */
namespace Miberia.Snow.OraToSnow
{
    #region Using Directives
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Binding;
    #endregion

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPackageProcedureBinding : EmbeddedContext<OraPlProcedureDefinition, OraPreprocessContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <inheritdoc/>
        protected override void VisitEmbeddedContext(OraPlProcedureDefinition node, OraPreprocessContext ctx)
        {
            // The push comes before the base visit so the children can read this procedure's name.
            ctx.ParametrizableObjectName.Push(node.GetName().GetName());
            base.VisitEmbeddedContext(node, ctx);
        }

        /// <inheritdoc/>
        protected override void AfterChildren(OraPlProcedureDefinition node, OraPreprocessContext ctx)
        {
            // The count check keeps Pop from throwing when the stack is already empty.
            if (ctx.ParametrizableObjectName.Count > 0)
            {
                ctx.ParametrizableObjectName.Pop();
            }
            base.AfterChildren(node, ctx);
        }
    }
}
