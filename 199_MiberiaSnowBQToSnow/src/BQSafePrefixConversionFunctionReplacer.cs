/*
 * Maps BigQuery SAFE.-prefixed conversions to Snowflake forms. Four single-argument functions are
 * renamed through the SingleArgumentTargets table. SAFE.PARSE_DATE with a literal format becomes
 * TRY_TO_DATE(value, format), with the format translated, the argument order swapped and a
 * migration status recorded. IsApplicable admits only these shapes, so NewNode indexes the table
 * and the arguments without checking them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQSafePrefixConversionFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    private const int ParseDateArgumentsCount = 2;
    private const int ParseDateFormatPosition = 0;
    private const int ParseDateValuePosition = 1;

    /// <summary>
    /// Keys are matched ignoring case, so safe.int64 finds TRY_TO_NUMBER.
    /// </summary>
    private static readonly Dictionary<string, string> SingleArgumentTargets = new(StringComparer.OrdinalIgnoreCase)
    {
        { "SAFE.STRING", "TO_VARCHAR" },
        { "SAFE.BOOL", "TRY_TO_BOOLEAN" },
        { "SAFE.INT64", "TRY_TO_NUMBER" },
        { "SAFE.PARSE_JSON", "TRY_PARSE_JSON" }
    };

    /// <summary>
    /// Five names are selected; SAFE.PARSE_DATE is the only one not in the table and is handled by
    /// BuildSafeParseDate.
    /// </summary>
    protected override object[] GetSelectionKeys()
    {
        return ["SAFE.STRING", "SAFE.BOOL", "SAFE.INT64", "SAFE.PARSE_DATE", "SAFE.PARSE_JSON"];
    }

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // The format must be a literal so its text can be translated during conversion.
        if (string.Equals(node.GetNodeName(), "SAFE.PARSE_DATE", StringComparison.OrdinalIgnoreCase))
        {
            return node.ArgumentList.Arguments.Count == ParseDateArgumentsCount
                && FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[ParseDateFormatPosition]) is SqlLiteralExpr;
        }

        // Every other selected function is converted only with one argument. A call such as
        // SAFE.INT64(x, y) is left unchanged.
        return node.ArgumentList.Arguments.Count == 1;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        string functionName = node.GetNodeName();

        if (string.Equals(functionName, "SAFE.PARSE_DATE", StringComparison.OrdinalIgnoreCase))
        {
            return BuildSafeParseDate(node, ctx);
        }

        // The name looked up here has already passed selection and is not PARSE_DATE, so it
        // matches a table key.
        string snowflakeFunction = SingleArgumentTargets[functionName];
        return node.Copy(Sql.SingleNameExpr(snowflakeFunction), null, ctx);
    }

    private SqlExpr BuildSafeParseDate(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // Format text comes from position 0, the BigQuery format-first order.
        string bqFormat = FunctionArgumentUtils.ExtractLiteralArgument(node, ParseDateFormatPosition);

        // https://docs.cloud.google.com/bigquery/docs/reference/standard-sql/format-elements#formatting_syntax
        BQToCharDateFormatInformationProvider formatProvider = new();
        string snowflakeFormat = FormatTransformer.TransformFormat(bqFormat, formatProvider, false);

        SqlArgumentBase valueArg = node.ArgumentList.Arguments[ParseDateValuePosition];
        // TRY_TO_DATE takes the value first and the format second, so SAFE.PARSE_DATE(f, s)
        // becomes TRY_TO_DATE(s, translated f).
        SqlArgument formatLiteral = Sql.Argument(Sql.LiteralExpr(snowflakeFormat), null);

        SqlFunctionExpr newNode = node.Copy(
            Sql.SingleNameExpr("TRY_TO_DATE"),
            Sql.ArgumentList([valueArg, formatLiteral]), ctx) as SqlFunctionExpr;

        // Status is recorded on the node as it was before replacement, not on the new copy; a null
        // cast skips recording.
        SqlFunctionExpr originalNode = ((ReplaceState)ctx).OriginalNode as SqlFunctionExpr;

        // Format elements that have no direct counterpart or need function mappings still yield
        // the same TRY_TO_DATE node. That node is flagged and marked Transformation. Otherwise the
        // call is marked Direct.
        if (FormatTransformer.HasUnsupportedFormatElements(bqFormat, formatProvider) ||
            FormatTransformer.HasFunctionMappings(bqFormat, formatProvider))
        {
            EwiProcessor.AddEwiDecoration(newNode, ((ReplaceState)ctx).OriginalNode, ctx,
                IssueName.FormatSpecifierNotSupported, Zenletia.Common.AST.CommentPos.Right, bqFormat);

            if (originalNode is not null)
            {
                AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            return newNode;
        }

        if (originalNode is not null)
        {
            AssessmentDecorations.SetMigrationStatus(originalNode, ctx.ItemInstance, FunctionMigrationStatus.Direct);
        }

        return newNode;
    }
}
