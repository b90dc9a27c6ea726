/*
 * Under the Ora->Js contract, turns a direct invocation without an argument list into a JS member
 * access. The access is built on the already-transformed first child and uses the method name
 * converted by the procedural identifier converter. The original node's comments are carried over,
 * and the result is recorded with the context as an interpolated-expression decoration for that
 * node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDirectInvocationPropertyTransformer : OraBaseTransformAstDelegate<SqlDirectInvocation, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        [ImportingConstructor]
        public OraDirectInvocationPropertyTransformer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter) :
            base()
        {
            this.ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool IsApplicable(SqlDirectInvocation delegator, OraToJsContext context)
        {
            // Invocations that have an argument list are left to other delegates.
            return delegator.ArgumentList.HasValue == false;
        }

        protected override bool Transform(SqlDirectInvocation node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            var comments = node.CopyNodeComments();

            var name = this.ProceduralIdentifierConverter.TransformNameToJSIdent(node.MethodName, context);

            // The first postfix result is the transformed target object, and the cast throws if it
            // is not a JS expression.
            var memberExpr = (JSExpr)postfixResult[0];

            result = NodeCommentsUtils.AddOriginalComments(Js.ExprMemberAccess(memberExpr, name), comments);

            context.SaveInterpolatedExpressionDecoration(node, result);

            return true;
        }
    }
}
