/*
 * Base class for replacers that turn a T-SQL TABLESAMPLE clause into a table-factor option.
 * Subclasses say which literal sizes Snowflake accepts and what message an unsupported size gets.
 * The static helpers read the ROWS unit and build the sample sequence, and WithSampleIssue tags
 * the built sample with an issue.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    public abstract class TSqlBaseTableSampleReplacer : TSqlSingleReplaceAstDelegate<TSqlTableSampleClause, ISqlTableFactorOption, TSqlToSnowContext>
    {
        protected abstract string UnsupportedSampleSize { get; }

        protected abstract bool IsSnowflakeSampleSize(SqlLiteralExpr literal);

        /// <summary>
        /// A clause with no unit counts as not ROWS.
        /// </summary>
        protected static bool IsRowsSample(TSqlTableSampleClause node)
            => node.Unit.HasValue && node.Unit.Value.Kind == Miberia.Transact.Sql.Ast.Keyword.Rows;

        protected static SfSampleSequence SampleSize(TSqlTableSampleClause node, bool rows)
        {
            var sampleSize = new SequenceBuilder<SqlExpr, SqlComma>();
            sampleSize.Add(node.SampleNumber);
            return Sf.SampleSequence(sampleSize.Build(), rows);
        }

        protected ISqlTableFactorOption WithSampleIssue(SfSampleClause sample, TSqlTableSampleClause node, TSqlToSnowContext ctx)
        {
            // Only an unsigned literal that the subclass accepts gets the milder issue. A signed
            // literal such as -10, or any computed expression, gets the not-supported issue
            // instead.
            if (node.SampleNumber is SqlLiteralExpr literal
                && (node.SampleNumber is not SqlSignedNumericLiteral { Sign: { HasValue: true } })
                && IsSnowflakeSampleSize(literal))
            {
                EwiProcessor.AddEwiDecoration(sample, ctx, IssueName.SampleSizeWithoutPercent);
            }
            else
            {
                EwiProcessor.AddEwiDecoration(sample, ctx, IssueName.NotSupported, default, UnsupportedSampleSize);
            }
            return sample;
        }
    }
}
