/*
 * Inside procedures, replaces a host parameter whose identifier is the single name ACTIVITY_COUNT
 * with that bare identifier, dropping the host-parameter wrapper in the T12->SqlSnow pass.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHostParameterActivityCountReplacer : TdSingleReplaceAstDelegate<SqlHostParameterName, SqlExpr, T12ToSnowReplacerContext>
    {
        private const string ActivityCount = "ACTIVITY_COUNT";
        public override PriorityLevel SCPriority => PriorityLevel.GetCompilationError;

        protected override bool IsApplicable(SqlHostParameterName node, T12ToSnowReplacerContext context)
        {
            // Outside a procedure, no host parameter is replaced.
            if (context.IsProcedure)
            {
                if (node.Identifier is SqlSingleNameExpr singleNameExpr)
                {
                    // Compared case-insensitively, so activity_count and Activity_Count also
                    // match, while other identifier shapes fall through to false.
                    return singleNameExpr.GetName(NameFormat.AsTSqlSource).Equals(ActivityCount, StringComparison.OrdinalIgnoreCase);
                }
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlHostParameterName node, T12ToSnowReplacerContext ctx) => node.Identifier;
    }
}
