/*
 * Tracks macro definitions: the object-definition counter is raised before the macro's children
 * are visited and lowered afterwards, and a macro not inside another object registers its subquery
 * report keys with the "MacrosWith" prefix.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdCreateMacroVisitor : BaseAssessmentVisitor<TdCreateMacro, TdPreConversionAssessmentContext>
    {
        #region Methods

        protected override void BeforeChildren(TdCreateMacro node, TdPreConversionAssessmentContext ctx)
        {
            ctx.ObjectDefinitionsCounter++;
        }

        protected override void AfterChildren(TdCreateMacro node, TdPreConversionAssessmentContext ctx)
        {
            // This runs before the decrement below, so the counter still includes this macro when
            // InsideOtherObject is read.
            if (!ctx.InsideOtherObject)
            {
                ctx.RegisterSubqueryReportKeysForScope(SourceCalculator, "MacrosWith");
            }
            ctx.ObjectDefinitionsCounter--;
        }

        #endregion
    }
}
