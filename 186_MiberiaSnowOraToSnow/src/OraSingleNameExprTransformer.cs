/*
 * Converts a single SQL name into a JavaScript name expression through the injected procedural
 * identifier converter, provided the symbol resolver does not report the name as a function. The
 * node's comments are copied onto the result. The result may then get an unusable-object issue
 * attached. Finally the source node is linked to its output through the interpolated-expression
 * decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraSingleNameExprTransformer : OraBaseTransformAstDelegate<SqlSingleNameExpr, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override Zenletia.Common.AST.ICompound DefaultValue => JSDefaults.DefaultExpression;

        [ImportingConstructor]
        public OraSingleNameExprTransformer([Import("ProceduralIdentifierConverter")]
            IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool IsApplicable(SqlSingleNameExpr delegator, OraToJsContext context)
        {
            // Names the resolver reports as functions are skipped by this delegate.
            return !context.SymbolResolver.IsFunction(delegator.GetName());
        }

        protected override bool Transform( SqlSingleNameExpr node, ref PostfixResult postfixResult, OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            // Comments are copied from the source node before conversion, so they can be attached
            // to the newly built expression.
            var comments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);
            result = ProceduralIdentifierConverter.TransformNameToJSExprName(node, context)
                .AddOriginalComments(comments);

            OraToJsTransformationUtils.AddUnusableObjectEwi(node, result, context, EwiProcessor);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
