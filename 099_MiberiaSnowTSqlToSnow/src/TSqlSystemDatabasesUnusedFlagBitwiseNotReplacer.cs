using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.SystemTables;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Folds bitwise complements of the unused system database flag columns when their source
    /// decides the value; anything else keeps the ANSI integer complement.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSystemDatabasesUnusedFlagBitwiseNotReplacer : TSqlSingleReplaceAstDelegate<SqlBitwiseNot,
                                                                      SqlExpr, TSqlToSnowContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Level_3;

        /// <summary>
        /// A cheap structural check; the fold below may still fail and leave an ANSI complement.
        /// </summary>
        protected override bool IsApplicable(SqlBitwiseNot node, TSqlToSnowContext context)
        {
            return TSqlSystemDatabasesUnusedFlagColumn.MayComplementUnusedFlag(node);
        }

        protected override SqlExpr NewNode(SqlBitwiseNot node, TSqlToSnowContext ctx)
        {
            // The folded node is used only when the fold succeeds and yields a node; a success
            // with null falls through to the complement.
            if (TSqlSystemDatabasesUnusedFlagColumn.TryFoldBitwiseNot(node, ctx, out var folded) && folded is not null)
            {
                return folded;
            }
            // Otherwise the ANSI bitwise complement.
            return SqlBitwiseNotReplacer.BuildBitNot(node.Expr);
        }
    }
}
