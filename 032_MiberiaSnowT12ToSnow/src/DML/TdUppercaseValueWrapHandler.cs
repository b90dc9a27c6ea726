/*
 * Wraps an SQL expression in an upper-case call when a decoration asks for it; it is exported as
 * an ITdSqlExprHandler at priority level zero.
 */
namespace Miberia.Snow.T12ToSnow.DML;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Interfaces;
using Miberia.T12Data.Sql.Ast;

[Export(typeof(ITdSqlExprHandler))]
public class TdUppercaseValueWrapHandler : ITdSqlExprHandler
{
    public PriorityLevel SCPriority => PriorityLevel.LevelZero;

    public bool IsApplicable(SqlExpr node, T12ToSnowReplacerContext context)
    {
        // The second check keeps an expression that is already wrapped from getting a second
        // wrapper around it.
        return TdDecorations.ShouldWrapInUpper(node, context.ItemInstance)
            && !TdToSnowTransformationUtilities.IsAlreadyWrappedInUpper(node);
    }

    public SqlExpr NewNode(SqlExpr node, T12ToSnowReplacerContext context)
    {
        return TdToSnowTransformationUtilities.WrapInUpper(node);
    }
}
