using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Flags the restriction clause of a lateral subquery, whose references to outer query
    /// columns must be reviewed, with an EWI and comments that clause out.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraLateralSubqueryReplacer : OraSingleReplaceAstDelegate<
        OraLateralSubquery, OraLateralSubquery, OraToSnowContext>
    {
        protected override OraLateralSubquery NewNode(OraLateralSubquery node, OraToSnowContext ctx)
        {
            // A lateral subquery without a restriction clause passes through untouched.
            if (node.RestrictionClause.HasValue)
            {
                EwiProcessor.AddEwiDecoration(node.RestrictionClause.Value, ctx,
                    IssueName.LATERAL_SUBQUERY_REFERENCE_TO_COLUMNS);

                // The EWI is attached before the clause is commented out, so the warning stays
                // with the commented text.
                PrettyPrinter.CommentOut(ctx.ItemInstance, node.RestrictionClause.Value);
            }

            return node;
        }
    }
}
