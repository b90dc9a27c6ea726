using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using OuterJoinType = Miberia.AnsiSql.AST.OuterJoinType;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Base class for joiner transformation translators.
///
/// Provides a common translation algorithm used by joiner translators:
/// builds the ON condition and the FROM clause for the join, and generates a SELECT
/// statement from the join.
/// </summary>
public abstract class BaseJoinerTranslator<T> : BaseGenericTransformationTranslator<T>
    where T : JoinerTransformation
{
    /// <summary>
    /// Builds the ON condition for the join.
    /// </summary>
    /// <param name="transformation">The joiner transformation.</param>
    /// <param name="leftTransformation">The left (master) source transformation.</param>
    /// <param name="rightTransformation">The right (detail) source transformation.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>An SQL expression for the ON clause.</returns>
    protected abstract SqlExpr BuildOnJoinCondition(
        T transformation,
        Transformation leftTransformation,
        Transformation rightTransformation,
        IEtlIrToDbtContext ctx);

    /// <summary>
    /// Generates the FROM clause joining the two source transformations.
    /// </summary>
    /// <param name="leftTransformation">The left (master) source transformation.</param>
    /// <param name="rightTransformation">The right (detail) source transformation.</param>
    /// <param name="joinCondition">The ON condition expression.</param>
    /// <param name="ctx">The translation context.</param>
    /// <param name="joinerTransformation">The joiner transformation.</param>
    /// <returns>The SqlFromClause.</returns>
    protected abstract SqlFromClause GenerateFromClause(
        Transformation leftTransformation,
        Transformation rightTransformation,
        SqlExpr joinCondition,
        IEtlIrToDbtContext ctx,
        T joinerTransformation);

    /// <summary>
    /// Builds a SELECT statement from a join defined between two transformations.
    /// </summary>
    /// <param name="transformation">The joiner transformation that holds the columns.</param>
    /// <param name="leftTransformation">The left (master) source transformation.</param>
    /// <param name="rightTransformation">The right (detail) source transformation.</param>
    /// <param name="columns">The columns to select from the join result.</param>
    /// <param name="ctx">The translation context.</param>
    /// <returns>The SqlSelectBody representing the join query.</returns>
    protected SqlSelectBody BuildSelectStatement(
        T transformation,
        Transformation leftTransformation,
        Transformation rightTransformation,
        IEnumerable<SqlExpr> columns,
        IEtlIrToDbtContext ctx)
    {
        // The ON condition is built before the FROM clause because GenerateFromClause takes it as
        // an input.
        SqlExpr joinCondition = BuildOnJoinCondition(transformation, leftTransformation, rightTransformation, ctx);

        // The joiner itself is passed last so subclasses can read join settings that are not
        // carried by the two sources.
        SqlFromClause fromClause = GenerateFromClause(
            leftTransformation,
            rightTransformation,
            joinCondition,
            ctx,
            transformation);

        // No select-set quantifier is given, so the query is a plain SELECT with no DISTINCT, and
        // the FROM list holds exactly the one joined table.
        return Sql.SelectBody(
            null,
            columns.ToArray(),
            [fromClause]);
    }

    /// <summary>
    /// Generates a FROM clause with a JOIN between two tables.
    /// </summary>
    /// <param name="leftTable">The left table factor.</param>
    /// <param name="rightTable">The right table factor.</param>
    /// <param name="sqlJoinType">The SQL join type.</param>
    /// <param name="joinCondition">The ON condition expression.</param>
    /// <returns>The SqlFromClause.</returns>
    protected static SqlFromClause BuildJoinFromClause(
        SqlTableFactor leftTable,
        SqlTableFactor rightTable,
        SqlJoinType sqlJoinType,
        SqlExpr joinCondition)
    {
        // Only the join type and the ON condition are set; the other slots stay null, so no
        // NATURAL or USING form is produced.
        SqlJoinedTable joinedTable = Sql.JoinedTable(
            leftTable,
            Sql.NaturalQualifiedJoin(
                null, null, sqlJoinType, rightTable, null,
                Sql.OnCondition(joinCondition)));

        // The whole join goes in as a single table factor, so the FROM clause has one item and no
        // comma-separated tables.
        return Sql.FromClause(true, new SqlFromElement[] { joinedTable });
    }

    /// <summary>
    /// Maps an ETL join type to an SQL join type.
    /// </summary>
    protected static SqlJoinType MapJoinTypeToSql(JoinType joinType)
    {
        // Outer joins are written without the OUTER keyword, for example "LEFT JOIN". Any join
        // type not listed here falls back to INNER, which drops unmatched rows instead of raising
        // an error.
        return joinType switch
        {
            JoinType.InnerJoin => Sql.Inner(),
            JoinType.LeftJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), outer: false),
            JoinType.RightJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Right), outer: false),
            JoinType.FullJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Full), outer: false),
            _ => Sql.Inner(),
        };
    }
}
