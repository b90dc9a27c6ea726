/*
 * Passes a local variable SET to the preprocessing context with its value as an unquoted literal,
 * or null when the value is not a literal, then visits child nodes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlLiteralVariableInitializerAssignmentPreprocess : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
{
    protected override void Visit(TSqlSetLocalVariableStatement node, TSqlPreProcessContext ctx)
    {
        var variableName = node.VariableName.GetName(NameFormat.NONE);
        string? literal = null;
        // A SET with no expression, or with a non-literal one such as @a + 1, leaves literal null.
        if (node.Expr.HasValue && node.Expr.Value is ISqlLiteral sqlLiteral)
        {
            literal = sqlLiteral.GetLiteral(LiteralFormat.Unquoted);
        }

        ctx.InvalidateLiteralVariableInitializer(variableName, literal);
        
        base.Visit(node, ctx);
    }
}
