  /*
   * Selects function calls that are either ambiguous cast-or-function nodes or that the symbol
   * resolver identifies as user-defined functions. Only the ambiguous nodes are rewritten, through
   * the shared helper. User-defined calls are claimed too, but they are handed back unchanged.
   */
  using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Resolves ambiguous cast-or-function calls; user-defined function calls are kept as they are.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNotReplacedFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.TEN_LESS;

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        // Symbols are looked up through the context's resolver, and the out value is discarded
        // because only the yes/no answer matters here.
        return node is TdAmbiguousCastOrFunction || TdTypeSolver.Instance.IsUserDefinedFunction(node, (ISymbolKey key) => context.SymbolResolver.GetSymbol(key), out var _);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // A node that reaches this point without being ambiguous was accepted as a user-defined
        // call, so it is returned as the same instance.
        if (!(node is TdAmbiguousCastOrFunction))
        {
            return node;
        }

        return TdAmbiguousCastOrFunctionHelper.ReplaceNode(node, ctx);
    }
}
