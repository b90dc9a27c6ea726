/*
 * Sets the shared HasNestedCursorExpression flag, which the cursor definition visitors read. When
 * a SELECT is among the node's parents, it also counts and flags a cursor inside a query.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraCursorExpressionVisitor : BaseAssessmentVisitor<OraCursorExpression, OraPreConversionAssessmentContext>
    {
        protected override void VisitLogic(OraCursorExpression node, OraPreConversionAssessmentContext ctx)
        {
            // Set for every cursor expression, whether or not a query encloses it.
            ctx.HasNestedCursorExpression = true;

            // Cursor Inside Query
            if (ctx.GetParents().HasOfType<SqlSelect>(ctx))
            {
                this.SourceCalculator.Add("CursorInsideQuery", 1);
                ctx.AddFlagImpactingProceduralObject("CursorInsideQuery");
            }
        }
    }
}
