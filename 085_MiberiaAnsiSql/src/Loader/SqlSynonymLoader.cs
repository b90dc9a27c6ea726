/*
 * Registers CREATE SYNONYM statements as top-level scopes during partial semantic analysis. The
 * synonym's name drives scope creation. The resulting symbol records the target object's
 * simple-qualified name and the current top-level schema and database.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.Tools;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlSynonymLoader : TopLevelScopeLoader<SqlCreateSynonym, SqlSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateSynonym node, SqlSymbolLoaderContext ctx)
    {
        return [node.SynonymName];
    }

    protected override IScopeSymbol CreateScope(SqlCreateSynonym node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The target is kept as a name string rather than resolved here.
        return new SqlSynonymSymbol(data.Key, ctx.CurrentTopLevelName,
            node.ObjectName.ObjectName.GetName(NameFormat.SimpleQualified),
            ctx.CurrentTopLevelSchema, false, ctx.CurrentTopLevelDatabase);
    }
}
