using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
namespace Miberia.Snow.OraToSnow.Binding
{
    /// <summary>
    /// Marks Oracle cursor attribute references (such as %FOUND) as
    /// bindings while the embedded preprocess pass runs.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlSqlCursorAttributeBinding : BaseSearchAstDelegate<OraPlSqlCursorAttribute, PreProcessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void EnterNodeLogic(OraPlSqlCursorAttribute node, PreProcessContext ctx)
        {
            // Outside the embedded preprocess pass the attribute is left unmarked.
            if (IsApplicable(ctx))
            {
                ctx.BindingManager.MarkAsBinding(node, ctx.ItemInstance);
            }
            // Children are visited whether or not the node was marked.
            base.EnterNodeLogic(node, ctx);
        }

        /// <summary>
        /// Embedded pass only.
        /// </summary>
        private bool IsApplicable(PreProcessContext ctx) => ctx.IsEmbedded;
    }
}
