/*
 * Adds the name of each FROM element seen inside a join index or materialized view to the
 * tracker's ReferencedObjects, which the materialized-view visitor counts on exit.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BaseFromElementVisitor : BaseAssessmentVisitor<SqlFromElement, PreConversionAssessmentContext>
    {
        protected override bool IsApplicable(SqlFromElement node, PreConversionAssessmentContext ctx) 
            => ctx.MaterializedTracker.IsInJoinIndexOrMaterializedView;

        protected override void VisitLogic(SqlFromElement node, PreConversionAssessmentContext ctx)
        {
            var fromElementName = GetFromElementName(node, ctx);
            // Unnamed elements, such as a derived table outside the main FROM, add nothing.
            if (string.IsNullOrEmpty(fromElementName)) { return; };
            ctx.MaterializedTracker.ReferencedObjects.Add(fromElementName);
        }

        private string GetFromElementName(SqlFromElement node, PreConversionAssessmentContext ctx)
        {
            // A derived table in the main FROM is named by the current count, e.g. with two names
            // already recorded it becomes <SC_SELECT_2>, so the next one gets a different name.
            return node switch
            {
                SqlTableOrQueryFactor query => query.TableOrQuery.GetName(NameFormat.Fullname),
                SqlDerivedTableFactor => ctx.MaterializedTracker.IsInMainFrom ? $"<SC_SELECT_{ctx.MaterializedTracker.ReferencedObjects.Count}>" : string.Empty,
                OraNameObjectReference oracle => oracle.Name.GetName(NameFormat.Fullname),
                _ => string.Empty
            };
        }
    }
}
