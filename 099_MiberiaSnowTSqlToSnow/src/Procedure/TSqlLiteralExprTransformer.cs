/*
 * Emits JavaScript for a SQL literal in one of three forms, depending on the literal kind and a
 * context flag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlLiteralExprTransformer : TSqlBaseTransformer<SqlLiteralExpr, TSqlToJSContext>
{
    // Last, not Minimum: Minimum ranks with the catch-all SqlDefaultTransformationToJsTransformer (Lowest), which then took the literals.
    public override PriorityLevel SCPriority => PriorityLevel.Last;
    
    protected override void Transform(SqlLiteralExpr node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        JSExpr jsLiteralExpr;
        // Real and blob literals become an identifier access of the lowercased text; for example,
        // 1.5E3 becomes 1.5e3.
        if (node.Literal.Kind is LiteralKind.Real or LiteralKind.Blob)
        {
            jsLiteralExpr = Js.SingleAccess(node.Literal.Text.ToLower());
        }
        else if(ctx.ZeroInCurrentTransaction)
        {
            // While ZeroInCurrentTransaction is set, every literal that is not real or blob is
            // emitted as null.
            jsLiteralExpr = Js.Null();
        }
        else
        {
            // All other literals go to the shared emitter, which gets an embedded transformer
            // bound to this context.
            var embeddedTransformer = new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx, null);
            jsLiteralExpr = LiteralEmitterUtils.EmitSimpleLiteralExpr(node, embeddedTransformer);
        }
        
        target.Add(jsLiteralExpr);
    }
}
