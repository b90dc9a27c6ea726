namespace Miberia.Snow.TSqlToSnow.Utils;

using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

/// <summary>
/// The right-hand expansion of a T-SQL compound assignment
/// (<c>SET @x &lt;op&gt;= expr</c>) into <c>@x = @x op expr</c>. Each
/// statement is expanded once, and the variable read inside the expansion is
/// remembered so the transform can recognize it.
/// </summary>
public sealed class TSqlCompoundAssignmentExpansions
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;

    // Expansions are memoized per statement, keyed by reference.
    private readonly Dictionary<TSqlSetLocalVariableStatement, SqlExpr> expansions = new(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Keyed by reference, so two SET statements with identical text still each keep their own
    /// expansion.
    /// </summary>
    private readonly Dictionary<TSqlSetLocalVariableStatement, TSqlAtNameExpr> selfReadOf = new(ReferenceEqualityComparer.Instance);

    // Identity set of the variable reads created inside the expansions.
    private readonly HashSet<IAst> selfReads = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// The value a SET stores: <c>expr</c> for plain <c>=</c>, otherwise
    /// <c>variable op expr</c> with a non-primary operand in parentheses so
    /// its own precedence is preserved.
    /// </summary>
    public SqlExpr StoredValue(TSqlSetLocalVariableStatement set)
    {
        if (!set.Expr.HasValue)
        {
            return null;
        }

        // With no operator, or a plain '=', the statement's own expression object is returned.
        // SetConvertedValue tells the two cases apart by reference.
        if (!set.Operator.HasValue || set.Operator.Value.Kind == Operator.Assignment)
        {
            return set.Expr.Value;
        }

        if (!expansions.TryGetValue(set, out var expansion))
        {
            // Expand may return null for an unsupported operator. That null is cached too, so the
            // expansion is not retried.
            expansion = Expand(set);
            expansions[set] = expansion;
        }

        return expansion;
    }

    /// <summary>
    /// The variable reference the expansion reads, or null for plain <c>=</c>.
    /// </summary>
    public TSqlAtNameExpr SelfReadOf(TSqlSetLocalVariableStatement set)
    {
        // Called for its side effect: it makes sure the expansion exists and selfReadOf is filled
        // in.
        StoredValue(set);
        return selfReadOf.GetValueOrDefault(set);
    }

    /// <summary>
    /// True for the variable reads created inside a compound assignment's
    /// expansion.
    /// </summary>
    public bool IsSelfRead(IAst node) => node is not null && selfReads.Contains(node);

    /// <summary>
    /// Sets the slot's converted value for a SET statement. When the stored
    /// value is the statement's own expression it becomes the slot's target
    /// unchanged; otherwise the variable is registered in the current object's
    /// variable list and the stored value is transformed before being placed
    /// in the slot.
    /// </summary>
    public static void SetConvertedValue(
        TSqlSetLocalVariableStatement set,
        SqlExpr stored,
        IBuilderSlot<SqlExpr> slot,
        TSqlFunctionToSqlContext context)
    {
        // Compared by reference, so only the untouched plain-assignment expression takes this
        // path.
        if (set.Expr.HasValue && ReferenceEquals(stored, set.Expr.Value))
        {
            stored.SetTarget(slot, SqlDefaults.DefaultExpression, context);
            return;
        }

        if (set.VariableName is TSqlAtName at)
        {
            var name = TSqlToSnowTransformationUtilities.GetTransformedSimpleName(at, context).GetName(NameFormat.UpperExcluded);
            context.CteNameManager.AddVariableToObjectList(context.CteNameManager.CurrentObject, name);
        }

        IAst converted = stored;
        TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref converted, context);
        // If the transform leaves a node that is not an expression, the untransformed stored value
        // is kept.
        slot.Value = converted as SqlExpr ?? stored;
    }

    /// <summary>
    /// <c>@x op expr</c> built from a fresh reference to the set statement's
    /// variable, or null for an unsupported operator.
    /// </summary>
    private SqlExpr Expand(TSqlSetLocalVariableStatement set)
    {
        // A fresh node is made for each expansion, so identity checks in selfReads never confuse
        // it with the statement's target name.
        TSqlAtNameExpr variable = TSql.AtNameExpr(
            Sql.Ident(set.VariableName.GetName(NameFormat.Excluded)));
        // For example, SET @x *= @a + 1 becomes @x * (@a + 1) rather than @x * @a + 1.
        SqlExpr operand = Grouped(set.Expr.Value);

        SqlExpr expr = set.Operator.Value.Kind switch
        {
            Operator.AddAssignment => Sql.Plus(variable, operand),
            Operator.SubtractAssignment => Sql.Minus(variable, operand),
            Operator.MultiplyAssignment => Sql.Mult(variable, operand),
            Operator.DivideAssignment => Sql.Div(variable, operand),
            Operator.ModulusAssignment => Sql.Mod(variable, operand),
            Operator.BitwiseAndAssignment => Sql.LogicalAnd(variable, operand),
            Operator.BitwiseOrAssignment => Sql.LogicalOr(variable, operand),
            Operator.BitwiseExclusiveOrAssignment => TSql.BitwiseExclusiveOr(variable, operand),
            _ => null,
        };

        if (expr is not null)
        {
            // These are recorded only on success, so SelfReadOf stays null for unsupported
            // operators.
            selfReadOf[set] = variable;

            // Recorded so the transform can recognize the expansion's own
            // read of the variable.
            selfReads.Add(variable);
        }

        return expr;
    }

    private static SqlExpr Grouped(SqlExpr operand)
    {
        // Primary-level operands stand alone: a single name, literal,
        // parenthesized group, subquery, CASE, cast or function call needs no
        // extra parentheses.
        bool standalone = operand
            is SqlExprName or SqlLiteralExpr or SqlParenthesizedExpr or SqlSubQuery or SqlCaseExpr or SqlCastSpecification or SqlFunctionExpr;

        return standalone
            ? operand
            : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(operand));
    }
}
