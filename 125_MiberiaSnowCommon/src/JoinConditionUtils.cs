using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// Rewrites ON conditions of joined tables as WHERE filters, marking with an outer-join marker the
/// columns that belong to the optional side of a LEFT or RIGHT join.
/// </summary>
public static class JoinConditionUtils
{
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Each join that has an ON expression is ANDed in front of the accumulated condition, so a
    /// list of joins A, B on an existing W yields B AND (A AND W); joins without ON (cross or
    /// unknown) add nothing, and an empty list returns the input unchanged, possibly null.
    /// </summary>
    public static SqlExpr? GetCondition(
        List<JoinElementData> joinElementDataList,
        SqlExpr? newWhereCondition,
        string? appliedSchema = null)
    {
        foreach (JoinElementData joinData in joinElementDataList)
        {
            if (joinData.OnExpression is not null)
            {
                SqlExpr newComparison = GetNewEvaluationOperation(joinData.OnExpression, joinData, appliedSchema);
                newWhereCondition = newWhereCondition is not null
                    ? SqlEmit.Instance.And(newComparison, newWhereCondition)
                    : newComparison;
            }
        }
        return newWhereCondition;
    }

    public static JoinElementData GetJoinElementData(SqlJoinedTable joinedTable)
    {
        // The out table reference may be null for join kinds other than natural or qualified, and
        // OnExpression is null for those, so callers must check before use.
        SqlExpr onExpression = GetOnExpressionFromJoin(joinedTable.Join, out SqlTableReference secondTableReference, out JoinType joinType);
        return new JoinElementData
        {
            SecondTableReference = secondTableReference,
            OnExpression = onExpression,
            JoinType = joinType
        };
    }

    ///<summary>
    ///Obtains the 'ON' expression from a join
    ///</summary>
    /// <param name="joinElement">The node from where the 'ON' expression will be obtained (If exists)</param>
    /// <param name="tableReference">Returns the second table or view reference of the join, if it is available</param>
    /// <param name="joinType">Returns the join type of the element</param>
    /// <returns>The join specification used for the join, otherwise it returns null.</returns>
    private static SqlExpr? GetOnExpressionFromJoin(SqlJoinElement joinElement, out SqlTableReference? tableReference, out JoinType joinType)
    {
        tableReference = joinElement.TableReference2.Value;
        switch (joinElement)
        {
            // Only an ON condition yields an expression; any other or missing specification
            // returns null.
            case SqlNaturalQualifiedJoin sqlNaturalQualifiedJoin:
                joinType = GetJoinType(sqlNaturalQualifiedJoin.Type.Value);
                return (sqlNaturalQualifiedJoin.Specification.Value as SqlOnCondition)?.Condition;
            case SqlCrossJoin:
                // Cross join cannot have an specified join condition
                joinType = JoinType.CROSS;
                return null;
            default:
                joinType = JoinType.NONE;
                return null;
        }
    }

    ///<summary>
    ///Obtains the join type based on the SqlJoinType node attached to the SqlJoinNaturalJoin node
    ///</summary>
    /// <param name="joinTypeNode">The SqlJoinType which the borrowed join expression is going to be obtained.</param>
    /// <returns>The join type of the SqlJoinType node</returns>
    private static JoinType GetJoinType(SqlJoinType joinTypeNode)
    {
        // Any outer keyword other than RIGHT or LEFT falls through to FULL, and every non-outer
        // join type is treated as INNER.
        return joinTypeNode switch
        {
            SqlJoinTypeOuter outerJoin => outerJoin.Type.Kind == Miberia.AnsiSql.AST.Keyword.Right
                ? JoinType.RIGHT
                : outerJoin.Type.Kind == Miberia.AnsiSql.AST.Keyword.Left ? JoinType.LEFT : JoinType.FULL,
            _ => JoinType.INNER,
        };
    }

