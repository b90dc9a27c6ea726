/*
 * Converts BigQuery PARSE_DATE(format, value) into Snowflake TO_DATE(value, format). IsApplicable
 * admits only two-argument calls whose format is a literal, because NewNode rewrites the format
 * text at translation time through FormatTransformer with the BQ-to-TO_CHAR provider. The new call
 * is then marked in the assessment as a Direct migration, or as a Transformation with an attached
 * issue when the format had unsupported elements or function mappings.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BQParseDateReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        private const int ArgumentsListSize = 2;
        private const int FormatPosition = 0;
        private const int ValuePosition = 1;

        protected override object SelectionKey { get; } = "PARSE_DATE";

        protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
        {
            if (node.ArgumentList.Arguments.Count != ArgumentsListSize)
            {
                return false;
            }

            // A computed format cannot be translated ahead of time, so such calls stay unchanged.
            if (FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[FormatPosition]) is not SqlLiteralExpr)
            {
                return false;
            }
            return true;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var currentFormat = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
            var infoProvider = new BQToCharDateFormatInformationProvider();

            var newFormat = FormatTransformer.TransformFormat(currentFormat, infoProvider, false);
            var value = node.ArgumentList.Arguments[ValuePosition];
            var format = Sql.Argument(Sql.LiteralExpr(newFormat));

            // The arguments are swapped: BigQuery takes the format first, TO_DATE takes the value
            // first.
            var finalExpression = node.Copy(Sql.SingleNameExpr("TO_DATE"), Sql.ArgumentList(value, format), ctx);
            
            if (FormatTransformer.HasUnsupportedFormatElements(currentFormat, infoProvider) ||
                FormatTransformer.HasFunctionMappings(currentFormat, infoProvider))
            {
                // The issue sits to the left of the new expression and records the original format
                // text for manual checking.
                EwiProcessor.AddEwiDecoration(finalExpression,
                    ctx.OriginalNode, ctx, IssueName.SFCTFunctionFormatMappingsIssue, CommentPos.Left,
                    currentFormat);
                // The status is recorded against the original node and ctx.ItemInstance, not the
                // new expression.
                AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                return finalExpression;
            }
            AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Direct);
            return finalExpression;
        }
    }
}
