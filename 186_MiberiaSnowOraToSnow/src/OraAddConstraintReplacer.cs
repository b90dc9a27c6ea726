/*
 * Converts an Oracle ADD CONSTRAINT holding a single constraint into a Snowflake out-of-line
 * constraint. When the Oracle constraint carries state or precheck options, an EWI is attached to
 * the new node.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;


namespace Miberia.Snow.OraToSnow
{
    [Export(ConversionDirectionName.Ora2Snow, typeof(IExtensibleAstDelegate))]
    public class OraAddConstraintReplacer : OraSingleReplaceAstDelegate<OraAddConstraint, SfAddOutOfLineConstraint, OraToSnowContext>
    {
        protected override bool IsApplicable(OraAddConstraint node, OraToSnowContext context)
        {
            // The null-conditional chain makes a missing value or missing list compare as null,
            // which is not 1, so only a list with exactly one constraint qualifies.
            return node.Constraint.Value2?.Constraints?.Count == 1;
        }

        protected override SfAddOutOfLineConstraint NewNode(OraAddConstraint node, OraToSnowContext ctx)
        {
            var constraintContainer = node.Constraint.Value2.Constraints.First;
            var sfNode = Sf.AddOutOfLineConstraint(constraintContainer.Constraint);

            // Only the constraint itself is passed to the new node, so the EWI marks any state or
            // precheck clause that is not carried into the result.
            if (constraintContainer.State.HasValue || constraintContainer.PrechekOrNoPrecheck.HasValue)
            {
                EwiProcessor.AddEwiDecoration(sfNode, ctx, IssueName.OracleConstraintStateClausesEwi);
            }

            return sfNode;
        }
    }
}
