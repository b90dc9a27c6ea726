/*
 * Rewrites ARRAY_POSITION calls in the Spark, Hv and Dbx to Snow conversions by reversing their
 * argument order, and marks the original call as transformed in the assessment data.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Reverses the arguments of ARRAY_POSITION
    /// </summary>
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvArrayPositionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
    {
        protected override object SelectionKey => "ARRAY_POSITION";

        /// <summary>
        /// Every argument is reversed, not just the first two. ARRAY_POSITION(a, b) becomes
        /// ARRAY_POSITION(b, a), and three arguments x, y, z would become z, y, x.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            AssessmentDecorations.SetMigrationStatus((ISqlNodeWithSignature)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);

            // Enumerable.Reverse is deferred. The ToList below materializes the reversed order
            // before it is handed to the new argument list.
            var argList = node.ArgumentList.Arguments.Reverse();

            return node.Copy(null, Sql.ArgumentList(argList.ToList()), ctx);
        }
    }
}
