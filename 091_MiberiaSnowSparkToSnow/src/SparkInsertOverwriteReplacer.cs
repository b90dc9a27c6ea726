/*
 * Rewrites a Spark INSERT OVERWRITE statement that lacks the INTO keyword into one that has INTO,
 * keeping the rest of the statement. IsApplicable picks out matching insert statements. NewNode
 * builds the replacement by copying the body with only the into flag set. The same delegate is
 * exported for both the Spark->Snow and Dbx->Snow contracts.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.HvToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.SparkToSnow
{
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class SparkInsertOverwriteReplacer : SingleReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement, SparkToSnowContext>
    {
        /// <summary>
        /// The offset of 100 above Medium sets this delegate apart from plain Medium delegates in
        /// the priority ordering.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 100;

        protected override bool IsApplicable(SqlInsertStatement node, SparkToSnowContext context)
        {
            // All three must hold: a Spark insert body, the overwrite keyword, and no INTO value.
            // NewNode sets into to true, so a rewritten body fails the last check.
            return node.Body is Spark.Sql.Ast.SparkInsertIntoBody b
                && b.OverwriteInto.Kind == (Miberia.Hv.Sql.Ast.Keyword)OverwriteInto.Overwrite
                && !b.Into.HasValue;
        }

        protected override SqlInsertStatement NewNode(SqlInsertStatement node, SparkToSnowContext ctx)
        {
            // Marks INTO; the null arguments keep the overwrite keyword, target, partition, BY,
            // REPLACE WHERE and VALUES parts as they are.
            SqlInsertStatementBody body = node.Body is Spark.Sql.Ast.SparkInsertIntoBody b
                ? b.Copy(overwriteInto: null, into: true, insertionTarget: null,
                        partitionClause: null, byExpr: null, replaceWhereClause: null,
                        insertBody: null, trackerTokenSource: ctx)
                : null;
            // The body is not null in practice, because IsApplicable only admits Spark insert
            // bodies.
            return node.Copy(null, body, ctx);
        }
    }
}
