/*
 * Turns a cast to ST_GEOMETRY into a TO_GEOGRAPHY function call, but only when the cast text
 * starts with 'POINT. The new call's single argument is the cast operand, so the target type is
 * dropped. The point check walks the left side of concatenations down to the leftmost literal. The
 * replacer runs at priority level ten.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Expressions.CastTransformation;
	
/// <summary>
/// Teradata: CAST('POINT ...' AS ST_GEOMETRY) → Snowflake: TO_GEOGRAPHY('POINT ...').
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdStGeometryCastSpecificationReplacer : TdSingleReplaceAstDelegate<SqlCastSpecification, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority { get { return PriorityLevel.LevelTen; } }

    protected override bool IsApplicable(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        return IsTargetStGeometry(node.Target) && IsTypePoint(node.CastOperand);
    }

    protected override void BeforeChildren(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        // Passes false to SkipChildren before the base hook, so the visitor is not told to skip
        // this cast's children.
        ctx.Visitor.SkipChildren(false);
        base.BeforeChildren(node, ctx);
    }

    protected override SqlFunctionExpr NewNode(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        SqlSingleNameExpr name = Sql.SingleNameExpr("TO_GEOGRAPHY");
        // Only the first operand value becomes the argument; a concatenated operand is passed
        // whole.
        var argsList = new List<SqlArgumentBase>()
        {
            Sql.Argument(node.CastOperand.Operand.Value1)
        };
        SqlArgumentList arguments = Sql.ArgumentList(argsList);

        return Sql.FunctionExpr(name, arguments);
    }

    private bool IsTargetStGeometry(SqlCastTarget target)
    {
        return target is TdCastTargetType targetType
            && targetType.TypeTarget is TdSTGeometry;
    }

    private bool IsTypePoint(SqlCastOperand nodeCastOperand)
    {
        var operand = nodeCastOperand.Operand.Value1;
        while (true)
        {
            if (operand is SqlLiteralExpr literal)
            {
                // The text includes its opening quote, so 'POINT(1 2)' matches, and since case is
                // ignored 'point(1 2)' matches too.
                return literal.Literal.Text.StartsWith("'POINT", System.StringComparison.OrdinalIgnoreCase);
            }
            else if (operand is SqlConcatenation concat)
            {
                // For ('POINT(' || x) || ')', the loop moves left twice to reach the literal; any
                // other leftmost node gives false.
                operand = concat.Left;
                continue;
            }

            break;
        }
        
        return false;
    }
}
