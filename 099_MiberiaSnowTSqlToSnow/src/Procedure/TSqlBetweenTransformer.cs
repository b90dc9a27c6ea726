/*
 * Emits a BETWEEN predicate in a procedure body by wrapping the whole predicate in a SQL SELECT,
 * rather than translating it into a JavaScript comparison.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlBetweenTransformer : TSqlBaseTransformer<SqlBetweenPredicate, TSqlToJSContext>
{

    protected override void Transform(SqlBetweenPredicate node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        
        TSqlExprIntoSelectUtilities.Instance.PutExpressionIntoSelect(node, target, ctx);
        // The bounds go into the SELECT text along with the rest, so they are marked migrated
        // recursively here instead of being transformed on their own.
        node.BetweenPredicatePart2.MarkTransformation(ctx, Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Migrated, markRecursiveChildren: true);
    }

    protected override void AfterChildren(SqlBetweenPredicate node, TSqlToJSContext ctx)
    {
        // The predicate's value is produced by the SELECT, so the scalar-value flag set while its
        // children were visited is cleared.
        ctx.HasScalarValue = false;
    }
}
