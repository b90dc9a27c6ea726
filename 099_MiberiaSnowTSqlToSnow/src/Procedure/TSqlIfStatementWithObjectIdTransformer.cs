/*
 * Handles a T-SQL IF whose body creates or drops a table and whose condition is an IS test on an
 * object_id(...) call, at maximum priority. Instead of emitting a JavaScript if, it sends the
 * branch statements straight into the target slot and only marks the condition as transformed, so
 * the emitted statements are not wrapped in any condition.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlIfStatementWithObjectIdTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Maximum;

    private const string ObjectId = "object_id";

    protected override bool IsApplicable(SqlBaseIf delegator, TSqlToJSContext context)
    {
        return TSqlDecorations.HasCreateOrDropTable(delegator, context.ItemInstance) && HasObjectId(delegator);
    }

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        node.Statements.SetTarget(target, ctx);
        node.ConditionalExpression.MarkTransformation(ctx);
    }

    private bool HasObjectId(SqlBaseIf delegator)
    {
        // Each as-cast yields null when the condition is not a TSqlIs or its left side is not a
        // function call; the null then flows to functionName and IsNullOrEmpty rejects it. The
        // match ignores case, so OBJECT_ID also qualifies.
        var objectIdFunction = (((delegator.ConditionalExpression as TSqlIs)?.Left as SqlFunctionExpr));
        var functionName = objectIdFunction?.GetFunctionName();
        return !string.IsNullOrEmpty(functionName) && functionName.Equals(ObjectId, StringComparison.OrdinalIgnoreCase);
    }
}
