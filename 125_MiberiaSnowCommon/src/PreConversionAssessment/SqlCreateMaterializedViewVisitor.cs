/*
 * Applies the materialized-view tracking to CREATE VIEW statements that carry a materialized
 * option, counting those that reference more than one object under
 * MaterializedViewsReferencingMultipleObjects.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SqlCreateMaterializedViewVisitor : BaseMaterializedViewVisitor<SqlCreateView, PreConversionAssessmentContext>
    {
        protected override string Key => "MaterializedViewsReferencingMultipleObjects";

        protected override void BeforeChildren(SqlCreateView node, PreConversionAssessmentContext ctx)
        {
            // Plain views, or starts that are not SqlCreateViewStart, leave the tracker flag
            // unset.
            if (!(node.ViewStart is SqlCreateViewStart start) || !start.OptionalStart.Any(option => option is SqlMaterializedOption))
            {
                return;
            }

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateView node, PreConversionAssessmentContext ctx)
        {
            // The same test is repeated on exit, so a plain view never reports or resets the
            // tracker state.
            if (!(node.ViewStart is SqlCreateViewStart start) || !start.OptionalStart.Any(option => option is SqlMaterializedOption))
            {
                return;
            }

            base.AfterChildren(node, ctx);
        }
    }
}
