/*
 * When USE DATABASE generation is disabled, deletes terminated SET CATALOG statements entirely
 * instead of translating them.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Netezza.Script.Ast;
using Miberia.Netezza.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.NzToSnow
{
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class NzsSetCatalogReplacer : MultiReplaceAstDelegate<NzsStat, NzsStat, NzToSnowContext>
    {
        private readonly IMigrationDataService conversionService;

        [ImportingConstructor]
        public NzsSetCatalogReplacer(IMigrationDataService conversionService)
        {
            this.conversionService = conversionService;
        }

        protected override bool IsApplicable(NzsStat node, NzToSnowContext context)
        {
            // All three conditions must hold: a terminated statement, wrapping SET CATALOG, with
            // generation disabled.
            return node is NzsStatWithTermination withTermination
                   && withTermination.Stat is NzSetCatalogStatement
                   && this.conversionService.DisableUseDatabaseGeneration;
        }

        protected override NzsStat[] NewNodes(NzsStat node, NzToSnowContext ctx)
        {
            // Returning an empty array replaces the statement with nothing.
            return Array.Empty<NzsStat>();
        }
    }
}
