/*
 * Rewrites a PL variable declaration typed SYS_REFCURSOR into a JavaScript cursor initialisation.
 * Transform first registers the "CURSOR" helper generator with the context's helper manager. It
 * then converts the first declared variable name into a JavaScript identifier. Both go to the
 * cursor helper's init builder with the var keyword and the declaration's extracted comments.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSysRefCursorDeclarationTransformer : OraBaseTransformAstDelegate<OraPlVariableDeclaration, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override Zenletia.Common.AST.ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraSysRefCursorDeclarationTransformer(
            [Import("ProceduralIdentifierConverter")]
            IdentifierConverter proceduralIdentifierConverter)
        {
            this.ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool IsApplicable(OraPlVariableDeclaration delegator, OraToJsContext context)
        {
            // If the type is not an attribute reference, or its data type is not a simple type,
            // the chain yields null and the comparison is false.
            return ((delegator.DataType.Value as OraPlDataTypeAttributeRef)?.DataType as SqlSimpleDataType)?.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)OraTypeAlias.Sys_Refcursor;
        }

        protected override void BeforeChildren(OraPlVariableDeclaration node, OraToJsContext ctx)
        {
            // Called before the children are visited; the flag passed is false.
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool Transform(OraPlVariableDeclaration node, ref PostfixResult postfixResult, OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // The node is passed by ref because comment extraction can replace it. The pruned
            // comments are handed to the init builder rather than copied from the node.
            var comments = CommentUtils.ExtractAndPruneComments(ref node);
            // Registration happens on every transformed SYS_REFCURSOR declaration, always under
            // the same "CURSOR" key.
            context.HelpersManager.AddHelperGenerator<OraToJsContext>("CURSOR", OraCursorHelperGenerator.Instance.GetCursorHelper);

            // Only the first declared name is converted; any further names in the same declaration
            // are not used.
            JSIdent ident = this.ProceduralIdentifierConverter.TransformNameToJSIdent(node.VariablesNames.Names.First(), context);
            JSSingleAccess Undefined = Js.SingleAccess("undefined");
            // The init arguments are fixed: undefined, undefined, then the literal true.
            result = OraCursorHelperGenerator.Instance.GetCursorInit(ident, VarDeclarationKeyword.Var, comments, new JSExpr[] {
                Undefined,
                Undefined,
                Js.Literal(true)
            });
            return true;
        }
    }
}
