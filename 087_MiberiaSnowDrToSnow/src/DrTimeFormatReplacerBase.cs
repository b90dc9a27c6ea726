using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// Emits a target function that takes a value and a Snowflake format string in the pattern's
    /// place (<c>TIME_FORMAT</c> -> <c>TO_CHAR</c>). The pattern is the Joda-Time syntax stored in
    /// the literal, so it is translated via <see cref="DrJodaFormat"/> to the equivalent Snowflake
    /// format.
    /// </summary>
    public abstract class DrTimeFormatReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        private const int ValuePosition = 0;
        private const int FormatPosition = 1;

        /// <summary>The Druid function this handles (used as the selection key).</summary>
        protected abstract string DruidFunction { get; }

        /// <summary>The Snowflake function to emit.</summary>
        protected abstract string TargetFunction { get; }

        protected override object SelectionKey => DruidFunction;

        protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context)
        {
            // The pattern must be a literal so it can be translated now; calls with a computed
            // pattern are left unchanged.
            return node.ArgumentList.Arguments.Count == 2
                && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[FormatPosition]) is SqlLiteralExpr;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
        {
            var pattern = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
            // needsReview is set when the pattern can't be translated losslessly. The converted
            // string is emitted either way.
            var converted = DrJodaFormat.ToSnowflake(pattern, out var needsReview);

            // The original value argument is reused as is; only the function name and the format
            // literal are replaced.
            var call = node.Copy(
                Sql.SingleNameExpr(TargetFunction),
                Sql.ArgumentList(new List<SqlArgumentBase> { node.ArgumentList.Arguments[ValuePosition], Sql.Argument(Sql.LiteralExpr(converted)) }),
                ctx);

            if (needsReview)
            {
                // The flag and status go on the node that existed before replacement. If that node
                // is not a function call, the result is returned with no flag.
                var originalFunction = ctx.OriginalNode as SqlFunctionExpr;
                if (originalFunction is not null)
                {
                    // The untranslated Joda pattern is passed along so the issue can show what
                    // needs checking.
                    EwiProcessor.AddEwiDecoration(
                        call,
                        ctx.OriginalNode,
                        ctx,
                        IssueName.DrSnowTimeFormat,
                        default(CommentPos),
                        pattern);
                    // Marks the source function as needing review, so assessment counts it
                    // separately from clean migrations.
                    originalFunction.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
                }
            }

            return call;
        }
    }
}