    /// <summary>
    /// Comparisons are rebuilt part by part, and any other expression kind returns the whole ON
    /// expression of the join instead of the argument, so the input is not copied or transformed.
    /// </summary>
    private static SqlExpr GetNewEvaluationOperation(SqlExpr? expression, JoinElementData joinData, string? appliedSchema)
    {
        switch (expression)
        {
            case SqlEql sqlEql:
                return GetNewEqualOperation(sqlEql, joinData, appliedSchema);

            case SqlEvaluationOperation sqlComparison when expression is SqlLtEq or SqlLt or SqlGtEq or SqlGt or SqlDifferent or SqlNotEq:
                return GetNewEqualOperation(sqlComparison, joinData, appliedSchema);

            case SqlEvaluationOperation sqlEvaluationOperation:
                {
                    ReviewIfExpressionEqlOrEvaluation(out SqlExpr leftLogicalOperation, out SqlExpr rightLogicalOperation, sqlEvaluationOperation, joinData, appliedSchema);
                    return SqlEvaluationOperationHelper.CreateTransformedEvaluationOperation(sqlEvaluationOperation, leftLogicalOperation, rightLogicalOperation);
                }
        }
        return joinData.OnExpression;
    }

    /// <summary>
    /// Defines whether an SqlExpr node is a logical operation node of comparison on the WHERE clause.
    /// This covers the simple comparison 3WL: (bool value, '=,|=', boolean value) where the bool value, which could be result of different logical
    /// operations of node type 'SqlBinaryOperation' (and type SqlEql such as 'Equivalent Than (=, !=)'
    /// This covers the cases of OR, AND, GREATER (=,>), LESSER (=,<), EQ, NEQ (=, !=, !=<,!<, <,>)
    /// </summary>
    /// <param name="operationExpr">The SqlExpr expression on which the comparison based</param>
    /// <returns>True for a simple comparison operation, false for OR and AND operations.</returns>
    private static bool IsOperationSimpleComparisonOperation(SqlExpr operationExpr)
    {
        // Any operator outside these lists throws, so an ON condition with an unsupported
        // comparison aborts the whole rewrite instead of being passed through.
        return operationExpr switch
        {
            SqlOr or SqlAnd => false,
            SqlLtEq or SqlLt or SqlGtEq or SqlGt or SqlEql or SqlDifferent or SqlNotEq => true,
            _ => throw new NotImplementedException($"UPDATE replacer cannot handle {operationExpr.GetType()} on WHERE clause."),
        };
    }

    private static void ReviewIfExpressionEqlOrEvaluation(
        out SqlExpr leftLogicalOperation,
        out SqlExpr rightLogicalOperation,
        SqlEvaluationOperation logicalOperation,
        JoinElementData joinElementData,
        string? appliedSchema)
    {
        // A missing side falls back to the whole operation so the rebuilt node always gets two
        // operands.
        leftLogicalOperation = logicalOperation.Left ?? logicalOperation;

        rightLogicalOperation = logicalOperation.Right ?? logicalOperation;

        // The simple-comparison test reads leftLogicalOperation, which at this point is the same
        // node as the left operand; AND and OR recurse, while leaf comparisons get outer-join
        // markers.
        if (logicalOperation.Left is SqlEvaluationOperation leftExpression)
        {
            // What to do when is simple comparison operation
            if (IsOperationSimpleComparisonOperation(leftLogicalOperation))
            {
                leftLogicalOperation = GetNewEqualOperation(leftExpression, joinElementData, appliedSchema);
            }
            else
            {
                leftLogicalOperation = GetNewEvaluationOperation(leftExpression, joinElementData, appliedSchema);
            }
        }

        if (logicalOperation.Right is SqlEvaluationOperation rightExpression)
        {
            // What to do when is simple comparison operation
            if (IsOperationSimpleComparisonOperation(rightLogicalOperation))
            {
                rightLogicalOperation = GetNewEqualOperation(rightExpression, joinElementData, appliedSchema);
            }
            else
            {
                rightLogicalOperation = GetNewEvaluationOperation(rightExpression, joinElementData, appliedSchema);
            }
        }
    }

