/*
 * Flags FIRST_VALUE and LAST_VALUE window calls whose window has no ORDER BY, because their result
 * then depends on row order. The window specification is returned unchanged. Only the enclosing
 * function, found through DrWindowFunctionParent in the context, receives issue EwiSnMaDr054.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrFirstLastValueNoOrderByReplacer
        : SingleReplaceAstDelegate<SqlWindowSpecification, SqlWindowSpecification, DrToSnowContext>
    {
        protected override bool IsApplicable(SqlWindowSpecification node, DrToSnowContext context)
        {
            if (node.OrderByClause.HasValue)
                return false;

            return DrWindowFunctionParent.IsFirstOrLastValue(context);
        }

        protected override SqlWindowSpecification NewNode(SqlWindowSpecification node, DrToSnowContext ctx)
        {
            var fn = DrWindowFunctionParent.TryGetFunction(ctx);
            // If no enclosing function is found, nothing is decorated.
            if (fn is not null)
                EwiProcessor.AddEwiDecoration(fn, ctx, IssueName.EwiSnMaDr054);

            return node;
        }
    }
}
