/*
 * Handles TO_TIMESTAMP calls whose literal format argument is non-empty. A RedShift source,
 * matched case-insensitively, accepts every such call; other sources accept only calls whose
 * format PgToCharUtils reports as invalid. NewNode first tries a Redshift date/time format
 * transform and returns its result when that succeeds. Otherwise a call with a valid format passes
 * through unchanged. A call with an invalid format is kept but decorated with a
 * DateTimeFormatMayBehaveDifferently issue naming the unquoted format, and the original node is
 * marked Pending.
 */
using System;
#nullable enable
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgToTimeStampReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        protected override object? SelectionKey => "TO_TIMESTAMP";

        protected override bool IsApplicable(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Skip non-literal format arguments (e.g., TO_TIMESTAMP(x) without format string)
            if (string.IsNullOrEmpty(PgToCharUtils.GetLiteralExpr(node)))
                return false;

            if (string.Equals(ctx.SourceLanguage, "RedShift", StringComparison.OrdinalIgnoreCase))
                return true;

            var lop = PgToCharUtils.IsInvalidFormat(node);
            return lop;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            // Any accepted call reaches this step, so a RedShift call with a valid format that the
            // transform does not handle is returned unchanged by the next check.
            if (PgToCharUtils.TryTransformRedshiftDateTimeFormat(node, ctx, out var newSqlTimeStamp))
                return newSqlTimeStamp;

            if (!PgToCharUtils.IsInvalidFormat(node))
                return node;

            string format = PgToCharUtils.ExtractFormat(node);
            // result is the incoming node itself, so the issue decoration is attached to it
            // directly rather than to a copy.
            SqlFunctionExpr result = node;
            EwiProcessor.AddEwiDecoration(
                result,
                ctx,
                IssueName.DateTimeFormatMayBehaveDifferently,
                CommentPos.Left,
                LiteralEmitterUtils.RemoveQuotes(format));

            // The Pending status is set only when the context's original node is a function
            // expression.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
                originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);

            return result;
        }
    }
}
