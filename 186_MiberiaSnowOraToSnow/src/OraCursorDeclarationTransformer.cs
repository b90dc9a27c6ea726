/*
 * Turns an Oracle PL cursor declaration into a JavaScript cursor-initialization statement declared
 * with var. It registers the shared cursor helper on the context so that helper is generated
 * alongside the declaration. Comments taken from the node are attached to the new statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCursorDeclarationTransformer
        : OraBaseTransformAstDelegate<OraPlCursorDeclaration, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        [ImportingConstructor]
        public OraCursorDeclarationTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool Transform(OraPlCursorDeclaration node, ref PostfixResult postfixResult,
            OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // The node is passed by ref so the call can swap in a comment-pruned node; the
            // extracted comments go to GetCursorInit and stay on the generated declaration.
            var nodeCommentsCopy = CommentUtils.ExtractAndPruneComments(ref node);

            context.HelpersManager.AddHelperGenerator<OraToJsContext>(ProcedureConstants.CursorConst,
                OraCursorHelperGenerator.Instance.GetCursorHelper);
            // The first postfix child must already be the transformed cursor name as a
            // JSSingleAccess; any other type makes this cast throw.
            var cursorName = (JSSingleAccess)postfixResult[0];
            result = OraCursorHelperGenerator.Instance.GetCursorInit(cursorName.Name, VarDeclarationKeyword.Var, nodeCommentsCopy);
            context.PreserveEwisDecoration(cursorName, result);
            return true;
        }
    }
}
