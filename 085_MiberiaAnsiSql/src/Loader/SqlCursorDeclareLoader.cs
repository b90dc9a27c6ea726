/*
 * Opens a scope for each cursor declaration during full semantic analysis. The cursor's simple
 * name becomes the scope data, marked as not top-level, and CreateScope turns that data into a
 * cursor symbol keyed by the base class.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCursorDeclareLoader : BaseScopeLoader<ISqlCursor, SqlSymbolLoaderContext>
{
    #region Properties
    public override int Priority => 0;
    #endregion

    #region Methods
    /// <inheritdoc />
    protected override IEnumerable<ScopeData> CreateScopeData(ISqlCursor node, SqlSymbolLoaderContext ctx)
    {
        // NameFormat.Simple is used, unlike the schema-qualified names of routines, and isTopLevel
        // is false, so the cursor scope is registered as an ordinary nested scope.
        yield return new ScopeData(
            node.GetName().GetName(NameFormat.Simple),
            isTopLevel: false);
    }

    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(ISqlCursor node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // Only the key and name from the scope data are stored.
        return new SqlCursorDeclareSymbol(data.Key, data.Name);
    }
    #endregion
}
