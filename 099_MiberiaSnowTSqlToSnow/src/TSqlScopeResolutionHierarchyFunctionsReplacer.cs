using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Drops the scope resolution when its left side is a hierarchyid value, keeping the right side,
/// so the method is then handled like a method of a hierarchyid instance.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlScopeResolutionHierarchyFunctionsReplacer
    : TSqlSingleReplaceAstDelegate<TSqlScopeResolution, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(TSqlScopeResolution node, TSqlToSnowContext context)
    {
        // The type comes from the symbol resolver, so a column or variable declared as hierarchyid
        // qualifies, not only a literal.
        var typeSolver = (AnsiTypeSolver)TSqlTypeSolver.Instance;
        var type = typeSolver.GetType(node.Left, key => context.SymbolResolver.GetSymbol(key))
            ?.Value;
        return type is SqlType.HierarchyId;
    }

    /// <summary>
    /// Keeping only the right side leaves expr.Method(...), which the instance-method replacer then
    /// picks up by its qualified name.
    /// </summary>
    protected override SqlExpr NewNode(
        TSqlScopeResolution node,
        TSqlToSnowContext ctx
    ) => node.Right;
}
