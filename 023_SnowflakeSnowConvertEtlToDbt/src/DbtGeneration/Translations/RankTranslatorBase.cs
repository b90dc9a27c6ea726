/*
 * Shared helpers for rank translators: they detect local expression columns among a rank
 * transformation's outputs and build the QUALIFY clause that keeps rows ranked within
 * NumberOfRanks.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    public abstract class RankTranslatorBase : BaseGenericTransformationTranslator<RankTransformation>
    {
        protected static IEnumerable<ColumnExpression> LocalColumns(RankTransformation transformation)
        {
            // Local columns are output columns that are ColumnExpression with IsLocal set; other
            // column kinds never count.
            return transformation.OutputColumns
                .OfType<ColumnExpression>()
                .Where(c => c.IsLocal);
        }

        protected static bool HasLocalColumns(RankTransformation transformation)
        {
            return LocalColumns(transformation).Any();
        }

        protected static SqlSelectBodyClause BuildRankQualify(RankTransformation transformation)
        {
            // Keeps rows whose rank index is at most NumberOfRanks; with 5, rows numbered 1 to 5
            // stay.
            return Sql.Qualify(
                Sql.LtEq(
                    Sql.SingleNameExpr(transformation.RankIndexColumnName),
                    Sql.LiteralExpr(Sql.Literal(transformation.NumberOfRanks))));
        }
    }
}