    /// <summary>
    /// A case-insensitive exact match wins first; otherwise both names are compared after stripping
    /// the applied schema prefix, so dbo.T and T match when dbo is the applied schema.
    /// </summary>
    private static bool SameTableReference(string left, string right, string? appliedSchema)
    {
        if (string.Equals(left, right, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        return string.Equals(
            CommonUtils.StripLeadingSchemaQualifier(left, appliedSchema),
            CommonUtils.StripLeadingSchemaQualifier(right, appliedSchema),
            StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsJoinSecondTable(SqlExpr conditionExpr, SqlTableReference? refTableByJoin, string? appliedSchema)
    {
        if (refTableByJoin is not ISqlTableReference secondTableReference || conditionExpr is not SqlQualifiedNameExprBase qualifiedCondition)
        {
            return false;
        }

        // The alias is preferred over the table name, because qualified column references in the
        // ON condition use the alias when one is given.
        var firstName = (secondTableReference.GetTableAlias() ?? secondTableReference.GetName())
            .GetName(NameFormat.SimpleQualified);

        // Only the left part of the qualified name, the qualifier, decides the match; the right
        // part is the column name.
        bool isLeftPart = SameTableReference(firstName, qualifiedCondition.GetLeftPart().GetName(NameFormat.SimpleQualified), appliedSchema);

        return isLeftPart;
    }

    private static SqlExpr AddExpressionJoinToValue(SqlExpr? conditionPart, SqlExpr otherPart, JoinElementData joinData, string? appliedSchema)
    {
        switch (conditionPart)
        {
            // A COLLATE wrapper is looked through for the test, and the marker goes inside it so
            // the collation is kept on the outer-joined column.
            case SqlExprCollate {Value: var uncollatedPart } when RequiresExprJoin(uncollatedPart, otherPart, joinData, appliedSchema):
                var sfOuterJoinNode = Sf.ExprOuterJoin(uncollatedPart);
                return (conditionPart as SqlExprCollate)!.Copy(sfOuterJoinNode);
            case SqlQualifiedNameExprBase qualifiedCondition when RequiresExprJoin(qualifiedCondition, otherPart, joinData, appliedSchema):
                return Sf.ExprOuterJoin(qualifiedCondition);
        }
        return conditionPart;
    }

    private static bool RequiresExprJoin(
        SqlExpr? conditionExpr,
        SqlExpr? otherPart,
        JoinElementData elementData,
        string? appliedSchema)
    {
        // The marker is only added when the other side is also a column reference; comparing to a
        // literal or expression leaves both sides unmarked.
        otherPart = otherPart is SqlExprCollate {Value: var uncollatedPart } ? uncollatedPart : otherPart;

        var isJoinSecondTable = IsJoinSecondTable(conditionExpr, elementData.SecondTableReference, appliedSchema);
        return
        otherPart is ISqlQualifiedName &&
        (
            elementData.JoinType == JoinType.LEFT & isJoinSecondTable
            || elementData.JoinType == JoinType.RIGHT && !isJoinSecondTable
        );
    }

    private static SqlExpr GetNewEqualOperation(
        SqlEvaluationOperation expression,
        JoinElementData joinData,
        string? appliedSchema)
    {
        // Each side is evaluated against the other, so in a.x = b.y under LEFT JOIN b, only b.y
        // receives the marker.
        SqlExpr leftPart = AddExpressionJoinToValue(expression.Left, expression.Right, joinData, appliedSchema);
        SqlExpr rightPart = AddExpressionJoinToValue(expression.Right, expression.Left, joinData, appliedSchema);

        return SqlEvaluationOperationHelper.CreateTransformedEvaluationOperation(expression, leftPart, rightPart);
    }
}
