/*
 * Swaps a T-SQL module name for a call to a single helper UDF, SP_ADDEXTENDEDPROPERTY_UDP, in both
 * the Sy->Snow and TSql->Snow pipelines. IsApplicable accepts any name that the built-in procedure
 * signatures mark as converted to a helper. NewNode registers the helper with the context's UDF
 * manager and returns a new module name node.
 */
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlAddextendedpropertyReplacer
        : TSqlSingleReplaceAstDelegate<TSqlModuleName, TSqlModuleName, TSqlToSnowContext>
    {
        private static readonly string SP_ADDEXTENDEDPROPERTY_UDP = "SP_ADDEXTENDEDPROPERTY_UDP";

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(TSqlModuleName node, TSqlToSnowContext context)
            => TSqlBuiltInProcedureSignatures.IsConvertedToHelper(node.Name.GetName());

        protected override TSqlModuleName NewNode(TSqlModuleName node, TSqlToSnowContext ctx)
        {
            // UdfManager may be null; the null-conditional then skips registration, but the
            // renamed node is still returned.
            ctx.UdfManager?.AddUDF(SP_ADDEXTENDEDPROPERTY_UDP, ctx);

            var newNode = TSql.ModuleName(Sql.SimpleName(SP_ADDEXTENDEDPROPERTY_UDP));
            // Runs after the new node exists, because this registration is keyed on that node as
            // well as the helper name.
            ctx.UdfManager?.AddSnowScriptUdfIfRequired(newNode, SP_ADDEXTENDEDPROPERTY_UDP, ctx);
            return newNode;
        }
    }
}
