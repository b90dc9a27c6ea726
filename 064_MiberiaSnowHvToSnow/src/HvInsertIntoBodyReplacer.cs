using Miberia.AnsiSql.SymbolTable;
using Miberia.Hv.Sql.Ast;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Exported for Hv-&gt;Snow only, unlike the function replacers, which are also exported for
    /// Spark and Dbx.
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    public class HvInsertIntoBodyReplacer : SingleReplaceAstDelegate<HvInsertIntoBody, HvInsertIntoBody, HvToSnowContext>
    {
        /// <summary>
        /// Drops the TABLE keyword (false) and the partition spec (an explicit empty Option); the
        /// other arguments are passed as null or default, which keep the node's own.
        /// </summary>
        protected override HvInsertIntoBody NewNode(HvInsertIntoBody node, HvToSnowContext ctx)
        {
            return node.Copy(
                keywordWriteInto: default(HvOverwriteIntoKeyword),
                table: false,
                into: null,
                partitionClause: Option<HvPartitionClause>.Empty,
                insertBody: null,
                trackerTokenSource: ctx
            );
        }
    }
}
