/*
 * Rewrites an EXISTS predicate whose subquery has the shape SELECT * FROM UNNEST(array) AS alias
 * WHERE alias = literal (with the operands in either order) into ARRAY_CONTAINS(CAST(literal AS
 * VARIANT), array). IsApplicable and NewNode both run the same matcher, which fills in the UNNEST
 * argument list and the literal only when the whole shape matches. The context's
 * IsInsideArrayPattern flag is set on entering the EXISTS node and cleared after its children are
 * processed.
 */
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// <para>
/// BQ - Replaces the EXISTS UNNEST pattern used to check for scalar array content inside arrays 
/// SNOW - Uses the ARRAY_CONTAINS function, which searches for the value inside the array
/// </para>
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQArrayContainsPatternReplacer : SingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, BQToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// The matcher's outputs are discarded here, so this only tests the shape.
    /// </summary>
    protected override bool IsApplicable(SqlExistsPredicate node, BQToSnowContext context) => HasArrayContainsPattern(node.TableSubQuery.QueryExpression, out var _, out var _);

    /// <summary>
    /// The shared flag is true only between entering this node and finishing its children.
    /// </summary>
    protected override void EnterNode(SqlExistsPredicate node, BQToSnowContext ctx) => ctx.IsInsideArrayPattern = true;

    protected override void AfterChildren(SqlExistsPredicate node, BQToSnowContext ctx) => ctx.IsInsideArrayPattern = false;

    protected override SqlExpr NewNode(SqlExistsPredicate node, BQToSnowContext ctx)
    {
        // Runs the matcher again to get the pieces. It relies on IsApplicable having matched,
        // because array is null when the match fails.
        HasArrayContainsPattern(node.TableSubQuery.QueryExpression, out var array, out var contains);
        var args = array.Arguments.ToBuilder();
        // The searched value goes first, cast to VARIANT, followed by the original UNNEST
        // arguments, so UNNEST(arr) AS x WHERE x = 5 yields roughly ARRAY_CONTAINS(CAST(5 AS
        // VARIANT), arr).
        args.Insert(0, Sql.Argument(Sql.ExplicitCast(contains, Sql.VariantType())));
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONTAINS"),
            Sql.ArgumentList(args.Build()));
    }

    /// <summary>
    /// Returns true only for a plain select with exactly one column "*", exactly one FROM table
    /// that is an UNNEST-derived factor, and a WHERE condition that is a binary operation between
    /// the alias and a literal.
    /// </summary>
    private bool HasArrayContainsPattern(ISqlQuery node, out SqlArgumentList array, out SqlExpr containsValue)
    {
        // Both outs start as null so every failed check leaves them null.
        array = null;
        containsValue = null;

        // must be a select returning every column of the unnested table
        if (node is not SqlSelect selectNode)
            return false;
            
        var body = selectNode.SelectBody;
        if (body.FromClause == null || body.WhereClause == null || body.Columns.Count != 1)
            return false;
            
        if (body.Columns[0] is not SqlSingleNameExpr selectAll || !selectAll.GetName(NameFormat.Fullname).Equals("*"))
            return false;

        var tables = body.FromClause.Tables;
        var where = body.WhereClause;
        if (tables.Count != 1)
            return false;

        // must be from an UNNEST function
        if (tables[0] is not SqlCollectionDerivedTableFactor tableFactor)
            return false;

        // With no alias, arrayName is null and the case-insensitive Equals below returns false, so
        // the pattern does not match.
        var arrayName = tableFactor.GetTableAlias()?.GetName(NameFormat.Fullname);
        if (where.Condition is not SqlBinaryOperation condition)
            return false;

        // Both operand orders are tried, so x = 5 and 5 = x both match.
        if (!IsArrayContainsCondition(arrayName, condition.Left, condition.Right, out containsValue) 
            && !IsArrayContainsCondition(arrayName, condition.Right, condition.Left, out containsValue))
            return false;

        array = tableFactor.UnnestFunction.ArgList;
        return true;
    }

    /// <summary>
    /// The left side must be a single name equal to the alias, ignoring case, and the right side
    /// must be a literal. Column references or computed expressions on the value side do not match.
    /// </summary>
    private bool IsArrayContainsCondition(string arrayName, SqlExpr left, SqlExpr right, out SqlExpr containsValue)
    {
        containsValue = null;

        // first side of the equation must be the unnested column
        if (left is not SqlSingleNameExpr columnName 
            || !columnName.GetName(NameFormat.Fullname).Equals(arrayName, StringComparison.OrdinalIgnoreCase)
            || right is not SqlLiteralExpr)
            return false;

        containsValue = right;
        return true;
    }
}
