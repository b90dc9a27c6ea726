/*
 * Removes BigQuery table start options that occur inside a FUNCTION code unit.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQTableStartOptionReplacer : MultiReplaceAstDelegate<BQTableStartOption, BQTableStartOption, BQToSnowContext>
    {
        private static readonly HashSet<string> SupportedContainingTopLevelTypes = new HashSet<string>
        {
            "FUNCTION",
        };

        protected override bool IsApplicable(BQTableStartOption node, BQToSnowContext context)
        {
            // The short-circuit keeps GetCurrentCodeUnit from running when the hierarchy has no
            // code units.
            return context.CodeUnitInformationHierarchy.HasCodeUnits() &&
                   SupportedContainingTopLevelTypes.Contains(context.CodeUnitInformationHierarchy.GetCurrentCodeUnit().Type);
        }

        protected override BQTableStartOption[] NewNodes(BQTableStartOption node, BQToSnowContext ctx)
        {
            // An empty array gives zero replacement nodes, so the option disappears from the
            // output instead of being rewritten.
            return [];
        }
    }
}
