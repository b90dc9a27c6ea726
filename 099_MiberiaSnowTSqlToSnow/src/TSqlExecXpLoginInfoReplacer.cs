/*
 * Replaces a qualifying EXECUTE node with the SELECT that TSqlXpLogingInfoUtility.Replace builds.
 * IsApplicable declines the node when that utility rejects it or when context.IsSelectIntoExecute
 * is set.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExecXpLoginInfoReplacer :
        TSqlSingleReplaceAstDelegate<SqlExecute, SqlSelect, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.P3;
        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            return TSqlXpLogingInfoUtility.IsApplicable(node) && !context.IsSelectIntoExecute;
        }

        protected override SqlSelect NewNode(SqlExecute node, TSqlToSnowContext ctx)
        {
            // The cast expects Replace to return a SqlSelect for any node that passed
            // IsApplicable; any other return type throws InvalidCastException here.
            return (SqlSelect)TSqlXpLogingInfoUtility.Replace(node, ctx, EwiProcessor);
        }
    }
}
