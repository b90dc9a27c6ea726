/*
 * Applies to an IF statement only when the function pattern lists it among the values of
 * ReturnsCteCollection. An IF that has an ELSE branch is commented out as a CTE under the IF
 * STATEMENT label, with a NotConvertedIfStatement issue. An IF without ELSE is left untouched by
 * Transform.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionIfReturnTransformer : TSqlBaseTransformer<SqlBaseIf, TSqlFunctionToSqlContext>
{
    protected override bool IsApplicable(SqlBaseIf delegator, TSqlFunctionToSqlContext context)
        => context.FunctionPattern.ReturnsCteCollection.ContainsValue(delegator);

    protected override void Transform(SqlBaseIf node, IBuilderSlot target, TSqlFunctionToSqlContext ctx)
    {
        if (node.Else.HasValue && ctx.FunctionPattern.ReturnsCteCollection.ContainsValue(node))
        {
            node.CommentOutFunctionNodeAsCte(target, IssueName.NotConvertedIfStatement , ctx, false,
                "IF STATEMENT");
            // Skipping children keeps the statements in the branches from being transformed on
            // their own.
            ctx.Visitor.SkipChildren();
        }
    }
}
