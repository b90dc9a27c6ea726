/*
 * Marks each visited statement that the partition-catalog check judges removable, handing that
 * check the injected catalog mapper plus the context's symbol resolver and item instance;
 * statements the check rejects are left without a mark.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks the server dependent partition-catalog assignments that can be
    /// removed (see <see cref="TSqlPartitionCatalogAssignment.IsRemovable"/>).
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlPartitionCatalogAssignmentPreProcess : BaseSearchAstDelegate<TSqlsStat, TSqlPreProcessContext>
    {
        /// <summary>
        /// A required import: its constructor parameter has no AllowDefault, so composition needs
        /// an exported mapper before this rule can be built.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlPartitionCatalogAssignmentPreProcess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void Visit(TSqlsStat node, TSqlPreProcessContext ctx)
        {
            if (TSqlPartitionCatalogAssignment.IsRemovable(node, ctx.SymbolResolver, systemCatalogMapper, ctx.ItemInstance))
            {
                TSqlPartitionCatalogAssignmentReplacer.MarkPartitionCatalogAssignment(node, ctx.ItemInstance);
            }
        }
    }
}
