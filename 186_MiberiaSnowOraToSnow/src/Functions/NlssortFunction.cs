/*
 * Rewrites NLSSORT calls for Snowflake, but only when the innermost flag on the context's
 * ShouldNlssortBeConverted stack is true; the call then goes through NlssortToCollate. Otherwise
 * the original node is returned with an issue saying its parameter was not converted.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class NlssortFunction : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    protected override object SelectionKey => "NLSSORT";

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return (node.Name is SqlExprName sqlName) && sqlName.GetName(NameFormat.Simple).Equals("nlssort", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        SqlFunctionExpr buildNode;

        if (ShouldTransformNlssort(ctx))
        {
            buildNode = NlssortToCollate.Transform(node, ctx);
        }
        else
        {
            buildNode = node;
            EwiProcessor.AddEwiDecoration(buildNode, ctx, IssueName.OraSqlNlssortParamNotConverted);
        }

        return buildNode;
    }

    private bool ShouldTransformNlssort(OraToSnowContext ctx)
    {
        // An empty stack means the call is never converted. The top flag is read with Peek, so
        // this never changes the stack.
        return ctx.ShouldNlssortBeConverted.Count == 0 ? false : ctx.ShouldNlssortBeConverted.Peek();
    }
}
