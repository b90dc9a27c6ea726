/*
 * Turns a validated SSIS Merge Join transformation into a plan, then into SQL syntax-tree pieces.
 * TryBuildJoinPlan checks that there are exactly two distinct incoming sources and works out their
 * aliases. It also pairs up the ordered join keys and maps each output column to the left or right
 * input. BuildJoinSelect then combines the other builders into one SELECT: projection columns, an
 * AND-chained ON condition and a FROM clause with an inner, left or full join. Every builder
 * creates its nodes through the one shared Sql emitter, and all of them expect a plan produced by
 * TryBuildJoinPlan.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Builds dependency-aware SSIS Merge Join plans from cleaned transformation models.
/// </summary>
public static class SsisMergeJoinPlanBuilder
{
    /// <summary>
    /// Single shared emitter that every builder method below uses to create AST nodes.
    /// </summary>
    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

    /// <summary>
    /// Attempts to build a Merge Join plan from validated transformation metadata.
    /// </summary>
    /// <param name="transformation">The SSIS Merge Join transformation.</param>
    /// <param name="incomingTransformations">Known incoming dependency transformations.</param>
    /// <param name="plan">The generated plan when successful.</param>
    public static bool TryBuildJoinPlan(
        SsisJoinerTransformation transformation,
        IReadOnlyList<Transformation> incomingTransformations,
        out SsisMergeJoinPlan? plan)
    {
        plan = null;
        // Any join type other than inner, left or full, or an input count other than two, returns
        // false with plan left null.
        if (!transformation.HasValidConfiguration || incomingTransformations.Count != 2 ||
            transformation.JoinType is not (JoinType.InnerJoin or JoinType.LeftJoin or JoinType.FullJoin))
        {
            return false;
        }

        // Sources are matched by Id with ordinal, case-sensitive comparison; if two candidates
        // share an Id, the first one wins.
        Transformation? leftSource = incomingTransformations.FirstOrDefault(candidate =>
            string.Equals(candidate.Id, transformation.LeftTransformationReference, StringComparison.Ordinal));
        Transformation? rightSource = incomingTransformations.FirstOrDefault(candidate =>
            string.Equals(candidate.Id, transformation.RightTransformationReference, StringComparison.Ordinal));
        // Rejects the case where both references resolve to the same transformation object, for
        // example when the left and right references hold the same Id.
        if (leftSource is null || rightSource is null || ReferenceEquals(leftSource, rightSource))
        {
            return false;
        }

        string leftAlias = SsisNameUtilities.GetFormattedSsisIdentifier(leftSource.Name);
        string rightAlias = SsisNameUtilities.GetFormattedSsisIdentifier(rightSource.Name);
        // Both aliases qualify columns in one query, so they must be non-blank and must differ
        // even when case is ignored.
        if (string.IsNullOrWhiteSpace(leftAlias) || string.IsNullOrWhiteSpace(rightAlias) ||
            string.Equals(leftAlias, rightAlias, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        List<(string Name, int Key)> leftKeys = GetOrderedKeys(transformation.LeftInputKeys);
        List<(string Name, int Key)> rightKeys = GetOrderedKeys(transformation.RightInputKeys);
        int numberOfKeyColumns = transformation.NumberOfKeyColumns;
        // A count of zero falls back to the left key count; for example, 2 left keys make it 2,
        // and the right side must then also have exactly 2.
        if (numberOfKeyColumns == 0)
        {
            numberOfKeyColumns = leftKeys.Count;
        }

        if (numberOfKeyColumns <= 0 || leftKeys.Count != numberOfKeyColumns ||
            rightKeys.Count != numberOfKeyColumns)
        {
            return false;
        }

        var keyPairs = new List<SsisMergeJoinKeyPair>();
        for (int index = 0; index < numberOfKeyColumns; index++)
        {
            // Priorities must run exactly 1..n in order; left priorities {1,3} fail at index 1
            // because 3 != 2, and duplicates such as {1,1} fail the same way.
            if (leftKeys[index].Key != index + 1 || rightKeys[index].Key != index + 1 ||
                string.IsNullOrWhiteSpace(leftKeys[index].Name) ||
                string.IsNullOrWhiteSpace(rightKeys[index].Name))
            {
                return false;
            }

            keyPairs.Add(new SsisMergeJoinKeyPair(leftKeys[index].Name, rightKeys[index].Name));
        }

        // An empty output list yields no plan, so a generated SELECT never has an empty column
        // list.
        if (transformation.OutputColumns.Count == 0)
        {
            return false;
        }

        var projections = new List<SsisMergeJoinProjection>();
        foreach (Column outputColumn in transformation.OutputColumns)
        {
            // Each output column name needs both a source transformation Id and a non-blank input
            // column name; a miss in either map rejects the whole plan.
            if (!transformation.OutputColumnsByTransformationId.TryGetValue(outputColumn.Name, out string? sourceTransformationId) ||
                !transformation.OutputToInputColumnMapping.TryGetValue(outputColumn.Name, out string? inputName) ||
                string.IsNullOrWhiteSpace(inputName))
            {
                return false;
            }

            // The distinct-source check above means the two references differ, so at most one of
            // these flags is true.
            bool fromLeft = string.Equals(sourceTransformationId, transformation.LeftTransformationReference, StringComparison.Ordinal);
            bool fromRight = string.Equals(sourceTransformationId, transformation.RightTransformationReference, StringComparison.Ordinal);
            if (!fromLeft && !fromRight)
            {
                return false;
            }

            projections.Add(new SsisMergeJoinProjection(fromLeft, inputName, outputColumn.Name));
        }

        plan = new SsisMergeJoinPlan(
            leftSource,
            rightSource,
            leftAlias,
            rightAlias,
            transformation.JoinType,
            transformation.TreatNullAsEqual,
            keyPairs,
            projections);
        return true;
    }

    /// <summary>
    /// UnorderedItems gives no ordering guarantee, so items are sorted by priority, which also
    /// serves as the key's ordinal. Nothing is dequeued, so the queue is left unchanged.
    /// </summary>
    private static List<(string Name, int Key)> GetOrderedKeys(
        PriorityQueue<string, int> keys)
    {
        return keys.UnorderedItems
            .OrderBy(item => item.Priority)
            .Select(item => (item.Element, item.Priority))
            .ToList();
    }

    /// <summary>
    /// Builds the deterministic projection column list for a Merge Join plan.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlExpr[] BuildProjectionColumns(SsisMergeJoinPlan plan)
    {
        // Column order follows the transformation's OutputColumns order, which keeps the output
        // deterministic.
        return plan.Projections
            .Select(projection => BuildProjection(plan, projection))
            .ToArray();
    }

    private static Miberia.AnsiSql.AST.SqlExpr BuildProjection(SsisMergeJoinPlan plan, SsisMergeJoinProjection projection)
    {
        string alias = projection.FromLeft ? plan.LeftAlias : plan.RightAlias;
        Miberia.AnsiSql.AST.SqlQualifiedNameExpr projectedColumn = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(alias),
            Sql.SingleNameExpr(projection.InputName));

        // An AS alias is added only when the names differ beyond case: input "CustId" with output
        // "CUSTID" stays bare, while "CustId" with output "CustomerId" gets an alias.
        return string.Equals(projection.InputName, projection.OutputName, StringComparison.OrdinalIgnoreCase)
            ? projectedColumn
            : Sql.ExprAlias(projectedColumn, Sql.AsClause(Sql.SimpleName(projection.OutputName), true));
    }

    private static Miberia.AnsiSql.AST.SqlExpr BuildKeyCondition(
        SsisMergeJoinPlan plan,
        SsisMergeJoinKeyPair keyPair)
    {
        Miberia.AnsiSql.AST.SqlQualifiedNameExpr left = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(plan.LeftAlias),
            Sql.SingleNameExpr(keyPair.LeftName));
        Miberia.AnsiSql.AST.SqlQualifiedNameExpr right = Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(plan.RightAlias),
            Sql.SingleNameExpr(keyPair.RightName));

        // With TreatNullAsEqual, EQUAL_NULL is used so that NULL keys on both sides match; plain
        // equality never matches NULLs.
        return plan.TreatNullAsEqual
            ? CreateEqualNullConditionExpr(left, right)
            : Sql.Eql(left, right);
    }

    /// <summary>
    /// Builds all Merge Join key predicates as one SQL expression.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlExpr BuildJoinCondition(SsisMergeJoinPlan plan)
    {
        var conditions = plan.KeyPairs
            .Select(keyPair => BuildKeyCondition(plan, keyPair))
            .ToList();

        // Indexing conditions[0] relies on the plan having at least one key pair, which
        // TryBuildJoinPlan enforces. Three pairs a, b, c fold into ((a AND b) AND c).
        Miberia.AnsiSql.AST.SqlExpr condition = conditions[0];
        for (int index = 1; index < conditions.Count; index++)
        {
            condition = Sql.And(condition, conditions[index]);
        }

        return condition;
    }

    private static Miberia.AnsiSql.AST.SqlExpr CreateEqualNullConditionExpr(
        Miberia.AnsiSql.AST.SqlQualifiedNameExpr leftColumn,
        Miberia.AnsiSql.AST.SqlQualifiedNameExpr rightColumn)
    {
        List<Miberia.AnsiSql.AST.SqlArgumentBase> arguments =
        [
            Sql.Argument(leftColumn),
            Sql.Argument(rightColumn),
        ];

        // Emitted as a plain function call named EQUAL_NULL, with the left and right qualified
        // columns as its two arguments.
        return Sql.FunctionExpr(Sql.SingleNameExpr("EQUAL_NULL"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Builds the source-neutral inner or outer join FROM clause.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlFromClause BuildFromClause(
        SsisMergeJoinPlan plan,
        Miberia.AnsiSql.AST.SqlTableFactor leftTable,
        Miberia.AnsiSql.AST.SqlTableFactor rightTable,
        Miberia.AnsiSql.AST.SqlExpr joinCondition)
    {
        Miberia.AnsiSql.AST.SqlJoinType joinTypeExpr = MapJoinType(plan.JoinType);
        Miberia.AnsiSql.AST.SqlJoinSpecification joinSpecification = Sql.OnCondition(joinCondition);
        // The right table and the ON specification go into the join element, which is then
        // attached to the left table to form the joined table.
        Miberia.AnsiSql.AST.SqlNaturalQualifiedJoin naturalJoin = Sql.NaturalQualifiedJoin(
            null,
            null,
            joinTypeExpr,
            rightTable,
            null,
            joinSpecification);
        Miberia.AnsiSql.AST.SqlJoinedTable joinedTable = Sql.JoinedTable(leftTable, naturalJoin);
        return Sql.FromClause(true, new Miberia.AnsiSql.AST.SqlFromElement[] { joinedTable });
    }

    private static Miberia.AnsiSql.AST.SqlJoinType MapJoinType(JoinType joinType)
    {
        // Anything other than left or full falls through to INNER, which fits the three types
        // TryBuildJoinPlan admits.
        return joinType switch
        {
            JoinType.LeftJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(Miberia.AnsiSql.AST.OuterJoinType.Left), false),
            JoinType.FullJoin => Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(Miberia.AnsiSql.AST.OuterJoinType.Full), false),
            _ => Sql.Inner(),
        };
    }

    /// <summary>
    /// Builds the source-neutral Merge Join SELECT body from converted sources.
    /// </summary>
    public static Miberia.AnsiSql.AST.SqlSelectBody BuildJoinSelect(
        SsisMergeJoinPlan plan,
        Miberia.AnsiSql.AST.SqlTableFactor leftTable,
        Miberia.AnsiSql.AST.SqlTableFactor rightTable)
    {
        // The condition is built first because BuildFromClause embeds it in the ON clause.
        Miberia.AnsiSql.AST.SqlExpr joinCondition = BuildJoinCondition(plan);
        Miberia.AnsiSql.AST.SqlFromClause fromClause = BuildFromClause(
            plan,
            leftTable,
            rightTable,
            joinCondition);

        // The select list comes from the plan's projections, and the FROM clause is the only body
        // clause.
        return Sql.SelectBody(
            null,
            BuildProjectionColumns(plan),
            new Miberia.AnsiSql.AST.SqlSelectBodyClause[] { fromClause });
    }
}
