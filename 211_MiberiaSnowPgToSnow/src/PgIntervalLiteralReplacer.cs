using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Replaces a PostgreSQL-style interval literal with a comma-separated form; every branch
    /// returns true, so the node is always handled, and a warning is attached whenever no rewrite
    /// could be made.
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgIntervalLiteralReplacer : BaseReplaceAstDelegate<SqlIntervalLiteral, SqlLiteralExpr, PgToSnowContext>
    {
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public PgIntervalLiteralReplacer([Import(AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            MigrationDataService = migrationDataService;
        }

        /// <summary>
        /// Only when the interval data type is off: with it on, the shared interval literal replacer writes the literal
        /// in the interval type's form, which this comma-separated form would rewrite again.
        /// </summary>
        protected override bool IsApplicable(SqlIntervalLiteral node, PgToSnowContext context)
            => !MigrationDataService.UseIntervalDatatype;

        protected override bool Replace(SqlIntervalLiteral node, PgToSnowContext ctx, out SqlLiteralExpr result)
        {
            result = node;
            SqlIntervalLiteral transformedInterval;
            var atomText = node.Literal.Text;

            // Intervals directly under a select body are left as they are and only flagged.
            if (ctx.Parent is SqlSelectBody)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.IntervalFormatWithAutomaticFix, CommentPos.Right, string.Empty);
                return true;
            }
            else if (atomText.Contains('-'))
            {
                //Cannot transform negative intervals. This should be covered by the CastLiteral change, since is where most of them comes from.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.IntervalFormatWithoutAutomaticFix, CommentPos.Right, "INTERVAL FORMAT");
                return true;
            }


            // Tried in order: a bare decimal like '1.5', then date parts like '2 years 3 mons',
            // then text holding an hh:mm:ss time; the first non-null result wins.
            transformedInterval = PgIntervalTransformer.TryTransformSimpleSeconds(atomText);
            if(transformedInterval is null)
            {
                transformedInterval = PgIntervalTransformer.TryTransformDateWithOutCommas(atomText);
                if(transformedInterval is null)
                {
                    transformedInterval = PgIntervalTransformer.TryTransformHour(atomText, EwiProcessor, ctx);
                }
            }

            if (transformedInterval is not null)
            {
                // A qualifier from the source node is copied onto the rewritten literal so it is
                // not dropped.
                if (node.IntervalQualifier.HasValue)
                {
                    //It contains an automatic fix, but is changing the value y has the possibility to change the logic, it could be more invasive and difficult to solve
                    //if we do not add the EWI here.
                    EwiProcessor.AddEwiDecoration(transformedInterval, ctx, IssueName.IntervalFormatWithoutAutomaticFix, CommentPos.Right, "INTERVAL FORMAT");
                    transformedInterval = transformedInterval.Copy(null, null, node.IntervalQualifier, ctx);
                }

                result = transformedInterval;
                return true;
            }

            // Reached only when none of the three attempts matched.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.IntervalFormatWithoutAutomaticFix, CommentPos.Right, "INTERVAL FORMAT");

            return true;
        }
    }
}
