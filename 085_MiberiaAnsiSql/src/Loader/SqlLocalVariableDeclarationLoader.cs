using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlLocalVariableDeclarationLoader : SymbolLoaderDelegate<SqlLocalVariableDeclare, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override IEnumerable<SymbolData> CreateSymbolData(SqlLocalVariableDeclare node, SqlSymbolLoaderContext ctx)
    {
        // A single DECLARE may name several variables; each one gets a symbol that shares the same
        // type and default.
        return node.VariablesNames.Names
            .Select(name => new SymbolData(name.GetName(NameFormat.SimpleQualified)));
    }

    protected override ISymbol CreateSymbol(SqlLocalVariableDeclare node, SqlSymbolLoaderContext ctx, ref SymbolData data)
    {
        // Prefer the declared type when present; fall back to inference from the assigned expression.
        var localVarType = node.DataType.Value is SqlDataTypeAttribute dataTypeAttr
            ? ctx.TypeAnalyzer.CreateType(dataTypeAttr.DataType)
            : ctx.Solver.GetType(
                node.AssignExpression.Value?.Value as SqlExpr,
                getSymbol: null,
                recursionContext: null);

        var defaultExpr = GetDefaultExpr(node);

        return new LocalVariableSymbol(data.Key, data.Name, localVarType, IsAtScriptLevel(ctx), defaultExpr);
    }

    /// <summary>
    /// Returns the default-value expression when the declaration assigns a default expression.
    /// Returns null when there is no default assignment or its value is not an expression.
    /// </summary>
    private static SqlExpr GetDefaultExpr(SqlLocalVariableDeclare node)
    {
        // Only a DEFAULT-style assignment counts as the default value; any other assignment form
        // yields null.
        return node.AssignExpression.HasValue
               && node.AssignExpression.Value is { Assignment: SqlAssignDefault }
               && node.AssignExpression.Value.Value is SqlExpr expr
            ? expr
            : null;
    }

    private bool IsAtScriptLevel(SqlSymbolLoaderContext context)
    {
        // A variable counts as script-level when no enclosing compound statement (BEGIN…END)
        // exists.
        return !context.GetParents().Any(context, (_, x) => x is SqlCompoundStat);
    }
}
