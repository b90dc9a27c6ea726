/*
 * Narrows the weekday replacer to function contexts with a table-function scope. It records a
 * transformation status on the original call. The result is the weekday of the call's second
 * argument cast to INT, plus one when the helper's Sunday part is zero.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using IExtensibleAstDelegate = Zenletia.Common.Tools.Composition.IExtensibleAstDelegate;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlWeekdayInTableFunctionReplacer : TSqlWeekdayFunctionReplacer
{
    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    /// <summary>
    /// The type test runs first, so the scope and the base check are only read for an
    /// embedded-function context.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => context is TSqlEmbeddedInFunctionContext function
           && function.TableFunctionScope != null
           && base.IsApplicable(node, context);

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is SqlFunctionExpr original)
        {
            // Assessment status goes on the original call; when the original is not a function
            // expression, no status is set.
            AssessmentDecorations.SetMigrationStatus(original, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }
        // Index 1 is the second argument; its expression is the value whose day of week is taken.
        var setting = node.ArgumentList.Arguments[1].ToRegularArgument().Expr;
        var value = Sql.CastSpecification(Sql.CastOperand(setting), Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int), null)));
        // IFF gives 1 when SundayPart equals 0 and 0 otherwise. For example, a day-of-week of 3
        // becomes 4 when SundayPart is 0 and stays 3 when it is not.
        var sundayOffset = TSqlFunctionCallBuilder.Call("IFF", new SqlExpr[]
        {
            Sql.Eql(SnowScriptUdfHelperInlineExpr.SundayPart(), Sql.SignedNumericLiteral(0, null)),
            Sql.SignedNumericLiteral(1, null),
            Sql.SignedNumericLiteral(0, null),
        });
        // The parentheses keep the sum as one operand wherever the replacement is placed.
        return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(Sql.Plus(SnowScriptUdfHelperInlineExpr.DayOfWeek(value), sundayOffset)));
    }
}
