/*
 * Translates a SELECT found while the context's HasScalarValue flag is on. In the shown code, that
 * flag is set by TSqlSelectVariableTransformer and TSqlSetLocalVariableStatementTransformer for
 * the span of their children. It registers the SELECT helper generator and then emits the select
 * body as a JavaScript statement.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Procedure;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

[Export("TSql->Javascript", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlScalarSelectTransformer : TSqlBaseTransformer<SqlSelect, TSqlToJSContext>
{
    public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSelect delegator, TSqlToJSContext context)
        => context.HasScalarValue;

    protected override void Transform(SqlSelect node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        ctx.HelpersManager.AddHelperAdderMethod<TSqlToJSContext>(
            "SELECT",
            TSqlExecHelperGenerator.Instance.EmitSelectHelper);
        // The null-forgiving access assumes a select body is present, because IsApplicable here
        // checks only the context flag.
        TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node.SelectBody!, target, ctx);
    }
}
