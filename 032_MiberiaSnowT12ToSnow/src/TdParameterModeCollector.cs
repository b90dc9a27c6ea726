/*
 * Counts procedure parameters whose mode is OUT or INOUT under
 * "ProceduresWithOutOrInOutParameters", also applying the base procedure-element collector's
 * checks.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdParameterModeCollector : TdBaseProcedureElementCollector<SqlParameterMode>
    {
        #region Methods

        protected override bool IsApplicable(SqlParameterMode node, TdPreConversionAssessmentContext ctx)
        {
            // The base check runs first; IN parameters, and any other keyword kind, fail the mode
            // comparison.
            var parameterMode = node.Keyword.Kind;
            return base.IsApplicable(node, ctx) && (parameterMode == Miberia.AnsiSql.AST.Keyword.Out || parameterMode == Miberia.AnsiSql.AST.Keyword.InOut);
        }

        protected override string Key => "ProceduresWithOutOrInOutParameters";

        #endregion
    }
}
