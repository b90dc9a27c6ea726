/*
 * Records a Prepare event for each PREPARE statement met while a procedure body's event list is
 * active, for the replay that builds the PREPARE/EXECUTE decorations.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Records PREPARE statement names and named statement variables for PREPARE/EXECUTE decoration.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdPreparedStatementNameScanPreProcess : BaseSearchAstDelegate<SqlPrepareStatement, T12PreProcessContext>
    {
        protected override bool IsApplicable(SqlPrepareStatement node, T12PreProcessContext ctx)
        {
            // Events are recorded only while a procedure body has pushed an event list; a PREPARE
            // outside any body is skipped.
            return ctx.PrepareScanEvents.Count > 0;
        }

        protected override void EnterNodeLogic(SqlPrepareStatement node, T12PreProcessContext ctx)
        {
            string? queryVariable = null;

            // The source variable is kept only when it is a simple name, normalized to match the
            // other variable names. Otherwise the event carries null, so the statement cannot
            // count as character-typed. The statement name is stored as written.
            if (node.StatementVariable.HasValue &&
                node.StatementVariable.Value.ValueSpecification is SqlSimpleValueSpecificationName valueName &&
                valueName.ParameterReference is SqlSimpleName parameterReference)
            {
                queryVariable = PrepareScanEvent.NormalizeName(parameterReference.GetName());
            }

            PrepareScanEvent.Record(ctx, new PrepareScanEvent(
                PrepareScanEventKind.Prepare,
                node.StatementName.GetName(),
                queryVariable));
        }
    }
}
