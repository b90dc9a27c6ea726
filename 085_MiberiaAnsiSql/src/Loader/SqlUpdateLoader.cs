/*
 * Registers an anonymous scope loader for UPDATE statements in the full semantic analysis pass.
 * Before the children load, and only when the statement has a FROM clause and a non-empty target
 * list, it calls IgnoreScope on the first target table for the current item instance.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.Loader;

[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
public class SqlUpdateLoader : AnonymousScopeLoader<SqlUpdateStatement, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
    
    protected override void BeforeChildren(SqlUpdateStatement node, SqlSymbolLoaderContext ctx)
    {
        if (node.HasFromClause() && !node.TargetTable.IsEmpty)
        {
            var targetTable = node.TargetTable.First;
            targetTable.IgnoreScope(ctx.ItemInstance);
        }
    }
}
