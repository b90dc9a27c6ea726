/*
 * Wraps a column's DEFAULT expression in a CAST to the column's type, as mapped by the Pg->Snow
 * data type mapper, and decides when such a cast is needed. ForceType finds the nearest enclosing
 * SqlColumnDefinition among the context's parents. Without one, or when the mapper returns null,
 * the expression comes back unchanged. ShouldForceTypeColumnConstraint separately answers whether
 * a default must be cast, looking only one parenthesis level deep.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow.Interfaces;

namespace Miberia.Snow.PgToSnow;

[Export(typeof(IPgForceType))]
public class PgForceType : IPgForceType
{
    private readonly ISqlDataTypeMapper DataTypeMapper;

    [ImportingConstructor]
    public PgForceType([Import("Pg->Snow", AllowDefault = true)] ISqlDataTypeMapper dataTypeMapper)
    {
        DataTypeMapper = dataTypeMapper;
    }

    public SqlDefaultOption ForceType(SqlDefaultOptionExpression expr, ToSnowContext context)
    {
        var typeToBeForced = GetTypeToBeForced(context);

        if (typeToBeForced != null)
        {
            return Sql.DefaultOptionExpression(CastToType(expr.ValueExpression, typeToBeForced));
        }
        return expr;
    }

    public bool ShouldForceTypeColumnConstraint(SqlDefaultOptionExpression defaultColumnConstraint, SqlDataType dataType, out SqlExpr expr)
    {
        // The out expression is set whether or not the method returns true; for a parenthesized
        // default it is only the first element inside the parentheses.
        expr = defaultColumnConstraint.ValueExpression;
        if (expr is SqlParenthesizedExpr parenthesized)
        {
            expr = parenthesized.Expr.First;
        }

        return ShouldForceType(dataType, expr);
    }

    private SqlExpr CastToType(SqlExpr expr, SqlDataType dataType)
    {
        var castOperand = Sql.CastOperand(expr);
        var targetType = Sql.CastTargetType(dataType);

        return Sql.CastSpecification(castOperand, targetType);
    }

    private T? GetParent<T>(ToSnowContext context) where T : class
    {
        return context.GetParents().FirstOfType<T>(context);
    }

    private SqlDataType? GetTypeToBeForced(ToSnowContext context)
    {
        var columnDefinition = GetParent<SqlColumnDefinition>(context);
        if (columnDefinition != null)
        {
            return DataTypeMapper.Transform(columnDefinition.ColumnType.Value, context, false);
        }

        return null;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private bool ShouldForceType(SqlDataType type, SqlExpr rightExpr)
    {
        return VerifyCharType(type, rightExpr) || VerifyCurrentTimeStamp(type, rightExpr);
    }

    private bool VerifyCharType(SqlDataType type, SqlExpr rightExpr)
    {
        // True for a unary or signed numeric default on a type that
        // PgSimpleDataTypeUtils.IsCharType accepts.
        return (rightExpr is SqlUnaryExpr || rightExpr is SqlSignedNumericLiteral) && PgSimpleDataTypeUtils.IsCharType(type);
    }

    private bool VerifyCurrentTimeStamp(SqlDataType type, SqlExpr rightExpr)
    {
        // True for a CLOCK_TIMESTAMP() default on a date-time or interval type; the function name
        // match ignores case.
        return (type is SqlDateTimeType || type is SqlIntervalType) &&
            rightExpr is SqlFunctionExpr rightFunctionExpr && rightFunctionExpr.CompareFunctionName("CLOCK_TIMESTAMP", StringComparison.OrdinalIgnoreCase);
    }
}
