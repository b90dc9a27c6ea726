using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// PreProcess hook for <see cref="TSqlBulkInsert"/> nodes.
    /// <para>
    /// Sets a flag on the preprocess context telling whether the observed
    /// BULK INSERT is inside a stored procedure.
    /// </para>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlBulkInsertPreprocess : BaseSearchAstDelegate<TSqlBulkInsert, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(TSqlBulkInsert node, TSqlPreProcessContext ctx)
        {
            // Each BULK INSERT overwrites the flag, so the last one visited decides its value.
            ctx.HasEmbeddedBulkInsert = ctx.IsInsideProcedure;
            base.EnterNodeLogic(node, ctx);
        }
    }
}
