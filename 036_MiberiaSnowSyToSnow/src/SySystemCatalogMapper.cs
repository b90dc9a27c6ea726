/*
 * Maps Sybase system catalog objects for the "Sy->Snow" translation. It adds IQ_DUMMY to the
 * inherited T-SQL equivalences and maps it to DUAL.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.SyToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.TSqlToSnow;

    [Export("Sy->Snow", typeof(ISystemCatalogMapper))]
    public class SySystemCatalogMapper : TSqlSystemCatalogMapper
    {
        /// <summary>
        /// The map is rebuilt on each read, and Add throws if the base map already holds IQ_DUMMY
        /// with a different mapping.
        /// </summary>
        public override ImmutableDictionary<string, ISystemCatalogMapper.ObjectMapping> EquivalenceMapping =>
            base.EquivalenceMapping.Add(
                "IQ_DUMMY",
                new ISystemCatalogMapper.ObjectMapping("DUAL"));
    }
}
