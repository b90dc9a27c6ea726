/*
 * Emits a cursor initialisation for a cursor whose declared expression is a name rather than a
 * query. It builds the row query from the declaration, ensures the cursor helper is in the helpers
 * slot, and then adds the initialisation to the target.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Defines a transformer delegate for a TdCursorDeclareForName node.
    /// </summary>
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdCursorDeclareForNameTransformer : TdBaseTransformAstDelegate<SqlCursorDeclare, T12ToJsTransformerContext>
    {
        private readonly TdCursorHelperGenerator tdCursorHelperGenerator;

        [ImportingConstructor]
        public TdCursorDeclareForNameTransformer(TdCursorHelperGenerator tdCursorHelperGenerator)
        {
            this.tdCursorHelperGenerator = tdCursorHelperGenerator;
        }

        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.HighestLevel;

        protected override bool IsApplicable(SqlCursorDeclare delegator, T12ToJsTransformerContext context)
        {
            // Applies only when the declared expression's Value is a SqlName; Transform then reads
            // Value2 for the row query.
            return delegator.getExpr().Value is SqlName;
        }

        protected override void Transform(SqlCursorDeclare node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            var ast = JSEmit.Instance;
            var rowQuery = tdCursorHelperGenerator.GetCursorArrowStatement(node.getExpr().Value2);
            tdCursorHelperGenerator.AddJsCursorHelper(ctx.HelpersManager.HelpersBuilderSlot, ctx);
            SqlCursorReturnability returnability = node.CursorProperties.Value.Returnability;
            // Both SqlWithReturn and TdCursorWithReturn mark the cursor returnable; any other
            // returnability gives false.
            bool returnableCursor = returnability is SqlWithReturn || returnability is T12Data.Sql.Ast.TdCursorWithReturn;
            // Declared with var under the upper-cased cursor name, for example c1 becomes C1, with
            // no comments and an empty array literal in the binds position.
            tdCursorHelperGenerator.AddCursorInit(target, node.CursorName.GetName().ToUpper(), VarDeclarationKeyword.Var, null, rowQuery, ast.ArrayLiteral(), JSEmitExt.Literal(ast, returnableCursor));
        }
    }
}
