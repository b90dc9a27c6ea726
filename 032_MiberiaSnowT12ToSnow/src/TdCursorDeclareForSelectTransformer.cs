/*
 * Emits a cursor initialisation for a cursor declared over a query. The query and its bind values
 * come from the cursor helper generator, and the declaration's comments are attached to the
 * emitted initialisation.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Defines a transformer delegate for a TdCursorDeclareForSelect node.
    /// </summary>
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCursorDeclareForSelectTransformer : TdBaseTransformAstDelegate<SqlCursorDeclare, T12ToJsTransformerContext>
    {
        private readonly TdCursorHelperGenerator tdCursorHelperGenerator;

        [ImportingConstructor]
        public TdCursorDeclareForSelectTransformer(TdCursorHelperGenerator tdCursorHelperGenerator)
        {
            this.tdCursorHelperGenerator = tdCursorHelperGenerator;
        }

        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override bool IsApplicable(SqlCursorDeclare delegator, T12ToJsTransformerContext context)
        {
            // Applies whenever HasValue1 is set; Transform reads that Value1 as the cursor query.
            return delegator.getExpr().HasValue1;
        }

        protected override void Transform(SqlCursorDeclare node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            // Comments are removed from the node up front and later handed to AddCursorInit.
            var comments = CommentUtils.ExtractAndPruneComments(ref node);

            // If no query and binds can be produced, nothing is added to the target and children
            // are still visited.
            if (tdCursorHelperGenerator.GetCursorNewSelectStatementAndBinds(node.getExpr().Value1, out JSExpr rowQuery,
                    out JSExpr paramsBinding, ctx))
            {
                var cursorName = node.CursorName.GetName().ToUpper();
                SqlCursorReturnability returnability = node.CursorProperties.Value.Returnability;
                // Both SqlWithReturn and TdCursorWithReturn make the cursor returnable; anything
                // else yields false.
                bool returnableCursor = returnability is SqlWithReturn || returnability is T12Data.Sql.Ast.TdCursorWithReturn;
                tdCursorHelperGenerator.AddJsCursorHelper(ctx.HelpersManager.HelpersBuilderSlot, ctx);
                tdCursorHelperGenerator.AddCursorInit(target, cursorName, VarDeclarationKeyword.Var, comments, rowQuery, paramsBinding, JSEmitExt.Literal(JSEmit.Instance, returnableCursor));
                // Children are skipped because the query has already been turned into rowQuery and
                // paramsBinding.
                ctx.Visitor.SkipChildren(true);
            }
        }
    }
}
