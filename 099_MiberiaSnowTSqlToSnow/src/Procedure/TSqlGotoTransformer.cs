/*
 * Turns a GOTO into a JavaScript return of the label manager's call for the target label, then
 * marks that label as migrated for assessment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlGotoTransformer : TSqlBaseTransformer<SqlGoto, TSqlToJSContext>
{
    protected override void Transform(SqlGoto node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Returning the label call leaves the current function at the jump. The function name that
        // is given back is not used.
        var jsExpr = JSEmit.Instance.Return(ctx.LabelManager.GetLabelCall(node.Label, out string functionName), semicolon: true);
        TargetUtils.Add(target, jsExpr);
        
        node.Label.MarkTransformation(ctx, status: AssessmentStatus.Migrated);
    }
}
